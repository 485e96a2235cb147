using System.Drawing;

namespace APS400nAdministrator.Core.CardDesignerInterface
{
	/// <summary>Kind of a card template item.</summary>
	public enum CardItemType
	{
		/// <summary>Fixed text.</summary>
		Text,
		/// <summary>A data field of the card holder (CardData key).</summary>
		Field,
		/// <summary>The card holder's portrait.</summary>
		Photo
	}

	/// <summary>One item of a card template; position and size in millimetres from the card's top left corner.</summary>
	public class CardItem
	{
		public CardItemType Type { get; set; }
		public RectangleF Bounds { get; set; }
		public string FontName { get; set; } = "DejaVu Sans";
		public float FontSize { get; set; } = 10f;
		public bool Bold { get; set; }
		public Color Color { get; set; } = Color.Black;
		/// <summary>Fixed text of a Text item.</summary>
		public string Text { get; set; } = string.Empty;
		/// <summary>CardData key of a Field item.</summary>
		public string Field { get; set; } = string.Empty;
	}
}
