/*
 * Checks that CardBytesFromString turns a hex card code into 8 bytes and rejects non-hex text.
 */
using APS400.BaseTypes;
using Xunit;

namespace APS.Tests.BaseTypes
{
	public class CardBytesTests
	{
		/// <summary>
		/// Digits are paired from the right, lowest byte first, and zero-padded to 8 bytes: "ABC"
		/// gives 0xBC, then the lone A as 0x0A.
		/// </summary>
		[Theory]
		[InlineData("0A1B", new byte[] { 0x1B, 0x0A, 0, 0, 0, 0, 0, 0 })]
		[InlineData("ABC", new byte[] { 0xBC, 0x0A, 0, 0, 0, 0, 0, 0 })]
		[InlineData("0102030405060708", new byte[] { 8, 7, 6, 5, 4, 3, 2, 1 })]
		public void CardBytesFromStringReadsHexFromTheRight(string code, byte[] expected)
		{
			Assert.Equal(expected, APS400BaseTypes.CardBytesFromString(code));
		}

		[Fact]
		public void CardBytesFromStringRejectsNonHexText()
		{
			Assert.Throws<System.FormatException>(() => APS400BaseTypes.CardBytesFromString("0G"));
		}
	}
}
