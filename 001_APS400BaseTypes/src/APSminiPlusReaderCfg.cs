/*
 * Holds the configuration of an APS mini Plus reader on top of the shared device settings, mapped
 * to and from attributes of an APSminiPlusReader XML element. Property setters store a new value
 * only when it differs and then set Changed, which notifies OnChanged listeners. LoadCfg runs the
 * DeviceCfg load first and reads its own attributes only if that succeeded, while SaveCfg appends
 * them to the element the base builds. Both end by clearing Changed, so a freshly loaded or saved
 * object reads as unmodified, and Parse wraps construction and loading.
 */
using System.Xml;

using System.ComponentModel;

namespace APS400.BaseTypes
{
    public class APSminiPlusReaderCfg : DeviceCfg
    {
        int _systemID = 1;
        bool _ballanceCommLoad = false;
        bool _bypass = false;
        AuthorizationType _authorizationType = AuthorizationType.Standalone;

        public APSminiPlusReaderCfg()
        {
            _nodeName = "APSminiPlusReader";
        }

        [Category("System")]
        [Description("System ID (associates APS mini Reader to the virtual system with specified ID).")]
        public int SystemID
        {
            get { return _systemID; }
            set
            {
                // Values outside 1 to 64 are dropped silently, leaving the old ID.
                if (value < 65 && value > 0)
                {
                    if (_systemID != value)
                    {
                        _systemID = value;
                        Changed = true;
                    }
                }
            }
        }

        [Category("Device")]
        [Description("Reduce communication with idle devices (appropriate for WAN communication).")]
        public bool BallanceCommLoad
        {
            get { return _ballanceCommLoad; }
            set
            {
                if (_ballanceCommLoad != value)
                {
                    _ballanceCommLoad = value;
                    Changed = true;
                }
            }
        }

        [Category("Device")]
        [Description("Bypass communication with the device.")]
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

        [Category("Device")]
        [Description("Authorization type. Online authorization requires MLO (MLCO) license.")]
        public AuthorizationType AuthorizationType
        {
            get { return _authorizationType; }
            set
            {
                if (_authorizationType != value)
                {
                    _authorizationType = value;
                    Changed = true;
                }
            }
        }

        /// <summary>
        /// A node whose name is not APSminiPlusReader makes the base return false, and then none of
        /// these attributes are read.
        /// </summary>
        public override bool LoadCfg(XmlNode n)
        {
            bool res = base.LoadCfg(n);
            if (res)
            {
                // Numeric and boolean attributes go straight into the fields, bypassing the setter
                // range check; a value that fails to parse leaves 0 or false.
                if (n.Attributes["SystemID"] != null)
                    int.TryParse(n.Attributes["SystemID"].Value, out _systemID);

                if (n.Attributes["BallanceCommLoad"] != null)
                    bool.TryParse(n.Attributes["BallanceCommLoad"].Value, out _ballanceCommLoad);

                if (n.Attributes["Bypass"] != null)
                    bool.TryParse(n.Attributes["Bypass"].Value, out _bypass);

                // AuthType is matched against Online ignoring case, so any other text selects
                // Standalone; this goes through the property and may raise OnChanged before
                // Changed is cleared below.
                if (n.Attributes["AuthType"] != null)
                {
                    if (string.Compare(n.Attributes["AuthType"].Value, "Online", true) == 0)
                        AuthorizationType = AuthorizationType.Online;
                    else
                        AuthorizationType = AuthorizationType.Standalone;
                }
            }

            Changed = false;
            return res;
        }

        public override XmlElement SaveCfg(XmlDocument doc)
        {
            XmlElement el = base.SaveCfg(doc);

            el.SetAttribute("SystemID", _systemID.ToString());
            el.SetAttribute("BallanceCommLoad", _ballanceCommLoad.ToString());
            el.SetAttribute("Bypass", _bypass.ToString());
            // The enum name is written, which LoadCfg reads back through its case-insensitive
            // comparison.
            el.SetAttribute("AuthType", _authorizationType.ToString());

            Changed = false;

            return el;
        }

        /// <summary>
        /// Returns null when the node name does not match, instead of a default object.
        /// </summary>
        public static APSminiPlusReaderCfg Parse(XmlNode n)
        {
            APSminiPlusReaderCfg ret = new APSminiPlusReaderCfg();
            if (ret.LoadCfg(n))
                return ret;

            return null;
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(Description) ?
                "APS mini Plus reader (SystemID = " + SystemID.ToString() + ", HWAddress = " + HWAddress.ToString() + ")" :
                "APS mini Plus reader (SystemID = " + SystemID.ToString() + ", HWAddress = " + HWAddress.ToString() + ", " + Description + ")";
        }
    }
}
