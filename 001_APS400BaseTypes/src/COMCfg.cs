/*
 * Configures a serial communication line by port name and baud rate on top of the LineCfg timing
 * settings, stored as attributes of a COM element.
 */
using System.Xml;
using System.ComponentModel;

namespace APS400.BaseTypes
{
  public class COMCfg : LineCfg
  {
    private string _portName = string.Empty;
    private int _baudRate = 9600;

    [Category("Serial port")]
    [Description("Name of the serial port (ex.: COM1).")]
    public string PortName
    {
      get { return _portName; }
      set
      {
        // An empty name is ignored, so the old port name stays.
        if (value != string.Empty && value != _portName)
        {
          _portName = value;
          Changed = true;
        }
      }
    }

    [Category("Serial port")]
    [Description("Serial communication speed [bit/s] (9600, 19200, 38400 or 57600).")]
    public int BaudRate
    {
      get { return _baudRate; }
      set
      {
        if (value != _baudRate)
        {
          // Any speed other than the three listed falls back to 9600, still marking Changed; for
          // example setting 115200 while at 19200 stores 9600.
          if (value == 19200)
            _baudRate = value;
          else if (value == 38400)
            _baudRate = value;
          else if (value == 57600)
            _baudRate = value;
          else
            _baudRate = 9600;

          Changed = true;
        }
      }
    }

    public COMCfg()
    {
      _nodeName = "COM";
    }

    public override bool LoadCfg(XmlNode n)
    {
      // LineCfg returns false unless the node is named COM, and then both attributes are skipped.
      bool res = base.LoadCfg(n);
      if (res)
      {
        if (n.Attributes["PortName"] != null)
          PortName = n.Attributes["PortName"].Value;

        // Read straight into the field, so a stored speed outside the four allowed is kept as is,
        // and unparsable text leaves 0.
        if (n.Attributes["BaudRate"] != null)
          int.TryParse(n.Attributes["BaudRate"].Value, out _baudRate);
      }

      Changed = false;
      return res;
    }

    public static COMCfg Parse(XmlNode n)
    {
      COMCfg ret = new COMCfg();
      if (ret.LoadCfg(n))
        return ret;

      return null;
    }

    public override XmlElement SaveCfg(XmlDocument doc)
    {
      XmlElement	el = base.SaveCfg(doc);

      el.SetAttribute("PortName", PortName);
      el.SetAttribute("BaudRate", BaudRate.ToString());

      Changed = false;

      return el;
    }

    public override string ToString()
    {
      return (string.IsNullOrEmpty(Description) ?
        string.Format("Serial line ({0})", _portName) :
        string.Format("Serial line ({0}, {1})", _portName, Description));
    }
  }
}
