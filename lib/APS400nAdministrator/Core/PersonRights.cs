using System;

namespace APS400nAdministrator.Core
{
	/// <summary>
	/// Operator rights of a person (bit mask Osoby.Prava).
	/// </summary>
	[Flags]
	public enum PersonRights
	{
		None = 0,
		Administrator = 0x01,
		VisitorSystemOperator = 0x02,
		SpareCardsIssuer = 0x04,
		VisResidentPhotographer = 0x08
	}
}
