/*
 * Drives a JA-121T interface over a packet link and turns its text replies into a byte status
 * block. GetPacket is polled for the next request to send. Queued commands go first, and the
 * status requests HFLAGS, PRFSTATE and HPGSTATE are used in turn when the queue is empty.
 * SetCommand and Timeout add to the shared _commands queue, and every access to it is under a lock
 * on that list. SetPacket takes each reply, tracks the slowest response per request type, and on
 * the first reply queues a VER request. It then parses section, PG and PRF states into the
 * DeviceJA121TStatus object and pushes GetEZSStatus output through StatusData when anything
 * changed. Timeout re-queues failed requests, slows polling and counts losses, and GetDeviceStatus
 * derives the link state from those counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using APS400.BaseTypes;
using APS400.LogFile;
using APSAdministrator.DeviceStatus;

namespace APS400.DeviceInterface
{
    public class DeviceJA121T : Device
    {
        #region Private declarations
            /// <summary>
            /// Private and assigned only in SetPacket, so once the first reply arrives it stays
            /// true for the life of the object.
            /// </summary>
            private bool _connected;
            /// <summary>
            /// Index into _statusCommands for the next poll request; it wraps modulo 3, so it
            /// cycles 0, 1, 2, 0.
            /// </summary>
            private byte _statusCommandsPointer;
            /// <summary>
            /// Becomes true when a VER reply line contains "JA-121T"; until then SetPacket queues a
            /// VER request when the device first connects.
            /// </summary>
            private bool _deviceInfoRead;
            /// <summary>
            /// Time of the last packet handed out by GetPacket; it is clamped to now if the clock
            /// has gone backwards.
            /// </summary>
            private DateTime _lastTxTime = DateTime.MinValue;
            /// <summary>
            /// Time of the last reply seen by SetPacket; it feeds the short after-receive delay in
            /// GetPacket.
            /// </summary>
            private DateTime _lastRxTime = DateTime.MinValue;
            /// <summary>
            /// Milliseconds after a reply before GetPacket may release the next packet; it is also
            /// added three times to the logged maximum polling time.
            /// </summary>
            private int _delayAfterReceive = 50;
            /// <summary>
            /// Milliseconds after a send before GetPacket may release the next packet; Timeout
            /// raises it to 5000 and nothing here lowers it again.
            /// </summary>
            private int _commDelay = 500;
            /// <summary>
            /// Incremented on every timeout and zeroed on every reply, so it counts consecutive
            /// losses that GetDeviceStatus compares with _maxCommLostEvents.
            /// </summary>
            private int _commLostCounter;
            /// <summary>
            /// From the UserCode attribute; only request types for which UserCodeRequired is true
            /// get it.
            /// </summary>
            private string _userCode = String.Empty;
            private byte _systemID;
            private bool _bypass;
            /// <summary>
            /// Polling cycle used by GetPacket when no command is queued; the order here is the
            /// order on the wire.
            /// </summary>
            private PacketTextJA121.RequestTypes[] _statusCommands = new PacketTextJA121.RequestTypes[] { 
                PacketTextJA121.RequestTypes.HFLAGS, 
                PacketTextJA121.RequestTypes.PRFSTATE, 
                PacketTextJA121.RequestTypes.HPGSTATE 
            };
            /// <summary>
            /// FIFO queue of requests waiting to be sent; the list itself is the lock object for
            /// every read and write.
            /// </summary>
            private List<Packet> _commands = new List<Packet>();
            /// <summary>
            /// Consecutive timeouts at which GetDeviceStatus switches from Connected to Problems;
            /// the setter refuses values below 2.
            /// </summary>
            private int _maxCommLostEvents = 5;
            /// <summary>
            /// Largest reply time seen per request type; the first three feed maxPollingTime and
            /// the last covers every other type.
            /// </summary>
            TimeSpan maxTimeHFLAGS = TimeSpan.Zero;
            TimeSpan maxTimeHPgState = TimeSpan.Zero;
            TimeSpan maxTimePrfState = TimeSpan.Zero;
            TimeSpan maxTimeOther = TimeSpan.Zero;
            /// <summary>
            /// Sum of the three status-cycle maxima, recomputed only when one of them grows.
            /// </summary>
            TimeSpan maxPollingTime = TimeSpan.Zero;

        #endregion

        #region Public properties

        /// <summary>
        /// Returns a snapshot of the queue length taken under the queue lock; it can change right
        /// after returning.
        /// </summary>
        public int CommandsCount
        {
            get 
            {
                int returnValue = 0;
                lock (_commands)
                {
                    returnValue = _commands.Count;
                }
                return returnValue;
            }
        }

        /// <summary>
        /// Values of 1 or less are ignored and the previous limit stays in force (5 by default).
        /// </summary>
        public int MaxCommLostEvents
        {
            get { return _maxCommLostEvents; }
            set 
            {
                if (value > 1)
                {
                    _maxCommLostEvents = value;
                }
            }
        }

        /// <summary>
        /// Matched against byte 2 of incoming command frames, and written as byte 1 of the
        /// GetEZSStatus block.
        /// </summary>
        public byte SystemID
        {
            get { return _systemID; }
            set { _systemID = value; }
        }

        public bool Bypass
        {
            get { return _bypass; }
        }

 
		#endregion

		#region Public methods

        public DeviceJA121T(APS400LogFile logFile)
            : base(logFile)
		{
			d = new DeviceJA121TStatus();
		}

        /// <summary>
        /// LineID is mandatory, and a missing or unparsable one throws before anything else is
        /// read. SystemID and UserCode keep their current values when absent. Bypass changes only
        /// when it parses as a boolean, so "yes" leaves it unchanged. Byte.Parse throws for
        /// non-numeric text or values above 255, and the catch rethrows unchanged. The remaining
        /// configuration is handled by the base class.
        /// </summary>
        public override int LoadConfigurationNode(XmlNode cfg)
        {
            try
            {
                _lineID = 0;
                if (cfg.Attributes["LineID"] != null)
                {
                    _lineID = Byte.Parse(cfg.Attributes["LineID"].Value);
                }
                else
                {
                    throw new Exception("Attribute \"LineID\" not found."); 
                }
                if (cfg.Attributes["SystemID"] != null)
                {
                    _systemID = Byte.Parse(cfg.Attributes["SystemID"].Value);
                }
                bool bypassTmp = false;
                if (cfg.Attributes["Bypass"] != null && Boolean.TryParse(cfg.Attributes["Bypass"].Value, out bypassTmp))
                {
                    _bypass = bypassTmp;
                }
                if (cfg.Attributes["UserCode"] != null)
                {
                    _userCode = cfg.Attributes["UserCode"].Value;
                }

                // The bypass state is written at Error level on every load where it is set.
                if (_bypass)
                {
                    _logFile.Add(new APS400LogItem(EventLevel.Error, this, String.Format("{0} - communication bypassed", ToString())));
                }

                return base.LoadConfigurationNode(cfg);
            }
            catch
            {
                throw;
            }
        }

        public override string GetDescription()
        {
            return String.Format("JA-121T, bound on LineID = {1}, SystemID = {2}", HWAddress, LineID, SystemID);
        }

		/// <summary>
		/// Returns null when neither delay has passed, so the caller must cope with nothing to
		/// send. Otherwise it returns the oldest queued command or, if the queue is empty, a new
		/// status request.
		/// </summary>
		public override Packet GetPacket(PacketType packetType)
		{
			Packet returnValue = null;

            // vynitu casovu znacku
            if (_lastTxTime > DateTime.Now)
            {
                // Without this clamp, a clock set backwards would leave _lastTxTime in the future
                // and the send delay would not pass until the clock caught up.
                _lastTxTime = DateTime.Now;
            }

            // Either condition releases a packet. For example, with the last reply at
            // 10:00:00.000, the last send at 10:00:00.020 and now at 10:00:00.030, neither 50 ms
            // nor 500 ms has passed, so null is returned.
            bool commDelay = DateTime.Now > this._lastTxTime.AddMilliseconds(_commDelay);
            bool answerDelay = DateTime.Now > this._lastRxTime.AddMilliseconds(_delayAfterReceive);
            if (commDelay | answerDelay)
            {
                // The queue is read and trimmed here under the _commands lock.
                lock (_commands)
                {
                    // Queued commands always win over polling; index 0 is the oldest entry because
                    // SetCommand, SetPacket and Timeout all append.
                    if (_commands.Count > 0)
                    {
                        returnValue = _commands[0];
                        _commands.RemoveAt(0);
                    }
                }
                // The poll pointer moves only when a status request is actually built, so queued
                // commands do not skip steps of the cycle.
                if (returnValue == null)
                {
                    returnValue = new PacketTextJA121(this, HWAddress, _statusCommands[_statusCommandsPointer], null, null);
                    _statusCommandsPointer++;
                    _statusCommandsPointer %= (byte)_statusCommands.Length;
                }

                // Only reached when a packet is returned, because the branch always produces one.
                _lastTxTime = DateTime.Now;
            }

            return returnValue;
		}

        /// <summary>
        /// The accepted frame is 00 CC, then the system ID, one byte not read here, the request
        /// type, and parameter bytes. Matching needs more than four bytes. A matching frame returns
        /// true even when its type is rejected. For example, {00, CC, 05, 00, t, 31, 32} with
        /// SystemID 5 queues type t with parameters {31, 32}.
        /// </summary>
        public override bool SetCommand(byte[] command, int attempt, long commandId, bool priority)
        {
            bool returnValue = false;

            if (command[0] == 0
                && command[1] == 0xCC
                && command.Length > 4
                && command[2] == _systemID)
            {
                returnValue = true;

                _logFile.Add(new APS400LogItem(EventLevel.Debug, this, "COMMAND FOR JA-121T"));

                byte c = command[4];
                byte[] p = new byte[command.Length - 5];
                for (int i = 0; i < p.Length; i++)
                {
                    p[i] = command[i + 5];
                }

                // The byte is checked against the defined RequestTypes values; undefined codes are
                // only logged and nothing is queued.
                if (Enum.IsDefined(typeof(PacketTextJA121.RequestTypes), (PacketTextJA121.RequestTypes) c))
                {
                    PacketTextJA121 commandPacket = new PacketTextJA121(this, _hwAddress, (PacketTextJA121.RequestTypes)c, PacketTextJA121.UserCodeRequired((PacketTextJA121.RequestTypes)c) ? this._userCode : null, p);
                    // The attempt number travels with the packet so that Timeout can cap retries.
                    commandPacket.Attempt = attempt;
                    lock (_commands)
                    {
                        _commands.Add(commandPacket);
                    }
                }
                else
                {
                    _logFile.Add(new APS400LogItem(EventLevel.Error, this, String.Format("{0} - invalid command (type = 0x{1})", ToString(), c.ToString("X2"))));
                }
            }

            return returnValue;
        }

		/// <summary>
		/// Works in two phases. Under a lock on the packet it records the receive time, reads the
		/// reply lines and updates the response-time maxima. After that it runs base processing,
		/// resets the loss counter, parses the reply by request type and publishes the status.
		/// Exceptions in the second phase are logged, not thrown.
		/// </summary>
		public override void SetPacket(Packet packet)
		{
            List<string> responseLines = new List<string>();
            lock (packet)
            {
                _lastRxTime = DateTime.Now;
                try
                {
                    responseLines = ((PacketTextJA121)packet).ResponseLines;
                }
                catch (Exception ex)
                {
                    _logFile.Add(new APS400LogItem(EventLevel.Exception, this, ToString() + ": " + ex.Message + "\r\n" + ex.StackTrace));
                }

                // A non-OK status is logged, but parsing still runs on whatever lines were read.
                if (packet.Status != Packet.PacketStatus.OK)
                {
                    _logFile.Add(new APS400LogItem(EventLevel.Exception, this, ToString() + ": " + packet.Status.ToString()));
                }

                // Reply time for this request; each request type keeps its own maximum.
                TimeSpan rxDelta = packet.RxTime - packet.TxTime;
                switch (((PacketTextJA121)packet).RequestType)
                {
                    case PacketTextJA121.RequestTypes.HFLAGS:
                        if (this.maxTimeHFLAGS < rxDelta)
                        {
                            this.maxTimeHFLAGS = rxDelta;

                            // The logged figure adds three after-receive delays. For example,
                            // maxima of 200, 300 and 250 ms plus 3 × 50 ms gives 900 ms.
                            this.maxPollingTime = this.maxTimeHFLAGS + this.maxTimeHPgState + this.maxTimePrfState;
                            this._logFile.Add(new APS400LogItem(EventLevel.All, this, this.ToString() + ": " + rxDelta.TotalMilliseconds.ToString() + "[ms] (" + ((PacketTextJA121)packet).RequestType.ToString() + "), max polling time = " + ((this.maxPollingTime.TotalMilliseconds + 3 * this._delayAfterReceive)).ToString() + "ms"));
                        }
                        break;

                    case PacketTextJA121.RequestTypes.HPGSTATE:
                        if (this.maxTimeHPgState < rxDelta)
                        {
                            this.maxTimeHPgState = rxDelta;

                            this.maxPollingTime = this.maxTimeHFLAGS + this.maxTimeHPgState + this.maxTimePrfState;
                            this._logFile.Add(new APS400LogItem(EventLevel.All, this, this.ToString() + ": " + rxDelta.TotalMilliseconds.ToString() + "[ms] (" + ((PacketTextJA121)packet).RequestType.ToString() + "), max polling time = " + ((this.maxPollingTime.TotalMilliseconds + 3 * this._delayAfterReceive)).ToString() + "ms"));
                        }
                        break;

                    case PacketTextJA121.RequestTypes.PRFSTATE:
                        if (this.maxTimePrfState < rxDelta)
                        {
                            this.maxTimePrfState = rxDelta;

                            this.maxPollingTime = this.maxTimeHFLAGS + this.maxTimeHPgState + this.maxTimePrfState;
                            this._logFile.Add(new APS400LogItem(EventLevel.All, this, this.ToString() + ": " + rxDelta.TotalMilliseconds.ToString() + "[ms] (" + ((PacketTextJA121)packet).RequestType.ToString() + "), max polling time = " + ((this.maxPollingTime.TotalMilliseconds + 3 * this._delayAfterReceive)).ToString() + "ms"));
                        }
                        break;

                    default:
                        // Types outside the polling cycle are tracked in one shared maximum that
                        // does not enter maxPollingTime.
                        if (this.maxTimeOther < rxDelta)
                        {
                            this.maxTimeOther = rxDelta;

                            this._logFile.Add(new APS400LogItem(EventLevel.All, this, this.ToString() + ": " + rxDelta.TotalMilliseconds.ToString() + "[ms] (" + ((PacketTextJA121)packet).RequestType.ToString() + ")"));
                        }
                        break;
                }
            }

            try
            {
                bool statusChanged = false;
                bool pgChanged = false;
                bool prfChanged = false;

                base.SetPacket(packet);

                // Any reply, even one that fails to parse later, clears the consecutive-loss
                // count.
                _commLostCounter = 0;

                if (!this._connected) // NASTAVENIE, KED SA PRVYKRAT POTVRDI PRITOMNOST JA121T
                {
                    this._connected = true;
                    if (!_deviceInfoRead)
                    {
                        lock (_commands)
                        {
                            // VER is appended behind anything already queued, so it goes out after
                            // pending commands.
                            _commands.Add(new PacketTextJA121(this, this._hwAddress, PacketTextJA121.RequestTypes.VER, null, null));
                        }
                    }
                }

                // Rozparsovanie odpovede
                switch (((PacketTextJA121)packet).RequestType)
                {
                    case PacketTextJA121.RequestTypes.VER:
                        // Every matching line is logged, but one match is enough to stop further
                        // VER requests.
                        foreach (string s in responseLines)
                        {
                            if (s.Contains("JA-121T"))
                            {
                                _deviceInfoRead = true;
                                _logFile.Add(new APS400LogItem(EventLevel.Message, this, String.Format("{0}: device information ({1})", ToString(), s)));
                            }
                        }

                        break;

                    case PacketTextJA121.RequestTypes.HFLAGS:
                        foreach (string s in responseLines)
                        {
                            // vozvrasony status obsahuje statusy sekcii aj vystypov v jednom reziazku
                            // rozdelim si ho
                            string[] parts = s.Split(":, ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            if (parts.Length >= 1)
                            {
                                // Lines starting with 'M' are accepted and ignored. Only 'S' lines
                                // with exactly three parts update a section, and all other lines
                                // are skipped.
                                switch (parts[0][0])
                                {
                                    case 'M':
                                        break;

                                    case 'S':
                                        if (parts[0].Length > 1 && parts.Length == 3)
                                        {
                                            var sectionIndex = 0;
                                            // Section numbers are 1-based on the line and 0-based
                                            // in the arrays. For example, "S2" updates slot 1, and
                                            // 0 or anything above SectionCount is ignored.
                                            if (Int32.TryParse(parts[0].Substring(1), out sectionIndex) && sectionIndex > 0 && sectionIndex <= DeviceJA121TStatus.SectionCount)
                                            {
                                                var sectionStatus = 0xFF;
                                                DeviceJA121TStatus.SectionStatuses newSectionStatus = (DeviceJA121TStatus.SectionStatuses)0xFF;
                                                var updateStatus = false;
                                                var logEntry = "Section status [{0}] changed: {1}";

                                                // A number that parses but is not a defined
                                                // SectionStatuses value leaves newSectionStatus at
                                                // 0xFF.
                                                if (Int32.TryParse(parts[1], out sectionStatus))
                                                {
                                                    if (Enum.IsDefined(typeof(DeviceJA121TStatus.SectionStatuses), (DeviceJA121TStatus.SectionStatuses)sectionStatus))
                                                    {
                                                        newSectionStatus = (DeviceJA121TStatus.SectionStatuses)sectionStatus;
                                                    }
                                                }
                                                else
                                                {
                                                    ((DeviceJA121TStatus)Status).SectionStatus[sectionIndex - 1] = (DeviceJA121TStatus.SectionStatuses)0xFF;
                                                    logEntry += ((DeviceJA121TStatus.SectionStatuses)sectionStatus).ToString();
                                                    updateStatus = true;
                                                }

                                                // The status and flags are compared and stored only
                                                // when the third field is exactly nine characters.
                                                // For example, "ABCD00101" gives flags 0x0010 from
                                                // characters 4 to 7.
                                                if (parts[2].Length == 5 + 4)
                                                {
                                                    var maskTmp = (UInt16)0;
                                                    var flagsTmp = (UInt16)0;
                                                    var transitionTmp = (byte)0;
                                                    if (UInt16.TryParse(parts[2].Substring(0, 4), System.Globalization.NumberStyles.HexNumber, null, out maskTmp)
                                                        && UInt16.TryParse(parts[2].Substring(4, 4), System.Globalization.NumberStyles.HexNumber, null, out flagsTmp)
                                                        && byte.TryParse(parts[2].Substring(8, 1), System.Globalization.NumberStyles.HexNumber, null, out transitionTmp))
                                                    {
                                                        DeviceJA121TStatus.SectionFlags newFlags = (DeviceJA121TStatus.SectionFlags)flagsTmp;
                                                        // On a flag change, the name of every SectionFlags
                                                        // value whose bits are all set in the new flags is
                                                        // appended to the log text.
                                                        if (((DeviceJA121TStatus)Status).CurrentFlags[sectionIndex - 1] != newFlags)
                                                        {
                                                            Array flagsNames = Enum.GetValues(typeof(DeviceJA121TStatus.SectionFlags));
                                                            foreach (var flag in flagsNames)
                                                            {
                                                                if (((int)newFlags & (int)flag) == (int)flag)
                                                                {
                                                                    logEntry += ", " + flag.ToString();
                                                                }
                                                            }
                                                            ((DeviceJA121TStatus)Status).CurrentFlags[sectionIndex - 1] = newFlags;
                                                            updateStatus = true;
                                                        }

                                                        // This tests the stored flags, which were just
                                                        // updated, so a section in alarm that reports
                                                        // PartiallyReady or Disready is stored as 0xFE
                                                        // instead.
                                                        if ((((DeviceJA121TStatus)Status).CurrentFlags[sectionIndex - 1] & DeviceJA121TStatus.SectionFlags.InAlarmCondition) == DeviceJA121TStatus.SectionFlags.InAlarmCondition)
                                                        {
                                                            if (newSectionStatus == DeviceJA121TStatus.SectionStatuses.PartiallyReady || newSectionStatus == DeviceJA121TStatus.SectionStatuses.Disready)
                                                            {
                                                                newSectionStatus = (DeviceJA121TStatus.SectionStatuses)0xFE;
                                                            }
                                                        }
                                                    }

                                                    if (newSectionStatus != ((DeviceJA121TStatus)Status).SectionStatus[sectionIndex - 1])
                                                    {
                                                        ((DeviceJA121TStatus)Status).SectionStatus[sectionIndex - 1] = newSectionStatus;
                                                        updateStatus = true;
                                                    }
                                                }

                                                // In the log text, {0} is the 1-based section number
                                                // and {1} is the final status value.
                                                if (updateStatus)
                                                {
                                                    _logFile.Add(new APS400LogItem(EventLevel.All, this, this.ToString() + ": " + String.Format(logEntry, sectionIndex, newSectionStatus)));
                                                    statusChanged = true;
                                                }
                                            }
                                        }
                                        break;
                                }
                            }
                        }
                        break;

                    case PacketTextJA121.RequestTypes.HPGSTATE:
                        foreach (string s in responseLines)
                        {
                            // Lines must split into exactly two parts with a nine-character second
                            // part. Only its first eight hex digits are used, as a 32-bit mask.
                            string[] parts = s.Split(": ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            if (parts.Length == 2 && parts[1].Length == 9)
                            {
                                var stateTmp = (UInt32)0;
                                if (UInt32.TryParse(parts[1].Substring(0, 8), System.Globalization.NumberStyles.HexNumber, null, out stateTmp))
                                {
                                    // Bit i sets PgStatus[i] to 1 or 0, so PgStatus needs at least
                                    // 32 entries. For example, "00000005" turns PG1 and PG3 on and
                                    // the rest off.
                                    for (int i = 0; i < 32; i++)
                                    {
                                        var newStatus = (APSAdministrator.DeviceStatus.DeviceStatus.LogicalIOStatuses)(((stateTmp & (1u << i)) == (1u << i)) ? 1 : 0);
                                        if (((DeviceJA121TStatus)Status).PgStatus[i] != newStatus)
                                        {
                                            ((DeviceJA121TStatus)Status).PgStatus[i] = newStatus;
                                            pgChanged = true;

                                            _logFile.Add(new APS400LogItem(EventLevel.All, this, String.Format("{0}: PG[{1}] status changed to {2}", ToString(), (i + 1).ToString(), newStatus.ToString())));
                                        }
                                    }
                                }
                            }
                        }
                        break;

                    case PacketTextJA121.RequestTypes.HCONFIRM:
                        // The confirmation is only written to debug output; no status changes.
                        System.Diagnostics.Debug.WriteLine("HCONFIRM");
                        break;

                    case PacketTextJA121.RequestTypes.PRFSTATE:
                        foreach (string s in responseLines)
                        {
                            // Each line must read "PRFSTATE" followed by hex; every two digits
                            // form one byte, and an odd-length field makes parts[1][i + 1] throw
                            // into the outer catch.
                            string[] parts = s.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            if (parts.Length == 2 && parts[0] == "PRFSTATE")
                            {
                                string stateReadable = String.Empty;
                                byte state = 0;
                                for (int i = 0; i < parts[1].Length; i += 2)
                                {
                                    string stateSub = String.Empty;
                                    stateSub += parts[1][i];
                                    stateSub += parts[1][i + 1];
                                    if (byte.TryParse(stateSub, System.Globalization.NumberStyles.HexNumber, null, out state))
                                    {
                                        stateReadable += (stateReadable == string.Empty) ? System.Convert.ToString(state, 2).PadLeft(8, '0') : "-" + System.Convert.ToString(state, 2).PadLeft(8, '0');

                                        for (int j = 0; j < 8; j++)
                                        {
                                            // Bit j of byte k maps to PrfStatus[k * 8 + j], and
                                            // bits past the array's end are dropped. For example,
                                            // "0102" sets index 0 and index 9, shown as
                                            // "00000001-00000010".
                                            int stateIndex = (i / 2) * 8 + j;
                                            // A pair that fails to parse is skipped, but later
                                            // pairs keep their positional index.
                                            if (stateIndex < ((DeviceJA121TStatus)Status).PrfStatus.Length)
                                            {
                                                var newStatus = (APSAdministrator.DeviceStatus.DeviceStatus.LogicalIOStatuses)(((state & (1 << j)) == (1 << j)) ? 1 : 0);
                                                if (newStatus != ((DeviceJA121TStatus)Status).PrfStatus[stateIndex])
                                                {
                                                    ((DeviceJA121TStatus)Status).PrfStatus[stateIndex] = newStatus;
                                                    prfChanged = true;

                                                    _logFile.Add(new APS400LogItem(EventLevel.All, this, String.Format("{0}: PRF[{1}] - status changed to {2}", ToString(), stateIndex, newStatus)));
                                                }
                                            }
                                        }
                                    }
                                }
                                // prfChanged is shared across lines, so once it is set, each later
                                // PRFSTATE line in the same reply also logs its bit summary.
                                if (prfChanged)
                                {
                                    System.Diagnostics.Debug.WriteLine(String.Format("{0}: PRFSTATUS {1}", ToString(), stateReadable));
                                    _logFile.Add(new APS400LogItem(EventLevel.All, this, String.Format("{0}: PRFSTATUS {1}", ToString(), stateReadable)));
                                }
                            }
                        }
                        break;
                }

                // At most one status push per reply, sent only when some section, PG or PRF entry
                // changed.
                if (statusChanged || pgChanged || prfChanged)
                {
                    StatusData(GetEZSStatus());
                }
            }
            catch (Exception ex)
            {
                _logFile.Add(new APS400LogItem(EventLevel.Exception, this, ToString() + " - " + ex.Message + "\r\n" + ex.StackTrace));
            }
		}

        public override string ToString()
        {
            return String.Format("Interface JA-121T (System ID = {0})", _systemID);
        }

        /// <summary>
        /// The block is 0x03, the system ID, then one byte per section, PG and PRF entry in that
        /// order. For example, 8 sections, 32 PGs and 16 PRFs give 58 bytes, with PGs starting at
        /// offset 10 and PRFs at offset 42.
        /// </summary>
        public override byte[] GetEZSStatus()
        {
            byte[] status = new byte[((DeviceJA121TStatus)Status).SectionStatus.Length + ((DeviceJA121TStatus)Status).PgStatus.Length + ((DeviceJA121TStatus)Status).PrfStatus.Length + 2];
            status[0] = 0x03;
            status[1] = this._systemID;
            for (int i = 0; i < ((DeviceJA121TStatus)Status).SectionStatus.Length; i++)
            {
                status[i+2] = (byte)((DeviceJA121TStatus)Status).SectionStatus[i];
            }
            for (int i = 0; i < ((DeviceJA121TStatus)Status).PgStatus.Length; i++)
            {
                status[i + ((DeviceJA121TStatus)Status).SectionStatus.Length + 2] = (byte)((DeviceJA121TStatus)Status).PgStatus[i];
            }
            for (int i = 0; i < ((DeviceJA121TStatus)Status).PrfStatus.Length; i++)
            {
                status[i + ((DeviceJA121TStatus)Status).SectionStatus.Length + ((DeviceJA121TStatus)Status).PgStatus.Length + 2] = (byte)((DeviceJA121TStatus)Status).PrfStatus[i];
            }

            return status;
        }

		/// <summary>
		/// Disconnected until the first reply. After that it is Connected while consecutive
		/// timeouts stay below the limit, and Problems once they reach it, until any reply clears
		/// the count. With the default of 5, the fifth timeout in a row gives Problems.
		/// </summary>
		public override DeviceStatus GetDeviceStatus()
		{
            DeviceStatus returnValue;

            if (!this._connected)
            {
                returnValue = DeviceStatus.Disconnected;
            }
            else if (_commLostCounter < _maxCommLostEvents)
            {
                returnValue = DeviceStatus.Connected;
            }
            else
            {
                returnValue = DeviceStatus.Problems;
            }

            return returnValue;
		}

        /// <summary>
        /// Packets below attempt 5 whose type is not in the excluded list are rebuilt in the
        /// SetCommand frame format and appended to the queue with the attempt number raised by one.
        /// The packet's transmit bytes follow the five-byte header. For example, a timeout at
        /// attempt 4 re-queues as attempt 5, and that copy's timeout drops it. Every timeout,
        /// retried or not, slows sending to 5000 ms and counts one loss.
        /// </summary>
        public override void Timeout(Packet packet)
        {
            base.Timeout(packet);

            if (packet.Attempt < 5 &&
                        packet.TxType != (int)PacketTextJA121.RequestTypes.SWA &&
                        packet.TxType != (int)PacketTextJA121.RequestTypes.TEST &&
                        packet.TxType != (int)PacketTextJA121.RequestTypes.TESTOFF &&
                        packet.TxType != (int)PacketTextJA121.RequestTypes.PRFDISBL &&
                        packet.TxType != (int)PacketTextJA121.RequestTypes.VER &&
                        packet.TxType != 0xFF &&
                        packet.TxType != (int)PacketTextJA121.RequestTypes.STATESET)
            {
                _logFile.Add(new APS400LogItem(EventLevel.Error, this, String.Format("{0} - response timed out, packet 0x{1}, attempt: {2}", ToString(), packet.TxType.ToString("X2"), packet.Attempt)));
                packet.ClearRxBuffer();

                byte[] requestByteArray = packet.GetTxCommandAsBytes();
                byte[] requestForJA121 = new byte[requestByteArray.Length + 5];
                requestForJA121[0] = 0x00; // Command
                requestForJA121[1] = 0xCC; // Command type
                // Setting the own system ID here makes the frame pass the address check in
                // SetCommand.
                requestForJA121[2] = _systemID; // JA-121T ID
                requestForJA121[3] = 0x00; // Propagate 
                requestForJA121[4] = packet.TxType;

                for (int i = 0; i < requestByteArray.Length; i++)
                {
                    requestForJA121[i + 5] = requestByteArray[i];
                }
                this.SetCommand(requestForJA121, packet.Attempt + 1, 0, false);
            }
            else
            {
                _logFile.Add(new APS400LogItem(EventLevel.Exception, this, String.Format("{0} - response timed out, packet removed, packet \"{1}\", attempt: {2}", ToString(), ((PacketTextJA121)packet).RequestType.ToString(), packet.Attempt)));
            }

            this._commDelay = 5000;
            _commLostCounter++;
        }

        public override void ReadLicenses()
        {
        }

        public override void LogLicenseInfo()
        {
        }

        #endregion

    }

}
