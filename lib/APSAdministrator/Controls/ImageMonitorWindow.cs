/*
 * Shows one tile per given reader module, each with the module's name, a picture, a message and a
 * time. DisplayImage finds the tile by controller and module address, fills it and its colours,
 * and restarts that tile's timer. The timer's first tick clears the tile back to the system
 * colours. Each tile has its own WinForms timer, created stopped and disposed when the form
 * closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using APS400nAdministrator.Core;

namespace APSAdministrator.Controls
{
	/// <summary>
	/// The image monitor: one tile per monitored reader module, showing the last card event there
	/// (photo, text, time) in the colours given, until the display timeout clears it.
	/// </summary>
	public class ImageMonitorWindow : Form
	{
		private static string rsCaption = "Monitor";

		/// <summary>
		/// Bundles a tile's controls with its module and timer so DisplayImage and Clear can reach
		/// them.
		/// </summary>
		private class Tile
		{
			public IDModuleDefinition Module;
			public Panel Panel;
			public PictureBox Picture;
			public Label Message;
			public Label Time;
			public Timer Timer;
		}

		private List<Tile> _tiles = new List<Tile>();

		public ImageMonitorWindow(Form sender, List<IDModuleDefinition> monitorModules)
		{
			Text = rsCaption;
			if (sender != null)
				Icon = sender.Icon;
			// The width fits one to three tiles side by side: 1 module gives 320, 5 give 960, and
			// none still gives 320; further tiles wrap and scroll.
			Size = new Size(320 * Math.Max(1, Math.Min(monitorModules.Count, 3)), 420);
			FlowLayoutPanel flow = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };
			foreach (IDModuleDefinition module in monitorModules)
			{
				Tile t = new Tile { Module = module };
				t.Panel = new Panel { Size = new Size(300, 380), BorderStyle = BorderStyle.FixedSingle, BackColor = SystemColors.Control, ForeColor = SystemColors.ControlText };
				Label name = new Label { Text = module.ComboBoxString, Dock = DockStyle.Top, Height = 24, TextAlign = ContentAlignment.MiddleCenter, Font = new Font(Font, FontStyle.Bold) };
				t.Picture = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom };
				t.Message = new Label { Name = "labelMessage", Dock = DockStyle.Bottom, Height = 40, TextAlign = ContentAlignment.MiddleCenter };
				t.Time = new Label { Name = "labelTime", Dock = DockStyle.Bottom, Height = 24, TextAlign = ContentAlignment.MiddleCenter };
				// The Fill picture is added first so it gets the space left after the name, time
				// and message labels have taken their edges.
				t.Panel.Controls.Add(t.Picture);
				t.Panel.Controls.Add(t.Time);
				t.Panel.Controls.Add(t.Message);
				t.Panel.Controls.Add(name);
				t.Timer = new Timer();
				// Each Tick handler captures its own tile, so a timer clears only the tile it
				// belongs to.
				Tile tile = t;
				t.Timer.Tick += (s, e) => Clear(tile);
				flow.Controls.Add(t.Panel);
				_tiles.Add(t);
			}
			Controls.Add(flow);
			// The timers are disposed when the window closes, so no tick reaches the closed
			// window's controls.
			FormClosed += (s, e) => _tiles.ForEach(x => x.Timer.Dispose());
		}

		private void Clear(Tile t)
		{
			// Stopping first makes the clear happen once; the tile stays empty until the next
			// event.
			t.Timer.Stop();
			t.Picture.Image = null;
			t.Message.Text = "";
			t.Time.Text = "";
			t.Panel.BackColor = SystemColors.Control;
			t.Panel.ForeColor = SystemColors.ControlText;
		}

		/// <summary>
		/// Shows an event of a module (colours null keep the window's own) for timeout seconds. Calls
		/// from other threads are passed to the window's thread.
		/// </summary>
		public void DisplayImage(IDModuleDefinition module, string message, Color? textColor, Color? backColor, DateTime eventDateTime, string imageMonitorDateTimeFormat, Image image, int imageMonitorDisplayTimeout)
		{
			// A call that arrives after the window is disposed is dropped, because BeginInvoke on
			// a disposed form would throw.
			if (IsDisposed)
				return;
			if (InvokeRequired)
			{
				BeginInvoke(new Action(() => DisplayImage(module, message, textColor, backColor, eventDateTime, imageMonitorDateTimeFormat, image, imageMonitorDisplayTimeout)));
				return;
			}
			// Tiles match on controller and module address, not on object identity, so a different
			// IDModuleDefinition for the same reader still finds its tile; an unknown module is
			// ignored.
			Tile t = _tiles.Find(x => x.Module.HWController == module.HWController && x.Module.HWAddress == module.HWAddress);
			if (t == null)
				return;
			// The image is shown as given, and Clear later drops it without disposing it.
			t.Picture.Image = image;
			t.Message.Text = message;
			t.Time.Text = eventDateTime.ToString(imageMonitorDateTimeFormat);
			// Null colours fall back to the system control colours, the same ones Clear restores.
			t.Panel.BackColor = backColor ?? SystemColors.Control;
			t.Panel.ForeColor = textColor ?? SystemColors.ControlText;
			// Stopping before Start restarts the countdown, so each new event gets its full time:
			// a timeout of 5 gives 5000 ms, and 0 or less is raised to 1 second.
			t.Timer.Stop();
			t.Timer.Interval = Math.Max(1, imageMonitorDisplayTimeout) * 1000;
			t.Timer.Start();
		}
	}
}
