using System;
using System.Collections.Generic;

namespace APS400nAdministrator.Core.CardDesignerInterface
{
	/// <summary>
	/// The data a card template is filled with: the card holder's fields by name (Family, Name,
	/// Title, Workplace, Telephone, EMail, Expiration, CardCode, CardText) and portrait.
	/// </summary>
	public class CardData
	{
		public Dictionary<string, string> Fields { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		public byte[] Portrait { get; set; }
	}
}
