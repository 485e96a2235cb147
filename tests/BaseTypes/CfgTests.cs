/*
 * Tests the configuration classes of APS400.BaseTypes: that each loads its XML element and saves
 * it back with the same attributes, refuses elements of other classes, clamps or ignores values
 * out of range, and raises OnChanged only on real change. Classes load either through a static
 * Parse, which returns null for a foreign element, or through LoadCfg, which returns false;
 * SaveCfg writes a new element and clears Changed. Attribute sets are compared as sorted
 * name=value lists.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using APS400.BaseTypes;
using Xunit;

namespace APS.Tests.BaseTypes
{
	public class CfgTests
	{
		/// <summary>
		/// Shared only as the owner document in which SaveCfg creates elements.
		/// </summary>
		static readonly XmlDocument Doc = new XmlDocument();

		static XmlElement Xml(string xml)
		{
			var d = new XmlDocument();
			d.LoadXml(xml);
			return d.DocumentElement;
		}

		static string Attrs(XmlElement el)
		{
			// Sorting the name=value pairs makes the comparison independent of attribute order.
			return el.Name + ":" + string.Join(";", el.Attributes.Cast<XmlAttribute>().Select(a => a.Name + "=" + a.Value).OrderBy(s => s));
		}

		// Loads the element the way its class does (Parse where the class has one) and saves it back.
		static XmlElement LoadAndSave(XmlElement n)
		{
			switch (n.Name)
			{
				case "Line": { var c = new LineCfg(); Assert.True(c.LoadCfg(n)); return c.SaveCfg(Doc); }
				case "COM": return COMCfg.Parse(n).SaveCfg(Doc);
				case "LAN": return LANCfg.Parse(n).SaveCfg(Doc);
				case "Device": { var c = new DeviceCfg(); Assert.True(c.LoadCfg(n)); return c.SaveCfg(Doc); }
				case "APS400Controller": return ControllerCfg.Parse(n).SaveCfg(Doc);
				case "CRT571": return DeviceCRT571Cfg.Parse(n).SaveCfg(Doc);
				case "JA121T": return DeviceJA121TCfg.Parse(n).SaveCfg(Doc);
				case "APSminiPlusReader": return APSminiPlusReaderCfg.Parse(n).SaveCfg(Doc);
				case "IPPort": { var c = new TCPServerCfg(); Assert.True(c.LoadCfg(n)); return c.SaveCfg(Doc); }
				case "SystemDatabase": { var c = new SystemDatabaseCfg(); Assert.True(c.LoadCfg(n)); return c.SaveCfg(Doc); }
				case "OnlineAuthorizationPlugin": { var c = new AuthPluginCfg(); Assert.True(c.LoadCfg(n)); return c.SaveCfg(Doc); }
			}
			// An element with no case above fails the test here.
			throw new System.ArgumentException(n.Name);
		}

		[Theory]
		[InlineData("<Line Description='d' LineID='2' ProtocolType='1' ResponseTimeout='1000' LineRestartDelay='30' MaxTimeouts='12' Bypass='True' />")]
		[InlineData("<COM Description='' LineID='1' ProtocolType='2' ResponseTimeout='750' LineRestartDelay='20' MaxTimeouts='10' Bypass='False' PortName='COM3' BaudRate='19200' />")]
		[InlineData("<LAN Description='gate' LineID='3' ProtocolType='4' ResponseTimeout='900' LineRestartDelay='25' MaxTimeouts='11' Bypass='False' IPAddress='10.0.0.5' IPPort='4001' />")]
		[InlineData("<Device Description='x' HWAddress='7' LineID='2' />")]
		[InlineData("<APS400Controller Description='' HWAddress='5' LineID='1' AuthType='Online' Polling='1,113,130' Bypass='True' BallanceCommLoad='True' />")]
		[InlineData("<CRT571 Description='' HWAddress='0' LineID='1' SystemID='3' Bypass='False' InitializationType='NoAction' EnableInputGate='True' ReaderSystemID='2' ReaderModuleID='4' ReaderKeyCode='-1' ExecutionTimeout='6000' MaxHoldingPositionTime='40' Direction='Entry' MaxRFCardTimeout='1200' />")]
		[InlineData("<JA121T Description='panel' HWAddress='1' LineID='2' SystemID='4' Bypass='True' UserCode='1234' />")]
		[InlineData("<APSminiPlusReader Description='' HWAddress='9' LineID='1' SystemID='12' BallanceCommLoad='True' Bypass='False' AuthType='Online' />")]
		[InlineData("<IPPort Port='10800' AutoDelete='14' LogLevel='x' />")]
		[InlineData("<SystemDatabase Description='' ConnectionString='Server = srv\\SQLExpress; Database = APS400nAdministrator; User Id = sa; Password = pw; Trusted_Connection = False' />")]
		[InlineData("<SystemDatabase Description='' ConnectionString='Server = (local); Database = APS400nAdministrator; Trusted_Connection = True;' />")]
		[InlineData("<OnlineAuthorizationPlugin ClassLibraryFileName='My.dll' ClassName='MyAuth' ServiceModeEnabled='True' ServiceModeResponse='2' />")]
		public void LoadedElementIsSavedBackUnchanged(string xml)
		{
			XmlElement n = Xml(xml);
			// Every attribute must come back with the value as written, e.g. Bypass='True' on Line
			// stays True.
			Assert.Equal(Attrs(n), Attrs(LoadAndSave(n)));
		}

		[Fact]
		public void ParseRefusesAnotherClassesElement()
		{
			XmlElement device = Xml("<Device HWAddress='1' />");
			// Parse checks the element name and returns null for another class's element.
			Assert.Null(COMCfg.Parse(Xml("<LAN />")));
			Assert.Null(LANCfg.Parse(Xml("<COM />")));
			Assert.Null(ControllerCfg.Parse(device));
			Assert.Null(DeviceCRT571Cfg.Parse(device));
			Assert.Null(DeviceJA121TCfg.Parse(device));
			Assert.Null(APSminiPlusReaderCfg.Parse(device));
			Assert.False(new AuthPluginCfg().LoadCfg(device));
		}

		[Fact]
		public void PermissionsAreSavedAsAccessElements()
		{
			var all = new TCPServerPermissionsCfg { Enabled = false, Log = true };
			// The all-addresses entry saves Address=* and no Description, and saving leaves
			// Changed false.
			Assert.Equal("Access:Address=*;Enabled=False;Log=True;ServiceCommands=False", Attrs(all.SaveCfg(Doc)));
			Assert.False(all.Changed);

			var one = new TCPServerPermissionCfg { IPAddress = "192.168.1.10", Description = "pc", ServiceCommands = true };
			// A single address defaults to Enabled=True and Log=False.
			Assert.Equal("Access:Address=192.168.1.10;Description=pc;Enabled=True;Log=False;ServiceCommands=True", Attrs(one.SaveCfg(Doc)));
		}

		[Fact]
		public void SettersRaiseOnChangedOnlyOnRealChange()
		{
			var cfg = new COMCfg();
			int raised = 0;
			cfg.OnChanged += (s, e) => raised++;
			cfg.PortName = "COM2";
			// Setting the same value again raises nothing, and an empty port name is ignored.
			cfg.PortName = "COM2";
			cfg.PortName = "";
			Assert.Equal("COM2", cfg.PortName);
			Assert.Equal(1, raised);
			Assert.True(cfg.Changed);
			// SaveCfg clears Changed without raising OnChanged.
			cfg.SaveCfg(Doc);
			Assert.False(cfg.Changed);
			Assert.Equal(1, raised);
		}

		[Theory]
		[InlineData(19200, 19200)]
		[InlineData(57600, 57600)]
		[InlineData(14400, 9600)]
		public void BaudRateFallsBackTo9600(int set, int expected)
		{
			// Starting from 38400 shows that an unsupported rate such as 14400 becomes 9600, not
			// the previous value.
			var cfg = new COMCfg { BaudRate = 38400 };
			cfg.BaudRate = set;
			Assert.Equal(expected, cfg.BaudRate);
		}

		[Fact]
		public void LineTimingLimits()
		{
			// Values below the minimum are raised: ResponseTimeout 100 becomes 750, MaxTimeouts 3
			// becomes 10.
			var line = new LineCfg { ResponseTimeout = 100, MaxTimeouts = 3 };
			Assert.Equal(750, line.ResponseTimeout);
			Assert.Equal(10, line.MaxTimeouts);
			line.LineRestartDelay = 5;
			// 5 seconds is raised to the minimum of 15.
			Assert.Equal(15, line.LineRestartDelay);
			// A longer timeout pulls the restart delay up to timeout / 50 seconds.
			line.ResponseTimeout = 2000;
			Assert.Equal(40, line.LineRestartDelay);
			line.LineRestartDelay = 60;
			// 1000 / 50 gives 20, below 60, so the longer delay stays.
			line.ResponseTimeout = 1000;
			Assert.Equal(60, line.LineRestartDelay);
		}

		[Fact]
		public void AddressAndIdRanges()
		{
			var dev = new DeviceCfg { HWAddress = 32 };
			// 33 and -1 are out of range and ignored, keeping 32; a new JA121T starts at address
			// 1.
			dev.HWAddress = 33;
			dev.HWAddress = -1;
			Assert.Equal(32, dev.HWAddress);
			Assert.Equal(1, new DeviceJA121TCfg().HWAddress);

			var reader = new APSminiPlusReaderCfg { SystemID = 64 };
			// 65 and 0 are ignored, keeping 64.
			reader.SystemID = 65;
			reader.SystemID = 0;
			Assert.Equal(64, reader.SystemID);

			var plugin = new AuthPluginCfg { ServiceModeResponse = 1 };
			// 4 is ignored, keeping 1.
			plugin.ServiceModeResponse = 4;
			Assert.Equal(1, plugin.ServiceModeResponse);

			var server = new TCPServerCfg { AutoDelete = 6 };
			// 6 is stored as 0, while 7 is kept.
			Assert.Equal(0, server.AutoDelete);
			server.AutoDelete = 7;
			Assert.Equal(7, server.AutoDelete);

			var lan = new LANCfg { IPAddress = "10.1.2.3" };
			// Text that is not an IP address is ignored; EndPoint pairs the kept address with port
			// 10001 when no port was set.
			lan.IPAddress = "not an address";
			Assert.Equal("10.1.2.3", lan.IPAddress);
			Assert.Equal(new System.Net.IPEndPoint(System.Net.IPAddress.Parse("10.1.2.3"), 10001), lan.EndPoint);
		}

		[Fact]
		public void PollingKeepsOnlyKnownCodes()
		{
			// Of the listed items only 1, 113, 133 and 121 are kept, in their order; 2, x and 300
			// are dropped.
			var c = ControllerCfg.Parse(Xml("<APS400Controller Polling='1;2,113,x,133,300,121' />"));
			Assert.Equal(new List<byte> { 1, 113, 133, 121 }, c.Polling);
			// With no Polling attribute loaded, none is written on save.
			Assert.Null(ControllerCfg.Parse(Xml("<APS400Controller />")).SaveCfg(Doc).Attributes["Polling"]);
		}

		[Theory]
		[InlineData("<APS400Controller AuthType='ONLINE' />", AuthorizationType.Online)]
		[InlineData("<APS400Controller AuthType='Offline' />", AuthorizationType.Standalone)]
		[InlineData("<APS400Controller />", AuthorizationType.Standalone)]
		[InlineData("<APSminiPlusReader AuthType='online' />", AuthorizationType.Online)]
		[InlineData("<APSminiPlusReader AuthType='3' />", AuthorizationType.Standalone)]
		public void AuthTypeParsing(string xml, AuthorizationType expected)
		{
			XmlElement n = Xml(xml);
			// Both classes read AuthType regardless of case: ONLINE and online give Online, while
			// Offline, a number or no attribute give Standalone.
			AuthorizationType t = n.Name == "APSminiPlusReader" ? APSminiPlusReaderCfg.Parse(n).AuthorizationType : ControllerCfg.Parse(n).AuthorizationType;
			Assert.Equal(expected, t);
		}

		[Fact]
		public void CRT571KeepsDefaultsForUnknownEnumNames()
		{
			// Enum names match regardless of case, an unknown Direction keeps Exit, 'yes' leaves
			// EnableInputGate false, the missing ExecutionTimeout stays 5000, and Parse leaves
			// Changed false.
			var c = DeviceCRT571Cfg.Parse(Xml("<CRT571 InitializationType='captureToBin' Direction='Sideways' EnableInputGate='yes' />"));
			Assert.Equal(CRT571InitializationType.CaptureToBin, c.InitializationType);
			Assert.Equal(Directions.Exit, c.Direction);
			Assert.False(c.EnableInputGate);
			Assert.Equal(5000, c.ExecutionTimeout);
			Assert.False(c.Changed);
		}

		[Fact]
		public void ConnectionStringFollowsLogin()
		{
			var db = new SystemDatabaseCfg { ServerName = "host" };
			// Without a login the string asks for a trusted connection; with login and password it
			// names them and turns Trusted_Connection off.
			Assert.Equal("Server = host; Database = APS400nAdministrator; Trusted_Connection = True;", db.ConnectionString);
			db.LoginName = "sa";
			db.Password = "pw";
			Assert.Equal("Server = host; Database = APS400nAdministrator; User Id = sa; Password = pw; Trusted_Connection = False", db.ConnectionString);

			var loaded = new SystemDatabaseCfg();
			// Keys match regardless of case, a value keeps everything after its first '=', and the
			// database name stays APS400nAdministrator whatever the string says.
			loaded.LoadCfg(Xml("<SystemDatabase ConnectionString='server=srv;DATABASE=Other;user id=u;password=a=b' />"));
			Assert.Equal("srv", loaded.ServerName);
			Assert.Equal("u", loaded.LoginName);
			Assert.Equal("a=b", loaded.Password);
			Assert.Equal("APS400nAdministrator", loaded.DatabaseName);
		}
	}
}
