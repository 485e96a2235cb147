using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

namespace APS.Tests.Dialogs
{
	/// <summary>
	/// Drives the modal dialogs of a call as a user would: a UI timer applies each step in turn to
	/// the newest open window (the dialog, then a message box it opens, ...). A step that opens
	/// another modal window lets the next step act on it. Windows still open after 15 s are closed
	/// and the call's result is then whatever they return; a step that throws closes
	/// the windows and Run rethrows it.
	/// </summary>
	static class DialogDriver
	{
		public static T Run<T>(Func<T> call, params Action<Form>[] steps)
		{
			Form[] before = Application.OpenForms.Cast<Form>().ToArray();
			int next = 0;
			Stopwatch sw = Stopwatch.StartNew();
			Timer timer = null;
			Exception failure = null;
			// Mono does not fire a timer again while its Tick runs, so each step gets a fresh timer
			// that keeps ticking inside the modal loop the step may open.
			Action arm = null;
			arm = () =>
			{
				Timer t = new Timer { Interval = 50 };
				t.Tick += (s, e) =>
				{
					Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.IsHandleCreated && !before.Contains(f));
					if (top == null)
						return;
					if (failure != null || sw.Elapsed > TimeSpan.FromSeconds(15))
					{
						top.Close();
						return;
					}
					if (next < steps.Length)
					{
						t.Stop();
						arm();
						try
						{
							steps[next++](top);
						}
						catch (Exception ex)
						{
							// A failed step (an assertion) closes the windows; the call then rethrows it.
							failure = ex;
							top.Close();
						}
					}
				};
				timer = t;
				t.Start();
			};
			arm();
			try
			{
				T result = call();
				if (failure != null)
					throw new InvalidOperationException("dialog step " + next + " failed: " + failure.Message, failure);
				if (next < steps.Length)
					throw new InvalidOperationException("only " + next + " of " + steps.Length + " dialog steps ran");
				return result;
			}
			finally
			{
				timer.Stop();
			}
		}

		public static void Run(Action call, params Action<Form>[] steps)
		{
			Run<object>(() => { call(); return null; }, steps);
		}

		public static T Get<T>(this Form form, string name) where T : Control
		{
			Control[] found = form.Controls.Find(name, true);
			if (found.Length == 0)
				throw new ArgumentException("no control " + name + " on " + form.GetType().Name);
			return (T)found[0];
		}

		public static void Press(this Form form, string name)
		{
			form.Get<Button>(name).PerformClick();
		}

		/// <summary>A step that records the text of a message box and closes it with its first button.</summary>
		public static Action<Form> Message(Action<string> text)
		{
			return f =>
			{
				text(f.Get<Label>("labelText").Text);
				f.AcceptButton.PerformClick();
			};
		}
	}
}
