// STAND-IN for the licence server / licence verification of the maker, which cannot run here.
// It ALWAYS refuses: no key, no licence data and no setting makes it pass. The licence check of
// the program (IDDatabase.GetAPSLltResult -> LltResult.LicensesSufficient) therefore stays in force.

namespace Licensing
{
	/// <summary>Licence verification stand-in: always refuses.</summary>
	public static class LicenceVerification
	{
		/// <summary>
		/// Asks whether the licences for the applications in appMask (16 = VIS, 32 = EHS) suffice.
		/// The stand-in always answers false.
		/// </summary>
		public static bool Verify(int appMask)
		{
			return false;
		}
	}
}
