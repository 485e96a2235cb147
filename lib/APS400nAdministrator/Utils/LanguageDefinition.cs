namespace APS400nAdministrator.Utils
{
	/// <summary>A language of this library's translation manager, matched with TF's languages by Code.</summary>
	public class LanguageDefinition
	{
		public LanguageDefinition(string code, string name)
		{
			Code = code;
			Name = name;
		}

		public string Code { get; private set; }
		public string Name { get; private set; }

		public override string ToString()
		{
			return Name;
		}
	}
}
