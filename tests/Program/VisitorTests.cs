using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using APS.Tests.Background;
using APS.Tests.Dialogs;
using APS.Tests.Support;
using APS400nAdministrator.Core;
using APSAdministrator.VIS;
using TF.Winform.Configuration;
using Xunit;
using static APS.Tests.Program.ProgramWindow;

namespace APS.Tests.Program
{
	/// <summary>The visitor desk.</summary>
	public class VisitorTests : IClassFixture<SqlServerFixture>
	{
		readonly SqlServerFixture _sql;

		public VisitorTests(SqlServerFixture sql)
		{
			_sql = sql;
		}

		int Visitor(string lastName, string firstName)
		{
			return Convert.ToInt32(Scalar(_sql, "insert into Osoby (ID_Strom, Prijmeni, Jmeno, Expirace) values (2, @p0, @p1, '2099-01-01'); select SCOPE_IDENTITY()", lastName, firstName));
		}

		[Fact]
		public void NewVisitClearsTheForm()
		{
			MainWindow w = Open(_sql);
			try
			{
				// PersonFound is called directly with an IDPerson that has only Family set, which
				// fills the form without any database lookup.
				w.Call("PersonFound", new IDPerson { Family = "Novák" });
				Assert.Equal("Novák", w.Get<TextBox>("textBoxLastName").Text);
				w.Fire("buttonNewVIsit_Click");
				Assert.Equal("", w.Get<TextBox>("textBoxLastName").Text);
				Assert.True(w.Get<Panel>("panelVisitor").Visible);
			}
			finally
			{
				Close(w);
			}
		}

		[Fact]
		public void SaveStopsAtTheLicenceCheck()
		{
			MainWindow w = Open(_sql);
			try
			{
				w.Get<TextBox>("textBoxLastName").Text = "Licencovaný";
				string msg = null;
				// The save is expected to end in the licence message, and no Osoby row with that
				// last name may be written.
				DialogDriver.Run(() => w.Fire("button3_Click"), DialogDriver.Message(t => msg = t));
				Assert.Equal(Rs("rsLicenceViolation"), msg);
				Assert.Equal(0, Convert.ToInt32(Scalar(_sql, "select count(*) from Osoby where Prijmeni = @p0", "Licencovaný")));
			}
			finally
			{
				Close(w);
			}
		}

		[Fact]
		public void FindByLastNameFillsTheForm()
		{
			Visitor("Hledaný", "Karel");
			MainWindow w = Open(_sql);
			try
			{
				// A partial last name is typed; the first entry in the result list is picked.
				w.Get<TextBox>("textBoxLastName").Text = "Hled";
				DialogDriver.Run(() => w.Fire("buttonFindLastName_Click"),
					f => { f.Get<ListView>("listViewVisitors").Items[0].Selected = true; f.Press("buttonOK"); });
				Assert.Equal("Karel", w.Get<TextBox>("textBoxFirstName").Text);
			}
			finally
			{
				Close(w);
			}
		}

		[Fact]
		public void RemoveDocumentDeletesIt()
		{
			int id = Visitor("Dokladový", "Jan");
			Scalar(_sql, "insert into Doklady (ID_Osoba, Cislo, Typ, Stat) values (@p0, @p1, 'I', 'CZE')", id, "111222333");
			MainWindow w = Open(_sql);
			try
			{
				w.Get<TextBox>("textBoxLastName").Text = "Dokladový";
				DialogDriver.Run(() => w.Fire("buttonFindLastName_Click"),
					f => { f.Get<ListView>("listViewVisitors").Items[0].Selected = true; f.Press("buttonOK"); });
				w.Get<ListView>("listViewAssignedDocuments").Items[0].Selected = true;
				DialogDriver.Run(() => w.Fire("buttonRemoveDocument_Click"), f => f.Press("buttonYes"));
				// Only rows with Smazano 0 are counted, so the assertion holds whether the
				// document row is removed or flagged.
				Assert.Equal(0, Convert.ToInt32(Scalar(_sql, "select count(*) from Doklady where Cislo = @p0 and Smazano = 0", "111222333")));
			}
			finally
			{
				Close(w);
			}
		}

		[Fact]
		public void ReadUnknownCardRegistersAVisitorCard()
		{
			WithReader((w, reader) =>
			{
				// The card message is sent inside Run so that the description dialog raised for
				// the unknown card is answered. Pump waits until the card row appears, passing 20
				// as its second argument.
				DialogDriver.Run(() => { reader.Send("CARD 00000000C0FFEE01"); Pump(() => Convert.ToInt32(Scalar(_sql, "select count(*) from Karty where Text = @p0", "Nová karta")) > 0, 20); },
					f => { f.Get<TextBox>("textBoxDescription").Text = "Nová karta"; f.Press("buttonOK"); });
				// Masking Priznaky with 2 must give 2, so that bit is set on the new card.
				Assert.Equal(2, Convert.ToInt32(Scalar(_sql, "select Priznaky & 2 from Karty where Text = @p0", "Nová karta")));
			});
		}

		[Fact]
		public void ReadFreeVisitorCardIsOfferedByItsText()
		{
			Scalar(_sql, "insert into Karty (Kod, Text, Priznaky) values ('00000000A1B2C3D4', @p0, 2)", "Návštěva 1");
			WithReader((w, reader) =>
			{
				reader.Send("CARD 00000000A1B2C3D4");
				ComboBox cards = w.Get<ComboBox>("comboBoxCards");
				Assert.True(Pump(() => cards.SelectedItem != null));
				Assert.Equal("Návštěva 1", cards.Text);
				// A key card with no holder yet is offered the same way.
				Scalar(_sql, "insert into Karty (Kod, Text, Priznaky) values ('00000000A1B2C3D5', @p0, 10)", "Návštěva 2");
				DialogDriver.Run(() => { reader.Send("CARD 00000000A1B2C3D5"); Assert.True(Pump(() => cards.Text == "Návštěva 2")); });
			});
		}

		[Fact]
		public void ScannedUnknownDocumentStartsANewVisitor()
		{
			WithReader((w, reader) =>
			{
				// Only two things are checked: the last name becomes non-empty, and the first name
				// matches EVA ignoring case.
				reader.Send("DOC I|D|CZE|987654321|SKENOVANA|EVA");
				Assert.True(Pump(() => w.Get<TextBox>("textBoxLastName").Text != ""));
				Assert.Equal("EVA", w.Get<TextBox>("textBoxFirstName").Text.ToUpper());
			});
		}

		[Fact]
		public void CardIdTypedOnTheKeyboardIsReadAsACard()
		{
			Scalar(_sql, "delete from Promenne where Nazev = 'Navstevy_Klavesnice'; insert into Promenne (Nazev, hodnota) values ('Navstevy_Klavesnice', 1)");
			MainWindow w = Open(_sql);
			try
			{
				ComboBox cards = w.Get<ComboBox>("comboBoxCards");
				cards.Text = "C0FFEE02";
				// Enter triggers the card read. The stored code is expected to be the typed text
				// padded with leading zeros to 16 characters: C0FFEE02 becomes 00000000C0FFEE02.
				DialogDriver.Run(() => { w.Call("comboBoxCards_KeyDown", cards, new KeyEventArgs(Keys.Enter)); Pump(() => Convert.ToInt32(Scalar(_sql, "select count(*) from Karty where Kod = @p0", "00000000C0FFEE02")) > 0); },
					f => { f.Get<TextBox>("textBoxDescription").Text = "Z klávesnice"; f.Press("buttonOK"); });
				Assert.Equal("Z klávesnice", Scalar(_sql, "select Text from Karty where Kod = @p0", "00000000C0FFEE02"));
			}
			finally
			{
				Close(w);
				Scalar(_sql, "update Promenne set hodnota = 0 where Nazev = 'Navstevy_Klavesnice'");
			}
		}

		[Fact]
		public void ReaderStatusFollowsTheConnectionAndTheIconReconnects()
		{
			int port = StandIn.FreePort();
			StandIn reader = new StandIn("MicroreaderServer", "--port " + port);
			MainWindow w = OpenWithReader(port);
			try
			{
				PictureBox icon = w.Get<PictureBox>("pictureBoxMicroreader");
				ToolTip tip = w.Get<ToolTip>("toolTipMicroreaderConnection");
				reader.WaitFor("client connected");
				Assert.True(Pump(() => icon.Cursor == Cursors.Default && tip.GetToolTip(icon).Contains(TF.Winform.Translations.DiaText.rsConnected)));
				reader.Dispose();
				Assert.True(Pump(() => icon.Cursor == Cursors.Hand && tip.GetToolTip(icon).Contains(TF.Winform.Translations.DiaText.rsDisconnected)));
				reader = new StandIn("MicroreaderServer", "--port " + port);
				w.Call("pictureBoxMicroreader_Click", icon, EventArgs.Empty);
				Assert.True(Pump(() => icon.Cursor == Cursors.Default && tip.GetToolTip(icon).Contains(TF.Winform.Translations.DiaText.rsConnected)));
			}
			finally
			{
				Close(w);
				reader.Dispose();
			}
		}

		[Fact]
		public void PhotoIsSetFromAFileForTheVisitor()
		{
			// A unique temporary file name keeps parallel or repeated runs from clashing; the
			// bitmap is 20 by 30 pixels.
			string png = Path.Combine(Path.GetTempPath(), "aps-visitor-photo-" + Guid.NewGuid().ToString("N") + ".png");
			using (Bitmap b = new Bitmap(20, 30))
				b.Save(png, ImageFormat.Png);
			MainWindow w = Open(_sql);
			try
			{
				DialogDriver.Run(() => w.Fire("nastavitFotografiiToolStripMenuItem_Click"),
					f => { f.Get<TextBox>("textBoxFileName").Text = png; f.Press("buttonOK"); });
				Assert.Equal(30, w.Get<PictureBox>("pictureBoxVisitorFoto").Image.Height);
				// The image height matches the bitmap, while the stored portrait begins with the
				// JPEG start-of-image marker FF D8, even though a PNG was loaded.
				Assert.Equal(new byte[] { 0xFF, 0xD8 }, w.Get<IDPerson>("_currentPerson").Portrait.Take(2).ToArray());
			}
			finally
			{
				Close(w);
				// The temporary file is deleted only after the window is closed.
				File.Delete(png);
			}
		}

		/// <summary>Runs the test on a window connected to a card-reader stand-in of its own.</summary>
		void WithReader(Action<MainWindow, StandIn> test)
		{
			int port = StandIn.FreePort();
			using (StandIn reader = new StandIn("MicroreaderServer", "--port " + port))
			{
				MainWindow w = OpenWithReader(port);
				try
				{
					reader.WaitFor("client connected");
					test(w, reader);
				}
				finally
				{
					Close(w);
				}
			}
		}

		MainWindow OpenWithReader(int port)
		{
			// The window is opened with the reader enabled on the loopback address and the given
			// port.
			return Open(_sql, new NameValueCollection { { "MicroReaderServerAddress", "127.0.0.1" }, { "MicroReaderServerPort", port.ToString() }, { "MicroReaderEnabled", "True" } });
		}
	}
}
