/*
 * Drives one serial port as a communication line that sends one packet at a time and waits for its
 * reply or a timeout. Open configures and opens the port, then starts a worker thread running
 * Loop, which takes the next packet from GetPacket, writes its bytes in the framing its type needs
 * and watches the response timeout. Received bytes reach the current packet through
 * _port_DataReceived, fired by the port or, under Mono, called from Loop; a finished reply raises
 * _OnPacket and sets _canSend so Loop sends the next packet. Close stops the loop, aborts the
 * thread and releases the port.
 */
using System;
using System.Threading;
using System.IO.Ports;
using System.Xml;  // XmlNode
using APS400.BaseTypes;  // PacketType
using APS400.LogFile;

namespace APS400.DeviceInterface
{
    /// <summary>
    /// Provides implementation of communication line using serial port (COM). Supports both 8 and 9 bits transmission model.
    /// </summary>
    public class SerialLine : CommunicationLine
    {
        // Variables
        private Packet _packet;
        /// <summary>
        /// Null while closed or after a failed open; Open returns at once while it is set.
        /// </summary>
        private SerialPort _port;
        private Thread _thread;
        private int _baudRate = 9600;
        private string _portName = @"COM1";
        // Mono's SerialPort has no ReceivedBytesThreshold, DiscardNull and ParityReplace (they throw)
        // and never raises DataReceived, so under Mono the loop reads the port itself.
        private static readonly bool _mono = Type.GetType("Mono.Runtime") != null;

        // Properties
        /// <summary>
        /// Baud rate.
        /// </summary>
        public int BaudRate
        {
            get { return _baudRate; }
            set { _baudRate = value; }
        }
        /// <summary>
        /// Port name.
        /// </summary>
        public string PortName
        {
            get { return _portName; }
            set { _portName = value; }
        }

        // Constructors
        /// <summary>
        /// Creates serial communication line.
        /// </summary>
        /// <param name="lineID">Unique ID for communication line instance.</param>
        public SerialLine(byte lineID, APS400LogFile logFile)
            : base(lineID, logFile)
        {
        }
        /// <summary>
        /// Creates serial communication line.
        /// </summary>
        public SerialLine()
        {
        }

        // Methods
        /// <summary>
        /// Gets the description of configuration. Method is used to write the description of communication line to the log (configuration, reconfiguration).
        /// </summary>
        /// <returns>Description of communication line.</returns>
        public override string GetDescription()
        {
            return String.Format("Communication line COM (ID = {0}, PortName = {1}, BaudRate = {2}, ProtocolType = {3})", LineID.ToString(), _portName, _baudRate.ToString(), Packet.GetDescription(PacketType));
        }
        /// <summary>
        /// Creates, opens and make all other initialization stuff related to communication line.
        /// </summary>
        public override void Open()
        {
            try
            {
                // Returning here leaves the existing port and thread as they are, so a second Open
                // starts nothing new.
                if (_port != null)
                    return;

                _logFile.Add(new APS400LogItem(EventLevel.Information, this, @"Communication line (ID = " + LineID.ToString() + @") - opening (Port Name = " + _portName + ", Baud Rate = " + _baudRate + ", Protocol Type = " + Packet.GetDescription(_packetType) + ")"));

                base.Open();

                _port = new SerialPort();
                _port.PortName = _portName;
                _port.BaudRate = _baudRate;
                // Every setting is made before Open. Parity is the only one that depends on the
                // protocol, and Standard9Bits alone leaves it at the default because Loop switches it
                // between Mark and Space for each frame.
                _port.RtsEnable = false;
                _port.DataBits = 8;
                _port.StopBits = StopBits.One;
                _port.Handshake = Handshake.None;
                if (!_mono)
                {
                    // A threshold of 1 makes DataReceived fire as soon as any byte arrives;
                    // DiscardNull false and ParityReplace 0 keep zero bytes and stop bytes with
                    // parity errors from being replaced.
                    _port.ReceivedBytesThreshold = 1;
                    _port.DiscardNull = false;
                    _port.ParityReplace = 0;
                }

                switch (_packetType)
                {
                    case PacketType._9bits:
                        _port.Parity = Parity.None;
                        break;
                    case PacketType.Advanced8Bits:
                        _port.Parity = Parity.Even;
                        break;
                    case PacketType.Text_JA121T:
                    case PacketType.Standard8Bits:
                    case PacketType.CRT571:
                        _port.Parity = Parity.None;
                        break;
                    case PacketType.Standard9Bits:
                        break;

                    default:
                        // Thrown inside the try, so an unknown type ends in the catch below like
                        // any other open failure.
                        throw new NotImplementedException(String.Format(@"Unknown packet type (""{0}"")", _packetType.ToString()));
                }

                _port.DataReceived += new SerialDataReceivedEventHandler(_port_DataReceived);
                _port.ErrorReceived += new SerialErrorReceivedEventHandler(_port_ErrorReceived);
                _port.Open();
                // Paired with ReRegisterForFinalize in Close, which runs only while the port is
                // open.
                GC.SuppressFinalize(_port.BaseStream);

                Status = CommunicationLineStatus.Opened;
                _logFile.Add(new APS400LogItem(EventLevel.Information, this, @"Communication line (ID = " + LineID.ToString() + @") - opened"));
                // Lets Loop send the first packet.
                _canSend = true;
            }
            catch (Exception ex)
            {
                // The port object is dropped and the fault handler is told, but the sender thread
                // below still starts.
                _port = null;
                _logFile.Add(new APS400LogItem(EventLevel.Error, this, @"Communication line (ID = " + LineID.ToString() + @") - open exception: " + ex.Message));
                _OnFault(this, null);
            }

            // Created after the try, so it runs whether or not the port opened.
            _thread = new Thread(new ThreadStart(Loop));
            _thread.Name = "APS 400 sender thread";
            _thread.Start();
        }
        /// <summary>
        /// Terminates the communication.
        /// </summary>
        public override void Close()
        {
            Status = CommunicationLineStatus.Closing;
            _logFile.Add(new APS400LogItem(EventLevel.Information, this, @"Communication line (ID = " + LineID.ToString() + @") - closing, packets sent = " + _txCounter.ToString() + ", packets received = " + _rxCounter.ToString()));
            _stop = true;
            // Waits at most a quarter of _lineRestartDelay, polling every 10 ms, for Loop to see
            // _stop and set _stopped; a 2 s delay allows 500 ms. The thread is aborted afterwards
            // either way.
            DateTime time = DateTime.Now.AddTicks(_lineRestartDelay.Ticks / 4);
            while (!_stopped && DateTime.Now < time)
            {
                Thread.Sleep(10);
            }
            if (_thread != null)
            {
                lock (_thread)
                {
                    _thread.Abort();
                    _thread = null;
                }
            }
            // Both flags are cleared so the loop started by a later Open does not stop at once.
            _stop = false;
            _stopped = false;
            if (_port != null)
            {
                lock (_port)
                {
                    // Errors while closing are ignored, and the finally drops the port so the next
                    // Open creates a new one.
                    try
                    {
                        if (_port.IsOpen)
                            GC.ReRegisterForFinalize(_port.BaseStream);
                        _port.Close();
                        _port.DataReceived -= new SerialDataReceivedEventHandler(_port_DataReceived);
                        _port.ErrorReceived -= new SerialErrorReceivedEventHandler(_port_ErrorReceived);
                        _port.Dispose();
                    }
                    catch
                    {
                    }
                    finally
                    {
                        _port = null;
                    }
                }
            }
            base.Close();

            Status = CommunicationLineStatus.Closed;
            _logFile.Add(new APS400LogItem(EventLevel.Information, this, @"Communication line (ID = " + LineID.ToString() + @") - closed"));
        }
        /// <summary>
        /// Configures the communication line from a configuration XML node (XML node have to contain list of devices).
        /// </summary>
        /// <param name="cfg">Configuration XML node.</param>
        /// <returns>Count of configured devices.</returns>
        public override int LoadConfigurationNode(XmlNode cfg)
        {
            try
            {
                // Both attributes are required; a missing one throws, and int.Parse throws on a
                // non-numeric baud rate. The rest of the node goes to the base method.
                if (cfg.Attributes[@"PortName"] != null)
                    PortName = cfg.Attributes[@"PortName"].Value;
                else
                    throw new Exception(@"Attribute ""PortName"" not found.");
                if (cfg.Attributes[@"BaudRate"] != null)
                    BaudRate = int.Parse(cfg.Attributes[@"BaudRate"].Value);
                else
                    throw new Exception(@"Attribute ""BaudRate"" not found.");

                return base.LoadConfigurationNode(cfg);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Loops the sending/receiving process.
        /// </summary>
        private void Loop()
        {
            // _thread is this worker itself, assigned before Start, so the test holds until it is
            // aborted; the normal exit is the _stop check below.
            while (_thread.IsAlive)
            {
                if (_stop)
                {
                    _stopped = true;
                    return;
                }
                // Under Mono DataReceived never fires, so each pass polls for waiting bytes, about
                // once a millisecond.
                if (_mono && _port != null && _port.IsOpen && _port.BytesToRead > 0)
                    _port_DataReceived(_port, null);
                if (_canSend)
                {
                    try
                    {
                        // Cleared before sending, so only a reply, a timeout or an empty queue
                        // turns sending back on.
                        _canSend = false;

                        // A null packet means nothing is queued; sending is re-enabled and the
                        // queue is asked again on the next pass.
                        _packet = GetPacket(_packetType);
                        if (_packet == null)
                        {
                            _canSend = true;
                        }
                        else
                        {
                            // GetTxBytes resets the packet's receive buffer, stamps TxTime and
                            // marks it Sent, which starts the timeout clock checked below.
                            byte[] tmpTxBytes = _packet.GetTxBytes();
                            // Leftover bytes from earlier traffic are dropped so they are not
                            // appended to the new packet's reply.
                            _port.DiscardInBuffer();
                            _port.DiscardOutBuffer();
                            switch (_packetType)
                            {
                                case PacketType.Standard8Bits:
                                    _port.Write(tmpTxBytes, 0, tmpTxBytes.Length);
                                    break;
                                case PacketType.Advanced8Bits:
                                    _port.Write(tmpTxBytes, 0, tmpTxBytes.Length);
                                    break;
                                case PacketType._9bits:
                                    // The base Packet returns null; this logs it, and the Write
                                    // then throws into the catch below.
                                    if (tmpTxBytes == null)
                                    {
                                        _logFile.Add(new APS400LogItem(EventLevel.Error, this, "NULL"));
                                    }
                                    _port.Write(tmpTxBytes, 0, tmpTxBytes.Length);
                                    break;
                                case PacketType.Standard9Bits:
                                    // The parity bit serves as a ninth data bit: the first byte
                                    // goes out with it set by Mark parity and the rest with it
                                    // cleared by Space parity.
                                    _port.Parity = Parity.Mark;
                                    _port.Write(tmpTxBytes, 0, 1);
                                    // The pause gives the first byte time to leave under Mark
                                    // parity before the setting changes; one 11-bit character at
                                    // 9600 baud takes about 1.15 ms.
                                    Thread.Sleep(2);
                                    _port.Parity = Parity.Space;
                                    _port.Write(tmpTxBytes, 1, tmpTxBytes.Length - 1);
                                    break;
                                case PacketType.Text_JA121T:
                                case PacketType.CRT571:
                                    _port.Write(tmpTxBytes, 0, tmpTxBytes.Length);
                                    break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // The packet stays current and _canSend stays false, so a packet that
                        // already reached Sent is later ended by the timeout branch below.
                        _logFile.Add(new APS400LogItem(EventLevel.Warning, this, @"Communication line (ID = " + LineID.ToString() + @") - tx exception: " + ex.Message));
                        _OnError(this, _packet);
                    }
                }
                else
                {
                    // With no current packet, sending resumes only while the line is Opened.
                    if (_packet == null)
                    {
                        if (Status == CommunicationLineStatus.Opened)
                            _canSend = true;
                    }
                    else
                    {
                        // TxTime is DateTime.MaxValue until the first GetTxBytes, so a packet that
                        // was never sent cannot time out here.
                        if (DateTime.Now - _packet.TxTime > _responseTimeout)
                        {
                            // After an ACK the device gets extra time: the ExecutionTimeout in
                            // milliseconds of the device whose HWAddress matches the packet, the
                            // last match winning and 0 if none matches. With a 500 ms response
                            // timeout and 3000 ms execution time the packet times out 3500 ms
                            // after sending.
                            if (_packet.Status == Packet.PacketStatus.OK_WaitingForData)
                            {
                                int ms = 0;
                                foreach (Device dev in _devices)
                                {
                                    if (dev.HWAddress == _packet.Address)
                                    {
                                        ms = dev.ExecutionTimeout;
                                    }
                                }
                                if (DateTime.Now - _packet.TxTime > _responseTimeout.Add(TimeSpan.FromMilliseconds(ms)))
                                {
                                    // TxTime is reset and the status set to TimedOut before the
                                    // handler runs, so later passes do not report the same packet
                                    // again.
                                    _packet.TxTime = DateTime.Now;
                                    _packet.Status = Packet.PacketStatus.TimedOut;
                                    _OnTimeout(this, _packet);
                                    _canSend = true;
                                }
                            }
                            else if (_packet.Status == Packet.PacketStatus.Sent)
                            {
                                // A packet still in Sent status times out after _responseTimeout
                                // alone; any other status leaves it waiting.
                                _packet.TxTime = DateTime.Now;
                                _packet.Status = Packet.PacketStatus.TimedOut;
                                _OnTimeout(this, _packet);
                                _canSend = true;
                            }
                        }
                    }
                }
                // This sleep sets the polling interval for sending, timeouts and, under Mono,
                // reading.
                Thread.Sleep(1);
            }
        }

        // Handlers

        private void _port_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
            // Only logs and reports; the current packet keeps waiting for its reply or timeout.
            _logFile.Add(new APS400LogItem(EventLevel.Warning, this, @"Communication line (ID = " + LineID.ToString() + @") - com port error: " + e.EventType.ToString()));
            _OnError(this, _packet);
        }

        /// <summary>
        /// Handles data reception event.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event parameters.</param>
        private void _port_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                // Reads whatever is waiting; under Mono this runs on the loop thread with null
                // arguments, otherwise on the port's event thread.
                int count = _port.BytesToRead;
                byte[] tmpRxBuf = new byte[count];

                int bytesActuallyRead = _port.Read(tmpRxBuf, 0, tmpRxBuf.Length);

                // Bytes arriving with no current packet are read and dropped. AddRxBytes returns
                // true for OK or InvalidSum, so a bad checksum also ends the packet and lets the
                // next one be sent.
                if (_packet != null && bytesActuallyRead > 0 && _packet.AddRxBytes(tmpRxBuf))
                {
                    _OnPacket(this, _packet);
                    _canSend = true;
                }
            }
            catch (Exception ex)
            {
                // Exceptions from packet parsing, such as an address mismatch, end here; the
                // packet stays current until its timeout.
                _logFile.Add(new APS400LogItem(EventLevel.Warning, this, @"Communication line (ID = " + LineID.ToString() + @") - rx exception: " + ex.Message));
                _OnError(this, _packet);
            }
        }
    }
}
