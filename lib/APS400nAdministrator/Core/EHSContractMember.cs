/*
 * Holds one person's membership in an EHS contract: the contract and person ids, the validity
 * range From to To, entry, exit and deletion flags, and two untyped Tag slots. The nested status
 * enum has one translatable text per value, and GetEHSStatusString maps a value to that text.
 */
using System;
using TF.Winform.Translations;

namespace APS400nAdministrator.Core
{
	/// <summary>
	/// A person's membership in an EHS contract (table EhsNavsteva_Osoba), keyed by contract and
	/// person.
	/// </summary>
	public class EHSContractMember
	{
		/// <summary>
		/// Every value except UNDEFINED has its own case in GetEHSStatusString; a value added here
		/// without a case there shows as rsUNDEFINED.
		/// </summary>
		public enum EHSContractMemberStatus
		{
			UNDEFINED,
			QUALIFICATION_NOT_FULFILED,
			OUT_OF_VALIDITY,
			OUT_SIDE,
			INSIDE_WORKS_OUT_OF_VALIDITY,
			INSIDE_WORKS,
			INSIDE_NO_RIGHTS_SOLVING,
			INSIDE_NO_CARD,
			LateIssue,
			MissingQualification,
			Present,
			PresentedLate
		}

		/// <summary>
		/// Public static fields read at each call of GetEHSStatusString, so a text changed at run
		/// time shows from the next call on.
		/// </summary>
		[Translatable] public static string rsUNDEFINED = "Neurčen";
		[Translatable] public static string rsQUALIFICATION_NOT_FULFILED = "Nesplněna kvalifikace";
		[Translatable] public static string rsOUT_OF_VALIDITY = "Mimo platnost";
		[Translatable] public static string rsOUT_SIDE = "Venku";
		[Translatable] public static string rsINSIDE_WORKS_OUT_OF_VALIDITY = "Uvnitř, pracuje mimo platnost";
		[Translatable] public static string rsINSIDE_WORKS = "Uvnitř, pracuje";
		[Translatable] public static string rsINSIDE_NO_RIGHTS_SOLVING = "Uvnitř, není v žádné oblasti";
		[Translatable] public static string rsINSIDE_NO_CARD = "Uvnitř, bez karty";
		[Translatable] public static string rsLateIssue = "Pozdní vydání";
		[Translatable] public static string rsMissingQualification = "Chybí kvalifikace";
		[Translatable] public static string rsPresent = "Přítomen";
		[Translatable] public static string rsPresentedLate = "Dostavil se pozdě";

		public int Id_EHSContract { get; set; }
		public int Id_Person { get; set; }

		/// <summary>
		/// The member as a resident (person) of table Osoby: the same person as Id_Person.
		/// </summary>
		public int IdResident { get { return Id_Person; } }

		/// <summary>
		/// From and To bound the membership; nothing here checks that From is not after To.
		/// </summary>
		public DateTime From { get; set; }
		public DateTime To { get; set; }
		/// <summary>
		/// Entered, Left and Deleted are plain flags; this class never sets them itself.
		/// </summary>
		public bool Entered { get; set; }
		public bool Left { get; set; }
		public bool Deleted { get; set; }

		// Client side: the loaded person and the computed status.
		public object Tag { get; set; }
		/// <summary>
		/// Tag and Tag2 are untyped: a reader must cast to the type its writer stored, and a wrong
		/// cast fails only at run time.
		/// </summary>
		public object Tag2 { get; set; }

		/// <summary>
		/// UNDEFINED, and any value without its own case, including an integer cast that names no
		/// member, falls to the default and gives rsUNDEFINED.
		/// </summary>
		public static string GetEHSStatusString(EHSContractMemberStatus status)
		{
			switch (status)
			{
				case EHSContractMemberStatus.QUALIFICATION_NOT_FULFILED: return rsQUALIFICATION_NOT_FULFILED;
				case EHSContractMemberStatus.OUT_OF_VALIDITY: return rsOUT_OF_VALIDITY;
				case EHSContractMemberStatus.OUT_SIDE: return rsOUT_SIDE;
				case EHSContractMemberStatus.INSIDE_WORKS_OUT_OF_VALIDITY: return rsINSIDE_WORKS_OUT_OF_VALIDITY;
				case EHSContractMemberStatus.INSIDE_WORKS: return rsINSIDE_WORKS;
				case EHSContractMemberStatus.INSIDE_NO_RIGHTS_SOLVING: return rsINSIDE_NO_RIGHTS_SOLVING;
				case EHSContractMemberStatus.INSIDE_NO_CARD: return rsINSIDE_NO_CARD;
				case EHSContractMemberStatus.LateIssue: return rsLateIssue;
				case EHSContractMemberStatus.MissingQualification: return rsMissingQualification;
				case EHSContractMemberStatus.Present: return rsPresent;
				case EHSContractMemberStatus.PresentedLate: return rsPresentedLate;
				default: return rsUNDEFINED;
			}
		}
	}
}
