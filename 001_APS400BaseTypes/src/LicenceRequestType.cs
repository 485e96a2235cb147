namespace APS400.BaseTypes
{
	/// <summary>
	/// Licence request type
	/// </summary>
	public enum LicenceRequestType
	{
		#region Old licences

		/// <summary>
		/// The values are explicit and sequential up to 0x0A; new types need fresh numbers so
		/// existing ones keep their meaning.
		/// </summary>
		None = 0,
		/// <summary>
		/// Actual licence 
		/// </summary>
		TA = 0x01,
		/// <summary>
		/// Upcoming licence	
		/// </summary>
		VIS = 0x02,
		/// <summary>
		/// Storno licence
		/// </summary>
		ST = 0x03,
		/// <summary>
		/// Open office licence
		/// </summary>
		OPN = 0x04,
		/// <summary>
		/// Record block read licence - not used	
		/// </summary>
		REC = 0x05,
		/// <summary>
		/// Licence for card supervision
		/// </summary>
		NDW = 0x06,
		/// <summary>
		/// Not used licence
		/// </summary>
		GS = 0x07,
		/// <summary>
		/// Number of allowed systems in the online mode
		/// </summary>
		ONLINE = 0x08,

		#endregion
		#region New licences

		/// <summary>
		/// Licence for the resident mode of the delay value in the time zone.
		/// </summary>
		GT = 0x09,

		/// <summary>
		/// License For the Central Register option
		/// </summary>
		CR = 0x0A
		#endregion
	}
}
