/*
 * Drives the resident panel of the main window against a SQL Server database shared through the
 * class fixture. Each test seeds rows directly (a person in tree 1, plus cards, areas, rented
 * items or documents as needed), opens the window and finds that person by last name. It then
 * fires handlers by name and answers the dialogs they raise, and finally checks both the controls
 * and the database rows. The window is closed in a finally block, so a failed assertion does not
 * leave it open for the next test.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using APS.Tests.Dialogs;
using APS.Tests.Support;
using APS400nAdministrator.Core;
using APSAdministrator.VIS;
using Xunit;
using static APS.Tests.Program.ProgramWindow;

namespace APS.Tests.Program
{
	/// <summary>Residents and spare cards.</summary>
	public class ResidentTests : IClassFixture<SqlServerFixture>
	{
		/// <summary>
		/// Under xUnit's class-fixture model, the same database fixture is handed to every test
		/// instance of this class, so rows from earlier tests stay visible.
		/// </summary>
		readonly SqlServerFixture _sql;

		public ResidentTests(SqlServerFixture sql)
		{
			_sql = sql;
			// Each of the three settings is deleted before it is inserted, so every run ends with
			// exactly one row per name, set to 1, whatever earlier runs left behind.
			Scalar(_sql, "delete from Promenne where Nazev in ('Navstevy_ResidentPR', 'Navstevy_ResidentCR', 'RentingItemsEnabled'); insert into Promenne (Nazev, hodnota) values ('Navstevy_ResidentPR', 1); insert into Promenne (Nazev, hodnota) values ('Navstevy_ResidentCR', 1); insert into Promenne (Nazev, hodnota) values ('RentingItemsEnabled', 1)");
		}

		int Resident(string lastName)
		{
			// Inserts the person with a far expiry date and the first name Petr, then returns
			// SCOPE_IDENTITY converted to int. Each test uses its own last name, so the find
			// matches only its own row in the shared database.
			return Convert.ToInt32(Scalar(_sql, "insert into Osoby (ID_Strom, Prijmeni, Jmeno, Expirace) values (1, @p0, @p1, '2099-01-01'); select SCOPE_IDENTITY()", lastName, "Petr"));
		}

		/// <summary>The resident view with the resident found by last name.</summary>
		MainWindow Found(string lastName)
		{
			// The resident view is opened before the last name is typed, and the find is fired
			// only after that.
			MainWindow w = Open(_sql);
			w.Fire("buttonResident_Click");
			w.Get<TextBox>("textBoxResidentLastName").Text = lastName;
			w.Fire("buttonResidentFind_Click");
			return w;
		}

		[Fact]
		public void FindResidentShowsHimInTheResidentPanel()
		{
			// The loop after this line adds only the document types that are missing, so repeated
			// runs against the same database add no duplicates.
			int id = Resident("Rezidentní");
			// 32 document types: the last one stands at index 32, after the blank entry.
			foreach (char c in "0123456789ABCDEFGHJKLMNOQRSTUV")
				if (Convert.ToInt32(Scalar(_sql, "select count(*) from TypyDokladu where Typ = @p0", c.ToString())) == 0)
					Scalar(_sql, "insert into TypyDokladu (Typ) values (@p0)", c.ToString());
			MainWindow w = Found("Rezidentní");
			try
			{
				Assert.True(w.Get<Panel>("panelResident").Visible);
				Assert.Equal(id, w.Get<IDPerson>("_currentResident").Id);
				Assert.Equal("Petr", w.Get<TextBox>("textBoxResidentFirstName").Text);
				// That type filters too: the resident has no document of it.
				w.Get<ComboBox>("comboBoxResidentPersonalDocumentType").SelectedIndex = 32;
				string msg = null;
				// A second find, now filtered by the selected document type, should end in a
				// message box, whose text is captured into msg.
				DialogDriver.Run(() => w.Fire("buttonResidentFind_Click"), DialogDriver.Message(t => msg = t));
				Assert.Equal(Rs("rsNoPersonalCardsMatchingGivenCriteriaFound"), msg);
			}
			finally
			{
				Close(w);
			}
		}

		[Fact]
		public void ResidentWithSeveralDocumentsShowsThemAll()
		{
			int id = Resident("Doložený");
			Scalar(_sql, "insert into Doklady (ID_Osoba, Cislo, Typ, Stat) values (@p0, @p1, 'I', 'CZE'); insert into Doklady (ID_Osoba, Cislo, Typ, Stat) values (@p0, @p2, 'P', 'CZE')", id, "111222333", "444555666");
			MainWindow w = Found("Doložený");
			try
			{
				Assert.True(w.Get<Panel>("panelResidentPersonalDocumentsInfo").Visible);
				string[] numbers = null;
				// The numbers are sorted before they are compared, so the assertion does not
				// depend on the order of the list; OK is pressed to close the dialog.
				DialogDriver.Run(() => w.Fire("linkLabelResidentPersonalDocumentInfo_Click"),
					f => { numbers = f.Get<ListView>("listView").Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(n => n).ToArray(); f.Press("buttonOK"); });
				Assert.Equal(new[] { "111222333", "444555666" }, numbers);
			}
			finally
			{
				Close(w);
			}
		}

		[Fact]
		public void CancelDropsTheFoundResident()
		{
			Resident("Zrušený");
			MainWindow w = Found("Zrušený");
			try
			{
				w.Fire("buttonCancelResident_Click");
				Assert.Null(w.Get<IDPerson>("_currentResident"));
				Assert.Equal("", w.Get<TextBox>("textBoxResidentLastName").Text);
			}
			finally
			{
				Close(w);
			}
		}

		[Fact]
		public void AssignSpareCardStopsAtTheLicenceCheck()
		{
			int id = Resident("Náhradník");
			// The card has no holder and Priznaky 2. The test expects the licence message, and
			// ID_Osoba must still be DBNull afterwards, so no assignment was written.
			int card = Convert.ToInt32(Scalar(_sql, "insert into Karty (Kod, Text, Priznaky) values ('00000000000A0001', 'Náhradní 1', 2); select SCOPE_IDENTITY()"));
			MainWindow w = Found("Náhradník");
			try
			{
				ComboBox cards = w.Get<ComboBox>("comboBoxResidentAccessCard");
				// The Enter handler is called by hand before SelectedIndex is set to 0, because
				// setting that index on an empty combo box throws.
				w.Call("comboBoxResidentAccessCard_Enter", cards, EventArgs.Empty);
				cards.SelectedIndex = 0;
				string msg = null;
				DialogDriver.Run(() => w.Fire("buttonResidentAssignCard_Click"), DialogDriver.Message(t => msg = t));
				Assert.Equal(Rs("rsLicenceViolation"), msg);
				Assert.Equal(DBNull.Value, Scalar(_sql, "select ID_Osoba from Karty where IDKarta = @p0", card));
			}
			finally
			{
				Close(w);
			}
		}

		[Fact]
		public void SetAreaSavesTheResidentsPresence()
		{
			int id = Resident("Umístěný");
			int area = Convert.ToInt32(Scalar(_sql, "insert into Oblasti (Nazev, Zkratka, BarvaPopredi, BarvaPozadi) values (@p0, 'H', '000000', 'FFFFFF'); select SCOPE_IDENTITY()", "Hala"));
			MainWindow w = Found("Umístěný");
			try
			{
				DialogDriver.Run(() => w.Fire("buttonSetResidentArea_Click"), SelectInList("Hala"));
				// The presence row for the resident must point at the area created above.
				Assert.Equal(area, Convert.ToInt32(Scalar(_sql, "select ID_Oblast from Pritomnost where ID_Osoba = @p0", id)));
			}
			finally
			{
				Close(w);
			}
		}

		[Fact]
		public void RentAndReturnAnItem()
		{
			int id = Resident("Půjčující");
			int type = Convert.ToInt32(Scalar(_sql, "insert into TypyProstredku (Nazev) values (@p0); select SCOPE_IDENTITY()", "Klíč"));
			// The item starts with ID_Osoba 0, the same value the test expects again once the item
			// is returned.
			int item = Convert.ToInt32(Scalar(_sql, "insert into Prostredky (ID_TypProstredku, Nazev, ID_Osoba) values (@p0, @p1, 0); select SCOPE_IDENTITY()", type, "Klíč 12"));
			MainWindow w = Found("Půjčující");
			try
			{
				DialogDriver.Run(() => w.Fire("buttonRentItem_Click"), SelectInList("Klíč 12"));
				Assert.Equal(id, Convert.ToInt32(Scalar(_sql, "select ID_Osoba from Prostredky where IDProstredek = @p0", item)));
				// The first rented item is selected because the return handler acts on the
				// selection, and it then asks for confirmation, answered with Yes.
				w.Get<ListView>("listViewRentedItems").Items[0].Selected = true;
				DialogDriver.Run(() => w.Fire("buttonReturnItems_Click"), f => f.Press("buttonYes"));
				Assert.Equal(0, Convert.ToInt32(Scalar(_sql, "select ID_Osoba from Prostredky where IDProstredek = @p0", item)));
			}
			finally
			{
				Close(w);
			}
		}

		[Fact]
		public void ReleaseQueuesTheReleaseOfTheResidentsCard()
		{
			int id = Resident("Odevzdávající");
			int card = Convert.ToInt32(Scalar(_sql, "insert into Karty (Kod, Text, ID_Osoba, Priznaky) values ('00000000000A0002', @p0, @p1, 0); select SCOPE_IDENTITY()", "Osobní 2", id));
			MainWindow w = Found("Odevzdávající");
			try
			{
				// The steps answer the dialogs in order: pick the card in the list, confirm with
				// Yes, then dismiss a message whose text is ignored.
				DialogDriver.Run(() => w.Fire("buttonReleaseCards_Click"), SelectInList("Osobní 2"), f => f.Press("buttonYes"), DialogDriver.Message(t => { }));
				// A single Prikazy row with Stav 0 for this card is expected, and the found
				// resident must be dropped afterwards.
				Assert.Equal(1, Convert.ToInt32(Scalar(_sql, "select count(*) from Prikazy where Parametr1 = @p0 and Stav = 0", card)));
				Assert.Null(w.Get<IDPerson>("_currentResident"));
			}
			finally
			{
				Close(w);
			}
		}

		[Fact]
		public void SpareCardGridListsTheLentCardAndReleasesIt()
		{
			int id = Resident("Zapůjčený");
			int card = Convert.ToInt32(Scalar(_sql, "insert into Karty (Kod, Text, ID_Osoba, Priznaky) values ('00000000000A0003', @p0, @p1, 2); select SCOPE_IDENTITY()", "Náhradní 3", id));
			// No find happens here: the spare-card grid is filled by the window itself, and Pump
			// waits until it holds the one row.
			MainWindow w = Open(_sql);
			try
			{
				DataGridView grid = w.Get<DataGridView>("dataGridViewAssignedSpareCards");
				Assert.True(Pump(() => grid.Rows.Count == 1));
				grid.Rows[0].Selected = true;
				// The context-menu Opening handler is called by hand with the row already
				// selected, before the menu item is fired.
				w.Call("contextMenuStripAssignedSpareCards_Opening", grid, new System.ComponentModel.CancelEventArgs());
				DialogDriver.Run(() => w.Fire("releaseCardToolStripMenuItem_Click"), f => f.Press("buttonYes"), DialogDriver.Message(t => { }));
				Assert.Equal(1, Convert.ToInt32(Scalar(_sql, "select count(*) from Prikazy where Parametr1 = @p0", card)));
			}
			finally
			{
				Close(w);
			}
		}

		/// <summary>A step that picks the row or item with the text in the dialog's list and presses OK.</summary>
		static Action<Form> SelectInList(string text)
		{
			// Searches for a ListView first. Each item's Selected is set to whether its text or
			// any sub-item text equals the given text, so items that do not match are deselected.
			// If there is no ListView, the first ListBox is used instead, where a substring match
			// selects the item and the last match wins. The form's AcceptButton is clicked at the
			// end.
			return f =>
			{
				ListView lv = Find<ListView>(f);
				if (lv != null)
				{
					foreach (ListViewItem i in lv.Items)
						i.Selected = i.Text == text || i.SubItems.Cast<ListViewItem.ListViewSubItem>().Any(s => s.Text == text);
				}
				else
				{
					ListBox lb = Find<ListBox>(f);
					foreach (object o in lb.Items)
						if (o.ToString().Contains(text))
							lb.SelectedItem = o;
				}
				f.AcceptButton.PerformClick();
			};
		}

		/// <summary>
		/// A depth-first search over c's descendants that tests each child before descending into
		/// it and returns the first T it meets, or null. The control c itself is not tested.
		/// </summary>
		static T Find<T>(Control c) where T : Control
		{
			foreach (Control x in c.Controls)
			{
				if (x is T)
					return (T)x;
				T y = Find<T>(x);
				if (y != null)
					return y;
			}
			return null;
		}
	}
}
