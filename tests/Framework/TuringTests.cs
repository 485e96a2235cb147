/*
 * Round-trips digits, a space and non-ASCII letters through Turing.Encrypt and Decrypt, and checks
 * that Decrypt throws FormatException on text that was never encrypted.
 */
using System;
using tf.tur;
using Xunit;

namespace APS.Tests.Framework
{
	public class TuringTests
	{
		[Theory]
		[InlineData("0")]
		[InlineData("12345")]
		[InlineData("Pracoviště 7")]
		public void DecryptReversesEncrypt(string value)
		{
			string encoded = Turing.Encrypt(value);
			Assert.NotEqual(value, encoded);
			Assert.Equal(value, Turing.Decrypt(encoded));
		}

		[Fact]
		public void DecryptRejectsPlainText()
		{
			Assert.Throws<FormatException>(() => Turing.Decrypt("12 5"));
		}
	}
}
