namespace APS400nAdministrator.Core
{
	/// <summary>
	/// A controller whose user events are module-wide: on XR and KR controllers a user event
	/// names a module by its address.
	/// </summary>
	public class IDControllerXRKR : IDController
	{
		/// <summary>Values of IDController.Flags: All = user events of its own (APS 420), XR and KR = one per module.</summary>
		public enum IDControllerFlags
		{
			All = 2,
			XR = 3,
			KR = 4
		}
	}
}
