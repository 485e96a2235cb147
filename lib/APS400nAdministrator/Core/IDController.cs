using System.Collections.Generic;

namespace APS400nAdministrator.Core
{
	/// <summary>
	/// A controller ("system", table Systemy) with its modules and user events.
	/// </summary>
	public class IDController
	{
		public IDController()
		{
			Name = string.Empty;
			Modules = new IDModuleDefinitionCollection();
			UserEvents = new List<IDUserEvent>();
		}

		public int HWAddress { get; set; }
		public string Name { get; set; }
		/// <summary>Kind of controller; 2 = APS 420 (see IDControllerXRKR.IDControllerFlags).</summary>
		public int Flags { get; set; }
		public SystemTypes SystemType { get; set; }
		public bool Deleted { get; set; }
		public IDModuleDefinitionCollection Modules { get; private set; }
		public List<IDUserEvent> UserEvents { get; private set; }

		public string ComboBoxString
		{
			get { return string.Format("{0} - {1}", HWAddress, Name); }
		}

		public override string ToString()
		{
			return ComboBoxString;
		}
	}
}
