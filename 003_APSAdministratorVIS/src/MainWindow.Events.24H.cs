using System.Windows.Forms;
using System.Xml.Serialization;
using TF.Winform.Translations;
using APS400nAdministrator.Core;
using APS400nAdministrator.Utils;
using CDI = APS400nAdministrator.Core.CardDesignerInterface;
using TF.Winform.Configuration;
using Config = TF.Winform.Configuration;
using APS400nAdministrator.Dialogs;
using CodersLab.Windows.Controls;
using APSAdministrator.Dialogs;
using System.Net.Mail;
using APSAdministrator.Mailing;
using APS400nAdministrator.Database;
using APS400.DeviceInterface;

namespace APSAdministrator.VIS {
	public partial class MainWindow : Form {
	}
}
