/*
 * Holds the shared dialog texts in static [Translatable] fields that are not readonly. Each of the
 * first nine is exposed through a read-only property that reads the field on every call, so
 * callers always get whatever text the field holds at that moment, for example after translations
 * are loaded.
 */
namespace TF.Winform.Translations
{
	/// <summary>
	/// Standard dialog captions and messages shared by all forms, translated like any other
	/// [Translatable] strings (TranslationManager.LoadStrings(new DiaText())).
	/// </summary>
	public class DiaText
	{
		[Translatable] static string rsOK = "OK";
		[Translatable] static string rsCANCEL = "Storno";
		[Translatable] static string rsHELP = "Nápověda";
		[Translatable] static string rsERROR = "Chyba";
		[Translatable] static string rsWARNING = "Upozornění";
		[Translatable] static string rsINFORMATION = "Informace";
		[Translatable] static string rsQUESTION = "Dotaz";
		[Translatable] static string rsCannotOpenHelpFile = "Nelze otevřít soubor s nápovědou.";
		/// <summary>
		/// The guide's file name is a translatable text like the others, so each language can point
		/// to its own file.
		/// </summary>
		[Translatable] static string rsUsersGuideFileName = "APSAdministratorVIS.pdf";
		/// <summary>
		/// These four are public fields and are read directly, without a property.
		/// </summary>
		[Translatable] public static string rsConnected = "připojen";
		[Translatable] public static string rsDisconnected = "odpojen";
		[Translatable] public static string rsDeleteItemQuestion = "Opravdu si přejete smazat vybranou položku?";
		[Translatable] public static string rsDeleteItemsQuestion = "Opravdu si přejete smazat vybrané položky?";

		public static string OK { get { return rsOK; } }
		public static string CANCEL { get { return rsCANCEL; } }
		public static string HELP { get { return rsHELP; } }
		public static string ERROR { get { return rsERROR; } }
		public static string WARNING { get { return rsWARNING; } }
		public static string INFORMATION { get { return rsINFORMATION; } }
		public static string QUESTION { get { return rsQUESTION; } }
		public static string CannotOpenHelpFile { get { return rsCannotOpenHelpFile; } }
		/// <summary>The user's guide, expected next to the program.</summary>
		public static string UsersGuideFileName { get { return rsUsersGuideFileName; } }
	}
}
