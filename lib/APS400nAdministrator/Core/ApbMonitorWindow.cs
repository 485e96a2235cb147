/*
 * Shows antipassback status entries in a details-view list, one row per entry, in the order of the
 * list passed in. The constructor loads the translated strings first and then builds the caption
 * and columns from them. DisplayApbInfo rebuilds every row on each call and may be called from any
 * thread.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TF.Winform.Translations;

namespace APS400nAdministrator.Core
{
	/// <summary>
	/// The antipassback monitor: the persons the APB status list holds, newest event first, with the
	/// time, controller and reader of their last event (attendance events marked).
	/// </summary>
	public class ApbMonitorWindow : Form
	{
		/// <summary>
		/// These texts are read only after the constructor has called
		/// TranslationManager.LoadStrings, so the caption and column headers take their values as
		/// they stand after that call.
		/// </summary>
		[Translatable] private static string rsCaption = "Antipassback monitor";
		[Translatable] private static string rsDateTime = "Datum a čas";
		[Translatable] private static string rsPerson = "Osoba";
		[Translatable] private static string rsController = "Systém";
		[Translatable] private static string rsReader = "Čtečka";
		[Translatable] private static string rsAttendance = "Docházka";
		[Translatable] private static string rsYes = "ano";

		private ListView listViewApb;
		private ColumnHeader columnDateTime;
		private ColumnHeader columnPerson;
		private ColumnHeader columnController;
		private ColumnHeader columnReader;
		private ColumnHeader columnAttendance;

		public ApbMonitorWindow()
		{
			TranslationManager.LoadStrings(this);
			Name = "ApbMonitorWindow";
			Text = rsCaption;
			Size = new System.Drawing.Size(620, 400);
			listViewApb = new ListView { Name = "listViewApb", Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
			columnDateTime = listViewApb.Columns.Add(rsDateTime, 140);
			columnPerson = listViewApb.Columns.Add(rsPerson, 200);
			columnController = listViewApb.Columns.Add(rsController, 80);
			columnReader = listViewApb.Columns.Add(rsReader, 80);
			columnAttendance = listViewApb.Columns.Add(rsAttendance, 80);
			Controls.Add(listViewApb);
		}

		/// <summary>Replaces the list shown; calls from other threads are passed to the window's thread.</summary>
		public void DisplayApbInfo(List<UserAntipassbackInfo> info)
		{
			// A call that arrives after the window is disposed is dropped, because BeginInvoke on
			// a disposed form would throw.
			if (IsDisposed)
				return;
			if (InvokeRequired)
			{
				// BeginInvoke queues the same call on the UI thread and returns at once, so the
				// caller does not wait; the same list instance is read later, so it should not be
				// changed in the meantime.
				BeginInvoke(new Action<List<UserAntipassbackInfo>>(DisplayApbInfo), info);
				return;
			}
			// BeginUpdate and EndUpdate hold repaints while every row is cleared and added again,
			// so a long list redraws once.
			listViewApb.BeginUpdate();
			listViewApb.Items.Clear();
			foreach (UserAntipassbackInfo i in info)
			{
				// An entry with no event still gets a row: date, controller and reader stay empty,
				// and the person column shows IdPerson as a number instead of the event's person
				// text.
				ArchiveEvent e = i.Event;
				ListViewItem item = listViewApb.Items.Add(e == null ? "" : e.EventDateTime.ToString("g"));
				item.SubItems.Add(e == null ? i.IdPerson.ToString() : e.PersonText);
				item.SubItems.Add(e == null ? "" : e.ControllerAddress.ToString());
				item.SubItems.Add(e == null ? "" : e.ModuleAddress.ToString());
				item.SubItems.Add(i.IsTaApbEvent ? rsYes : "");
				// The entry itself is kept on the row so a handler can get it back from a selected
				// item.
				item.Tag = i;
			}
			listViewApb.EndUpdate();
		}
	}
}
