using System.Windows.Forms;
using System.Net.Mail;
using APS400nAdministrator.Utils;
using APS400nAdministrator.Dialogs;
using System.Data.SqlClient;
using CodersLab.Windows.Controls;
using APS400nAdministrator.Database;
using APS400nAdministrator.Core;
using APSAdministrator.Dialogs;
using APSAdministrator.Mailing;
using TF.Winform.Translations;

namespace APSAdministrator.VIS {
	public partial class MainWindow : Form, ITranslatable {
	}
}
