using System;
using System.Globalization;

namespace APS400nAdministrator.Core
{
	/// <summary>
	/// The code of a card, written as 16 hexadecimal digits (Karty.Kod).
	/// </summary>
	public class IDCardCode : IComparable<IDCardCode>
	{
		public IDCardCode(ulong val)
		{
			Value = val;
		}

		public ulong Value { get; private set; }

		/// <summary>
		/// The code from its hexadecimal text.
		/// </summary>
		public static IDCardCode Parse(string text)
		{
			return new IDCardCode(ulong.Parse(text.Trim(), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
		}

		public int CompareTo(IDCardCode data)
		{
			if (data == null)
				return 1;
			return Value.CompareTo(data.Value);
		}

		public override bool Equals(object obj)
		{
			IDCardCode other = obj as IDCardCode;
			return other != null && other.Value == Value;
		}

		public override int GetHashCode()
		{
			return Value.GetHashCode();
		}

		public override string ToString()
		{
			return Value.ToString("X16");
		}
	}
}
