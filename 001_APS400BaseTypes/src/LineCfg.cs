/*
 * Holds the settings shared by the serial and network line configurations: protocol, response
 * timeout, restart delay, timeout count and bypass, plus a LineID, mapped to attributes of an
 * element named by _nodeName. The timeout and restart delay setters clamp values to minimums. They
 * also keep the delay in seconds at least twenty times the timeout in milliseconds. LoadCfg checks
 * the node name and reads the raw attributes, while SaveCfg writes them back through the
 * properties.
 */
using System.Xml;
using System.ComponentModel;

namespace APS400.BaseTypes
{
	public class LineCfg: BaseCfg
	{
		private PacketType					_protocolType = PacketType.Advanced8Bits;
		private int							_responseTimeout = 750;
		/// <summary>
		/// The default 20 s already satisfies the delay rule for the 750 ms default timeout.
		/// </summary>
		private int							_lineRestartDelay = 20;
		private int							_maxTimeouts = 10;
        private bool                        _bypass = false;

		public int LineID;

		#region Properties
		[Category("Communication Protocol"),Description("Select the appropriate protocol type witch is used by all of the connected controllers (Advanced 8bits for MCA 168 controllers and APS mini Plus reader modules).")]
		public PacketType ProtocolType
		{
			get { return _protocolType; }
			set
			{
				if (_protocolType != value)
				{
					_protocolType = value;
					Changed = true;
				}
			}
		}

		[Category("General"), Description("Maximal response time [milliseconds].")]
		public int ResponseTimeout
		{
			get { return _responseTimeout; }
			set
			{
				if (value != _responseTimeout)
				{
					// Values below 750 ms are raised to 750 and do not touch the restart delay.
					// Example: setting 2000 ms with a 20 s delay raises the delay to 40.
					if (value < 750)
						_responseTimeout = 750;
					else
					{
						_responseTimeout = value;
						if (_lineRestartDelay * 1000 < _responseTimeout * 20)
							_lineRestartDelay = _responseTimeout / 50;
					}
					Changed = true;
				}
			}
		}

		[Category("General"), Description("Delay before the communication line restart [seconds].")]
		public int LineRestartDelay
		{
            get { return _lineRestartDelay; }
            set
            {
                if (value != _lineRestartDelay)
                {
                    // A delay shorter than twenty response timeouts is raised to timeout/50; with
                    // the 750 ms minimum timeout, asking for 10 s gives 15 s.
                    if ((value * 1000) < (_responseTimeout * 20))
                        _lineRestartDelay = _responseTimeout / 50;
                    else 
                        _lineRestartDelay = value;
                    Changed = true;
                }
            }
		}

		[Category("General"), Description("Count of timeouts after which the line restarts.")]
		public int MaxTimeouts
		{
			get { return _maxTimeouts; }
			set
			{
				if (value != _maxTimeouts)
				{
					// Counts below 10 become 10, so setting 5 while at 12 stores 10 and marks
					// Changed.
					if (value < 10)
						_maxTimeouts = 10;
					else
						_maxTimeouts = value;
					Changed = true;
				}
			}
		}

		[Category("General"), Description("Temporarily disable communication with all devices bound to the communication line.")]
		public bool Bypass
		{
			get { return _bypass; }
			set
			{
				if (Bypass != value)
				{
					_bypass = value;
					Changed = true;
				}
			}
		}
		#endregion // Properties

		public LineCfg()
		{
			_nodeName = "Line";
		}

		/// <summary>
		/// Declared virtual rather than override, hiding BaseCfg.LoadCfg; COMCfg and LANCfg
		/// override this one. It returns false when the node name differs from the subclass's
		/// _nodeName.
		/// </summary>
		public virtual bool LoadCfg(XmlNode n)
		{
			if (!base.LoadCfg(n))
				return false;

			if (n.Name == _nodeName)
			{
				if (n.Attributes["LineID"] != null)
					int.TryParse(n.Attributes["LineID"].Value, out LineID);

                int protocolType = (int)PacketType.Advanced8Bits;
                // The number is matched against four protocol members; any other number selects
                // Advanced8Bits, and a missing attribute keeps the current protocol.
                if (n.Attributes["ProtocolType"] != null)
                {
                    int.TryParse(n.Attributes["ProtocolType"].Value, out protocolType);
                    switch (protocolType)
                    {
                        case (int)PacketType.Standard9Bits:
                            ProtocolType = PacketType.Standard9Bits;
                            break;
                        case (int)PacketType.Standard8Bits:
                            ProtocolType = PacketType.Standard8Bits;
                            break;
                        case (int)PacketType.Text_JA121T:
                            ProtocolType = PacketType.Text_JA121T;
                            break;
                        case (int)PacketType.CRT571:
                            ProtocolType = PacketType.CRT571;
                            break;
                        default:
                            ProtocolType = PacketType.Advanced8Bits;
                            break;
                    }
                }
				// These are read directly into fields, so the setters' minimums and
				// delay-to-timeout rule are not applied to loaded values.
				if (n.Attributes["ResponseTimeout"] != null)
					int.TryParse(n.Attributes["ResponseTimeout"].Value, out _responseTimeout);
				if (n.Attributes["LineRestartDelay"] != null)
					int.TryParse(n.Attributes["LineRestartDelay"].Value, out _lineRestartDelay);
				if (n.Attributes["MaxTimeouts"] != null)
					int.TryParse(n.Attributes["MaxTimeouts"].Value, out _maxTimeouts);
				if (n.Attributes["Bypass"] != null)
					bool.TryParse(n.Attributes["Bypass"].Value, out _bypass);

				// Cleared only on a successful load, after the ProtocolType setter may have raised
				// OnChanged.
				Changed = false;
				return true;
			}
			return false;
		}

		public virtual XmlElement SaveCfg(XmlDocument doc)
		{
            XmlElement el = base.SaveCfg(doc);

			el.SetAttribute("LineID",			LineID.ToString());
			// Written as the enum's integer value, matching the numeric switch in LoadCfg.
			el.SetAttribute("ProtocolType",		((int) ProtocolType).ToString());
			el.SetAttribute("ResponseTimeout",	ResponseTimeout.ToString());
			el.SetAttribute("LineRestartDelay", LineRestartDelay.ToString());
			el.SetAttribute("MaxTimeouts",		MaxTimeouts.ToString());
			el.SetAttribute("Bypass",			Bypass.ToString());

            Changed = false;
			return el;
		}
	}
}
