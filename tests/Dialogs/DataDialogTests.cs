/*
 * Runs the dialogs that read or write the database against the server that SqlServerFixture
 * provides, using DialogDriver.Run as the other dialog tests do. Each test adds rows with the Sql
 * helper, or saves residents and cards through IDDatabase. It then opens a dialog, drives it and
 * checks the returned object or what reached the database. xUnit shares one fixture across the
 * class, so rows remain from test to test. The tests keep controller addresses 41, 42 and 43, area
 * names and last names distinct, and counts such as a single listed row rely on that.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Linq;
using System.Windows.Forms;
using APS.Tests.Support;
using APS400nAdministrator.Core;
using APS400nAdministrator.Database;
using APS400nAdministrator.Dialogs;
using APSAdministrator.Dialogs;
using APSAdministrator.VIS;
using TF.Winform.Configuration;
using Xunit;

namespace APS.Tests.Dialogs
{
	/// The dialogs that read or write the database, on the SQL Server stand-in.
	public class DataDialogTests : IClassFixture<SqlServerFixture>
	{
		private readonly IDDatabase _db;
		private readonly string _cs;

		/// <summary>
		/// xUnit builds a new instance for every test, so _db is opened again each time on the same
		/// database.
		/// </summary>
		public DataDialogTests(SqlServerFixture sql)
		{
			_cs = sql.ConnectionString;
			_db = new IDDatabase(_cs, true);
		}

		/// <summary>
		/// Runs one statement and returns its scalar as an int. Arguments alternate parameter name
		/// and value, so an odd count fails on the missing value. No result or a NULL gives 0.
		/// SELECT SCOPE_IDENTITY() after an INSERT yields the new row's id, which Convert.ToInt32
		/// converts from its numeric type.
		/// </summary>
		private int Sql(string sql, params object[] nameValue)
		{
			using (SqlConnection cnn = new SqlConnection(_cs))
			{
				cnn.Open();
				SqlCommand cmd = new SqlCommand(sql, cnn);
				for (int i = 0; i < nameValue.Length; i += 2)
					cmd.Parameters.AddWithValue((string)nameValue[i], nameValue[i + 1]);
				object r = cmd.ExecuteScalar();
				return r == null || r == DBNull.Value ? 0 : Convert.ToInt32(r);
			}
		}

		/// <summary>
		/// Saves a resident under tree item 1; the tests read p.Id afterwards to link cards and
		/// check stored data.
		/// </summary>
		private IDPerson NewResident(string family)
		{
			IDPerson p = new IDPerson(_db.LoadIDStromItem(1)) { Family = family, Name = "Jan", CardExp = new DateTime(2099, 1, 1) };
			_db.SaveIDPerson(p);
			return p;
		}

		private IDCard NewCard(ulong code, string text, int person, bool apsKey)
		{
			// The numeric code later reads as 16 hex digits: 0xABC is found again as
			// 0000000000000ABC.
			IDCard c = new IDCard() { Code = new IDCardCode(code), Text = text, IDPerson = person, APSKey = apsKey };
			_db.SaveIDCard(c);
			return c;
		}

		[Fact]
		public void LoginRefusesWrongPasswordThenReturnsOperator()
		{
			string msg = null;
			// A wrong password is refused with a message, and the same dialog stays open for a
			// second try that changes only the password. The seeded operator is then returned.
			IDPerson user = DialogDriver.Run(() => new LoginDlg(null).Login(_db),
				f => { f.Get<TextBox>("textBoxLogin").Text = "admin"; f.Get<TextBox>("textBoxPassword").Text = "x"; f.Press("buttonOK"); },
				DialogDriver.Message(t => msg = t),
				f => { f.Get<TextBox>("textBoxPassword").Text = "admin"; f.Press("buttonOK"); });
			Assert.Equal("Neplatné přihlašovací jméno nebo heslo.", msg);
			Assert.Equal("Správce", user.Family);
		}

		[Fact]
		public void LoginChangeServerRaisesEventAndGivesNoUser()
		{
			LoginDlg dlg = new LoginDlg(null);
			bool raised = false;
			dlg.OnChangeServerRequired += (s, e) => raised = true;
			// The change-server button raises OnChangeServerRequired and makes Login return null
			// instead of a user.
			Assert.Null(DialogDriver.Run(() => dlg.Login(_db), f => f.Press("buttonChangeServer")));
			Assert.True(raised);
		}

		[Fact]
		public void PresenceStatusReturnsChosenAreaAndNeverMarksVisitorsAsLeft()
		{
			int area = Sql("INSERT INTO Oblasti (Nazev, Zkratka, BarvaPopredi, BarvaPozadi) VALUES (N'Recepce', N'R', N'000000', N'FFFFFF'); SELECT SCOPE_IDENTITY()");
			// The dialog starts with no area (-1), MarkAsLeft true and two visitors. OK without an
			// area is refused. After a valid OK, MarkAsLeft reads false although it was set to
			// true.
			EditPresenceStatusDlg dlg = new EditPresenceStatusDlg(true) { Areas = _db.LoadIDAreaCollection(), SelectedAreaId = -1, MarkAsLeft = true, VisitorsCount = 2 };
			string msg = null;
			DialogResult r = DialogDriver.Run(() => dlg.ShowDialog(),
				f => f.Press("buttonOK"), DialogDriver.Message(t => msg = t),
				f => { dlg.SelectedAreaId = area; f.Get<CheckBox>("checkBoxReleaseCards").Checked = true; f.Press("buttonOK"); });
			Assert.Equal("Vyberte oblast.", msg);
			Assert.Equal(DialogResult.OK, r);
			Assert.Equal(area, dlg.SelectedAreaId);
			Assert.True(dlg.ReleaseCards);
			Assert.False(dlg.MarkAsLeft);
		}

		[Fact]
		public void ReleaseCardOffersTheResidentsCards()
		{
			IDPerson p = NewResident("Uvolňovaný");
			NewCard(0x101, "Karta A", p.Id, false);
			NewCard(0x102, "Karta B", p.Id, false);
			// Both of the resident's cards are listed, and the second row's card is returned.
			IDCard card = DialogDriver.Run(() => ReleaseCardsDlg.ReleaseCard(_db, p, null),
				f => { ListView lv = f.Get<ListView>("listView"); Assert.Equal(2, lv.Items.Count); lv.Items[1].Selected = true; f.Press("buttonOK"); });
			Assert.Equal("Karta B", card.Text);

			string msg = null;
			// For a resident with no card, the only window is a message box, and the call returns
			// null without showing the list.
			Assert.Null(DialogDriver.Run(() => ReleaseCardsDlg.ReleaseCard(_db, NewResident("Bezkaret"), null), DialogDriver.Message(t => msg = t)));
			Assert.Equal("Osoba nemá přiřazenu žádnou kartu.", msg);
		}

		[Fact]
		public void ApplyTrainingReturnsCheckedTrainingsValidToEndOfDay()
		{
			int fire = Sql("INSERT INTO EHSTraining (Nazev) VALUES (N'Požární ochrana'); SELECT SCOPE_IDENTITY()");
			IDPerson p = NewResident("Školený");
			string msg = null;
			List<EHSAppliedTraining> list = DialogDriver.Run(() => ApplyEHSTrainingProlongDlg.Edit(_db.LoggedInUser, p, _db),
				f => f.Press("buttonOK"), DialogDriver.Message(t => msg = t),
				f =>
				{
					CheckedListBox lb = f.Get<CheckedListBox>("checkedListBoxTrainings");
					// The new training is found in the list by its id rather than by position.
					lb.SetItemChecked(lb.Items.IndexOf(lb.Items.Cast<EHSTraining>().First(t => t.Id == fire)), true);
					f.Get<DateTimePicker>("dateTimePickerValidTo").Value = new DateTime(2099, 5, 6);
					f.Press("buttonOK");
				});
			Assert.Equal("Vyberte alespoň jedno školení.", msg);
			EHSAppliedTraining a = Assert.Single(list);
			Assert.Equal(fire, a.Id_EHSTraining);
			Assert.Equal(p.Id, a.Id_Person);
			// The chosen day becomes ValidTo at 23:59:59, and each checked training gives one
			// entry tied to the person.
			Assert.Equal(new DateTime(2099, 5, 6, 23, 59, 59), a.ValidTo);
		}

		[Fact]
		public void FunctionButtonsTakeTheControllersEventsOnlyOnce()
		{
			Sql("INSERT INTO Systemy (HWAdresa, Nazev) VALUES (41, N'Brána')");
			Sql("INSERT INTO UzivatelskeUdalosti (HWSystem, Kod, Nazev) VALUES (41, 3, N'Otevřít závoru')");
			// The same form step picks controller 41, its one event with code 3, and a
			// description. It is used for both runs.
			Action<Form> fill = f =>
			{
				ComboBox s = f.Get<ComboBox>("comboBoxSystem");
				s.SelectedItem = s.Items.Cast<IDController>().First(c => c.HWAddress == 41);
				f.Get<ComboBox>("comboBoxEvent").SelectedIndex = 0;
				f.Get<TextBox>("textBoxDescription").Text = "Vjezd";
				f.Press("buttonOK");
			};
			AssignedUserEvent e = DialogDriver.Run(() => EditAssignedUserEventDlg.New(_db, new List<AssignedUserEvent>()), fill);
			Assert.Equal(41, e.SystemId);
			Assert.Equal(3, e.EventCode);
			Assert.Equal("Otevřít závoru", e.Name);
			Assert.Equal("Vjezd", e.Description);

			string msg = null;
			// The event already in the list is refused as a duplicate, and Cancel then returns
			// null.
			Assert.Null(DialogDriver.Run(() => EditAssignedUserEventDlg.New(_db, new List<AssignedUserEvent> { e }),
				fill, DialogDriver.Message(t => msg = t), f => f.Press("buttonCancel")));
			Assert.Equal("Tato událost je operátorovi již přiřazena.", msg);
		}

		[Fact]
		public void ExitRuleOfModuleWithAnyKeyAndNoDuplicate()
		{
			// Controller 42 is typed INTEGRA, so the type filter of SelectModuleDlg below includes
			// its module 5.
			Sql("INSERT INTO Systemy (HWAdresa, Nazev, TypSystemu) VALUES (42, N'Vrátnice', @t)", "@t", (int)SystemTypes.INTEGRA);
			Sql("INSERT INTO Moduly (HWSystem, HWAdresa, Nazev) VALUES (42, 5, N'Výstup')");
			Action<Form> fill = f =>
			{
				ComboBox s = f.Get<ComboBox>("comboBoxSystem");
				s.SelectedItem = s.Items.Cast<IDController>().First(c => c.HWAddress == 42);
				f.Get<ComboBox>("comboBoxModule").SelectedIndex = 0;
				f.Press("buttonOK");
			};
			EventRuleArg rule = DialogDriver.Run(() => EditEventRuleArgDlg.New(_db, new List<EventRuleArg>()), fill);
			// With no key chosen, the rule compares equal to EventRuleArg(42, 5, -1).
			Assert.Equal(0, rule.CompareTo(new EventRuleArg(42, 5, -1)));

			string msg = null;
			Assert.Null(DialogDriver.Run(() => EditEventRuleArgDlg.New(_db, new List<EventRuleArg> { rule }),
				fill, DialogDriver.Message(t => msg = t), f => f.Press("buttonCancel")));
			Assert.Equal("Toto pravidlo již v seznamu je.", msg);

			// Filtered to INTEGRA and ACU5, the list holds one module, so no other module of those
			// types may exist in the shared database.
			IDModuleDefinition m = DialogDriver.Run(() => SelectModuleDlg.Select(null, _db, null, new List<SystemTypes> { SystemTypes.INTEGRA, SystemTypes.ACU5 }),
				f => { ListView lv = f.Get<ListView>("listView"); Assert.Equal(1, lv.Items.Count); lv.Items[0].Selected = true; f.Press("buttonOK"); });
			Assert.Equal(5, m.HWAddress);
		}

		[Fact]
		public void FolderPickerOpensAtTheGivenFolder()
		{
			// Confirmed at once, the picker returns folder 2, so the folder it was given starts
			// selected.
			IDFolder folder = DialogDriver.Run(() => SelectIDStromItemDlg.Select(_db, 2), f => f.Press("buttonOK"));
			Assert.Equal(2, folder.Id);
		}

		[Fact]
		public void PersonPickerFindsResidentsByLastName()
		{
			NewResident("Operátorová");
			List<IDPerson> found = DialogDriver.Run(() => SelectPersonDlg.Select(null, _db),
				f =>
				{
					// The count of one requires that no resident from other tests matches this
					// part of a last name.
					f.Get<TextBox>("textBoxLastName").Text = "Operát";
					f.Press("buttonFind");
					ListView lv = f.Get<ListView>("listView");
					Assert.Equal(1, lv.Items.Count);
					lv.Items[0].Selected = true;
					f.Press("buttonOK");
				});
			Assert.Equal("Operátorová", Assert.Single(found).Family);
		}

		[Fact]
		public void FindVisitorFindsByCompanyEMailPhoneAndDocument()
		{
			// A visitor in folder 2 with company, e-mail, phone and a document. Each finder below
			// gets only part of the stored value, so the searches match on parts.
			int id = Sql("INSERT INTO Osoby (ID_Strom, Prijmeni, Pracoviste, EMail, Telefon, Expirace) VALUES (2, @p, @c, @e, @t, '2099-01-01'); SELECT SCOPE_IDENTITY()",
				"@p", "Dvořák", "@c", "Dvořák s.r.o.", "@e", "dvorak@firma.cz", "@t", "+420 601 234 567");
			Sql("INSERT INTO Doklady (ID_Osoba, Cislo, Typ, Stat) VALUES (@o, @n, 'I', 'CZE')", "@o", id, "@n", "123456789");
			Func<IDDatabase, string, Form, IDPerson>[] finds = { FindVisitorDlg.FindByCompany, FindVisitorDlg.FindByEMail, FindVisitorDlg.FindByTelephone, FindVisitorDlg.FindByDocumentNumber };
			string[] typed = { "Dvořák s", "rak@firma", "601 234", "345" };
			string settings = ConfigurationXml.FileName;
			// The settings file is pointed at a fresh temp path for the loop. In finally that file
			// is deleted and the previous name restored, even when an assert fails.
			ConfigurationXml.FileName = Path.Combine(Path.GetTempPath(), "aps-find-" + Guid.NewGuid().ToString("N") + ".config.xml");
			try
			{
				for (int i = 0; i < finds.Length; i++)
				{
					IDPerson found = DialogDriver.Run(() => finds[i](_db, typed[i], null),
						f => { Assert.Equal("123456789", Assert.Single(f.Get<ListView>("listViewVisitors").Items.Cast<ListViewItem>()).SubItems[6].Text); f.Press("buttonOK"); });
					Assert.Equal(id, found.Id);
				}
			}
			finally
			{
				File.Delete(ConfigurationXml.FileName);
				ConfigurationXml.FileName = settings;
			}
		}

		[Fact]
		public void APSKeyCardGetsThePlannedDataOfItsHolder()
		{
			// These variables and controller 43 with Priznaky 2 feed the data checked at the end.
			Sql("INSERT INTO Promenne (Nazev, hodnota) VALUES ('APSKeyIndexResident', 5); INSERT INTO Promenne (Nazev, hodnota) VALUES ('UseCardExpiration', 1)");
			Sql("INSERT INTO Systemy (HWAdresa, Nazev, Priznaky) VALUES (43, N'APS Key', 2)");
			// The holder's id appears in the checked data as four bytes, high byte first.
			IDPerson p = NewResident("Klíčník");
			NewCard(0xABC, "APS Key 1", p.Id, true);
			// Port 0 lets the system choose a free port, which LocalEndpoint passes on to the
			// reader.
			TcpListener server = new TcpListener(IPAddress.Loopback, 0);
			server.Start();
			MicroreaderClient reader = new MicroreaderClient { ServerAddress = "127.0.0.1", ServerPort = ((IPEndPoint)server.LocalEndpoint).Port, Enabled = true };
			reader.Open();
			try
			{
				// AcceptTcpClient blocks until the reader opened above has connected. The test
				// then acts as the reader server and sends a CARD line with the card's code.
				using (TcpClient client = server.AcceptTcpClient())
				{
					StreamWriter w = new StreamWriter(client.GetStream()) { AutoFlush = true };
					DialogDriver.Run(() => IssueAPSKeyCardDlg.Edit(reader, _db),
						f =>
						{
							w.WriteLine("CARD 0000000000000ABC");
							// Messages are pumped until labelPerson shows the holder or five
							// seconds pass, so OK normally comes after the card was read.
							DateTime end = DateTime.Now.AddSeconds(5);
							while (f.Get<Label>("labelPerson").Text.Length == 0 && DateTime.Now < end)
								Application.DoEvents();
							f.Press("buttonOK");
						});
				}
			}
			finally
			{
				// Closing the reader and stopping the listener happen whether or not the dialog
				// step succeeded.
				reader.Close();
				server.Stop();
			}
			// The resident's card index, the holder's id, his expiration 20990101, the controller that serves APS Key readers.
			Assert.Equal(new byte[] { 5, (byte)(p.Id >> 24), (byte)(p.Id >> 16), (byte)(p.Id >> 8), (byte)p.Id, 0x01, 0x40, 0x48, 0x95, 43 },
				_db.FindCardCode("0000000000000ABC").APSKeyData);
		}

		[Fact]
		public void AreaPickerOffersOnlyTheWorkplacesAreas()
		{
			// Two areas exist, but the workplace is linked only to the first, so the picker lists
			// just that one.
			int a1 = Sql("INSERT INTO Oblasti (Nazev, Zkratka, BarvaPopredi, BarvaPozadi) VALUES (N'Hala A', N'A', N'000000', N'FFFFFF'); SELECT SCOPE_IDENTITY()");
			Sql("INSERT INTO Oblasti (Nazev, Zkratka, BarvaPopredi, BarvaPozadi) VALUES (N'Hala B', N'B', N'000000', N'FFFFFF')");
			int w = Sql("INSERT INTO PracovisteObsluhy (Nazev) VALUES (N'Vrátnice 1'); SELECT SCOPE_IDENTITY()");
			Sql("INSERT INTO PracovisteObsluhyOblasti (ID_PracovisteObsluhy, ID_Oblast) VALUES (@w, @a)", "@w", w, "@a", a1);
			IDArea area = DialogDriver.Run(() => SelectAreaDialog.Select(_db, _db.LoadIDAttendanceWorkplace(w, false)),
				f => { ListView lv = f.Get<ListView>("listView"); Assert.Equal(1, lv.Items.Count); lv.Items[0].Selected = true; f.Press("buttonOK"); });
			Assert.Equal(a1, area.Id);
		}

		[Fact]
		public void RouteGetsNameStateAndCheckedGroups()
		{
			int g = Sql("INSERT INTO Skupiny (Nazev, HWSystem) VALUES (N'Návštěvy přízemí', 1); SELECT SCOPE_IDENTITY()");
			string msg = null;
			// OK without a name is refused. The named route with the group checked comes back
			// enabled and holds only that group.
			IDTrasa trasa = DialogDriver.Run(() => EditIDTrasaDlg.New(_db),
				f => f.Press("buttonOK"), DialogDriver.Message(t => msg = t),
				f =>
				{
					f.Get<TextBox>("textBoxName").Text = "Přízemí";
					CheckedListBox lb = f.Get<CheckedListBox>("checkedListBoxGroups");
					lb.SetItemChecked(lb.Items.IndexOf(lb.Items.Cast<IDAccessGroup>().First(x => x.Id == g)), true);
					f.Press("buttonOK");
				});
			Assert.Equal("Zadejte název trasy.", msg);
			Assert.Equal("Přízemí", trasa.Name);
			Assert.False(trasa.IsDisabled);
			Assert.Equal(g, Assert.Single(trasa.Groups).IDSkupina);
		}
	}
}
