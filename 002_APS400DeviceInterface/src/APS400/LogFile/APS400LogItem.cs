using System;

namespace APS400.LogFile
{
	/// <summary>
	/// One line of the log: when, how serious, who wrote it (usually a device or a line) and the text.
	/// </summary>
	public class APS400LogItem
	{
		private DateTime _time = DateTime.Now;
		private EventLevel _level;
		private object _sender;
		private string _text;

		public DateTime Time
		{
			get { return _time; }
		}
		public EventLevel Level
		{
			get { return _level; }
		}
		public object Sender
		{
			get { return _sender; }
		}
		public string Text
		{
			get { return _text; }
		}

		public APS400LogItem(EventLevel level, object sender, string text)
		{
			_level = level;
			_sender = sender;
			_text = text;
		}

		public override string ToString()
		{
			return string.Format("{0:yyyy-MM-dd HH:mm:ss.fff}\t{1}\t{2}\t{3}", _time, _level, _sender, _text);
		}
	}
}
