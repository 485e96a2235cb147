namespace APS400.BaseTypes
{
	/// <summary>
	/// Licence request result
	/// </summary>
	public enum LicenceRequestResult
	{
		/// <summary>
		/// None means no handler set a result; the constructor never assigns it, so it stays None
		/// until a handler answers.
		/// </summary>
		None = 0,
		Allow = 1,
		Deny = 2
	}
}
