/*
 * Provides the base behaviour for one addressed device on a communication line. It holds the
 * device's hardware address, its line ID, the execution timeout and a shared DeviceStatus, and it
 * reports problems through the supplied log file. Most virtual members here only log an "Abstract
 * method call" error and return a placeholder, so derived devices must override them. The
 * communication callbacks (SetPacket, Timeout, Error, Disconnected) update Status and raise
 * OnDeviceStatusChanged. After too many consecutive timeouts they raise OnReconnectRequest. The
 * remaining members are thin forwarders that raise their matching event when at least one handler
 * is attached.
 */
using System;
using System.Diagnostics;
using System.Xml;
using APS400.LogFile;
using APSAdministrator.DeviceStatus;

namespace APS400.DeviceInterface
{
    public class Device
    {
        protected byte _hwAddress;
        protected int _lineID;
        /// <summary>
        /// Timeout reconnects only when the counter goes above this value, so with 20 the reconnect
        /// happens on the 21st consecutive timeout.
        /// </summary>
        private int _maxTimeouts = 20;
        /// <summary>
        /// Counts timeouts since the last successful packet or the last reconnect, and is reset to
        /// 0 by both.
        /// </summary>
        private int _timeoutCounter;
        /// <summary>
        /// Stays 0 unless the configuration supplies a value; a present but unparsable attribute
        /// also leaves it 0, because TryParse writes 0 on failure.
        /// </summary>
        protected int _executionTimeout;
        /// <summary>
        /// Shared by every "Abstract method call" report, so it must be set before any of those
        /// methods run.
        /// </summary>
        protected APS400LogFile _logFile;
        //--------------------------------------
        public byte HWAddress
        {
            get { return _hwAddress; }
            set { _hwAddress = value; }
        }
        //--------------------------------------
        public int LineID
        {
            // Read-only from outside; only LoadConfigurationNode assigns it.
            get { return _lineID; }
        }
        //--------------------------------------
        public int TimeoutCounter
        {
            get { return _timeoutCounter; }
        }
        //--------------------------------------
        public int MaxTimeouts
        {
            get { return _maxTimeouts; }
        }
        //--------------------------------------
        public int ExecutionTimeout
        {
            get { return _executionTimeout; }
        }

        public virtual void LogLicenseInfo()
        {
            // The base version only records the call as an error; derived devices provide the real
            // behaviour.
            _logFile.Add(new APS400LogItem(EventLevel.Error, this, "Abstract method call (LogLicenseInfo)"));
        }
        //--------------------------------------
        public APS400LogFile LogFile
        {
            get { return _logFile; }
        }
        //--------------------------------------
        protected APSAdministrator.DeviceStatus.DeviceStatus d = new APSAdministrator.DeviceStatus.DeviceStatus();
        //--------------------------------------
        public Device(APS400LogFile logFile)
        {
            // A null log file is accepted here, but the first base method that logs would then
            // throw NullReferenceException.
            _logFile = logFile;
        }
        //--------------------------------------
        public Device(APS400LogFile logFile, byte hwAddress) : this(logFile)
        {
            _hwAddress = hwAddress;
        }

        //--------------------------------------
        public virtual string GetDescription()
        {
            _logFile.Add(new APS400LogItem(EventLevel.Error, this, "Abstract method call (GetDescription)"));
            
            // The generic description is still returned after logging, so callers always get a
            // usable string.
            return string.Format("GeneralDevice, HWAddress = {0}, bind to LineID = {1}", HWAddress, LineID);
        }
        //--------------------------------------
        public virtual int LoadConfigurationNode(XmlNode cfg)
        {
            // Cleared first so that a missing HWAddress, which throws before LineID is read,
            // leaves the line ID at 0 rather than a stale value.
            _lineID = 0;

            // byte.Parse throws on non-numeric text and on values outside 0 to 255, so an address
            // of "300" fails with OverflowException.
            if (cfg.Attributes["HWAddress"] != null) _hwAddress = byte.Parse(cfg.Attributes["HWAddress"].Value);
            else throw new Exception("Attribute \"HWAddress\" not found.");

            // Optional attribute; when it is absent, the previously held timeout is kept.
            if (cfg.Attributes["ExecutionTimeout"] != null)
                int.TryParse(cfg.Attributes["ExecutionTimeout"].Value, out _executionTimeout);

            // Parsed as a byte although the field is an int, so line IDs above 255 throw.
            if (cfg.Attributes["LineID"] != null) _lineID = byte.Parse(cfg.Attributes["LineID"].Value);
            else throw new Exception("Attribute \"LineID\" not found.");

            // The caller receives the line ID so it can bind this device to that line.
            return _lineID;
        }
        //--------------------------------------
        public virtual Packet GetPacket(BaseTypes.PacketType packetType)
        {
            // The error is logged, but a default packet for the requested protocol is still built
            // and returned.
            _logFile.Add(new APS400LogItem(EventLevel.Error, this, "Abstract method call (GetPacket)"));

            Packet p = null;
            switch (packetType)
            {
                // Standard8Bits and ACS share the same packet layout.
                case BaseTypes.PacketType.Standard8Bits:
                case BaseTypes.PacketType.ACS:
                    // Each packet is built with this device as owner, the device's address and
                    // fixed command bytes.
                    p = new PacketAnet(this, _hwAddress, 0x01, new byte[] { 0x01, 0x02 });
                    break;

                case BaseTypes.PacketType.Advanced8Bits:
                    p = new PacketAsimp(this, _hwAddress, 0x01, new byte[] { 0x01, 0x02 });
                    break;

                case BaseTypes.PacketType.Text_JA121T:
                    p = new PacketTextJA121(this, _hwAddress, PacketTextJA121.RequestTypes.STATE, null, null);
                    break;

                case BaseTypes.PacketType.CRT571:
                    // HWAddress returns _hwAddress, so this uses the same value as the other
                    // cases.
                    p = new PacketCRT571(this, HWAddress, 0x31, 0x30, null);
                    break;
            }

            // Packet types not listed in the switch leave p null, so callers must handle a null
            // packet.
            return p;
        }
        //--------------------------------------
        public APSAdministrator.DeviceStatus.DeviceStatus Status
        {
            // Starts as the instance created with the object; derived classes may replace it
            // through the protected setter, and DeviceStatusChanged serialises whatever instance
            // is current.
            get { return d; }
            protected set { d = value; }
        }
        //--------------------------------------
        public virtual APSAdministrator.DeviceStatus.DeviceStatus GetDeviceStatus()
        {
            _logFile.Add(new APS400LogItem(EventLevel.Error, this, "Abstract method call (GetDeviceStatus)"));
            // Returns the shared Disconnected value, not this device's own Status.
            return APSAdministrator.DeviceStatus.DeviceStatus.Disconnected;
        }
        //--------------------------------------
        public virtual bool DataQueueEmpty
        {
            // The base device never reports an empty queue.
            get { return false; }
        }
        //--------------------------------------
        public virtual bool SetCommand(byte[] command, int attempt, long commandId, bool priority)
        {
            _logFile.Add(new APS400LogItem(EventLevel.Error, this, "Abstract method call (SetCommand)"));
            // Returning false tells the caller the command was not accepted.
            return false;
        }
        //--------------------------------------
        public virtual void SetPacket(Packet packet)
        {
            // Only consecutive timeouts count, so any received packet starts the count again from
            // 0.
            _timeoutCounter = 0;

            // Changed is cleared before the assignment, so a true value afterwards reflects this
            // assignment and not a leftover flag.
            Status.Changed = false;
            Status.CommunicationStatus = APSAdministrator.DeviceStatus.DeviceStatus.CommunicationStatuses.Ok;
            // Subscribers are notified only when the status actually changed, so repeated Ok
            // packets raise no event.
            if (Status.Changed) DeviceStatusChanged();
        }
        //--------------------------------------
        public void Reconnect()
        {
            // Only raises the request; the actual reconnection is left to whoever handles
            // OnReconnectRequest.
            if (OnReconnectRequest != null) OnReconnectRequest(this, EventArgs.Empty);
        }
        //--------------------------------------
        public virtual void Timeout(Packet packet)
        {
            // Goes only to debug listeners, not to the log file.
            Debug.WriteLine("*** timeout ***");

            Status.Changed = false;
            Status.CommunicationStatus = APSAdministrator.DeviceStatus.DeviceStatus.CommunicationStatuses.Timeout;
            if (Status.Changed) DeviceStatusChanged();

            // Example: after 20 timeouts the counter is 20; the 21st makes it 21, which is above
            // 20, so it resets to 0 and Reconnect fires once.
            _timeoutCounter++;
            if (_timeoutCounter > _maxTimeouts)
            {
                _timeoutCounter = 0;
                Reconnect();
            }
        }
        //--------------------------------------
        public virtual void Error(Packet packet)
        {
            Status.Changed = false;
            Status.CommunicationStatus = APSAdministrator.DeviceStatus.DeviceStatus.CommunicationStatuses.Error;
            if (Status.Changed) DeviceStatusChanged();
        }
        //--------------------------------------
        public virtual void Disconnected()
        {
            Status.Changed = false;
            // A disconnect is reported with the same Error status as a packet error, so
            // subscribers cannot tell the two apart from the status alone.
            Status.CommunicationStatus = APSAdministrator.DeviceStatus.DeviceStatus.CommunicationStatuses.Error;
            if (Status.Changed) DeviceStatusChanged();
        }
        //--------------------------------------
        public virtual bool IsCardEvent(Event e)
        {
            // The base class cannot classify events, so it reports none as card events.
            _logFile.Add(new APS400LogItem(EventLevel.Error, this, "Abstract method call (IsCardEvent)"));
            return false;
        }
        //--------------------------------------
        public virtual void ReadLicenses()
        {
            _logFile.Add(new APS400LogItem(EventLevel.Error, this, "Abstract method call (ReadLicenses)"));
        }

        /// <summary>
        /// Raised by Event for every device event forwarded to subscribers.
        /// </summary>
        public event Event.EventEventHandler                         OnEvent;
        //--------------------------------------
        public event CardFromStatusEventHandler OnCardFromStatus;
        //--------------------------------------
        public event CardDataEventHandler OnUpdateCrtCardData;
        //--------------------------------------
        public void UpdateCrtCardData(CardData data)
        {
            // Does nothing when no handler is attached; the card data is passed on unchanged with
            // this device as sender.
            if (OnUpdateCrtCardData != null) OnUpdateCrtCardData(this, data);
        }

        //--------------------------------------
        public virtual void Event(Event e)
        {
            // Derived classes can override this to filter or enrich events before they reach
            // OnEvent.
            if (OnEvent != null) OnEvent(this, e);
        }
        //--------------------------------------
        public virtual void CardFromStatus(object sender, int systemId, int moduleId, ulong uid, byte keyCode, PermissionStatuses permissionStatus)
        {
            // Forwards the caller-supplied sender rather than this, unlike the other forwarders.
            if (OnCardFromStatus != null) OnCardFromStatus(sender, systemId, moduleId, uid, keyCode, permissionStatus);
        }
        //--------------------------------------
        public event UpdateDatabaseControlCommandStatusEventHandler OnUpdateDatabaseControlCommandStatus;
        //--------------------------------------
        public void UpdateDatabaseControlCommandStatus(long commandID, int status, int? param3 = null)
        {
            // param3 defaults to null, so handlers must accept a missing third value.
            if (OnUpdateDatabaseControlCommandStatus != null) OnUpdateDatabaseControlCommandStatus(this, commandID, status, param3);
        }

        //--------------------------------------
        public event AuthRequest.AuthRequestEventHandler OnAuthRequest;
        //--------------------------------------
        public virtual void AuthRequest(AuthRequest r)
        {
            // Raises OnAuthRequest for the authorisation request; the reply comes back through
            // AuthResult, which derived devices override.
            if (OnAuthRequest != null) OnAuthRequest(this, r);
        }
        //--------------------------------------
        public virtual void AuthResult(AuthRequest r)
        {
            _logFile.Add(new APS400LogItem(EventLevel.Error, this, "Abstract method call (AuthResult)"));
        }

        //--------------------------------------
        public event PrintRequest.PrintRequestEventHandler OnPrintRequest;
        //--------------------------------------
        public virtual void PrintRequest(PrintRequest r)
        {
            // Raises OnPrintRequest; the outcome is delivered through PrintResult, which derived
            // devices override.
            if (OnPrintRequest != null) OnPrintRequest(this, r);
        }
        //--------------------------------------
        public virtual void PrintResult(PrintRequest r)
        {
            _logFile.Add(new APS400LogItem(EventLevel.Error, this, "Abstract method call (PrintResult)"));
        }
        //--------------------------------------
        public event EventHandler OnReconnectRequest;
        //--------------------------------------
        public event StatusEventHandler OnStatusData;
        //--------------------------------------
        public event StatusEventHandler OnConfigurationRead;
        //--------------------------------------
        public event DeviceStatusDataEventHandler OnDeviceStatusChanged;
        //--------------------------------------
        public virtual void StatusData(byte[] data)
        {
            // The raw status bytes are passed on unparsed.
            if (OnStatusData != null) OnStatusData(this, data);
        }
        //--------------------------------------
        protected void DeviceStatusChanged()
        {
            // The payload is a snapshot taken from Status.ToByteArray at the moment of raising,
            // together with this device's address.
            if (OnDeviceStatusChanged != null) OnDeviceStatusChanged(this, new BaseTypes.DeviceStatusData(0, HWAddress, Status.ToByteArray()));
        }
        //--------------------------------------
        public virtual void ConfigurationRead(byte[] data)
        {
            // The raw configuration bytes are passed to subscribers unchanged.
            if (OnConfigurationRead != null) OnConfigurationRead(this, data);
        }
        //--------------------------------------
        public virtual byte[] GetACSStatus()
        {
            _logFile.Add(new APS400LogItem(EventLevel.Error, this, "Abstract method call (GetACSStatus)"));
            // Returns an empty array rather than null, so callers can test Length safely; the
            // other Get methods below behave the same way.
            return new byte[] { };
        }
        //--------------------------------------
        public virtual byte[] GetRegisters()
        {
            _logFile.Add(new APS400LogItem(EventLevel.Error, this, "Abstract method call (GetRegisters)"));
            return new byte[] { };
        }
        //--------------------------------------
        public virtual byte[] GetTimers()
        {
            _logFile.Add(new APS400LogItem(EventLevel.Error, this, "Abstract method call (GetTimers)"));
            return new byte[] { };
        }

        //--------------------------------------
        public virtual byte[] GetEZSStatus()
        {
            _logFile.Add(new APS400LogItem(EventLevel.Error, this, "Abstract method call (GetEZS)"));
            return new byte[] { };
        }

        //--------------------------------------
        public virtual byte[] GetGroupCountersLo()
        {
            _logFile.Add(new APS400LogItem(EventLevel.Error, this, "Abstract method call (GetGroupCountersLo)"));
            return new byte[] { };
        }

        //--------------------------------------
        public virtual byte[] GetGroupCountersHi()
        {
            _logFile.Add(new APS400LogItem(EventLevel.Error, this, "Abstract method call (GetGroupCountersHi)"));
            return new byte[] { };
        }

        //--------------------------------------
        public virtual byte[] GetUserCountersLo()
        {
            _logFile.Add(new APS400LogItem(EventLevel.Error, this, "Abstract method call (GetUserCountersLo)"));
            return new byte[] { };
        }

        //--------------------------------------
        public virtual byte[] GetUserCountersHi()
        {
            _logFile.Add(new APS400LogItem(EventLevel.Error, this, "Abstract method call (GetUserCountersHi)"));
            return new byte[] { };
        }

        //--------------------------------------
        public virtual void SetCardFromStatus(int systemID, int moduleId, ulong uid, byte keyCode, PermissionStatuses permissionStatus)
        {
        }
        //--------------------------------------
        public virtual void ServerTimerTick()
        {
        }
        //--------------------------------------
        public override string ToString()
        {
            // Shows the address as a decimal byte value, for example "Device (HW Address = 5)".
            return string.Format("Device (HW Address = {0})", _hwAddress);
        }
        //--------------------------------------
    }
}
