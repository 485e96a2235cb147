using System;
using System.Collections.Generic;

namespace APSAdministrator.DeviceStatus
{
	/// <summary>
	/// State of the alarm panel behind a JA-121T: sections, programmable outputs (PG) and
	/// peripherals (PRF), as DeviceJA121T parses them from HFLAGS, HPGSTATE and PRFSTATE.
	/// </summary>
	public class DeviceJA121TStatus : DeviceStatus
	{
		public enum SectionStatuses
		{
			Ready = 0,
			PartiallyReady = 1,
			Disready = 2
		}

		[Flags]
		public enum SectionFlags
		{
			None = 0,
			InAlarmCondition = 0x0001
		}

		// HPGSTATE carries 32 PG bits (8 hex digits); PRFSTATE up to 60 hex digits, 8 peripherals
		// per byte.
		public static int SectionCount { get; } = 15;
		private const int PgCount = 32;
		private const int PrfCount = 240;

		private SectionStatuses[] _sectionStatus = new SectionStatuses[SectionCount];
		private SectionFlags[] _currentFlags = new SectionFlags[SectionCount];
		private LogicalIOStatuses[] _pgStatus = new LogicalIOStatuses[PgCount];
		private LogicalIOStatuses[] _prfStatus = new LogicalIOStatuses[PrfCount];

		public SectionStatuses[] SectionStatus
		{
			get { return _sectionStatus; }
		}
		public SectionFlags[] CurrentFlags
		{
			get { return _currentFlags; }
		}
		public LogicalIOStatuses[] PgStatus
		{
			get { return _pgStatus; }
		}
		public LogicalIOStatuses[] PrfStatus
		{
			get { return _prfStatus; }
		}

		/// <summary>
		/// CommunicationStatus, then one byte per section, PG and PRF.
		/// </summary>
		public override byte[] ToByteArray()
		{
			List<byte> data = new List<byte>(base.ToByteArray());
			foreach (SectionStatuses s in _sectionStatus) data.Add((byte)s);
			foreach (LogicalIOStatuses s in _pgStatus) data.Add((byte)s);
			foreach (LogicalIOStatuses s in _prfStatus) data.Add((byte)s);
			return data.ToArray();
		}
	}
}
