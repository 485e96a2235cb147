using APS400.BaseTypes;

namespace APS400.DeviceInterface
{
	// Delegates of the device events (Device, DeviceAPS400Controller).
	public delegate void CardDataEventHandler(object sender, CardData data);
	public delegate void CardFromStatusEventHandler(object sender, int systemId, int moduleId, ulong uid, byte keyCode, PermissionStatuses permissionStatus);
	public delegate void StatusEventHandler(object sender, byte[] data);
	public delegate void DeviceStatusDataEventHandler(object sender, DeviceStatusData deviceStatusData);
	public delegate void UpdateDatabaseControlCommandStatusEventHandler(object sender, long commandID, int status, int? param3);
	/// <summary>
	/// Asks the host whether a client has registered for this part of the device's data (timers, registers, counters).
	/// </summary>
	public delegate bool QueryEventHandler(object sender, byte hwAddress);
}
