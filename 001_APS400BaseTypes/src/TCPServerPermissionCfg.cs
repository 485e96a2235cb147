using System;
using System.ComponentModel;
using System.Xml;
using System.Net;
using System.Net.Sockets;

namespace APS400.BaseTypes
{
	/// <summary>
	/// Configuration file section for definition of one permission for TCP client - external application.
	/// </summary>
	public class TCPServerPermissionCfg : BaseCfg
	{
		#region Private members

		private string _clientIPAddress = "*";
		private bool _enabled = true;
		private bool _log = false;
		private bool _logFECommands = false;

		#endregion	//Private members

		public void SetChanged(bool value)
		{
			Changed = value;
		}

		#region Public properties

		/// <summary>
		/// Clients IP address.
		/// </summary>		
		[
		Category("Connection"),
		Description("Client IPv4 address.")
		]
		public string IPAddress
		{
			get{return _clientIPAddress;}
			set
			{
				System.Net.IPAddress newValue;
				// Text that does not parse as an address is ignored silently. Storing
				// newValue.ToString() keeps the value in normalized form, so the same address
				// typed with different formatting is not seen as a change. The initial "*" cannot
				// be set again through this setter.
				if (System.Net.IPAddress.TryParse(value, out newValue) && _clientIPAddress != newValue.ToString())
				{
					_clientIPAddress = newValue.ToString();
					Changed = true;
				}
			}
		}

		[
		Category("Connection"),
		Description("Enables communication with TCP client.")
		]
		public bool Enabled
		{
			get{return _enabled;}
			set
			{
				if (_enabled != value)
				{
					_enabled = value;
					Changed = true;
				}
			}
		}

		[
		Browsable(false),		
		Category("Communication log"),
		Description("Enables detailed communication log.")
		]
		public bool Log
		{
			get{return _log;}
			set
			{
				if (_log != value)
				{
					_log = value;
					Changed = true;
				}
			}
		}


		[
		Browsable(false),		
		Category("Communication log"),
		Description("Enables logging of service commands.")
		]
		public bool ServiceCommands
		{
			get{return _logFECommands;}
			set
			{
				if (_logFECommands != value)
				{
					_logFECommands = value;
					Changed = true;
				}
			}
		}
		#endregion //Public properties

		public TCPServerPermissionCfg() : base()
		{
			_nodeName = "Access";
		}

		/// <summary>
		/// Create string representation of the clients access rights.
		/// </summary>
		/// <returns></returns>
		public override String ToString()
		{
			if (_enabled)
				return _clientIPAddress.ToString() + " (enabled, " + Description + ")";
			else
				return _clientIPAddress.ToString() + " (disabled, " + Description + ")";
		}

		/// <summary>
		/// Save all configuration to XmlElement.
		/// </summary>
		/// <param name="doc">XmlDocument which will be parent document for the new XmlElement.</param>
		/// <returns>Saved configuration in XmlElement.</returns>
		public XmlElement SaveCfg(XmlDocument doc)
		{
			XmlElement result = base.SaveCfg(doc);

			// The address may still be "*" if it was never set, and it is saved as is.
			result.SetAttribute("Address", _clientIPAddress.ToString());
			result.SetAttribute("Enabled", _enabled.ToString());
			result.SetAttribute("Log", _log.ToString());
			result.SetAttribute("ServiceCommands", _logFECommands.ToString());
			
			Changed = false;
			return result;
		}
	}
}
