/*
 * Edits the translations of one object's texts in a grid. There is one row per name returned by
 * GetNames (for forms only) and one per [Translatable] static field of the object's type. For each
 * text, FillRows passes the object's current value to Remember under a key built from the type and
 * the name. It then shows GetDefaultText and GetTranslation for that key and keeps the key in the
 * row's Tag. OK gathers the third column by key, hands it to SetTranslations and reloads the
 * object. Picking another language makes it active, reloads the object and rebuilds the rows.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Reflection;
using System.Windows.Forms;

namespace TF.Winform.Translations.Dialogs
{
	/// <summary>
	/// Translation editor of translate mode: lists the texts of one object (the names its GetNames
	/// returns and its [Translatable] strings) with the code's text and the translation in the
	/// active language; the language can be switched here. OK saves the typed translations for the
	/// active language and reloads the object's texts.
	/// </summary>
	public class TranslationDlg : Form
	{
		readonly object _target;
		readonly Type _type;
		readonly ComboBox _comboLanguage = new ComboBox();
		readonly DataGridView _grid = new DataGridView();
		readonly Button _buttonOK = new Button();
		readonly Button _buttonCancel = new Button();

		public TranslationDlg(object target)
		{
			_target = target;
			_type = target.GetType();

			Text = "Překlad - " + _type.Name;
			Width = 800;
			Height = 560;
			StartPosition = FormStartPosition.CenterParent;

			_comboLanguage.Dock = DockStyle.Top;
			_comboLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
			_comboLanguage.Items.AddRange(TranslationManager.Manager.LanguageDefinitionCollection);
			// The initial language is set before the handler is attached, so it does not trigger a
			// reload and a second FillRows.
			_comboLanguage.SelectedItem = TranslationManager.Manager.ActiveLanguage;
			_comboLanguage.SelectedIndexChanged += new EventHandler(comboLanguage_SelectedIndexChanged);

			_grid.Dock = DockStyle.Fill;
			_grid.AllowUserToAddRows = false;
			_grid.AllowUserToDeleteRows = false;
			_grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			_grid.Columns.Add("Key", "Název");
			_grid.Columns.Add("Original", "Text");
			_grid.Columns.Add("Translation", "Překlad");
			// Only the translation column can be edited.
			_grid.Columns[0].ReadOnly = true;
			_grid.Columns[1].ReadOnly = true;
			_grid.Columns[2].DefaultCellStyle.WrapMode = DataGridViewTriState.True;

			FlowLayoutPanel buttons = new FlowLayoutPanel();
			buttons.Dock = DockStyle.Bottom;
			buttons.FlowDirection = FlowDirection.RightToLeft;
			buttons.Height = 36;
			// Cancel closes through its DialogResult alone; OK has none and sets DialogResult only
			// after saving succeeds, so a failed save keeps the dialog open.
			_buttonCancel.Text = DiaText.CANCEL;
			_buttonCancel.DialogResult = DialogResult.Cancel;
			_buttonOK.Text = DiaText.OK;
			_buttonOK.Click += new EventHandler(buttonOK_Click);
			buttons.Controls.Add(_buttonCancel);
			buttons.Controls.Add(_buttonOK);

			// The grid is added first, so it is docked last and its Fill takes the space left
			// between the combo at the top and the button panel at the bottom.
			Controls.Add(_grid);
			Controls.Add(_comboLanguage);
			Controls.Add(buttons);
			AcceptButton = _buttonOK;
			CancelButton = _buttonCancel;

			FillRows();
		}

		/// <summary>Rows: name, the code's text, the translation in the active language.</summary>
		public DataGridView Grid
		{
			get { return _grid; }
		}

		void FillRows()
		{
			_grid.Rows.Clear();
			ITranslatable translatable = _target as ITranslatable;
			if (translatable != null)
			{
				// Only forms contribute GetNames entries; any other ITranslatable target shows
				// just its [Translatable] fields.
				NameValueCollection names = _target is Form ? translatable.GetNames() : new NameValueCollection();
				foreach (string name in names.AllKeys)
				{
					string key = TranslationManager.Key(_type, name);
					// Remember runs before AddRow for the same key, so the row's two text columns
					// are read after the current text has been handed over.
					TranslationManager.Manager.Remember(key, names[name]);
					AddRow(name, key);
				}
			}
			foreach (FieldInfo f in TranslationManager.TranslatableFields(_type))
			{
				string key = TranslationManager.Key(_type, f.Name);
				// GetValue(null) reads the static field; the cast expects every [Translatable]
				// field to hold a string.
				TranslationManager.Manager.Remember(key, (string)f.GetValue(null));
				AddRow(f.Name, key);
			}
		}

		void AddRow(string name, string key)
		{
			int i = _grid.Rows.Add(name, TranslationManager.Manager.GetDefaultText(key), TranslationManager.Manager.GetTranslation(key));
			// SaveTranslations maps rows back to texts through this key, not through the displayed
			// name.
			_grid.Rows[i].Tag = key;
		}

		/// <summary>Saves the typed translations for the active language and reloads the texts.</summary>
		public void SaveTranslations()
		{
			// EndEdit commits a cell that is still being edited, so the last typed text is saved
			// too.
			_grid.EndEdit();
			Dictionary<string, string> translations = new Dictionary<string, string>();
			foreach (DataGridViewRow row in _grid.Rows)
				translations[(string)row.Tag] = row.Cells[2].Value as string;
			TranslationManager.Manager.SetTranslations(translations);
			TranslationManager.Reload(_target);
		}

		void buttonOK_Click(object sender, EventArgs e)
		{
			try
			{
				SaveTranslations();
				DialogResult = DialogResult.OK;
			}
			catch (Exception ex)
			{
				// Save errors are shown, and the dialog stays open with the edits kept.
				MessageBox.Show(this, ex.Message, DiaText.ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		void comboLanguage_SelectedIndexChanged(object sender, EventArgs e)
		{
			LanguageDefinition language = _comboLanguage.SelectedItem as LanguageDefinition;
			// Re-choosing the active language does nothing, which keeps unsaved edits; any other
			// choice rebuilds the rows and drops them.
			if (language == null || language == TranslationManager.Manager.ActiveLanguage)
				return;
			TranslationManager.Manager.ActiveLanguage = language;
			TranslationManager.Reload(_target);
			FillRows();
		}
	}
}
