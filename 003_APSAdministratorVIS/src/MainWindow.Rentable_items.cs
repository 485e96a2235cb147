using CodersLab.Windows.Controls;
using APS400nAdministrator.Database;
using APS400nAdministrator.Core;
using APS400nAdministrator.Dialogs;
using APS400nAdministrator.Utils;
using APSAdministrator.Dialogs;
using System.Security.Cryptography;
using System.Windows.Forms;
using TF.Winform.Configuration;
using TF.Winform.Translations;
using Config = TF.Winform.Configuration;

namespace APSAdministrator.VIS {
	public partial class MainWindow : Form, ITranslatable {
	}
}
