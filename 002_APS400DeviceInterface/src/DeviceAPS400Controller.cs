/*
 * Drives one controller on a polled line. SetCommand sorts each outgoing command by its type byte
 * into a quick, async, interlaced or reader-request queue. GetPacket is called when the line may
 * send to this address and returns at most one packet per call, chosen in a fixed order: a pending
 * authorization timeout reply, clock synchronisation, a periodic clock read, the quick queue, one
 * outstanding reader request, then async or interlaced commands roughly alternating with a
 * rotating list of status polls. SetPacket decodes each reply by its RxType, caches the status
 * blocks and passes changes on through StatusData, Event, AuthRequest, PrintRequest and
 * DeviceStatusChanged, while flags such as _waitForAsyncCommand, _authRequestProcesing and
 * _lastReaderRequest tie a reply back to what GetPacket sent. Timeout resubmits failed packets
 * through SetCommand, and AuthResult and PrintResult turn outside answers into queued packets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using APS400.LogFile;
using APS400.BaseTypes;
using APS400.DeviceInterface;
using APSAdministrator.DeviceStatus;

namespace APS400.DeviceInterface
{
    /// <summary>
    /// Overrides the Device hooks for sending (GetPacket), receiving (SetPacket), timeouts and
    /// status snapshots, so the generic line code never has to know this controller's command
    /// bytes.
    /// </summary>
    public class DeviceAPS400Controller : Device
    {
        /// <summary>
        /// Status poll types that GetPacket cycles through in order, one per poll. 0x01 sits
        /// between every other entry, so with this default list every second poll is a 0x01.
        /// LoadConfigurationNode may replace the list. SetCommand silently drops commands of any
        /// type in this list, because the polling loop already sends them.
        /// </summary>
        private byte[] _statusCommands = new byte[] { 0x01, 0x71, 0x01, 0x72, 0x01, 0x73, 0x01, 0x79, 0x01, 0x82, 0x01, 0x83, 0x01, 0x84, 0x01, 0x85 };
        /// <summary>
        /// When false, polls and their replies are left out of the per-packet trace in GetPacket
        /// and SetPacket.
        /// </summary>
        private bool _traceStatusCommands = false;
        /// <summary>
        /// Commands sent ahead of everything except clock handling. Retries and authorization
        /// replies are inserted at index 0.
        /// </summary>
        private List<Packet> _quickCommands = new List<Packet>();
        /// <summary>
        /// Async commands. Only one is in flight at a time: a new one is taken only while
        /// _waitForAsyncCommand is false.
        /// </summary>
        private List<Packet> _asyncCommands = new List<Packet>();
        /// <summary>
        /// Default queue for commands not matched by any type list in SetCommand. It also holds
        /// licence and firmware reads, and DataQueueEmpty looks at this queue only.
        /// </summary>
        private List<Packet> _interlacedCommands = new List<Packet>();
        /// <summary>
        /// Set each time an async command is dequeued. GetPacket clears _waitForAsyncCommand once
        /// this is older than _asyncCommandTimeout (3500 ms) without a completing reply.
        /// </summary>
        private DateTime _lastAsyncCommandDateTime = DateTime.Now;
        private int _asyncCommandTimeout = 3500;
        private bool _traceCommDelayChanges = false;
        /// <summary>
        /// Set when the first smart-card upload start (0x7f) is sent. For
        /// _smartCardsDownloadStartDelay ms after that, no further async command is dequeued.
        /// </summary>
        private DateTime _smartCardsDownloadStart = DateTime.Now;
        private int _smartCardsDownloadStartDelay = 3500;
        /// <summary>
        /// When true, GetPacket returns null before doing anything, so nothing is sent, while
        /// SetCommand still fills the queues.
        /// </summary>
        private bool _bypass = false;
        /// <summary>
        /// Enables the adaptive poll delay in GetPacket. LoadConfigurationNode forces it off in
        /// Online authorization mode.
        /// </summary>
        private bool _enableAutoDelayChange = false;
        /// <summary>
        /// Alternation flag. GetPacket sets it when it offers the async or interlaced queues a turn
        /// and clears it when it sends a status poll, so the two take turns.
        /// </summary>
        private bool _statusCommand = false;
        /// <summary>
        /// Index into _statusCommands of the next poll. It wraps modulo the array length after each
        /// poll.
        /// </summary>
        private byte _statusCommandsPointer = 0x00;
        private Packet _lastAsyncCommand = null;
        /// <summary>
        /// True while a sent async command awaits its completion reply. SetPacket clears it on
        /// 0x04, 0x88, 0x90 or 0x91, and GetPacket clears it on timeout.
        /// </summary>
        private bool _waitForAsyncCommand = false;
        /// <summary>
        /// Nesting depth of smart-card upload start/stop pairs. Only the outermost start and stop
        /// are sent; see GetPacket.
        /// </summary>
        private int _smartCardDownloadCounter = 0;
        /// <summary>
        /// Starts one day back, so the first GetPacket during _syncHour on any day sees a different
        /// date and synchronises the clock.
        /// </summary>
        private DateTime _lastSyncDateTime = DateTime.Now.AddDays(-1);
        /// <summary>
        /// Minimum gap in ms between the last transmission and the next status poll. It is 0 except
        /// under adaptive delay, and any reply that carries data resets it to 0.
        /// </summary>
        private int _commDelay = 0;
        /// <summary>
        /// Count of consecutive replies of type 0x00, capped at 100 and reset by most replies that
        /// carry data. Above 20 it enables the adaptive poll delay.
        /// </summary>
        private int _noEventsCounter = 0;
        /// <summary>
        /// Local hour at which the daily clock synchronisation is sent.
        /// </summary>
        private int _syncHour = 5;
        /// <summary>
        /// Start of the last transmission. MinValue makes the first poll immediate.
        /// </summary>
        private DateTime _lastTxTime = DateTime.MinValue;
        /// <summary>
        /// Licence data cached from 0x89 replies. -1 means not read yet. The -1 start value makes
        /// the first reply always count as a change.
        /// </summary>
        private int _serialNumber = -1;
        private int _licenceCardsCount = -1;
        private int _licenceByte19 = -1;
        private int _licenceByte18 = -1;
        /// <summary>
        /// Firmware byte taken from the 0x75 reply. Values of 233 and up enable the PIN handling in
        /// SetPacket, and the value also decides whether a licence reply is reported or the reads
        /// are retried.
        /// </summary>
        private int _firmwareVersion = -1;
        /// <summary>
        /// Time of the next automatic licence read. Starting at construction time makes the first
        /// idle GetPacket queue one.
        /// </summary>
        private DateTime _nextLicenceRequest = DateTime.Now;
        /// <summary>
        /// When the last clock read (0x6c) was taken for sending. The 0x6c reply is compared
        /// against this time.
        /// </summary>
        private DateTime _dateTimeRequestSent = DateTime.Now;
        private int _dateTimeRequestInterval = 300; // [s]
        private DateTime _nextDateTimeRequest = DateTime.Now;
        /// <summary>
        /// Number of licence replies seen while the firmware version was still unknown. After more
        /// than three, the licence is reported with a zero version.
        /// </summary>
        private int _readFirmwareVersionAttempts = 0;
        /// <summary>
        /// Set by a 0x6c reply whose clock is more than 2 s off, or unreadable. It forces a clock
        /// synchronisation on the next GetPacket.
        /// </summary>
        private bool _syncDateTime = false;
        /// <summary>
        /// True between forwarding an alarm as an AuthRequest and receiving AuthResult. While it is
        /// true and younger than _authRequestTimeout (1500 ms), GetPacket sends nothing at all.
        /// </summary>
        private bool _authRequestProcesing = false;
        private DateTime _authRequestDateTime = DateTime.Now;
        private int _authRequestTimeout = 1500;
        private AuthRequest _lastAuthRequest = null;
        /// <summary>
        /// Reader requests (type 0xF9) sent one at a time. _lastReaderRequest holds the one in
        /// flight until a 0xF9 reply or a 1500 ms timeout.
        /// </summary>
        private List<Packet> _readerRequests = new List<Packet>();
        private Packet _lastReaderRequest = null;
        private DateTime _lastReaderRequestDateTime = DateTime.Now;
        private int _readerRequestTimeout = 1500;
        private const byte _readerRequestTxType = 0xF9;
        /// <summary>
        /// Caches of the polled status blocks. SetPacket accepts a reply only if its length matches
        /// exactly (144, 250, 250, 30 and 128 bytes) and forwards a block only when some byte
        /// differs.
        /// </summary>
        private byte[] _acsStatus = new byte[144];
        private byte[] _registersStatus = new byte[250];
        private byte[] _timersStatus = new byte[250];
        private byte[] _ezsStatus = new byte[30];
        private byte[] _groupCountersLo = new byte[128];
        private byte[] _groupCountersHi = new byte[128];
        private byte[] _userCountersLo = new byte[128];
        private byte[] _userCountersHi = new byte[128];
        /// <summary>
        /// Sent as the second data byte of every 0x01 poll, and used to flag a missing ONLINE
        /// licence.
        /// </summary>
        private AuthorizationType _authType = AuthorizationType.Standalone;
        /// <summary>
        /// Incremented by Timeout and reset by every reply in SetPacket. Any nonzero value makes
        /// GetDeviceStatus report Problems.
        /// </summary>
        private int _commLostCounter;


        #region Events
        /// <summary>
        /// Handlers that report whether a consumer has registered interest in a block for this
        /// hardware address. A true answer lets a change in that block reset the adaptive poll
        /// delay. With no handler, the answer is false.
        /// </summary>
        public event QueryEventHandler TimersRegisteredQuery;
        public event QueryEventHandler RegistersRegisteredQuery;
        public event QueryEventHandler GroupCountersLoRegisteredQuery;
        public event QueryEventHandler GroupCountersHiRegisteredQuery;
        public event QueryEventHandler UserCountersLoRegisteredQuery;
        public event QueryEventHandler UserCountersHiRegisteredQuery;
        #endregion

        /// <summary>
        /// Becomes true on the first 0x73 reply. Nothing in this class sets it back to false.
        /// </summary>
        bool _connected = false;

        /// <summary>
        /// The status object assigned here is filled by SetPacket with register, timer and network
        /// status as those replies change.
        /// </summary>
        public DeviceAPS400Controller(APS400LogFile logFile) : base(logFile)
        {
            d = new DeviceAPS400ControllerStatus();
        }

        public override string GetDescription()
        {
            return String.Format("Device APS400Controller, HWAddress = {0}, bound on LineID = {1}, " +
                "AuthorizationType = {2}",
                this.HWAddress, this.LineID, _authType.ToString());
        }

        /// <summary>
        /// Read-only view of the flag that LoadConfigurationNode sets from the Bypass attribute.
        /// </summary>
        public bool Bypass
        {
            get
            {
                return _bypass;
            }
        }

        /// <summary>
        /// Queues a raw command laid out as [address, type, data...] and returns true when it was
        /// accepted. It returns false if the array has fewer than two bytes or is for another
        /// address. Poll types return true without queuing. A retry (attempt &gt; 0) goes to the
        /// front of its queue. Example: {addr, 0x64, 0x2C, 0x01} becomes a packet of type 0x64 with
        /// data {0x2C, 0x01} and lands in the interlaced queue.
        /// </summary>
        public override bool SetCommand(byte[] command, int attempt, long commandId, bool priority)
        {
            bool result = false;

            if (command.Length > 1 && command[0] == _hwAddress)
            {
                string type = String.Empty;
                byte[] data = new byte[command.Length - 2];
                for (int i = 0; i < data.Length; i++)
                {
                    data[i] = command[i + 2];
                }

                Packet packet = new Packet(this, _hwAddress, command[1], data);
                packet.CommandId = commandId;
                packet.Attempt = attempt;

                // Poll types are dropped here, before the type lists below. So 0x71 and 0x72 reach
                // the quick queue only if a configured polling list leaves them out. A retried
                // poll from Timeout is dropped here too.
                for (int i = 0; i < _statusCommands.Length; i++)
                {
                    if (packet.TxType == _statusCommands[i])
                    {
                        return true;
                    }
                }

                if (packet.TxType == 0x7e || packet.TxType == 0x81 || packet.TxType == 0x7f || 
                    packet.TxType == 0x80 || packet.TxType == 0x86 || packet.TxType == 0x87)
                {
                    type = "Async";
                    lock (_asyncCommands)
                    {
                        // For async commands, either a retry or the priority flag puts the packet
                        // at the front.
                        if (attempt > 0 | priority)
                        {
                            _asyncCommands.Insert(0, packet);
                        }
                        else
                        {
                            _asyncCommands.Add(packet);
                        }
                        
                    }
                }
                else if (packet.TxType == 0x08 || packet.TxType == 0x09 || packet.TxType == 0x0b || packet.TxType == 0x0d || packet.TxType == 0x0e || packet.TxType == 0x11 || packet.TxType == 0x12 || packet.TxType == 0x46 || packet.TxType == 0x6c || packet.TxType == 0x6f || packet.TxType == 0x71 || packet.TxType == 0x72 || packet.TxType == 0x75 || packet.TxType == 0x7a || packet.TxType == 0x89 || packet.TxType == 0x8a || packet.TxType == 0x8b)
                {
                    // Quick-queue types ignore the priority flag; only a retry goes to the front.
                    type = "Quick";
                    lock (_quickCommands)
                    {
                        if (attempt > 0)
                        {
                            _quickCommands.Insert(0, packet);
                        }
                        else
                        {
                            _quickCommands.Add(packet);
                        }
                    }

                    // Builds a hex dump of the data bytes for the debug log.
                    string data6f = String.Empty;
                    for (int i = 0; i < packet.TxData.Length; i++)
                    {
                        if (i > 0)
                        {
                            data6f += ", ";
                        }

                        data6f += data[i].ToString("X2");
                    }
                    _logFile.Add(new APS400LogItem(EventLevel.DebugMessage, this, String.Format("Command (Type = {0}, data[0x] = {1})",
                        packet.TxType.ToString("X2"), data6f)));
                }
                else if (packet.TxType == 0xf9)
                {
                    // Reader requests are always appended and are sent strictly in order, one at a
                    // time.
                    type = "Bus";
                    lock (_readerRequests)
                    {
                        _readerRequests.Add(packet);
                    }
                }
                else
                {
                    type = "Interlaced";
                    // Priority lets any otherwise interlaced command jump into the quick queue.
                    if (priority)
                    {
                        lock (_quickCommands)
                        {
                            if (attempt > 0)
                            {
                                _quickCommands.Insert(0, packet);
                            }
                            else
                            {
                                _quickCommands.Add(packet);
                            }
                        }
                    }
                    else
                    {
                        lock (_interlacedCommands)
                        {
                            if (attempt > 0)
                            {
                                _interlacedCommands.Insert(0, packet);
                            }
                            else
                            {
                                _interlacedCommands.Add(packet);
                            }
                        }
                    }
                }

                result = true;

                // Only commands with a positive id are logged, together with the current length of
                // every queue.
                if (commandId > 0)
                {
                    string commandData = String.Empty;
                    string queues = String.Format("Async = {0}, Quick = {1}, Bus = {2}, Interlaced = {3}",
                        _asyncCommands.Count.ToString(),
                        _quickCommands.Count.ToString(),
                        _readerRequests.Count.ToString(),
                        _interlacedCommands.Count.ToString());
                    for (int i = 1; i < command.Length; i++)
                    {
                        commandData += command[i].ToString("X2");
                    }
                    _logFile.Add(new APS400LogItem(EventLevel.LongInfo, this, "SetCommand, CommandId = " + commandId.ToString() + ", SystemId = " + this._hwAddress.ToString() + ", data = " + commandData + ", type = " + type + ", " + queues));
                }
            }

            return result;
        }

        /// <summary>
        /// Resets every cached licence value to -1. The next 0x89 reply then differs from the cache
        /// and is reported and passed to ConfigurationRead again.
        /// </summary>
        public override void LogLicenseInfo()
        {
            _serialNumber = -1;
            _licenceCardsCount = -1;
            _licenceByte19 = -1;
            _licenceByte18 = -1;
            _firmwareVersion = -1;
        }

        /// <summary>
        /// GetPacket moves this 15 minutes ahead each time it queues a licence read. Setting it to
        /// an earlier time forces an earlier read.
        /// </summary>
        public DateTime NextLicenceRequest
        {
            get
            {
                return _nextLicenceRequest;
            }
            set
            {
                _nextLicenceRequest = value;
            }
        }

        /// <summary>
        /// GetPacket sends a clock read (0x6c) once this has passed and then moves it
        /// _dateTimeRequestInterval (300 s) ahead.
        /// </summary>
        public DateTime NextDateTimeRequest
        {
            get
            {
                return _nextDateTimeRequest;
            }
            set
            {
                _nextDateTimeRequest = value;
            }
        }
		
		public bool Connected
        {
			get
			{
                return _connected;
			}
		}

        /// <summary>
        /// Only the interlaced queue is checked; the quick, async and reader queues may still hold
        /// packets.
        /// </summary>
        public override bool DataQueueEmpty
        {
            get
            {
                return _interlacedCommands.Count == 0;
            }
        }

        public int SerialNumber
        {
            get
            {
                return _serialNumber;
            }
        }

        public int LicenceCardsCount
        {
            get
            {
                return _licenceCardsCount;
            }
        }

        /// <summary>
        /// A cleared bit means the feature is licensed: the property returns 1 for a cleared bit, 0
        /// for a set bit, and -1 before any licence reply. Example: _licenceByte18 = 0xFE gives
        /// LicenceTA = 1 and 0 for the other seven byte-18 flags.
        /// </summary>
        public int LicenceTA
        {
            get
            {
                if (_licenceByte18 == -1)
                {
                    return -1;
                }
                return (_licenceByte18 & 0x01) != 0x01 ? 1 : 0;
            }
        }

        public int LicenceVIS
        {
            get
            {
                if (_licenceByte18 == -1)
                {
                    return -1;
                }
                return (_licenceByte18 & 0x02) != 0x02 ? 1 : 0;
            }
        }

        public int LicenceST
        {
            get
            {
                if (_licenceByte18 == -1)
                {
                    return -1;
                }
                return (_licenceByte18 & 0x04) != 0x04 ? 1 : 0;
            }
        }

        public int LicenceOPN
        {
            get
            {
                if (_licenceByte18 == -1)
                {
                    return -1;
                }
                return (_licenceByte18 & 0x08) != 0x08 ? 1 : 0;
            }
        }

        public int LicenceREC
        {
            get
            {
                if (_licenceByte18 == -1)
                {
                    return -1;
                }
                return (_licenceByte18 & 0x10) != 0x10 ? 1 : 0;
            }
        }

        public int LicenceNDW
        {
            get
            {
                if (_licenceByte18 == -1)
                {
                    return -1;
                }
                return (_licenceByte18 & 0x20) != 0x20 ? 1 : 0;
            }
        }

        public int LicenceGS
        {
            get
            {
                if (_licenceByte18 == -1)
                {
                    return -1;
                }
                return (_licenceByte18 & 0x40) != 0x40 ? 1 : 0;
            }
        }

        public int LicenceONLINE
        {
            get
            {
                if (_licenceByte18 == -1)
                {
                    return -1;
                }
                return (_licenceByte18 & 0x80) != 0x80 ? 1 : 0;
            }
        }

        /// <summary>
        /// The same inverted bit test as the byte-18 flags, applied to the low four bits of
        /// _licenceByte19.
        /// </summary>
        public int LicenseGT
        {
            get
            {
                if (_licenceByte19 == -1)
                {
                    return -1;
                }
                return (_licenceByte19 & 0x01) != 0x01 ? 1 : 0;
            }
        }

        public int LicenseDV
        {
            get
            {
                if (_licenceByte19 == -1)
                {
                    return -1;
                }
                return (_licenceByte19 & 0x02) != 0x02 ? 1 : 0;
            }
        }

        public int LicensePM
        {
            get
            {
                if (_licenceByte19 == -1)
                {
                    return -1;
                }
                return (_licenceByte19 & 0x04) != 0x04 ? 1 : 0;
            }
        }

        public int LicenseCR
        {
            get
            {
                if (_licenceByte19 == -1)
                {
                    return -1;
                }
                return (_licenceByte19 & 0x08) != 0x08 ? 1 : 0;
            }
        }

        public byte[] RegistersStatus
        {
            get
            {
                return _registersStatus;
            }
        }

        public AuthorizationType AuthType
        {
            get
            {
                return _authType;
            }
            set
            {
                _authType = value;
            }
        }

        /// <summary>
        /// Disconnected until the first 0x73 reply, and Problems while any timeout has not yet been
        /// followed by a reply. Otherwise the cached network status decides between Connected and
        /// Problems.
        /// </summary>
        public override DeviceStatus GetDeviceStatus()
        {
            if (!_connected)
            {
                return DeviceStatus.Disconnected;
            }

            if (_commLostCounter == 0)
            {
                bool result = true;
                string st = String.Empty;
                // Scans entries 0x08..0x48 (65 entries, labelled R01..R65) and then 0x88..0x8F
                // (P01..P08). An entry with bit 0x80 set and bit 0x40 clear counts as a fault and
                // ends its loop. Example: 0x80 is a fault, while 0xC0 and 0x40 are not.
                for (int i = 0x08; i < 0x49; i++)
                {
                    bool f = (_acsStatus[i] & 0x80) == 0x80;
                    bool l = (_acsStatus[i] & 0x40) == 0;
                    st += " R" + (i - 0x07).ToString("00") + (f ? "F" : "N") + (l ? "L" : "O");
                    if (f && l)
                    {
                        result = false;
                        break;
                    }
                }

                // The second loop runs even after the first found a fault; result is already false
                // by then.
                for (int i = 0x88; i < 0x90; i++)
                {
                    bool f = (_acsStatus[i] & 0x80) == 0x80;
                    bool l = (_acsStatus[i] & 0x40) == 0;
                    st += " P" + (i - 0x87).ToString("00") + (f ? "F" : "N") + (l ? "L" : "O");
                    if (f && l)
                    {
                        result = false;
                        break;
                    }
                }

                st = "System " + _hwAddress.ToString("00") + st;

                if (result)
                {
                    return DeviceStatus.Connected;
                }
                else
                {
                    return DeviceStatus.Problems;
                }
            }
            else
            {
                return DeviceStatus.Problems;
            }
        }

        /// <summary>
        /// Reads this controller's attributes on top of the base configuration. An absent attribute
        /// keeps the current value. Any exception is rethrown to the caller.
        /// </summary>
        public override int LoadConfigurationNode(XmlNode cfg)
        {
            try
            {
                int result = base.LoadConfigurationNode(cfg);

                // AuthType is compared case-insensitively. Only "Online" selects online
                // authorization; any other value selects Standalone.
                if (cfg.Attributes["AuthType"] != null)
                {
                    if (String.Compare(cfg.Attributes["AuthType"].Value, "Online", true) == 0)
                    {
                        _authType = AuthorizationType.Online;
                    }
                    else
                    {
                        _authType = AuthorizationType.Standalone;
                    }
                }

                string pollingLog = string.Empty;

                if (cfg.Attributes["Polling"] != null)
                {
                    List<Byte> pollingList = new List<byte>();
                    // Polling is a comma- or semicolon-separated list of decimal numbers, so type
                    // 0x71 must be written as 113. Values that do not parse or are not poll types
                    // are skipped. Duplicates are kept, which allows lists such as "1,113,1,114"
                    // that repeat 0x01.
                    string[] pollingString = cfg.Attributes["Polling"].Value.Split(",;".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    List<Byte> pollingBytes = new List<byte>();
                    foreach (string pollingItem in pollingString)
                    {
                        byte b = 0;
                        if (Byte.TryParse(pollingItem, out b))
                        {
                            switch (b)
                            {
                                case 0x01:
                                case 0x71:
                                case 0x72:
                                case 0x73:
                                case 0x79:
                                case 0x82:
                                case 0x83:
                                case 0x84:
                                case 0x85:
                                    pollingList.Add(b);
                                    break;
                            }
                        }
                    }

                    // With no valid entry, the default list stays in place.
                    if (pollingList.Count > 0)
                    {
                        // 0x01 and 0x73 are appended if missing. The 0x73 reply is the only one
                        // that sets Connected, so a list without it would leave the device
                        // Disconnected.
                        if (!pollingList.Contains(0x01))
                        {
                            pollingList.Add(0x01);
                        }

                        if (!pollingList.Contains(0x73))
                        {
                            pollingList.Add(0x73);
                        }

                        _statusCommands = pollingList.ToArray();

                        for (int i = 0; i < _statusCommands.Length; i++)
                        {
                            pollingLog += _statusCommands[i].ToString();

                            if (i < (_statusCommands.Length - 1))
                            {
                                pollingLog += ",";
                            }
                        }
                    }
                }

                if (cfg.Attributes["Bypass"] != null)
                {
                    bool bypass = false;
                    if(Boolean.TryParse(cfg.Attributes["Bypass"].Value, out bypass))
                    {
                        _bypass = bypass;
                    }
                }

                // TryParse writes its out argument directly into the field, so an unparsable value
                // turns the balancing off.
                if (cfg.Attributes["BallanceCommLoad"] != null)
                {
                    Boolean.TryParse(cfg.Attributes["BallanceCommLoad"].Value, out _enableAutoDelayChange);
                }

                // In Online mode the adaptive delay is forced off and a warning is logged.
                if (_enableAutoDelayChange && _authType == AuthorizationType.Online)
                {
                    _enableAutoDelayChange = false;
                    _logFile.Add(new APS400LogItem(EventLevel.Warning, this, String.Format(
                        "{0} - online authorization mode and ballanced communication load is not meaningfull (BallanceCommLoad was set to false)", ToString())));
                }

                if (pollingLog.Length > 0)
                {
                    _logFile.Add(new APS400LogItem(EventLevel.FreeText, this, String.Format("{0} - user defined polling: {1}", ToString(), pollingLog)));
                }

                if (_bypass)
                {
                    _logFile.Add(new APS400LogItem(EventLevel.Warning, this, String.Format("{0} - communication bypassed", ToString())));
                }

                return result;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Queues a firmware read (0x75) and then a licence read (0x89) on the interlaced queue.
        /// The order lets the firmware version be cached before the licence reply is handled in
        /// SetPacket.
        /// </summary>
        public override void ReadLicenses()
        {
            lock (_interlacedCommands)
            {
                _interlacedCommands.Add(new Packet(this, this.HWAddress, 0x75, new byte[] { 0x00, 0x33 }));
                _interlacedCommands.Add(new Packet(this, this.HWAddress, 0x89, new byte[] { 0x00, 0x13 }));
            }
        }

        /// <summary>
        /// Picks the next packet to send, or returns null to send nothing now. The first branch
        /// that yields data wins. A null return also occurs when bypassed, while an authorization
        /// is pending, when only a licence read was queued, or when the poll delay has not elapsed.
        /// The PacketType decides the wire format; other types leave the result null.
        /// </summary>
        public override Packet GetPacket(PacketType packetType)
        {
            Packet packet = null;
            Packet data = null;

            if (_bypass)
            {
                return packet;
            }

            // Pulls _lastTxTime back if the clock was set backwards. Otherwise the poll delay
            // check would wait until the clock caught up again.
            if (_lastTxTime > DateTime.Now)
            {
                _lastTxTime = DateTime.Now;
            }

            // Gives up waiting for an async completion after 3500 ms, so later async commands are
            // not blocked forever.
            if (_waitForAsyncCommand &&
                    _lastAsyncCommandDateTime.AddMilliseconds(_asyncCommandTimeout) < DateTime.Now)
            {
                _waitForAsyncCommand = false;
                _logFile.Add(new APS400LogItem(EventLevel.Warning, this, String.Format(
                    "{0} - asynchronous command response timed out", ToString())));
            }

            // A reader request with no 0xF9 reply within 1500 ms is handled by the kind in its
            // fourth data byte, and afterwards the slot is freed for the next request.
            if (_lastReaderRequest != null && _lastReaderRequestDateTime.AddMilliseconds(_readerRequestTimeout) < DateTime.Now)
            {
                if (_lastReaderRequest.TxData.Length > 3)
                {
                    // For kind 0x03, a timeout record {0x0d, address, reader, 0x03, 0xF9, 0x03,
                    // 0x00, 0x00} is passed to StatusData in place of the missing reply.
                    if (_lastReaderRequest.TxData[3] == 0x03)
                    {
                        byte[] commandTimeout = new byte[] 
                        {
                            0x0d, this._hwAddress, _lastReaderRequest.TxData[0],
                            0x03, _readerRequestTxType, 0x03, 0x00, 0x00
                        };
                        StatusData(commandTimeout);
                    }

                    // For kind 0xFA, the request is put back at the front of the queue until its
                    // attempt count reaches 5. Other kinds are dropped with a warning.
                    if (_lastReaderRequest.TxData[3] == 0xfa)
                    {
                        _lastReaderRequest.Attempt++;
                        if (_lastReaderRequest.Attempt < 5)
                        {
                            _readerRequests.Insert(0, _lastReaderRequest);
                        }
                        _logFile.Add(new APS400LogItem(EventLevel.Warning, this, String.Format(
                            "{0} - direct reader request (file upload) timed out", ToString())));
                    }
                    else
                    {
                        _logFile.Add(new APS400LogItem(EventLevel.Warning, this, String.Format(
                            "{0} - direct reader request timed out", ToString())));
                    }
                }
                _lastReaderRequest = null;
              
            }

            // While an authorization request is pending, nothing is sent, so the controller's
            // answer goes out as soon as AuthResult queues it.
            if (_authRequestProcesing)
            {
                // The request is still pending if it started less than _authRequestTimeout ms ago.
                if (_authRequestDateTime > DateTime.Now.AddMilliseconds(-_authRequestTimeout))
                {
                    return packet;
                }
                else
                {
                    _authRequestProcesing = false;
                    _logFile.Add(new APS400LogItem(EventLevel.Warning, this, String.Format(
                        "{0} - External authorization request timed out", ToString())));

                    // After the timeout, the reader gets a 0x7d reply with result 3 straight away,
                    // bypassing the queues.
                    if (_lastAuthRequest != null)
                    {
                        Packet outputPacket = new Packet(this, this.HWAddress, 0x7d,
                            new byte[] { (byte)_lastAuthRequest.ReaderAddress, 3 });
                        switch(packetType)
                        {
                            case PacketType.Standard8Bits:
                            case PacketType.Standard9Bits:
                                packet = new PacketAnet(this, _hwAddress, outputPacket.TxType, outputPacket.TxData);
                                break;
                            case PacketType.Advanced8Bits:
                                packet = new PacketAsimp(this, _hwAddress, outputPacket.TxType, outputPacket.TxData);
                                break;
                        }

                        return packet;
                    }
                }
            }

            DateTime now = DateTime.Now;

            // Synchronises once per day at _syncHour, or at once when a 0x6c reply found the clock
            // off. Because _lastSyncDateTime takes today's date, the rest of that hour does not
            // sync again.
            if ((now.Hour == _syncHour && _lastSyncDateTime.Date != now.Date) || _syncDateTime)
            {
                _syncDateTime = false;
                _lastSyncDateTime = now;

                // The controller counts weekdays from Monday = 0 to Sunday = 6. Example: a
                // Thursday is sent as 3.
                byte dayOfWeek = 0;
                switch (_lastSyncDateTime.DayOfWeek)
                {
                    case DayOfWeek.Monday:
                        dayOfWeek = 0;
                        break;
                    case DayOfWeek.Tuesday:
                        dayOfWeek = 1;
                        break;
                    case DayOfWeek.Wednesday:
                        dayOfWeek = 2;
                        break;
                    case DayOfWeek.Thursday:
                        dayOfWeek = 3;
                        break;
                    case DayOfWeek.Friday:
                        dayOfWeek = 4;
                        break;
                    case DayOfWeek.Saturday:
                        dayOfWeek = 5;
                        break;
                    case DayOfWeek.Sunday:
                        dayOfWeek = 6;
                        break;
                }

                // Data layout: day, month, year minus 2000, weekday, hour, minute, second. The
                // 0x6c reply is read back with the same positions.
                data = new Packet(this, _hwAddress, 0x08, new byte[] {
                    (byte)now.Day, (byte)now.Month, (byte)(now.Year - 2000), dayOfWeek,
                    (byte)now.Hour, (byte)now.Minute, (byte)now.Second});
                _logFile.Add(new APS400LogItem(EventLevel.FreeText, this, String.Format("{0} - time synchronized", ToString())));
            }
            else if (NextDateTimeRequest < now)
            {
                // Periodic clock read. Its reply is compared in SetPacket against
                // _dateTimeRequestSent.
                NextDateTimeRequest = now.AddSeconds(_dateTimeRequestInterval);
                data = new Packet(this, _hwAddress, 0x6c, new byte[] { 0x01, 0x02 });
                _dateTimeRequestSent = DateTime.Now;
            }
            else if (_quickCommands.Count > 0)
            {
                // Quick commands go next. A queued 0x08 has its data rebuilt from the current
                // clock, so its original payload is never sent. A queued 0x6c restamps
                // _dateTimeRequestSent.
                lock (_quickCommands)
                {
                    data = _quickCommands[0];
                    _quickCommands.RemoveAt(0);

                    if (data.TxType == 0x08)
                    {
                        _lastSyncDateTime = now;

                        byte dayOfWeek = 0;
                        switch (_lastSyncDateTime.DayOfWeek)
                        {
                            case DayOfWeek.Monday:
                                dayOfWeek = 0;
                                break;
                            case DayOfWeek.Tuesday:
                                dayOfWeek = 1;
                                break;
                            case DayOfWeek.Wednesday:
                                dayOfWeek = 2;
                                break;
                            case DayOfWeek.Thursday:
                                dayOfWeek = 3;
                                break;
                            case DayOfWeek.Friday:
                                dayOfWeek = 4;
                                break;
                            case DayOfWeek.Saturday:
                                dayOfWeek = 5;
                                break;
                            case DayOfWeek.Sunday:
                                dayOfWeek = 6;
                                break;
                        }

                        data = new Packet(this, _hwAddress, 0x08, new byte[] {
                    (byte)now.Day, (byte)now.Month, (byte)(now.Year - 2000), dayOfWeek,
                    (byte)now.Hour, (byte)now.Minute, (byte)now.Second});
                        _logFile.Add(new APS400LogItem(EventLevel.FreeText, this, String.Format("{0} - time synchronized", ToString())));
                    }
                    else if (data.TxType == 0x6c)
                    {
                        _dateTimeRequestSent = DateTime.Now;
                    }
                }
            }
            else if (_readerRequests.Count > 0)
            {
                // Only one reader request is in flight. While _lastReaderRequest is set, this
                // branch yields nothing and also keeps the async and interlaced branch from
                // running on this call.
                if (_lastReaderRequest == null)
                {
                    lock (_readerRequests)
                    {
                        data = _readerRequests[0];
                        _readerRequests.RemoveAt(0);
                        _lastReaderRequest = data;
                        _lastReaderRequestDateTime = DateTime.Now;

                        string txHex = string.Empty;
                        for (int i = 0; i < data.TxData.Length; i++)
                        {
                            txHex = txHex + data.TxData[i].ToString("X2");
                        }
                        _logFile.Add(new APS400LogItem(EventLevel.DebugMessage, this, "TTX (" + data.Attempt.ToString() + "):" + data.RxType.ToString("X2") + " [" + txHex + "]"));
                    }
                }
            }
            else if (!_statusCommand)
            {
                // Offers async or interlaced commands a turn. The poll that follows clears the
                // flag, so the queues and the polls alternate.
                _statusCommand = true;

                // Async commands are held while one awaits completion, and for 3500 ms after a
                // smart-card upload start was sent.
                if (_asyncCommands.Count > 0 && !_waitForAsyncCommand &&
                    _smartCardsDownloadStart.AddMilliseconds(_smartCardsDownloadStartDelay) < DateTime.Now)
                {
                    lock (_asyncCommands)
                    {
                        _waitForAsyncCommand = true;
                        _lastAsyncCommandDateTime = DateTime.Now;
                        data = _asyncCommands[0];
                        _lastAsyncCommand = data;
                        _asyncCommands.RemoveAt(0);

                        // Upload start and stop are counted, and only the outermost of each is
                        // sent; neither waits for a completion reply. Example: start, start, stop,
                        // stop sends the first start (count 1), drops the second (count 2), drops
                        // the first stop (count 1), and sends the second stop (count 0).
                        if (data.TxType == 0x7f) // Start async upload of smart cards
                        {
                            _waitForAsyncCommand = false;
                            if (_smartCardDownloadCounter <= 0)
                            {
                                _smartCardsDownloadStart = DateTime.Now;
                                _logFile.Add(new APS400LogItem(EventLevel.FreeText, this,
                                    String.Format("{0} - smart cards upload started", ToString())));
                            }
                            else
                            {
                                data = null;
                            }


                            _smartCardDownloadCounter++;
                        }

                        if (data != null && data.TxType == 0x80) // Stop async upload of smart cards
                        {
                            _waitForAsyncCommand = false;

                            if (_smartCardDownloadCounter > 0)
                            {
                                _smartCardDownloadCounter--;
                            }

                            if (_smartCardDownloadCounter <= 0)
                            {
                                // The stop that is sent also queues command 0x13 with data {0x03}.
                                // That type matches no list in SetCommand, so it goes to the
                                // interlaced queue.
                                this.SetCommand(new byte[] { this._hwAddress, 0x13, 0x03 }, 0, 0, false);
                                _logFile.Add(new APS400LogItem(EventLevel.FreeText, this,
                                    String.Format("{0} - smart cards upload stopped", ToString())));
                            }
                            else
                            {
                                data = null;
                            }
                        }

                        if (data != null && (data.TxType == 0x86 || data.TxType == 0x7e))
                        {
                            string cardData = String.Empty;
                            for (int i = 0; i < data.TxData.Length; i++)
                            {
                                cardData += data.TxData[i].ToString("X2");
                            }
                        }
                    }
                }
                else if (_interlacedCommands.Count > 0)
                {
                    // The head of the interlaced queue is sent only when no async command
                    // qualified on this turn.
                    lock (_interlacedCommands)
                    {
                        data = _interlacedCommands[0];

                        if (data.TxType == 0x00)
                        {
                            string readerData = String.Empty;
                            for (int i = 0; i < data.TxData.Length; i++)
                            {
                                readerData += data.TxData[i].ToString("X2");
                            }
                        }

                        _interlacedCommands.RemoveAt(0);
                    }
                }
            }

            int commDelayLast = _commDelay;

            if (data == null)
            {
                // With nothing queued, the licence read is due every 15 minutes. This call only
                // queues the reads and returns null; a later call sends them.
                if (_nextLicenceRequest < DateTime.Now)
                {
                    _nextLicenceRequest = DateTime.Now.AddMinutes(15);
                    ReadLicenses();
                }
                else if (_lastTxTime.AddMilliseconds(_commDelay) < DateTime.Now)
                {
                    // Sends the next poll once _commDelay ms have passed since the last
                    // transmission. A 0x01 poll carries the authorization type; other polls carry
                    // {0x01, 0x02}.
                    _statusCommand = false;
                    
                    if (_statusCommands[_statusCommandsPointer] == 0x01)
                    {
                        data = new Packet(this, _hwAddress, _statusCommands[_statusCommandsPointer], new byte[] { 0x01, (byte)_authType });
                    }
                    else
                    {
                        data = new Packet(this, _hwAddress, _statusCommands[_statusCommandsPointer], new byte[] { 0x01, 0x02 });
                    }                        
                    // The pointer wraps to 0 after the last entry. Example: with 16 entries, index
                    // 15 is followed by 0.
                    _statusCommandsPointer++;
                    _statusCommandsPointer %= (byte)_statusCommands.Length;

                    // After more than 20 consecutive empty replies, balancing waits 1500 ms before
                    // each new pass through the poll list and 50 ms between polls within a pass.
                    // Otherwise polls go out with no gap.
                    if (_enableAutoDelayChange && _noEventsCounter > 20)
                    {
                        if (_statusCommandsPointer == 0)
                        {
                            _commDelay = 1500;
                        }
                        else
                        {
                            _commDelay = 50;
                        }
                    }
                    else
                    {
                        _commDelay = 0;
                    }
                }
            }
            else
            {
                // Any queued packet being sent resets the delay, so a poll may follow it at once.
                _commDelay = 0;
            }

            if (commDelayLast != _commDelay && _traceCommDelayChanges)
            {
                _logFile.Add(new APS400LogItem(EventLevel.DebugMessage, this,
                    String.Format("GetPacket(): CommDelay changed to {0}ms", _commDelay.ToString())));
            }
            
            if (data != null)
            {
                // The queued packet is rebuilt in the line's wire format, and its attempt count
                // and command id are carried over.
                switch(packetType)
                {
                    case PacketType.Standard8Bits:
                    case PacketType.Standard9Bits:
                        packet = new PacketAnet(this, _hwAddress, data.TxType, data.TxData);
                        break;
                    case PacketType.Advanced8Bits:
                        packet = new PacketAsimp(this, _hwAddress, data.TxType, data.TxData);
                        break;
                }
                
                if (packet != null)
                {
                    packet.Attempt = data.Attempt;
                    packet.CommandId = data.CommandId;
                        
                    string dataString = packet.TxType.ToString("X2");
                    string queues = String.Format("Async = {0}, Quick = {1}, Bus = {2}, Interlaced = {3}",
                        _asyncCommands.Count.ToString(),
                        _quickCommands.Count.ToString(),
                        _readerRequests.Count.ToString(),
                        _interlacedCommands.Count.ToString());
                    for (int i = 0; i < packet.TxData.Length; i++)
                    {
                        dataString += packet.TxData[i].ToString("X2");
                    }
                    if (packet.CommandId > 0)
                    {
                        _logFile.Add(new APS400LogItem(EventLevel.LongInfo, this,
                            "GetPacket, CommandId = " + packet.CommandId.ToString() + ", SystemId = " + this._hwAddress.ToString() + ", data = " + dataString + ", " + queues));
                    }
                    // Set only when a packet is actually built. The poll delay is measured from
                    // here.
                    _lastTxTime = DateTime.Now; // pocatek TX paketu

                }
            }
            
            if (packet != null)
            {
                bool trace = true;

                if (!_traceStatusCommands)
                {
                    for (int i = 0; i < _statusCommands.Length; i++)
                    {
                        if (_statusCommands[i] == packet.TxType)
                        {
                            trace = false;
                            break;
                        }
                    }
                }

                if (trace)
                {
                    string commandData = packet.TxType.ToString("X2");
                    for (int i = 0; i < packet.TxData.Length; i++)
                    {
                        commandData += packet.TxData[i].ToString("X2");
                    }
                }
            }

            return packet;
        }

        /// <summary>
        /// Passes the current network status snapshot to StatusData.
        /// </summary>
        public void StatusChanged()
        {
            byte[] device = this.GetACSStatus();
            if (device.Length > 0)
            {
                this.StatusData(device);
            }
        }

        /// <summary>
        /// Handles one reply from the controller. Any reply clears the lost-communication count.
        /// The RxType selects the decoder, and most replies that carry data reset the idle counter
        /// and the poll delay. Exceptions, such as those from a payload shorter than the indices
        /// read, are caught and logged, and the reply is dropped.
        /// </summary>
        public override void SetPacket(Packet packet)
        {
            bool trace = true;

            try
            {
                int commDelayLast = _commDelay;

                _commLostCounter = 0;

                base.SetPacket(packet);
                    
                byte[] data;
                byte rxType = packet.RxType;
                switch (rxType)
                {
                    // An empty poll answer. Counting these drives the adaptive delay, and the cap
                    // at 100 keeps the counter bounded.
                    case 0x00: //ACS_GET_CONNECTION_OK // Poll-bus command 
                        _noEventsCounter++;
                        if (_noEventsCounter > 100)
                        {
                            _noEventsCounter = 100;
                        }
                        break;

                    case 0x01: //ACS_RECEIVED_RECORD
                        _noEventsCounter = 0;
                        _commDelay = 0;
                        // An event record must be exactly 18 bytes: the time starts at byte 0, the
                        // device is byte 4, the event is byte 6, the card code is bytes 15 down to
                        // 8 and the format is byte 16.
                        if (packet.RxData.Length == 18)
                        {
                            byte deviceID = packet.RxData[4];
                            byte eventID = packet.RxData[6];
                            byte[] cardCode = new byte[8];
                            for (int i = 0; i < cardCode.Length; i++)
                            {
                                cardCode[i] = packet.RxData[15 - i];
                            }
                            byte format = packet.RxData[16];

                            Event e = new Event(this, _hwAddress, deviceID, eventID, cardCode,
                                APS400.DeviceInterface.Event.DateTimeFromMCAEventBytes(packet.RxData, 0), format);
                            this.Event(e);

                            // Event 0x03 from device 0xFD is additionally logged as the end of a
                            // user data upload.
                            if (e.EventID == 0x03 && e.DeviceID == 0xfd)
                            {
                                _logFile.Add(new APS400LogItem(EventLevel.FreeText, this, 
                                    String.Format("User data upload finished: APS 400 Controller (HW Address {0})", this.HWAddress.ToString())));
                            }
                        }
                        else
                        {
                            _logFile.Add(new APS400LogItem(EventLevel.UnexpectedError, this,
                                String.Format("{0} - invalid data length (event)", ToString())));
                        }
                        break;

                    case 0x02: //ACS_RECEIVED_ALARM
                        _noEventsCounter = 0;
                        _commDelay = 0;

                        // Alarm bytes carry an online authorization request: reader at byte 4, PIN
                        // as a little-endian 16-bit number in bytes 5 and 6, card id in bytes 15
                        // down to 8, and function keys with byte 16 low and byte 17 high. No
                        // length check is made here.
                        byte readerAddress = packet.RxData[4];
                        ushort pin = (ushort)(packet.RxData[5] + packet.RxData[6] * 0x100);
                        DateTime truncatedDateTime = APS400.DeviceInterface.Event.DateTimeFromMCAEventBytes(packet.RxData, 0);
                        byte[] uid = new byte[8];
                        for (int i = 0; i < uid.Length; i++)
                        {
                            uid[i] = packet.RxData[15 - i];                            
                        }
                        int functionKeys = (packet.RxData[17] * 0x100) + packet.RxData[16];

                        string alarmData = string.Empty;
                        foreach (byte b in packet.RxData)
                        {
                            alarmData += b.ToString("X2");
                        }
                        // With firmware 233 or later, a PIN of 19999 means the PIN entry timed
                        // out, and the PIN becomes 0. Example: bytes 5 and 6 = 0x1F, 0x4E give
                        // 0x4E1F = 19999.
                        if (pin == 19999 && this._firmwareVersion >= 233) // first attempt - main computer will anwser we need PIN
                        {
                            string uidString = string.Empty;
                            for (int i = 0; i < uid.Length; i++)
                            {
                                uidString += uid[i].ToString("X2");
                            }
                            pin = 0;
                            _logFile.Add(new APS400LogItem(EventLevel.FreeText, this, "online request PIN timeout (" + uidString + ")"));
                        }

                        AuthRequest authRequest;
                        // Firmware 233 and later uses the longer AuthRequest form, flagged 1 when
                        // a PIN is present and 0 otherwise. Older firmware sends only card and
                        // keys.
                        if (_firmwareVersion >= 233)
                        {
                            if (pin > 0)
                            {
                                authRequest = new AuthRequest(this, (int)_hwAddress, readerAddress, uid,
                                    truncatedDateTime, functionKeys, 1, pin, 0);
                            }
                            else
                            {
                                authRequest = new AuthRequest(this, (int)_hwAddress, readerAddress, uid,
                                    truncatedDateTime, functionKeys, 0, pin, 0);
                            }
                        }
                        else
                        {
                            authRequest = new AuthRequest(this, (int)_hwAddress, readerAddress, uid,
                                truncatedDateTime, functionKeys);
                        }
                        
                        // The pending state is set before the request is raised. GetPacket then
                        // sends nothing until AuthResult or the 1500 ms timeout.
                        _lastAuthRequest = authRequest;
                        _authRequestDateTime = DateTime.Now;
                        _authRequestProcesing = true;
                        this.AuthRequest(authRequest);

                        break;

                    // A receive timeout in the controller is logged and raised as event 101 from
                    // device 0, without a card code.
                    case 0x03: //ACS_RX_TIMEOUT_ERROR
                        _noEventsCounter = 0;
                        _commDelay = 0;
                       
                        _logFile.Add(new APS400LogItem(EventLevel.UnexpectedError, this,
                            String.Format("{0} - cannot receive asynchronous command", ToString())));
                        this.Event(new Event(this, _hwAddress, 0x00, 101,
                            null, DateTime.Now, 0));

                        break;

                    case 0x04: //ACS_ASYN_CMD_REPORT
                        _noEventsCounter = 0;
                        _commDelay = 0;

                        // The async command in flight has completed, so GetPacket may send the
                        // next one.
                        _waitForAsyncCommand = false;
                        break;

                    case 0x64:
                        _noEventsCounter = 0;
                        _commDelay = 0;

                        // The payload is forwarded to StatusData behind a three-byte header of
                        // 0x07, address and reply type. The first byte tells consumers the record
                        // kind; 0x64, 0x6a, 0x6b, 0x70 and 0x88 use 0x07, while 0x6c, 0x6f, 0x75
                        // and 0x89 use 0x08.
                        data = new byte[packet.RxData.Length + 3];
                        data[0] = 0x07;
                        data[1] = this._hwAddress;
                        data[2] = 0x64;
                        for (int i = 0; i < packet.RxData.Length; i++)
                        {
                            data[i + 3] = packet.RxData[i];
                        }
                        this.StatusData(data);
                        break;

                    case 0x6a:
                        _noEventsCounter = 0;
                        _commDelay = 0;

                        data = new byte[packet.RxData.Length + 3];
                        data[0] = 0x07;
                        data[1] = this._hwAddress;
                        data[2] = 0x6a;
                        for (int i = 0; i < packet.RxData.Length; i++)
                        {
                            data[i + 3] = packet.RxData[i];
                        }
                        this.StatusData(data);

                        break;

                    case 0x6b:
                        _noEventsCounter = 0;
                        _commDelay = 0;

                        data = new byte[packet.RxData.Length + 3];
                        data[0] = 0x07;
                        data[1] = this._hwAddress;
                        data[2] = 0x6b;
                        for (int i = 0; i < packet.RxData.Length; i++)
                        {
                            data[i + 3] = packet.RxData[i];
                        }
                        this.StatusData(data);

                        break;

                    case 0x6c:
                        _noEventsCounter = 0;
                        _commDelay = 0;

                        data = new byte[packet.RxData.Length + 3];
                        data[0] = 0x08;
                        data[1] = this._hwAddress;
                        data[2] = 0x6c;
                        for (int i = 0; i < packet.RxData.Length; i++)
                        {
                            data[i + 3] = packet.RxData[i];
                        }
                        this.StatusData(data);

                        try
                        {
                            // Reads the controller clock with the same byte positions as the 0x08
                            // sync; byte 3, the weekday, is skipped.
                            DateTime systemDateTime = new DateTime(2000 + packet.RxData[2], packet.RxData[1], packet.RxData[0],
                                packet.RxData[4], packet.RxData[5], packet.RxData[6]);
                            // _dateTimeRequestSent was taken when the request was built, so the
                            // difference includes the transfer time. More than 2 s either way
                            // triggers a sync. An invalid date throws and also triggers one.
                            double diff = (systemDateTime - this._dateTimeRequestSent).TotalSeconds;
                            if (Math.Abs(diff) > 2.0)
                            {
                                _logFile.Add(new APS400LogItem(EventLevel.DebugMessage, this, "Time difference [s]: " + diff.ToString()));
                                this._syncDateTime = true;
                            }
                        }
                        catch
                        {
                            this._syncDateTime = true;
                        }

                        break;

                    case 0x6f:
                        _noEventsCounter = 0;
                        _commDelay = 0;

                        data = new byte[packet.RxData.Length + 3];
                        data[0] = 0x08;
                        data[1] = this._hwAddress;
                        data[2] = 0x6f;
                        for (int i = 0; i < packet.RxData.Length; i++)
                        {
                            data[i + 3] = packet.RxData[i];
                        }
                        this.StatusData(data);

                        break;

                    case 0x70:
                        _noEventsCounter = 0;
                        _commDelay = 0;

                        data = new byte[packet.RxData.Length + 3];
                        data[0] = 0x07;
                        data[1] = this._hwAddress;
                        data[2] = 0x70;
                        for (int i = 0; i < packet.RxData.Length; i++)
                        {
                            data[i + 3] = packet.RxData[i];
                        }
                        this.StatusData(data);
                        break;

                    case 0x71:
                        // The register block is copied byte by byte; a change is forwarded to
                        // StatusData, stored in the status object and signalled through
                        // DeviceStatusChanged.
                        if (this._registersStatus.Length == packet.RxData.Length)
                        {
                            bool trace_ = false;
                            for (int i = 0; i < this._registersStatus.Length; i++)
                            {
                                if (this._registersStatus[i] != packet.RxData[i])
                                {
                                    this._registersStatus[i] = packet.RxData[i];
                                    trace_ = true;
                                }
                            }
                            if (trace_)
                            {
                                _noEventsCounter = 0;
                                _commDelay = 0;

                                this.StatusData(this.GetRegisters());
                                ((DeviceAPS400ControllerStatus)this.d).SetRegistersData(this._registersStatus);
                                this.DeviceStatusChanged();
                            }
                        }
                        else
                        {
                            _logFile.Add(new APS400LogItem(EventLevel.UnexpectedError, this,
                            String.Format("{0} - invalid data length (registers status)", ToString())));
                        }
                        break;

                    case 0x72:
                        if (this._timersStatus.Length == packet.RxData.Length)
                        {
                            bool trace_ = false;
                            for (int i = 0; i < this._timersStatus.Length; i++)
                            {
                                if (this._timersStatus[i] != packet.RxData[i])
                                {
                                    this._timersStatus[i] = packet.RxData[i];
                                    trace_ = true;
                                }
                            }

                            if (trace_)
                            {
                                // For timers, a change cuts the poll delay only if a consumer
                                // registered interest, but it is always forwarded.
                                if (this.TimersRegistered())
                                {
                                    _noEventsCounter = 0;
                                    _commDelay = 0;
                                }
                                this.StatusData(this.GetTimers());
                                ((DeviceAPS400ControllerStatus)this.d).SetTimersData(this._timersStatus);
                                this.DeviceStatusChanged();
                            }
                        }
                        else
                        {
                            _logFile.Add(new APS400LogItem(EventLevel.UnexpectedError, this,
                            String.Format("{0} - invalid data length (timers status)", ToString())));
                        }
                        break;

                    case 0x73:
						// The first network status reply marks the device connected. StatusChanged
						// runs before the comparison below, so it forwards the cached block as it
						// stood.
						if(!_connected)
						{
                            this._connected = true;
                            this.StatusChanged();
						}
                        // The network status block is the one GetDeviceStatus scans. The block is
                        // copied before it is forwarded, so the snapshot reflects the new bytes.
                        if (this._acsStatus.Length == packet.RxData.Length)
                        {
                            bool trace_ = false;
                            for (int i = 0; i < this._acsStatus.Length; i++)
                            {
                                if (this._acsStatus[i] != packet.RxData[i])
                                {
                                    this._acsStatus[i] = packet.RxData[i];
                                    trace_ = true;
                                }
                            }

                            if (trace_)
                            {
                                _noEventsCounter = 0;
                                _commDelay = 0;

                                this.StatusData(this.GetACSStatus());
                                ((DeviceAPS400ControllerStatus)this.d).SetStatusData(this._acsStatus);
                                this.DeviceStatusChanged();                              
                            }
                        }
                        else
                        {
                            _logFile.Add(new APS400LogItem(EventLevel.UnexpectedError, this,
                                String.Format("{0} - invalid data length (network status)", ToString())));
                        }
                        break;

                    case 0x75:
                        _noEventsCounter = 0;
                        _commDelay = 0;

                        data = new byte[packet.RxData.Length + 3];
                        data[0] = 0x08;
                        data[1] = this._hwAddress;
                        data[2] = 0x75;
                        for (int i = 0; i < packet.RxData.Length; i++)
                        {
                            data[i + 3] = packet.RxData[i];
                        }
                        // The firmware byte is at offset 0x28, so a reply shorter than 41 bytes
                        // throws and is dropped. It is cached before the licence reply is handled.
                        _firmwareVersion = packet.RxData[0x28];
                        this.StatusData(data);
                        break;

                    case 0x79:
                        // A change in this 30-byte block is forwarded but does not reset the idle
                        // counter or the delay.
                        if (this._ezsStatus.Length == packet.RxData.Length)
                        {
                            bool trace_ = false;
                            for (int i = 0; i < this._ezsStatus.Length; i++)
                            {
                                if (this._ezsStatus[i] != packet.RxData[i])
                                {
                                    this._ezsStatus[i] = packet.RxData[i];
                                    trace_ = true;
                                }
                            }

                            if (trace_)
                            {
                                this.StatusData(this.GetEZSStatus());
                            }
                        }
                        else
                        {
                            _logFile.Add(new APS400LogItem(EventLevel.UnexpectedError, this,
                                String.Format("{0} - invalid data length (IDS status)", ToString())));
                        }
                        break;

                    case 0x82:
                        if (this._groupCountersLo.Length == packet.RxData.Length)
                        {
                            bool trace_ = false;
                            for (int i = 0; i < this._groupCountersLo.Length; i++)
                            {
                                if (this._groupCountersLo[i] != packet.RxData[i])
                                {
                                    this._groupCountersLo[i] = packet.RxData[i];
                                    trace_ = true;
                                }
                            }

                            if (trace_)
                            {
                                // Counter blocks reset the delay only when a consumer registered
                                // interest in them. The three counter cases below work the same
                                // way.
                                if (this.GroupCountersLoRegistered())
                                {
                                    _noEventsCounter = 0;
                                    _commDelay = 0;
                                }
                                this.StatusData(this.GetGroupCountersLo());
                            }
                        }
                        else
                        {
                            _logFile.Add(new APS400LogItem(EventLevel.UnexpectedError, this,
                                String.Format("{0} - invalid data length (group counters Lo)", ToString())));
                        }
                        break;

                    case 0x83:
                        if (this._groupCountersHi.Length == packet.RxData.Length)
                        {
                            bool trace_ = false;
                            for (int i = 0; i < this._groupCountersHi.Length; i++)
                            {
                                if (this._groupCountersHi[i] != packet.RxData[i])
                                {
                                    this._groupCountersHi[i] = packet.RxData[i];
                                    trace_ = true;
                                }
                            }

                            if (trace_)
                            {
                                if (this.GroupCountersHiRegistered())
                                {
                                    _noEventsCounter = 0;
                                    _commDelay = 0;
                                }
                                this.StatusData(this.GetGroupCountersHi());
                            }
                        }
                        else
                        {
                            _logFile.Add(new APS400LogItem(EventLevel.UnexpectedError, this,
                                String.Format("{0} - invalid data length (group counters Hi)", ToString())));
                        }
                        break;

                    case 0x84:
                        if (this._userCountersLo.Length == packet.RxData.Length)
                        {
                            bool trace_ = false;
                            for (int i = 0; i < this._userCountersLo.Length; i++)
                            {
                                if (this._userCountersLo[i] != packet.RxData[i])
                                {
                                    this._userCountersLo[i] = packet.RxData[i];
                                    trace_ = true;
                                }
                            }

                            if (trace_)
                            {
                                if (this.UserCountersLoRegistered())
                                {
                                    _noEventsCounter = 0;
                                    _commDelay = 0;
                                }
                                this.StatusData(this.GetUserCountersLo());
                            }
                        }
                        else
                        {
                            _logFile.Add(new APS400LogItem(EventLevel.UnexpectedError, this,
                                String.Format("{0} - invalid data length (user counters Lo)", ToString())));
                        }
                        break;

                    case 0x85:
                        if (this._userCountersHi.Length == packet.RxData.Length)
                        {
                            bool trace_ = false;
                            for (int i = 0; i < this._userCountersHi.Length; i++)
                            {
                                if (this._userCountersHi[i] != packet.RxData[i])
                                {
                                    this._userCountersHi[i] = packet.RxData[i];
                                    trace_ = true;
                                }
                            }

                            if (trace_)
                            {
                                if (this.UserCountersHiRegistered())
                                {
                                    _noEventsCounter = 0;
                                    _commDelay = 0;
                                }
                                this.StatusData(this.GetUserCountersHi());
                            }
                        }
                        else
                        {
                            _logFile.Add(new APS400LogItem(EventLevel.UnexpectedError, this,
                                String.Format("{0} - invalid data length (user counters Hi)", ToString())));
                        }
                        break;

                    case 0x88:
                        string rxData2 = String.Empty;
                        for (int i = 0; i < packet.RxData.Length; i++)
                        {
                            rxData2 += String.Format("{0} ", packet.RxData[i].ToString("X2"));
                        }

                        _commDelay = 0;
                        // Completes the async command in flight and forwards the payload.
                        _waitForAsyncCommand = false;

                        data = new byte[packet.RxData.Length + 3];
                        data[0] = 0x07;
                        data[1] = this._hwAddress;
                        data[2] = 0x88;
                        for (int i = 0; i < packet.RxData.Length; i++)
                        {
                            data[i + 3] = packet.RxData[i];
                        }
                        this.StatusData(data);

                        break;


                    case 0x89:
                        _noEventsCounter = 0;
                        _commDelay = 0;
                        data = new byte[packet.RxData.Length + 3];
                        string indata = String.Empty;
                        for (int i = 0; i < packet.RxData.Length; i++)
                        {
                            indata += packet.RxData[i].ToString("X2");
                        }
                        data[0] = 0x08;
                        data[1] = this._hwAddress;
                        data[2] = 0x89;
                        bool licenceByteChanged = false;
                        for (int i = 0; i < packet.RxData.Length; i++)
                        {
                            data[i + 3] = packet.RxData[i];

                            // Licence fields are located relative to RxData[0]. With RxData[0] =
                            // 0, licence byte 19 is at index 20, byte 18 at 19, the card count at
                            // 2..3 low byte first, and the serial at 7..10 high byte first.
                            if (i == 20 - packet.RxData[0])
                            {
                                byte b = packet.RxData[i];
                                if (b != _licenceByte19)
                                {
                                    _licenceByte19 = b;
                                    licenceByteChanged = true;
                                }
                            }

                            if (i == 19 - packet.RxData[0])
                            {
                                byte b = packet.RxData[i];
                                if (b != _licenceByte18)
                                {
                                    _licenceByte18 = b;
                                    licenceByteChanged = true;                                    
                                }
                            }

                            // Example: bytes 2 and 3 = 0xE8, 0x03 give 1000 cards.
                            if (i == 2 - packet.RxData[0])
                            {
                                if (packet.RxData.Length > i)
                                {
                                    int count = packet.RxData[i] + packet.RxData[i + 1] * 256;
                                    if (count != _licenceCardsCount)
                                    {
                                        _licenceCardsCount = count;
                                        licenceByteChanged = true;
                                    }
                                }
                            }

                            // Example: bytes 7..10 = 00 01 E2 40 give serial 123456.
                            if (i == 7 - packet.RxData[0])
                            {
                                if (packet.RxData.Length > i + 3)
                                {
                                    int serNumber = packet.RxData[i] * 16777216 + packet.RxData[i + 1] * 65536 +
                                        packet.RxData[i + 2] * 256 + packet.RxData[i + 3];
                                    if (serNumber != this.SerialNumber)
                                    {
                                        _serialNumber = serNumber;
                                        licenceByteChanged = true;
                                    }
                                }
                            }
                        }

                        // Reports the licence only when a cached value changed, which always holds
                        // for the first reply or after LogLicenseInfo.
                        if (licenceByteChanged)
                        {
                            string version = "UNKNOWN";
                            // Record for ConfigurationRead, built from fixed indices: [0..2]
                            // version, [4..7] serial low byte first, [8] licence byte 18, [9]
                            // licence byte 19, [10..11] card count low byte first, [3] and [12]
                            // zero.
                            byte[] data2 = new byte[13];
                            data2[3] = 0x00;
                            data2[4] = packet.RxData[10]; // 0x04
                            data2[5] = packet.RxData[9]; // 0x05
                            data2[6] = packet.RxData[8]; // 0x06
                            data2[7] = packet.RxData[7]; // 0x07
                            data2[8] = packet.RxData[19]; // 0x08
                            data2[9] = packet.RxData[20]; // 0x09
                            data2[10] = packet.RxData[2]; // 0x0a
                            data2[11] = packet.RxData[3]; // 0x0b
                            data2[12] = 0x00; // 0x0c

                            // With firmware known, the version is sent as 0x00, 0x05 and the
                            // firmware byte and logged as 5.n. Online mode without the ONLINE
                            // licence is flagged as an error.
                            if (_firmwareVersion > -1)
                            {
                                version = String.Format("5.{0}", _firmwareVersion.ToString());
                                data2[0] = 0x00; // 0x00
                                data2[1] = 0x05; // 0x01
                                data2[2] = (byte)_firmwareVersion; // 0x02

                                _logFile.Add(new APS400LogItem(EventLevel.FreeText, this,
                                    String.Format("{0} - device information (Firmware Version = {8}, Serial Number = {6}, " +
                                    "Cards Count = {1}, ACS = {2}, TA = {3}, VIS = {4}, ST = {5}, OPN = {9}, REC = {10}, " + 
                                    "NDW = {11}, GS = {12}, ONLINE = {7}, GT = {13}, DV = {14}, PM = {15}, CR = {16})",
                                    this.ToString(), LicenceCardsCount, true, LicenceTA == 1, LicenceVIS == 1,
                                    LicenceST == 1, SerialNumber, LicenceONLINE == 1, version,
                                    LicenceOPN == 1, LicenceREC == 1, LicenceNDW == 1, LicenceGS == 1,
                                    LicenseGT == 1, LicenseDV == 1, LicensePM == 1, LicenseCR == 1)));

                                if (LicenceONLINE != 1 && _authType == AuthorizationType.Online)
                                {
                                    _logFile.Add(new APS400LogItem(EventLevel.UnexpectedError, this,
                                        String.Format(
                                        "{0} - missing license ONLINE, authorization will be processed standalone", ToString())));
                                }

                                _readFirmwareVersionAttempts = 0;
                                this.ConfigurationRead(data2);
                            }
                            else
                            {
                                // Firmware still unknown: each changed reply re-queues the
                                // firmware and licence reads. After more than three attempts the
                                // record is reported with a zero version instead.
                                if (_readFirmwareVersionAttempts > 3)
                                {
                                    data2[0] = 0x00; // 0x00
                                    data2[1] = 0x00; // 0x01
                                    data2[2] = 0x00; // 0x02

                                    _logFile.Add(new APS400LogItem(EventLevel.FreeText, this,
                                    String.Format("{0} - device information (Firmware Version = {8}, Serial Number = {6}, " +
                                    "Cards Count = {1}, ACS = {2}, TA = {3}, VIS = {4}, ST = {5}, OPN = {9}, REC = {10}, " + 
                                    "NDW = {11}, GS = {12}, ONLINE = {7}, GT = {13}, DV = {14}, PM = {15}, CR = {16})",
                                    this.ToString(), LicenceCardsCount, true, LicenceTA == 1, LicenceVIS == 1,
                                    LicenceST == 1, SerialNumber, LicenceONLINE == 1, version,
                                    LicenceOPN == 1, LicenceREC == 1, LicenceNDW == 1, LicenceGS == 1,
                                    LicenseGT == 1, LicenseDV == 1, LicensePM == 1, LicenseCR == 1)));

                                    if (LicenceONLINE != 1 && _authType == AuthorizationType.Online)
                                    {
                                        _logFile.Add(new APS400LogItem(EventLevel.UnexpectedError, this,
                                            String.Format(
                                            "{0} - missing license ONLINE, authorization will be processed standalone", ToString())));
                                    }

                                    _readFirmwareVersionAttempts = 4;
                                    this.ConfigurationRead(data2);
                                }
                                else
                                {
                                    _readFirmwareVersionAttempts++;
                                    lock (_interlacedCommands)
                                    {
                                        _interlacedCommands.Add(new Packet(this, this.HWAddress, 0x75, new byte[] { 0x00, 0x33 }));
                                        _interlacedCommands.Add(new Packet(this, this.HWAddress, 0x89, new byte[] { 0x00, 0x13 }));
                                    }
                                }
                            }

                            string log = String.Empty;
                            foreach (byte b in data2)
                            {
                                log += b.ToString("X2");
                            }
                        }
                        
                        // The full reply is forwarded with header 0x08 whether or not anything
                        // changed.
                        this.StatusData(data);
                        break;

                    case 0x8b:
                        _noEventsCounter = 0;
                        _commDelay = 0;

                        // Print request: module at byte 0, an eight-byte id from bytes 8 down to
                        // 1, and a final value at byte 9.
                        byte[] d = new byte[8];
                        for (int i = 0; i < 8; i++)
                        {
                            d[i] = packet.RxData[8 - i];
                        }
                        PrintRequest printRequest = new PrintRequest(this, this._hwAddress,
                            packet.RxData[0], d, packet.RxData[9]);
                        this.PrintRequest(printRequest);

                        break;

                    case 0x90:
                        _noEventsCounter = 0;
                        _commDelay = 0;

                        _waitForAsyncCommand = false;
                        _logFile.Add(new APS400LogItem(EventLevel.Warning, this, 
                            String.Format("{0} - cannot save card (index exceeds cards table size)", ToString())));
                        this.Event(new Event(this, _hwAddress, 0x00, 101,
                            null, DateTime.Now, 0));

                        break;

                    case 0x91:
                        _noEventsCounter = 0;
                        _commDelay = 0;

                        _waitForAsyncCommand = false;

                        _logFile.Add(new APS400LogItem(EventLevel.Warning, this, 
                            String.Format("{0} - asynchronous command result: 0x91", ToString())));

                        // Error 0x91 completes the async command. Event 101 is raised unless the
                        // command was 0x81.
                        if(_lastAsyncCommand != null && _lastAsyncCommand.TxType != 0x81)
                        {
                            this.Event(new Event(this, _hwAddress, 0x00, 101,
                                null, DateTime.Now, 0));                            
                        }

                        break;

                    case 0xf9: // reader request
                        _noEventsCounter = 0;
                        _commDelay = 0;
                        // The reply frees the reader request slot so GetPacket can send the next
                        // one.
                        _lastReaderRequest = null;

                        // Forwarded with a two-byte header of 0x0d and address; the payload
                        // follows unchanged.
                        data = new byte[packet.RxData.Length + 2];
                        data[0] = 0x0d;
                        data[1] = this._hwAddress;
                        string readerData = String.Empty;
                        for (int i = 0; i < packet.RxData.Length; i++)
                        {
                            data[i + 2] = packet.RxData[i];
                            readerData += packet.RxData[i].ToString("X2");
                        }
                        _logFile.Add(new APS400LogItem(EventLevel.DebugMessage, this, "TRX: [" + readerData + "]"));
                        this.StatusData(data);
                        break;

                    default:
                        // Unknown reply types are only logged; the poll delay and counters stay as
                        // they were.
                        _logFile.Add(new APS400LogItem(EventLevel.Warning, this,
                            String.Format("{0} - unknown response (0x{1})", ToString(), packet.RxType.ToString("X2"))));
                        break;

                }

                if (commDelayLast != _commDelay && _traceCommDelayChanges)
                {
                    _logFile.Add(new APS400LogItem(EventLevel.DebugMessage, this, 
                        String.Format("SetPacket(): CommDelay changed to {0}ms", _commDelay.ToString())));
                }

                if (packet != null)
                {
                    trace = true;

                    if (!_traceStatusCommands)
                    {
                        if (packet.RxType == 0x00)
                        {
                            trace = false;
                        }
                        else
                        {
                            for (int i = 0; i < _statusCommands.Length; i++)
                            {
                                if (_statusCommands[i] == packet.RxType)
                                {
                                    trace = false;
                                    break;
                                }
                            }
                        }
                    }

                    if (trace)
                    {
                        rxType = packet.RxType;
                        string rxTxData = rxType.ToString("X2");
                        
                        if (packet.RxData != null)
                        {
                            for (int i = 0; i < packet.RxData.Length; i++)
                            {
                                rxTxData += packet.RxData[i].ToString("X2");
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Message and stack are logged; the reply is dropped.
                _logFile.Add(new APS400LogItem(EventLevel.UnexpectedError, this, 
                    e.Message + e.StackTrace));
            }
        }

        /// <summary>
        /// Snapshot of the 144-byte network block with header 0x03 and the address: 146 bytes. The
        /// other Get* methods use the same layout with headers 0x04 registers, 0x05 timers, 0x06
        /// status, 0x09/0x0a group counters and 0x0b/0x0c user counters.
        /// </summary>
        public override byte[] GetACSStatus()
        {
            byte[] data = new byte[_acsStatus.Length + 2];
            data[0] = 0x03;
            data[1] = this._hwAddress;

            for (int i = 0; i < _acsStatus.Length; i++)
            {
                data[i + 2] = _acsStatus[i];
            }

            return data;
        }

        /// <summary>
        /// 250-byte register cache plus the two header bytes.
        /// </summary>
        public override byte[] GetRegisters()
        {
            byte[] data = new byte[_registersStatus.Length + 2];
            data[0] = 0x04;
            data[1] = this._hwAddress;

            for (int i = 0; i < _registersStatus.Length; i++)
            {
                data[i + 2] = _registersStatus[i];
            }

            return data;
        }

        /// <summary>
        /// 250-byte timer cache plus the two header bytes.
        /// </summary>
        public override byte[] GetTimers()
        {
            byte[] data = new byte[_timersStatus.Length + 2];
            data[0] = 0x05;
            data[1] = this._hwAddress;

            for (int i = 0; i < _timersStatus.Length; i++)
            {
                data[i + 2] = _timersStatus[i];
            }

            return data;
        }

        /// <summary>
        /// 30-byte cache plus the two header bytes.
        /// </summary>
        public override byte[] GetEZSStatus()
        {
            byte[] data = new byte[_ezsStatus.Length + 2];
            data[0] = 0x06;
            data[1] = this._hwAddress;

            for (int i = 0; i < _ezsStatus.Length; i++)
            {
                data[i + 2] = _ezsStatus[i];
            }

            return data;
        }

        /// <summary>
        /// Low half of the group counters, 128 bytes.
        /// </summary>
        public override byte[] GetGroupCountersLo()
        {
            byte[] data = new byte[_groupCountersLo.Length + 2];
            data[0] = 0x09;
            data[1] = this._hwAddress;

            for (int i = 0; i < _groupCountersLo.Length; i++)
            {
                data[i + 2] = _groupCountersLo[i];
            }

            return data;
        }

        /// <summary>
        /// High half of the group counters, 128 bytes.
        /// </summary>
        public override byte[] GetGroupCountersHi()
        {
            byte[] data = new byte[_groupCountersHi.Length + 2];
            data[0] = 0x0a;
            data[1] = this._hwAddress;

            for (int i = 0; i < _groupCountersHi.Length; i++)
            {
                data[i + 2] = _groupCountersHi[i];
            }

            return data;
        }

        /// <summary>
        /// Low half of the user counters, 128 bytes.
        /// </summary>
        public override byte[] GetUserCountersLo()
        {
            byte[] data = new byte[_userCountersLo.Length + 2];
            data[0] = 0x0b;
            data[1] = this._hwAddress;

            for (int i = 0; i < _userCountersLo.Length; i++)
            {
                data[i + 2] = _userCountersLo[i];
            }

            return data;
        }

        /// <summary>
        /// High half of the user counters, 128 bytes.
        /// </summary>
        public override byte[] GetUserCountersHi()
        {
            byte[] data = new byte[_userCountersHi.Length + 2];
            data[0] = 0x0c;
            data[1] = this._hwAddress;

            for (int i = 0; i < _userCountersHi.Length; i++)
            {
                data[i + 2] = _userCountersHi[i];
            }

            return data;
        }

        /// <summary>
        /// Event ids 0x01, 0x02, 0x03, 0x09 and 0xFA count as reader card events.
        /// </summary>
        static public bool IsReaderCardEvent(int eventId)
        {
            return eventId == 0x01 || eventId == 0x02 || eventId == 0x03 || 
                eventId == 0x09 || eventId == 0xfa;
        }

        /// <summary>
        /// A card event must also come from device 1 to 64, or from 0xFC.
        /// </summary>
        public override bool IsCardEvent(Event e)
        {
            return IsReaderCardEvent(e.EventID) && ((e.DeviceID > 0 && e.DeviceID < 65) || e.DeviceID == 0xfc);
        }

        /// <summary>
        /// Counts the lost reply, then resubmits the packet through SetCommand with attempt + 1, so
        /// it goes to the front of its queue. Poll types are dropped there and are therefore not
        /// resent. The command id is not carried over to the retry.
        /// </summary>
        public override void Timeout(Packet packet)
        {
            base.Timeout(packet);
            
            _commLostCounter++;

            // Authorization replies (0x7d) are never retried. Other packets get up to five tries:
            // attempts 0 through 4.
            if (packet.Attempt < 5 && packet.TxType != 0x7d)
            {
                _logFile.Add(new APS400LogItem(EventLevel.Warning, this, 
                    String.Format("{0} - response timed out, packet 0x{1}, attempt: {2}", 
                    ToString(), packet.TxType.ToString("X2"), packet.Attempt)));

                packet.ClearRxBuffer();
                this.SetCommand(packet.GetTxCommandAsBytes(), packet.Attempt + 1, 0, false);
            }
            else
            {
                _logFile.Add(new APS400LogItem(EventLevel.UnexpectedError, this, 
                    String.Format("{0} - response timed out, packet removed, packet 0x{1}, attempt: {2}",
                    ToString(), packet.TxType.ToString("X2"), packet.Attempt)));

                // When types 0x00, 0x06, 0x07, 0x0C or 0x13 are given up, event 101 is raised from
                // device 0.
                if (packet.TxType == 0x0 || packet.TxType == 0x6 || packet.TxType == 0x7 || packet.TxType == 0xc || packet.TxType == 0x13)
                {
                    Event e = new Event(this);
                    e.DeviceID = 0x00;
                    e.EventID = 101;
                    e.EventDateTime = DateTime.Now;
                    e.SystemID = this.HWAddress;
                    this.Event(e);
                }
            }
        }

        public override string ToString()
        {
            return String.Format("APS 400 Controller (HW Address = {0})", this._hwAddress);
        }

        /// <summary>
        /// Ends the pending authorization and queues the answer for the reader at the front of the
        /// quick queue. It is sent next, unless clock handling comes first.
        /// </summary>
        public override void AuthResult(AuthRequest r)
        {
            Packet packet;

            lock (_quickCommands)
            {
                this._lastAuthRequest = null;
                this._authRequestProcesing = false;

                byte result = (byte)r.Result;
                // Results 0x01 and 0x03 pass unchanged; every other result is sent as 0x02. Result
                // 0x0C is also raised as an event with the request's card and keys before the
                // conversion.
                switch (result)
                {
                    case 0x01:
                        break;
                    case 0x03:
                        break;
                    default:
                        if(result == 0x0c)
                        {
                            Event e = new Event(this, this._hwAddress, (byte)r.ReaderAddress, result,
                                r.CardCode, r.DateTime, (byte)r.KeyCode);
                            this.Event(e);
                            this._logFile.Add(new APS400LogItem(EventLevel.DebugMessage, this, "Alarm - zone antipassback"));
                        }
                        result = 0x02;
                        break;
                }
                packet = new Packet(this, this.HWAddress, 0x7d, new byte[] { (byte)r.ReaderAddress, result });

                lock (_quickCommands)
                {
                    this._quickCommands.Insert(0, packet);
                    // The logged time runs from the alarm's arrival to this answer.
                    TimeSpan duration = DateTime.Now - _authRequestDateTime;
                    this._logFile.Add(new APS400LogItem(EventLevel.FreeText, this, String.Format(
                           "{0} - online authorization request: {1}, response: {2}, time: {3}ms, service = {4}",
                           this.ToString(), r.ToString(), r.Result.ToString(), duration.TotalMilliseconds.ToString(), r.ServiceResponse.ToString())));
                }
            }
        }

        /// <summary>
        /// Wraps each print command as a reader request (0xF9) with data [module, length, 0x02,
        /// command bytes] and appends it to the reader queue. Example: a 5-byte command gives 8
        /// data bytes with length byte 5.
        /// </summary>
        public override void PrintResult(PrintRequest r)
        {
            if (r.Commands != null)
            {
                for (int i = 0; i < r.Commands.Commands.Count; i++)
                {
                    byte[] data = new byte[r.Commands.Commands[i].Length + 3];
                    data[0] = r.ModuleId;
                    data[1] = (byte)(data.Length - 3);
                    data[2] = 0x02;
                    r.Commands.Commands[i].CopyTo(data, 3);

                    Packet packet = new Packet(this, this.HWAddress, _readerRequestTxType, data);

                    lock (_readerRequests)
                    {
                        _readerRequests.Add(packet);
                    }
                }
            }
        }

        /// <summary>
        /// Asks the registered handler. With no handler, the answer is false. The helpers below
        /// work the same way for their blocks.
        /// </summary>
        private bool TimersRegistered()
        {
            bool result = false;

            if (this.TimersRegisteredQuery != null)
            {
                result = this.TimersRegisteredQuery(this, this._hwAddress);
            }

            return result;
        }

        private bool RegistersRegistered()
        {
            bool result = false;

            if (this.RegistersRegisteredQuery != null)
            {
                result = this.RegistersRegisteredQuery(this, this._hwAddress);
            }

            return result;
        }

        private bool GroupCountersLoRegistered()
        {
            bool result = false;

            if (this.GroupCountersLoRegisteredQuery != null)
            {
                result = this.GroupCountersLoRegisteredQuery(this, this._hwAddress);
            }

            return result;
        }

        private bool GroupCountersHiRegistered()
        {
            bool result = false;

            if (this.GroupCountersHiRegisteredQuery != null)
            {
                result = this.GroupCountersHiRegisteredQuery(this, this._hwAddress);
            }

            return result;
        }

        private bool UserCountersLoRegistered()
        {
            bool result = false;

            if (this.UserCountersLoRegisteredQuery != null)
            {
                result = this.UserCountersLoRegisteredQuery(this, this._hwAddress);
            }

            return result;
        }

        private bool UserCountersHiRegistered()
        {
            bool result = false;

            if (this.UserCountersHiRegisteredQuery != null)
            {
                result = this.UserCountersHiRegisteredQuery(this, this._hwAddress);
            }

            return result;
        }

        /// <summary>
        /// Queues a card read (0x64) with the position as two bytes, low byte first; the type lands
        /// in the interlaced queue. Example: 300 gives 0x2C, 0x01.
        /// </summary>
        public void ReadCardAtPosition(int position)
        {
            this.SetCommand(new byte[] { this._hwAddress, 0x64, (byte)(position & 0x00ff), (byte)((position & 0xff00) >> 8) },
                0, 0, false);
        }

        /// <summary>
        /// Sends the id in the machine's byte order through BitConverter, which is low byte first
        /// on little-endian hardware. Type 0x87 goes to the async queue.
        /// </summary>
        public void ReadCardBytes(UInt64 uid)
        {
            byte[] b = BitConverter.GetBytes(uid);
            this.SetCommand(new byte[] { this._hwAddress, 0x87, b[0], b[1], b[2], b[3], b[4], b[5], b[6], b[7] },
                0, 0, false);
        }

        /// <summary>
        /// Uses the first eight bytes of the array as given; a shorter array throws.
        /// </summary>
        public void ReadCardBytes(byte[] uid)
        {
            this.SetCommand(new byte[] { this._hwAddress, 0x87, uid[0], uid[1], uid[2], uid[3], uid[4], uid[5], uid[6], uid[7] },
                0, 0, false);
        }
        
    } // class DeviceAPS400Controller
} // namespace APS400.DeviceInterface
