using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using APS.Tests.Dialogs;
using APS.Tests.Support;
using APS400nAdministrator.Database;
using APSAdministrator.VIS;
using TF.Winform.Configuration;

namespace APS.Tests.Program
{
	/// <summary>
	/// Opens the program's main window as Program.Main does (settings naming the stand-in
	/// database, the login from the command line) and drives its private handlers.
	/// </summary>
	static class ProgramWindow
	{
		/// <summary>Stands for the owner of MainWindow's settings sections (the owner is the class name).</summary>
		class MainWindowOwner { public class MainWindow { } }

		/// <summary>
		/// Points the program's settings (ConfigurationXml's file and the local settings file) at
		/// new files of this test, not the user's; the local settings file gets the text given.
		/// </summary>
		public static void OwnSettings(string localSettings = null)
		{
			string dir = Path.Combine(Path.GetTempPath(), "aps-vis-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			ConfigurationXml.FileName = Path.Combine(dir, "APSAdministrator.VIS.config.xml");
			typeof(MainWindow).GetField("_localConfigurationDirectory", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, dir);
			typeof(MainWindow).GetField("_localConfigurationFileName", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, string.Empty);
			if (localSettings != null)
				File.WriteAllText(MainWindow.LocalConfigurationFileName, localSettings);
		}

		/// <summary>
		/// Creates and shows the window on settings of its own; the steps answer the modal windows
		/// of the start (the licence refusal comes last in Load). Returns once the start view is
		/// shown; a start that closed the window instead fails with the message it showed.
		/// </summary>
		public static MainWindow Open(SqlServerFixture sql, string login, string password, bool translate, NameValueCollection environment, string localSettings, params Action<Form>[] steps)
		{
			OwnSettings(localSettings);
			ConfigurationXml.SetSection(new IDDatabase("", false), "Database", new NameValueCollection { { "ConnectionString", sql.ConnectionString } });
			if (environment != null)
				ConfigurationXml.SetSection(new MainWindowOwner.MainWindow(), "Environment", environment);
			MainWindow w = null;
			string shown = null;
			try
			{
				DialogDriver.Run(() =>
				{
					w = new MainWindow(login, password, translate);
					w.Show();
					Pump(() => w.IsDisposed || Started(w));
				}, steps.Select(step => (Action<Form>)(f =>
				{
					Control[] text = f.Controls.Find("labelText", true);
					if (text.Length > 0)
						shown = text[0].Text;
					step(f);
				})).ToArray());
				if (w.IsDisposed || !Started(w))
					throw new InvalidOperationException("the program did not start: " + (shown ?? "no message"));
			}
			catch
			{
				if (w != null)
					Close(w);
				throw;
			}
			return w;
		}

		static bool Started(MainWindow w)
		{
			return w.Get<Panel>("panelVisitor").Visible || w.Get<Panel>("panelResident").Visible;
		}

		public static MainWindow Open(SqlServerFixture sql, params Action<Form>[] steps)
		{
			return Open(sql, "admin", "admin", false, null, null, steps);
		}

		/// <summary>Opens the window logged in, answering the licence refusal at the end of the start.</summary>
		public static MainWindow Open(SqlServerFixture sql, NameValueCollection environment = null, string localSettings = null)
		{
			return Open(sql, "admin", "admin", false, environment, localSettings, DialogDriver.Message(t => { }));
		}

		/// <summary>Runs the window's message loop until done is true (or 15 s).</summary>
		public static bool Pump(Func<bool> done, int seconds = 15)
		{
			Stopwatch sw = Stopwatch.StartNew();
			while (!done())
			{
				if (sw.Elapsed > TimeSpan.FromSeconds(seconds))
					return false;
				Application.DoEvents();
				Thread.Sleep(20);
			}
			return true;
		}

		public static object Call(this MainWindow w, string method, params object[] args)
		{
			MethodInfo m = typeof(MainWindow).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
			try
			{
				return m.Invoke(w, args);
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException;
			}
		}

		public static void Fire(this MainWindow w, string handler)
		{
			w.Call(handler, w, EventArgs.Empty);
		}

		public static T Get<T>(this MainWindow w, string field)
		{
			return (T)typeof(MainWindow).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(w);
		}

		/// <summary>
		/// Closes the window as the user does; then stops its message monitor, which the program
		/// leaves to the end of the process (here the other tests would pay for its polling).
		/// </summary>
		public static void Close(MainWindow w)
		{
			if (!w.IsDisposed)
				DialogDriver.Run(() => { w.Close(); Pump(() => w.IsDisposed || !w.Visible); });
			object monitor = w.Get<object>("_msgMonitor");
			if (monitor != null)
				((Thread)monitor.GetType().GetField("_thread", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(monitor)).Abort();
		}

		/// <summary>A translatable string of the window (its rs* field).</summary>
		public static string Rs(string name)
		{
			return (string)typeof(MainWindow).GetField(name, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
		}

		public static object Scalar(SqlServerFixture sql, string text, params object[] args)
		{
			return sql.Scalar(text, args);
		}
	}
}
