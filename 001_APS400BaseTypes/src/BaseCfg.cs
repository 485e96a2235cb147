/*
 * Base of the line and device configuration classes: keeps the Description text and a Changed
 * flag, and maps Description to an XML attribute on an element named by _nodeName, which each
 * subclass constructor replaces.
 */
using System;

using System.Xml;
using System.ComponentModel;

namespace APS400.BaseTypes
{
	public class BaseCfg: IChanged
	{
		#region Private variables
        protected bool _changed = false;

		internal	string				_nodeName = "BaseCfg";
		private		string				_description = string.Empty;
		#endregion // Private variables

        #region IChanged Members

        [Browsable(false)]
        public bool Changed
        {
            get { return _changed; }
            set
            {
                // Only setting true raises OnChanged; clearing the flag after a load or save is
                // silent.
                _changed = value;
                if (_changed && OnChanged != null)
                    OnChanged(this, EventArgs.Empty);
            }
        }

        public event System.EventHandler OnChanged;

        #endregion

        #region Properties
        [Category("Description"), Description("Text")]
		public string Description
		{
			get
			{
				return _description;
			}
			set
			{
				if (_description != value)
				{
					_description = value;
					Changed = true;
				}
			}
		}
		#endregion // Properties

		/// <summary>
		/// Returns true even when the node name differs, only skipping Description; subclasses
		/// check the name themselves.
		/// </summary>
		public virtual bool LoadCfg(XmlNode n)
		{
			if (n.Name == _nodeName)
			{
				if (n.Attributes["Description"] != null)
					_description = n.Attributes["Description"].Value;
			}

			return true;
		}

		public virtual XmlElement SaveCfg(XmlDocument doc)
		{
			XmlElement	el = doc.CreateElement(_nodeName);
				
			el.SetAttribute("Description",	_description);
			return el;
		}
	}
}
