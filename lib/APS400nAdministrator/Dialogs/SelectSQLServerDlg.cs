using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;
using APSAdministrator.Dialogs;

namespace APS400nAdministrator.Dialogs
{
	/// <summary>
	/// Picks the SQL server of the program's database: one of the servers used before (their
	/// connection strings fill the fields) or a typed one, with the database name and a login
	/// (an empty login means Windows integrated security).
	/// </summary>
	public class SelectSQLServerDlg : BaseDlg
	{
		private static string rsCaption = "Výběr SQL serveru";
		private static string rsServer = "SQL server:";
		private static string rsDatabase = "Databáze:";
		private static string rsLogin = "Přihlašovací jméno:";
		private static string rsPassword = "Heslo:";
		private static string rsEmptyServer = "Zadejte název SQL serveru.";
		private static string rsEmptyDatabase = "Zadejte název databáze.";
		private const string DefaultDatabase = "APS400nAdministrator";

		private Dictionary<string, string> _lastServers;
		private ComboBox comboBoxServer;
		private TextBox textBoxDatabase;
		private TextBox textBoxLogin;
		private TextBox textBoxPassword;

		private SelectSQLServerDlg(Dictionary<string, string> lastServers) : base(rsCaption, 400, 190)
		{
			_lastServers = lastServers ?? new Dictionary<string, string>();
			comboBoxServer = AddRow(rsServer, new ComboBox { Name = "comboBoxServer", DropDownStyle = ComboBoxStyle.DropDown });
			textBoxDatabase = AddRow(rsDatabase, new TextBox { Name = "textBoxDatabase", Text = DefaultDatabase });
			textBoxLogin = AddRow(rsLogin, new TextBox { Name = "textBoxLogin" });
			textBoxPassword = AddRow(rsPassword, new TextBox { Name = "textBoxPassword", UseSystemPasswordChar = true });
			foreach (string server in _lastServers.Keys)
				comboBoxServer.Items.Add(server);
			comboBoxServer.SelectedIndexChanged += comboBoxServer_SelectedIndexChanged;
		}

		private void comboBoxServer_SelectedIndexChanged(object sender, EventArgs e)
		{
			string cs;
			if (comboBoxServer.SelectedItem == null || !_lastServers.TryGetValue((string)comboBoxServer.SelectedItem, out cs))
				return;
			try
			{
				SqlConnectionStringBuilder b = new SqlConnectionStringBuilder(cs);
				textBoxDatabase.Text = b.InitialCatalog.Length > 0 ? b.InitialCatalog : DefaultDatabase;
				textBoxLogin.Text = b.IntegratedSecurity ? "" : b.UserID;
				textBoxPassword.Text = b.IntegratedSecurity ? "" : b.Password;
			}
			catch (ArgumentException)
			{
				// A stored string that does not parse leaves the fields as they are.
			}
		}

		protected override bool ValidateInput()
		{
			if (comboBoxServer.Text.Trim().Length == 0)
				return Refuse(rsEmptyServer, comboBoxServer);
			if (textBoxDatabase.Text.Trim().Length == 0)
				return Refuse(rsEmptyDatabase, textBoxDatabase);
			return true;
		}

		private string ConnectionString
		{
			get
			{
				SqlConnectionStringBuilder b = new SqlConnectionStringBuilder();
				b.DataSource = comboBoxServer.Text.Trim();
				b.InitialCatalog = textBoxDatabase.Text.Trim();
				if (textBoxLogin.Text.Trim().Length == 0)
				{
					b.IntegratedSecurity = true;
				}
				else
				{
					b.UserID = textBoxLogin.Text.Trim();
					b.Password = textBoxPassword.Text;
				}
				return b.ConnectionString;
			}
		}

		/// <summary>Returns the connection string of the chosen server, or "" when the dialog is cancelled.</summary>
		public static string SelectServer1(Dictionary<string, string> lastServers)
		{
			using (SelectSQLServerDlg dlg = new SelectSQLServerDlg(lastServers))
			{
				return dlg.ShowDialog() == DialogResult.OK ? dlg.ConnectionString : "";
			}
		}
	}
}
