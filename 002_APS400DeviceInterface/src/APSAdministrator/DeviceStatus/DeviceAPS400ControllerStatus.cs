namespace APSAdministrator.DeviceStatus
{
	/// <summary>
	/// Status of an APS 400 controller: the last status, register and timer blocks it answered.
	/// </summary>
	public class DeviceAPS400ControllerStatus : DeviceStatus
	{
		private byte[] _statusData = new byte[0];
		private byte[] _registersData = new byte[0];
		private byte[] _timersData = new byte[0];

		public byte[] StatusData
		{
			get { return _statusData; }
		}

		public void SetStatusData(byte[] acsStatus)
		{
			_statusData = (byte[])acsStatus.Clone();
			Changed = true;
		}

		public void SetRegistersData(byte[] registersStatus)
		{
			_registersData = (byte[])registersStatus.Clone();
			Changed = true;
		}

		public void SetTimersData(byte[] timersStatus)
		{
			_timersData = (byte[])timersStatus.Clone();
			Changed = true;
		}

		/// <summary>
		/// CommunicationStatus, then the status block.
		/// </summary>
		public override byte[] ToByteArray()
		{
			byte[] data = new byte[_statusData.Length + 1];
			data[0] = base.ToByteArray()[0];
			_statusData.CopyTo(data, 1);
			return data;
		}
	}
}
