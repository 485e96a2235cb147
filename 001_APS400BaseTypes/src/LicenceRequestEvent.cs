namespace APS400.BaseTypes
{
	/// <summary>
	/// Represents the method that will handle an event.
	/// </summary>
	public delegate void LicenceRequestEvent(object sender, LicenceRequestEventArgs request);
}
