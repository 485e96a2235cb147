/*
 * Exercises ConfigurationXml's static file store. The constructor points ConfigurationXml.FileName
 * at a fresh path under the temp folder, and Dispose puts the old name back, so each test's
 * instance works on its own file. SetSection and GetSection store sections keyed by an owner
 * object and a name. GetValue and SetValue convert typed values inside a NameValueCollection.
 * AppendConfiguration and LoadConfiguration round-trip control layout through a section.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Windows.Forms;
using TF.Winform.Configuration;
using Xunit;

namespace APS.Tests.Framework
{
	public class ConfigurationTests : IDisposable
	{
		/// <summary>
		/// The Guid folder gives every test instance its own path, so no test reads a file another
		/// left behind; the folder is never created here, yet File.Exists must hold after
		/// SetSection.
		/// </summary>
		readonly string _file = Path.Combine(Path.GetTempPath(), "aps-cfg-" + Guid.NewGuid().ToString("N"), "app.config.xml");
		/// <summary>
		/// A field initializer, so it runs before the constructor body swaps the name, letting
		/// Dispose restore the earlier value.
		/// </summary>
		readonly string _previous = ConfigurationXml.FileName;

		public ConfigurationTests()
		{
			ConfigurationXml.FileName = _file;
		}

		public void Dispose()
		{
			ConfigurationXml.FileName = _previous;
		}

		/// <summary>
		/// New instances are used each time, yet they read back the same section, so the key
		/// depends on the owner's class and not on the instance.
		/// </summary>
		class Owner { }

		[Fact]
		public void SectionWrittenIsReadBackFromTheFile()
		{
			// The connection string holds '=' inside a value, which must come back unchanged after
			// the file round trip.
			NameValueCollection nvc = new NameValueCollection { { "Language", "en" }, { "ConnectionString", "Server = a; Password = x=y" } };
			ConfigurationXml.SetSection(new Owner(), "Language", nvc);
			// A second section under the same owner with the same key name; it must keep "de"
			// after Language is rewritten.
			ConfigurationXml.SetSection(new Owner(), "Other", new NameValueCollection { { "Language", "de" } });
			Assert.True(File.Exists(_file));

			NameValueCollection read = ConfigurationXml.GetSection(new Owner(), "Language");
			Assert.Equal("en", read["Language"]);
			Assert.Equal("Server = a; Password = x=y", read["ConnectionString"]);
			// A section belongs to its owner's class and name; rewriting it replaces its values.
			Assert.Empty(ConfigurationXml.GetSection(this, "Language"));
			ConfigurationXml.SetSection(new Owner(), "Language", new NameValueCollection { { "Language", "cs" } });
			read = ConfigurationXml.GetSection(new Owner(), "Language");
			// Single shows the rewrite dropped ConnectionString instead of merging the new values
			// into the old ones.
			Assert.Single(read);
			Assert.Equal("cs", read["Language"]);
			Assert.Equal("de", ConfigurationXml.GetSection(new Owner(), "Other")["Language"]);
		}

		[Fact]
		public void ValuesFallBackToTheirDefaults()
		{
			// "bad" holds text that is neither an int nor a SortOrder, so both typed reads of it
			// fall back to the default given.
			NameValueCollection nvc = new NameValueCollection { { "bad", "x" } };
			ConfigurationXml.SetValue(nvc, "col", 3);
			// An enum value is stored and read back alongside the int.
			ConfigurationXml.SetValue(nvc, "sort", SortOrder.Descending);
			Assert.Equal(3, ConfigurationXml.GetValue(nvc, "col", 0));
			Assert.Equal(SortOrder.Descending, ConfigurationXml.GetValue(nvc, "sort", SortOrder.None));
			Assert.Equal(7, ConfigurationXml.GetValue(nvc, "bad", 7));
			Assert.Equal(SortOrder.Ascending, ConfigurationXml.GetValue(nvc, "bad", SortOrder.Ascending));
			// An absent key gives the default just as unparsable text does.
			Assert.Equal(7, ConfigurationXml.GetValue(nvc, "missing", 7));
		}

		[Fact]
		public void LayoutIsStoredAndRestored()
		{
			using (Form form = new Form { Name = "LayoutForm", Width = 400, Height = 300 })
			{
				DataGridView grid = new DataGridView { Name = "grid" };
				grid.Columns.Add("a", "A");
				grid.Columns.Add("b", "B");
				// Column 1 gets a width the restore can be told by, stored under the key
				// grid_Column_1 as the text "150".
				grid.Columns[1].Width = 150;
				SplitContainer split = new SplitContainer { Name = "split", Width = 300, Height = 200 };
				// The container is sized first so that a distance of 120 fits within its width of
				// 300.
				split.SplitterDistance = 120;
				form.Controls.Add(grid);
				form.Controls.Add(split);

				NameValueCollection nvc = ConfigurationXml.AppendConfiguration(new NameValueCollection(), grid);
				ConfigurationXml.AppendConfiguration(nvc, split);
				Assert.Equal("150", nvc["grid_Column_1"]);
				// The form and its Name serve as owner and section name; both LoadConfiguration
				// calls must find the values in this section.
				ConfigurationXml.SetSection(form, form.Name, nvc);

				// The values are changed so that restoring them is visible.
				grid.Columns[1].Width = 60;
				split.SplitterDistance = 50;
				ConfigurationXml.LoadConfiguration(form, grid);
				// Unlike the grid call, the split call passes the section name explicitly; both
				// must restore the values written above.
				ConfigurationXml.LoadConfiguration(form, form.Name, split);
				Assert.Equal(150, grid.Columns[1].Width);
				Assert.Equal(120, split.SplitterDistance);
			}
		}
	}
}
