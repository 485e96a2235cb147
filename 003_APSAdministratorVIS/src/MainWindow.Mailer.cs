/*
 * Holds the mailer and mail rule processor instances, a running flag, and the last mailer
 * execution time.
 */
using APSAdministrator.Mailing;
using CodersLab.Windows.Controls;
using System;
using System.Windows.Forms;

namespace APSAdministrator.VIS {
	public partial class MainWindow : Form {
		#region definitions
		IDMailer _mailer;
		IDMailRuleProcessor _mrp;

		bool _mailerThreadRunning = false;
		DateTime _lastMailerExecutionDateTime = DateTime.Now;
		#endregion
	}
}
