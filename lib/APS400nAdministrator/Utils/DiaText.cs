using System.Collections.Generic;

namespace APS400nAdministrator.Utils
{
	/// <summary>
	/// Standard captions of this library, looked up by key: DiaText.Dictionary[DiaText.ERROR].
	/// TranslationManager.LoadStrings(new DiaText()) fills the dictionary in its active language.
	/// </summary>
	public class DiaText
	{
		[Translatable] static string rsERROR = "Chyba";

		static readonly Dictionary<string, string> _dictionary = new Dictionary<string, string> { { "ERROR", rsERROR } };

		/// <summary>Key of the error caption.</summary>
		public static string ERROR
		{
			get { return "ERROR"; }
		}

		/// <summary>Caption texts by key, in the active language.</summary>
		public static Dictionary<string, string> Dictionary
		{
			get { return _dictionary; }
		}
	}
}
