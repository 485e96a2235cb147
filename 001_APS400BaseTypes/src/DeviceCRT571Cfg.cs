using System;
using System.ComponentModel;
using System.Xml;

namespace APS400.BaseTypes
{
	/// <summary>
	/// Configuration file section for CRT-571 card issuing machine
	/// </summary>
	public class DeviceCRT571Cfg : DeviceCfg
	{
		#region Private members

		private int _systemID = 1;
		private bool _enableInputGate = false;
		private bool _bypass = false;
		private CRT571InitializationType _initializationType = CRT571InitializationType.CaptureToBin;
		private int _maxRFCardTimeout = 1500;
		private int _maxHoldingPositionTime = 30;
		private Directions _direction = Directions.Exit;
		private int _readerSystemID = 0;
		private int _readerModuleID = 0;
		private int _readerKeyCode = -1;

		#endregion //Private members

		#region Public properties

		/// <summary>
		/// System ID - ID of the APS-400 system to which its card on exit reader is connected.
		/// </summary>
		[
		Category("System"),
		Description("System ID (associates card issuing machine to the virtual system with specified ID).")
		]
		public int SystemID
		{
			get{return _systemID;}
			set
			{
				if (_systemID != value)
				{
					_systemID = value;
					Changed = true;
				}
			}
		}

		/// <summary>
		/// Type of the device initialization.
		/// </summary>
		[
		Category("Device"),
		Description("Select device initialization type.")
		]
		public CRT571InitializationType InitializationType
		{
			get{return _initializationType;}
			set
			{
				if (_initializationType != value)
				{
					_initializationType = value;
					Changed = true;
				}
			}
		}

		/// <summary>
		/// Enable card insertion into the input gate after device initialization.
		/// </summary>
		[
		Category("Device"),
		Description("Enable card insertion into the input gate after device initilaization.")
		]
		public bool EnableInputGate
		{
			get{return _enableInputGate;}
			set
			{
				if (value != _enableInputGate)
				{
					_enableInputGate = value;
					Changed = true;
				}
			}
		}

		/// <summary>
		/// Bypass communication - the communication with the device is disabled.
		/// </summary>
		[
		Category("Device"),
		Description("Bypass communication with the device.")
		]
		public bool Bypass
		{
			get{return _bypass;}
			set
			{
				if (_bypass != value)
				{
					_bypass = value;
					Changed = true;
				}
			}
		}

		/// <summary>
		/// Maximal time for command execution.
		/// </summary>
		[
		Browsable(true),
		Category("Device"),
		Description("Maximal time of command execution [ms].")
		]
		public override int ExecutionTimeout
		{
			get{return base.ExecutionTimeout;}
			set{base.ExecutionTimeout = value;}
		}

		/// <summary>
		/// Timeout for checking of RF card presence.
		/// </summary>
		[
		Browsable(true),
		Category("Device"),
		Description("Maximal time of waiting for reading RF card [ms].")
		]
		public int MaxRFCardTimeout
		{
			get{return _maxRFCardTimeout;}
			set
			{
				if (_maxRFCardTimeout != value)
				{
					_maxRFCardTimeout = value;
					Changed = true;
				}
			}
		}

		/// <summary>
		/// Maximal time of card presence in the "holding position". Default value is 30 seconds. 
		/// </summary>
		[
		Browsable(true),
		Category("Device"),
		Description("Maximal time of card presence in the \"holding position\" [s].")
		]
		public int MaxHoldingPositionTime
		{
			get{return _maxHoldingPositionTime;}
			set
			{
				if (_maxHoldingPositionTime != value)
				{
					_maxHoldingPositionTime = value;
					Changed = true;
				}
			}
		}

		/// <summary>
		/// Direction - entry or exit.
		/// </summary>
		[
		Category("Application"),
		Description("Select card movement direction.")
		]
		public Directions Direction
		{
			get{return _direction;}
			set
			{
				if (value != _direction)
				{
					_direction = value;
					Changed = true;
				}
			}
		}

		/// <summary>
		/// System ID of the reader bound to the device.
		/// </summary>
		[
		Category("Application"),
		Description("System ID of the reader bound to the device.")
		]
		public int ReaderSystemID
		{
			get{return _readerSystemID;}
			set
			{
				if (_readerSystemID != value)
				{
					_readerSystemID = value;
					Changed = true;
				}
			}
		}

		/// <summary>
		/// Module ID of the reader bound to the device.
		/// </summary>
		[
		Category("Application"),
		Description("Module ID of the reader bound to the device.")
		]
		public int ReaderModuleID
		{
			get{return _readerModuleID;}
			set
			{
				if (_readerModuleID != value)
				{
					_readerModuleID = value;
					Changed = true;
				}
			}
		}

		/// <summary>
		/// Key code of the reader bound to the device (-1 = all key codes).
		/// </summary>
		[
		Category("Application"),
		Description("Key code of the reader bound to the device (-1 = all key codes).")
		]
		public int ReaderKeyCode
		{
			get{return _readerKeyCode;}
			set
			{
				if (_readerKeyCode != value)
				{
					_readerKeyCode = value;
					Changed = true;
				}
			}
		}

		#endregion //Public properties

		public DeviceCRT571Cfg() : base()
		{
			// The node name must be set before the base constructor's values are used by LoadCfg
			// and SaveCfg to match and create the element.
			_nodeName = "CRT571";
			#region Set default values
			HWAddress = 0;
			ExecutionTimeout = 5000;
			#endregion	//Set default values

			// The default assignments above go through setters that may mark the object as
			// changed; this resets it so a new instance starts clean.
			Changed = false;
		}

		/// <summary>
		/// Load configuration from specified XmlNode.
		/// </summary>
		/// <param name="n">Source node.</param>
		/// <returns>Success.</returns>
		public override bool LoadCfg(XmlNode n)
		{
			// Attributes are read only after the base accepts the node; a false result leaves
			// every field at its previous value and makes Parse return null.
			bool result = base.LoadCfg(n);

			if (result)
			{
				if (n.Attributes["SystemID"] != null)
				{
					// int.TryParse writes zero into the field when the text is not a number, so a
					// malformed SystemID becomes 0 rather than keeping the default of 1.
					int.TryParse(n.Attributes["SystemID"].Value, out _systemID);
				}
				if (n.Attributes["Bypass"] != null)
				{
					// A malformed value sets the field to false, since TryParse writes straight
					// into it.
					bool.TryParse(n.Attributes["Bypass"].Value, out _bypass);
				}
				// Enum.IsDefined matches names exactly, case included, so only names written as
				// SaveCfg writes them (for example "CaptureToBin") are accepted; anything else
				// keeps the current value and Enum.Parse is never reached with bad input.
				if (n.Attributes["InitializationType"] != null && Enum.IsDefined(typeof(CRT571InitializationType), n.Attributes["InitializationType"].Value))
				{
					_initializationType = (CRT571InitializationType)Enum.Parse(typeof(CRT571InitializationType), n.Attributes["InitializationType"].Value);
				}
				bool enableInputGate;
				// This goes through a local, so an unparsable value keeps the current setting
				// instead of resetting it to false.
				if (n.Attributes["EnableInputGate"] != null && bool.TryParse(n.Attributes["EnableInputGate"].Value, out enableInputGate))
				{
					_enableInputGate = enableInputGate;
				}
				if (n.Attributes["ReaderSystemID"] != null)
				{
					int.TryParse(n.Attributes["ReaderSystemID"].Value, out _readerSystemID);
				}
				if (n.Attributes["ReaderModuleID"] != null)
				{
					int.TryParse(n.Attributes["ReaderModuleID"].Value, out _readerModuleID);
				}
				if (n.Attributes["ReaderKeyCode"] != null)
				{
					// A malformed value turns into 0, which is a specific key code, not the -1
					// meaning all key codes.
					int.TryParse(n.Attributes["ReaderKeyCode"].Value, out _readerKeyCode);
				}
				int timeout;
				if (n.Attributes["ExecutionTimeout"] != null && Int32.TryParse(n.Attributes["ExecutionTimeout"].Value, out timeout))
				{
					// Set through the property so any handling in the base setter runs; Changed is
					// cleared below anyway.
					ExecutionTimeout = timeout;									
				}
				if (n.Attributes["MaxHoldingPositionTime"] != null)
				{
					int.TryParse(n.Attributes["MaxHoldingPositionTime"].Value, out _maxHoldingPositionTime);
				}
				if (n.Attributes["Direction"] != null && Enum.IsDefined(typeof(Directions), n.Attributes["Direction"].Value))
				{
					_direction = (Directions)Enum.Parse(typeof(Directions), n.Attributes["Direction"].Value);
				}
				if (n.Attributes["MaxRFCardTimeout"] != null)
				{
					int.TryParse(n.Attributes["MaxRFCardTimeout"].Value, out _maxRFCardTimeout);
				}
			}
			// Runs after the property setters above, so a freshly loaded configuration never shows
			// as modified.
			Changed = false;
			return result;
		}

		/// <summary>
		/// Save all configuration to XmlElement.
		/// </summary>
		/// <param name="doc">XmlDocument which will be parent document for the new XmlElement.</param>
		/// <returns>Saved configuration in XmlElement.</returns>
		public override XmlElement SaveCfg(XmlDocument doc)
		{
			// Every attribute written here has a matching read in LoadCfg; a new setting needs
			// both or it is lost on reload.
			XmlElement result = base.SaveCfg(doc);

			result.SetAttribute("SystemID", _systemID.ToString());
			result.SetAttribute("Bypass", _bypass.ToString());
			result.SetAttribute("InitializationType", _initializationType.ToString());
			result.SetAttribute("EnableInputGate", _enableInputGate.ToString());
			result.SetAttribute("ReaderSystemID", _readerSystemID.ToString());
			result.SetAttribute("ReaderModuleID", _readerModuleID.ToString());
			result.SetAttribute("ReaderKeyCode", _readerKeyCode.ToString());
			result.SetAttribute("ExecutionTimeout", ExecutionTimeout.ToString());
			// Written in seconds; MaxRFCardTimeout and ExecutionTimeout are in milliseconds.
			result.SetAttribute("MaxHoldingPositionTime", MaxHoldingPositionTime.ToString());
			result.SetAttribute("Direction", _direction.ToString());
			result.SetAttribute("MaxRFCardTimeout", _maxRFCardTimeout.ToString());

			Changed = false;
			return result;
		}

		/// <summary>
		/// Parse XmlNode into DeviceCRT571Cfg.
		/// </summary>
		/// <param name="n">XmlNode with saved configuration.</param>
		/// <returns>New DeviceCRT571Cfg instance or null if XmlNode does not contain valid saved configuration.</returns>
		public static DeviceCRT571Cfg Parse(XmlNode n)
		{
			DeviceCRT571Cfg result = new DeviceCRT571Cfg();
			if (result.LoadCfg(n))
				return result;
			else
				return null;
		}

		/// <summary>
		/// Create string representation of the DeviceCRT571Cfg.
		/// </summary>
		/// <returns></returns>
		public override String ToString()
		{
			// ModuleID in the text is the hardware address, not ReaderModuleID.
			if (String.IsNullOrEmpty(Description))
				return String.Format("CRT-571 (SystemID = {0}, ModuleID = {1})", SystemID.ToString(), HWAddress.ToString());
			else
				return String.Format("CRT-571 (SystemID = {0}, ModuleID = {1}, {2})", SystemID.ToString(), HWAddress.ToString(), Description);
		}
	}
}
