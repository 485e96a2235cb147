/*
 * Drives one reader on a shared communication line. It queues outgoing work, picks the next frame
 * each time the line calls GetPacket, and decodes each reply in SetPacket. GetPacket sends frames
 * in this order: deleting a just-read event, then clock sync, then a queued print or other command
 * (only right after a poll), and otherwise the round-robin status polls. SetPacket updates module
 * and card status, raises event, authorization and print callbacks, and fills nine licence slots;
 * once all are filled it produces a one-time device summary. Timeout, Error and Disconnected
 * update _commLostCounter and _connected, which GetDeviceStatus turns into Connected, Problems or
 * Disconnected.
 */
using System;
using System.Collections.Generic;

using System.Xml;

using APS400.DeviceInterface;

using APS400.LogFile;
using APS400.BaseTypes;
using APSAdministrator.DeviceStatus;
using System.Diagnostics;

namespace APS400.DeviceInterface
{
    public class DeviceAPSminiPlusReader : Device
    {
        /// <summary>
        /// Types accepted by SetCommand when the address byte is 0. Any other type sent to address
        /// 0 is logged as an invalid broadcast and not queued.
        /// </summary>
        public enum BroadcastTypes
        {
            SetAddress = 0,
            Reset = 1,
            SetAddressWithAck = 2,
            StopWaitForAck = 3
        }

        /// <summary>
        /// Values go out as the packet type byte. SetCommand queues only types defined here and
        /// logs anything else as an invalid command.
        /// </summary>
        public enum RequestTypes
        {
            SetCard = 0,
            GetEvent = 1,
            SetCardPlus = 3,
            Print = 5,
            SetPlan = 7,
            SetDateTime = 8,
            DeleteEvent = 10,
            GetCard = 11,
            SetHoliday = 12,
            GetStatus = 81,
            SendCfgByte = 82,
            ReadCfgByte = 83,
            SendCommand = 84,
            SendCommandWithCard = 85,
            GetPlan = 107,
            GetDateTime = 108,
            GetHoliday = 112,
            SetCardSmart = 126,
            DeleteCardSmart = 129,
            OnlineAuthorization = 134,
            GetFirmwareVersion = 255
        }

        /// <summary>
        /// Reply types handled by SetPacket. A reply whose type is not defined here still resets
        /// the lost counter and the connection state, but skips the switch and the licence summary
        /// check.
        /// </summary>
        public enum ResponseTypes
        {
            Event = 1,
            OnlineAuthorization = 3,
            Plan = 107,
            DateTime = 108,
            Card = 111,
            Holiday = 112,
            Status = 181,
            Parameter = 183,
            NAK = 238,
            FirmwareVersion = 255
        }

        /// <summary>
        /// Event IDs carried in byte 0 of an Event reply. IsCardEvent uses this list to pick out
        /// the events that come with an ID.
        /// </summary>
        public enum EventTypes
        {
            Connected = 0,
            Valid = 1,
            Invalid = 2,
            Unknown = 3,
            DoorClosed = 4,
            DoorOpened = 5,
            Input2On = 6,
            Input2Off = 7,
            Tamper = 8,
            DoorAjar = 9,
            ForcedDoor = 10,
            RemoteOpenDoorCommand = 11,
            ZoneAPBAlarm = 12,
            PowerOn = 13,
            UnlicensedID = 14,
            InvalidUserSetting = 15,
            TimeAPBAlarm = 16,
            IDExpired = 17,
            Invalid_ExpiredID = 18,
            CardAlarm = 19,
            StrikePulse = 20,
            RemoteCommandWithID = 21,
            StrikeReleased = 64,
            StrikeClosed = 65,
            Input3On = 68,
            Input3Off = 69,
            IDSPulse = 70,
            IDSOutputOn = 71,
            IDSOutputOff = 72,
            IDSEvent = 73,
            Input3_On = 74,
            Input3_Off = 75,
            Disabled = 76,
            Enabled = 77,
            Invalid_Disabled = 78,
            Denied_Tamper = 79,
            Denied_Disabled = 80,
            InvalidRollingCode = 81,
            AuxOutputOn = 161,
            AuxOutputOff = 162,
            DiagnosticInformation = 206,
            LowBattery = 207,
            ConfigurationParemeterCorrectedByFirmware = 208,
            PermanentStrikeReleaseByScheduleStarted = 209,
            PermanentStrikeReleaseByScheduleStopped = 210,
            PermanentStrikeReleaseAfterDoubleCardReadStopDenied = 211,
            Invalid_LowValidityIndex = 212,
            PermanentStrikeReleaseAfterDoubleCardReadStartDenied = 213,
            PermanentStrikeReleaseAfterDoubleCardReadStarted = 214,
            PermanentStrikeReleaseAfterDoubleCardReadStopped = 215,
            ProgrammerAuthorized = 216,
            Invalid_BeforeValidityOfPermission = 217,
            CannotReadDataFromSector = 218,
            InvalidKeyA_ReadData = 219,
            CannotWriteDataToSector = 220,
            InvalidKeyA_WriteData = 221,
            Invalid_CustomerId = 222,
            Invalid_SiteId = 223,
            ConfigurationLocked_CustomerId = 224,
            ConfigurationLocked_SiteId = 225,
            ConfigurationUnlocked = 226,
            OnlineAuthorization_UnsupportedResult = 227,
            OnlineAuthorization_UnexpectedResult = 228,
            OnlineAuthorization_Timeout = 229,
            OnlineAuthorization_AuthorizingPreviousID = 230,
            OnlineAuthorization_MissingLicense = 231,
            EventsArchiveOverflow = 232,
            DuressPIN = 233,
            FirmwareInit = 234,
            AperioEvent = 235,
            RTCPowerLost = 236,
            SingleCardAdded = 237,
            SingleCardDeleted = 238,
            HardwareAddressChanged = 239,
            RemoteConfigurationDownloaded = 240,
            RemoteAccessRightsDownloaded = 241,
            RemoteAccessRightsDeleted = 242,
            ServiceModeStarted_InsertID = 243,
            ServiceModeStarted_DeleteID = 244,
            ServiceMode_AllIDDeleted = 245,
            ServiceModeStopped = 246,
            ServiceMode_IDInserted = 247,
            ServiceMode_IDDeleted = 248,
            TamperOK = 249,
            PINAlarm = 250,
            PINChanged = 251,
            PINInvalid = 252,
            DoorOK = 253,

            Disconnected = 0xFF
        }

        /// <summary>
        /// Each value is hardware type * 256 + subtype, for example 0x4C02 for type 76, subtype 2.
        /// DeviceTypeName splits the name on underscores into model, variant and suffix, so each
        /// name here carries exactly two underscores to give three parts.
        /// </summary>
        public enum HardwareSubTypes
        {
            Unknown__ = 0x0000,
            RRF12__ = 0x0C00,
            RRF12_BNC_ = 0x0C01,
            IO22__ = 0x1600,
            DEM31__ = 0x1F00,
            DEM31__IP = 0x1F01,
            RIF32__ = 0x2000,
            RIF32__IP = 0x2001,
            WGD46__ = 0x2E00,
            WGD46__IP = 0x2E01,
            WGD46_XT_ = 0x2F00,
            WGD46_XT_IP = 0x2F01,
            WGD46_Lift_ = 0x3000,
            WGD46_Lift_IP = 0x3001,
            ABA46__ = 0x9200,
            ABA46__IP = 0x9201,
            ABA46_XT_ = 0x9300,
            ABA46_XT_IP = 0x9301,
            ABA46_Lift_ = 0x9400,
            ABA46_Lift_IP = 0x9401,
            REM53__ = 0x3500,
            RED53__ = 0x3501,
            REP53__ = 0x3502,
            REM54__ = 0x3600,
            REM55_GR_ = 0x3700,
            REM55_GH_ = 0x3701,
            REM56__ = 0x3800,
            REM56_E_ = 0x3801,
            REM56_BTS_ = 0x3802,
            REM56_BTW_ = 0x3803,
            REM57__ = 0x3900,
            REM57_U_ = 0x3901,
            REM57_L_ = 0x3902,
            REM58__ = 0x3A00,
            REM58_SferAN_ = 0x3A01,
            REM58_SferUN_ = 0x3A02,
            REM58_SferON_ = 0x3A03,
            REM59__ = 0x3B00,
            REM63_BK_ = 0x3F00,
            REM63_GR_ = 0x3F01,
            REM64_BK_ = 0x4000,
            REM64_GR_ = 0x4001,
            REM65_BK_ = 0x4100,
            REM65_GR_ = 0x4101,
            REM66_BK_ = 0x4200,
            REM66_GR_ = 0x4201,
            REM67__ = 0x4300,
            RED73__ = 0x4901,
            REP73__ = 0x4902,
            REM76__ = 0x4C00,
            REM76_E_ = 0x4C01,
            REM76_BTS_ = 0x4C02,
            REM76_BTW_ = 0x4C03,
            REM76_SintSI_ = 0x4C04,
            REM76_LK_ = 0x4C05,
            REP78__ = 0x4E00,
            REP78_X_ = 0x4E01,
            REP78_E_ = 0x4E02,
            REP78_R_ = 0x4E03,
            REM79__ = 0x4F00,
            REM80_ThanGH_ = 0x5000,
            REM80_LithGH_ = 0x5001,
            REM80_TargGR_ = 0x5002,
            REM80_TargGH_ = 0x5003,
            REM80_SmylTR_ = 0x5004,
            REM80_AgorGR_ = 0x5005,
            REM81_MTM_ = 0x5100,
            REF163__ = 0xA300,
            REM66MF_BK_ = 0xA600,
            REM66MF_GR_ = 0xA601,
            REM67MF__ = 0xA700,
            REM80MF_ThanGH_ = 0xB400,
            REM80MF_LithGH_ = 0xB401,
            REM80MF_TargGR_ = 0xB402,
            REM80MF_TargGH_ = 0xB403,
            REM80MF_SmylTR_ = 0xB404,
            REM80MF_AgorGR_ = 0xB405,
            KER222__ = 0xDE00,
            KEY222__ = 0xDE01,
            RIF232_GP_ = 0xE800,
            RIF232_IB_ = 0xE801,
            RIF232_BCE13_ = 0xE802,
            RIF232_BCI8_ = 0xE803,

            NotSet__ = 0xFFFF,
        }

        #region Properties

        /// <summary>
        /// Polls sent in turn when no other work is due. GetStatus is first and GetEvent is present
        /// by default; DownloadArchive adds or removes the GetEvent entry.
        /// </summary>
        private RequestTypes[] _statusCommands = new RequestTypes[] { RequestTypes.GetStatus, RequestTypes.GetEvent };

        /// <summary>
        /// GetACSStatus raises this with its SystemID to get other lines whose readers must also
        /// appear in the status block. With no handler, only this device's own line is scanned.
        /// </summary>
        public event GetLinesEventHandler GetLinesRequets;
        public delegate List<CommunicationLine> GetLinesEventHandler(object sender, int systemId);
        /// <summary>
        /// Minimum gap in milliseconds between two frames returned by GetPacket. It is changed only
        /// through the CommDelay setter.
        /// </summary>
        private int _commDelay = 20;
        /// <summary>
        /// Set when an online authorization request arrives. AuthResult subtracts it from the
        /// current time to log how long the answer took.
        /// </summary>
        private DateTime _authRequestDateTime = DateTime.Now;
        private int _authRequestTimeout = 1500;
        /// <summary>
        /// Starts one day in the past, so the date check for the daily sync already passes on the
        /// first day the process runs.
        /// </summary>
        private DateTime _lastSyncDateTime = DateTime.Now.AddDays(-1);
        private int _syncHour = 5;

        /// <summary>
        /// Set from the licence summary in SetPacket. While true, GetPacket returns no frames and
        /// StatusByte1 leaves out its connected bit.
        /// </summary>
        private bool _isHiT;
        /// <summary>
        /// Serial number bytes from parameters 6..9, with index 0 the least significant byte when
        /// SerialNumber assembles them.
        /// </summary>
        private byte[] _sn = new byte[4];
        /// <summary>
        /// Completion flags: 0..3 for the serial bytes, 4 for licence, 5 for firmware, 6 for
        /// subtype, 7 for licence2 and 8 for hardware type. ReadLicenses clears them, and replies
        /// set them one by one.
        /// </summary>
        private bool[] _licenceStatus = new bool[9];

        /// <summary>
        /// Set after any Event reply, so the next GetPacket sends DeleteEvent. Every later reply
        /// clears it first.
        /// </summary>
        private bool _eventRead = false;
        private byte _statusCommandsPointer = 0;
        /// <summary>
        /// General command queue filled by SetCommand. Retries and some urgent types are inserted
        /// at the front; the rest are appended.
        /// </summary>
        private List<Packet> _commands = new List<Packet>();
        /// <summary>
        /// Print frames are kept apart from other commands and are drained first whenever GetPacket
        /// may take queued work.
        /// </summary>
        private List<Packet> _printCommands = new List<Packet>();

        /// <summary>
        /// MinValue lets the very first GetPacket call pass the delay check at once.
        /// </summary>
        private DateTime _lastTxTime = DateTime.MinValue;

        private int _maxCommLostEvents = 5;
        /// <summary>
        /// Counts consecutive GetStatus/GetEvent frames, capped at 4. GetPacket uses it to switch
        /// the poll delay between 20 ms and 1000 ms.
        /// </summary>
        private int _idleCounter = 0;

        private bool _enableAutoDelayChange = false;
        public bool EnableAutoDelayChange
        {
            get { return _enableAutoDelayChange; }
            set { _enableAutoDelayChange = value; }
        }

        /// <summary>
        /// True from the arrival of an authorization request until AuthResult answers it.
        /// </summary>
        private bool _authRequestProcesing = false;
        private AuthRequest _lastAuthRequest = null;

        private bool _onlineAuthorization = false;
        public bool OnlineAuthorization
        {
            get { return _onlineAuthorization; }
            set { _onlineAuthorization = value; }
        }
        private bool _bypass = false;
        public bool Bypass { get { return _bypass; } }


        /// <summary>
        /// First licence byte (parameter 11). Its bits are reported as MLE, MLA, MLC, NDW, VIS, ST,
        /// OPN and GS in the summary log.
        /// </summary>
        private byte _licence;
        /// <summary>
        /// Second licence byte (parameter 38, firmware 1288 and later). It holds the GT, DV,
        /// ONLINE, HiT, HTP, HEA, PM and CR bits.
        /// </summary>
        private byte _license2;
        private bool _licenceInfoLogged;
        private byte _firmwareVersionMajor;
        private byte _firmwareVersionMinor;
        /// <summary>
        /// Hardware type from parameter 13 and subtype from parameter 39. Both stay 0 until read,
        /// so HardwareSubType reports Unknown__ before then.
        /// </summary>
        private int _hwType;
        private byte _hwSubType;

        private CommunicationLine _line;

        /// <summary>
        /// True after a poll or DeleteEvent. Only then may the next GetPacket take a queued
        /// command, so queued work alternates with polls.
        /// </summary>
        private bool _lastCommandWasStatusCommand = false;

        /// <summary>
        /// False until the first reply. SetPacket flips it to true and starts the clock sync and
        /// licence read; Error and Disconnected flip it back.
        /// </summary>
        private bool _connected = false;
        private int _commLostCounter = 0;


        private byte _systemID = 0;
        public byte SystemID
        {
            get { return _systemID; }
            set { _systemID = value; }
        }
        /// <summary>
        /// Starts at 0xFF, so the first Status reply with a different card byte counts as a change
        /// and publishes status.
        /// </summary>
        private byte _cardStatus = 0xFF;
        public byte CardStatus
        {
            get { return _cardStatus; }
            set { _cardStatus = value; }
        }

        /// <summary>
        /// Starts at 0, so the first Status reply with any nonzero module byte is treated as a
        /// change.
        /// </summary>
        private byte _moduleStatus = 0x00;
        public byte ModuleStatus
        {
            get { return _moduleStatus; }
            set { _moduleStatus = value; }
        }

        /// <summary>
        /// Module status bits decode as 0x01 lock released, 0x02 input 2 closed, 0x04 door closed,
        /// 0x08 tamper, 0x10 door ajar and 0x20 forced door. Bit 0x80 means card data is present in
        /// the same Status reply.
        /// </summary>
        public bool LockReleased
        {
            get
            {
                return (_moduleStatus & 0x01) == 0x01;
            }
        }

        public bool Input2Closed
        {
            get
            {
                return (_moduleStatus & 0x02) == 0x02;
            }
        }

        public bool DoorClosed
        {
            get
            {
                return (_moduleStatus & 0x04) == 0x04;
            }
        }

        public bool AlarmTamper
        {
            get
            {
                return (_moduleStatus & 0x08) == 0x08;
            }
        }


        public bool AlarmDoorAjar
        {
            get
            {
                return (_moduleStatus & 0x10) == 0x10;
            }
        }

        public bool AlarmForcedDoor
        {
            get
            {
                return (_moduleStatus & 0x20) == 0x20;
            }
        }

        /// <summary>
        /// Card status bits: 0x04 output 2 on and 0x08 beep on. Bits 0x01 and 0x02 carry the card
        /// result used by StatusByte1 and SetPacket.
        /// </summary>
        public bool Output2On
        {
            get
            {
                return (_cardStatus & 0x04) == 0x04;
            }
        }

        public bool BeepOn
        {
            get
            {
                return (_cardStatus & 0x08) == 0x08;
            }
        }

        public byte StatusByte1
        {
            get
            {
                // Bit 7 is always set; bits 4..5 encode the card result (0x10 valid, 0x20 invalid,
                // 0x30 no permission data) and are used only while module bit 0x80 is set.
                byte status = 0x80;
                // Door and input 2 swap places from the module byte, with door closed becoming
                // 0x02 and input 2 becoming 0x04. For example, module 0x85 with card 0x03 on a
                // connected, non-HiT device gives 0x80+0x01+0x02+0x10+0x40 = 0xD3.
                if (LockReleased) ++status;
                if (DoorClosed) status += 0x02;
                if (Input2Closed) status += 0x04;
                if (AlarmTamper) status += 0x08;

                if ((ModuleStatus & 0x80) == 0x80)
                {
                    if ((CardStatus & 0x01) == 0x01)
                    {
                        if ((CardStatus & 0x02) == 0x02)
                            status += 0x10;
                        else
                            status += 0x20;
                    }
                    else status += 0x30;
                }

                // Connected here means below the lost-event limit, so a device in the Problems
                // state loses bit 0x40 even though _connected is still true.
                if (GetDeviceStatus() == DeviceStatus.Connected && !_isHiT)
                    status += 0x40;

                return status;
            }
        }

        public byte StatusByte2
        {
            get
            {
                // For example, door ajar plus beep on firmware 1031 or newer gives 0x01+0x08 =
                // 0x09. On older firmware the same state gives 0x01.
                byte status = 0x00;

                if (AlarmDoorAjar) ++status;
                if (AlarmForcedDoor) status += 0x02;
                // Output and beep bits are reported only from firmware 1031 on (major*256+minor,
                // e.g. 4.7 = 1031).
                if (_firmwareVersionMajor * 256 + _firmwareVersionMinor >= 1031)
                {
                    if (Output2On) status += 0x04;
                    if (BeepOn) status += 0x08;
                }

                return status;
            }
        }

        public bool Connected
        {
            get { return _connected; }
        }

        /// <summary>
        /// Counts only the general queue without locking; pending print frames do not make this
        /// false.
        /// </summary>
        public override bool DataQueueEmpty
        {
            get { return _commands.Count == 0; }
        }

        public int CommandsCount
        {
            get
            {
                int count = 0;
                lock (_commands)
                {
                    count = _commands.Count;
                }
                return count;
            }
        }

        /// <summary>
        /// Limit used by GetDeviceStatus to switch from Connected to Problems, and by Error as the
        /// cap before the device is marked disconnected.
        /// </summary>
        public int MaxCommLostEvents
        {
            get { return _maxCommLostEvents; }
            // Values of 1 or less are ignored, so at least two lost events are needed before a
            // device is counted as having problems.
            set { if (value > 1) _maxCommLostEvents = value; }
        }

        /// <summary>
        /// GetPacket, SetPacket and SetCommand all move the delay through this setter, so the 1000
        /// ms idle slowdown only takes effect when EnableAutoDelayChange is true.
        /// </summary>
        public int CommDelay
        {
            get { return _commDelay; }
            set
            {
                // With auto delay off, any value assigned here forces the delay back to 20 ms.
                if (_enableAutoDelayChange)
                {
                    if (_commDelay != value)
                    {
                        _commDelay = value;
                    }
                }
                else
                {
                    _commDelay = 20;
                }
            }
        }

        /// <summary>
        /// Clears only the logged flag, not the licence slots. If all slots are already filled, the
        /// summary is rebuilt on the next reply whose type is in ResponseTypes.
        /// </summary>
        public override void LogLicenseInfo()
        {
            _licenceInfoLogged = false;
        }

        /// <summary>
        /// Major in the high byte and minor in the low byte, for example 5.8 = 1288 and 5.11 =
        /// 1291. The thresholds 1031, 1288, 1290 and 1291 used elsewhere compare against this
        /// value.
        /// </summary>
        public int FirmwareVersion
        {
            get { return (_firmwareVersionMajor * 256 + _firmwareVersionMinor); }
        }

        /// <summary>
        /// True only when all nine slots are filled, which is what SerialNumber and SerialNumberHex
        /// wait for before returning data.
        /// </summary>
        public bool LicenceInfoComplete
        {
            get
            {
                for (int i = 0; i < _licenceStatus.Length; i++)
                {
                    if (!_licenceStatus[i])
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        public UInt32 SerialNumber
        {
            get
            {
                if (LicenceInfoComplete)
                {
                    // Little-endian assembly: _sn = {0x78, 0x56, 0x34, 0x12} gives 0x12345678. The
                    // result is 0 until the licence set is complete.
                    return ((UInt32)_sn[0] + ((UInt32)_sn[1] << 8)
                        + ((UInt32)_sn[2] << 16) + ((UInt32)_sn[3] << 24));
                }
                else return 0;
            }
        }

        public string SerialNumberHex
        {
            get
            {
                if (LicenceInfoComplete)
                {
                    // Bytes are printed in storage order, so the same example gives "78563412",
                    // the reverse byte order of SerialNumber's hex form.
                    return (_sn[0].ToString("X2") + _sn[1].ToString("X2")
                        + _sn[2].ToString("X2") + _sn[3].ToString("X2"));
                }
                else return string.Empty;
            }
        }

        /// <summary>
        /// Single-bit views of the two licence bytes. The same bit positions appear under these
        /// names in the summary that SetPacket logs.
        /// </summary>
        public bool MLE
        {
            get { return (_licence & 0x01) == 0x01; }
        }

        public bool MLA
        {
            get { return (_licence & 0x02) == 0x02; }
        }

        public bool VIS
        {
            get { return (_licence & 0x10) == 0x10; }
        }

        public bool LicenseCR
        {
            get { return (_license2 & 0x80) == 0x80; }
        }

        public bool LicenseGT
        {
            get { return (_license2 & 0x01) == 0x01; }
        }

        public bool LicenseGS
        {
            get { return (_licence & 0x80) == 0x80; }
        }

        public bool DownloadArchive
        {
            get
            {
                // Reports whether GetEvent is currently in the poll rotation.
                for (int i = 0; i < _statusCommands.Length; i++)
                {
                    if (_statusCommands[i] == RequestTypes.GetEvent) return true;
                }
                return false;
            }
            set
            {
                if (value)
                {
                    bool found = false;
                    for (int i = 0; i < _statusCommands.Length; i++)
                    {
                        if (_statusCommands[i] == RequestTypes.GetEvent)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        // The GetEvent poll is appended at most once; removal below rebuilds the
                        // array and resets the round-robin pointer so it cannot point past the
                        // end.
                        RequestTypes[] sc = new RequestTypes[_statusCommands.Length + 1];
                        for (int i = 0; i < _statusCommands.Length; i++)
                        {
                            sc[i] = _statusCommands[i];
                        }
                        sc[sc.Length - 1] = RequestTypes.GetEvent;
                        lock (_statusCommands) { _statusCommands = sc; }
                    }
                }
                else
                {
                    // Repeats until no GetEvent entry remains, rebuilding the array once for each
                    // removal.
                    bool removed = true;
                    while (removed)
                    {
                        removed = false;
                        for (int i = 0; i < _statusCommands.Length; i++)
                        {
                            if (_statusCommands[i] == RequestTypes.GetEvent)
                            {
                                removed = true;
                                RequestTypes[] sc = new RequestTypes[_statusCommands.Length - 1];
                                for (int it = 0; it < _statusCommands.Length; it++)
                                {
                                    if (it < i) { sc[it] = _statusCommands[it]; }
                                    else if (it > i)
                                    {
                                        sc[it] = _statusCommands[it + 1];
                                    }
                                }
                                lock (_statusCommands) { _statusCommands = sc; }
                                _statusCommandsPointer = 0;
                                break;
                            }
                        }
                    }
                }
            }
        }

        public string HWType
        {
            get
            {
                return GetHWTypeDescription(_hwType);
            }
        }

        public HardwareSubTypes HardwareSubType
        {
            get
            {
                // The hardware type is the high byte and the subtype the low byte, e.g. type 0x4C,
                // subtype 2 gives 0x4C02.
                int hwTypeSubTypeInt = _hwType * 256 + _hwSubType;
                if (Enum.IsDefined(typeof(HardwareSubTypes), (HardwareSubTypes)hwTypeSubTypeInt))
                    return (HardwareSubTypes)hwTypeSubTypeInt;
                else
                {
                    // An unlisted type/subtype pair maps to NotSet__ when the subtype byte is
                    // 0xFF, and to Unknown__ otherwise.
                    if (_hwSubType == 0xFF)
                        return HardwareSubTypes.NotSet__;
                    else
                        return HardwareSubTypes.Unknown__;
                }
            }
        }

        public string DeviceTypeName //hardware name
        {
            get
            {
                string deviceName = string.Empty;
                string hwSubName = string.Empty;
                string comment = string.Empty;

                // A known pair gets an M or A prefix from licence bit 0x01, except type 222. An
                // unknown pair gets the raw numbers as a suffix instead, which shows only on the
                // firmware 1288+ path, because Unknown__ and NotSet__ have empty second parts.
                if (Enum.IsDefined(typeof(HardwareSubTypes), (HardwareSubTypes)(_hwType * 256 + _hwSubType)))
                {
                    if (_hwType != 222) // for KER version M(MLE) or A(MLA)
                    {
                        if ((_licence & 0x01) == 0x01) deviceName += "M";
                        else deviceName += "A";
                    }
                }
                else
                    comment = string.Format(" (HWType = {0}, HWSubType = {1})", _hwType, _hwSubType);

                // For known names this yields model, variant and suffix, for example REM76_BTS_
                // gives "REM76", "BTS" and "".
                string[] Name = HardwareSubType.ToString().Split("_".ToCharArray());

                bool impression = false;
                // Before firmware 1288, or when the enum name does not split into three parts,
                // only the generic type description is used.
                if (FirmwareVersion < 1288 || Name.Length != 3)
                {
                    deviceName += GetHWTypeDescription(_hwType);
                }
                else
                {
                    string val = string.Empty;

                    if (HardwareSubType == HardwareSubTypes.Unknown__ || HardwareSubType == HardwareSubTypes.NotSet__)
                    {
                        hwSubName = Name[0];
                    }
                    else if (HardwareSubType == HardwareSubTypes.IO22__)
                    {
                        // "IO22" splits after two letters into "IO 22", because its prefix is
                        // shorter than the three letters used for every other model.
                        val = Name[0].Substring(2, Name[0].Length - 2);
                        hwSubName = Name[0].Substring(0, 2) + " " + val;
                    }
                    else if (HardwareSubType == HardwareSubTypes.REM66MF_BK_ ||
                            HardwareSubType == HardwareSubTypes.REM66MF_GR_ ||
                            HardwareSubType == HardwareSubTypes.REM67MF__ ||
                            HardwareSubType == HardwareSubTypes.REM80MF_AgorGR_ ||
                            HardwareSubType == HardwareSubTypes.REM80MF_LithGH_ ||
                            HardwareSubType == HardwareSubTypes.REM80MF_SmylTR_ ||
                            HardwareSubType == HardwareSubTypes.REM80MF_TargGH_ ||
                            HardwareSubType == HardwareSubTypes.REM80MF_TargGR_ ||
                            HardwareSubType == HardwareSubTypes.REM80MF_ThanGH_)
                    {
                        // MF names drop the "MF" suffix from the model, e.g. "REM66MF" becomes
                        // "REM 66".
                        val = Name[0].Substring(3, Name[0].Length - 5);
                        hwSubName = Name[0].Substring(0, 3) + " " + val;
                        impression = true;
                    }
                    else if ((HardwareSubType == HardwareSubTypes.KER222__) || (HardwareSubType == HardwareSubTypes.KEY222__))
                    {
                        // "KER222" becomes "KER 222", and impression is set so the firmware-1031
                        // step appends "-MF" rather than a licence suffix.
                        val = Name[0].Substring(3, Name[0].Length - 3);
                        hwSubName = Name[0].Substring(0, 3) + " " + val;
                        impression = true;
                    }
                    else
                    {
                        // Worked example: type 0x4C, subtype 2, licence 0x01, firmware 1288 gives
                        // "M" + "REM 76" + " BTS" = "MREM 76 BTS". The later step then finds REM
                        // at index 1 and, with licence bit 0x04 clear, appends "-TF".
                        val = Name[0].Substring(3, Name[0].Length - 3);
                        hwSubName = Name[0].Substring(0, 3) + " " + val;
                    }

                    // The variant follows after a space and the suffix after a dot, so WGD46_XT_IP
                    // becomes "WGD 46 XT.IP".
                    if (Name[1] != string.Empty) comment = " " + Name[1];
                    if (Name[2] != string.Empty)
                        comment += "." + Name[2];

                    deviceName = deviceName + hwSubName + comment;
                }

                if (FirmwareVersion >= 1031)
                {
                    // IndexOf > 0 skips matches at position 0; only the M/A prefix put on known
                    // types shifts the name so these model checks can match.
                    if ((deviceName.IndexOf("REM") > 0) || (deviceName.IndexOf("DEM") > 0) ||
                        (deviceName.IndexOf("REP") > 0) || (deviceName.IndexOf("RED") > 0) ||
                        deviceName.IndexOf("KER") >= 0 || deviceName.IndexOf("KEY") >= 0)
                    {
                        if (impression)
                        {
                            deviceName += "-MF";
                        }
                        else if ((_licence & 0x04) == 0x04)
                        {
                            deviceName += "-EM";
                        }
                        else
                        {
                            deviceName += "-TF";
                        }
                    }

                    // RRF models get "-ENK" when licence bit 0x04 is set and "-TF" otherwise,
                    // under the same index-greater-than-zero match.
                    if (deviceName.IndexOf("RRF") > 0)
                    {
                        if ((_licence & 0x04) == 0x04)
                        {
                            deviceName += "-ENK";
                        }
                        else
                        {
                            deviceName += "-TF";
                        }
                    }

                    // The "/TA" tag for licence bit 0x02 is added only before firmware 1288, where
                    // the M/A prefix alone does not show it.
                    if ((_licence & 0x02) == 0x02 && FirmwareVersion < 1288)
                        deviceName += "/TA";
                }

                return deviceName;
            }
        }

        /// <summary>
        /// Types are decimal equivalents of the high byte of HardwareSubTypes, for example 76 =
        /// 0x4C. Codes 166, 167 and 180 give the same text as 66, 67 and 80, and any unlisted code
        /// gives "Unknown".
        /// </summary>
        public static string GetHWTypeDescription(int type)
        {
            string desc = "Unknown";
            switch (type)
            {
                case 12: desc = "RRF 12"; break;
                case 22: desc = "IO 22"; break;
                case 31: desc = "DEM 31"; break;
                case 32: desc = "RIF 32"; break;
                case 46: desc = "WGD 46"; break;
                case 47: desc = "WGD 46XT"; break;
                case 48: desc = "WGD 46Lift"; break;
                case 146: desc = "ABA 46"; break;
                case 147: desc = "ABA 46XT"; break;
                case 148: desc = "ABA 46Lift"; break;
                case 53: desc = "REM 53"; break;
                case 54: desc = "REM 54"; break;
                case 55: desc = "REM 55"; break;
                case 56: desc = "REM 56"; break;
                case 57: desc = "REM 57"; break;
                case 58: desc = "REM 58"; break;
                case 59: desc = "REM 59"; break;
                case 63: desc = "REM 63"; break;
                case 64: desc = "REM 64"; break;
                case 65: desc = "REM 65"; break;
                case 66: desc = "REM 66"; break;
                case 67: desc = "REM 67"; break;
                case 73: desc = "REM 73"; break;
                case 76: desc = "REM 76"; break;
                case 78: desc = "REM 78"; break;
                case 79: desc = "REM 79"; break;
                case 80: desc = "REM 80"; break;
                case 163: desc = "REF 163"; break;
                case 166: desc = "REM 66"; break;
                case 167: desc = "REM 67"; break;
                case 180: desc = "REM 80"; break;
                case 222: desc = "KER 222"; break;
                case 232: desc = "RIF 232"; break;
                case 255: desc = "NOT SET"; break;
            }
            return desc;
        }

        /// <summary>
        /// GetACSStatus scans this line's devices. While it is null, GetACSStatus returns an empty
        /// array and StatusChanged sends nothing.
        /// </summary>
        public CommunicationLine Line
        {
            get { return _line; }
            set { _line = value; }
        }

        #endregion

        #region Construction / Destruction

        public DeviceAPSminiPlusReader(APS400LogFile logFile)
            : base(logFile)
        {
            d = new APSAdministrator.DeviceStatus.DeviceNetworkReaderStatus();
        }

        #endregion

        #region Public Methods

        public override string GetDescription()
        {
            // Used for display and logging. It reports the online or standalone mode as currently
            // set, which SetPacket can switch to standalone after the licence check.
            return string.Format("Device APS mini Plus, HWAddress = {0}, bound on LineID = {1}"
                + ", SystemID = {2}, AuthorizationType = {3}"
                , HWAddress
                , LineID
                , _systemID
                , (_onlineAuthorization) ? "Online" : "Standalone");
        }

        public override int LoadConfigurationNode(XmlNode cfg)
        {
            try
            {
                int itemsWithError = base.LoadConfigurationNode(cfg);

                // Any AuthType other than "Online" (case-insensitive), or no AuthType at all,
                // leaves the reader in standalone mode.
                if (cfg.Attributes["AuthType"] != null)
                {
                    if (string.Compare(cfg.Attributes["AuthType"].Value, "Online", true) == 0)
                    {
                        _onlineAuthorization = true;
                    }
                    else
                    {
                        _onlineAuthorization = false;
                    }
                }
                else
                {
                    _onlineAuthorization = false;
                }

                if (cfg.Attributes["SystemID"] != null)
                {
                    // byte.Parse throws on text that is not a number from 0 to 255; the catch
                    // below passes that exception on to the caller.
                    _systemID = byte.Parse(cfg.Attributes["SystemID"].Value);
                }


                if (cfg.Attributes["MaxCommLostEvents"] != null)
                {
                    // Assigned through the property, so a configured value of 1 or less keeps the
                    // current limit.
                    MaxCommLostEvents = int.Parse(cfg.Attributes["MaxCommLostEvents"].Value);
                }

                if (cfg.Attributes["BallanceCommLoad"] != null)
                {
                    // bool.TryParse sets the output to false when the text does not parse, so an
                    // unreadable value turns balancing off.
                    bool.TryParse(cfg.Attributes["BallanceCommLoad"].Value, out _enableAutoDelayChange);
                }

                // Online authorization turns off automatic delay balancing, because a slow poll
                // would delay authorization replies.
                if (_enableAutoDelayChange && _onlineAuthorization)
                {
                    _enableAutoDelayChange = false;
                    _logFile.Add(new APS400LogItem(EventLevel.Warning, this
                        , string.Format("{0} - online authorization mode and ballanced communication load is not meaningfull (BallanceCommLoad was set to false)",
                        ToString())));
                }

                if (cfg.Attributes["Bypass"] != null)
                {
                    bool tmp = false;
                    // An unparsable Bypass value leaves the previous setting in place, unlike
                    // BallanceCommLoad.
                    if (bool.TryParse(cfg.Attributes["Bypass"].Value, out tmp)) _bypass = tmp;
                }

                if (_bypass)
                {
                    _logFile.Add(new APS400LogItem(EventLevel.Warning, this
                        , string.Format("{0} - communication bypassed", ToString())));
                }

                return itemsWithError;
            }
            catch
            {
                // Rethrows unchanged, so parse failures reach the caller with their original
                // stack.
                throw;
            }
        }

        /// <summary>
        /// return XML element with curent reader state
        /// </summary>
        /// <returns></returns>
        public XmlElement StatusToXml(XmlDocument doc)
        {
            // Boolean attributes hold the .NET text form "True" or "False". ReaderID is the
            // hardware address.
            XmlElement el = doc.CreateElement("APSminiPlusReader");
            el.SetAttribute("SystemID", _systemID.ToString());
            el.SetAttribute("ReaderID", _hwAddress.ToString());
            el.SetAttribute("Connected", _connected.ToString());
            el.SetAttribute("DoorClosed", DoorClosed.ToString());
            el.SetAttribute("LockReleased", LockReleased.ToString());
            el.SetAttribute("Input2Closed", Input2Closed.ToString());
            el.SetAttribute("DoorClosed", DoorClosed.ToString());
            el.SetAttribute("AlarmTamper", AlarmTamper.ToString());
            el.SetAttribute("AlarmDoorAjar", AlarmDoorAjar.ToString());
            el.SetAttribute("AlarmForcedDoor", AlarmForcedDoor.ToString());

            return el;
        }

        public override Packet GetPacket(PacketType packetType)
        {
            Packet newPacket = null;

            // If the system clock has moved backwards, the last send time is clamped to now so the
            // delay check below cannot stall until the old time is reached again.
            if (_lastTxTime > DateTime.Now)
            {
                _lastTxTime = DateTime.Now;
            }

            // Nothing is sent until at least _commDelay ms have passed since the last send; once a
            // device is known as HiT, polling stops completely and null is returned.
            if (DateTime.Now > _lastTxTime.AddMilliseconds(_commDelay) && !_isHiT)
            {
                Packet packet = null;

                // After an event has been read, the next frame deletes it from the reader so the
                // following GetEvent returns the next archived event; this takes priority over
                // every other command.
                if (_eventRead)
                {
                    // DeleteEvent carries no data. It is marked as a status command so that the
                    // next call may take queued work.
                    packet = new Packet(this, _hwAddress, (byte)RequestTypes.DeleteEvent, new byte[0]);
                    _lastCommandWasStatusCommand = true;
                    _eventRead = false;
                }
                else
                {
                    DateTime now = DateTime.Now;
                    // Time is pushed every minute divisible by 3, but only once in that minute;
                    // comparing only the minute of the last sync means a sync exactly an hour
                    // earlier at the same minute would block this one.
                    bool cycleSinced = ((now.Minute % 3 == 0) && !(_lastSyncDateTime.Minute == now.Minute));
                    // Daily sync fires once during hour _syncHour on a date not yet synced; since
                    // the 3-minute sync also updates _lastSyncDateTime, it can consume the daily
                    // slot and then the "time synchronized" log line is not written that day.
                    bool syncTime = (now.Hour == _syncHour && _lastSyncDateTime.Date != now.Date);

                    if (syncTime || cycleSinced)
                    {
                        _lastSyncDateTime = now;
                        // The seven data bytes are day, month, year offset, weekday, hour, minute
                        // and second, all taken from the local clock at the moment of sending.
                        packet = new Packet(this, _hwAddress
                            , (byte)DeviceAPSminiPlusReader.RequestTypes.SetDateTime
                            , new byte[7]);
                        packet.TxData[0] = (byte)now.Day;
                        packet.TxData[1] = (byte)now.Month;
                        // The year goes out as an offset from 2000 in one byte, e.g. 2024 is sent
                        // as 24.
                        packet.TxData[2] = (byte)(now.Year - 2000);
                        // This day-of-week table runs Monday = 1 through Sunday = 7.
                        switch (now.DayOfWeek)
                        {
                            case System.DayOfWeek.Monday: packet.TxData[3] = 0x01; break;
                            case System.DayOfWeek.Tuesday: packet.TxData[3] = 0x02; break;
                            case System.DayOfWeek.Wednesday: packet.TxData[3] = 0x03; break;
                            case System.DayOfWeek.Thursday: packet.TxData[3] = 0x04; break;
                            case System.DayOfWeek.Friday: packet.TxData[3] = 0x05; break;
                            case System.DayOfWeek.Saturday: packet.TxData[3] = 0x06; break;
                            case System.DayOfWeek.Sunday: packet.TxData[3] = 0x07; break;
                        }
                        packet.TxData[4] = (byte)now.Hour;
                        packet.TxData[5] = (byte)now.Minute;
                        packet.TxData[6] = (byte)now.Second;

                        if (syncTime)
                        {
                            _logFile.Add(new APS400LogItem(EventLevel.Information
                                , this, string.Format("{0} - time synchronized", ToString())));
                        }
                    }
                    else if (_lastCommandWasStatusCommand)
                    {
                        // Print frames are taken before general commands, and only one frame is
                        // taken per call.
                        lock (_printCommands)
                        {
                            if (_printCommands.Count > 0)
                            {
                                packet = _printCommands[0];
                                _printCommands.RemoveAt(0);
                            }
                        }

                        if (packet == null)
                        {
                            lock (_commands)
                            {
                                if (_commands.Count > 0)
                                {
                                    packet = _commands[0]; _commands.RemoveAt(0);
                                }
                            }
                        }
                        // A queued SetDateTime has its timestamp rewritten at send time, so the
                        // reader gets the current time rather than the time the command was
                        // queued; broadcasts (address 0) keep their data.
                        if (packet != null && packet.TxType == (byte)RequestTypes.SetDateTime && packet.Address > 0)
                        {
                            now = DateTime.Now;
                            packet.TxData[0] = (byte)now.Day;
                            packet.TxData[1] = (byte)now.Month;
                            packet.TxData[2] = (byte)(now.Year - 2000);
                            switch (now.DayOfWeek)
                            {
                                case System.DayOfWeek.Monday: packet.TxData[3] = 0x01; break;
                                case System.DayOfWeek.Tuesday: packet.TxData[3] = 0x02; break;
                                case System.DayOfWeek.Wednesday: packet.TxData[3] = 0x03; break;
                                case System.DayOfWeek.Thursday: packet.TxData[3] = 0x04; break;
                                case System.DayOfWeek.Friday: packet.TxData[3] = 0x05; break;
                                case System.DayOfWeek.Sunday: packet.TxData[3] = 0x07; break;
                                case System.DayOfWeek.Saturday: packet.TxData[3] = 0x06; break;
                            }
                            packet.TxData[4] = (byte)now.Hour;
                            packet.TxData[5] = (byte)now.Minute;
                            packet.TxData[6] = (byte)now.Second;
                        }
                    }

                    // With no queued work the status commands are polled in a round-robin, and the
                    // pointer wraps modulo the current array length.
                    if (packet == null)
                    {
                        // GetStatus carries two data bytes whose second byte is 0x03 in online
                        // mode and 0x02 in standalone mode. Other polls carry no data.
                        if (_statusCommands[_statusCommandsPointer] == RequestTypes.GetStatus)
                        {
                            if (_onlineAuthorization)
                            {
                                packet = new Packet(this, _hwAddress
                                    , (byte)_statusCommands[_statusCommandsPointer]
                                    , new byte[] { 0x01, 0x03 });
                            }
                            else
                            {
                                packet = new Packet(this, _hwAddress
                                    , (byte)_statusCommands[_statusCommandsPointer]
                                    , new byte[] { 0x01, 0x02 });
                            }
                        }
                        else
                        {
                            packet = new Packet(this, _hwAddress, (byte)_statusCommands[_statusCommandsPointer], new byte[0]);
                        }
                        _statusCommandsPointer++;
                        // With two entries the pointer runs 0, 1, 0, 1. A byte is enough because
                        // the array holds at most a few request types.
                        _statusCommandsPointer = (byte)(_statusCommandsPointer % _statusCommands.Length);
                        _lastCommandWasStatusCommand = true;
                    }
                    else
                    {
                        // A queued command or a time sync clears the flag, so the following call
                        // sends a poll before any further queued work.
                        _lastCommandWasStatusCommand = false;
                    }
                }

                // newPacket stays null for any other PacketType, and the Attempt assignment below
                // would then throw.
                switch (packetType)
                {
                    case PacketType.Standard8Bits:
                    case PacketType.Dialog:
                        // The generic packet is copied into the framing class that matches the
                        // line's packet type, with the same address, type and data.
                        newPacket = new PacketAnet(this, packet.Address, packet.TxType, packet.TxData);
                        break;
                    case PacketType.Advanced8Bits:
                        newPacket = new PacketAsimp(this, packet.Address, packet.TxType, packet.TxData);
                        break;
                }

                // Carrying the attempt number over lets Timeout see how often this command has
                // already been tried.
                newPacket.Attempt = packet.Attempt;
                _lastTxTime = DateTime.Now;
            }

            if (newPacket != null)
            {
                // After four idle polls in a row the poll delay goes up to 1000 ms; any other
                // frame resets it to 20 ms. CommDelay only takes these values when
                // EnableAutoDelayChange is on and is otherwise kept at 20.
                if (newPacket.TxType == (byte)RequestTypes.GetStatus ||
                    newPacket.TxType == (byte)RequestTypes.GetEvent)
                {
                    if (_idleCounter < 4) _idleCounter++;
                }
                else
                {
                    _idleCounter = 0;
                }

                if (_idleCounter >= 4)
                {
                    CommDelay = 1000;
                }
                else
                {
                    CommDelay = 20;
                }
            }

            return newPacket;
        }

        /// <summary>
        /// Clears all nine completion slots, then queues the firmware version request and reads of
        /// parameters 6, 7, 8, 9, 11 and 13. The firmware reply in turn either requests 38 and 39
        /// or marks their slots done.
        /// </summary>
        public override void ReadLicenses()
        {
            for (int i = 0; i < _licenceStatus.Length; i++)
            {
                _licenceStatus[i] = false;
            }
            // Type 0xFF is GetFirmwareVersion, sent with no data.
            byte[] data = new byte[] { 0, 0xBB, _systemID, _hwAddress, 0xFF };
            SetCommand(data, 0, 0, false);
            data = new byte[] { 0, 0xBB, _systemID, _hwAddress
                , (byte)RequestTypes.ReadCfgByte, 6 };
            SetCommand(data, 0, 0, false);
            // Reusing one array for several calls works because SetCommand copies the bytes after
            // the header into a new array for each packet.
            data[5] = 7;
            SetCommand(data, 0, 0, false);
            data[5] = 8;
            SetCommand(data, 0, 0, false);
            data[5] = 9;
            SetCommand(data, 0, 0, false);
            data[5] = 11;
            SetCommand(data, 0, 0, false);
            data[5] = 13;
            SetCommand(data, 0, 0, false);
        }

        public override void SetPacket(Packet packet)
        {
            base.SetPacket(packet);

            // Any reply at all, even one of an unknown type, resets the lost-event count.
            _commLostCounter = 0;

            // When the first response arrives after a disconnect, the reader clock is set and the
            // licence and hardware data are queued for reading again.
            if (!_connected)
            {
                _connected = true;
                StatusChanged();
                DateTime now = DateTime.Now;
                // The frame has the 0x00 0xBB header, SystemID, address and type, followed by the
                // same seven SetDateTime bytes that GetPacket builds. SetCommand then queues it
                // like any other command.
                byte[] data = new byte[12];
                data[0] = 0;
                data[1] = 0xBB;
                data[2] = SystemID;
                data[3] = HWAddress;
                data[4] = (byte)RequestTypes.SetDateTime;
                data[5] = (byte)now.Day;
                data[6] = (byte)now.Month;
                data[7] = (byte)(now.Year - 2000);
                switch (now.DayOfWeek)
                {
                    case System.DayOfWeek.Monday: data[8] = 0x01; break;
                    case System.DayOfWeek.Tuesday: data[8] = 0x02; break;
                    case System.DayOfWeek.Wednesday: data[8] = 0x03; break;
                    case System.DayOfWeek.Thursday: data[8] = 0x04; break;
                    case System.DayOfWeek.Friday: data[8] = 0x05; break;
                    case System.DayOfWeek.Sunday: data[8] = 0x07; break;
                    case System.DayOfWeek.Saturday: data[8] = 0x06; break;
                }
                data[9] = (byte)now.Hour;
                data[10] = (byte)now.Minute;
                data[11] = (byte)now.Second;
                SetCommand(data, 0, 0, false);

                ReadLicenses();
            }

            // Cleared on every response, so DeleteEvent is only sent straight after an Event
            // reply.
            _eventRead = false;
            if (Enum.IsDefined(typeof(ResponseTypes), (ResponseTypes)packet.RxType))
            {
                switch ((ResponseTypes)packet.RxType)
                {
                    #region case Event

                    case ResponseTypes.Event:
                        // An event is 14 bytes: the ID, date bytes starting at index 1, the card
                        // UID stored in reverse in bytes 5..12, and seconds in byte 13.
                        if (packet.RxData.Length == 14)
                        {
                            byte eventId = packet.RxData[0];
                            byte[] uid = new byte[8];
                            // The UID is reversed: RxData[12] becomes uid[0] and RxData[5] becomes
                            // uid[7]. The date is decoded from the bytes starting at index 1.
                            for (int i = 0; i < uid.Length; i++) uid[i] = packet.RxData[12 - i];
                            byte seconds = packet.RxData[13];
                            Event e = new Event(this, _systemID, _hwAddress
                                , eventId, uid, APS400.DeviceInterface.Event.DateTimeFromAPSminiPlusEventBytes(packet.RxData, 1), seconds);
                            // Raises the event to the base class subscribers before the
                            // upload-finished log line is written.
                            Event(e);

                            //add user data upload finished event
                            if (e.EventID == (byte)EventTypes.RemoteAccessRightsDownloaded)
                            {
                                _logFile.Add(new APS400LogItem(EventLevel.Information
                                    , this, string.Format("User data upload finished: APS mini Plus reader (SystemID {0}, Reader address {1})"
                                    , SystemID.ToString()
                                    , HWAddress.ToString())));
                            }
                        }
                        else
                        {
                            string data = string.Empty;
                            // The whole payload is written as hex so the bad frame can be seen in
                            // the log.
                            for (int i = 0; i < packet.RxData.Length; i++) data += packet.RxData[i].ToString("X2");
                            _logFile.Add(new APS400LogItem(EventLevel.Warning, this
                                , string.Format("{0} - invalid response data length (type = 0x{1}, data = \"{2}\")"
                                , ToString(), packet.RxType.ToString("X2"), data)));
                        }
                        // Even an event of the wrong length is marked read, so it is deleted
                        // rather than fetched forever.
                        _eventRead = true;

                        // Any Event reply ends the idle slowdown, so further archived events are
                        // fetched at the fast rate.
                        CommDelay = 20;
                        _idleCounter = 0;

                        break;

                    #endregion

                    #region case OnlineAuthorization

                    case ResponseTypes.OnlineAuthorization:
                        // Bytes 0..7 are the UID, 8..9 a little-endian code, 10 the key code and
                        // 11 the type flags; bit 0x10 takes priority over 0x01 when deciding
                        // whether the code is a user code or a service code.
                        if (packet.RxData.Length < 12)
                        {
                            LogInvalidResponseLength(packet);
                            break;
                        }
                        byte[] uidAuth = new byte[8];
                        // Unlike the Event and Status replies, this UID is copied in wire order
                        // without reversing.
                        for (int i = 0; i < uidAuth.Length; i++) uidAuth[i] = packet.RxData[i];
                        ushort serviceCode = 0;
                        ushort userCode = 0;
                        byte type = packet.RxData[11];
                        if ((type & 0x10) == 0x10)
                        {
                            // Example: RxData[8] = 0x34 and RxData[9] = 0x12 give 0x1234 = 4660.
                            // With neither flag bit set, both codes stay 0.
                            userCode = (ushort)(packet.RxData[8] + packet.RxData[9] * 256);
                        }
                        else if ((type & 0x01) == 0x01)
                        {
                            serviceCode = (ushort)(packet.RxData[8] + packet.RxData[9] * 256);
                        }
                        AuthRequest authReq = new AuthRequest(this, SystemID, HWAddress,
                           uidAuth, DateTime.Now, packet.RxData[10]
                           , type, serviceCode, userCode);

                        // Keeps the request and its arrival time so AuthResult can log how long
                        // the answer took.
                        _lastAuthRequest = authReq;
                        _authRequestDateTime = DateTime.Now;
                        _authRequestProcesing = true;

                        // The answer comes back later through AuthResult, which queues the reply
                        // frame to the reader.
                        AuthRequest(authReq);
                        break;

                    #endregion

                    #region case Plan

                    case ResponseTypes.Plan:
                        string plan = string.Empty;
                        for (int i = 0; i < packet.RxData.Length; i++) plan += packet.RxData[i].ToString("X2");
                        break;

                    #endregion

                    #region case Status

                    case ResponseTypes.Status:
                        // Byte 0 is the card status and byte 9 the module status; events and
                        // callbacks fire only when one of them changes.
                        if (packet.RxData.Length < 11)
                        {
                            LogInvalidResponseLength(packet);
                            break;
                        }
                        bool statusChanged = false;
                        // The delay reset and idle-counter reset happen only when a byte actually
                        // changes, so steady polling still slows down to 1000 ms.
                        if (ModuleStatus != packet.RxData[9])
                        {
                            ModuleStatus = packet.RxData[9];
                            CommDelay = 20;
                            _idleCounter = 0;
                            statusChanged = true;
                            Debug.WriteLine(string.Format("{0} module status: {1}", _hwAddress, packet.RxData[9].ToString("X2")));
                        }
                        if (CardStatus != packet.RxData[0])
                        {
                            CardStatus = packet.RxData[0];
                            CommDelay = 20;
                            _idleCounter = 0;
                            statusChanged = true;
                            Debug.WriteLine(string.Format("{0} card status: {1}", _hwAddress, packet.RxData[0].ToString("X2")));
                        }
                        if (statusChanged)
                        {
                            Debug.WriteLine(string.Format("{0} status changed {1}", _hwAddress, 0));
                            ((APSAdministrator.DeviceStatus.DeviceNetworkReaderStatus)d)
                                .FromAPSminiPlusStatusBytes(packet.RxData[0], packet.RxData[9]);
                            DeviceStatusChanged();

                            Debug.WriteLine(string.Format("{0} status changed {1}", _hwAddress, 1));
                            // Sends this system's full status block to StatusData, built from
                            // every matching reader through GetACSStatus.
                            StatusChanged();

                            Debug.WriteLine(string.Format("{0} status changed {1}", _hwAddress, 2));
                            // Module bit 0x80 means card data is present; the UID in bytes 1..8 is
                            // reversed before being converted to a 64-bit card number.
                            if ((packet.RxData[9] & 0x80) == 0x80)
                            {
                                Debug.WriteLine(string.Format("{0} status changed {1}", _hwAddress, 3));
                                PermissionStatuses status = PermissionStatuses.Unknown;
                                // Bit 0x02 alone is enough for Valid here, and bit 0x01 without
                                // 0x02 gives Invalid. With neither bit set, the status stays
                                // Unknown.
                                if ((packet.RxData[0] & 0x02) == 0x02) status = PermissionStatuses.Valid;
                                else if ((packet.RxData[0] & 0x01) == 0x01) status = PermissionStatuses.Invalid;
                                byte[] uid = new byte[8];
                                // uid[0] takes RxData[8] and uid[7] takes RxData[1]. On a
                                // little-endian machine, BitConverter therefore makes RxData[1]
                                // the most significant byte of the card number.
                                for (int i = 0; i < uid.Length; i++) uid[i] = packet.RxData[8 - i];
                                ulong cardNumber = BitConverter.ToUInt64(uid, 0);

                                Debug.WriteLine("STATUS CHANGED");

                                // Card reports fire only when the status bytes changed, so a
                                // repeated identical Status reply does not report the same card
                                // again.
                                CardFromStatus(this, SystemID, HWAddress, cardNumber, packet.RxData[10], status);
                                if (status == PermissionStatuses.Valid)
                                {
                                    PrintRequest request = new PrintRequest(this, SystemID, HWAddress, uid, packet.RxData[10]);
                                    // Only valid cards start a print request. Its commands come
                                    // back through PrintResult and go into the print queue.
                                    PrintRequest(request);
                                }
                            }
                        }
                        break;

                    #endregion

                    #region case FirmwareVersion

                    case ResponseTypes.FirmwareVersion:
                        if (packet.RxData.Length < 2)
                        {
                            LogInvalidResponseLength(packet);
                            break;
                        }

                        _firmwareVersionMajor = packet.RxData[0];
                        _firmwareVersionMinor = packet.RxData[1];
                        // Slot 5 marks the firmware version as known. Slots 6 and 7 are set below
                        // or by later Parameter replies 39 and 38.
                        _licenceStatus[5] = true;

                        // Firmware 1288 and newer also reports a hardware subtype (39) and a
                        // second licence byte (38); older firmware marks those two slots done so
                        // the licence set can be completed.
                        if (FirmwareVersion >= 1288)
                        {
                            byte[] data = new byte[] { 0, 0xBB, _systemID, _hwAddress
                                , (byte)RequestTypes.ReadCfgByte, 39 };
                            SetCommand(data, 0, 0, false);
                            data[5] = 38;
                            SetCommand(data, 0, 0, false);
                        }
                        else
                        {
                            _licenceStatus[6] = true;
                            _licenceStatus[7] = true;
                        }

                        break;

                    #endregion

                    #region case Parameter

                    case ResponseTypes.Parameter:
                        if (packet.RxData.Length < 2)
                        {
                            LogInvalidResponseLength(packet);
                            break;
                        }
                        string param = string.Empty;

                        // RxData[0] is the parameter number and RxData[1] its value. Each
                        // recognised number fills one licence slot.
                        switch (packet.RxData[0])
                        {
                            case 6:
                                param = string.Format("Serial Number [0] = {0}", packet.RxData[1]);
                                _sn[0] = packet.RxData[1];
                                _licenceStatus[0] = true;
                                break;
                            case 7:
                                param = string.Format("Serial Number [1] = {0}", packet.RxData[1]);
                                _sn[1] = packet.RxData[1];
                                _licenceStatus[1] = true;
                                break;
                            case 8:
                                param = string.Format("Serial Number [2] = {0}", packet.RxData[1]);
                                _sn[2] = packet.RxData[1];
                                _licenceStatus[2] = true;
                                break;
                            case 9:
                                param = string.Format("Serial Number [3] = {0}", packet.RxData[1]);
                                _sn[3] = packet.RxData[1];
                                _licenceStatus[3] = true;
                                break;
                            case 11:
                                _licence = packet.RxData[1];
                                param = "Licenses[1] = " + _licence.ToString("X2");
                                _licenceStatus[4] = true;
                                break;
                            case 13:
                                _hwType = packet.RxData[1];
                                // HWType is evaluated after _hwType is stored, so the log text
                                // shows the new type.
                                param = string.Format("Hardware Type = \"{0}\"", HWType);
                                _licenceStatus[8] = true;
                                break;
                            case 38:
                                _license2 = packet.RxData[1];
                                _licenceStatus[7] = true;
                                param = string.Format("Licenses[2] = \"{0}\"", _license2.ToString());
                                break;
                            case 39:
                                _hwSubType = packet.RxData[1];
                                _licenceStatus[6] = true;
                                param = string.Format("Hardware Subtype = \"{0}\"", _hwSubType.ToString());
                                break;
                            default:
                                param = "Param Nr." + packet.RxData[0].ToString()
                                    + " = " + packet.RxData[1].ToString();
                                break;

                        }
                        break;

                    #endregion

                    #region case NAK

                    case ResponseTypes.NAK:
                        string reqData = string.Empty;
                        // Logs the request that was refused, taking its type and data from the
                        // sent side of the packet.
                        for (int i = 0; i < packet.TxData.Length; i++) reqData += packet.TxData[i].ToString("X2");
                        _logFile.Add(new APS400LogItem(EventLevel.Warning, this
                            , string.Format("{0} - NAK received (request = {1}, data = {2})", ToString()
                            , ((RequestTypes)packet.TxType).ToString(), reqData)));

                        // Write-type requests refused by the reader raise event 101, a value
                        // outside EventTypes. Type 4 is checked by number because it is not in
                        // RequestTypes.
                        if (packet.TxType == (byte)RequestTypes.SetCard ||
                            packet.TxType == (byte)RequestTypes.SetCardPlus ||
                            packet.TxType == 4 ||
                            packet.TxType == (byte)RequestTypes.SetCardSmart ||
                            packet.TxType == (byte)RequestTypes.SetHoliday || 
                            packet.TxType == (byte)RequestTypes.SetPlan ||
                            packet.TxType == (byte)RequestTypes.SendCfgByte ||
                            packet.TxType == (byte)RequestTypes.SetDateTime)
                        {
                            Event e = new Event(this);
                            e.DeviceID = HWAddress;
                            e.EventID = 101;
                            e.EventDateTime = DateTime.Now;
                            e.SystemID = SystemID;
                            Event(e);
                        }
                        break;

                    #endregion
                }

                // The device summary is built only once all nine licence slots have been filled:
                // 0..3 serial, 4 licence, 5 firmware, 6 subtype, 7 licence2, 8 hardware type.
                // LogLicenseInfo resets the flag so the summary is produced again.
                if (!_licenceInfoLogged)
                {
                    bool res = true;
                    for (int i = 0; i < _licenceStatus.Length; i++)
                    {
                        if (!_licenceStatus[i])
                        {
                            res = false;
                            break;
                        }
                    }

                    if (res)
                    {
                        _licenceInfoLogged = true;
                        // Firmware as major * 256 + minor, the same value FirmwareVersion returns.
                        int version = _firmwareVersionMajor * 256 + _firmwareVersionMinor;
                        string desc = string.Empty;

                        if ((_licence & 0x01) == 0x01) desc = "MLE = True";
                        else desc = "MLE = False";
                        if ((_licence & 0x02) == 0x02) desc += ", MLA = True";
                        else desc += ", MLA = False";
                        if ((_licence & 0x04) == 0x04) desc += ", MLC = True";
                        else desc += ", MLC = False";
                        if ((_licence & 0x08) == 0x08) desc += ", NDW = True";
                        else desc += ", NDW = False";
                        if ((_licence & 0x10) == 0x10) desc += ", VIS = True";
                        else desc += ", VIS = False";
                        if ((_licence & 0x20) == 0x20) desc += ", ST = True";
                        else desc += ", ST = False";
                        if ((_licence & 0x40) == 0x40) desc += ", OPN = True";
                        else desc += ", OPN = False";
                        if ((_licence & 0x80) == 0x80) desc += ", GS = True";
                        else desc += ", GS = False";
                        if ((_license2 & 0x01) == 0x01) desc += ", GT = True";
                        else desc += ", GT = False";
                        if ((_license2 & 0x02) == 0x02) desc += ", DV = True";
                        else desc += ", DV = False";
                        if ((_license2 & 0x04) == 0x04) desc += ", ONLINE = True";
                        else desc += ", ONLINE = False";
                        // The HiT flag is only honoured on firmware 1291 or newer; when it is set,
                        // GetPacket stops all polling of this device.
                        if ((_license2 & 0x08) == 0x08 && version >= 1291)
                        {
                            desc += ", HiT = True";

                            _isHiT = true;
                            StatusChanged();
                        }
                        else { desc += ", HiT = False"; _isHiT = false; }

                        if ((_license2 & 0x10) == 0x10) desc += ", HTP = True";
                        else desc += ", HTP = False";
                        if ((_license2 & 0x20) == 0x20) desc += ", HEA = True";
                        else desc += ", HEA = False";
                        if ((_license2 & 0x40) == 0x40) desc += ", PM = True";
                        else desc += ", PM = False";
                        if ((_license2 & 0x80) == 0x80) desc += ", CR = True";
                        else desc += ", CR = False";

                        // The maximum ID count depends on the hardware type and the firmware; the
                        // order of the checks matters, e.g. type 67 on firmware below 1291 gets
                        // 748, not 10000.
                        ushort maxId = 0;
                        // Examples: type 31 on firmware 1290 gets 2000, but on 1289 it falls to
                        // the firmware check and gets 748. Type 222 gets 0 only from 1291 on and
                        // 748 below.
                        if (_hwType == 22) maxId = 0;
                        else if (_hwType == 47 || _hwType == 48 || _hwType == 147 || _hwType == 148)
                            maxId = 748;
                        else if (_hwType == 31 && (_firmwareVersionMajor * 256 + _firmwareVersionMinor >= 1290))
                            maxId = 2000;
                        else if ((_firmwareVersionMajor * 256 + _firmwareVersionMinor) < 1291)
                            maxId = 748;
                        else if (_hwType == 67 || _hwType == 167) maxId = 10000;
                        else if (_hwType == 222) maxId = 0;
                        else maxId = 2000;

                        // The serial number goes big-endian, and maxId little-endian, e.g. 2000 is
                        // sent as 0xD0, 0x07.
                        byte[] recData = new byte[] { 0x01, _firmwareVersionMajor
                                , _firmwareVersionMinor, (byte)_hwType
                                , (byte)((SerialNumber >> 24) & 0xFF)
                                , (byte)((SerialNumber >> 16) & 0xFF)
                                , (byte)((SerialNumber >> 8) & 0xFF)
                                , (byte)((SerialNumber) & 0xFF)
                                , _licence, _license2 
                                , (byte)(maxId & 0xFF), (byte)((maxId & 0xFF00) >>  8), _hwSubType};

                        // The block is handed on before the HiT check, so even a device whose
                        // polling is stopped reports its configuration once.
                        ConfigurationRead(recData);

                        //We dont need recive events from HIT product line
                        if (_isHiT)
                        {
                            _logFile.Add(new APS400LogItem(EventLevel.Error, this, string.Format(
                                "{0} - device SN {1} belongs to \"HiT\" product line. " +
                                "APS Server cannot operate with such devices," +
                                " the communication was stopped.",
                                ToString(), SerialNumberHex, _firmwareVersionMajor,
                                _firmwareVersionMinor.ToString("00"), desc, DeviceTypeName)));

                            // HiT devices return before the information log and the online-licence
                            // check.
                            return;
                        }

                        _logFile.Add(new APS400LogItem(EventLevel.Information
                            , this, string.Format("{0} - device information " +
                            "(Hardware = {5}, Firmware Version = {2}.{3}, Serial Number = {1}, {4})"
                            , ToString(), SerialNumberHex, _firmwareVersionMajor
                            , _firmwareVersionMinor.ToString("00"), desc, DeviceTypeName)));


                        // The online licence check runs only once per summary, so it runs again
                        // after LogLicenseInfo or after a reconnect starts a fresh licence read.
                        if (_onlineAuthorization)
                        {
                            // Online mode without the ONLINE licence bit drops back to standalone
                            // for the rest of the session.
                            if ((_license2 & 0x04) == 0)
                            {
                                // missing online license
                                _logFile.Add(new APS400LogItem(EventLevel.Error, this, ToString()
                                    + " - missing license ONLINE, authorization will be processed standalone"));
                                _onlineAuthorization = false;
                            }
                        }
                    }
                }
            }

        }

        public override void Timeout(Packet packet)
        {
            // The base class handles the timeout first; the code below then decides between
            // retrying and dropping the packet.
            base.Timeout(packet);

            // GetEvent (0x01) and GetStatus (0x51) polls are never retried, since the round-robin
            // sends them again anyway; other commands are requeued up to attempt 5.
            if (packet.Attempt < 5 && packet.TxType != 0x01 && packet.TxType != 0x51)
            {
                _logFile.Add(new APS400LogItem(EventLevel.Warning, this, string.Format("{0} - response timed out, packet 0x{1}, attempt: {2}"
                    , ToString(), packet.TxType.ToString("X02")
                    , packet.Attempt)));
                packet.ClearRxBuffer();

                byte[] data = packet.GetTxCommandAsBytes();
                byte[] command = new byte[data.Length + 3];
                // The packet is rebuilt into the 0x00 0xBB SystemID frame that SetCommand accepts;
                // a retry goes to the front of its queue, ahead of the commands queued after it.
                command[0] = 0x00; command[1] = 0xBB;  command[2] = _systemID;
                for (int i = 0; i < data.Length; i++) command[i + 3] = data[i];

                // A command first sent with attempt 0 can be requeued as attempts 1 through 5.
                // Attempt 5 is dropped on its next timeout, giving at most six sends.
                SetCommand(command, packet.Attempt + 1, 0, false);
            }
            else
            {
                _logFile.Add(new APS400LogItem(EventLevel.Error, this, string.Format(""
                    + "{0} - response timed out, packet removed, packet 0x{1}, attempt: {2}"
                    , ToString(), packet.TxType.ToString("X02")
                    , packet.Attempt)));
                // Write-type commands that fail for good report event 101, the same as a NAK does.
                if (packet.TxType == (byte)RequestTypes.SetCard ||
                    packet.TxType == (byte)RequestTypes.SetCardPlus ||
                    packet.TxType == 4 ||
                    packet.TxType == (byte)RequestTypes.SetCardSmart ||
                    packet.TxType == (byte)RequestTypes.SetHoliday ||
                    packet.TxType == (byte)RequestTypes.SetPlan ||
                    packet.TxType == (byte)RequestTypes.SendCfgByte ||
                    packet.TxType == (byte)RequestTypes.SetDateTime)
                {
                    Event e = new Event(this);
                    e.DeviceID = HWAddress;
                    e.EventID = 101;
                    e.EventDateTime = DateTime.Now;
                    e.SystemID = SystemID;
                    Event(e);
                }
            }

            // Every timeout counts, retried or not, so GetDeviceStatus reports Problems after
            // enough of them. Timeouts alone never clear _connected.
            _commLostCounter++;
        }

        public override DeviceStatus GetDeviceStatus()
        {
            DeviceStatus status;
            // Example with the limit at 5: counts 0 to 4 give Connected and 5 gives Problems. Any
            // reply resets the count to 0.
            if (!_connected) status = DeviceStatus.Disconnected;
            else if (_commLostCounter < _maxCommLostEvents) status = DeviceStatus.Connected;
            else status = DeviceStatus.Problems;

            return status;
        }

        public override void Error(Packet packet)
        {
            base.Error(packet);

            // Example with the limit at 5: the error that would make the count 6 caps it at 5 and
            // marks the device disconnected. Earlier timeouts add to the same count.
            _commLostCounter++;
            // The counter is capped at the maximum, so the device is only marked disconnected
            // after more errors than the limit allows.
            if (_commLostCounter > _maxCommLostEvents)
            {
                _commLostCounter = _maxCommLostEvents;
                if (_connected)
                {
                    _connected = false;
                }
            }
            // Status is published after every error, even when the connection state did not
            // change.
            StatusChanged();
        }

        public override void Disconnected()
        {
            base.Disconnected();
            // Publishes status only on the transition to disconnected, so repeated calls do not
            // send duplicate status blocks.
            if (_connected)
            {
                _connected = false;
                StatusChanged();
            }
        }

        public static bool IsCardEvent(int eventId)
        {
            // An ID not defined in EventTypes is never a card event. DoorAjar counts among the
            // listed events even though it is a door event.
            return (Enum.IsDefined(typeof(EventTypes), eventId) &&
                    (eventId == (int)EventTypes.Valid ||
                     eventId == (int)EventTypes.Invalid ||
                     eventId == (int)EventTypes.Unknown ||
                     eventId == (int)EventTypes.PINAlarm ||
                     eventId == (int)EventTypes.PINInvalid ||
                     eventId == (int)EventTypes.ServiceMode_IDDeleted ||
                     eventId == (int)EventTypes.ServiceMode_IDInserted ||
                     eventId == (int)EventTypes.SingleCardAdded ||
                     eventId == (int)EventTypes.SingleCardDeleted ||
                     eventId == (int)EventTypes.DoorAjar ||
                     eventId == (int)EventTypes.PINChanged ||
                     eventId == (int)EventTypes.IDExpired ||
                     eventId == (int)EventTypes.Invalid_ExpiredID ||
                     eventId == (int)EventTypes.TimeAPBAlarm ||
                     eventId == (int)EventTypes.ZoneAPBAlarm ||
                     eventId == (int)EventTypes.CardAlarm ||
                     eventId == (int)EventTypes.RemoteCommandWithID ||
                     eventId == (int)EventTypes.Invalid_Disabled ||
                     eventId == (int)EventTypes.InvalidRollingCode ||
                     eventId == (int)EventTypes.PermanentStrikeReleaseAfterDoubleCardReadStopDenied ||
                     eventId == (int)EventTypes.Invalid_LowValidityIndex ||
                     eventId == (int)EventTypes.PermanentStrikeReleaseAfterDoubleCardReadStartDenied ||
                     eventId == (int)EventTypes.PermanentStrikeReleaseAfterDoubleCardReadStarted ||
                     eventId == (int)EventTypes.PermanentStrikeReleaseAfterDoubleCardReadStopped ||
                     eventId == (int)EventTypes.Invalid_BeforeValidityOfPermission ||
                     eventId == (int)EventTypes.CannotReadDataFromSector ||
                     eventId == (int)EventTypes.InvalidKeyA_ReadData ||
                     eventId == (int)EventTypes.CannotWriteDataToSector ||
                     eventId == (int)EventTypes.InvalidKeyA_WriteData ||
                     eventId == (int)EventTypes.Invalid_CustomerId ||
                     eventId == (int)EventTypes.Invalid_SiteId ||
                     eventId == (int)EventTypes.DuressPIN ||
                     eventId == (int)EventTypes.OnlineAuthorization_AuthorizingPreviousID ||
                     eventId == (int)EventTypes.OnlineAuthorization_Timeout ||
                     eventId == (int)EventTypes.OnlineAuthorization_UnexpectedResult ||
                     eventId == (int)EventTypes.OnlineAuthorization_UnsupportedResult ||
                     eventId == (int)EventTypes.InvalidRollingCode));
        }

        public override bool IsCardEvent(Event e)
        {
            // Converts the event's ID to int and uses the same list as the static overload.
            return IsCardEvent((int)e.EventID);
        }

        public override bool SetCommand(byte[] command, int attempt,
            long commandId, bool priority)
        {
            bool res = false;
            // A command must start with 0x00 0xBB and the SystemID; address 0 is a broadcast and
            // is accepted only for the BroadcastTypes.
            if (command[0] == 0x00 && command[1] == 0xBB && command.Length > 4)
            {
                // Returns true whenever the SystemID and address match, even if the type is then
                // rejected and logged. Frames for other addresses or systems return false and are
                // not queued.
                if (command[2] == _systemID && command[3] == _hwAddress)
                {
                    res = true;
                    byte txType = command[4];
                    byte[] txData = new byte[command.Length - 5];
                    for (int i = 0; i < txData.Length; i++) txData[i] = command[i + 5];
                    // The bytes after the five-byte header become the packet data, so a five-byte
                    // frame gives an empty data array.
                    Packet packet = new Packet(this, _hwAddress, txType, txData); packet.Attempt = attempt;
                    if (Enum.IsDefined(typeof(RequestTypes), (RequestTypes)packet.TxType))
                    {
                        if (packet.TxType == (byte)RequestTypes.Print)
                        {
                            lock (_printCommands)
                            {
                                CommDelay = 20;
                                _idleCounter = 0;
                                // Print retries go to the front of the print queue; new print
                                // frames go to the end.
                                if (attempt > 0) _printCommands.Insert(0, packet);
                                else _printCommands.Add(packet);
                            }
                        }
                        else
                        {
                            bool priorityCommand = false;
                            // On IO22 hardware the card, plan, holiday and config writes and reads
                            // are accepted as true but dropped without being queued.
                            if (HardwareSubType == HardwareSubTypes.IO22__)
                            {
                                if (txType == (byte)RequestTypes.SetCard ||
                                    txType == (byte)RequestTypes.SetCardPlus ||
                                    txType == 4 ||
                                    txType == (byte)RequestTypes.SetPlan ||
                                    txType == (byte)RequestTypes.SetDateTime ||
                                    txType == (byte)RequestTypes.GetCard ||
                                    txType == (byte)RequestTypes.SetHoliday ||
                                    txType == 13 ||
                                    txType == (byte)RequestTypes.SendCfgByte ||
                                    txType == (byte)RequestTypes.GetPlan ||
                                    txType == (byte)RequestTypes.GetHoliday ||
                                    txType == (byte)RequestTypes.SetCardSmart ||
                                    txType == (byte)RequestTypes.DeleteCardSmart)
                                {
                                    priorityCommand = true;
                                }
                            }

                            if (!priorityCommand)
                            {
                                lock (_commands)
                                {
                                    CommDelay = 20;
                                    _idleCounter = 0;
                                    // Retries, SendCommand with subcommand 2 or 5, and all
                                    // online-authorization replies jump to the front of the
                                    // queue.
                                    if (attempt > 0) _commands.Insert(0, packet);
                                    else if (packet.TxType == 0x54)// SendCommand
                                    {
                                        if ((packet.TxData[0] == 0x02) || (packet.TxData[0] == 0x05))
                                            _commands.Insert(0, packet);
                                        else _commands.Add(packet);
                                    }
                                    else if (packet.TxType == 0x86) // Online autorization
                                        _commands.Insert(0, packet);
                                    else _commands.Add(packet);
                                }
                            }
                        }
                    }
                    else
                    {
                        _logFile.Add(new APS400LogItem(EventLevel.Warning
                            , this, string.Format("{0} - invalid command (type = 0x{1})"
                            , ToString(), packet.TxType.ToString("X02"))));
                    }
                }
                else if (command[2] == _systemID && command[3] == 0x00)
                {
                    res = true;
                    byte txType = command[4];
                    byte[] txData = new byte[command.Length - 5];
                    for (int i = 0; i < txData.Length; i++) txData[i] = command[i + 5];
                    // Broadcasts are built with address 0 and, unlike addressed commands, leave
                    // the poll delay and idle counter as they are.
                    Packet packet = new Packet(this, 0, txType, txData); packet.Attempt = attempt;
                    if (Enum.IsDefined(typeof(BroadcastTypes), (BroadcastTypes)packet.TxType))
                    {
                        lock (_commands)
                        {
                            if (attempt > 0) _commands.Insert(0, packet);
                            else _commands.Add(packet);
                        }
                    }
                    else
                    {
                        _logFile.Add(new APS400LogItem(EventLevel.Warning
                            , this, string.Format("{0} - invalid broadcast (type = 0x{1})"
                            , ToString(), packet.TxType.ToString("X02"))));
                    }
                }
            }
            return res;
        }

        public override string ToString()
        {
            // Used as the prefix of every log line this device writes.
            return string.Format("APS mini Plus Device (System ID = {0}, HW Address = {1})"
                , _systemID, _hwAddress);
        }

        private void LogInvalidResponseLength(Packet packet)
        {
            // Writes the whole received payload as hex so that a short frame can be seen in the
            // log.
            string data = string.Empty;
            for (int i = 0; i < packet.RxData.Length; i++) data += packet.RxData[i].ToString("X2");
            _logFile.Add(new APS400LogItem(EventLevel.Warning, this
                , string.Format("{0} - invalid response data length (type = 0x{1}, data = \"{2}\")"
                , ToString(), packet.RxType.ToString("X2"), data)));
        }

        public void StatusChanged()
        {
            // An empty array (no line set) means nothing is sent to StatusData.
            byte[] status = GetACSStatus();

            if (status.Length > 0) StatusData(status);
        }

        public override byte[] GetACSStatus()
        {
            if (_line != null)
            {
                // The status block is 146 bytes: a header, then StatusByte1 at index address+9 and
                // StatusByte2 at address+73; readers on every line with the same SystemID are
                // included, and addresses above 72 would overflow it.
                byte[] status = new byte[146];

                status[0] = (byte)0x03;
                status[1] = SystemID;
                List<CommunicationLine> externalLines = new List<CommunicationLine>();
                if (GetLinesRequets != null)
                {
                    externalLines = GetLinesRequets(this, SystemID);
                }

                foreach (CommunicationLine line in externalLines)
                {
                    foreach (Device dev in line.Devices)
                    {
                        if (dev is DeviceAPSminiPlusReader &&
                            (dev as DeviceAPSminiPlusReader).SystemID == SystemID)
                        {
                            // Example: a reader at address 5 writes StatusByte1 to index 14 and
                            // StatusByte2 to index 78. Readers on this device's own line are
                            // written after the external ones and overwrite them at the same
                            // address.
                            status[dev.HWAddress + 9] = (dev as DeviceAPSminiPlusReader).StatusByte1;
                            status[dev.HWAddress + 9 + 64] = (dev as DeviceAPSminiPlusReader).StatusByte2;
                        }
                    }
                }

                foreach (Device dev in _line.Devices)
                {
                    if (dev is DeviceAPSminiPlusReader &&
                        (dev as DeviceAPSminiPlusReader).SystemID == SystemID)
                    {
                        status[dev.HWAddress + 9] = (dev as DeviceAPSminiPlusReader).StatusByte1;
                        status[dev.HWAddress + 9 + 64] = (dev as DeviceAPSminiPlusReader).StatusByte2;
                    }
                }
                return status;
            }
            else
            {
                return new byte[0];
            }
        }

        public override void PrintResult(PrintRequest r)
        {
            // Each print command is wrapped in a Print frame for this reader and queued in order.
            // The print queue is drained before the general queue.
            if (r.Commands != null)
            {
                for (int i = 0; i < r.Commands.Commands.Count; i++)
                {
                    byte[] buffer = new byte[r.Commands.Commands[i].Length + 5];
                    buffer[0] = 0x00; buffer[1] = 0xBB; buffer[2] = SystemID; buffer[3] = HWAddress;
                    buffer[4] = (byte)RequestTypes.Print;
                    for (int j = 0; j < r.Commands.Commands[i].Length; j++)
                    {
                        buffer[j + 5] = r.Commands.Commands[i][j];
                    }

                    SetCommand(buffer, 0, 0, false);
                }
            }
        }

        public override void AuthResult(AuthRequest r)
        {
            // Clearing the pending request before queuing the reply; the reply is sent as 8 card
            // bytes followed by the result and its flags.
            _lastAuthRequest = null;
            // After clearing the pending request, the reply frame needs at least eight bytes in
            // r.CardCode.
            _authRequestProcesing = false;

            // Result
            //0 = Invalid (no combination)
            //1 = Valid(fully authorized)
            //2 = Invalid + additional pinBOX
            //3 = Unknown(no internet connection to authorize)
            //
            // Result flags
            //bit 0 - Keypad available(1)
            //      - no Keypad available(0)
            //bit 1 - supervisor's pin as opposite of keyRight(0)
            //bit 6 - PIN checked(1)
            //      - no pin checked(0)
            //bit 7 - PIN valid(1)
            //      - PIN invalid(0)
            SetCommand(new byte[] { 0x00, 0xBB, _systemID, _hwAddress, (byte)RequestTypes.OnlineAuthorization
                , r.CardCode[0], r.CardCode[1], r.CardCode[2], r.CardCode[3]
                , r.CardCode[4], r.CardCode[5], r.CardCode[6], r.CardCode[7]
                , (byte)r.Result, (byte)r.ResultFlags}
                , 0, 0, false);
            PermissionStatuses status;
            // Result 1 maps to Valid and 3 to Unknown; every other value, including 2, maps to
            // Invalid.
            if (r.Result == 1) status = PermissionStatuses.Valid;
            else if (r.Result == 3) status = PermissionStatuses.Unknown;
            else status = PermissionStatuses.Invalid;

            Debug.WriteLine("AUTH RESULT");
            CardFromStatus(this, _systemID, _hwAddress, r.Uid, (byte)r.KeyCode, status);
            // Measured from the most recent authorization request, since _authRequestDateTime is
            // overwritten each time a request arrives.
            TimeSpan tsResponseTime = DateTime.Now - _authRequestDateTime;

            _logFile.Add(new APS400LogItem(EventLevel.Information
                , this, string.Format("{0} - online authorization request: {1}, response: {2}, time: {3}ms, service = {4}"
                , ToString(), r.ToString(), r.Result, tsResponseTime.TotalMilliseconds
                , r.ServiceResponse)));
        }

        #endregion
    }
}
