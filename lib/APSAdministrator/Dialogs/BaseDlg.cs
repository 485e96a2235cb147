using System;
using System.Drawing;
using System.Windows.Forms;

namespace APSAdministrator.Dialogs
{
	/// <summary>
	/// Common frame of the dialogs built in code: labelled rows in a grid, OK and Cancel at the
	/// bottom. OK closes the dialog only when ValidateInput accepts the input; a refusal shows its
	/// message and keeps the dialog open.
	/// </summary>
	public class BaseDlg : Form
	{
		protected TableLayoutPanel _body;
		protected FlowLayoutPanel _buttons;
		protected Button buttonOK;
		protected Button buttonCancel;

		public BaseDlg(string caption, int width, int height)
		{
			Text = caption;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(width, height);

			_body = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
			_body.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			_body.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));

			_buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 40, Padding = new Padding(4) };
			buttonCancel = new Button { Name = "buttonCancel", Text = TF.Winform.Translations.DiaText.CANCEL, DialogResult = DialogResult.Cancel };
			buttonOK = new Button { Name = "buttonOK", Text = TF.Winform.Translations.DiaText.OK };
			buttonOK.Click += buttonOK_Click;
			_buttons.Controls.Add(buttonCancel);
			_buttons.Controls.Add(buttonOK);

			Controls.Add(_body);
			Controls.Add(_buttons);
			AcceptButton = buttonOK;
			CancelButton = buttonCancel;
		}

		/// <summary>Shows the dialog over sender when sender is on screen, else on its own.</summary>
		public DialogResult ShowDialog(Form sender)
		{
			return sender != null && !sender.IsDisposed && sender.Visible ? base.ShowDialog(sender) : base.ShowDialog();
		}

		/// <summary>Adds a row with a label and a control that fills the rest of the row.</summary>
		protected T AddRow<T>(string label, T control) where T : Control
		{
			control.Dock = DockStyle.Fill;
			_body.RowStyles.Add(new RowStyle(control is ListView || control is PictureBox || control is ListBox || control is CheckedListBox ? SizeType.Percent : SizeType.AutoSize, 100));
			_body.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left | AnchorStyles.Top, Margin = new Padding(3, 6, 3, 3) }, 0, _body.RowStyles.Count - 1);
			_body.Controls.Add(control, 1, _body.RowStyles.Count - 1);
			return control;
		}

		/// <summary>Adds a control that spans both columns.</summary>
		protected T AddWide<T>(T control, bool fill) where T : Control
		{
			control.Dock = DockStyle.Fill;
			_body.RowStyles.Add(new RowStyle(fill ? SizeType.Percent : SizeType.AutoSize, 100));
			_body.Controls.Add(control, 0, _body.RowStyles.Count - 1);
			_body.SetColumnSpan(control, 2);
			return control;
		}

		/// <summary>Adds a list with these columns over the whole width; a double click is OK.</summary>
		protected ListView AddList(bool multiSelect, params string[] columns)
		{
			ListView list = AddWide(new ListView { Name = "listView", View = View.Details, FullRowSelect = true, HideSelection = false, MultiSelect = multiSelect }, true);
			foreach (string c in columns)
				list.Columns.Add(c, -2);
			list.DoubleClick += (s, e) => buttonOK.PerformClick();
			return list;
		}

		/// <summary>Checks the input before OK closes the dialog; false keeps it open.</summary>
		protected virtual bool ValidateInput()
		{
			return true;
		}

		/// <summary>Shows the refusal of an input and puts the focus on the control concerned.</summary>
		protected bool Refuse(string message, Control control)
		{
			ExtendedMessageBox.Warning(message, this);
			if (control != null)
				control.Focus();
			return false;
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			if (ValidateInput())
			{
				DialogResult = DialogResult.OK;
			}
		}
	}
}
