using System;
using System.IO;

namespace APS400.LogFile
{
	/// <summary>
	/// Log shared by the lines and devices of a host. Each item is appended to the file as one line;
	/// lines and devices write from their own threads, so writing is serialised.
	/// </summary>
	public class APS400LogFile
	{
		private string _fileName;
		private readonly object _lock = new object();

		public APS400LogFile(string fileName)
		{
			_fileName = fileName;
		}

		public void Add(APS400LogItem item)
		{
			lock (_lock)
			{
				try
				{
					File.AppendAllText(_fileName, item.ToString() + Environment.NewLine);
				}
				catch (IOException)
				{
					// A log that cannot be written must not stop the communication.
				}
			}
		}
	}
}
