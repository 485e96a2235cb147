/*
 * Configures a JA-121T control panel with a system ID, a bypass flag and a user code on top of the
 * DeviceCfg settings, saved as attributes of a JA121T element. Setters mark Changed only on a real
 * change. LoadCfg reads its attributes after the base load succeeds, and both LoadCfg and SaveCfg
 * clear Changed at the end.
 */
using System.Xml;

using System.ComponentModel;

namespace APS400.BaseTypes
{
  public class DeviceJA121TCfg : DeviceCfg
  {
    int _systemID = 1;
    bool _bypass = false;
    string _userCode = string.Empty;

    public DeviceJA121TCfg()
    {
      _nodeName = "JA121T";
      HWAddress = 100;
    }

    [Category("System")]
    [Description("System ID (associate control panel to the virtual system with specified ID).")]
    public int SystemID
    {
      get { return _systemID; }
      set
      {
        // Unlike the reader configuration, any integer is accepted here without a range check.
        if (_systemID != value)
        {
          _systemID = value;
          Changed = true;
        }
      }
    }

    /// <summary>
    /// Redeclared only to hide the address from the property grid; reads and writes go to
    /// DeviceCfg, whose setter accepts 0 to 32.
    /// </summary>
    [Browsable(false)]
    public new int HWAddress
    {
      get { return base.HWAddress; }
      set { base.HWAddress = value; }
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
    [Description("User code for IDS control.")]
    public string UserCode
    {
      get { return _userCode; }
      set
      {
        if (_userCode != value)
        {
          _userCode = value;
          Changed = true;
        }
      }
    }

    public override bool LoadCfg(XmlNode n)
    {
      bool res = base.LoadCfg(n);
      if (res)
      {
        if (n.Attributes["SystemID"] != null)
          int.TryParse(n.Attributes["SystemID"].Value, out _systemID);

        if (n.Attributes["Bypass"] != null)
          bool.TryParse(n.Attributes["Bypass"].Value, out _bypass);

        // Stored verbatim; SaveCfg writes it back unchanged as a plain attribute.
        if (n.Attributes["UserCode"] != null)
          _userCode = n.Attributes["UserCode"].Value;
      }

      Changed = false;
      return res;
    }

    public override XmlElement SaveCfg(XmlDocument doc)
    {
      XmlElement el = base.SaveCfg(doc);

      el.SetAttribute("SystemID", _systemID.ToString());
      el.SetAttribute("Bypass",	  _bypass.ToString());
      el.SetAttribute("UserCode", _userCode);

      Changed = false;

      return el;
    }

    public static DeviceJA121TCfg Parse(XmlNode n)
    {
      DeviceJA121TCfg ret = new DeviceJA121TCfg();
      if (ret.LoadCfg(n))
        return ret;

      return null;
    }

    /// <summary>
    /// Shows SystemID rather than the hidden hardware address.
    /// </summary>
    public override string ToString()
    {
      return (string.IsNullOrEmpty(Description) ?
        string.Format("JA-121T (SystemID = {0})", SystemID.ToString()) :
        string.Format("JA-121T (SystemID = {0}, {1})", SystemID.ToString(), Description));
    }
  }
}
