/*
 * Covers MainWindow start-up, the server dialog, closing and translate mode, plus two classes with
 * their own database: ExitRequestTests and SqlServerLostTests. Most tests log in through Open. The
 * first-start tests call OwnSettings first, then construct MainWindow with empty credentials and
 * feed the server and login dialogs through DialogDriver steps. Rows in PrihlaseniObsluhy with no
 * Odhlaseni are counted before and after to see logins and logouts. Saved settings are checked
 * through ConfigurationXml sections.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Windows.Forms;
using APS.Tests.Dialogs;
using APS.Tests.Support;
using APS400nAdministrator.Core;
using APSAdministrator.VIS;
using TF.Winform.Configuration;
using TF.Winform.Translations;
using Xunit;
using static APS.Tests.Program.ProgramWindow;

namespace APS.Tests.Program
{
	/// <summary>The start, the server choice, closing and translate mode.</summary>
	public class StartTests : IClassFixture<SqlServerFixture>
	{
		readonly SqlServerFixture _sql;

		public StartTests(SqlServerFixture sql)
		{
			_sql = sql;
		}

		[Fact]
		public void CommandLineLoginOpensVisitorPanelBehindTheLicence()
		{
			string licence = null;
			int logins = Convert.ToInt32(Scalar(_sql, "select count(*) from PrihlaseniObsluhy where Odhlaseni is null"));
			// The licence message shown during start-up is captured by the message step passed to
			// Open.
			MainWindow w = Open(_sql, DialogDriver.Message(t => licence = t));
			try
			{
				Assert.True(w.Visible);
				Assert.True(w.Get<Panel>("panelVisitor").Visible);
				Assert.Equal(Rs("rsLicenceViolation"), licence);
				// Opening must add exactly one open login row.
				Assert.Equal(logins + 1, Convert.ToInt32(Scalar(_sql, "select count(*) from PrihlaseniObsluhy where Odhlaseni is null")));
			}
			finally
			{
				Close(w);
			}
		}

		[Fact]
		public void FirstStartAsksForTheServerThenTheLogin()
		{
			OwnSettings();
			var cs = new System.Data.SqlClient.SqlConnectionStringBuilder(_sql.ConnectionString);
			MainWindow w = null;
			// Empty credentials make construction show the server dialog, which is filled from the
			// parts of the fixture's connection string.
			DialogDriver.Run(() => { w = new MainWindow("", "", false); },
				f => { f.Get<ComboBox>("comboBoxServer").Text = cs.DataSource; f.Get<TextBox>("textBoxDatabase").Text = cs.InitialCatalog;
					f.Get<TextBox>("textBoxLogin").Text = cs.UserID; f.Get<TextBox>("textBoxPassword").Text = cs.Password; f.Press("buttonOK"); });
			try
			{
				// Show leads to the login dialog, which is filled and confirmed; the message after
				// login is then dismissed.
				DialogDriver.Run(() => { w.Show(); Pump(() => w.Get<Panel>("panelVisitor").Visible); },
					f => { f.Get<TextBox>("textBoxLogin").Text = "admin"; f.Get<TextBox>("textBoxPassword").Text = "admin"; f.Press("buttonOK"); },
					DialogDriver.Message(t => { }));
			}
			finally
			{
				Close(w);
			}
			// The Database section, keyed by an IDDatabase owner, must hold the server chosen in
			// the dialog.
			Assert.Contains(cs.DataSource, ConfigurationXml.GetSection(new APS400nAdministrator.Database.IDDatabase("", false), "Database")["ConnectionString"]);
		}

		[Fact]
		public void TranslateModeShowsTheTranslateMenu()
		{
			// The true argument turns on translate mode; the login again goes through the dialog.
			MainWindow w = Open(_sql, "", "", true, null, null,
				f => { f.Get<TextBox>("textBoxLogin").Text = "admin"; f.Get<TextBox>("textBoxPassword").Text = "admin"; f.Press("buttonOK"); },
				DialogDriver.Message(t => { }));
			try
			{
				Assert.True(TF.Winform.Translations.TranslationManager.Manager.TranslationEnabled);
				Assert.True(w.Get<ToolStripMenuItem>("translateToolStripMenuItem1").Available);
			}
			finally
			{
				Close(w);
				// TranslationManager.Manager is shared with other tests, so translation is
				// switched off again.
				TF.Winform.Translations.TranslationManager.Manager.TranslationEnabled = false;
			}
		}

		[Fact]
		public void PickedLanguageTranslatesTheWindowAndTheCardStatuses()
		{
			TranslationManager m = TranslationManager.Manager;
			string folder = m.Folder;
			string translations = Path.Combine(Path.GetTempPath(), "aps-tr-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(translations);
			// One key for MainWindow and one for IDCard: the first becomes the button's Tag hint,
			// the second the card status text.
			File.WriteAllText(Path.Combine(translations, "en.txt"), "APSAdministrator.VIS.MainWindow.rsHintNewVisit=New visit\r\nAPS400nAdministrator.Core.IDCard.rsStatusOk=Fine\r\n");
			MainWindow w = Open(_sql);
			try
			{
				// Folder and language are changed after the window is open, so the checks cover a
				// switch on a live window; the Utils manager must follow it too.
				m.Folder = translations;
				m.ActiveLanguage = Array.Find(m.LanguageDefinitionCollection, l => l.Code == "en");
				Assert.Equal("New visit", w.Get<Button>("buttonNewVisit").Tag);
				Assert.Equal("Fine", IDCard.GetDefaultAPSKeyCardStatusText(IDCard.APSKeyCardActualStatus.Ok));
				Assert.Equal("en", APS400nAdministrator.Utils.TranslationManager.Manager.ActiveLanguage.Code);
			}
			finally
			{
				// The shared manager's language and folder are put back.
				m.ActiveLanguage = m.LanguageDefinitionCollection[0];
				m.Folder = folder;
				Close(w);
			}
		}

		[Fact]
		public void ChangeServerClosesAndForgetsTheServer()
		{
			MainWindow w = Open(_sql);
			try
			{
				// Pressing Yes lets the handler close the window, which is then polled until
				// disposed.
				DialogDriver.Run(() => { w.Fire("toolStripMenuItemChangeSQLServer_Click"); Pump(() => w.IsDisposed); }, f => f.Press("buttonYes"));
			}
			finally
			{
				Close(w);
			}
			// The stored connection string must be left empty.
			Assert.Equal("", ConfigurationXml.GetSection(new APS400nAdministrator.Database.IDDatabase("", false), "Database")["ConnectionString"]);
		}

		[Fact]
		public void ProgramCloseSavesTheWindowAndLogsOut()
		{
			MainWindow w = Open(_sql);
			// Counted after opening, so closing must remove exactly one open login.
			int logins = Convert.ToInt32(Scalar(_sql, "select count(*) from PrihlaseniObsluhy where Odhlaseni is null"));
			try
			{
				w.Fire("toolStripMenuItemClose_Click");
				Pump(() => w.IsDisposed);
			}
			finally
			{
				Close(w);
			}
			// Closing must have saved the window's Width into the MainWindow section.
			Assert.NotNull(ConfigurationXml.GetSection(w, "MainWindow")["Width"]);
			Assert.Equal(logins - 1, Convert.ToInt32(Scalar(_sql, "select count(*) from PrihlaseniObsluhy where Odhlaseni is null")));
		}

		[Fact]
		public void CancelledServerChoiceClosesTheWindowQuietly()
		{
			OwnSettings();
			MainWindow w = null;
			string msg = null;
			// Cancelling the server dialog during construction leaves no database, so Show reports
			// rsNoDatabase.
			DialogDriver.Run(() => { w = new MainWindow("", "", false); }, f => f.Press("buttonCancel"));
			try
			{
				DialogDriver.Run(() => { w.Show(); Pump(() => w.IsDisposed || !w.Visible); }, DialogDriver.Message(t => msg = t));
				Assert.Contains(Rs("rsNoDatabase"), msg);
				Assert.False(w.Visible);
			}
			finally
			{
				Close(w);
			}
		}
	}

	/// <summary>The exit request, alone on its database: the message monitors of closed windows would take the request.</summary>
	public class ExitRequestTests : IClassFixture<SqlServerFixture>
	{
		readonly SqlServerFixture _sql;

		public ExitRequestTests(SqlServerFixture sql)
		{
			_sql = sql;
		}

		[Fact]
		public void ExitRequestOfThisComputerClosesTheWindow()
		{
			MainWindow w = Open(_sql);
			try
			{
				// A row naming this computer in VISPozadavkyUkonceni must make the window close.
				Scalar(_sql, "insert into VISPozadavkyUkonceni (Pocitac) values (@p0)", Environment.MachineName);
				Assert.True(Pump(() => w.IsDisposed));
			}
			finally
			{
				Close(w);
			}
		}

		[Fact]
		public void ExitRequestClosesAnOpenMessageFirst()
		{
			MainWindow w = Open(_sql);
			try
			{
				// The EHS message stays open while the step inserts the exit request; the window
				// must still close.
				DialogDriver.Run(() => { w.Fire("buttonEHS_Click"); Pump(() => w.IsDisposed); },
					f => Scalar(_sql, "insert into VISPozadavkyUkonceni (Pocitac) values (@p0)", Environment.MachineName));
				Assert.True(w.IsDisposed);
			}
			finally
			{
				Close(w);
			}
		}
	}

	/// <summary>The presence list's error path, on a database of its own: the SQL server goes away.</summary>
	public class SqlServerLostTests
	{
		[Fact]
		public void LostServerShowsErrorOnTheClock()
		{
			// This fixture is built inside the test, so losing its server affects no other class.
			SqlServerFixture sql = new SqlServerFixture();
			MainWindow w = Open(sql);
			try
			{
				// Disposing the fixture mid-test takes the database away; the clock label must
				// then show the rsError text while the window stays visible.
				sql.Dispose();
				Assert.True(Pump(() => w.Get<Label>("labelClockHourMin").Text == Rs("rsError"), 20));
				Assert.True(w.Visible);
			}
			finally
			{
				Close(w);
				// Disposed again in finally, so a failure before the first Dispose still releases
				// the fixture.
				sql.Dispose();
			}
		}
	}
}
