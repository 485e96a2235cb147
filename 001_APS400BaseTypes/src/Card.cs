using System;

namespace APS400.BaseTypes
{
	/// <summary>
	/// Class represents RF card.
	/// </summary>
	public class Card
	{
		#region Private members

		private ulong _id = 0;
		private ushort _position = 0;
		private byte _byte1 = 0;
		private byte _byte2 = 0;
		private byte _flags = 0;

		#endregion	// Private members

		#region Public properties

		/// <summary>
		/// Six byte card ID.
		/// </summary>
		public ulong Id
		{
			// Documented as six bytes, but nothing here masks the upper two bytes of the ulong.
			get{return _id;}
			set{_id = value;}
		}
		/// <summary>
		/// Two byte bit position of the card ID.
		/// </summary>
		public ushort Position
		{
			get{return _position;}
			set{_position = value;}
		}
		/// <summary>
		/// First byte after bit position.
		/// </summary>
		public byte Byte1
		{
			get{return _byte1;}
			set{_byte1 = value;}
		}
		/// <summary>
		/// Second byte after bit position.
		/// </summary>
		public byte Byte2
		{
			get{return _byte2;}
			set{_byte2 = value;}
		}
		/// <summary>
		/// Flags byte: ID_LENGTH, FP_FLAG, ETAG, EXTID.
		/// </summary>
		public byte Flags
		{
			// Bit layout of the flag names is not handled in this class; the byte is carried
			// unchanged.
			get{return _flags;}
			set{_flags = value;}
		}

		#endregion	//Public properties

		public Card() : base()
		{}

		/// <summary>
		/// Create a new instance of the Card.
		/// </summary>
		/// <param name="id">Six byte card ID.</param>
		/// <param name="position">Two bytes bit position of the card ID.</param>
		/// <param name="byte1">First byte after bit position.</param>
		/// <param name="byte2">Second byte after bit position.</param>
		/// <param name="flags">Flags byte: ID_LENGTH, FP_FLAG, ETAG, EXTID.</param>
		public Card(ulong id, ushort position, byte byte1, byte byte2, byte flags) : this()
		{
			this._id = id;
			this._position = position;
			this._byte1 = byte1;
			this._byte2 = byte2;
			this._flags = flags;
		}
	}
}
