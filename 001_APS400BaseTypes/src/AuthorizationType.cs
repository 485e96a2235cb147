namespace APS400.BaseTypes
{
	/// <summary>
	/// Represents authorization type for card authorization
	/// </summary>
	public enum AuthorizationType : int
	{
		// Local system authorization		
		Standalone = 2,
		// Server authorization		
		Online = 3
	}
}
