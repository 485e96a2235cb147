using APSAdministrator.GT.Database;
using System.Windows.Forms;
using CDI = APS400nAdministrator.Core.CardDesignerInterface;
using APS400nAdministrator.Core;
using APS400nAdministrator.Dialogs;
using APS400nAdministrator.Utils;
using Config = TF.Winform.Configuration;
using TF.Winform.Translations;
using APSAdministrator.Dialogs;
using APSAdministrator.CardDesigner;
using APS400.DeviceInterface;

namespace APSAdministrator.VIS {
	public partial class MainWindow : Form, ITranslatable {
	}
}
