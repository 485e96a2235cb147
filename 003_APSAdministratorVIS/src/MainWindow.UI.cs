/*
 * Holds the flag that gates UI refreshing, exposed through AllowRefreshUI, and last hour, minute
 * and second values that start at -1, outside any valid clock value.
 */
using System.Windows.Forms;
using APS400nAdministrator.Core;
using APS400nAdministrator.Utils;
using CDI = APS400nAdministrator.Core.CardDesignerInterface;
using CodersLab.Windows.Controls;
using TF.Winform.Configuration;
using Config = TF.Winform.Configuration;

namespace APSAdministrator.VIS {
	public partial class MainWindow : Form {
		#region definitions
		bool _allowRefreshUI = true;
		int _lastHour = -1;
		int _lastMinute = -1;
		int _lastSecond = -1;
		#endregion

		#region properties
		public bool AllowRefreshUI {
			get { return _allowRefreshUI; }
			set {
				_allowRefreshUI = value;
			}
		}
		#endregion
	}
}
