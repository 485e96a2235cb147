/*
 * Frames commands chosen by a command byte and a parameter byte: STX, address, a two-byte
 * big-endian length, a command marker, command, parameter, optional data, ETX and an XOR check
 * byte. Replies begin with a control byte; after ACK the packet sits in OK_WaitingForData until
 * the full reply frame arrives, which SerialLine uses to extend the timeout by the device's
 * execution time. CheckRxBuf maps the reply marker to ResponseStatus and copies the reply's
 * command, parameter and data into the inherited fields. The public CM_ and PM_ constants are the
 * command and parameter values callers pass to the constructor.
 */
namespace APS400.DeviceInterface
{
    public class PacketCRT571: Packet
    {
        /// <summary>
        /// OK and Error come from the reply marker, None means no complete reply has been checked
        /// yet and Unknown an unrecognized marker.
        /// </summary>
        public enum ResponseStatuses
        {
            OK = 0,
            Error = 1,

            None = 254,
            Unknown = 255,
        }

        // Control bytes
        private const byte ACK = 6;
        private const byte NAK = 21;
        private const byte EOT = 4;
        /// <summary>
        /// Written first in every sent frame and expected right after the ACK in replies.
        /// </summary>
        private const byte STX = 242;
        private const byte ETX = 3;
        /// <summary>
        /// Placed before the command byte in every sent frame.
        /// </summary>
        private const byte CMT = 67;
        /// <summary>
        /// Reply markers: PMT maps to ResponseStatuses.OK and EMT to Error.
        /// </summary>
        private const byte EMT = 78;
        private const byte PMT = 80;

        // Command manner ID
        public const byte CM_IssueCard = 32;

        public const byte CM_Initialize = 48;
        public const byte PM_Initialize_MoveToCardHoldingPos = 48;
        public const byte PM_Initialize_CaptureToBin = 49;
        public const byte PM_Initialize_NoAction = 50;
        public const byte PM_Initialize_MoveToCardHolding_Retract = 52;
        public const byte PM_Initialize_CaptureToBin_Retract = 53;
        public const byte PM_Initialize_NoAction_Retract = 55;

        public const byte CM_StatusRequest = 49;
        public const byte PM_StatusRequest_DeviceStatus = 48;
        public const byte PM_StatusRequest_SensorStatus = 49;

        public const byte CM_CardMove = 50;
        public const byte PM_CardMove_HoldingPos = 48;
        public const byte PM_CardMove_ICCardPos = 49;
        public const byte PM_CardMove_RFCardPos = 50;
        public const byte PM_CardMove_CaptureToBin = 51;
        public const byte PM_CardMove_Gate = 57;
        
        public const byte CM_InputGate = 51;
        public const byte PM_InputGate_Enable = 48;
        public const byte PM_InputGate_Disable = 49;

        private const byte CM_RecycleBinCounter = 165;
        private const byte PM_RecycleBinCounter_ReadNumber = 48;
        private const byte PM_RecycleBinCounter_Initialize = 49;
        

        // Variables
        private byte _txParameter;
        private byte _rxParameter;

        /// <summary>
        /// Stays None until a reply frame passes its check byte.
        /// </summary>
        private ResponseStatuses _responseStatus = ResponseStatuses.None;

        // Properties
        public byte TxParameter
        {
            get { return _txParameter; }
        }
        
        public byte RxParameter
        {
            get { return _rxParameter; }
        }

        public ResponseStatuses ResponseStatus
        {
            get { return _responseStatus; }
        }
        
        public PacketCRT571(Device sender, byte address, byte type, byte parameter, byte[] data)
            : base(sender, address, type, data)
        {
            _txParameter = parameter;
            // Null data becomes an empty array so GetTxBytes and the base helpers can read its
            // length.
            if (data == null)
            {
                _txData = new byte[0];
            }
            else
            {
                _txData = data;
            }
        }
        
        public override byte[] GetTxBytes()
        {
            base.GetTxBytes();

            // Nine fixed bytes: STX, address, two length bytes, marker, command, parameter, ETX
            // and the check byte.
            byte[] tmpTxBytes = new byte[_txData.Length + 9];

            tmpTxBytes[0] = STX;
            tmpTxBytes[1] = _address;
            // The length counts marker, command, parameter and data, so empty data gives 3, sent
            // as 0x00 0x03.
            tmpTxBytes[2] = (byte)((tmpTxBytes.Length - 6) / 256);
            tmpTxBytes[3] = (byte)((tmpTxBytes.Length - 6) % 256);
            tmpTxBytes[4] = CMT;
            tmpTxBytes[5] = _txType;
            tmpTxBytes[6] = _txParameter;
            for (int i = 0; i < _txData.Length; i++)
            {
                tmpTxBytes[i + 7] = _txData[i];
            }
            tmpTxBytes[tmpTxBytes.Length - 2] = ETX;

            // bit XOR
            byte sum = 0;
            // XOR of every byte before the check byte, STX included; address 0, command 48,
            // parameter 48 and no data give 0xF2 ^ 0x43 = 0xB1, since the equal bytes cancel.
            for (int i = 0; i < tmpTxBytes.Length - 1; i++)
            {
                sum ^= tmpTxBytes[i];
            }

            tmpTxBytes[tmpTxBytes.Length - 1] = sum;
            
            return tmpTxBytes;
        }

        /// <summary>
        /// Checks whether the packet is fully received and valid.
        /// </summary>
        /// <returns>Packet status.</returns>
        public override PacketStatus CheckRxBuf()
        {
            // An empty buffer leaves the status as GetTxBytes set it.
            if (_rxBuf.Length != 0)
            {
                // getting control byte - ACK/NAK
                byte resp = _rxBuf[0];
                switch (resp)
	            {
                    case ACK:
                        // ack at first (processing fast)
                        Status = PacketStatus.OK_WaitingForData;
                        // The reply frame follows the ACK, so its bytes sit one position later
                        // than in a sent frame; five bytes are needed before its length can be
                        // read.
                        if (_rxBuf.Length > 4)
                        {
                            if (_rxBuf[1] == STX)
                            {
                                if (_rxBuf[2] == _address)
                                {
                                    // The reply length counts marker, command, parameter and data,
                                    // so the buffer needs length + 7 bytes: ACK, STX, address, two
                                    // length bytes, the counted bytes, ETX and the check byte.
                                    int length = _rxBuf[3] * 256 + _rxBuf[4];
                                    if (_rxBuf.Length >= length + 7)
                                    {
                                        byte checkSum = 0;
                                        // The XOR runs from STX through ETX, leaving out the
                                        // leading ACK, and must equal the final byte.
                                        for (int i = 1; i < length + 6; i++)
                                        {
                                            checkSum ^= _rxBuf[i];
                                        }
                                        if (checkSum == _rxBuf[length + 6])
                                        {
                                            Status = PacketStatus.OK;
                                            // Byte 5 is the reply marker.
                                            resp = _rxBuf[5];
                                            switch (resp)
                                            {
                                                case PMT:
                                                    _responseStatus = ResponseStatuses.OK;
                                                    break;
                                                case EMT:
                                                    _responseStatus = ResponseStatuses.Error;
                                                    break;
                                                default:
                                                    _responseStatus = ResponseStatuses.Unknown;
                                                    break;
                                            }
                                            _rxType = _rxBuf[6];
                                            _rxParameter = _rxBuf[7];
                                            // Data are the counted bytes after marker, command and
                                            // parameter; a length of 3 or less gives an empty
                                            // array.
                                            if (length - 3 > 0)
                                            {
                                                _rxData = new byte[length - 3];
                                                for (int ix = 0; ix < _rxData.Length; ix++)
                                                {
                                                    _rxData[ix] = _rxBuf[ix + 8];
                                                }

                                            }
                                            else
                                            {
                                                _rxData = new byte[0];
                                            }
                                        }
                                        else
                                        {
                                            Status = PacketStatus.InvalidSum;
                                        }
                                    }
                                }
                                else
                                {
                                    // A wrong address or a missing STX is reported as InvalidSum,
                                    // which AddRxBytes treats as a finished reply.
                                    Status = PacketStatus.InvalidSum;
                                }
                            }
                            else
                            {
                                Status = PacketStatus.InvalidSum;
                            }
                        }
                        break;
                    // NAK, EOT and unknown control bytes only write a debug line and leave the
                    // status unchanged, so a Sent packet ends only through the response timeout in
                    // SerialLine.
                    case NAK:
                        System.Diagnostics.Debug.WriteLine("NAK");
                        break;
                    case EOT:
                        System.Diagnostics.Debug.WriteLine("EOT");
                        break;
                    default:
                        System.Diagnostics.Debug.WriteLine("unknown");
                        break;
	            }
            }        

            return Status;
        }

    }
}
