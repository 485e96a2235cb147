/*
 * Defines the device configuration base and the APS 400 controller configuration built on it.
 * DeviceCfg adds a hardware address, a line ID and an execution timeout to BaseCfg, and it owns
 * the node-name check during loading. ControllerCfg adds authorization type, bypass, load
 * balancing and a list of polling codes. Each LoadCfg runs its base first and stops when the base
 * fails, each SaveCfg extends the element its base creates, and both clear Changed afterwards.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace APS400.BaseTypes
{
  public class DeviceCfg : BaseCfg
  {
    private int _hwAddress = 1;
    private int _executionTimeout = 0;
    public int LineID;

    [Category("Device")]
    [Description("Device hardware address.")]
    public int HWAddress
    {
      get { return _hwAddress; }
      set
      {
        // Addresses outside 0 to 32 are ignored and the previous one is kept.
        if (value < 33 && value >= 0)
        {
          if (_hwAddress != value)
          {
            _hwAddress = value;
            Changed = true;
          }
        }
      }
    }

    /// <summary>
    /// Not read or written by LoadCfg or SaveCfg, so it lives only in memory.
    /// </summary>
    [Browsable(false)]
    public virtual int ExecutionTimeout
    {
      get { return _executionTimeout; }
      set
      {
        if (_executionTimeout != value)
        {
          _executionTimeout = value;
          Changed = true;
        }
      }
    }

    public DeviceCfg()
    {
      _nodeName = "Device";
    }

    /// <summary>
    /// Declared virtual instead of override, so a call through a BaseCfg reference runs
    /// BaseCfg.LoadCfg, while calls through DeviceCfg or subclass types reach this method. It
    /// returns false when the node name differs from _nodeName.
    /// </summary>
    public virtual bool LoadCfg(XmlNode n)
    {
      if (!base.LoadCfg(n))
        return false;

      if (n.Name == _nodeName)
      {
        if (n.Attributes["LineID"] != null)
          int.TryParse(n.Attributes["LineID"].Value, out LineID);
        // Parsed directly into the field, skipping the 0 to 32 check; unparsable text leaves 0.
        if (n.Attributes["HWAddress"] != null)
          int.TryParse(n.Attributes["HWAddress"].Value, out _hwAddress);

        Changed = false;
        return true;
      }
      return false;
    }

    public virtual XmlElement SaveCfg(XmlDocument doc)
    {
      XmlElement	el = base.SaveCfg(doc);

      el.SetAttribute("HWAddress", HWAddress.ToString());
      el.SetAttribute("LineID",	   LineID.ToString());

      Changed = false;
      return el;
    }
  }

  public class ControllerCfg : DeviceCfg
  {
    private AuthorizationType _authorizationType = AuthorizationType.Standalone;
    bool _bypass = false;
    bool _ballanceCommLoad = false;

    /// <summary>
    /// Filled only by LoadCfg, which appends to the list, so loading twice into one object repeats
    /// entries.
    /// </summary>
    [Browsable(false)]
    public List<byte> Polling = new List<byte>();

    public ControllerCfg()
    {
      _nodeName = "APS400Controller";
    }

    [Category("Device")]
    [Description("Authorization type. Online authorization requires ONLINE license.")]
    public AuthorizationType AuthorizationType
    {
      get { return _authorizationType; }
      set
      {
        if (_authorizationType != value)
        {
          _authorizationType = value;
          this.Changed = true;
        }
      }
    }

    [Category("Device")]
    [Description("Temporarily disable communication with the device.")]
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

    public override bool LoadCfg(XmlNode n)
    {
      bool res = base.LoadCfg(n);
      if (res)
      {
        // Matched against Online ignoring case through the property, which may raise OnChanged
        // before the final reset. A missing attribute also resets to Standalone, unlike the reader
        // configuration, which keeps its current value.
        if (n.Attributes["AuthType"] != null)
        {
          if (string.Compare(n.Attributes["AuthType"].Value, "Online", true) == 0)
            AuthorizationType = AuthorizationType.Online;
          else
            AuthorizationType = AuthorizationType.Standalone;
        }
        else
          AuthorizationType = AuthorizationType.Standalone;

        if (n.Attributes["Polling"] != null)
        {
          // Entries are separated by commas or semicolons and kept only if they parse as a byte
          // and match one of the listed codes, in order and with duplicates; "1;113,,200,abc,130"
          // yields 1, 113, 130.
          string[] polling = n.Attributes["Polling"].Value.Split(",;".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

          foreach (string t in polling)
          {
            byte b = 0;
            if (byte.TryParse(t, out b))
            {
              switch (b)
              {
                case 1:
                case 113:
                case 114:
                case 115:
                case 121:
                case 130:
                case 131:
                case 132:
                case 133:
                  {
                    Polling.Add(b);
                  } break;
                default:
                  break;
              }
            }
          }
        }

        if (n.Attributes["Bypass"] != null)
          bool.TryParse(n.Attributes["Bypass"].Value, out _bypass);

        if (n.Attributes["BallanceCommLoad"] != null)
          bool.TryParse(n.Attributes["BallanceCommLoad"].Value, out _ballanceCommLoad);
      }

      Changed = false;
      return res;
    }

    public override XmlElement SaveCfg(XmlDocument doc)
    {
      XmlElement el = base.SaveCfg(doc);

      el.SetAttribute("AuthType", AuthorizationType.ToString());

      // The attribute is omitted for an empty list; otherwise codes are comma-joined, e.g.
      // 1,113,130.
      if (Polling.Count > 0)
      {
        string pol = string.Empty;

        for (int i = 0; i < Polling.Count; i++)
        {
          pol += Polling[i].ToString();
          if (i < Polling.Count - 1)
            pol += ",";
        }
        el.SetAttribute("Polling", pol);
      }

      el.SetAttribute("Bypass", _bypass.ToString());
      el.SetAttribute("BallanceCommLoad", _ballanceCommLoad.ToString());

      Changed = false;

      return el;
    }

    /// <summary>
    /// Returns null when the node is not named APS400Controller.
    /// </summary>
    public static ControllerCfg Parse(XmlNode n)
    {
      ControllerCfg ret = new ControllerCfg();
      if (ret.LoadCfg(n))
        return ret;

      return null;
    }

    public override string ToString()
    {
      return string.IsNullOrEmpty(Description) ? string.Format("APS 400 controller (HWAddress = {0})", HWAddress.ToString())
        : string.Format("APS 400 controller (HWAddress = {0}, {1})", HWAddress.ToString(), Description);
    }
  }
}
