namespace APS400.DeviceInterface
{
	/// <summary>
	/// Whether a card read by a reader was granted access.
	/// </summary>
	public enum PermissionStatuses
	{
		Unknown,
		Valid,
		Invalid
	}
}
