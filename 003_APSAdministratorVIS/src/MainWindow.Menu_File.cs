using System.Windows.Forms;
using APSAdministrator.Dialogs;
using APS400nAdministrator.Core;
using APS400nAdministrator.Dialogs;
using APS400nAdministrator.Utils;
using APSAdministrator.CardDesigner;
using Config = TF.Winform.Configuration;
using APSAdministrator.GT.Database;
using System.Net.NetworkInformation;
using TF.Winform.Translations;

namespace APSAdministrator.VIS {
	public partial class MainWindow : Form, ITranslatable {
	}
}
