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
		CRT571 = 4
	}
}
