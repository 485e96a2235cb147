/*
 * Renders a card template through DesignerCanvas onto bitmaps and counts dark pixels in horizontal
 * bands to check what got printed. Each test builds the canvas from an XML template, inserts
 * people and cards into the SQL Server fixture, and prints a card by its new id onto a white page
 * bitmap. Ink measures bands in millimetres, so the assertions follow the Y and Height values of
 * the template elements. Malformed templates must fail while loading, before any printing.
 */
using System;
using System.Drawing;
using System.Xml;
using APS.Tests.Support;
using APSAdministrator.CardDesigner;
using Xunit;

namespace APS.Tests.Background
{
	public class DesignerCanvasTests : IClassFixture<SqlServerFixture>
	{
		/// <summary>
		/// The Text element covers 2 to 10 mm from the top and the Family field 30 to 40 mm, and no
		/// element reaches below 40 mm; the bands checked in the print test rely on this.
		/// </summary>
		const string Template = "<CardTemplate><Card Width=\"85.6\" Height=\"54\">"
			+ "<Text X=\"2\" Y=\"2\" Width=\"40\" Height=\"8\" Size=\"12\">VISITOR</Text>"
			+ "<Field X=\"2\" Y=\"30\" Width=\"80\" Height=\"10\" Size=\"14\" Name=\"Family\" />"
			+ "<Photo X=\"60\" Y=\"2\" Width=\"20\" Height=\"25\" /></Card></CardTemplate>";

		readonly SqlServerFixture _sql;

		public DesignerCanvasTests(SqlServerFixture sql)
		{
			_sql = sql;
		}

		static DesignerCanvas Load(string xml, string connectionString)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			DesignerCanvas canvas = new DesignerCanvas();
			// Only the first child of the root is handed to LoadFromXml, so the root's name does
			// not matter; for the Layout template that child is Layout, not a Card.
			canvas.LoadFromXml(doc.DocumentElement.FirstChild, connectionString);
			return canvas;
		}

		int Insert(string sql, params object[] values)
		{
			// SCOPE_IDENTITY in the same batch returns the identity of the row just inserted, as a
			// decimal, hence Convert.ToInt32.
			return Convert.ToInt32(_sql.Scalar(sql + "; select SCOPE_IDENTITY()", values));
		}

		static Bitmap Page(Action<Graphics> draw)
		{
			// At 96 dpi, 330 by 210 pixels is about 87.3 by 55.6 mm, just larger than the 85.6 by
			// 54 mm card.
			Bitmap bitmap = new Bitmap(330, 210);
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.Clear(Color.White);
				draw(g);
			}
			return bitmap;
		}

		/// Non-white pixels of a 96 dpi page between the given millimetres from the top.
		static int Ink(Bitmap page, float fromMm, float toMm)
		{
			int ink = 0;
			// Millimetres become pixel rows as mm * 96 / 25.4, truncated: the band 2 to 10 mm
			// scans rows 7 through 36.
			for (int y = (int)(fromMm * 96 / 25.4f); y < (int)(toMm * 96 / 25.4f); y++)
				for (int x = 0; x < page.Width; x++)
					if (page.GetPixel(x, y).GetBrightness() < 0.5f)
						ink++;
			return ink;
		}

		[Fact]
		public void PrintPutsTheCardHoldersNameIntoItsField()
		{
			DesignerCanvas canvas = Load(Template, _sql.ConnectionString);
			int person = Insert("insert into Osoby (ID_Strom, Prijmeni, Jmeno, Expirace) values (2, N'Novák', N'Jan', '2030-01-01T00:00:00')");
			Bitmap named = Page(g => canvas.Print(g, Insert("insert into Karty (Kod, ID_Osoba, Priznaky) values ('0000000000ABCDEF', @p0, 2)", person)));
			person = Insert("insert into Osoby (ID_Strom, Prijmeni, Jmeno, Expirace) values (2, N'', N'Jan', '2030-01-01T00:00:00')");
			Bitmap unnamed = Page(g => canvas.Print(g, Insert("insert into Karty (Kod, ID_Osoba, Priznaky) values ('0000000000ABCDED', @p0, 2)", person)));

			Assert.True(Ink(named, 2, 10) > 30);
			// Only the surname differs between the two cards, so the band holding the fixed
			// VISITOR text must come out the same for both.
			Assert.Equal(Ink(named, 2, 10), Ink(unnamed, 2, 10));
			Assert.True(Ink(named, 30, 40) > 30);
			// With an empty surname the Family field leaves its band blank.
			Assert.Equal(0, Ink(unnamed, 30, 40));
			Assert.Equal(0, Ink(named, 42, 54));
		}

		[Fact]
		public void CardWithoutPersonIsNotPrinted()
		{
			// The card row has no person (ID_Osoba is NULL), and printing it must throw rather
			// than draw.
			int card = Insert("insert into Karty (Kod, ID_Osoba, Priznaky) values ('0000000000ABCDEE', NULL, 2)");
			DesignerCanvas canvas = Load(Template, _sql.ConnectionString);
			Assert.Throws<InvalidOperationException>(() => Page(g => canvas.Print(g, card)));
		}

		/// <summary>
		/// Each template lacks something the valid one has: a Field without Name or size, a Barcode
		/// element, a Text without X, and a root whose first child is Layout instead of Card.
		/// </summary>
		[Theory]
		[InlineData("<T><Card><Field X=\"1\" Y=\"1\" /></Card></T>")]
		[InlineData("<T><Card><Barcode X=\"1\" Y=\"1\" /></Card></T>")]
		[InlineData("<T><Card><Text Y=\"1\">A</Text></Card></T>")]
		[InlineData("<T><Layout /></T>")]
		public void MalformedTemplateIsRefused(string xml)
		{
			Assert.Throws<FormatException>(() => Load(xml, _sql.ConnectionString));
		}
	}
}
