/*
 * Holds the TCP server settings: listening port, log auto-delete period and log level, written to
 * an IPPort element. It implements IChanged on its own with the same pattern as BaseCfg, raising
 * OnChanged only when Changed becomes true.
 */
using System;
using System.Xml;
using System.ComponentModel;

namespace APS400.BaseTypes
{
  public class TCPServerCfg : IChanged
  {
    protected bool _changed = false;

    private string _nodeName = "IPPort";
    private int _ipPort = 10700;
    private int _autoDelete = 0;
    private string _logLevel = string.Empty;

    #region IChanged Members

    [Browsable(false)]
    public bool Changed
    {
      get { return _changed; }
      set
      {
        _changed = value;
        if (_changed && OnChanged != null)
          OnChanged(this, EventArgs.Empty);
      }
    }

    public event System.EventHandler OnChanged;

    #endregion

    #region Properties
    [Category("TCP server"), Description("Listening IP port of the TCP server (default is 10700).")]
    public int IPPort
    {
      get { return _ipPort; }
      set
      {
        // No range check; any integer is stored.
        if (_ipPort != value)
        {
          _ipPort = value;
          Changed = true;
        }
      }
    }

    [Category("Log files"), Description("Delete log file after specified number of days (0 = never, minimum value = 7 days).")]
    public int AutoDelete
    {
      get { return _autoDelete; }
      set
      {
        if (value != _autoDelete)
        {
          // Values of 6 or less, including negatives, become 0; setting 3 while at 0 still marks
          // Changed.
          if (value > 6)
            _autoDelete = value;
          else
            _autoDelete = 0;

          Changed = true;
        }
      }
    }

    [Category("Log files"), Description("For internal use. Leave this field blank please.")]
    public string LogLevel
    {
      get { return _logLevel; }
      set
      {
        if (_logLevel != value)
        {
          _logLevel = value;
          Changed = true;
        }
      }
    }
    #endregion // Properties

    /// <summary>
    /// Does not check the node name and always returns true. Values are parsed straight into
    /// fields, so an AutoDelete below 7 is kept as loaded, and a failed parse leaves 0.
    /// </summary>
    public bool LoadCfg(XmlNode n)
    {
      if (n.Attributes["Port"] != null)
        int.TryParse(n.Attributes["Port"].Value, out _ipPort);

      if (n.Attributes["AutoDelete"] != null)
        int.TryParse(n.Attributes["AutoDelete"].Value, out _autoDelete);

      if (n.Attributes["LogLevel"] != null)
        _logLevel = n.Attributes["LogLevel"].Value;

      Changed = false;
      return true;
    }

    public XmlElement SaveCfg(XmlDocument doc)
    {
      XmlElement	el = doc.CreateElement(_nodeName);

      // The port goes in a Port attribute of the IPPort element, matching what LoadCfg reads.
      el.SetAttribute("Port",			_ipPort.ToString());
      el.SetAttribute("AutoDelete",		_autoDelete.ToString());
      el.SetAttribute("LogLevel",		_logLevel);

      Changed = false;
      return el;
    }

    public override string ToString()
    {
      return "APS Server";
    }
  }
}
