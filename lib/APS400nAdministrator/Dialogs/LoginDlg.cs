using System;
using System.Drawing;
using System.Windows.Forms;
using APS400nAdministrator.Core;
using APS400nAdministrator.Database;
using APSAdministrator.Dialogs;

namespace APS400nAdministrator.Dialogs
{
	/// <summary>
	/// The login of an operator: name and password checked by the database; a failed login keeps
	/// the dialog open for another try. "Change SQL server" asks the program to pick another
	/// server and ends the login without a user.
	/// </summary>
	public class LoginDlg : BaseDlg
	{
		private static string rsCaption = "Přihlášení";
		private static string rsLogin = "Přihlašovací jméno:";
		private static string rsPassword = "Heslo:";
		private static string rsChangeServer = "Změnit SQL server...";
		private static string rsEmptyLogin = "Zadejte přihlašovací jméno.";
		private static string rsLoginFailed = "Neplatné přihlašovací jméno nebo heslo.";

		public event EventHandler OnChangeServerRequired;

		private TextBox textBoxLogin;
		private TextBox textBoxPassword;
		private IDDatabase _database;
		private IDPerson _user;

		public LoginDlg(Icon icon) : base(rsCaption, 360, 130)
		{
			if (icon != null)
				Icon = icon;
			textBoxLogin = AddRow(rsLogin, new TextBox { Name = "textBoxLogin" });
			textBoxPassword = AddRow(rsPassword, new TextBox { Name = "textBoxPassword", UseSystemPasswordChar = true });
			Button buttonChangeServer = new Button { Name = "buttonChangeServer", Text = rsChangeServer, AutoSize = true };
			buttonChangeServer.Click += buttonChangeServer_Click;
			_buttons.Controls.Add(buttonChangeServer);
		}

		/// <summary>Returns the logged-in operator, or null when the login was cancelled.</summary>
		public IDPerson Login(IDDatabase database)
		{
			_database = database;
			_user = null;
			return ShowDialog() == DialogResult.OK ? _user : null;
		}

		private void buttonChangeServer_Click(object sender, EventArgs e)
		{
			if (OnChangeServerRequired != null)
				OnChangeServerRequired(this, EventArgs.Empty);
			DialogResult = DialogResult.Cancel;
		}

		protected override bool ValidateInput()
		{
			if (textBoxLogin.Text.Trim().Length == 0)
				return Refuse(rsEmptyLogin, textBoxLogin);
			try
			{
				_user = _database.Login(textBoxLogin.Text.Trim(), textBoxPassword.Text);
			}
			catch (Exception ex)
			{
				ExtendedMessageBox.Exception(ex, this);
				return false;
			}
			if (_user == null)
			{
				textBoxPassword.Text = "";
				return Refuse(rsLoginFailed, textBoxPassword);
			}
			return true;
		}
	}
}
