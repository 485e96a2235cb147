/*
 * Holds stored data for one card, its Uid, CrtDateTime and CrtFlags plus an Id, as nullable values
 * so that an unset value is null. The three-argument constructor fills Uid, CrtDateTime and
 * CrtFlags and leaves Id null.
 */
using System;

namespace APS400.DeviceInterface
{
	public class CardData
	{
	    public CardData()
	    {
	            
	    }

	    public CardData(ulong uid, DateTime crtDateTime, int crtFlags) :
	        this()
	    {
	        _uid = uid;
	        _crtDateTime = crtDateTime;
	        _crtFlags = crtFlags;
	    }

        private int? _id;
        public int? Id
		{
			get { return _id; }
			set { _id = value; }
		}

	    private ulong? _uid;
	    public ulong? Uid
		{
			get { return _uid; }
			set { _uid = value; }
		}

        private DateTime? _crtDateTime;
        public DateTime? CrtDateTime
        {
			get { return _crtDateTime; }
			set { _crtDateTime = value; }
		}

        private int? _crtFlags;
        public int? CrtFlags
        {
			get { return _crtFlags; }
			set { _crtFlags= value; }
		}
	}
}
