namespace TF.Winform.Translations
{
	/// <summary>
	/// A language the program can be shown in: its code (the translation file is "&lt;Code&gt;.txt")
	/// and its name.
	/// </summary>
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
