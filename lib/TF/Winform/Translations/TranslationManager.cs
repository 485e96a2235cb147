using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace TF.Winform.Translations
{
	/// <summary>
	/// Translates the program's texts: the [Translatable] static rs* strings of a class and the texts
	/// of a form's controls. The texts written in the code (Czech) are the first language; the
	/// translations of every other language are kept with the program in plain text files
	/// "Translations/&lt;code&gt;.txt", one "Class.name=Text" line per text ("\n", "\r" and "\\"
	/// escaped). A text without a translation keeps the code's text. In translate mode
	/// (TranslationEnabled) Translate opens an editor for the translations of the active language.
	/// </summary>
	public class TranslationManager
	{
		static readonly TranslationManager _manager = new TranslationManager();

		/// <summary>The code's own texts, captured before the first translation replaces them.</summary>
		readonly Dictionary<string, string> _defaults = new Dictionary<string, string>();
		Dictionary<string, string> _translations = new Dictionary<string, string>();
		LanguageDefinition[] _languages;
		string _folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Translations");

		/// <summary>The active language; ActiveLanguage sets it.</summary>
		public LanguageDefinition _activeLanguage;

		public static TranslationManager Manager
		{
			get { return _manager; }
		}

		/// <summary>The language of the texts written in the code.</summary>
		public static readonly LanguageDefinition DefaultLanguage = new LanguageDefinition("cs", "Čeština");

		static readonly LanguageDefinition English = new LanguageDefinition("en", "English");

		/// <summary>Folder of the translation files; setting it reloads the language list and the active language.</summary>
		public string Folder
		{
			get { return _folder; }
			set
			{
				_folder = value;
				_languages = null;
				_translations = ReadFile(_activeLanguage);
			}
		}

		/// <summary>Czech (the code's texts) first, then English and every other language with a file in Folder.</summary>
		public LanguageDefinition[] LanguageDefinitionCollection
		{
			get
			{
				if (_languages == null)
				{
					List<LanguageDefinition> list = new List<LanguageDefinition> { DefaultLanguage, English };
					if (Directory.Exists(_folder))
					{
						List<string> files = new List<string>(Directory.GetFiles(_folder, "*.txt"));
						files.Sort(StringComparer.OrdinalIgnoreCase);
						foreach (string file in files)
						{
							string code = Path.GetFileNameWithoutExtension(file);
							if (!list.Exists(l => string.Equals(l.Code, code, StringComparison.OrdinalIgnoreCase)))
								list.Add(_activeLanguage != null && _activeLanguage.Code == code ? _activeLanguage : new LanguageDefinition(code, code));
						}
					}
					_languages = list.ToArray();
				}
				return _languages;
			}
		}

		public LanguageDefinition ActiveLanguage
		{
			get { return _activeLanguage; }
			set
			{
				if (_activeLanguage == value)
					return;
				_activeLanguage = value;
				_translations = ReadFile(value);
				EventHandler handler = ActiveLanguageChanged;
				if (handler != null)
					handler(this, EventArgs.Empty);
			}
		}

		/// <summary>Translate mode: Translate opens the editor only when this is on.</summary>
		public bool TranslationEnabled { get; set; }

		public event EventHandler ActiveLanguageChanged;

		#region Texts

		/// <summary>Text of key in the active language: its translation, else the code's text, else null.</summary>
		public string GetText(string key)
		{
			string text;
			if (_translations.TryGetValue(key, out text))
				return text;
			return _defaults.TryGetValue(key, out text) ? text : null;
		}

		/// <summary>Text of key in the language with code languageCode: its translation, else the code's text, else null.</summary>
		public string GetText(string languageCode, string key)
		{
			if (_activeLanguage != null && _activeLanguage.Code == languageCode)
				return GetText(key);
			string text;
			if (ReadFile(new LanguageDefinition(languageCode, languageCode)).TryGetValue(key, out text))
				return text;
			return GetDefaultText(key);
		}

		/// <summary>The code's own text of key (null when the key has not been seen yet).</summary>
		public string GetDefaultText(string key)
		{
			string text;
			return _defaults.TryGetValue(key, out text) ? text : null;
		}

		/// <summary>The translation of key in the active language, or null.</summary>
		public string GetTranslation(string key)
		{
			string text;
			return _translations.TryGetValue(key, out text) ? text : null;
		}

		/// <summary>
		/// Stores the translations of the active language (an empty text removes one) and writes
		/// the language's file.
		/// </summary>
		public void SetTranslations(IDictionary<string, string> translations)
		{
			if (_activeLanguage == null)
				throw new InvalidOperationException("No active language.");
			foreach (KeyValuePair<string, string> t in translations)
			{
				if (string.IsNullOrEmpty(t.Value))
					_translations.Remove(t.Key);
				else
					_translations[t.Key] = t.Value;
			}
			Directory.CreateDirectory(_folder);
			List<string> keys = new List<string>(_translations.Keys);
			keys.Sort(StringComparer.Ordinal);
			StringBuilder sb = new StringBuilder();
			foreach (string key in keys)
				sb.Append(key).Append('=').Append(Escape(_translations[key])).Append("\r\n");
			File.WriteAllText(FileName(_activeLanguage), sb.ToString(), Encoding.UTF8);
			_languages = null;
		}

		string FileName(LanguageDefinition language)
		{
			return Path.Combine(_folder, language.Code + ".txt");
		}

		Dictionary<string, string> ReadFile(LanguageDefinition language)
		{
			Dictionary<string, string> result = new Dictionary<string, string>();
			if (language == null || !File.Exists(FileName(language)))
				return result;
			foreach (string line in File.ReadAllLines(FileName(language), Encoding.UTF8))
			{
				int eq = line.IndexOf('=');
				if (eq <= 0 || line.StartsWith("#"))
					continue;
				result[line.Substring(0, eq).Trim()] = Unescape(line.Substring(eq + 1));
			}
			return result;
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\r", "\\r").Replace("\n", "\\n");
		}

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					i++;
					sb.Append(s[i] == 'n' ? '\n' : s[i] == 'r' ? '\r' : s[i]);
				}
				else
					sb.Append(s[i]);
			}
			return sb.ToString();
		}

		#endregion

		#region Static strings and form controls

		/// <summary>The [Translatable] static string fields of a type.</summary>
		internal static List<FieldInfo> TranslatableFields(Type type)
		{
			List<FieldInfo> result = new List<FieldInfo>();
			foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (f.FieldType == typeof(string) && f.IsDefined(typeof(TranslatableAttribute), true))
					result.Add(f);
			return result;
		}

		/// <summary>Key of a text: the full class name and the field or control name.</summary>
		internal static string Key(Type type, string name)
		{
			return type.FullName + "." + name;
		}

		/// <summary>Remembers the code's text of key the first time it is seen.</summary>
		internal void Remember(string key, string text)
		{
			if (!_defaults.ContainsKey(key))
				_defaults[key] = text;
		}

		/// <summary>Sets the [Translatable] static strings of sender's class to the active language (a form's control texts too).</summary>
		public static void LoadStrings(object sender)
		{
			Form form = sender as Form;
			if (form != null)
			{
				ITranslatable translatable = sender as ITranslatable;
				LoadControls(form, translatable != null ? translatable.GetNames() : GetNames(form));
			}
			LoadFields(sender.GetType());
		}

		/// <summary>Sets the texts of the controls translatable.GetNames() lists and the form's [Translatable] static strings to the active language.</summary>
		public static void LoadStrings(Form sender, ITranslatable translatable)
		{
			LoadControls(sender, translatable.GetNames());
			LoadFields(sender.GetType());
		}

		static void LoadFields(Type type)
		{
			foreach (FieldInfo f in TranslatableFields(type))
			{
				string key = Key(type, f.Name);
				_manager.Remember(key, (string)f.GetValue(null));
				f.SetValue(null, _manager.GetText(key));
			}
		}

		static void LoadControls(Form form, NameValueCollection names)
		{
			foreach (string name in names.AllKeys)
			{
				string key = Key(form.GetType(), name);
				_manager.Remember(key, names[name]);
				SetText(form, name, _manager.GetText(key));
			}
		}

		/// <summary>
		/// Names and texts of a form's translatable parts: the form itself and the controls, menu
		/// items and column headers it holds in its fields, except input fields and parts without text.
		/// </summary>
		public static NameValueCollection GetNames(Form sender)
		{
			NameValueCollection nvc = new NameValueCollection();
			if (!string.IsNullOrEmpty(sender.Name) && !string.IsNullOrEmpty(sender.Text))
				nvc.Add(sender.Name, sender.Text);
			foreach (FieldInfo f in PartFields(sender.GetType()))
			{
				string text = GetText(f.GetValue(sender));
				if (!string.IsNullOrEmpty(text) && nvc[f.Name] == null)
					nvc.Add(f.Name, text);
			}
			foreach (string name in nvc.AllKeys)
				_manager.Remember(Key(sender.GetType(), name), nvc[name]);
			return nvc;
		}

		static IEnumerable<FieldInfo> PartFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(Form); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (typeof(Control).IsAssignableFrom(f.FieldType) || typeof(ToolStripItem).IsAssignableFrom(f.FieldType) ||
						typeof(ColumnHeader).IsAssignableFrom(f.FieldType) || typeof(DataGridViewColumn).IsAssignableFrom(f.FieldType))
						yield return f;
		}

		static string GetText(object part)
		{
			if (part is TextBoxBase || part is ListControl || part is UpDownBase || part is DateTimePicker || part is ToolStripControlHost)
				return null;
			if (part is Control) return ((Control)part).Text;
			if (part is ToolStripItem) return ((ToolStripItem)part).Text;
			if (part is ColumnHeader) return ((ColumnHeader)part).Text;
			if (part is DataGridViewColumn) return ((DataGridViewColumn)part).HeaderText;
			return null;
		}

		static void SetText(Form form, string name, string text)
		{
			if (text == null)
				return;
			if (name == form.Name)
			{
				form.Text = text;
				return;
			}
			foreach (FieldInfo f in PartFields(form.GetType()))
			{
				if (f.Name != name)
					continue;
				object part = f.GetValue(form);
				if (part is Control) ((Control)part).Text = text;
				else if (part is ToolStripItem) ((ToolStripItem)part).Text = text;
				else if (part is ColumnHeader) ((ColumnHeader)part).Text = text;
				else if (part is DataGridViewColumn) ((DataGridViewColumn)part).HeaderText = text;
				return;
			}
		}

		#endregion

		/// <summary>
		/// Translate mode: opens the editor with sender's texts (the names its GetNames returns and
		/// its [Translatable] strings); the translations typed there are saved for the active
		/// language and shown by reloading sender's strings.
		/// </summary>
		public void Translate(object sender)
		{
			if (!TranslationEnabled || sender == null)
				return;
			if (_activeLanguage == null)
				ActiveLanguage = LanguageDefinitionCollection[0];
			using (Dialogs.TranslationDlg dlg = new Dialogs.TranslationDlg(sender))
			{
				Form owner = sender as Form;
				dlg.ShowDialog(owner != null && owner.Visible ? owner : null);
			}
		}

		/// <summary>Reloads sender's texts in the active language: its own LoadStrings when it is ITranslatable.</summary>
		internal static void Reload(object sender)
		{
			ITranslatable translatable = sender as ITranslatable;
			if (translatable != null)
				translatable.LoadStrings();
			else
				LoadStrings(sender);
		}
	}
}
