namespace APS400.BaseTypes
{
	/// <summary>
	/// APS-400 packet type.
	/// </summary>
	public enum PacketType : int
	{
		/// <summary>
		/// Explicit numbers suggest the value is stored or compared as a number, so existing
		/// members should keep theirs.
		/// </summary>
		Standard9Bits = 0,
		Standard8Bits = 1,
		Advanced8Bits = 2,
		Text_JA121T = 3,
		/// <summary>
		/// Advanced7/7 packet type used for communication with CRT-571 card issuing machine. 
		/// </summary>
		CRT571 = 4,
		/// <summary>
		/// Names used by 002 that no line configuration produces (LineCfg maps unknown numbers to
		/// Advanced8Bits).
		/// </summary>
		_9bits = 5,
		UnknownOrUnspecified = 6,
		Dialog = 7,
		ACS = 8
	}
}
