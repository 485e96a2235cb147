/*
 * Replaces MessageBox with a Form built on a two-column table. The icon goes in column 0; the text
 * goes in column 1, with an optional read-only details box below it and the button row below that.
 * The constructor builds the buttons from MessageBoxButtons and sets the accept, cancel and focus
 * buttons. The private Show moves the call to the owner's thread when needed, plays the sound and
 * picks the owner. Every public helper goes through it with a fixed caption, icon and default, and
 * the result is the DialogResult of the button that was clicked.
 */
using System;
using System.Drawing;
using System.Media;
using System.Windows.Forms;
using DiaText = TF.Winform.Translations.DiaText;

namespace APSAdministrator.Dialogs
{
	/// <summary>
	/// The program's message box: a modal form with the text, the icon and the buttons asked for.
	/// An important message shows its text in bold red; an exception shows its message and, below
	/// it, the full exception text.
	/// </summary>
	public class ExtendedMessageBox : Form
	{
		private static string rsYes = "Ano";
		private static string rsNo = "Ne";
		private static string rsAbort = "Přerušit";
		private static string rsRetry = "Opakovat";
		private static string rsIgnore = "Ignorovat";

		private Label labelText;
		private TextBox textBoxDetails;
		private FlowLayoutPanel _buttons;

		private ExtendedMessageBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, bool topMost, bool important, string details)
		{
			Text = caption;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			TopMost = topMost;
			// With GrowAndShrink the form takes the size of its table, so a longer text or the
			// details box makes the window larger.
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;

			TableLayoutPanel table = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Padding = new Padding(10) };
			Icon systemIcon = GetIcon(icon);
			if (systemIcon != null)
				table.Controls.Add(new PictureBox { Image = systemIcon.ToBitmap(), Size = new Size(36, 36), SizeMode = PictureBoxSizeMode.CenterImage }, 0, 0);
			// A maximum width of 480 with height 0 wraps the text at 480 pixels while leaving its
			// height unlimited.
			labelText = new Label { Name = "labelText", Text = text, AutoSize = true, MaximumSize = new Size(480, 0), Margin = new Padding(8) };
			if (important)
			{
				labelText.Font = new Font(Font, FontStyle.Bold);
				labelText.ForeColor = Color.Red;
			}
			table.Controls.Add(labelText, 1, 0);
			// When there are details they take row 1, and the buttons move to row 2.
			if (details != null)
			{
				textBoxDetails = new TextBox { Name = "textBoxDetails", Text = details, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Size = new Size(480, 120) };
				table.Controls.Add(textBoxDetails, 1, 1);
			}

			_buttons = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.LeftToRight, Anchor = AnchorStyles.Right };
			// Buttons are added in the same order that MessageBoxButtons names them, so Button1 to
			// Button3 map to indexes 0 to 2 of _buttons.
			switch (buttons)
			{
				case MessageBoxButtons.OK: AddButtons("buttonOK", DiaText.OK, DialogResult.OK); break;
				case MessageBoxButtons.OKCancel: AddButtons("buttonOK", DiaText.OK, DialogResult.OK, "buttonCancel", DiaText.CANCEL, DialogResult.Cancel); break;
				case MessageBoxButtons.YesNo: AddButtons("buttonYes", rsYes, DialogResult.Yes, "buttonNo", rsNo, DialogResult.No); break;
				case MessageBoxButtons.YesNoCancel: AddButtons("buttonYes", rsYes, DialogResult.Yes, "buttonNo", rsNo, DialogResult.No, "buttonCancel", DiaText.CANCEL, DialogResult.Cancel); break;
				case MessageBoxButtons.RetryCancel: AddButtons("buttonRetry", rsRetry, DialogResult.Retry, "buttonCancel", DiaText.CANCEL, DialogResult.Cancel); break;
				case MessageBoxButtons.AbortRetryIgnore: AddButtons("buttonAbort", rsAbort, DialogResult.Abort, "buttonRetry", rsRetry, DialogResult.Retry, "buttonIgnore", rsIgnore, DialogResult.Ignore); break;
			}
			table.Controls.Add(_buttons, 1, details != null ? 2 : 1);
			Controls.Add(table);

			// The default button gets the focus and Enter; Escape closes with the last button (Cancel or No),
			// or with OK when it is the only one.
			int index = defaultButton == MessageBoxDefaultButton.Button3 ? 2 : defaultButton == MessageBoxDefaultButton.Button2 ? 1 : 0;
			// The index is clamped to the last button. Button3 on a Yes/No box gives index 2, and
			// Math.Min(2, 1) = 1 picks No.
			Button def = (Button)_buttons.Controls[Math.Min(index, _buttons.Controls.Count - 1)];
			AcceptButton = def;
			CancelButton = (Button)_buttons.Controls[_buttons.Controls.Count - 1];
			// Setting ActiveControl gives the default button the keyboard focus when the box
			// opens.
			ActiveControl = def;
		}

		/// <summary>
		/// The arguments come in triples of name, text and DialogResult. The casts expect exactly
		/// that order and a length that is a multiple of three.
		/// </summary>
		private void AddButtons(params object[] defs)
		{
			for (int i = 0; i < defs.Length; i += 3)
				_buttons.Controls.Add(new Button { Name = (string)defs[i], Text = (string)defs[i + 1], DialogResult = (DialogResult)defs[i + 2] });
		}

		/// <summary>
		/// MessageBoxIcon.None and any value not listed return null, and the constructor then adds
		/// no picture. The text stays in column 1 either way.
		/// </summary>
		private static Icon GetIcon(MessageBoxIcon icon)
		{
			switch (icon)
			{
				case MessageBoxIcon.Error: return SystemIcons.Error;
				case MessageBoxIcon.Question: return SystemIcons.Question;
				case MessageBoxIcon.Warning: return SystemIcons.Warning;
				case MessageBoxIcon.Information: return SystemIcons.Information;
				default: return null;
			}
		}

		/// <summary>
		/// Icons without their own system sound, including None, play the plain beep.
		/// </summary>
		private static void PlaySound(MessageBoxIcon icon)
		{
			switch (icon)
			{
				case MessageBoxIcon.Error: SystemSounds.Hand.Play(); break;
				case MessageBoxIcon.Question: SystemSounds.Question.Play(); break;
				case MessageBoxIcon.Warning: SystemSounds.Exclamation.Play(); break;
				case MessageBoxIcon.Information: SystemSounds.Asterisk.Play(); break;
				default: SystemSounds.Beep.Play(); break;
			}
		}

		/// <summary>
		/// The public helpers all end here, passing details (null except for exceptions) and the
		/// sender used as owner.
		/// </summary>
		private static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, bool playSound, bool topMost, bool important, string details, Form sender)
		{
			// Messages may come from worker threads; the box is then shown on the sender's thread.
			if (sender != null && !sender.IsDisposed && sender.InvokeRequired)
				return (DialogResult)sender.Invoke(new Func<DialogResult>(() => Show(text, caption, buttons, icon, defaultButton, playSound, topMost, important, details, sender)));

			// On the UI thread InvokeRequired is false, so the Invoke above re-enters this method
			// only once. Invoke blocks the worker thread until the box closes and passes back the
			// result.
			if (playSound)
				PlaySound(icon);
			using (ExtendedMessageBox box = new ExtendedMessageBox(text, caption, buttons, icon, defaultButton, topMost, important, details))
			{
				// The sender becomes the owner only while it is visible. Otherwise the box has no
				// parent to centre on and is centred on the screen.
				if (sender != null && !sender.IsDisposed && sender.Visible)
					return box.ShowDialog(sender);
				box.StartPosition = FormStartPosition.CenterScreen;
				return box.ShowDialog();
			}
		}

		/// <summary>Shows a message; playSound plays the icon's system sound, topMost keeps the box above
		/// all windows, important shows the text in bold red.</summary>
		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, bool playSound, bool topMost, bool important, Form sender)
		{
			return Show(text, caption, buttons, icon, defaultButton, playSound, topMost, important, null, sender);
		}

		/// <summary>
		/// This overload discards the result, uses the first button as default and plays the icon's
		/// sound.
		/// </summary>
		public static void Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, Form sender)
		{
			Show(text, caption, buttons, icon, MessageBoxDefaultButton.Button1, true, false, false, null, sender);
		}

		public static void Error(string text, Form sender)
		{
			Show(text, DiaText.ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error, sender);
		}

		public static void Warning(string text, Form sender)
		{
			Show(text, DiaText.WARNING, MessageBoxButtons.OK, MessageBoxIcon.Warning, sender);
		}

		public static void Information(string text, Form sender)
		{
			Show(text, DiaText.INFORMATION, MessageBoxButtons.OK, MessageBoxIcon.Information, sender);
		}

		/// <summary>
		/// A plain question: Yes/No with the question icon, and Yes as the default.
		/// </summary>
		public static DialogResult Question(string text, Form sender)
		{
			return Show(text, DiaText.QUESTION, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, true, false, false, null, sender);
		}

		/// <summary>A question whose Yes has consequences: the text is shown in bold red and No is the default.</summary>
		public static DialogResult ImportantQuestion(string text, Form sender)
		{
			return Show(text, DiaText.QUESTION, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2, true, false, true, null, sender);
		}

		/// <summary>Shows the messages of an exception and its inner exceptions, with the full text below.</summary>
		public static void Exception(Exception ex, Form sender)
		{
			// The message shows each exception's message on its own line, outermost first. For
			// example, "Save failed" with an inner "Timeout" gives two lines. The details box gets
			// ex.ToString(), which includes the stack traces.
			string text = ex.Message;
			for (Exception inner = ex.InnerException; inner != null; inner = inner.InnerException)
				text += Environment.NewLine + inner.Message;
			Show(text, DiaText.ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, true, false, false, ex.ToString(), sender);
		}
	}
}
