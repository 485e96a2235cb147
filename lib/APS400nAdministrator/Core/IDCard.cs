using System;
using System.Collections.Generic;
using System.Linq;
using TF.Winform.Translations;

namespace APS400nAdministrator.Core
{
	/// <summary>
	/// A card (table Karty). Visitors, OneShot, APSKey and Deleted are the bits of Priznaky.
	/// </summary>
	public class IDCard
	{
		/// <summary>Bits of Karty.Priznaky.</summary>
		[Flags]
		public enum enStatusFlags
		{
			Deleted = 0x01,
			SparePass = 0x02,
			OneShot = 0x04,
			APSKey = 0x08
		}

		/// <summary>
		/// What an APS Key card holds compared with the data planned for it. Ok and
		/// SectorsMissing are cards in use; the others hold data of another issue, and
		/// InvalidPlainText holds no valid key data.
		/// </summary>
		public enum APSKeyCardActualStatus
		{
			Ok,
			SectorsMissing,
			InvalidPlainText,
			Personal,
			Resident,
			Visitor,
			Special,
			UnknownActual
		}

		/// <summary>Length of the key data header: card index, person id, expiration.</summary>
		const int KeyHeaderLength = 9;

		public int Id { get; set; }
		public IDCardCode Code { get; set; }
		public string Text { get; set; }
		/// <summary>The holder (Karty.ID_Osoba); 0 for a free card.</summary>
		public int IDPerson { get; set; }
		public enStatusFlags Flags { get; set; }
		/// <summary>The key data last written to an APS Key card (Karty.APSKeyData).</summary>
		public byte[] APSKeyData { get; set; }
		/// <summary>The holder's name, for grids.</summary>
		public string PersonText { get; set; }
		public string Tag { get; set; }
		public string APSKeyCardStatusText { get; set; }
		public string APSKeyCardStatusDescription { get; set; }

		public bool Visitors { get { return GetFlag(enStatusFlags.SparePass); } set { SetFlag(enStatusFlags.SparePass, value); } }
		public bool OneShot { get { return GetFlag(enStatusFlags.OneShot); } set { SetFlag(enStatusFlags.OneShot, value); } }
		public bool APSKey { get { return GetFlag(enStatusFlags.APSKey); } set { SetFlag(enStatusFlags.APSKey, value); } }
		public bool Deleted { get { return GetFlag(enStatusFlags.Deleted); } set { SetFlag(enStatusFlags.Deleted, value); } }

		bool GetFlag(enStatusFlags f)
		{
			return (Flags & f) == f;
		}

		void SetFlag(enStatusFlags f, bool value)
		{
			Flags = value ? Flags | f : Flags & ~f;
		}

		/// <summary>
		/// The key data this card should hold for the person: the card index, the person's id,
		/// the expiration date (yyyymmdd, 0 when expiration is not used), then one sector per
		/// controller that serves APS Key readers (Flags 2), by address.
		/// </summary>
		public APSKeyCardData GetAPSKeyCardData(bool useCardExpiration, IDPerson person, IDFolder folder, IDControllerCollection controllers, int cardIndex)
		{
			List<byte> data = new List<byte>();
			data.Add((byte)cardIndex);
			data.AddRange(BigEndian(person == null ? 0 : person.Id));
			int expiration = useCardExpiration && person != null ? person.CardExp.Year * 10000 + person.CardExp.Month * 100 + person.CardExp.Day : 0;
			data.AddRange(BigEndian(expiration));
			if (controllers != null)
			{
				foreach (IDController c in controllers.Where(x => x.Flags == 2).OrderBy(x => x.HWAddress))
				{
					data.Add((byte)c.HWAddress);
				}
			}
			return new APSKeyCardData(data.ToArray());
		}

		/// <summary>
		/// Compares the key data on the card (APSKeyData) with the planned data.
		/// </summary>
		public APSKeyCardActualStatus GetAPSKeyCardActualStatus(int aPSKeyIndexResident, int aPSKeyIndexHotel, int aPSKeyIndexVisitor, int aPSKeyIndexSpecial, byte[] planned, IDPerson person)
		{
			byte[] actual = APSKeyData;
			if (actual == null || actual.Length < KeyHeaderLength)
				return APSKeyCardActualStatus.InvalidPlainText;
			if (planned != null && actual.SequenceEqual(planned))
				return APSKeyCardActualStatus.Ok;
			if (planned != null && planned.Length >= KeyHeaderLength
				&& actual.Take(KeyHeaderLength).SequenceEqual(planned.Take(KeyHeaderLength))
				&& actual.Skip(KeyHeaderLength).All(b => planned.Skip(KeyHeaderLength).Contains(b)))
				return APSKeyCardActualStatus.SectorsMissing;
			int idPerson = (actual[1] << 24) | (actual[2] << 16) | (actual[3] << 8) | actual[4];
			if (person != null && idPerson == person.Id)
				return APSKeyCardActualStatus.Personal;
			int index = actual[0];
			if (index == aPSKeyIndexVisitor)
				return APSKeyCardActualStatus.Visitor;
			if (index == aPSKeyIndexSpecial)
				return APSKeyCardActualStatus.Special;
			if (index == aPSKeyIndexResident || index == aPSKeyIndexHotel)
				return APSKeyCardActualStatus.Resident;
			return APSKeyCardActualStatus.UnknownActual;
		}

		// Texts of the card statuses (translatable: "Card statuses" in the program's menu).
		[Translatable] static string rsStatusOk = "OK";
		[Translatable] static string rsStatusSectorsMissing = "Chybí sektory";
		[Translatable] static string rsStatusInvalidPlainText = "Neplatná data";
		[Translatable] static string rsStatusPersonal = "Osobní";
		[Translatable] static string rsStatusResident = "Rezident";
		[Translatable] static string rsStatusVisitor = "Návštěva";
		[Translatable] static string rsStatusSpecial = "Speciální";
		[Translatable] static string rsStatusUnknownActual = "Neznámá";
		[Translatable] static string rsDescriptionOk = "Karta obsahuje aktuální data.";
		[Translatable] static string rsDescriptionSectorsMissing = "Na kartě chybí data některých řídicích jednotek.";
		[Translatable] static string rsDescriptionInvalidPlainText = "Karta neobsahuje platná data APS Key.";
		[Translatable] static string rsDescriptionPersonal = "Karta obsahuje starší data této osoby.";
		[Translatable] static string rsDescriptionResident = "Karta obsahuje data rezidenta.";
		[Translatable] static string rsDescriptionVisitor = "Karta obsahuje data návštěvy.";
		[Translatable] static string rsDescriptionSpecial = "Karta obsahuje speciální data.";
		[Translatable] static string rsDescriptionUnknownActual = "Karta obsahuje data neznámého typu.";

		public static string GetDefaultAPSKeyCardStatusText(APSKeyCardActualStatus status)
		{
			switch (status)
			{
				case APSKeyCardActualStatus.Ok: return rsStatusOk;
				case APSKeyCardActualStatus.SectorsMissing: return rsStatusSectorsMissing;
				case APSKeyCardActualStatus.InvalidPlainText: return rsStatusInvalidPlainText;
				case APSKeyCardActualStatus.Personal: return rsStatusPersonal;
				case APSKeyCardActualStatus.Resident: return rsStatusResident;
				case APSKeyCardActualStatus.Visitor: return rsStatusVisitor;
				case APSKeyCardActualStatus.Special: return rsStatusSpecial;
				default: return rsStatusUnknownActual;
			}
		}

		public static string GetDefaultAPSKeyCardStatusDescription(APSKeyCardActualStatus status)
		{
			switch (status)
			{
				case APSKeyCardActualStatus.Ok: return rsDescriptionOk;
				case APSKeyCardActualStatus.SectorsMissing: return rsDescriptionSectorsMissing;
				case APSKeyCardActualStatus.InvalidPlainText: return rsDescriptionInvalidPlainText;
				case APSKeyCardActualStatus.Personal: return rsDescriptionPersonal;
				case APSKeyCardActualStatus.Resident: return rsDescriptionResident;
				case APSKeyCardActualStatus.Visitor: return rsDescriptionVisitor;
				case APSKeyCardActualStatus.Special: return rsDescriptionSpecial;
				default: return rsDescriptionUnknownActual;
			}
		}

		public override string ToString()
		{
			return Text;
		}

		static byte[] BigEndian(int value)
		{
			return new byte[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
		}
	}

	/// <summary>
	/// Key data planned for an APS Key card.
	/// </summary>
	public class APSKeyCardData
	{
		public APSKeyCardData(byte[] plainData)
		{
			PlainData = plainData;
		}

		public byte[] PlainData { get; private set; }
	}
}
