/*
 * Drives one card reader on a polled line: it builds outgoing request packets, decodes the
 * reader's status replies into events, and tracks whether the reader is still answering. GetPacket
 * is the transmit side. It sends at most one packet every 200 ms and alternates between status
 * requests and commands that SetCommand has queued in _commands. SetPacket, Timeout, Error and
 * Disconnected are the receive side. They share _connected, _commLostCounter and the cached
 * _status byte, so each reply is compared with the previous one and raises an event only for bits
 * that changed. GetDeviceStatus and StatusToXml read that same state.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using APS400.BaseTypes;
using APS400.LogFile;
using APSAdministrator.DeviceStatus;
using APS400.DeviceInterface;

namespace APS400.DeviceInterface
{
    public class DeviceAPSminiReader : Device
    {
        // kody udalosti z APSminiReaderu
        public enum APSminiEvents
        {
            Connected = 0x00,       // 0x00 - connected
            Valid = 0x01,           // 0x01 - vstup karty - platn 
            Unknown = 0x03,         // 0x03 - vstup karty - neznm 
            Input1On = 0x04,        // 0x04 - zapnut vstup 1
            Input1Off = 0x05,       // 0x05 - vypnut vstup 1
            Input2On = 0x06,        // 0x06 - zapnut vstup 2 (otevn dve)
            Input2Off = 0x07,       // 0x07 - vypnut vstup 2
            Tamper = 0x08,          // 0x08 - otevn kryt etky
            DoorAjar = 0x09,        // 0x09 - poplach nechtn otevench dve                                           
            ForcedDoor = 0x0A,      // 0x0A - vloupn dvee                                           
            DoorAjarOK = 0x2F,      // 0x2F - zavenj dvee                                           
            Relay1On = 0x40,        // 0x40 - zapnout rel 1                                       
            Relay1Off = 0x41,       // 0x41 - vypnut rel 1
            CommunicationLost = 0x42,   // 0x42 - ztrata komunikace s etkou (vyvol aplikace pC)
            ForcedDoorOK = 0x44,        // 0x44 - zavenj vloupn dve           
            TamperOK = 0xF8,            // 0xF8 - zavenj kryt etky
            Disconnected = 0xFF,    // 0xFF - udlost systmov disconnect - vyvolv si sm syself (ale ne z etky)
        }

        // pkazy pro APSminiReader
        public enum APSminiRequests
        {
            SetCard = 0x00,         // 0x00 - zadn kart do retzce
            Reset = 0x01,           // 0x01 - resetova etku (zadne relatn stavy) 
            StatusRequest = 0x51,   // 0x51 - dotaz na stav etky (200ms)                                           
            SendCfgByte = 0x52,     // 0x52 - zpis konfiguran bajt etky                                           
            ReadCfgByte = 0x53,     // 0x53 - ten konfiguran bajt etky       
            SendCommand = 0x54,     // 0x54 - odeslat pes etku pkaz na ovldapc pole v KT417 (max 64 B (32 WORDu), protoe KT417 spolupracuje jen s jednou etkou)
        }

        /// <summary>
        /// True when the last packet GetPacket sent was a status request; only then may the next
        /// transmission take a queued command.
        /// </summary>
        private bool _lastCommandWasStatusCommand;
        private bool _connected;
        /// <summary>
        /// Counts failed exchanges (timeouts or errors) since the last reply; SetPacket resets it
        /// to 0, and Timeout and Error cap it at _maxCommLostEvents.
        /// </summary>
        private int _commLostCounter;
        private int _maxCommLostEvents = 3;
        // identifikace systmov
        private byte _systemID;
        /// <summary>
        /// Status byte from the last accepted reply; SetPacket compares each new reply with it to
        /// find the bits that changed.
        /// </summary>
        private byte _status;
        /// <summary>
        /// Queue of outgoing commands, filled by SetCommand and drained by GetPacket; both access
        /// it only inside lock(_commands).
        /// </summary>
        private List<Packet> _commands = new List<Packet>();
        /// <summary>
        /// Starts at MinValue, so the first GetPacket call always passes the 200 ms spacing check.
        /// </summary>
        private DateTime _lastTxTime = DateTime.MinValue;

        public int MaxCommLostEvents
        {
            get { return _maxCommLostEvents; }
            // Values of 1 or less are ignored silently and the previous limit stays, so the limit
            // is never below 2.
            set { if (value > 1) _maxCommLostEvents = value; }
        }

        public byte SystemID
        {
            get { return _systemID; }
            set { _systemID = value; }
        }

        // status je uloen pod jednotlivm bity
        #region Properties for all status bits
        public byte Status
        {
            get { return _status; }
            set { _status = value; }
        }
        /// <summary>
        /// Bit 0x01 of the cached status; SetPacket reports changes of this bit as Relay1On or
        /// Relay1Off.
        /// </summary>
        public bool LockReleased
        {
            get { return ((_status & 0x01) == 0x01); }
        }
        public bool Input2Closed
        {
            get { return ((_status & 0x02) == 0x02); }
        }
        /// <summary>
        /// Bit 0x04 of the cached status; SetPacket reports changes of this bit as Input1On or
        /// Input1Off.
        /// </summary>
        public bool DoorClosed
        {
            get { return ((_status & 0x04) == 0x04); }
        }
        public bool AlarmTamper
        {
            get { return ((_status & 0x08) == 0x08); }
        }
        public bool AlarmDoorAjar
        {
            get { return ((_status & 0x10) == 0x10); }
        }
        public bool AlarmForcedDoor
        {
            get { return ((_status & 0x20) == 0x20); }
        }
        public bool Connected
        {
            get { return _connected; }
        }
        #endregion

        public DeviceAPSminiReader(APS400LogFile logFile) : base(logFile)
        {

        }

        public override String GetDescription()
        {
            return String.Format("Device APSminiReader, HWAddress = {0}, bound on LineID = {1}, SystemID = {2}",
                HWAddress, LineID, _systemID);
        }

        /// <summary>
        /// Both attributes are optional. A value that does not parse, or one outside the byte range
        /// for SystemID, makes Convert throw, and that exception propagates before the base
        /// configuration is loaded.
        /// </summary>
        public override int LoadConfigurationNode(XmlNode cfg)
        {
            try
            {
                // nastaven system ID
                if (cfg.Attributes["SystemID"] != null)
                    _systemID = Convert.ToByte(cfg.Attributes["SystemID"].Value);
                if (cfg.Attributes["MaxCommLostEvents"] != null)
                    MaxCommLostEvents = Convert.ToInt32(cfg.Attributes["MaxCommLostEvents"].Value);
            }
            catch
            {
                throw;
            }
            // The base class loads the remaining settings; HWAddress, which GetDescription and
            // SetCommand use, is not set in this method.
            return base.LoadConfigurationNode(cfg);
        }

        // vytvoen xml klauzule odpovdajc aktuln situaci readeru
        public XmlElement StatusToXml(XmlDocument doc)
        {
            // Each value comes from the cached state and is written with bool.ToString, so the
            // attributes read "True" or "False".
            XmlElement elReader = doc.CreateElement("APSminiReader");
            elReader.SetAttribute("SystemID", _systemID.ToString());
            elReader.SetAttribute("ReaderID", _hwAddress.ToString());
            elReader.SetAttribute("Connected", _connected.ToString());
            elReader.SetAttribute("DoorClosed", DoorClosed.ToString());
            elReader.SetAttribute("LockReleased", LockReleased.ToString());
            elReader.SetAttribute("Input2Closed", Input2Closed.ToString());
            elReader.SetAttribute("DoorClosed", DoorClosed.ToString());
            elReader.SetAttribute("AlarmTamper", AlarmTamper.ToString());
            elReader.SetAttribute("AlarmDoorAjar", AlarmDoorAjar.ToString());
            elReader.SetAttribute("AlarmForcedDoor", AlarmForcedDoor.ToString());

            return elReader;
        }

        #region DEVICE INTERFACE METHODS
        /// <summary>
        /// Returns null when less than 200 ms has passed since the last transmission, so callers
        /// must handle a null result. With commands A and B queued, successive sends are: status,
        /// A, status, B, status, status.
        /// </summary>
        public override Packet GetPacket(PacketType packetType)
        {
            Packet packet = null;
            if (DateTime.Now > _lastTxTime.AddMilliseconds(200))
            {
                Packet cmdPacket = null;
                // A queued command is only taken right after a status request, so status polling
                // never stops even when many commands are waiting.
                if (_lastCommandWasStatusCommand)
                {
                    lock (_commands)
                    {
                        if (_commands.Count > 0)
                        {
                            cmdPacket = _commands[0];
                            _commands.RemoveAt(0);
                        }
                    }
                }

                // Either no command was due or the queue was empty, so a status request is sent
                // instead.
                if (cmdPacket == null)
                {
                    cmdPacket = new Packet(this, _hwAddress, (Byte)APSminiRequests.StatusRequest,
                        new Byte[] {0x01, 0x02});
                    _lastCommandWasStatusCommand = true;
                }
                else
                {
                    // A command went out, which forces the next send to be a status request.
                    _lastCommandWasStatusCommand = false;
                }

                // For a packet type not listed here, packet stays null, but the command has
                // already been dequeued and _lastTxTime is still updated below.
                switch (packetType)
                {
                    // balancovan / nevybran pedpis jsou obslueny stejn
                    case PacketType.Standard8Bits:
                    case PacketType.UnknownOrUnspecified:
                        packet = new PacketAnet(this, _hwAddress, cmdPacket.TxType, cmdPacket.TxData);
                        break;
                    // nett paket s postupnm pedpisem
                    case PacketType.Advanced8Bits:
                        packet = new PacketAsimp(this, _hwAddress, cmdPacket.TxType, cmdPacket.TxData);
                        break;
                }
                // The timestamp is taken after the packet is built, so the 200 ms spacing is
                // measured between successive sends, whether or not a reply arrived.
                _lastTxTime = DateTime.Now;
            }
            return packet;
        }

        /// <summary>
        /// Any reply proves the link works, so the failure counter is cleared before the reply type
        /// is checked. Replies of types other than 0xB5 only reach the base handler.
        /// </summary>
        public override void SetPacket(Packet packet)
        {
            base.SetPacket(packet);
            DateTime eventTime = DateTime.Now;
            _commLostCounter = 0;

            // vyberu se return paket
            switch (packet.RxType)
            {
                // last status from reader
                case 0xB5:
                    // RxData[9] carries the status bits that the properties above decode; RxData
                    // must therefore hold at least 11 bytes, because RxData[10] is also read.
                    Byte status = packet.RxData[9];

                    // Events for changed bits are raised only while the reader is already
                    // connected; the first reply after a disconnect only sets the baseline.
                    if (_connected)
                    {
                        // testujeme, jestli se zmnil stav nkterho readerovho vstupu a generujeme impulzy pro pslun I/O linky
                        if ((_status & 0x01) != (status & 0x01))
                        {
                            if ((status & 0x01) == 0x01)
                            {
                                Event eventObj = new Event(this, _systemID, _hwAddress,
                                    (Byte)DeviceAPSminiReader.APSminiEvents.Relay1On, null, eventTime);
                                Event(eventObj);
                            }
                            else
                            {
                                Event eventObj = new Event(this, _systemID, _hwAddress,
                                    (Byte)DeviceAPSminiReader.APSminiEvents.Relay1Off, null, eventTime);
                                Event(eventObj);
                            }
                        }
                        if ((_status & 0x02) != (status & 0x02))
                        {
                            if ((status & 0x02) == 0x02)
                            {
                                Event eventObj = new Event(this, _systemID, _hwAddress,
                                    (Byte)DeviceAPSminiReader.APSminiEvents.Input2On, null, eventTime);
                                Event(eventObj);
                            }
                            else
                            {
                                Event eventObj = new Event(this, _systemID, _hwAddress,
                                    (Byte)DeviceAPSminiReader.APSminiEvents.Input2Off, null, eventTime);
                                Event(eventObj);
                            }
                        }
                        if ((_status & 0x04) != (status & 0x04))
                        {
                            if ((status & 0x04) == 0x04)
                            {
                                Event eventObj = new Event(this, _systemID, _hwAddress,
                                    (Byte)DeviceAPSminiReader.APSminiEvents.Input1On, null, eventTime);
                                Event(eventObj);
                            }
                            else
                            {
                                Event eventObj = new Event(this, _systemID, _hwAddress,
                                    (Byte)DeviceAPSminiReader.APSminiEvents.Input1Off, null, eventTime);
                                Event(eventObj);
                            }
                        }
                        if ((_status & 0x08) != (status & 0x08))
                        {
                            if ((status & 0x08) == 0x08)
                            {
                                Event eventObj = new Event(this, _systemID, _hwAddress,
                                    (Byte)DeviceAPSminiReader.APSminiEvents.Tamper, null, eventTime);
                                Event(eventObj);
                            }
                            else
                            {
                                Event eventObj = new Event(this, _systemID, _hwAddress,
                                    (Byte)DeviceAPSminiReader.APSminiEvents.TamperOK, null, eventTime);
                                Event(eventObj);
                            }
                        }
                        if ((_status & 0x10) != (status & 0x10))
                        {
                            if ((status & 0x10) == 0x10)
                            {
                                // The card number is copied in reverse from RxData[8] down to
                                // RxData[1], so cardNumber[0] holds RxData[8].
                                Byte[] cardNumber = new Byte[8];
                                Byte cardLen = packet.RxData[10];
                                for (int i = 0; i < cardNumber.Length; i++)
                                    cardNumber[i] = packet.RxData[8 - i];
                                Event eventObj = new Event(this, _systemID, _hwAddress,
                                    (Byte)DeviceAPSminiReader.APSminiEvents.DoorAjar, cardNumber, eventTime);
                                Event(eventObj);
                            }
                            else
                            {
                                Event eventObj = new Event(this, _systemID, _hwAddress,
                                    (Byte)DeviceAPSminiReader.APSminiEvents.DoorAjarOK, null, eventTime);
                                Event(eventObj);
                            }
                        }
                        if ((_status & 0x20) != (status & 0x20))
                        {
                            if ((status & 0x20) == 0x20)
                            {
                                Event eventObj = new Event(this, _systemID, _hwAddress,
                                    (Byte)DeviceAPSminiReader.APSminiEvents.ForcedDoor, null, eventTime);
                                Event(eventObj);
                            }
                            else
                            {
                                Event eventObj = new Event(this, _systemID, _hwAddress,
                                    (Byte)DeviceAPSminiReader.APSminiEvents.ForcedDoorOK, null, eventTime);
                                Event(eventObj);
                            }
                        }
                        // testujeme vstup karty
                        if ((_status & 0x80) != (status & 0x80))
                        {
                            if ((status & 0x80) == 0x80)
                            {
                                // RxData[0] carries the card result; its low two bits decide the
                                // event below.
                                Byte eventID = packet.RxData[0];
                                Byte[] cardNumber = new Byte[8];
                                String strCardNumber = String.Empty;
                                Byte cardLen = packet.RxData[10];
                                for (int i = 0; i < cardNumber.Length; i++)
                                {
                                    cardNumber[i] = packet.RxData[8 - i];
                                    strCardNumber = cardNumber[i].ToString("X2") + strCardNumber;
                                }

                                // platn karta
                                if ((eventID & 0x03) == 0x01)
                                {
                                    Event eventObj = new Event(this, _systemID, _hwAddress,
                                        (Byte)DeviceAPSminiReader.APSminiEvents.Valid, cardNumber, eventTime, cardLen);
                                    Event(eventObj);
                                }
                                // neznm karta
                                else
                                {
                                    Event eventObj = new Event(this, _systemID, _hwAddress,
                                        (Byte)DeviceAPSminiReader.APSminiEvents.Unknown, cardNumber, eventTime, cardLen);
                                    Event(eventObj);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Reconnection raises only Connected. The current status is stored below
                        // without bit-change events, so alarms that are already active in this
                        // first reply are not reported.
                        _connected = true;
                        Event eventConnected = new Event(this, _systemID, _hwAddress,
                            (Byte)DeviceAPSminiReader.APSminiEvents.Connected, null, eventTime);
                        Event(eventConnected);
                    }
                    // Runs in both branches, so the next reply is always compared with this one.
                    _status = status;
                    break;
            }
        }

        /// <summary>
        /// With MaxCommLostEvents = 3, the fourth consecutive timeout or error without a reply
        /// marks the reader disconnected and raises CommunicationLost once.
        /// </summary>
        public override void Timeout(Packet packet)
        {
            base.Timeout(packet);
            // navc se zvyuje poet vpadk komunikace
            _commLostCounter++;
            if (_commLostCounter > _maxCommLostEvents)
            {
                // Clamping keeps the counter from growing without limit while it stays above zero,
                // so GetDeviceStatus keeps reporting a problem. Further failures re-enter this
                // branch but raise nothing, because _connected is already false.
                _commLostCounter = _maxCommLostEvents;      // uzaven pro uchovn neuritosti
                if (_connected)
                {
                    _connected = false;
                    Event eventObj = new Event(this, _systemID, _hwAddress,
                        (Byte)APSminiEvents.CommunicationLost, null, DateTime.Now, 0);
                    Event(eventObj);
                }
            }
        }

        /// <summary>
        /// Disconnected wins over the counter. Connected requires that no failure has occurred
        /// since the last reply, and one failed exchange is enough to give Problems.
        /// </summary>
        public override DeviceStatus GetDeviceStatus()
        {
            if (_connected == false)
            {
                return DeviceStatus.Disconnected;
            }
            if (_commLostCounter == 0)
            {
                return DeviceStatus.Connected;
            }
            return DeviceStatus.Problems;
        }

        /// <summary>
        /// Counts toward the same limit as Timeout, so a mix of errors and timeouts in a row also
        /// ends the connection.
        /// </summary>
        public override void Error(Packet packet)
        {
            base.Error(packet);
            // navc se zvyuje poet vpadk komunikace
            _commLostCounter++;
            if (_commLostCounter > _maxCommLostEvents)
            {
                _commLostCounter = _maxCommLostEvents;      // uzaven pro uchovn neuritosti
                if (_connected)
                {
                    // reader je odpojen
                    _connected = false;
                    Event eventObj = new Event(this, _systemID, _hwAddress,
                        (Byte)APSminiEvents.CommunicationLost, null, DateTime.Now, 0);
                    Event(eventObj);
                }
            }
        }

        /// <summary>
        /// Raises the Disconnected event instead of CommunicationLost and leaves _commLostCounter
        /// unchanged; only a later 0xB5 reply in SetPacket sets _connected again.
        /// </summary>
        public override void Disconnected()
        {
            base.Disconnected();
            if (_connected)
            {
                _connected = false;
                Event eventObj = new Event(this, _systemID, _hwAddress,
                    (Byte)APSminiEvents.Disconnected, null, DateTime.Now, 0);
                Event(eventObj);
            }
        }

        /// <summary>
        /// DoorAjar counts as a card event because SetPacket attaches the card number to it, as it
        /// does for Valid and Unknown.
        /// </summary>
        public override Boolean IsCardEvent(Event e)
        {
            return ((e.EventID == (Byte)APSminiEvents.Valid) ||
                    (e.EventID == (Byte)APSminiEvents.Unknown) ||
                    (e.EventID == (Byte)APSminiEvents.DoorAjar));
        }

        // nastaven pkazu pedanho readeru
        public override Boolean SetCommand(byte[] command, int attempt, long commandId, bool priority)
        {
            Boolean forMe = false;

            // struktura pkazu:
            // 00 AA SysID HW_ADDRESS CommandType CMD_1st_Parameter CMD_2nd_Parameter ...
            if ((command.Length > 4) && (command[0] == 0) && (command[1] == 0xAA) &&
                (command[2] == _systemID) && (command[3] == _hwAddress))           // snaha o zajmav kombinatoriku :-)
            {
                forMe = true;
                Byte txCommand = command[4];
                Byte[] txData = new Byte[command.Length - 5];
                for (int i = 0; i < txData.Length; i++)
                    txData[i] = command[i + 5];
                Packet devicePacket = new Packet(this, this.HWAddress, txCommand, txData);
                devicePacket.Attempt = attempt;
                // pro jistotu ovme platnost pkazu
                if (Enum.IsDefined(typeof(APSminiRequests), (APSminiRequests)devicePacket.TxType))
                {
                    lock (_commands)
                    {
                        // opakovane prikazy se vkladaji na zacatek
                        if (attempt > 0)
                        {
                            _commands.Insert(0, devicePacket);
                        }
                        else
                        {
                            _commands.Add(devicePacket);
                        }
                    }
                }
                else
                {
                    _logFile.Add(new APS400LogItem(EventLevel.Error,
                                                   this, "APSminiReader - invalid command (type = 0x" +
                                                   devicePacket.TxType.ToString("X2") + ")"));
                }
            }
            return forMe;
        }
        #endregion
    }
}
