using System.Collections.Generic;

namespace APSAdministrator.DeviceStatus
{
	/// <summary>
	/// State of a device as the line sees it. Setters raise Changed when the value moves, so a
	/// device can clear Changed, set the state and report only real changes. ToByteArray gives the
	/// block sent with DeviceStatusChanged; derived classes append their own state to it.
	/// The static Connected, Disconnected and Problems are the three answers of GetDeviceStatus.
	/// </summary>
	public class DeviceStatus
	{
		public enum CommunicationStatuses
		{
			Ok,
			Timeout,
			Error,
			Communication
		}

		/// <summary>
		/// Passage direction of a dispenser; Entry and Exit are the names 001's configuration stores.
		/// </summary>
		public enum Directions
		{
			Undefined,
			Entry,
			Exit
		}

		public enum FeatureStatuses
		{
			Disabled,
			Enabled
		}

		public enum LogicalIOStatuses
		{
			Inactive,
			Active
		}

		public static DeviceStatus Connected { get; } = new DeviceStatus("Connected");
		public static DeviceStatus Disconnected { get; } = new DeviceStatus("Disconnected");
		public static DeviceStatus Problems { get; } = new DeviceStatus("Problems");

		private string _name;
		private CommunicationStatuses _communicationStatus = CommunicationStatuses.Ok;

		public bool Changed { get; set; }

		public CommunicationStatuses CommunicationStatus
		{
			get { return _communicationStatus; }
			set { Set(ref _communicationStatus, value); }
		}

		public DeviceStatus()
		{
		}

		private DeviceStatus(string name)
		{
			_name = name;
		}

		protected void Set<T>(ref T field, T value)
		{
			if (!EqualityComparer<T>.Default.Equals(field, value))
			{
				field = value;
				Changed = true;
			}
		}

		/// <summary>
		/// First byte: CommunicationStatus.
		/// </summary>
		public virtual byte[] ToByteArray()
		{
			return new byte[] { (byte)_communicationStatus };
		}

		public override string ToString()
		{
			return _name ?? _communicationStatus.ToString();
		}
	}
}
