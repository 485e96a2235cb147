using System.Windows.Forms;
using APS400nAdministrator.Core;
using APSAdministrator.Dialogs;

namespace APS400nAdministrator.Dialogs
{
	/// <summary>
	/// Changes the presence of the selected persons: the area they are now in, whether their
	/// visitor cards are released and, for contract members only, whether they are marked as left.
	/// </summary>
	public class EditPresenceStatusDlg : BaseDlg
	{
		private static string rsCaption = "Změna stavu přítomnosti";
		private static string rsCount = "Počet vybraných osob:";
		private static string rsArea = "Oblast:";
		private static string rsReleaseCards = "Uvolnit návštěvnické karty";
		private static string rsMarkAsLeft = "Označit jako odešlé";
		private static string rsNoArea = "Vyberte oblast.";

		private Label labelCount;
		private ComboBox comboBoxArea;
		private CheckBox checkBoxReleaseCards;
		private CheckBox checkBoxMarkAsLeft;
		private int _selectedAreaId;
		private bool _visitors;

		/// <param name="visitors">true for visitors, false for contract members (only they can be marked as left)</param>
		public EditPresenceStatusDlg(bool visitors) : base(rsCaption, 380, 170)
		{
			_visitors = visitors;
			labelCount = AddRow(rsCount, new Label { Name = "labelCount", AutoSize = true });
			comboBoxArea = AddRow(rsArea, new ComboBox { Name = "comboBoxArea", DropDownStyle = ComboBoxStyle.DropDownList });
			checkBoxReleaseCards = AddRow("", new CheckBox { Name = "checkBoxReleaseCards", Text = rsReleaseCards });
			checkBoxMarkAsLeft = AddRow("", new CheckBox { Name = "checkBoxMarkAsLeft", Text = rsMarkAsLeft, Visible = !visitors });
		}

		public IDAreaCollection Areas
		{
			set
			{
				comboBoxArea.Items.Clear();
				foreach (IDArea area in value)
					comboBoxArea.Items.Add(area);
				SelectedAreaId = _selectedAreaId;
			}
		}

		/// <summary>The chosen area's id; 0 or an unknown id selects nothing.</summary>
		public int SelectedAreaId
		{
			get { return comboBoxArea.SelectedItem is IDArea ? ((IDArea)comboBoxArea.SelectedItem).Id : _selectedAreaId; }
			set
			{
				_selectedAreaId = value;
				comboBoxArea.SelectedIndex = -1;
				foreach (IDArea area in comboBoxArea.Items)
					if (area.Id == value)
						comboBoxArea.SelectedItem = area;
			}
		}

		public bool ReleaseCards
		{
			get { return checkBoxReleaseCards.Checked; }
			set { checkBoxReleaseCards.Checked = value; }
		}

		public bool MarkAsLeft
		{
			get { return !_visitors && checkBoxMarkAsLeft.Checked; }
			set { checkBoxMarkAsLeft.Checked = value; }
		}

		public int VisitorsCount
		{
			set { labelCount.Text = value.ToString(); }
		}

		protected override bool ValidateInput()
		{
			if (!(comboBoxArea.SelectedItem is IDArea))
				return Refuse(rsNoArea, comboBoxArea);
			return true;
		}
	}
}
