/*
 * Drives MainWindow's menus and side panels against one SQL Server fixture that xUnit shares
 * across the class. Each test seeds rows with Scalar, opens the window with Open and triggers
 * private handlers by name through Fire or Call. Modal dialogs are handled by DialogDriver steps,
 * and its Message step captures the text of a shown message box. Messages are compared with Rs of
 * a resource name. Close and the cleanup deletes run in finally, so rows do not leak into the next
 * test on the shared database.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using APS.Tests.Dialogs;
using APS.Tests.Support;
using APS400nAdministrator.Core;
using APS400nAdministrator.Database;
using APSAdministrator.VIS;
using Xunit;
using static APS.Tests.Program.ProgramWindow;

namespace APS.Tests.Program
{
	/// <summary>The APS Key panel, EHS, printing, functional buttons and the settings.</summary>
	public class MenuTests : IClassFixture<SqlServerFixture>
	{
		readonly SqlServerFixture _sql;

		public MenuTests(SqlServerFixture sql)
		{
			_sql = sql;
		}

		[Fact]
		public void ApsKeyPanelOpens()
		{
			MainWindow w = Open(_sql);
			try
			{
				// The key data is built by IDCard from the controllers loaded through the window's
				// private _database field, and stored as raw bytes in APSKeyData.
				byte[] planned = new IDCard().GetAPSKeyCardData(false, null, null, w.Get<IDDatabase>("_database").LoadIDControllerCollection(false), 0).PlainData;
				Scalar(_sql, "insert into Karty (Kod, Text, Priznaky, APSKeyData) values ('00000000000B0002', @p0, 10, @p1)", "Klíč", planned);
				// The click runs inside Run because the handler may open dialogs; no steps are
				// given.
				DialogDriver.Run(() => w.Fire("buttonAPSKey_Click"));
				Assert.True(w.Get<Panel>("panelAPSKey").Visible);
				Assert.False(w.Get<Panel>("panelVisitor").Visible);
				// A key card with no holder is listed like the others.
				Assert.Contains(w.Get<DataGridView>("dataGridViewAPSKeyCards").Rows.Cast<DataGridViewRow>(), r => ((IDCard)r.DataBoundItem).Text == "Klíč");
			}
			finally
			{
				Close(w);
				// The seeded card is deleted in finally so other tests on the shared database
				// never see it.
				Scalar(_sql, "delete from Karty where Kod = '00000000000B0002'");
			}
		}

		[Fact]
		public void ContractsStopAtTheEhsLicenceCheck()
		{
			MainWindow w = Open(_sql);
			try
			{
				string msg = null;
				// The message step records the licence text; the panel must stay hidden after it.
				DialogDriver.Run(() => w.Fire("buttonEHS_Click"), DialogDriver.Message(t => msg = t));
				Assert.Equal(Rs("rsLicenceViolationEHS"), msg);
				Assert.False(w.Get<Panel>("panelEHSContainer").Visible);
			}
			finally
			{
				Close(w);
			}
		}

		[Fact]
		public void PrintPanelOffersAssignedCardsAndReportsAMissingTemplate()
		{
			// SCOPE_IDENTITY comes back as a SQL numeric, hence Convert.ToInt32 to get the new
			// person's id.
			int person = Convert.ToInt32(Scalar(_sql, "insert into Osoby (ID_Strom, Prijmeni, Jmeno, Expirace) values (2, @p0, '', '2099-01-01'); select SCOPE_IDENTITY()", "Tištěný"));
			Scalar(_sql, "insert into Karty (Kod, Text, ID_Osoba, Priznaky) values ('00000000000B0001', @p0, @p1, 2)", "Tisková", person);
			// Extra settings for Open: a printer and a visitor template id with no template behind
			// it, which leads to the missing-template message.
			MainWindow w = Open(_sql, new NameValueCollection { { "CTXFPrinter", "PDF" }, { "CardTemplateVisitorId", "999" } });
			try
			{
				Assert.True(w.Get<Button>("buttonPrintPanel").Visible);
				w.Fire("buttonPrintPanel_Click");
				Assert.True(w.Get<Panel>("panelCardPrint").Visible);
				ComboBox cards = w.Get<ComboBox>("comboBoxCardPrintCard");
				// The combo fills in its DropDown handler, so the handler is called by hand before
				// the items are counted; only the one seeded card appears.
				w.Call("comboBoxCardPrintCard_DropDown", cards, EventArgs.Empty);
				Assert.Single(cards.Items);
				cards.SelectedIndex = 0;
				string msg = null;
				// Steps run in order: confirm with buttonYes, then capture the message box.
				DialogDriver.Run(() => w.Fire("buttonPrintCard_Click"), f => f.Press("buttonYes"), DialogDriver.Message(t => msg = t));
				Assert.Equal(Rs("rsNoCardTemplateForVisitors"), msg);
			}
			finally
			{
				Close(w);
			}
		}

		[Fact]
		public void FunctionalButtonRefusesWhileTheServerIsOffline()
		{
			Scalar(_sql, "insert into PrideleneUdalosti (ID_Osoba, HWSystem, KodUdalosti, Nazev, Poradi) values (1, 1, 7, @p0, 0)", "Závora");
			MainWindow w = Open(_sql);
			try
			{
				// One seeded event row gives exactly one button, titled with its name.
				Button b = w.Get<Panel>("panelUserEventsButtons").Controls.OfType<Button>().Single();
				Assert.Equal("Závora", b.Text);
				string msg = null;
				// No ApsServer is running in this test, so the command is refused.
				DialogDriver.Run(() => b.PerformClick(), DialogDriver.Message(t => msg = t));
				Assert.Equal(Rs("rsCannotExecuteCommandAPSServerIsOffline"), msg);
			}
			finally
			{
				Close(w);
				// Clears the whole table, not only the seeded row.
				Scalar(_sql, "delete from PrideleneUdalosti");
			}
		}

		[Fact]
		public void SystemSettingSavesTheKeyboardCardEntry()
		{
			MainWindow w = Open(_sql);
			try
			{
				// Find with searchAll true looks through nested containers for the checkbox.
				DialogDriver.Run(() => w.Fire("toolStripMenuItemSetting_Click"),
					f => { f.Controls.Find("checkBoxEnterCardIdFromKeyboardEnabled", true).OfType<CheckBox>().Single().Checked = true; f.Press("buttonOK"); });
				// The choice is stored in Promenne and reset to 0 in finally, because the database
				// is shared.
				Assert.Equal(1, Convert.ToInt32(Scalar(_sql, "select hodnota from Promenne where Nazev = 'Navstevy_Klavesnice'")));
				// DropDown style lets the card combo take typed text.
				Assert.Equal(ComboBoxStyle.DropDown, w.Get<ComboBox>("comboBoxCards").DropDownStyle);
			}
			finally
			{
				Close(w);
				Scalar(_sql, "update Promenne set hodnota = 0 where Nazev = 'Navstevy_Klavesnice'");
			}
		}

		[Fact]
		public void LocalSettingWritesTheApbMonitorToTheLocalFile()
		{
			// Two controllers at addresses 11 and 12, so the registration and release choices can
			// differ.
			Scalar(_sql, "insert into Systemy (HWAdresa, Nazev, TypSystemu) values (11, @p0, 0), (12, @p1, 0)", "Příjem", "Výdej");
			MainWindow w = Open(_sql);
			try
			{
				DialogDriver.Run(() => w.Fire("localSettingToolStripMenuItem_Click"),
					f =>
					{
						f.Controls.Find("checkBoxEnableAPBMonitor", true).OfType<CheckBox>().Single().Checked = true;
						// The registration and the release controller are chosen apart.
						ComboBox registration = f.Get<ComboBox>("comboBoxSystemID"), release = f.Get<ComboBox>("comboBoxInsertEventOnReleaseSystemID");
						registration.SelectedItem = registration.Items.Cast<IDController>().Single(c => c.HWAddress == 11);
						release.SelectedItem = release.Items.Cast<IDController>().Single(c => c.HWAddress == 12);
						f.Press("buttonOK");
					});
				// The monitor flag lands as an XML attribute in the file named by
				// MainWindow.LocalConfigurationFileName.
				Assert.Contains("LocalAPBMonitor Use=\"True\"", File.ReadAllText(MainWindow.LocalConfigurationFileName));
				// The window's private fields now hold 11 for registration and 12 for release.
				Assert.Equal(new[] { 11, 12 }, new[] { w.Get<int>("_prLocSID"), w.Get<int>("_orLocSID") });
			}
			finally
			{
				Close(w);
				Scalar(_sql, "delete from Systemy where HWAdresa in (11, 12)");
			}
		}

		[Fact]
		public void OptionsSwitchTheClockToTwentyFourHours()
		{
			MainWindow w = Open(_sql);
			try
			{
				DialogDriver.Run(() => w.Fire("toolStripMenuItemOptions_Click"),
					f => { f.Controls.Find("comboBoxClockFormat", true).OfType<ComboBox>().Single().SelectedIndex = (int)ClockFormats.Clock24Hour; f.Press("buttonOK"); });
				Assert.Equal(ClockFormats.Clock24Hour, w.ClockFormat);
				// The AM/PM label changes on a later clock refresh, so it is polled instead of
				// read once.
				Assert.True(Pump(() => w.Get<Label>("labelClockAMPM").Text == ""));
			}
			finally
			{
				Close(w);
			}
		}

		[Fact]
		public void ApbMonitorShowsTheAntipassbackList()
		{
			int person = Convert.ToInt32(Scalar(_sql, "insert into Osoby (ID_Strom, Prijmeni, Jmeno, Expirace) values (1, @p0, '', '2099-01-01'); select SCOPE_IDENTITY()", "Zablokovaný"));
			// An archive event for the person, linked from Antipassback, gives the monitor one
			// entry.
			long ev = Convert.ToInt64(Scalar(_sql, "insert into Archiv (DatumACas, HWSystem, HWSitovyModul, KodUdalosti, ID_Osoba) values (getdate(), 1, 1, 1, @p0); select SCOPE_IDENTITY()", person));
			Scalar(_sql, "insert into Antipassback (ID_Osoba, ID_Archiv) values (@p0, @p1)", person, ev);
			// The third argument is local configuration XML that turns the APB monitor on at
			// start-up.
			MainWindow w = Open(_sql, null, "<configuration><LocalAPBMonitor Use=\"True\" /></configuration>");
			try
			{
				Form apb = null;
				// The monitor is found by name among Application.OpenForms once visible; apb is
				// assigned inside the condition.
				Assert.True(Pump(() => (apb = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == "ApbMonitorWindow" && f.Visible)) != null));
				ListView list = apb.Controls.Find("listViewApb", true).OfType<ListView>().Single();
				Assert.Single(list.Items);
			}
			finally
			{
				Close(w);
				// Clears the whole Antipassback table.
				Scalar(_sql, "delete from Antipassback");
			}
		}

		[Fact]
		public void AboutShowsTheProgramTheDatabaseVersionAndTheUser()
		{
			MainWindow w = Open(_sql);
			try
			{
				string program = null, version = null, user = null;
				DialogDriver.Run(() => w.Fire("aboutToolStripMenuItem1_Click"),
					f => { program = f.Get<Label>("labelProgram").Text; version = f.Get<Label>("labelDatabaseVersion").Text; user = f.Get<Label>("labelUser").Text; f.Close(); });
				Assert.Equal("APS Administrator.VIS", program);
				Assert.Equal("85", version);
				Assert.Equal("Správce", user);
			}
			finally
			{
				Close(w);
			}
		}

		[Fact]
		public void ImageMonitorShowsACardEventOfTheReaderChosenInTheLocalSettings()
		{
			// System 7 with module 3 is the reader chosen in the settings and used by the archive
			// event below.
			Scalar(_sql, "insert into Systemy (HWAdresa, Nazev, TypSystemu) values (7, @p0, 0); insert into Moduly (HWSystem, HWAdresa, Nazev) values (7, 3, @p1)", "APS 400", "Vchod");
			int person = Convert.ToInt32(Scalar(_sql, "insert into Osoby (ID_Strom, Prijmeni, Jmeno, Expirace) values (1, @p0, @p1, '2099-01-01'); select SCOPE_IDENTITY()", "Monitorovaný", "Ivan"));
			MainWindow w = Open(_sql);
			try
			{
				// The second step handles the module picker opened by buttonAddImageMonitorModule
				// and chooses its first listed module.
				DialogDriver.Run(() => w.Fire("localSettingToolStripMenuItem_Click"),
					f =>
					{
						f.Get<TabControl>("tabControl1").SelectedTab = f.Get<TabPage>("tabPageMonitorModules");
						f.Get<CheckBox>("checkBoxEnableImageMonitor").Checked = true;
						f.Get<NumericUpDown>("numericUpDownImageMonitorTimeout").Value = 600;
						f.Press("buttonAddImageMonitorModule");
						Assert.Single(f.Get<ListView>("listViewImageMonitorModules").Items);
						f.Press("buttonOK");
					},
					f => { f.Get<ListView>("listView").Items[0].Selected = true; f.Press("buttonOK"); });
				// Once a monitor module is set up, the offline photo button shows.
				Assert.True(w.Get<Button>("buttonOfflinePhoto").Visible);
				w.Fire("buttonOfflinePhoto_Click");
				Form monitor = w.Get<Form>("_imageMonitorWindow");
				Assert.True(monitor.Visible);
				// the events thread first notes the newest archive event; what comes after it is shown
				object events = w.Get<object>("_eventsThread");
				// Reads the private _lastId by reflection until it is 0 or more; the event is
				// inserted only after that point.
				Assert.True(Pump(() => (long)events.GetType().GetField("_lastId", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(events) >= 0));
				Scalar(_sql, "insert into Archiv (DatumACas, HWSystem, HWSitovyModul, KodUdalosti, ID_Osoba) values (getdate(), 7, 3, 1, @p0)", person);
				Label message = monitor.Controls.Find("labelMessage", true).OfType<Label>().Single();
				// The monitor's label must come to show the seeded person's last name.
				Assert.True(Pump(() => message.Text.Contains("Monitorovaný")));
			}
			finally
			{
				Close(w);
			}
		}
	}
}
