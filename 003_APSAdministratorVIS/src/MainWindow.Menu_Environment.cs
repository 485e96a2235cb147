using System.Windows.Forms;
using APSAdministrator.Dialogs;
using APS400nAdministrator.Core;
using APS400nAdministrator.Dialogs;
using APS400nAdministrator.Utils;
using TF.Winform.Configuration;
using TF.Winform.Translations;
using Config = TF.Winform.Configuration;
using APSAdministrator.GT.Database;

namespace APSAdministrator.VIS {
	public partial class MainWindow : Form, ITranslatable {
	}
}
