/*
 * Previews a person's photo and lets the user pick an image file or remove the photo. On OK the
 * result is stored in the person's Portrait as JPEG bytes. _portrait starts as the current photo.
 * Browse only previews a file; the name left in textBoxFileName is loaded again in ValidateInput,
 * and those bytes are what get saved. The remove button clears both the preview and _portrait.
 * Edit writes Portrait only after OK and returns the same person object.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using APS400nAdministrator.Core;
using APS400nAdministrator.Database;

namespace APSAdministrator.Dialogs
{
	/// <summary>
	/// Sets a person's photo from an image file (stored as JPEG), or removes it when removal is
	/// allowed. The person changes only on OK.
	/// </summary>
	public class EditPortraitDlg : BaseDlg
	{
		private static string rsCaption = "Fotografie";
		private static string rsFile = "Soubor:";
		private static string rsBrowse = "Vybrat...";
		private static string rsRemove = "Odebrat fotografii";
		private static string rsFilter = "Obrázky|*.jpg;*.jpeg;*.png;*.bmp;*.gif|Všechny soubory|*.*";
		private static string rsNoFile = "Vyberte soubor s fotografií.";
		private static string rsInvalidFile = "Soubor {0} nelze načíst jako obrázek.";

		private PictureBox pictureBoxPortrait;
		private TextBox textBoxFileName;
		private byte[] _portrait;
		/// <summary>
		/// Set only by the remove button; it is the one case in which an empty file name is
		/// accepted.
		/// </summary>
		private bool _removed;

		private EditPortraitDlg(IDPerson person, Image image, bool allowRemove) : base(rsCaption, 360, 420)
		{
			_portrait = person.Portrait;
			// The preview starts from the image passed in, not from the person's Portrait bytes.
			pictureBoxPortrait = AddWide(new PictureBox { Name = "pictureBoxPortrait", SizeMode = PictureBoxSizeMode.Zoom, BorderStyle = BorderStyle.FixedSingle, Image = image }, true);
			textBoxFileName = AddRow(rsFile, new TextBox { Name = "textBoxFileName" });
			FlowLayoutPanel buttons = AddRow("", new FlowLayoutPanel { AutoSize = true });
			Button buttonBrowse = new Button { Name = "buttonBrowse", Text = rsBrowse, AutoSize = true };
			buttonBrowse.Click += buttonBrowse_Click;
			buttons.Controls.Add(buttonBrowse);
			// When allowRemove is false this button is hidden, so _removed stays false.
			Button buttonRemove = new Button { Name = "buttonRemove", Text = rsRemove, AutoSize = true, Visible = allowRemove };
			buttonRemove.Click += (s, e) =>
			{
				_portrait = null;
				_removed = true;
				textBoxFileName.Text = "";
				pictureBoxPortrait.Image = null;
			};
			buttons.Controls.Add(buttonRemove);
		}

		private void buttonBrowse_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog ofd = new OpenFileDialog { Filter = rsFilter })
			{
				if (ofd.ShowDialog(this) == DialogResult.OK)
				{
					textBoxFileName.Text = ofd.FileName;
					byte[] data = Load(ofd.FileName);
					if (data != null)
						pictureBoxPortrait.Image = Image.FromStream(new MemoryStream(data));
				}
			}
		}

		/// <summary>The image of the file as JPEG, or null when it is not an image.</summary>
		private static byte[] Load(string fileName)
		{
			try
			{
				// The using blocks release the file, which Image.FromFile keeps open until
				// disposed. Any failure, such as a missing file or one that is not an image, is
				// caught and gives null.
				using (Image img = Image.FromFile(fileName))
				using (Bitmap bmp = new Bitmap(img))
				using (MemoryStream ms = new MemoryStream())
				{
					bmp.Save(ms, ImageFormat.Jpeg);
					return ms.ToArray();
				}
			}
			catch (Exception)
			{
				return null;
			}
		}

		protected override bool ValidateInput()
		{
			string fileName = textBoxFileName.Text.Trim();
			// A file name takes precedence over removal: after pressing remove and then choosing a
			// file, the file is saved.
			if (fileName.Length > 0)
			{
				byte[] data = Load(fileName);
				if (data == null)
					return Refuse(string.Format(rsInvalidFile, fileName), textBoxFileName);
				_portrait = data;
				return true;
			}
			// An empty name is refused unless the photo was removed, so OK without choosing a file
			// is refused even when the person already has a photo.
			if (!_removed)
				return Refuse(rsNoFile, textBoxFileName);
			return true;
		}

		/// <summary>
		/// Returns the person with the new photo (Portrait null when it was removed), or null when
		/// the dialog is cancelled.
		/// </summary>
		public static IDPerson Edit(IDPerson person, IDDatabase database, Image image, bool allowRemove, IDAttendantWorkplace attendantWorkplace, Form sender)
		{
			using (EditPortraitDlg dlg = new EditPortraitDlg(person, image, allowRemove))
			{
				if (dlg.ShowDialog(sender) != DialogResult.OK)
					return null;
				// After a removal _portrait is null, which clears the photo.
				person.Portrait = dlg._portrait;
				return person;
			}
		}
	}
}
