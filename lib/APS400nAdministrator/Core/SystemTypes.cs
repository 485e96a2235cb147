namespace APS400nAdministrator.Core
{
	/// <summary>
	/// Kind of a controller (Systemy.TypSystemu). INTEGRA and ACU5 are other names of the two
	/// kinds whose readers the image monitor shows (APS400 and APSminiPlus).
	/// </summary>
	public enum SystemTypes
	{
		APS400 = 0,
		APSminiPlus = 1,
		INTEGRA = APS400,
		ACU5 = APSminiPlus,
		XR = 4,
		KR = 5
	}
}
