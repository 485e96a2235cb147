/*
 * Builds and parses binary frames made of address, length, type, data and a 16-bit
 * two's-complement checksum stored low byte first. GetTxBytes serializes the outgoing command
 * after the base call has reset the receive buffer and marked the packet Sent. CheckRxBuf is
 * called by AddRxBytes on each received chunk and fills RxType and RxData only once a complete
 * frame whose bytes sum to zero modulo 65536 is in the buffer.
 */
using System;

namespace APS400.DeviceInterface
{
    public class PacketAnet : Packet
    {
        public PacketAnet(Device sender,byte address,byte type,byte[] data)
            : base(sender,address, type, data)
        {
        }

        /// <summary>
        /// Gets the packet as a complete sequence of bytes.
        /// </summary>
        /// <returns>Complete packet in bytes.</returns>
        public override byte[] GetTxBytes()
        {
            base.GetTxBytes();
            // A sent frame is address, data length, type, data and two checksum bytes, so n data
            // bytes give n + 5 bytes.
            byte[] tmpTxBytes = new byte[_txData.Length + 5];
            // destination address
            tmpTxBytes[0] = _address;
            // package length
            tmpTxBytes[1] = (byte)_txData.Length;
            // data type
            tmpTxBytes[2] = _txType;
            // package data
            int checkSum = 0;
            // Covers every byte except the checksum pair; indexes 0 to 2 were filled above, so
            // only later indexes copy data.
            for (int i = 0; i < tmpTxBytes.Length - 2; i++)
            {
                if (i > 2)
                    tmpTxBytes[i] = _txData[i - 3];
                // check sum calculation
                checkSum += tmpTxBytes[i];
            }
            // check sum calculation
            checkSum &= 0xffff;
            // Negates the 16-bit sum: address 1, length 0 and type 2 sum to 3, and 0xffff - 3 + 1
            // = 0xfffd, sent as 0xFD then 0xFF.
            checkSum = 0xffff - checkSum;
            checkSum++;
            // check sum
            checkSum &= 0xffff;
            tmpTxBytes[tmpTxBytes.Length - 2] = (byte)(checkSum);
            tmpTxBytes[tmpTxBytes.Length - 1] = (byte)(checkSum >> 8);

            return tmpTxBytes;
        }

        /// <summary>
        /// Checks whether the packet is fully received and valid.
        /// </summary>
        /// <returns>Packet status.</returns>
        public override PacketStatus CheckRxBuf()
        {
            // In replies the length byte L counts the type byte plus the data, so a full frame is
            // L + 4 bytes: three header bytes, L - 1 data bytes and two checksum bytes. Until then
            // the current Status, normally Sent, is returned.
            if (_rxBuf.Length > 4 && _rxBuf.Length >= _rxBuf[1] + 4)
            {
                // Starting from the high checksum byte shifted up and adding every earlier byte,
                // including the low checksum byte, leaves 0 for a valid frame.
                int cs = _rxBuf[_rxBuf[1] + 3] << 8;
                for (int i = 0; i < _rxBuf[1] + 3; i++)
                {
                    cs += _rxBuf[i];
                    cs &= 0xffff;
                }

                if (cs == 0)
                {
                    Status = PacketStatus.OK;

                    // Status is already OK when this throws; AddRxBytes rethrows it and SerialLine
                    // reports it as a receive error.
                    if (_address != _rxBuf[0])
                    {
                        throw new Exception(@"Received address does not match the sent one.");
                    }

                    _rxType = _rxBuf[2];
                    _rxData = new byte[_rxBuf[1] - 1];

                    for (int i = 0; i < _rxData.Length; i++)
                    {
                        _rxData[i] = _rxBuf[i + 3];
                    }

                }
                else
                {
                    Status = PacketStatus.InvalidSum;
                }
            }

            return Status;
        }

    }
}
