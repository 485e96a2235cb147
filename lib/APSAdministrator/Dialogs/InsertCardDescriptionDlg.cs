using System.Windows.Forms;

namespace APSAdministrator.Dialogs
{
	/// <summary>
	/// Asks for the description of a card that was read (a new card or a deleted one being
	/// restored) and whether it is an APS Key card.
	/// </summary>
	public class InsertCardDescriptionDlg : BaseDlg
	{
		private static string rsDescription = "Popis karty:";
		private static string rsAPSKey = "APS Key karta";
		private static string rsEmptyDescription = "Zadejte popis karty.";

		private Label labelQuery;
		private TextBox textBoxDescription;
		private CheckBox checkBoxAPSKey;

		public InsertCardDescriptionDlg() : base("", 400, 160)
		{
			labelQuery = AddWide(new Label { Name = "labelQuery", AutoSize = true, MaximumSize = new System.Drawing.Size(380, 0) }, false);
			textBoxDescription = AddRow(rsDescription, new TextBox { Name = "textBoxDescription" });
			checkBoxAPSKey = AddRow("", new CheckBox { Name = "checkBoxAPSKey", Text = rsAPSKey });
		}

		public string CardDescription
		{
			get { return textBoxDescription.Text.Trim(); }
		}

		public bool APSKey
		{
			get { return checkBoxAPSKey.Checked; }
		}

		/// <summary>Shows the query with the given description and key flag filled in.</summary>
		public DialogResult ShowDialog(string description, string query, string caption, bool apsKey)
		{
			textBoxDescription.Text = description;
			labelQuery.Text = query;
			Text = caption;
			checkBoxAPSKey.Checked = apsKey;
			return ShowDialog();
		}

		protected override bool ValidateInput()
		{
			if (CardDescription.Length == 0)
				return Refuse(rsEmptyDescription, textBoxDescription);
			return true;
		}
	}
}
