using System.Windows.Forms;

namespace APSAdministrator.Dialogs
{
	/// <summary>
	/// Asked when a scanned personal document carries other names than the person being entered:
	/// Yes starts a new person from the document, No adds the document to the current person.
	/// </summary>
	public static class NewPersonQuestionDlg
	{
		private static string rsCaption = "Nová osoba";
		private static string rsQuestion = "Jméno v načteném dokladu se liší od jména zadané osoby.\n\nAno - založit novou osobu podle dokladu.\nNe - přidat doklad k zadané osobě.";

		public static DialogResult ShowQuestion()
		{
			return ExtendedMessageBox.Show(rsQuestion, rsCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, true, false, false, null);
		}
	}
}
