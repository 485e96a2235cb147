/*
 * Holds one status-history entry of an EHS contract and turns its status into display text: three
 * statuses have translatable texts, every other one shows its enum name.
 */
using System;
using TF.Winform.Translations;

namespace APS400nAdministrator.Core
{
	/// <summary>
	/// One entry of an EHS contract's status history (table EHSContractStatus).
	/// </summary>
	public class EHSContractStatus
	{
		[Translatable] public static string rsCREATED = "Vytvořen";
		[Translatable] public static string rsCreatedManually = "Vytvořen ručně";
		[Translatable] public static string rsStarted = "Zahájen";

		public int Id { get; set; }
		public int Id_EHSContract { get; set; }
		public int Id_Person { get; set; }
		public DateTime DateTime { get; set; }
		/// <summary>
		/// Starts as an empty string rather than null, so a new entry's Description can be used
		/// without a null check.
		/// </summary>
		public string Description { get; set; } = string.Empty;
		public EHSStatuses EHSStatus { get; set; }

		public static string GetEHSStatusString(EHSStatuses eHSStatus)
		{
			switch (eHSStatus)
			{
				case EHSStatuses.CREATED:
					return rsCREATED;
				case EHSStatuses.CreatedManually:
					return rsCreatedManually;
				case EHSStatuses.Started:
					return rsStarted;
				default:
					// Statuses without their own text fall back to the enum member name, or to the
					// bare number when the value names no member.
					return eHSStatus.ToString();
			}
		}
	}
}
