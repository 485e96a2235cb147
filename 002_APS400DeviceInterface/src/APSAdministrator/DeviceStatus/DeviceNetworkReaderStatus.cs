namespace APSAdministrator.DeviceStatus
{
	/// <summary>
	/// Status of an APS mini Plus reader: its card status byte and module status byte as the
	/// reader reports them.
	/// </summary>
	public class DeviceNetworkReaderStatus : DeviceStatus
	{
		private byte _cardStatus;
		private byte _moduleStatus;

		public byte CardStatus
		{
			get { return _cardStatus; }
		}
		public byte ModuleStatus
		{
			get { return _moduleStatus; }
		}

		public void FromAPSminiPlusStatusBytes(byte cardStatus, byte moduleStatus)
		{
			Set(ref _cardStatus, cardStatus);
			Set(ref _moduleStatus, moduleStatus);
		}

		/// <summary>
		/// CommunicationStatus, card status, module status.
		/// </summary>
		public override byte[] ToByteArray()
		{
			return new byte[] { base.ToByteArray()[0], _cardStatus, _moduleStatus };
		}
	}
}
