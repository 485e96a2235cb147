/*
 * Edits program options in a BaseDlg: the microreader server address, port and on/off switch, the
 * order and visibility of the presence-list columns, and the clock format. The caller sets the
 * properties before showing the dialog and reads them back afterwards. The column settings are
 * written back to the caller's HeaderSetting objects only in ValidateInput, after its checks pass.
 * The address and port boxes are enabled only while the microreader check box is ticked.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using APSAdministrator.Dialogs;

namespace APSAdministrator.VIS
{
	/// <summary>
	/// How the main window's clock shows the time. It lives here, next to the options dialog that
	/// edits it, because this library cannot see the program's own types.
	/// </summary>
	public enum ClockFormats
	{
		/// <summary>
		/// Each value maps to one combo-box index in ClockFormat: Clock24Hour to 0 and Clock12Hour
		/// to 1.
		/// </summary>
		Clock24Hour,
		Clock12Hour,
	}
}

namespace APS400nAdministrator.Core
{
	/// <summary>
	/// The options dialog: the microreader server (address, port, on/off), the columns of the
	/// presence lists (order and visibility) and the clock format.
	/// </summary>
	public class EditEnvironmentCfgDlg : BaseDlg
	{
		/// <summary>
		/// One column of the presence lists. The list of them sorts by Order.
		/// </summary>
		public class HeaderSetting : IComparable<HeaderSetting>
		{
			/// <summary>
			/// Width always starts at 100; this dialog never changes it.
			/// </summary>
			public HeaderSetting(string name, string text, bool selected, int order)
			{
				Name = name;
				Text = text;
				Selected = selected;
				Order = order;
				Width = 100;
			}

			/// <summary>
			/// Name can be set only by the constructor; Text is what the list item and ToString
			/// show.
			/// </summary>
			public string Name { get; private set; }
			public string Text { get; set; }
			public bool Selected { get; set; }
			public int Order { get; set; }
			public int Width { get; set; }

			/// <summary>
			/// Compares by Order only; equal orders end in no defined order, because List.Sort is
			/// not stable, and a null other throws.
			/// </summary>
			public int CompareTo(HeaderSetting other)
			{
				return Order.CompareTo(other.Order);
			}

			public override string ToString()
			{
				return Text;
			}
		}

		private static string rsCaption = "Možnosti";
		private static string rsMicroReaderEnabled = "Používat čtečku (microreader)";
		private static string rsMicroReaderAddress = "Adresa serveru čtečky:";
		private static string rsMicroReaderPort = "Port serveru čtečky:";
		private static string rsColumns = "Sloupce přehledu přítomných:";
		private static string rsUp = "Nahoru";
		private static string rsDown = "Dolů";
		private static string rsClockFormat = "Formát hodin:";
		private static string rsClock24Hour = "24hodinový (13:45)";
		private static string rsClock12Hour = "12hodinový (1:45 PM)";
		private static string rsEmptyMicroReaderAddress = "Zadejte adresu serveru čtečky.";
		private static string rsNoColumnSelected = "Vyberte alespoň jeden sloupec přehledu přítomných.";

		private CheckBox checkBoxMicroReaderEnabled;
		private TextBox textBoxMicroReaderAddress;
		private NumericUpDown numericUpDownMicroReaderPort;
		private ListView listViewHeaders;
		private ComboBox comboBoxClockFormat;
		/// <summary>
		/// Holds the caller's own list, not a copy; ValidateInput changes its items and re-sorts it
		/// in place.
		/// </summary>
		private List<HeaderSetting> _headers = new List<HeaderSetting>();

		public EditEnvironmentCfgDlg() : base(rsCaption, 420, 440)
		{
			checkBoxMicroReaderEnabled = AddRow("", new CheckBox { Name = "checkBoxMicroReaderEnabled", Text = rsMicroReaderEnabled });
			textBoxMicroReaderAddress = AddRow(rsMicroReaderAddress, new TextBox { Name = "textBoxMicroReaderAddress" });
			// The control enforces 1 to 65535; the MicroReaderPort setter clamps to this range
			// first, because NumericUpDown throws on a value outside Minimum and Maximum.
			numericUpDownMicroReaderPort = AddRow(rsMicroReaderPort, new NumericUpDown { Name = "numericUpDownMicroReaderPort", Minimum = 1, Maximum = 65535 });
			// The check marks give each column's visibility and the item order gives its position;
			// single selection lets Up and Down move exactly one item.
			listViewHeaders = AddRow(rsColumns, new ListView { Name = "listViewHeaders", View = View.List, CheckBoxes = true, HideSelection = false, MultiSelect = false });
			FlowLayoutPanel move = AddRow("", new FlowLayoutPanel { AutoSize = true });
			Button buttonUp = new Button { Name = "buttonUp", Text = rsUp };
			Button buttonDown = new Button { Name = "buttonDown", Text = rsDown };
			// Up moves the selected column one place towards the start, and Down moves it one
			// place towards the end.
			buttonUp.Click += (s, e) => MoveSelected(-1);
			buttonDown.Click += (s, e) => MoveSelected(1);
			move.Controls.Add(buttonUp);
			move.Controls.Add(buttonDown);
			comboBoxClockFormat = AddRow(rsClockFormat, new ComboBox { Name = "comboBoxClockFormat", DropDownStyle = ComboBoxStyle.DropDownList });
			comboBoxClockFormat.Items.AddRange(new object[] { rsClock24Hour, rsClock12Hour });
			// Starts with the 24-hour format until ClockFormat is set.
			comboBoxClockFormat.SelectedIndex = 0;
			// Keeps the address and port boxes enabled only while the microreader is on; the
			// MicroReaderEnabled setter repeats this because setting Checked to its current value
			// raises no CheckedChanged.
			checkBoxMicroReaderEnabled.CheckedChanged += (s, e) => textBoxMicroReaderAddress.Enabled = numericUpDownMicroReaderPort.Enabled = checkBoxMicroReaderEnabled.Checked;
		}

		public string MicroReaderAddress
		{
			// Trimmed, so an address of only spaces reads as empty and fails validation.
			get { return textBoxMicroReaderAddress.Text.Trim(); }
			set { textBoxMicroReaderAddress.Text = value; }
		}

		public int MicroReaderPort
		{
			get { return (int)numericUpDownMicroReaderPort.Value; }
			// Clamps to the control's range: 0 gives 1 and 70000 gives 65535.
			set { numericUpDownMicroReaderPort.Value = Math.Max(numericUpDownMicroReaderPort.Minimum, Math.Min(numericUpDownMicroReaderPort.Maximum, value)); }
		}

		public bool MicroReaderEnabled
		{
			get { return checkBoxMicroReaderEnabled.Checked; }
			set
			{
				checkBoxMicroReaderEnabled.Checked = value;
				textBoxMicroReaderAddress.Enabled = numericUpDownMicroReaderPort.Enabled = value;
			}
		}

		/// <summary>
		/// The columns, shown in their order with their visibility. The settings themselves change only
		/// on OK: Order becomes the shown position and Selected the check mark.
		/// </summary>
		public List<HeaderSetting> Headers
		{
			set
			{
				// Keeps the caller's list and fills the view from a sorted copy, so the caller's
				// order stays as it was until OK; each item's Tag links it to its HeaderSetting
				// for the write-back in ValidateInput.
				_headers = value;
				List<HeaderSetting> sorted = new List<HeaderSetting>(value);
				sorted.Sort();
				listViewHeaders.Items.Clear();
				foreach (HeaderSetting h in sorted)
					listViewHeaders.Items.Add(new ListViewItem(h.Text) { Tag = h, Checked = h.Selected });
			}
		}

		public APSAdministrator.VIS.ClockFormats ClockFormat
		{
			// Any index other than 1, including -1 for no selection, reads as Clock24Hour.
			get { return comboBoxClockFormat.SelectedIndex == 1 ? APSAdministrator.VIS.ClockFormats.Clock12Hour : APSAdministrator.VIS.ClockFormats.Clock24Hour; }
			set { comboBoxClockFormat.SelectedIndex = value == APSAdministrator.VIS.ClockFormats.Clock12Hour ? 1 : 0; }
		}

		/// <summary>
		/// Moves the selected item by step places; nothing happens with no selection or when the
		/// move would pass either end, for example Up on the first item gives index -1 and returns.
		/// </summary>
		private void MoveSelected(int step)
		{
			if (listViewHeaders.SelectedItems.Count == 0)
				return;
			ListViewItem item = listViewHeaders.SelectedItems[0];
			int index = item.Index + step;
			if (index < 0 || index >= listViewHeaders.Items.Count)
				return;
			// The item is removed and inserted again at the new index, and Selected is set again
			// so the next click moves the same item.
			listViewHeaders.Items.Remove(item);
			listViewHeaders.Items.Insert(index, item);
			item.Selected = true;
		}

		protected override bool ValidateInput()
		{
			// An empty address is refused only while the microreader is on; with the reader off,
			// any address is accepted.
			if (MicroReaderEnabled && MicroReaderAddress.Length == 0)
				return Refuse(rsEmptyMicroReaderAddress, textBoxMicroReaderAddress);
			// At least one column must stay checked, but an empty column list passes.
			if (listViewHeaders.Items.Count > 0 && listViewHeaders.CheckedItems.Count == 0)
				return Refuse(rsNoColumnSelected, listViewHeaders);
			// Runs only after both checks pass, so a refused dialog leaves the HeaderSetting
			// objects unchanged; for three items, Order becomes 0, 1 and 2 from top to bottom.
			foreach (ListViewItem item in listViewHeaders.Items)
			{
				HeaderSetting h = (HeaderSetting)item.Tag;
				h.Order = item.Index;
				h.Selected = item.Checked;
			}
			// Re-sorts the caller's list in place by the new Order values, so it ends up in the
			// shown order.
			_headers.Sort();
			return true;
		}
	}
}
