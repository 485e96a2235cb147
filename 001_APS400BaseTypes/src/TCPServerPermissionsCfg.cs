using System;
using System.ComponentModel;
using System.Xml;

namespace APS400.BaseTypes
{
	/// <summary>
	/// Configuration file section for definition of permissions for TCP clients - external applications.
	/// </summary>
	public class TCPServerPermissionsCfg : IChanged
	{
		#region Private members

		private bool _enableAll = true;

		#endregion	//Private members

		#region IChanged implementation

		public event EventHandler OnChanged;

		protected bool _changed = false;
		[
		Browsable(false)
		]
		public bool Changed
		{
			get
			{
				return _changed;
			}
			set
			{
				_changed = value;
				// The event fires only when the flag is set true, so clearing it after a save or
				// load notifies no one.
				if (_changed && OnChanged != null) OnChanged.Invoke(this, EventArgs.Empty);
			}
		}

		public void SetChanged(bool value)
		{
			Changed = value;
		}
		#endregion

		#region Public properties

		/// <summary>
		/// If enabled, communication for all TCP clients is allowed.
		/// </summary>		
		[
		Category("Remote connections"),
		Description("If enabled, communication for all TCP clients is allowed (not recommended), otherwise communication is enabled only for localhost and entered IP addresses (right click on the TCP server security node and insert required IP addresses).")
		]
		public bool Enabled
		{
			get{return _enableAll;}
			set
			{
				if (_enableAll != value)
				{
					_enableAll = value;
					Changed = true;
				}
			}
		}

		private bool _log = false;		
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

		private bool _logFECommands = false;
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

		/// <summary>
		/// Create string representation of the TCPServerPermissionsCfg.
		/// </summary>
		/// <returns></returns>
		public override String ToString()
		{
			// The "(!)" prefix marks in the tree that all clients are allowed.
			if (_enableAll)
				return "(!) TCP server security";
			else
				return "TCP server security";
		}

		/// <summary>
		/// Save all configuration to XmlElement.
		/// </summary>
		/// <param name="doc">XmlDocument which will be parent document for the new XmlElement.</param>
		/// <returns>Saved configuration in XmlElement.</returns>
		public XmlElement SaveCfg(XmlDocument doc)
		{
			XmlElement result = doc.CreateElement("Access");

			// Always saved as the wildcard address; this element holds the global switch, and
			// individual addresses are stored by TCPServerPermissionCfg.
			result.SetAttribute("Address", "*");
			result.SetAttribute("Enabled", _enableAll.ToString());
			result.SetAttribute("Log", _log.ToString());
			result.SetAttribute("ServiceCommands", _logFECommands.ToString());
			
			Changed = false;
			return result;
		}
	}
}
