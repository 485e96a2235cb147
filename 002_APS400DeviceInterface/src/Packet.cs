using System;
using APS400.BaseTypes;

namespace APS400.DeviceInterface
{
    /// <summary>
    /// Provides the information regarding one packet.
    /// </summary>
    public class Packet
    {
        // Types, enums & delegates

        /// <summary>
        /// Possible packet statuses.
        /// </summary>
        public enum PacketStatus
        {
            /// <summary>
            /// No status.
            /// </summary>
            None,
            
            /// <summary>
            /// A packet has been sent and is waiting for a response.
            /// </summary>
            Sent,
            
            /// <summary>
            /// Status OK.
            /// </summary>
            OK,
            
            /// <summary>
            /// Received checksum is different than the calculated one.
            /// </summary>
            InvalidSum,
            
            /// <summary>
            /// No answer in the expected time.
            /// </summary>
            TimedOut,
            
            /// <summary>
            /// Status OK, but we are still waiting for a response.
            /// </summary>
            OK_WaitingForData
        }
        
        // Variables

        /// <summary>
        /// Current status of the packet.
        /// </summary>
        protected PacketStatus _status;

        /// <summary>
        /// Destination address.
        /// </summary>
        protected byte _address;

        /// <summary>
        /// Transmitted command type.
        /// </summary>
        protected byte _txType;

        /// <summary>
        /// Received response type.
        /// </summary>
        protected byte _rxType;
        
        /// <summary>
        /// Transmitted data.
        /// </summary>
        protected byte[] _txData;
        
        /// <summary>
        /// Received data.
        /// </summary>
        protected byte[] _rxData;

        /// <summary>
        /// Time of the packet transmission.
        /// </summary>
        protected DateTime _txTime = DateTime.MaxValue;

        /// <summary>
        /// Buffer of the received bytes.
        /// </summary>
        internal byte[] _rxBuf = new byte[0];

        /// <summary>
        /// Time of the packet reception.
        /// </summary>
        protected DateTime _rxTime = DateTime.MinValue;
        
        /// <summary>
        /// Attempt to send the packet.
        /// </summary>
        protected int _attempt;
        
        /// <summary>
        /// Device that sends the packet.
        /// </summary>
        private Device _sender;

        /// <summary>
        /// Command id (global).
        /// </summary>
        private long _commandId;

        // Methods
        
        /// <summary>
        /// Gets the packet description.
        /// </summary>
        /// <param name="type">Packet type.</param>
        public static string GetDescription(PacketType type)
        {
            // Returned for any packet type that has no case below, including Anet.
            string description = "unknown";

            switch (type)
            {
                // The labels are crossed over: _9bits reports "8 data bits" and Standard9Bits reports "9
                // data bits", matching how SerialLine drives the port for each.
                case PacketType._9bits:
                    description = "8 data bits";
                    break;
                case PacketType.Standard9Bits:
                    description = "9 data bits";
                    break;
                case PacketType.Advanced8Bits:
                    description = "8 data bits - advanced";
                    break;
                case PacketType.Text_JA121T:
                    description = "Text (JA-121T)";
                    break;
            }

            return description;
        }
        
        /// <summary>
        /// Status of the packet.
        /// </summary>
        public PacketStatus Status
        {
            get { return _status; }
            // Assigning the value the status already holds does nothing.
            set
            {
                if (_status == value)
                    return;

                _status = value;
            }
        }
        
        /// <summary>
        /// Device address.
        /// </summary>
        public byte Address
        {
            get { return _address; }
        }
        
        /// <summary>
        /// Packet type.
        /// </summary>
        public byte TxType
        {
            get { return _txType; }
        }

        /// <summary>
        /// Response type.
        /// </summary>
        public byte RxType
        {
            get { return _rxType; }
        }
        
        /// <summary>
        /// Packet data.
        /// </summary>
        public byte[] TxData
        {
            get { return _txData; }
        }

        /// <summary>
        /// Starts at DateTime.MaxValue, so the timeout check in SerialLine cannot fire before
        /// GetTxBytes stamps the real send time.
        /// </summary>
        public DateTime TxTime
        {
            get { return _txTime; }

            set
            {
                _txTime = value;
            }
        }

        public byte[] RxData
        {
            get { return _rxData; }
        }

        public DateTime RxTime
        {
            get { return _rxTime; }
            set {
                _rxTime = value;
            }
        }
        
        /// <summary>
        /// Attempt to send the packet.
        /// </summary>
        public int Attempt
        {
            get { return _attempt; }

            set
            {
                _attempt = value;
            }
        }
        
        /// <summary>
        /// Device that sends the packet.
        /// </summary>
        public Device Sender
        {
            get { return _sender; }
        }

        /// <summary>
        /// Command id (global).
        /// </summary>
        public long CommandId
        {
            get { return _commandId; }

            set
            {
                _commandId = value;
            }
        }

        /// <summary>
        /// Initializes the class.
        /// </summary>
        /// <param name="sender">Device that sends the packet.</param>
        public Packet(Device sender)
        {
            _sender = sender;
        }

        /// <summary>
        /// The data array is stored as given, with no copy and no null check. TxDataString and
        /// GetTxCommandAsBytes need it to be non-null.
        /// </summary>
        public Packet(Device sender, byte address, byte type, byte[] data)
        {
            _sender = sender;
            _address = address;
            _txType = type;
            _txData = data;
        }
        
        /// <summary>
        /// Gets the packet as a complete sequence of bytes.
        /// </summary>
        /// <returns>Complete packet in bytes.</returns>
        public virtual byte[] GetTxBytes()
        {
            _rxBuf = new byte[0];
            _txTime = DateTime.Now;
            Status = PacketStatus.Sent;
            return null;
        }
        
        /// <summary>
        /// Clears the rx buffer.
        /// </summary>
        public void ClearRxBuffer()
        {
            _rxBuf = new byte[0];
            _rxData = null;
        }

        /// <summary>
        /// Adds received bytes to the packet buffer.
        /// </summary>
        /// <param name="data">Received bytes.</param>
        /// <returns>True if the packet is fully received and ready for further analysis.</returns>
        public bool AddRxBytes(byte[] data)
        {
            bool readyForFurtherAnalysis = false;
            try
            {
                // Every call copies the whole buffer, so the cost grows with the square of the
                // response length when bytes arrive one at a time. A null data argument throws
                // here.
                byte[] buf = new byte[_rxBuf.Length + data.Length];

                for (int i = 0; i < _rxBuf.Length; i++)
                {
                    buf[i] = _rxBuf[i];
                }
                for (int i = 0; i < data.Length; i++)
                {
                    buf[i + _rxBuf.Length] = data[i];
                }

                _rxBuf = buf;

                // CheckRxBuf runs on the entire accumulated buffer each time, so parsers must
                // handle partial frames and simply return the current status until more bytes
                // arrive.
                PacketStatus status = CheckRxBuf();
                // InvalidSum also ends reception, so a corrupt frame is handed up the same way a
                // good one is and the caller has to check Status.
                readyForFurtherAnalysis = (status == PacketStatus.OK || status == PacketStatus.InvalidSum);
                if (readyForFurtherAnalysis)
                    _rxTime = DateTime.Now;
            }
            catch (Exception ex)
            {
                // Only the message survives the rethrow; the original exception type and stack
                // trace are lost.
                throw new Exception(ex.Message);
            }
            return readyForFurtherAnalysis;
        }
        
        /// <summary>
        /// Checks whether the packet is fully received and valid.
        /// </summary>
        /// <returns>Packet status.</returns>
        public virtual PacketStatus CheckRxBuf()
        {
            // Every concrete packet type must override this; AddRxBytes calls it for every
            // received chunk.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Packet data in string.
        /// </summary>
        public string TxDataString()
        {
            String dataString = String.Empty;
            // Each byte becomes two uppercase hex digits. For example, data 0x0A 0xFF gives
            // "0AFF".
            for (int i = 0; i < _txData.Length; i++)
            {
                dataString += _txData[i].ToString("X2");
            }
            
            return dataString;
        }
        
        /// <summary>
        /// Packet data in original protocol format (in bytes).
        /// </summary>
        public virtual byte[] GetTxCommandAsBytes()
        {
            // The result is address, then type, then the data. Three data bytes give five bytes in
            // all.
            byte[] newTxData = new byte[_txData.Length + 2];
            newTxData[0] = Address;
            newTxData[1] = TxType;

            for (int i = 2; i < newTxData.Length; i++)
            {
                newTxData[i] = _txData[i - 2];
            }

            return newTxData;
        }

    }
}
