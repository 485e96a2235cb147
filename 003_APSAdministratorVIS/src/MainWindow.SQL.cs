using System.Windows.Forms;
using APS400nAdministrator.Core;
using APS400nAdministrator.Dialogs;
using APS400nAdministrator.Utils;
using TF.Winform.Configuration;

namespace APSAdministrator.VIS {
	public partial class MainWindow : Form {
	}
}
