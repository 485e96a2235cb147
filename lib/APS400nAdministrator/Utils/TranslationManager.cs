using System.Collections.Generic;
using System.Reflection;
using TF.Winform.Translations;

namespace APS400nAdministrator.Utils
{
	/// <summary>
	/// This library's translation manager, with its own language list and active language; the
	/// translations themselves are kept in TF's translation files (see TF.Winform.Translations.TranslationManager).
	/// </summary>
	public class TranslationManager
	{
		static readonly TranslationManager _manager = new TranslationManager();
		List<LanguageDefinition> _languages;

		public static TranslationManager Manager
		{
			get { return _manager; }
		}

		/// <summary>The same languages (codes) as TF's manager.</summary>
		public List<LanguageDefinition> LanguageDefinitionCollection
		{
			get
			{
				if (_languages == null)
				{
					_languages = new List<LanguageDefinition>();
					foreach (TF.Winform.Translations.LanguageDefinition ld in TF.Winform.Translations.TranslationManager.Manager.LanguageDefinitionCollection)
						_languages.Add(new LanguageDefinition(ld.Code, ld.Name));
				}
				return _languages;
			}
		}

		public LanguageDefinition ActiveLanguage { get; set; }

		public bool TranslationEnabled { get; set; }

		/// <summary>Fills DiaText.Dictionary with the captions in the active language (the code's text where none is translated).</summary>
		public static void LoadStrings(DiaText diaText)
		{
			string code = _manager.ActiveLanguage != null ? _manager.ActiveLanguage.Code : TF.Winform.Translations.TranslationManager.DefaultLanguage.Code;
			foreach (FieldInfo f in typeof(DiaText).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
			{
				if (!f.IsDefined(typeof(TranslatableAttribute), false))
					continue;
				string key = typeof(DiaText).FullName + "." + f.Name;
				TF.Winform.Translations.TranslationManager.Manager.Remember(key, (string)f.GetValue(null));
				DiaText.Dictionary[f.Name.Substring(2)] = TF.Winform.Translations.TranslationManager.Manager.GetText(code, key);
			}
		}
	}
}
