/*
 * Holds the settings for loading an authorization plugin (library file and class name) plus a
 * service mode with a fixed response, and tracks unsaved edits through IChanged. Property setters
 * mark the object changed only when the value really differs, which raises OnChanged. LoadCfg and
 * SaveCfg move the four settings to and from attributes of an XML element named by _nodeName. Both
 * then clear the flag, so a freshly loaded or saved object reads as unchanged.
 */
using System;
using System.ComponentModel;
using System.Xml;

namespace APS400.BaseTypes
{
	public class AuthPluginCfg : IChanged
	{

		#region IChanged implementation

		public event EventHandler OnChanged;

		protected bool _changed = false;
		[Browsable(false)]
		public bool Changed
		{
			get
			{
				return _changed;
			}
			set
			{
				_changed = value;
				// Only setting the flag to true notifies listeners; clearing it to false, as
				// LoadCfg and SaveCfg do, raises nothing.
				if (_changed && OnChanged != null) OnChanged.Invoke(this, EventArgs.Empty);
			}
		}

		#endregion

		private string _classLibraryFileName = "BaseAuthPlugin.dll";
		private string _className = "APBAuthClass";
		private bool _serviceModeEnabled = false;
		private int _serviceModeResponse = 3;
		/// <summary>
		/// LoadCfg matches this element name and SaveCfg creates it; it is protected so derived
		/// types can use another name.
		/// </summary>
		protected string _nodeName = "OnlineAuthorizationPlugin";
		
		[
		Category("Authorization Plugin"),
		Description("Class library file name.")
		]
		public string ClassLibraryFileName
		{
			get
			{
				return _classLibraryFileName;
			}
			set
			{
				if (_classLibraryFileName != value)
				{
					_classLibraryFileName = value;
					Changed = true;
				}
			}
		}

		[
		Category("Authorization Plugin"),
		Description("Class name (must implement the IAuthServices interface).")
		]
		public string ClassName
		{
			get
			{
				return _className;
			}
			set
			{
				if (value != _className)
				{
					_className = value;
					Changed = true;
				}
			}
		}

		[
		Category("ServiceMode"),
		Description("If enabled, the ServiceModeResponse value will be returned to each request.")
		]
		public bool ServiceModeEnabled
		{
			get
			{
				return _serviceModeEnabled;
			}
			set
			{
				if (value != _serviceModeEnabled)
				{
					_serviceModeEnabled = value;
					Changed = true;
				}
			}
		}

		[
		Category("ServiceMode"),
		Description("Value of all responses in service mode.")
		]
		public int ServiceModeResponse
		{
			get
			{
				return _serviceModeResponse;
			}
			set
			{
				// Only 1, 2 or 3 are accepted; any other value, such as 0 or 4, is ignored without
				// error and the old value stays.
				if (value != _serviceModeResponse && value > 0 && value < 4)
				{
					_serviceModeResponse = value;
					Changed = true;
				}
			}
		}

		public virtual bool LoadCfg(XmlNode n)
		{
			// A node with another name is rejected with false and leaves every field as it was;
			// attributes missing from a matching node keep their current values.
			if (n.Name == _nodeName)
			{
				if (n.Attributes["ClassLibraryFileName"] != null)
				{
					_classLibraryFileName = n.Attributes["ClassLibraryFileName"].Value;
				}
				if (n.Attributes["ClassName"] != null)
				{
					_className = n.Attributes["ClassName"].Value;
				}
				if (n.Attributes["ServiceModeEnabled"] != null)
				{
					bool.TryParse(n.Attributes["ServiceModeEnabled"].Value, out _serviceModeEnabled);
				}
				if (n.Attributes["ServiceModeResponse"] != null)
				{
					int.TryParse(n.Attributes["ServiceModeResponse"].Value, out _serviceModeResponse);
				}					
				Changed = false;
				return true;
			}
			else
				return false;
		}

		public virtual XmlElement SaveCfg(XmlDocument doc)
		{
			XmlElement result = doc.CreateElement(_nodeName);
			result.SetAttribute("ClassLibraryFileName", _classLibraryFileName);
			result.SetAttribute("ClassName", _className);
			// bool.ToString writes True or False, which bool.TryParse in LoadCfg reads back.
			result.SetAttribute("ServiceModeEnabled", _serviceModeEnabled.ToString());
			result.SetAttribute("ServiceModeResponse", _serviceModeResponse.ToString());
			Changed = false;
			return result;
		}

		/// <summary>
		/// Create string representation of the AuthPluginCfg.
		/// </summary>
		/// <returns></returns>
		public override String ToString()
		{
			return "Authorization plugin";
		}
	}
}
