/*
 * Holds one card authorisation request from a device: reader address, card bytes, time and key
 * code, and for some devices also flags, PIN and rolling code. Those input values are fixed by a
 * constructor and are read-only. Result, ResultFlags and ServiceResponse stay writable so a
 * handler can record the answer on the same object. CardString and ToString turn the card bytes
 * into hex text, and ToString picks its wording from the device's runtime type.
 */
using System;
namespace APS400.DeviceInterface
{
	public class AuthRequest
	{
		private Device _device;
		public Device Device
		{
			get { return _device; }
		}

		private int _systemId;
		public int SystemId
		{
			get { return _systemId; }
		}

		private int _readerAddress;
		public int ReaderAddress
		{
			get { return _readerAddress; }
		} 
		
		private byte[] _cardCode = new byte[0];
		public byte[] CardCode
		{
			get { return _cardCode; }
		}

		public ulong Uid
		{
			// Reads the first eight card bytes in the machine's byte order. A code shorter than
			// eight bytes makes BitConverter throw, and bytes past the eighth are ignored.
			get { return BitConverter.ToUInt64(_cardCode, 0); }
		}

		private DateTime _dateTime = DateTime.Now;
		public DateTime DateTime
		{
			get { return _dateTime; }
		}

		/// <summary>
		/// Starts at -1 and keeps that value until something assigns it.
		/// </summary>
		private int _result = -1;
		public int Result
		{
			get { return _result; }
			set { _result = value; }
		}

		private int _keyCode;
		public int KeyCode
		{
			get { return _keyCode; }
		}

		private byte _flags;
		public byte Flags
		{
			get { return _flags; }
		}

		private ushort _pin;
		public ushort PIN
		{
			get { return _pin; }
		}

		private ushort _rollingCode;
		public ushort RollingCode
		{
			get { return _rollingCode; }
		}

		private byte _resultFlags;
		public byte ResultFlags
		{
			get { return _resultFlags; }
			set { _resultFlags = value; }
		}

		public delegate void AuthRequestEventHandler(object sender, AuthRequest r);
		public bool ServiceResponse = false;

		public AuthRequest(Device device,
		                   int systemId,
		                   int readerAddress, 
		                   byte[] cardCode, 
		                   DateTime dateTime, 
		                   int keyCode, 
		                   byte flags,
		                   ushort pin,
		                   ushort rollingCode)
		{
			_device = device;
			_systemId = systemId;
			_readerAddress = readerAddress;
			// Stores the caller's array itself, not a copy, so later writes to that array change
			// CardCode, Uid and CardString.
			_cardCode = cardCode;
			_dateTime = dateTime;
			_keyCode = keyCode;
			_flags = flags;
			_pin = pin;
			_rollingCode = rollingCode;
		}

		/// <summary>
		/// Shorter form for devices without these fields: flags, PIN and rolling code are all set
		/// to zero.
		/// </summary>
		public AuthRequest(Device device,
			               int systemId,
			               int readerAddress, 
			               byte[] cardCode, 
			               DateTime dateTime, 
			               int keyCode)
			: this(device,
			       systemId, 
			       readerAddress, 
			       cardCode, 
			       dateTime, 
			       keyCode, 
			       (byte)0x00, 
			       (ushort)0x0000, 
			       (ushort)0x0000)
        {
			
		}
        public string CardString
        {
            get 
            {
                string cardId = String.Empty;
                // Prepends each byte's two hex digits, so the last byte comes first. For example,
                // {0x01, 0x02, 0xAB} gives "AB0201", and an empty code gives an empty string.
                foreach (byte b in CardCode)
                    cardId = ((byte)b).ToString("X2") + cardId;
                return cardId;
            }
        }
        public override string ToString()
        {
            // Type checks decide the text. Controller requests leave out rolling code and flags,
            // and any other device type is labelled unknown but shows every field.
            if (Device is DeviceAPS400Controller)
                return String.Format("Auth request from APS400Controller: SiteId = {0}, ReaderId = {1}, CardId = {2}, KeyCode = {3}, RequestDateTime = {4}, PIN = {5}",
                    SystemId, ReaderAddress, CardString, KeyCode,
                    DateTime.ToString(), _pin.ToString());
            else if (Device is DeviceAPSminiPlusReader)
                return String.Format("Auth request from APSminiPlusReader: SiteId = {0}, ReaderId = {1}, CardId = {2}, KeyCode = {3}, RequestDateTime = {4}, PIN = {5}, RollingCode = {6}, Flags = {7}",
                    SystemId, ReaderAddress, CardString, KeyCode,
                    DateTime.ToString(), _pin.ToString(), _rollingCode.ToString(), _flags.ToString());
			else
                return String.Format("Auth request from UnknownDevice: SiteId = {0}, ReaderId = {1}, CardId = {2}, KeyCode = {3}, RequestDateTime = {4}, PIN = {5}, RollingCode = {6}, Flags = {7}",
                    SystemId, ReaderAddress, CardString, KeyCode,
                    DateTime.ToString(), _pin.ToString(), _rollingCode.ToString(), _flags.ToString());

        }

    }
}
