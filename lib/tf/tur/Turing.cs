using System;
using System.Text;

namespace tf.tur
{
	/// <summary>
	/// Reversible encoding of values the program keeps in its local configuration file (e.g. the
	/// attendant workplace Id): the UTF-8 bytes are mixed with a running key and written as Base64.
	/// Decrypt(Encrypt(s)) == s.
	/// </summary>
	public static class Turing
	{
		const byte Seed = 0x5A;

		public static string Encrypt(string s)
		{
			byte[] data = Encoding.UTF8.GetBytes(s);
			byte key = Seed;
			for (int i = 0; i < data.Length; i++)
			{
				data[i] ^= key;
				key = (byte)(key * 5 + data[i] + 1);
			}
			return Convert.ToBase64String(data);
		}

		/// <summary>Throws FormatException when s is not an encoded value.</summary>
		public static string Decrypt(string s)
		{
			byte[] data = Convert.FromBase64String(s);
			byte key = Seed;
			for (int i = 0; i < data.Length; i++)
			{
				byte encoded = data[i];
				data[i] ^= key;
				key = (byte)(key * 5 + encoded + 1);
			}
			return Encoding.UTF8.GetString(data);
		}
	}
}
