/*
 * Handles a byte-stuffed protocol in which each frame starts with 0xAA and any 0xAA or 0x99 inside
 * the frame is sent as 0x99 followed by the byte minus 0x80. GetTxBytes writes address, type, the
 * data length twice, the data and a 16-bit checksum, each through the escaping helper. CheckRxBuf
 * undoes the escaping over the whole receive buffer on every call and checks the result against
 * the sent address and the same checksum.
 */
using System;

namespace APS400.DeviceInterface
{
    class PacketAsimp : Packet
    {
        public PacketAsimp(Device sender, byte address, byte type, byte[] data)
            : base(sender, address, type, data)
        {
        }

        /// <summary>
        /// Appends b to p in escaped form but returns the raw byte, so callers build the checksum
        /// from unescaped values: 0xAA becomes 0x99 0x2A and 0x99 becomes 0x99 0x19.
        /// </summary>
        private int AddByteToAsimpPacket(byte b, System.Collections.Generic.List<byte> p)
        {
            if (b == 0xaa)
            {
                p.Add(0x99);
                p.Add(0x2A);
            }
            else if (b == 0x99)
            {
                p.Add(0x99);
                p.Add(0x19);
            }
            else
                p.Add(b);

            return b;
        }

        /// <summary>
        /// Gets the packet as a complete sequence of bytes.
        /// </summary>
        /// <returns>Complete packet in bytes.</returns>
        public override byte[] GetTxBytes()
        {
            base.GetTxBytes();

            System.Collections.Generic.List<byte> tmp = new System.Collections.Generic.List<byte>();
            // The start marker is written unescaped and is left out of the checksum.
            tmp.Add(0xAA);
            // The checksum is minus the sum of all unescaped bytes after the marker; address 1,
            // type 2 and no data give -3, whose low byte 0xFD and next byte 0xFF are appended.
            int checksum = 0;
            checksum -= AddByteToAsimpPacket(_address, tmp);
            checksum -= AddByteToAsimpPacket(_txType, tmp);
            checksum -= AddByteToAsimpPacket((byte)_txData.Length, tmp);
            checksum -= AddByteToAsimpPacket((byte)_txData.Length, tmp);
            for (int i = 0; i < _txData.Length; i++)
            {
                checksum -= AddByteToAsimpPacket(_txData[i], tmp);
            }

            AddByteToAsimpPacket((byte)checksum, tmp);
            // Shifting a negative int keeps the sign, so the cast still yields bits 8 to 15 of the
            // 16-bit two's-complement value.
            AddByteToAsimpPacket((byte)(checksum >> 8), tmp);

            byte[] tmpTxBytes = new byte[tmp.Count];
            for (int i = 0; i < tmpTxBytes.Length; i++)
            {
                tmpTxBytes[i] = tmp[i];
            }

            return tmpTxBytes;
        }

        /// <summary>
        /// Checks whether the packet is fully received and valid.
        /// </summary>
        /// <returns>Packet status.</returns>
        public override PacketStatus CheckRxBuf()
        {
            try
            {
                // Seven raw bytes is the shortest frame (marker, four header bytes, two checksum
                // bytes); shorter buffers keep the current status.
                if (_rxBuf.Length < 7)
                {
                    return Status;
                }

                bool escaped = false;
                bool inFrame = false;

                System.Collections.Generic.List<byte> p = new System.Collections.Generic.List<byte>();
                for (int i = 0; i < _rxBuf.Length; i++)
                {
                    // Each 0xAA only turns frame mode on; it does not clear bytes already
                    // collected in p.
                    if (_rxBuf[i] == 0xaa)
                    {
                        inFrame = true;
                    }
                    else if (inFrame)
                    {
                        if (_rxBuf[i] == 0x99)
                        {
                            escaped = true;
                        }
                        else
                        {
                            // Adding 0x80 reverses the escape: 0x2A gives 0xAA and 0x19 gives
                            // 0x99.
                            if (escaped)
                                p.Add((byte)(_rxBuf[i] + 0x80));
                            else
                                p.Add(_rxBuf[i]);
                            escaped = false;
                        }
                    }
                }

                if (p.Count < 4)
                {
                    return Status;
                }

                // p holds address, type, length, length, data and two checksum bytes; p[3] is the
                // second length copy, so the frame is complete at p[3] + 6 bytes.
                if (p.Count >= p[3] + 6)
                {
                    if (_address != p[0])
                    {
                        // This exception is caught below and becomes InvalidSum, like any other
                        // failure while parsing.
                        throw new Exception(@"Received address does not match the sent one.");
                    }

                    int checksum = 0;
                    for (int i = 0; i < p[3] + 4; i++)
                    {
                        checksum -= p[i];
                    }

                    checksum &= 0xffff;
                    if ((checksum & 0xff) == p[p[3] + 4] && (checksum >> 8 & 0xff) == p[p[3] + 5])
                    {
                        // process response
                        Status = PacketStatus.OK;
                        _rxType = p[1];
                        // RxData takes everything between the four header bytes and the last two
                        // bytes of p.
                        _rxData = new byte[p.Count - 6];
                        for (int i = 4; i < p.Count - 2; i++)
                        {
                            _rxData[i - 4] = p[i];
                        }
                    }
                    else
                    {
                        Status = PacketStatus.InvalidSum;
                    }
                }
            }
            catch
            {
                Status = PacketStatus.InvalidSum;
            }

            return Status;
        }
    }
}
