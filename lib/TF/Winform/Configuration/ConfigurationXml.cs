using System;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace TF.Winform.Configuration
{
	/// <summary>
	/// The program's local settings, kept in an XML file of the user (read before any database
	/// connection exists). A section is a set of key/value pairs identified by the class of its
	/// owner and its name:
	/// &lt;Configuration&gt;&lt;Section Owner="MainWindow" Name="Language"&gt;&lt;add key="Language" value="cs" /&gt;...
	/// </summary>
	public static class ConfigurationXml
	{
		static string _fileName;

		/// <summary>The configuration file; by default "&lt;program&gt;.config.xml" in the user's application data folder.</summary>
		public static string FileName
		{
			get
			{
				if (_fileName == null)
				{
					string program = Path.GetFileNameWithoutExtension(AppDomain.CurrentDomain.FriendlyName);
					_fileName = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), program), program + ".config.xml");
				}
				return _fileName;
			}
			set { _fileName = value; }
		}

		static string Owner(object sender)
		{
			return sender == null ? string.Empty : sender.GetType().Name;
		}

		static XmlDocument Load()
		{
			XmlDocument doc = new XmlDocument();
			if (File.Exists(FileName))
				doc.Load(FileName);
			else
				doc.AppendChild(doc.CreateElement("Configuration"));
			return doc;
		}

		static XmlElement FindSection(XmlDocument doc, object sender, string name)
		{
			foreach (XmlNode n in doc.DocumentElement.ChildNodes)
			{
				XmlElement e = n as XmlElement;
				if (e != null && e.Name == "Section" && e.GetAttribute("Owner") == Owner(sender) && e.GetAttribute("Name") == name)
					return e;
			}
			return null;
		}

		/// <summary>The section's values; an empty collection when the section (or the file) does not exist.</summary>
		public static NameValueCollection GetSection(object sender, string name)
		{
			NameValueCollection result = new NameValueCollection();
			XmlElement section = FindSection(Load(), sender, name);
			if (section != null)
				foreach (XmlNode n in section.ChildNodes)
				{
					XmlElement e = n as XmlElement;
					if (e != null && e.Name == "add")
						result[e.GetAttribute("key")] = e.GetAttribute("value");
				}
			return result;
		}

		/// <summary>Replaces the section's values with appSection and writes the file.</summary>
		public static void SetSection(object sender, string name, NameValueCollection appSection)
		{
			XmlDocument doc = Load();
			XmlElement section = FindSection(doc, sender, name);
			if (section == null)
			{
				section = doc.CreateElement("Section");
				section.SetAttribute("Owner", Owner(sender));
				section.SetAttribute("Name", name);
				doc.DocumentElement.AppendChild(section);
			}
			section.RemoveAll();
			section.SetAttribute("Owner", Owner(sender));
			section.SetAttribute("Name", name);
			foreach (string key in appSection.AllKeys)
			{
				XmlElement e = doc.CreateElement("add");
				e.SetAttribute("key", key);
				e.SetAttribute("value", appSection[key]);
				section.AppendChild(e);
			}
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FileName)));
			doc.Save(FileName);
		}

		public static int GetValue(NameValueCollection config, string key, int defaultValue)
		{
			int value;
			return config[key] != null && int.TryParse(config[key], out value) ? value : defaultValue;
		}

		public static SortOrder GetValue(NameValueCollection config, string key, SortOrder defaultValue)
		{
			SortOrder value;
			return config[key] != null && Enum.TryParse(config[key], out value) && Enum.IsDefined(typeof(SortOrder), value) ? value : defaultValue;
		}

		public static void SetValue(NameValueCollection config, string key, int value)
		{
			config[key] = value.ToString();
		}

		public static void SetValue(NameValueCollection config, string key, SortOrder value)
		{
			config[key] = value.ToString();
		}

		/// <summary>
		/// Adds the layout of sender to appSection: a form's position, size and window state, the
		/// column widths of a list or grid ("&lt;name&gt;_Column_&lt;index&gt;"), a splitter's position.
		/// </summary>
		public static NameValueCollection AppendConfiguration(NameValueCollection appSection, Control sender)
		{
			if (sender is Form)
			{
				Form form = (Form)sender;
				Rectangle bounds = form.WindowState == FormWindowState.Normal ? form.Bounds : form.RestoreBounds;
				appSection["FormWindowState"] = form.WindowState.ToString();
				appSection["Top"] = bounds.Top.ToString();
				appSection["Left"] = bounds.Left.ToString();
				appSection["Width"] = bounds.Width.ToString();
				appSection["Height"] = bounds.Height.ToString();
			}
			else if (sender is ListView)
			{
				ListView list = (ListView)sender;
				for (int i = 0; i < list.Columns.Count; i++)
					appSection[ColumnKey(sender, i)] = list.Columns[i].Width.ToString();
			}
			else if (sender is DataGridView)
			{
				DataGridView grid = (DataGridView)sender;
				for (int i = 0; i < grid.Columns.Count; i++)
					appSection[ColumnKey(sender, i)] = grid.Columns[i].Width.ToString();
			}
			else if (sender is SplitContainer)
				appSection[sender.Name + "_SplitterDistance"] = ((SplitContainer)sender).SplitterDistance.ToString();
			return appSection;
		}

		static string ColumnKey(Control sender, int index)
		{
			return sender.Name + "_Column_" + index;
		}

		/// <summary>Restores the form's position, size and window state from its section (named after the form).</summary>
		public static void LoadConfiguration(Form sender)
		{
			NameValueCollection s = GetSection(sender, sender.Name);
			int top, left, width, height;
			if (int.TryParse(s["Top"], out top) && int.TryParse(s["Left"], out left) &&
				int.TryParse(s["Width"], out width) && int.TryParse(s["Height"], out height))
			{
				Rectangle bounds = new Rectangle(left, top, width, height);
				// Only a place that one screen shows wholly is restored.
				foreach (Screen screen in Screen.AllScreens)
					if (screen.Bounds.Contains(bounds))
					{
						sender.StartPosition = FormStartPosition.Manual;
						sender.Bounds = bounds;
						break;
					}
			}
			FormWindowState state;
			if (s["FormWindowState"] != null && Enum.TryParse(s["FormWindowState"], out state) && state != FormWindowState.Minimized)
				sender.WindowState = state;
		}

		/// <summary>Restores the layout of control from the form's section (named after the form).</summary>
		public static void LoadConfiguration(Form sender, Control control)
		{
			LoadConfiguration(sender, sender.Name, control);
		}

		/// <summary>Restores the layout AppendConfiguration stored for control from the form's section name.</summary>
		public static void LoadConfiguration(Form sender, string name, Control control)
		{
			NameValueCollection s = GetSection(sender, name);
			int value;
			if (control is ListView)
			{
				ListView list = (ListView)control;
				for (int i = 0; i < list.Columns.Count; i++)
					if (int.TryParse(s[ColumnKey(control, i)], out value))
						list.Columns[i].Width = value;
			}
			else if (control is DataGridView)
			{
				DataGridView grid = (DataGridView)control;
				for (int i = 0; i < grid.Columns.Count; i++)
					if (int.TryParse(s[ColumnKey(control, i)], out value) && value >= grid.Columns[i].MinimumWidth)
						grid.Columns[i].Width = value;
			}
			else if (control is SplitContainer)
			{
				SplitContainer split = (SplitContainer)control;
				if (int.TryParse(s[control.Name + "_SplitterDistance"], out value) && value >= split.Panel1MinSize &&
					value <= (split.Orientation == Orientation.Vertical ? split.Width : split.Height) - split.Panel2MinSize - split.SplitterWidth)
					split.SplitterDistance = value;
			}
		}
	}
}
