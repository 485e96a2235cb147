namespace APS400nAdministrator.Core
{
	/// <summary>
	/// A yes/no state that starts unknown: a new TriState equals neither Yes nor No until one of
	/// them is assigned. True, Online, Running and State_on are other names of Yes.
	/// </summary>
	public class TriState
	{
		private readonly int _value;

		public TriState() : this(0)
		{
		}

		private TriState(int value)
		{
			_value = value;
		}

		private static readonly TriState _yes = new TriState(1);
		private static readonly TriState _no = new TriState(-1);

		public static TriState Yes { get { return _yes; } }
		public static TriState No { get { return _no; } }
		public static TriState True { get { return _yes; } }
		public static TriState Online { get { return _yes; } }
		public static TriState Running { get { return _yes; } }
		public static TriState State_on { get { return _yes; } }

		public override bool Equals(object obj)
		{
			TriState other = obj as TriState;
			return other != null && other._value == _value;
		}

		public override int GetHashCode()
		{
			return _value;
		}

		public static bool operator ==(TriState a, TriState b)
		{
			return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
		}

		public static bool operator !=(TriState a, TriState b)
		{
			return !(a == b);
		}

		public override string ToString()
		{
			return _value > 0 ? "Yes" : _value < 0 ? "No" : "Unknown";
		}
	}
}
