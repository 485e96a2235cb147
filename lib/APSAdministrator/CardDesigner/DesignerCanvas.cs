using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Xml;
using APS400nAdministrator.Core.CardDesignerInterface;

namespace APSAdministrator.CardDesigner
{
	/// <summary>
	/// A card template (from GTDatabase) and its drawing with a card holder's data. The template
	/// node is a Card element, sizes in millimetres:
	///   &lt;Card Width="85.6" Height="54"&gt;
	///     &lt;Text X="4" Y="4" Width="50" Height="8" Font="DejaVu Sans" Size="12" Bold="true" Color="003366"&gt;VISITOR&lt;/Text&gt;
	///     &lt;Field X="4" Y="20" Width="50" Height="6" Size="10" Name="Family" /&gt;
	///     &lt;Photo X="60" Y="4" Width="20" Height="26" /&gt;
	///   &lt;/Card&gt;
	/// Field names are those of CardData (Family, Name, Title, Workplace, Telephone, EMail, Expiration, CardCode, CardText).
	/// </summary>
	public class DesignerCanvas
	{
		string _connectionString;

		public SizeF CardSize { get; private set; } = new SizeF(85.6f, 54f);
		public List<CardItem> Items { get; } = new List<CardItem>();

		/// <summary>Loads the template's Card element; the connection string is used to read the card holder's data.</summary>
		public void LoadFromXml(XmlNode node, string connectionString)
		{
			if (node == null || node.Name != "Card")
				throw new FormatException("The card template has no Card element.");
			_connectionString = connectionString;
			Items.Clear();
			CardSize = new SizeF(Number(node, "Width", 85.6f), Number(node, "Height", 54f));

			foreach (XmlNode child in node.ChildNodes)
			{
				if (child.NodeType != XmlNodeType.Element)
					continue;
				CardItemType type;
				if (!Enum.TryParse(child.Name, false, out type))
					throw new FormatException("Unknown card template item " + child.Name + ".");
				float x = Number(child, "X", null), y = Number(child, "Y", null);
				CardItem item = new CardItem
				{
					Type = type,
					Bounds = new RectangleF(x, y, Number(child, "Width", CardSize.Width - x), Number(child, "Height", CardSize.Height - y)),
					FontSize = Number(child, "Size", 10f),
					Text = child.InnerText,
				};
				XmlAttribute a;
				if ((a = child.Attributes["Font"]) != null)
					item.FontName = a.Value;
				if ((a = child.Attributes["Bold"]) != null)
					item.Bold = bool.Parse(a.Value);
				if ((a = child.Attributes["Color"]) != null)
					item.Color = Color.FromArgb(255, Color.FromArgb(int.Parse(a.Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture)));
				if (type == CardItemType.Field)
				{
					if ((a = child.Attributes["Name"]) == null)
						throw new FormatException("A Field item has no Name.");
					item.Field = a.Value;
				}
				Items.Add(item);
			}
		}

		static float Number(XmlNode node, string name, float? defaultValue)
		{
			XmlAttribute a = node.Attributes[name];
			if (a == null)
			{
				if (defaultValue == null)
					throw new FormatException(node.Name + " has no " + name + ".");
				return defaultValue.Value;
			}
			return float.Parse(a.Value, NumberStyles.Float, CultureInfo.InvariantCulture);
		}

		/// <summary>Reads the data of the person the card is assigned to, and the card's text.</summary>
		public CardData LoadCardData(int cardId)
		{
			CardData data = new CardData();
			using (SqlConnection connection = new SqlConnection(_connectionString))
			{
				connection.Open();
				SqlCommand cmd = new SqlCommand("select IsNull(O.[Prijmeni], ''), IsNull(O.[Jmeno], ''), IsNull(O.[Titul], ''), IsNull(O.[Pracoviste], ''), IsNull(O.[Telefon], ''), IsNull(O.[EMail], ''), K.[Kod], O.[Expirace], O.[Foto], IsNull(K.[Text], '') from [Karty] K inner join [Osoby] O on O.[IDOsoba] = K.[ID_Osoba] where K.[IDKarta] = @IDKarta", connection);
				cmd.Parameters.AddWithValue("@IDKarta", cardId);
				using (SqlDataReader reader = cmd.ExecuteReader())
				{
					if (!reader.Read())
						throw new InvalidOperationException("The card " + cardId + " is not assigned to a person.");
					string[] names = { "Family", "Name", "Title", "Workplace", "Telephone", "EMail", "CardCode" };
					for (int i = 0; i < names.Length; i++)
						data.Fields[names[i]] = reader.GetString(i);
					data.Fields["Expiration"] = reader.GetDateTime(7).ToShortDateString();
					data.Portrait = reader.IsDBNull(8) ? null : (byte[])reader.GetValue(8);
					data.Fields["CardText"] = reader.GetString(9);
				}
			}
			return data;
		}

		/// <summary>
		/// Draws the template filled with the data at the graphics' origin, in its device pixels
		/// (millimetres and points are converted with its resolution here, because Mono's
		/// libgdiplus places text without the page unit).
		/// </summary>
		public void Draw(Graphics graphics, CardData data)
		{
			graphics.PageUnit = GraphicsUnit.Pixel;
			float mmX = graphics.DpiX / 25.4f, mmY = graphics.DpiY / 25.4f;
			foreach (CardItem item in Items)
			{
				RectangleF bounds = new RectangleF(item.Bounds.X * mmX, item.Bounds.Y * mmY, item.Bounds.Width * mmX, item.Bounds.Height * mmY);
				if (item.Type == CardItemType.Photo)
				{
					if (data.Portrait != null && data.Portrait.Length > 0)
						using (Image image = Image.FromStream(new MemoryStream(data.Portrait)))
							graphics.DrawImage(image, bounds);
					continue;
				}
				string text = item.Text;
				if (item.Type == CardItemType.Field && !data.Fields.TryGetValue(item.Field, out text))
					text = string.Empty;
				using (Font font = new Font(item.FontName, item.FontSize * graphics.DpiY / 72f, item.Bold ? FontStyle.Bold : FontStyle.Regular, GraphicsUnit.Pixel))
				using (Brush brush = new SolidBrush(item.Color))
					graphics.DrawString(text, font, brush, bounds);
			}
		}

		/// <summary>
		/// Draws the card of the given id (PrintPage of the card printer): the card is drawn into
		/// a 300 dpi image, which is placed at the graphics' origin in its real size.
		/// </summary>
		public void Print(Graphics graphics, int cardId)
		{
			CardData data = LoadCardData(cardId);
			using (Bitmap card = new Bitmap((int)Math.Ceiling(CardSize.Width * 300 / 25.4f), (int)Math.Ceiling(CardSize.Height * 300 / 25.4f)))
			{
				card.SetResolution(300, 300);
				using (Graphics g = Graphics.FromImage(card))
				{
					g.Clear(Color.White);
					Draw(g, data);
				}
				graphics.PageUnit = GraphicsUnit.Millimeter;
				graphics.DrawImage(card, new RectangleF(0, 0, CardSize.Width, CardSize.Height));
			}
		}
	}
}
