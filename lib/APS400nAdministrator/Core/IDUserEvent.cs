namespace APS400nAdministrator.Core
{
	/// <summary>
	/// A user event a controller accepts (table UzivatelskeUdalosti).
	/// </summary>
	public class IDUserEvent
	{
		public IDUserEvent(int code, string name)
		{
			Code = code;
			Name = name;
		}

		public int Code { get; private set; }
		public string Name { get; private set; }

		public string ComboBoxString
		{
			get { return string.Format("{0} - {1}", Code, Name); }
		}

		/// <summary>
		/// The text of a module's user event on an XR or KR controller; {0} is the module.
		/// </summary>
		public static string GetUserEventFormatString(SystemTypes systemType)
		{
			switch (systemType)
			{
				case SystemTypes.XR: return "XR {0}";
				case SystemTypes.KR: return "KR {0}";
				default: return "{0}";
			}
		}

		public override string ToString()
		{
			return ComboBoxString;
		}
	}
}
