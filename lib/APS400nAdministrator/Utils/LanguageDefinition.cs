namespace APS400nAdministrator.Utils
{
	/// <summary>A language of this library's translation manager, matched with TF's languages by Code.</summary>
	public class LanguageDefinition : TF.Winform.Translations.LanguageDefinition
	{
		public LanguageDefinition(string code, string name) : base(code, name)
		{
		}
	}
}
