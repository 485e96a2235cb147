/*
 * Shows read-only facts about the program, its database and the logged-in operator in a BaseDlg,
 * one label row each, opened modally through the static Show, which disposes the dialog when it
 * closes.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using APS400nAdministrator.Database;
using APSAdministrator.Dialogs;

namespace APS400nAdministrator.Dialogs
{
	/// <summary>
	/// About the program: its name and version, the database server and version, and the operator
	/// logged in.
	/// </summary>
	public class AboutDlg : BaseDlg
	{
		private static string rsCaption = "O programu";
		private static string rsProgram = "Program:";
		private static string rsVersion = "Verze:";
		private static string rsServer = "SQL server:";
		private static string rsDatabaseVersion = "Verze databáze:";
		private static string rsUser = "Přihlášený uživatel:";

		private AboutDlg(IDDatabase database) : base(rsCaption, 380, 170)
		{
			// Falls back to this library's assembly when there is no entry assembly, as when
			// called from unmanaged code, so the version row still has a value.
			Assembly program = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
			AddRow(rsProgram, new Label { Name = "labelProgram", Text = "APS Administrator.VIS", AutoSize = true });
			AddRow(rsVersion, new Label { Name = "labelVersion", Text = program.GetName().Version.ToString(), AutoSize = true });
			AddRow(rsServer, new Label { Name = "labelServer", Text = database.Connection.DataSource, AutoSize = true });
			AddRow(rsDatabaseVersion, new Label { Name = "labelDatabaseVersion", Text = database.Version.ToString(), AutoSize = true });
			// With no logged-in operator the row is left empty instead of throwing.
			AddRow(rsUser, new Label { Name = "labelUser", Text = database.LoggedInUser == null ? "" : database.LoggedInUser.ToString(), AutoSize = true });
			// Only OK remains visible, and it is also the CancelButton, so Esc closes the dialog
			// as well.
			buttonCancel.Visible = false;
			CancelButton = buttonOK;
		}

		public static void Show(IDDatabase database)
		{
			using (AboutDlg dlg = new AboutDlg(database))
				dlg.ShowDialog();
		}
	}
}
