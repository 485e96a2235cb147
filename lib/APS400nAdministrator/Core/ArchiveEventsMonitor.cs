using System;
using System.Collections.Generic;

namespace APS400nAdministrator.Core
{
	/// <summary>
	/// Result of one read of the archive by EventsThread: the new events, or the exception that
	/// stopped the read.
	/// </summary>
	public class ArchiveEventsMonitor : EventArgs
	{
		public ArchiveEventsMonitor(List<ArchiveEvent> events, Exception exception)
		{
			Events = events ?? new List<ArchiveEvent>();
			Exception = exception;
		}

		public List<ArchiveEvent> Events { get; private set; }
		public Exception Exception { get; private set; }
	}
}
