/*
 * Holds one access event: system, device and event IDs, an eight-byte card code, a key code, a
 * time and an optional owning Device. ToString and TryParse convert it to and from a
 * semicolon-separated line of time, system, device, event, card and key. CardString and
 * TryParseCode carry the card as up to 16 hex digits, least significant byte at index 0.
 * ToCommandForTCPClient packs the same data into a 28-byte frame. Static helpers turn a 4-byte
 * big-endian second count into a DateTime.
 */
using System;
using System.Text;

namespace APS400.DeviceInterface
{
    public class Event
    {
        #region Private members

        private byte _systemID;
        private byte _deviceID;
        private byte _eventID;
        /// <summary>
        /// Always eight bytes; index 0 is the least significant byte, which CardString prints last.
        /// </summary>
        private byte[] _cardCode = new byte[8];
        private byte _keyCode;
        private DateTime _eventDateTime = DateTime.MinValue;
        /// <summary>
        /// Null for events built by TryParse; when set, its IsCardEvent decides whether ToString
        /// writes the card column.
        /// </summary>
        private Device _device;
        private long _id;

        #endregion

        #region Properties

        public byte SystemID
        {
            get { return _systemID; }
            set { _systemID = value; }
        }

        public byte DeviceID
        {
            get { return _deviceID; }
            set { _deviceID = value; }
        }

        public byte EventID
        {
            get { return _eventID; }
            set { _eventID = value; }
        }

        public byte[] CardCode
        {
            get { return _cardCode; }
            // An eight-byte value is copied into the existing array. Any other length first gets a
            // fresh zeroed array, then up to eight leading bytes are copied. For example, {1, 2,
            // 3} gives {1, 2, 3, 0, 0, 0, 0, 0}.
            set
            {
                if (value.Length != 8)
                {
                    _cardCode = new byte[8];
                }
                for (int i = 0; i < _cardCode.Length; i++)
                {
                    if (i > value.Length - 1)
                    {
                        break;
                    }
                    _cardCode[i] = value[i];
                }
            }
        }

        public string CardString
        {
            get
            {
                string returnValue = String.Empty;

                // Each byte is prepended, so the string is most significant first. For example,
                // {B3, A2, 01, 0, 0, 0, 0, 0} gives "000000000001A2B3".
                for (int i = 0; i < CardCode.Length; i++)
                {
                    returnValue = CardCode[i].ToString("X2") + returnValue;
                }

                return returnValue;
            }
        }

        public byte KeyCode
        {
            get { return _keyCode; }
            set { _keyCode = value; }
        }

        public DateTime EventDateTime
        {
            get { return _eventDateTime; }
            set { _eventDateTime = value; }
        }

        public Device Device
        {
            get { return _device; }
        }

        public long Id
        {
            get { return _id; }
            set { _id = value; }
        }

        #endregion
        #region Public methods

        public Event(Device device)
        { 
            _device = device;
        }

        /// <summary>
        /// A null cardCode skips the setter and keeps the all-zero card.
        /// </summary>
        public Event(Device device, byte sytemID, byte deviceID, byte eventID, byte[] cardCode, DateTime eventDateTime, byte keyCode = 0)
        {
            _device = device;
            this.SystemID = sytemID;
            this.DeviceID = deviceID;
            this.EventID = eventID;
            if (cardCode != null)
            {
                this.CardCode = cardCode;
            }
            this.EventDateTime = eventDateTime;
            this.KeyCode = keyCode;
        }

        /// <summary>
        /// True only when all eight card bytes are zero; with no Device, ToString then leaves the
        /// card column empty.
        /// </summary>
        public bool NullCard()
        {
            for (int i = 0; i < CardCode.Length; i++)
            {
                if (CardCode[i] != 0x00)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Both layouts keep six fields, with an empty card column when no card is shown, so
        /// TryParse can read either. The time uses the current culture's default format.
        /// </summary>
        public override string ToString()
        {
            if (_device != null)
            {
                if (_device.IsCardEvent(this))
                {
                    return EventDateTime.ToString() + ";" + SystemID.ToString() + ";" + DeviceID.ToString() + ";" + EventID.ToString() + ";" + CardString + ";" + KeyCode.ToString();                    
                }
                else
                {
                    return EventDateTime.ToString() + ";" + SystemID.ToString() + ";" + DeviceID.ToString() + ";" + EventID.ToString() + ";" + ";" + KeyCode.ToString();
                }
            }
            else
            {
                if (!NullCard())
                {
                    return EventDateTime.ToString() + ";" + SystemID.ToString() + ";" + DeviceID.ToString() + ";" + EventID.ToString() + ";" + CardString + ";" + KeyCode.ToString();
                }
                else
                {
                    return EventDateTime.ToString() + ";" + SystemID.ToString() + ";" + DeviceID.ToString() + ";" + EventID.ToString() + ";" + ";" + KeyCode.ToString();
                }
            }
        }

        /// <summary>
        /// Reads hex digits in pairs from the right into result[0], result[1] and so on, with a
        /// leftover odd digit forming the last byte. For example, "1A2B3" gives B3, A2, 01. Empty
        /// text yields an all-zero card and true. More than 16 characters or any non-hex pair
        /// yields false.
        /// </summary>
        public static bool TryParseCode(string s, out byte[] result)
        {
            result = new byte[8];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = 0x00;
            }

            if (s.Length == 0)
            {
                return true;
            }
            else if (s.Length > 16)
            {
                return false;
            }

            int n = 0;
            int k = 7;
            string b = String.Empty;
            for (int i = s.Length - 1; i >= 0; i--)
            {
                n++;
                b = s[i] + b;
                n %= 2;
                if (n == 0 || i == 0)
                {
                    byte r;
                    if (Byte.TryParse(b, System.Globalization.NumberStyles.HexNumber, null, out r))
                    {
                        result[7 - k] = r;
                    }
                    else
                    {
                        return false;
                    }
                    b = String.Empty;
                    k--;
                }
            }

            return true;
        }
        

        /// <summary>
        /// Fields are parsed in order (time, then system, device and event IDs, card and key), and
        /// the first failure marks an error. The integer fields are narrowed to bytes, and the new
        /// Event has no Device. Extra fields beyond the sixth are ignored.
        /// </summary>
        public static bool TryParse(string s, out Event result)
        {
            string[] parts = s.Split(";".ToCharArray(), StringSplitOptions.None);
            result = null;
            var hasError = false;

            if (parts.Length > 5)
            {
                DateTime time;
                if (DateTime.TryParse(parts[0], out time))
                {
                    int iSystemID;
                    if (Int32.TryParse(parts[1], out iSystemID))
                    {
                        int iDeviceID;
                        if (Int32.TryParse(parts[2], out iDeviceID))
                        {
                            int iEventID;
                            if (Int32.TryParse(parts[3], out iEventID))
                            {
                                byte[] card;
                                if (TryParseCode(parts[4], out card))
                                {
                                    int iKeyCode;
                                    if (Int32.TryParse(parts[5], out iKeyCode))
                                    {
                                        result = new Event(null, (byte)iSystemID, (byte)iDeviceID, (byte)iEventID, card, time, (byte)iKeyCode);
                                    }
                                    else
                                    {
                                        hasError = true;
                                    }
                                }
                                else
                                {
                                    hasError = true;
                                }
                            }
                            else
                            {
                                hasError = true;
                            }
                        }
                        else
                        {
                            hasError = true;
                        }
                    }
                    else
                    {
                        hasError = true;
                    }
                }
                else
                {
                    hasError = true;
                }
            }
            return !hasError;
        }

        /// <summary>
        /// The 28-byte frame holds 0x01, the system ID, four zero bytes, an 8-byte date, then
        /// device ID, event ID, an 8-byte card and the key code, each of the three IDs preceded by
        /// a zero byte.
        /// </summary>
        public byte[] ToCommandForTCPClient()
        {
            byte[] result = new byte[28];

            result[0] = 0x01;
            result[1] = _systemID;
            result[2] = 0x00;
            result[3] = 0x00;
            result[4] = 0x00;
            result[5] = 0x00;

            double d = _eventDateTime.ToOADate();
            // The OLE Automation date double is copied in BitConverter's byte order, which follows
            // the host's endianness.
            byte[] dParts = BitConverter.GetBytes(d);
            for (int i = 0; i < dParts.Length; i++)
            {
                result[i + 6] = dParts[i];
            }

            result[14] = 0x00;
            result[15] = _deviceID;
            result[16] = 0x00;
            result[17] = _eventID;

            for (int i = 0; i < _cardCode.Length; i++)
            {
                // The card is reversed here, so the frame carries it most significant byte first,
                // the same order as CardString.
                result[18 + i] = _cardCode[_cardCode.Length - i - 1];
            }

            result[26] = 0x00;
            result[27] = _keyCode;

            return result;
        }

        /// <summary>
        /// The base starts at year 1 plus 1969 years, which is 1 January 1970, then moves back 8
        /// hours. Four bytes from startIndex are read big-endian as seconds. For example, 00 00 0E
        /// 10 is 3600 s, one hour after the base.
        /// </summary>
        public static DateTime DateTimeFromMCAEventBytes(byte[] b, byte startIndex)
        {
            DateTime e = DateTime.MinValue;
            e = e.AddYears(1969);
            e = e.AddHours(-8);
            uint seconds = (uint)(((uint)((b[startIndex]) << 24) & 0xFF000000)
               + (uint)((b[(startIndex + 1)] << 16) & 0xFF0000)
               + (uint)((b[(startIndex + 2)] << 8) & 0xFF00)
               + (uint)((b[(startIndex + 3)] << 0) & 0xFF));
            return e.AddSeconds(seconds);
        }

        /// <summary>
        /// Same big-endian second count as the method above, but counted from 1 January 1970 00:00
        /// with no hour offset.
        /// </summary>
        public static DateTime DateTimeFromAPSminiPlusEventBytes(byte[] b, byte startIndex)
        {
            DateTime e = DateTime.MinValue;
            e = e.AddYears(1969);
            uint seconds = (uint)(((uint)((b[startIndex]) << 24) & 0xFF000000)
               + (uint)((b[(startIndex + 1)] << 16) & 0xFF0000)
               + (uint)((b[(startIndex + 2)] << 8) & 0xFF00)
               + (uint)((b[(startIndex + 3)] << 0) & 0xFF));
            return e.AddSeconds(seconds);
        }

        public delegate void EventEventHandler(object sender, Event e);

        #endregion
    }
}
