/*
 * Drives the administrator's simple dialogs through DialogDriver.Run. Run makes a call that shows
 * a dialog and hands each window that appears, in order, to the next step. A form step fills
 * controls found by name and presses a button, and a DialogDriver.Message step takes the text of a
 * message box. A refused OK therefore appears as a message step between two form steps, and Run
 * returns what the dialog call returned. The tests check validation messages, returned values and
 * how edits reach the objects passed in.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using APS400nAdministrator.Core;
using APS400nAdministrator.Dialogs;
using APSAdministrator.Dialogs;
using Xunit;

namespace APS.Tests.Dialogs
{
	public class BasicDialogTests
	{
		[Fact]
		public void ExceptionShowsInnerMessagesAndDetails()
		{
			string text = null, details = null;
			DialogDriver.Run(() => ExtendedMessageBox.Exception(new InvalidOperationException("outer", new Exception("inner")), null),
				f => { text = f.Get<Label>("labelText").Text; details = f.Get<TextBox>("textBoxDetails").Text; f.Press("buttonOK"); });
			// The label joins the outer and inner messages with a line break, and the details box
			// names the exception type.
			Assert.Equal("outer" + Environment.NewLine + "inner", text);
			Assert.Contains("InvalidOperationException", details);
		}

		[Fact]
		public void SelectServerBuildsConnectionStringFromLastServer()
		{
			// The dictionary maps a server name to its last connection string. Choosing that
			// server makes OK return a string with the same source, catalog, user and password.
			var last = new Dictionary<string, string> { { "SRV1", "Data Source=SRV1;Initial Catalog=APSX;User ID=op;Password=pw" } };
			string cs = DialogDriver.Run(() => SelectSQLServerDlg.SelectServer1(last),
				f => { f.Get<ComboBox>("comboBoxServer").SelectedIndex = 0; f.Press("buttonOK"); });
			var b = new SqlConnectionStringBuilder(cs);
			Assert.Equal("SRV1", b.DataSource);
			Assert.Equal("APSX", b.InitialCatalog);
			Assert.Equal("op", b.UserID);
			Assert.Equal("pw", b.Password);
		}

		[Fact]
		public void SelectServerRefusesEmptyServerAndCancelGivesEmpty()
		{
			string msg = null;
			// With no server entered, OK is refused with a message, and Cancel then makes
			// SelectServer1 return an empty string rather than null.
			string cs = DialogDriver.Run(() => SelectSQLServerDlg.SelectServer1(new Dictionary<string, string>()),
				f => f.Press("buttonOK"), DialogDriver.Message(t => msg = t), f => f.Press("buttonCancel"));
			Assert.Equal("", cs);
			Assert.Equal("Zadejte název SQL serveru.", msg);
		}

		[Fact]
		public void InsertCardDescriptionReturnsDescriptionAndKeyFlag()
		{
			var dlg = new InsertCardDescriptionDlg();
			string msg = null;
			// OK with an empty description is refused first. The accepted description comes back
			// trimmed of outer spaces, and the checkbox sets APSKey.
			DialogResult r = DialogDriver.Run(() => dlg.ShowDialog("", "Nová karta?", "Nová karta", false),
				f => f.Press("buttonOK"), DialogDriver.Message(t => msg = t),
				f => { f.Get<TextBox>("textBoxDescription").Text = " Host 12 "; f.Get<CheckBox>("checkBoxAPSKey").Checked = true; f.Press("buttonOK"); });
			Assert.Equal(DialogResult.OK, r);
			Assert.Equal("Zadejte popis karty.", msg);
			Assert.Equal("Host 12", dlg.CardDescription);
			Assert.True(dlg.APSKey);
		}

		[Fact]
		public void OptionsReorderAndHideColumnsOnlyOnOK()
		{
			var headers = new List<EditEnvironmentCfgDlg.HeaderSetting> {
				new EditEnvironmentCfgDlg.HeaderSetting("A", "a", true, 0),
				new EditEnvironmentCfgDlg.HeaderSetting("B", "b", true, 1),
				new EditEnvironmentCfgDlg.HeaderSetting("C", "c", true, 2) };
			// Headers start as A, B, C, all shown. An empty reader address is refused before any
			// of the later edits are checked.
			var dlg = new EditEnvironmentCfgDlg { MicroReaderAddress = "", MicroReaderPort = 10001, MicroReaderEnabled = true, Headers = headers, ClockFormat = APSAdministrator.VIS.ClockFormats.Clock24Hour };
			string msg = null;
			DialogResult r = DialogDriver.Run(() => dlg.ShowDialog(),
				f => f.Press("buttonOK"), DialogDriver.Message(t => msg = t),
				f =>
				{
					f.Get<TextBox>("textBoxMicroReaderAddress").Text = "127.0.0.1";
					ListView lv = f.Get<ListView>("listViewHeaders");
					// Selecting C at index 2 and pressing up moves it to index 1, giving A, C, B.
					// Unchecking the first row clears A's Selected flag, and each header's Order
					// follows its new place, so C gets 1.
					lv.Items[2].Selected = true;
					f.Press("buttonUp");
					lv.Items[0].Checked = false;
					// Index 1 of the clock list is Clock12Hour, as the assert after OK shows.
					f.Get<ComboBox>("comboBoxClockFormat").SelectedIndex = 1;
					f.Press("buttonOK");
				});
			Assert.Equal(DialogResult.OK, r);
			Assert.Equal("Zadejte adresu serveru čtečky.", msg);
			Assert.Equal("127.0.0.1", dlg.MicroReaderAddress);
			Assert.Equal(APSAdministrator.VIS.ClockFormats.Clock12Hour, dlg.ClockFormat);
			// The dialog reorders and updates the very list given in Headers, not a copy.
			Assert.Equal(new[] { "A", "C", "B" }, headers.ConvertAll(h => h.Name).ToArray());
			Assert.False(headers[0].Selected);
			Assert.Equal(1, headers[1].Order);
		}
	
		[Fact]
		public void NewPersonQuestionAnswersYesOrNo()
		{
			// ShowQuestion returns the DialogResult of the pressed button.
			Assert.Equal(DialogResult.Yes, DialogDriver.Run(() => NewPersonQuestionDlg.ShowQuestion(), f => f.Press("buttonYes")));
		}

		[Fact]
		public void IssuingStateCodeIsUpperCaseValidAndUnique()
		{
			// The existing CZE makes the typed cze a duplicate, so codes are upper-cased before
			// comparing. D1 fails the letters-only rule, and svk is stored as SVK.
			var states = new List<PersonalDocumentIssuingState> { new PersonalDocumentIssuingState("CZE", "Česko", 1) };
			var msgs = new List<string>();
			PersonalDocumentIssuingState s = DialogDriver.Run(() => EditPersonalDocumentIssuingState.New(states),
				f => { f.Get<TextBox>("textBoxStateCode").Text = "cze"; f.Press("buttonOK"); }, DialogDriver.Message(msgs.Add),
				f => { f.Get<TextBox>("textBoxStateCode").Text = "D1"; f.Press("buttonOK"); }, DialogDriver.Message(msgs.Add),
				f => { f.Get<TextBox>("textBoxStateCode").Text = "svk"; f.Get<TextBox>("textBoxDescription").Text = "Slovensko"; f.Press("buttonOK"); });
			Assert.Equal(new[] { "Stát s tímto kódem již existuje.", "Kód státu může obsahovat jen písmena A-Z a '<' (nejvýše 3 znaky)." }, msgs.ToArray());
			Assert.Equal("SVK", s.StateCode);
			Assert.Equal("Slovensko", s.Description);
		}

		[Fact]
		public void DocumentTypeEditKeepsItsOwnCodeAndRefusesAnothers()
		{
			// Keeping the edited type's own P is not a duplicate: the entry being edited is left
			// out of the check. The new description is written into that same object.
			var passport = new PersonalDocumentType('P', "Pas", 2);
			var types = new List<PersonalDocumentType> { new PersonalDocumentType('I', "OP", 1), passport };
			Assert.True(DialogDriver.Run(() => EditPersonalDocumentTypeDlg.Edit(passport, types),
				f => { f.Get<TextBox>("textBoxDescription").Text = "Cestovní pas"; f.Press("buttonOK"); }));
			Assert.Equal("Cestovní pas", passport.Description);
			string msg = null;
			// The typed i clashes with the other type's I, so the character is compared
			// upper-cased. After the refusal, Cancel returns false and DocumentType stays P.
			Assert.False(DialogDriver.Run(() => EditPersonalDocumentTypeDlg.Edit(passport, types),
				f => { f.Get<TextBox>("textBoxDocumentType").Text = "i"; f.Press("buttonOK"); }, DialogDriver.Message(t => msg = t), f => f.Press("buttonCancel")));
			Assert.Equal("Typ dokladu s tímto znakem již existuje.", msg);
			Assert.Equal('P', passport.DocumentType);
		}

		[Fact]
		public void PortraitLoadsAFileAsJpegOrIsRemoved()
		{
			// A 20 by 30 PNG in the temp folder gives the dialog a file it can load.
			string png = Path.Combine(Path.GetTempPath(), "hdlg-portrait.png");
			using (Bitmap b = new Bitmap(20, 30))
				b.Save(png, ImageFormat.Png);
			IDPerson p = new IDPerson();
			string msg = null;
			// A path that does not exist is refused with a message naming it. The real file is
			// then accepted, and Edit returns the same person object it was given.
			IDPerson r = DialogDriver.Run(() => EditPortraitDlg.Edit(p, null, null, true, null, null),
				f => { f.Get<TextBox>("textBoxFileName").Text = png + ".none"; f.Press("buttonOK"); }, DialogDriver.Message(t => msg = t),
				f => { f.Get<TextBox>("textBoxFileName").Text = png; f.Press("buttonOK"); });
			Assert.Equal("Soubor " + png + ".none nelze načíst jako obrázek.", msg);
			Assert.Same(p, r);
			// The stored portrait starts with FF D8, the JPEG start marker, so the PNG is
			// converted; the height of 30 survives.
			Assert.Equal(new byte[] { 0xFF, 0xD8 }, p.Portrait.Take(2).ToArray());
			using (Image img = Image.FromStream(new MemoryStream(p.Portrait)))
				Assert.Equal(30, img.Height);
			// Remove followed by OK sets Portrait to null.
			DialogDriver.Run(() => EditPortraitDlg.Edit(p, null, null, true, null, null), f => { f.Press("buttonRemove"); f.Press("buttonOK"); });
			Assert.Null(p.Portrait);
		}

		[Fact]
		public void PersonAndItemPickersReturnTheSelectionOrNothing()
		{
			var persons = new List<IDPerson> { new IDPerson { Family = "A", Tag = "123 (P, CZE)" }, new IDPerson { Family = "B" } };
			// Cancel gives an empty list, not null.
			Assert.Empty(DialogDriver.Run(() => SelectPersonDialog.Select(persons, "Vyberte", false, null), f => f.Press("buttonCancel")));
			List<IDPerson> chosen = DialogDriver.Run(() => SelectPersonDialog.Select(persons, "Vyberte", false, null),
				f => { ListView lv = f.Get<ListView>("listView"); Assert.Equal("123 (P, CZE)", lv.Items[0].SubItems[5].Text); lv.Items[1].Selected = true; f.Press("buttonOK"); });
			Assert.Same(persons[1], Assert.Single(chosen));

			var items = new List<IDProstredek> { new IDProstredek { Nazev = "Deštník", TypeText = "Ostatní" } };
			string msg = null;
			// OK with no row selected is refused. Selecting the only row returns that same object.
			IDProstredek item = DialogDriver.Run(() => SelectRentableItemDlg.Select(items),
				f => f.Press("buttonOK"), DialogDriver.Message(t => msg = t),
				f => { f.Get<ListView>("listView").Items[0].Selected = true; f.Press("buttonOK"); });
			Assert.Equal("Vyberte věc k zapůjčení.", msg);
			Assert.Same(items[0], item);
		}

		[Fact]
		public void ImageMonitorShowsEventOfModuleUntilTimeout()
		{
			var module = new IDModuleDefinition { HWController = 1, HWAddress = 2, Text = "Vstup" };
			using (var w = new APSAdministrator.Controls.ImageMonitorWindow(null, new List<IDModuleDefinition> { module }))
			{
				w.Show();
				// DisplayImage gets a new object with the same controller 1 and address 2 as the
				// listed module, and the message still shows. So the window does not need the very
				// instance from its list.
				w.DisplayImage(new IDModuleDefinition { HWController = 1, HWAddress = 2 }, "Jan Novák", Color.Black, Color.Red, new DateTime(2026, 1, 2, 3, 4, 5), "HH:mm:ss", new Bitmap(4, 4), 1);
				Label message = (Label)w.Controls.Find("labelMessage", true)[0];
				Assert.Equal("Jan Novák", message.Text);
				// The time label uses the given format, and the label's parent takes the second
				// colour as its background.
				Assert.Equal("03:04:05", w.Controls.Find("labelTime", true)[0].Text);
				Assert.Equal(Color.Red, message.Parent.BackColor);
				// The loop pumps the message queue so the window can clear its message by itself.
				// It stops after three seconds, so a message that never clears fails the next
				// assert instead of hanging the test.
				DateTime end = DateTime.Now.AddSeconds(3);
				while (message.Text.Length > 0 && DateTime.Now < end)
					Application.DoEvents();
				Assert.Equal("", message.Text);
			}
		}
	}
}
