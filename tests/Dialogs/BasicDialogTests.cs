using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;
using APS400nAdministrator.Core;
using APS400nAdministrator.Dialogs;
using APSAdministrator.Dialogs;
using Xunit;

namespace APS.Tests.Dialogs
{
	public class BasicDialogTests
	{
		[Fact]
		public void QuestionReturnsTheButtonPressed()
		{
			string text = null;
			DialogResult r = DialogDriver.Run(() => ExtendedMessageBox.Question("Opravdu?", null),
				f => { text = f.Get<Label>("labelText").Text; f.Press("buttonNo"); });
			Assert.Equal(DialogResult.No, r);
			Assert.Equal("Opravdu?", text);
		}

		[Fact]
		public void ExceptionShowsInnerMessagesAndDetails()
		{
			string text = null, details = null;
			DialogDriver.Run(() => ExtendedMessageBox.Exception(new InvalidOperationException("outer", new Exception("inner")), null),
				f => { text = f.Get<Label>("labelText").Text; details = f.Get<TextBox>("textBoxDetails").Text; f.Press("buttonOK"); });
			Assert.Equal("outer" + Environment.NewLine + "inner", text);
			Assert.Contains("InvalidOperationException", details);
		}

		[Fact]
		public void SelectServerBuildsConnectionStringFromLastServer()
		{
			var last = new Dictionary<string, string> { { "SRV1", "Data Source=SRV1;Initial Catalog=APSX;User ID=op;Password=pw" } };
			string cs = DialogDriver.Run(() => SelectSQLServerDlg.SelectServer1(last),
				f => { f.Get<ComboBox>("comboBoxServer").SelectedIndex = 0; f.Press("buttonOK"); });
			var b = new SqlConnectionStringBuilder(cs);
			Assert.Equal("SRV1", b.DataSource);
			Assert.Equal("APSX", b.InitialCatalog);
			Assert.Equal("op", b.UserID);
			Assert.Equal("pw", b.Password);
		}

		[Fact]
		public void SelectServerRefusesEmptyServerAndCancelGivesEmpty()
		{
			string msg = null;
			string cs = DialogDriver.Run(() => SelectSQLServerDlg.SelectServer1(new Dictionary<string, string>()),
				f => f.Press("buttonOK"), DialogDriver.Message(t => msg = t), f => f.Press("buttonCancel"));
			Assert.Equal("", cs);
			Assert.Equal("Zadejte název SQL serveru.", msg);
		}

		[Fact]
		public void InsertCardDescriptionReturnsDescriptionAndKeyFlag()
		{
			var dlg = new InsertCardDescriptionDlg();
			string msg = null;
			DialogResult r = DialogDriver.Run(() => dlg.ShowDialog("", "Nová karta?", "Nová karta", false),
				f => f.Press("buttonOK"), DialogDriver.Message(t => msg = t),
				f => { f.Get<TextBox>("textBoxDescription").Text = " Host 12 "; f.Get<CheckBox>("checkBoxAPSKey").Checked = true; f.Press("buttonOK"); });
			Assert.Equal(DialogResult.OK, r);
			Assert.Equal("Zadejte popis karty.", msg);
			Assert.Equal("Host 12", dlg.CardDescription);
			Assert.True(dlg.APSKey);
		}

		[Fact]
		public void OptionsReorderAndHideColumnsOnlyOnOK()
		{
			var headers = new List<EditEnvironmentCfgDlg.HeaderSetting> {
				new EditEnvironmentCfgDlg.HeaderSetting("A", "a", true, 0),
				new EditEnvironmentCfgDlg.HeaderSetting("B", "b", true, 1),
				new EditEnvironmentCfgDlg.HeaderSetting("C", "c", true, 2) };
			var dlg = new EditEnvironmentCfgDlg { MicroReaderAddress = "", MicroReaderPort = 10001, MicroReaderEnabled = true, Headers = headers, ClockFormat = APSAdministrator.VIS.ClockFormats.Clock24Hour };
			string msg = null;
			DialogResult r = DialogDriver.Run(() => dlg.ShowDialog(),
				f => f.Press("buttonOK"), DialogDriver.Message(t => msg = t),
				f =>
				{
					f.Get<TextBox>("textBoxMicroReaderAddress").Text = "127.0.0.1";
					ListView lv = f.Get<ListView>("listViewHeaders");
					lv.Items[2].Selected = true;
					f.Press("buttonUp");
					lv.Items[0].Checked = false;
					f.Get<ComboBox>("comboBoxClockFormat").SelectedIndex = 1;
					f.Press("buttonOK");
				});
			Assert.Equal(DialogResult.OK, r);
			Assert.Equal("Zadejte adresu serveru čtečky.", msg);
			Assert.Equal("127.0.0.1", dlg.MicroReaderAddress);
			Assert.Equal(APSAdministrator.VIS.ClockFormats.Clock12Hour, dlg.ClockFormat);
			Assert.Equal(new[] { "A", "C", "B" }, headers.ConvertAll(h => h.Name).ToArray());
			Assert.False(headers[0].Selected);
			Assert.Equal(1, headers[1].Order);
		}
	}
}
