/*
 * Checks the translation layer built around the shared singleton TranslationManager.Manager. The
 * constructor writes en.txt into a fresh temp folder, resets ActiveLanguage to the first
 * definition and points Folder at the new folder. Dispose resets the language and turns
 * TranslationEnabled off so the next test starts clean. SampleForm is the target: its
 * [Translatable] static strings and named controls are keyed by the type's full name plus member
 * name, and LoadStrings writes the active language's texts into them. The tests cover switching
 * languages, editing through TranslationDlg, and the separate Utils manager.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Windows.Forms;
using TF.Winform.Translations;
using TF.Winform.Translations.Dialogs;
using Xunit;

namespace APS.Tests.Framework
{
	public class TranslationTests : IDisposable
	{
		public class SampleForm : Form, ITranslatable
		{
			/// <summary>
			/// Static fields hold the first language's text; LoadStrings overwrites them in place,
			/// so they outlive the form instance.
			/// </summary>
			[Translatable] public static string rsHello = "Dobrý den";
			[Translatable] public static string rsBye = "Na shledanou";
			public Button buttonSave = new Button { Name = "buttonSave", Text = "Uložit" };
			public Label labelClock = new Label { Name = "labelClock", Text = "12:00" };
			public TextBox textBoxName = new TextBox { Name = "textBoxName", Text = "Novák" };

			public SampleForm()
			{
				Name = "SampleForm";
				Text = "Vzor";
				Controls.Add(buttonSave);
				Controls.Add(labelClock);
				Controls.Add(textBoxName);
			}

			/// <summary>
			/// Removing labelClock keeps that label from being translated or listed in the editor,
			/// even though en.txt has an entry for it.
			/// </summary>
			public NameValueCollection GetNames()
			{
				NameValueCollection nvc = TranslationManager.GetNames(this);
				nvc.Remove(labelClock.Name);
				return nvc;
			}

			/// <summary>
			/// Called from the ActiveLanguageChanged handler in the first test, so the form's texts
			/// follow each switch.
			/// </summary>
			public void LoadStrings()
			{
				TranslationManager.LoadStrings(this, this);
			}
		}

		/// <summary>
		/// '+' is how reflection names a nested class, so every en.txt key must start with this
		/// exact prefix.
		/// </summary>
		const string Prefix = "APS.Tests.Framework.TranslationTests+SampleForm.";
		readonly string _folder = Path.Combine(Path.GetTempPath(), "aps-tr-" + Guid.NewGuid().ToString("N"));
		readonly TranslationManager _m = TranslationManager.Manager;

		public TranslationTests()
		{
			Directory.CreateDirectory(_folder);
			// "\\n" writes a literal backslash-n into the file, which must come back as a real
			// newline in rsHello; the SampleForm key supplies the form's caption.
			File.WriteAllText(Path.Combine(_folder, "en.txt"),
				Prefix + "rsHello=Hello\\nworld\r\n" + Prefix + "buttonSave=Save\r\n" + Prefix + "SampleForm=Sample\r\n" + Prefix + "labelClock=Clock\r\n");
			// Starting from the first definition (cs, per the first test) makes the later switch
			// to en a real change.
			_m.ActiveLanguage = _m.LanguageDefinitionCollection[0];
			_m.Folder = _folder;
		}

		public void Dispose()
		{
			_m.ActiveLanguage = _m.LanguageDefinitionCollection[0];
			// The editor test enables translation on the shared manager, so it is switched off
			// again here.
			_m.TranslationEnabled = false;
		}

		LanguageDefinition Language(string code)
		{
			// Returns null when no definition has the code.
			return Array.Find(_m.LanguageDefinitionCollection, l => l.Code == code);
		}

		[Fact]
		public void LanguageSwitchReloadsStringsAndControlTexts()
		{
			Assert.Equal("cs", _m.LanguageDefinitionCollection[0].Code);
			using (SampleForm form = new SampleForm())
			{
				// This handler is what reloads the form on each switch; it is removed in finally
				// so later switches never reach a disposed form.
				EventHandler reload = (s, e) => form.LoadStrings();
				_m.ActiveLanguageChanged += reload;
				try
				{
					_m.ActiveLanguage = Language("en");
					Assert.Equal("Hello\nworld", SampleForm.rsHello);
					Assert.Equal("Save", form.buttonSave.Text);
					Assert.Equal("Sample", form.Text);
					// No translation keeps the code's text; names GetNames leaves out and input fields stay.
					Assert.Equal("Na shledanou", SampleForm.rsBye);
					Assert.Equal("12:00", form.labelClock.Text);
					Assert.Equal("Novák", form.textBoxName.Text);

					// No cs.txt is written, so switching back restores the texts set in code.
					_m.ActiveLanguage = Language("cs");
					Assert.Equal("Dobrý den", SampleForm.rsHello);
					Assert.Equal("Uložit", form.buttonSave.Text);
				}
				finally
				{
					_m.ActiveLanguageChanged -= reload;
				}
			}
		}

		[Fact]
		public void EditorSavesTranslationsOfTheActiveLanguage()
		{
			// Translation must be enabled and en active, because the dialog saves to the active
			// language's file.
			_m.TranslationEnabled = true;
			_m.ActiveLanguage = Language("en");
			using (SampleForm form = new SampleForm())
			using (TranslationDlg dlg = new TranslationDlg(form))
			{
				DataGridViewRow save = null, bye = null;
				// Column 0 holds the member name, column 1 the default text and column 2 the
				// active language's text, as the checks below show.
				foreach (DataGridViewRow row in dlg.Grid.Rows)
				{
					if ((string)row.Cells[0].Value == "buttonSave") save = row;
					if ((string)row.Cells[0].Value == "rsBye") bye = row;
					Assert.NotEqual("labelClock", row.Cells[0].Value);
				}
				Assert.Equal("Uložit", save.Cells[1].Value);
				Assert.Equal("Save", save.Cells[2].Value);
				save.Cells[2].Value = "Store";
				bye.Cells[2].Value = "Goodbye";
				// Saving updates the open form and the static field as well as en.txt.
				dlg.SaveTranslations();

				Assert.Equal("Store", form.buttonSave.Text);
				Assert.Equal("Goodbye", SampleForm.rsBye);
			}
			// The file keeps untouched entries and the escaped "\\n" form.
			string file = File.ReadAllText(Path.Combine(_folder, "en.txt"));
			Assert.Contains(Prefix + "rsBye=Goodbye", file);
			Assert.Contains(Prefix + "rsHello=Hello\\nworld", file);

			// Read back from the file after switching away and back.
			_m.ActiveLanguage = Language("cs");
			_m.ActiveLanguage = Language("en");
			// Loading into a fresh form refreshes the statics from the file, after the language
			// switches above.
			TranslationManager.LoadStrings(new SampleForm());
			Assert.Equal("Goodbye", SampleForm.rsBye);
		}

		[Fact]
		public void UtilsDiaTextFollowsItsOwnActiveLanguage()
		{
			// A key under the Utils DiaText class's own namespace, added to the same en.txt.
			File.AppendAllText(Path.Combine(_folder, "en.txt"), "APS400nAdministrator.Utils.DiaText.rsERROR=Error\r\n");
			// Folder is assigned again after the file changed; the Utils manager then reads this
			// folder, as the assert shows.
			_m.Folder = _folder;
			var utils = APS400nAdministrator.Utils.TranslationManager.Manager;
			// This collection is searched with its own Find method, unlike the array on the
			// framework manager.
			utils.ActiveLanguage = utils.LanguageDefinitionCollection.Find(l => l.Code == "en");
			APS400nAdministrator.Utils.TranslationManager.LoadStrings(new APS400nAdministrator.Utils.DiaText());
			Assert.Equal("Error", APS400nAdministrator.Utils.DiaText.Dictionary[APS400nAdministrator.Utils.DiaText.ERROR]);

			utils.ActiveLanguage = utils.LanguageDefinitionCollection[0];
			APS400nAdministrator.Utils.TranslationManager.LoadStrings(new APS400nAdministrator.Utils.DiaText());
			// On the first language the dictionary entry returns to its built-in text.
			Assert.Equal("Chyba", APS400nAdministrator.Utils.DiaText.Dictionary[APS400nAdministrator.Utils.DiaText.ERROR]);
		}
	}
}
