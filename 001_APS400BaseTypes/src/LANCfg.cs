/*
 * Configures a network communication line by IP address and port on top of the LineCfg settings,
 * stored as attributes of a LAN element, and builds an IPEndPoint from them on request.
 */
using System.Xml;
using System.ComponentModel;
using System.Net;

namespace APS400.BaseTypes
{
  public class LANCfg : LineCfg
  {
    private string _ipAddress = "127.0.0.1";
    private ushort _ipPort = 10001;

    [Category("Host properties")]
    [Description("IP address of the host controller or communication converter.")]
    public string IPAddress
    {
      get { return _ipAddress; }
      set
      {
        System.Net.IPAddress ip;
        // Text that does not parse as an address is ignored; accepted text is stored in the
        // canonical form from IPAddress.ToString, so equivalent spellings compare equal.
        if (System.Net.IPAddress.TryParse(value, out ip))
        {
          if (_ipAddress != ip.ToString())
          {
            _ipAddress = ip.ToString();
            Changed = true;
          }
        }
      }
    }

    [Category("Host properties")]
    [Description("IP port of the host controller or communication converter (default is 10001).")]
    public ushort IPPort
    {
      get { return _ipPort; }
      set
      {
        if (_ipPort != value)
        {
          _ipPort = value;
          Changed = true;
        }
      }
    }

    [Browsable(false)]
    public IPEndPoint EndPoint
    {
      get {
        try
        {
          // Built anew on each read from the stored text, so an address loaded without validation
          // can make IPAddress.Parse throw here.
          return new IPEndPoint(System.Net.IPAddress.Parse(IPAddress), _ipPort);
        }
        catch
        {
          throw;
        }
      }
    }

    public LANCfg()
    {
      _nodeName = "LAN";
    }

    public override bool LoadCfg(XmlNode n)
    {
      bool res = base.LoadCfg(n);
      if (res)
      {
        // Copied without the setter's parsing check.
        if (n.Attributes["IPAddress"] != null)
          _ipAddress = n.Attributes["IPAddress"].Value;

        // A port that does not fit 0 to 65535 or does not parse leaves 0.
        if (n.Attributes["IPPort"] != null)
          ushort.TryParse(n.Attributes["IPPort"].Value, out _ipPort);
      }

      Changed = false;
      return res;
    }

    /// <summary>
    /// Returns null when the node is not named LAN.
    /// </summary>
    public static LANCfg Parse(XmlNode n)
    {
      LANCfg ret = new LANCfg();
      if (ret.LoadCfg(n))
        return ret;

      return null;
    }

    public override XmlElement SaveCfg(XmlDocument doc)
    {
      XmlElement el = base.SaveCfg(doc);

      el.SetAttribute("IPAddress", _ipAddress);
      el.SetAttribute("IPPort", _ipPort.ToString());

      Changed = false;

      return el;
    }

    public override string ToString()
    {
      return (string.IsNullOrEmpty(Description) ?
        string.Format("Network line ({0}:{1})", _ipAddress, _ipPort) :
        string.Format("Network line ({0}:{1}, {2})", _ipAddress, _ipPort, Description));
    }
  }
}
