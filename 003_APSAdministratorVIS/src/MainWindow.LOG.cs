using System.Windows.Forms;
using APSAdministrator.Controls;
using APSAdministrator.Dialogs;
using APS400nAdministrator.Core;
using APS400nAdministrator.Dialogs;
using APS400nAdministrator.Utils;
using CDI = APS400nAdministrator.Core.CardDesignerInterface;
using TF.Winform.Configuration;
using Config = TF.Winform.Configuration;
using CodersLab.Windows.Controls;
using APSAdministrator.CardDesigner;
using TF.Winform.Translations;
using APSAdministrator.GT.Database;
using APS400.DeviceInterface;
using APSAdministrator.Mailing;
using APS400nAdministrator.Database;

namespace APSAdministrator.VIS {
	public partial class MainWindow : Form, ITranslatable {
	}
}
