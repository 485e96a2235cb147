using System.ComponentModel;

namespace APS400.BaseTypes
{
	/// <summary>
	/// Device initialization type for card issuing machine.
	/// </summary>
	public enum CRT571InitializationType : int
	{
		/// <summary>
		/// The values start at 0x30, so each one is an ASCII digit character, '0' to '2'.
		/// </summary>
		MoveToCardHoldingPosition = 0x30,
		CaptureToBin = 0x31,
		/// <summary>
		/// Hidden from property grids but still valid on load, since Enum.IsDefined accepts it.
		/// </summary>
		[ Browsable(false) ]
		NoAction = 0x32
	}
}
