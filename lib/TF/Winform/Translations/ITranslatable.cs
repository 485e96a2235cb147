using System.Collections.Specialized;

namespace TF.Winform.Translations
{
	/// <summary>
	/// An object (usually a form) whose texts the TranslationManager translates: GetNames lists the
	/// names of the texts (control names) with their current texts, LoadStrings reloads them in the
	/// active language.
	/// </summary>
	public interface ITranslatable
	{
		NameValueCollection GetNames();
		void LoadStrings();
	}
}
