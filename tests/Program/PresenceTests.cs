/*
 * Checks MainWindow's present-visitor list, its APS server status label and its clock against the
 * shared fixture database. PresentVisitor seeds an area of its own, a visitor and a Pritomnost row
 * on each call, and returns the person id. Row finds a list item by its text, which is the last
 * name. The list fills after the window opens, so each test polls with Pump before touching a row.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using APS.Tests.Background;
using APS.Tests.Dialogs;
using APS.Tests.Support;
using APS400nAdministrator.Core;
using APSAdministrator.VIS;
using Xunit;
using static APS.Tests.Program.ProgramWindow;

namespace APS.Tests.Program
{
	/// <summary>The presence lists from visMonitor, the APS server status and the clock.</summary>
	public class PresenceTests : IClassFixture<SqlServerFixture>
	{
		readonly SqlServerFixture _sql;

		public PresenceTests(SqlServerFixture sql)
		{
			_sql = sql;
		}

		/// <summary>A visitor present in a new area.</summary>
		int PresentVisitor(string lastName)
		{
			// The last name is part of the area name, giving each call its own area.
			int area = Convert.ToInt32(Scalar(_sql, "insert into Oblasti (Nazev, Zkratka, BarvaPopredi, BarvaPozadi) values (@p0, @p1, '000000', 'FFFFFF'); select SCOPE_IDENTITY()", "Vrátnice " + lastName, "V"));
			// SCOPE_IDENTITY comes back as a SQL numeric, hence Convert.ToInt32.
			int id = Convert.ToInt32(Scalar(_sql, "insert into Osoby (ID_Strom, Prijmeni, Jmeno, Expirace) values (2, @p0, @p1, '2099-01-01'); select SCOPE_IDENTITY()", lastName, "Jan"));
			Scalar(_sql, "insert into Pritomnost (ID_Osoba, ID_Oblast, DatumACas) values (@p0, @p1, getdate())", id, area);
			return id;
		}

		static ListViewItem Row(MainWindow w, string lastName)
		{
			// Returns null when no item shows that text, so it works both as a wait condition and
			// as a lookup.
			return w.Get<ListView>("listViewPresentVisitors").Items.Cast<ListViewItem>().FirstOrDefault(i => i.Text == lastName);
		}

		[Fact]
		public void PresentVisitorIsListedAndOpensOnDoubleClick()
		{
			PresentVisitor("Přítomný");
			MainWindow w = Open(_sql);
			try
			{
				Assert.True(Pump(() => Row(w, "Přítomný") != null));
				// The item is selected before firing, because the double-click handler acts on the
				// selection.
				Row(w, "Přítomný").Selected = true;
				w.Fire("listViewPresentVisitors_DoubleClick");
				Assert.Equal("Přítomný", w.Get<TextBox>("textBoxLastName").Text);
			}
			finally
			{
				Close(w);
			}
		}

		[Fact]
		public void HeaderClickSortsAndReversesTheList()
		{
			PresentVisitor("Adam");
			PresentVisitor("Zeman");
			MainWindow w = Open(_sql);
			try
			{
				ListView list = w.Get<ListView>("listViewPresentVisitors");
				Assert.True(Pump(() => Row(w, "Adam") != null && Row(w, "Zeman") != null));
				// The first click on column 0 puts Zeman first, and the second click reverses the
				// order to put Adam first.
				w.Call("listView2_ColumnClick", list, new ColumnClickEventArgs(0));
				Assert.Equal("Zeman", list.Items[0].Text);
				w.Call("listView2_ColumnClick", list, new ColumnClickEventArgs(0));
				Assert.Equal("Adam", list.Items[0].Text);
			}
			finally
			{
				Close(w);
			}
		}

		[Fact]
		public void ApsServerHeartbeatShowsOnlineAndChangeStatusMovesTheVisitor()
		{
			int id = PresentVisitor("Přesunutý");
			int exit = Convert.ToInt32(Scalar(_sql, "insert into Oblasti (Nazev, Zkratka, BarvaPopredi, BarvaPozadi) values (@p0, 'X', '000000', 'FFFFFF'); select SCOPE_IDENTITY()", "Venku"));
			MainWindow w = Open(_sql);
			try
			{
				Label status = w.Get<Label>("labelAPSServerStatus");
				// With no server running, the label reads OFFLINE first.
				Assert.True(Pump(() => status.Text == "OFFLINE"));
				// While the using block is open, a StandIn named ApsServer gets the fixture's
				// connection string, and the label must turn ONLINE.
				using (new StandIn("ApsServer", "--connection \"" + _sql.ConnectionString + "\""))
				{
					Assert.True(Pump(() => status.Text == "ONLINE"));
					Assert.True(Pump(() => Row(w, "Přesunutý") != null));
					Row(w, "Přesunutý").Selected = true;
					// The area is picked by name from the dialog's IDArea items.
					DialogDriver.Run(() => w.Fire("changeStatusToolStripMenuItem_Click"),
						f => { f.Get<ComboBox>("comboBoxArea").SelectedItem = f.Get<ComboBox>("comboBoxArea").Items.Cast<IDArea>().First(a => a.Name == "Venku"); f.Press("buttonOK"); });
					// The visitor's Pritomnost row must now point at the exit area.
					Assert.Equal(exit, Convert.ToInt32(Scalar(_sql, "select ID_Oblast from Pritomnost where ID_Osoba = @p0", id)));
				}
			}
			finally
			{
				Close(w);
			}
		}

		[Fact]
		public void ClockShowsTheServerTime()
		{
			MainWindow w = Open(_sql);
			try
			{
				// The date label is polled until it equals today's local short date.
				Assert.True(Pump(() => w.Get<Label>("labelDate").Text == DateTime.Now.ToShortDateString()));
				// Hours may have one or two digits; minutes always have two.
				Assert.Matches(@"^\d{1,2}:\d\d$", w.Get<Label>("labelClockHourMin").Text);
			}
			finally
			{
				Close(w);
			}
		}
	}
}
