using System.Collections.Generic;

namespace APSAdministrator.DeviceStatus
{
	/// <summary>
	/// Status of a CRT-571 card dispenser as DeviceCRT571 reads it from the device and sensor
	/// status answers.
	/// </summary>
	public class DeviceCRT571Status : DeviceStatus
	{
		public enum CardPositions
		{
			NoCard,
			CardInHoldingPosition,
			CardInRFPosition
		}

		public enum StackerStatuses
		{
			Undefined,
			Empty,
			MinimumOnCard,
			Full
		}

		public enum BinStatuses
		{
			NotFull,
			Full
		}

		// Error codes of a failed command (the two ASCII hex digits after EMT).
		private static readonly Dictionary<int, string> _errorDescriptions = new Dictionary<int, string>
		{
			{ 0x00, "Insertion timeout error" },
			{ 0x01, "Card blocking error" },
			{ 0x02, "Send count error" },
			{ 0x03, "Mechanical error" },
			{ 0xA0, "Card has been already stored" },
			{ 0xA1, "Card has not been issued" },
			{ 0xB0, "Illegal command" },
		};

		private CardPositions _cardPosition = CardPositions.NoCard;
		private StackerStatuses _stackerStatus = StackerStatuses.Undefined;
		private BinStatuses _binStatus = BinStatuses.NotFull;
		private Directions _direction = Directions.Undefined;
		private FeatureStatuses _inputGateStatus = FeatureStatuses.Disabled;
		private bool _issuing;
		private int _errorCode;
		// The sensor status answer carries one byte per sensor.
		private LogicalIOStatuses[] _sensorStatus = new LogicalIOStatuses[12];

		public CardPositions CardPosition
		{
			get { return _cardPosition; }
			set { Set(ref _cardPosition, value); }
		}
		public StackerStatuses StackerStatus
		{
			get { return _stackerStatus; }
			set { Set(ref _stackerStatus, value); }
		}
		public BinStatuses BinStatus
		{
			get { return _binStatus; }
			set { Set(ref _binStatus, value); }
		}
		public Directions Direction
		{
			get { return _direction; }
			set { Set(ref _direction, value); }
		}
		public FeatureStatuses InputGateStatus
		{
			get { return _inputGateStatus; }
			set { Set(ref _inputGateStatus, value); }
		}
		public bool Issuing
		{
			get { return _issuing; }
			set { Set(ref _issuing, value); }
		}
		public int ErrorCode
		{
			get { return _errorCode; }
			set { Set(ref _errorCode, value); }
		}
		public LogicalIOStatuses[] SensorStatus
		{
			get { return _sensorStatus; }
		}

		public void SetSensorStatus(int index, LogicalIOStatuses status)
		{
			Set(ref _sensorStatus[index], status);
		}

		public static string GetErrorDescription(int errorCode)
		{
			string description;
			return _errorDescriptions.TryGetValue(errorCode, out description) ? description : "Unknown error";
		}

		/// <summary>
		/// CommunicationStatus, card position, stacker, bin, direction, input gate, issuing, error
		/// code (low byte), then one byte per sensor.
		/// </summary>
		public override byte[] ToByteArray()
		{
			List<byte> data = new List<byte>(base.ToByteArray());
			data.AddRange(new byte[] { (byte)_cardPosition, (byte)_stackerStatus, (byte)_binStatus, (byte)_direction, (byte)_inputGateStatus, (byte)(_issuing ? 1 : 0), (byte)_errorCode });
			foreach (LogicalIOStatuses s in _sensorStatus)
				data.Add((byte)s);
			return data.ToArray();
		}
	}
}
