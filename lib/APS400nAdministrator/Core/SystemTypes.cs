namespace APS400nAdministrator.Core
{
	/// <summary>
	/// Kind of a controller (Systemy.TypSystemu).
	/// </summary>
	public enum SystemTypes
	{
		APS400 = 0,
		APSminiPlus = 1,
		INTEGRA = 2,
		ACU5 = 3,
		XR = 4,
		KR = 5
	}
}
