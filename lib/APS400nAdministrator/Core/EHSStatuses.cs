using System;

namespace APS400nAdministrator.Core
{
	/// <summary>
	/// States of an EHS contract, in the order a contract goes through them; the contract list
	/// sorts by this value.
	/// </summary>
	public enum EHSStatuses
	{
		CREATED = 0,
		CreatedManually = 1,
		Started = 2
	}
}
