/*
 * Lets the operator edit local workstation settings and keep them in an XML file, watch which
 * spare cards are assigned to whom, release cards, place a resident in an area, and check APS key
 * cards and readers. Local settings go from the window's fields into EditLocalSettingDlg and, on
 * OK, back into those fields. They are then written as child elements of
 * LocalConfigurationXmlDocument, the file is saved, and the image monitor window and button panel
 * are rebuilt. The spare-card background worker compares database assignments with the grid's row
 * tags and passes remove and add sets to ProgressChanged, which applies them. Card release may
 * write archive and presence records, then calls ReleaseCard, and for APS key cards runs
 * IssueAPSKeyCardDlg.Edit while the main reader handler is detached.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Collections;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using APS400nAdministrator.Core;
using APS400nAdministrator.Database;
using APSAdministrator.Dialogs;
using TF.Winform.Configuration;
using TF.Winform.Translations;
using Turing=tf.tur.Turing;

namespace APSAdministrator.VIS
{
	public partial class MainWindow : Form, ITranslatable
	{

        /// <summary>
        /// Fills the dialog from the window's fields inside a try, so a failure while loading (for
        /// example the workplace list) shows the error and the dialog never opens. On OK the fields
        /// are copied back first and only then written to XML, so a failure while saving leaves the
        /// new values active in memory but not stored in the file.
        /// </summary>
        private void localSettingToolStripMenuItem_Click(object sender, EventArgs e)
		{
			EditLocalSettingDlg dlg = null;
			try
			{
				Cursor.Current = Cursors.WaitCursor;

				dlg = new EditLocalSettingDlg(_database);

				dlg.PrinterName = _cardPrinterName;
				dlg.ResidentCardTemplateId = _cardTemplateResidentId;
				dlg.VisitorCardTemplateId = _cardTemplateVisitorId;
				dlg.ContractMemberCardTemplateId = _cardTemplateContractMemberId;
				// The dialog gets the same module list object the window uses, and on OK its
				// ImageMonitorModules list replaces _monitorModules.
				dlg.ImageMonitorModules = _monitorModules;
				dlg.ImageMonitorTimeout = _imageMonitorDisplayTimeout;
				dlg.EnableImageMonitor = _enableImageMonitor;

				// NEW EVENT ON PRESENCE LOC
				dlg.SaveEventOnRegistrationUse = _prLocUse;
				dlg.SaveEventOnRegistrationSID = _prLocSID;
				dlg.SaveEventOnRegistrationRID = _prLocRID;
				dlg.SaveEventOnRegistrationKey = _prLocKey;

				// NEW EVENT ON RELEASE LOC
				dlg.SaveEventOnReleaseUse = _orLocUse;
				dlg.SaveEventOnReleaseSID = _orLocSID;
				dlg.SaveEventOnReleaseRID = _orLocRID;
				dlg.SaveEventOnReleaseKey = _orLocKey;

				dlg.AttendantWorkplaces = _database.LoadIDAttendanceWorkplaceList(false);
				// An Id of 0 stands for "no workplace", and the OK branch turns 0 back into null
				// in the same way.
				dlg.AttendantWorkplaceId = _attendantWorkplace == null ? 0 : _attendantWorkplace.Id;

				dlg.LocalConfigurationDirectory = LocalConfigurationDirectory;
				dlg.EnableApbMonitor = _apbMonitorEnabled;

				Cursor.Current = Cursors.Default;
				// Runs after every property has been set, so the dialog works from the values
				// copied in above.
				dlg.ImageMonitorChanged();
			}
			catch (Exception ex)
			{
				Cursor.Current = Cursors.Default;
				ExtendedMessageBox.Exception(ex, this);
				return;
			}
			
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				_cardPrinterName = dlg.PrinterName;
				_cardTemplateResidentId = dlg.ResidentCardTemplateId;
				_cardTemplateVisitorId = dlg.VisitorCardTemplateId;
				_cardTemplateContractMemberId = dlg.ContractMemberCardTemplateId;

				_prLocUse = dlg.SaveEventOnRegistrationUse;
				_prLocSID = dlg.SaveEventOnRegistrationSID;
				_prLocRID = dlg.SaveEventOnRegistrationRID;
				_prLocKey = dlg.SaveEventOnRegistrationKey;

				_orLocUse = dlg.SaveEventOnReleaseUse;
				_orLocSID = dlg.SaveEventOnReleaseSID;
				_orLocRID = dlg.SaveEventOnReleaseRID;
				_orLocKey = dlg.SaveEventOnReleaseKey;

				_imageMonitorDisplayTimeout = dlg.ImageMonitorTimeout;
				_enableImageMonitor = dlg.EnableImageMonitor;

				_apbMonitorEnabled = dlg.EnableApbMonitor;

				// A non-zero id is reloaded from the database, so the field holds a new object
				// rather than anything from the dialog.
				AttedantWorkplace = dlg.AttendantWorkplaceId == 0 ? null : _database.LoadIDAttendanceWorkplace(dlg.AttendantWorkplaceId, false);
				// The presence thread gets the new workplace id before it is told that the local
				// configuration changed, so it sees the new id when it reacts.
				_presenceThread.IdAttendantWorkplace = dlg.AttendantWorkplaceId;
				_presenceThread.LocalConfigurationChanged();
				

				try
				{
					Cursor.Current = Cursors.WaitCursor;

					// Each selected module is given its system events, and its controller is
					// stored in Tag, before the list replaces _monitorModules; the image monitor
					// window below is built from that list.
					foreach (IDModuleDefinition module in dlg.ImageMonitorModules)
					{
						module.SystemEvents = _database.LoadIDSystemEventCollection(module);
						module.Tag = _database.LoadIDController(module.HWController);
					}
					lock(_monitorModules) {
						_monitorModules = dlg.ImageMonitorModules;
					}
					XmlElement localmonitoringmodules = null;
					// Only direct children of the root element are searched, and the first match
					// by name is used. The same steps (find the element, create it if missing,
					// otherwise clear it) repeat below for LocalArchiveMark,
					// LocalReleaseArchiveMark, AttendantWorkplace and LocalAPBMonitor.
					foreach (XmlNode node in this.LocalConfigurationXmlDocument.DocumentElement)
					{
						if ( node.Name == "LocalMonitorModules" )
						{
							localmonitoringmodules = (XmlElement)node;
							break;
						}
					}
					if ( localmonitoringmodules == null )
					{
						localmonitoringmodules = this.LocalConfigurationXmlDocument.CreateElement("LocalMonitorModules");
						this.LocalConfigurationXmlDocument.DocumentElement.AppendChild(localmonitoringmodules);
					}
					else
					{
						// Clearing an existing element removes the old module entries, so a module
						// that was deselected does not stay in the file.
						localmonitoringmodules.RemoveAll();
					}
					localmonitoringmodules.Attributes.RemoveAll();
					localmonitoringmodules.SetAttribute("ImageMonitorDisplayTimeout", _imageMonitorDisplayTimeout.ToString());
					localmonitoringmodules.SetAttribute("Use", _enableImageMonitor.ToString());
					// One child element is written per module. Example: modules at addresses 1 and
					// 2 on controller 3 produce two LocalMonitorModule elements, SystemId="3"
					// ModuleId="1" and SystemId="3" ModuleId="2".
					foreach ( IDModuleDefinition module in _monitorModules )
					{
						XmlElement el_module = this.LocalConfigurationXmlDocument.CreateElement( "LocalMonitorModule");
						el_module.SetAttribute("SystemId", module.HWController.ToString());
						el_module.SetAttribute("ModuleId", module.HWAddress.ToString());
						localmonitoringmodules.AppendChild(el_module);
					}

					// New event registers 

					localmonitoringmodules = null;
					// This element holds the registration-event values (_prLoc*), and
					// LocalReleaseArchiveMark below holds the release-event values (_orLoc*). Both
					// use the same attribute names, and booleans are written with ToString as
					// "True" or "False".
					foreach (XmlNode node in this.LocalConfigurationXmlDocument.DocumentElement)
					{
						if ( node.Name == "LocalArchiveMark" )
						{
							localmonitoringmodules = (XmlElement)node;
							break;
						}
					}
					if ( localmonitoringmodules == null )
					{
						localmonitoringmodules = this.LocalConfigurationXmlDocument.CreateElement("LocalArchiveMark");
						this.LocalConfigurationXmlDocument.DocumentElement.AppendChild(localmonitoringmodules);
					}
					else
					{
						localmonitoringmodules.RemoveAll();
					}
					localmonitoringmodules.SetAttribute("Enabled", _prLocUse.ToString());
					localmonitoringmodules.SetAttribute("SystemId", _prLocSID.ToString());
					localmonitoringmodules.SetAttribute("ModuleId", _prLocRID.ToString());
					localmonitoringmodules.SetAttribute("KeyCode", _prLocKey.ToString());

					// New release archive local 

					localmonitoringmodules = null;
					foreach (XmlNode node in this.LocalConfigurationXmlDocument.DocumentElement)
					{
						if ( node.Name == "LocalReleaseArchiveMark" )
						{
							localmonitoringmodules = (XmlElement)node;
							break;
						}
					}
					if ( localmonitoringmodules == null )
					{
						localmonitoringmodules = this.LocalConfigurationXmlDocument.CreateElement("LocalReleaseArchiveMark");
						this.LocalConfigurationXmlDocument.DocumentElement.AppendChild(localmonitoringmodules);
					}
					else
					{
						localmonitoringmodules.RemoveAll();
					}
					localmonitoringmodules.SetAttribute("Enabled", _orLocUse.ToString());
					localmonitoringmodules.SetAttribute("SystemId", _orLocSID.ToString());
					localmonitoringmodules.SetAttribute("ModuleId", _orLocRID.ToString());
					localmonitoringmodules.SetAttribute("KeyCode", _orLocKey.ToString());


					localmonitoringmodules = null;
					foreach (XmlNode node in this.LocalConfigurationXmlDocument.DocumentElement)
					{
						if ( node.Name == "AttendantWorkplace" )
						{
							localmonitoringmodules = (XmlElement)node;
							break;
						}
					}
					if ( localmonitoringmodules == null )
					{
						localmonitoringmodules = this.LocalConfigurationXmlDocument.CreateElement("AttendantWorkplace");
						this.LocalConfigurationXmlDocument.DocumentElement.AppendChild(localmonitoringmodules);
					}
					else
					{
						localmonitoringmodules.RemoveAll();
					}
					// The workplace id as a decimal string, or "0" when none is set, is stored
					// only in the form that Turing.Encrypt returns.
					localmonitoringmodules.SetAttribute("Id", tf.tur.Turing.Encrypt(_attendantWorkplace == null ? 0.ToString() : _attendantWorkplace.Id.ToString()));

					localmonitoringmodules = null;
					foreach (XmlNode node in this.LocalConfigurationXmlDocument.DocumentElement)
					{
						if ( node.Name == "LocalAPBMonitor" )
						{
							localmonitoringmodules = (XmlElement)node;
							break;
						}
					}
					if ( localmonitoringmodules == null )
					{
						localmonitoringmodules = this.LocalConfigurationXmlDocument.CreateElement("LocalAPBMonitor");
						this.LocalConfigurationXmlDocument.DocumentElement.AppendChild(localmonitoringmodules);
					}
					else
					{
						localmonitoringmodules.RemoveAll();
					}
					localmonitoringmodules.SetAttribute("Use", _apbMonitorEnabled.ToString());


					//save config
					this.LocalConfigurationXmlDocument.Save(LocalConfigurationFileName);

					// The window is only rebuilt if it still exists. Disconnect runs before Close,
					// and Connect runs after the new window is shown. If the window was hidden, it
					// stays closed and no Connect call is made here.
					if (_imageMonitorWindow != null && !_imageMonitorWindow.IsDisposed)
					{
                        bool visible = _imageMonitorWindow.Visible;
                        Disconnect();
						_imageMonitorWindow.Close();
						if (visible)
						{
                            // The new window is built from the updated _monitorModules, so it
                            // shows the modules just chosen.
                            _imageMonitorWindow = new APSAdministrator.Controls.ImageMonitorWindow(this, _monitorModules);
                            _imageMonitorWindow.Show();
                            Connect();
						}
					}

					// zobrazi tlacitko obraz. monitor na strane zamestnance              
					this.buttonOfflinePhoto.Visible = _enableImageMonitor;
					// zobrazi tlacitko tisk karet
					this.buttonPrintPanel.Visible = _cardPrinterName != String.Empty &&
						(_cardTemplateVisitorId > 0 || _cardTemplateResidentId > 0 || _cardTemplateContractMemberId > 0);
					
					// Recomputed after the visibility changes above, because the width depends on
					// how many buttons are visible.
					panelMenuButtons.Width = GetMenuButtonsWidth();

                    // Only the panel now on screen is rebuilt: the visitor form through
                    // NewVisitor, or the contracts panel through its refresh handler.
                    if (this.panelVisitor.Visible)
                    {
                        NewVisitor();
                    }
                    else if (this.panelEHSContracts.Visible)
                    {
                        this.buttonRefresh_Click(this, EventArgs.Empty);
                    }

                    Cursor.Current = Cursors.Default;                    
				}
				catch (System.Exception ex)
				{
					Cursor.Current = Cursors.Default;
					ExtendedMessageBox.Exception(ex, this);
				}
                // Runs after every OK, including when the save block above threw and showed an
                // error.
                comboBox3_Enter(this, EventArgs.Empty);
            }
		}

		/// <summary>
		/// Width of the first visible button times the number of visible buttons, plus 2. This
		/// assumes all buttons share one width. Example: 3 visible buttons, the first 80 px wide,
		/// gives 2 + 80 * 3 = 242. Controls that are not buttons are skipped, and with no visible
		/// button the result is 2.
		/// </summary>
		private int GetMenuButtonsWidth()
		{
			int visible = 0;
			int first = 0;
			foreach (Control ctrl in this.panelOperatingModeButtons.Controls)
			{
				if (ctrl is Button)
				{
					Button button = (Button)ctrl;
					if (button.Visible)
					{
						if (first == 0)
						{
							first = button.Width;
						}
						visible++;
					}
				}
			}
			return 2 + first * visible;
		}

        /// <summary>
        /// Runs until cancelled and queries the database at most once per _spareCardsQueryInterval
        /// milliseconds, sleeping 150 ms between checks. Cancellation is checked only at the top of
        /// the loop, so a query already running finishes before the worker stops.
        /// </summary>
        private void backgroundWorkerAssignedSpareCards_DoWork(object sender, DoWorkEventArgs e)
        {
            while (true)
            {
                if (backgroundWorkerAssignedSpareCards.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                if (DateTime.Now > _nextSpareCardsQuery)
                {
                    try
                    {
                        // The next query time is set before the query runs, so a query that throws
                        // is retried only after a full interval, not every 150 ms.
                        _nextSpareCardsQuery = DateTime.Now.AddMilliseconds(_spareCardsQueryInterval);

                        // Maps card id to the id of the person currently assigned that card.
                        Dictionary<int, int> actual;
                        // With database version 64 or higher and EHS in use, the overload limited
                        // to _folders and _ehsRoot is used.
                        if (_database.Version >= 64 && _ehsUsed)
                        {
                            actual = _database.GetAssignedSpareCards(_folders, _ehsRoot);
                        }
                        else
                        {
                            actual = _database.GetAssignedSpareCards();
                        }

                        // A row whose card is still assigned to the same person is removed from
                        // actual, because it is already shown. A row whose card has another person
                        // or is no longer assigned goes to remove. Example: rows 5→9 and 6→7
                        // against actual {5:9, 6:8, 10:3} give remove [6] and leave actual {6:8,
                        // 10:3}, so card 6 is shown again with its new person.
                        List<int> remove = new List<int>();
                        foreach (DataGridViewRow row in this.dataGridViewAssignedSpareCards.Rows)
                        {
                            if (row.Tag is KeyValuePair<IDCard, IDPerson>)
                            {
                                int idCard = ((KeyValuePair<IDCard, IDPerson>)row.Tag).Key.Id;
                                int idPerson = ((KeyValuePair<IDCard, IDPerson>)row.Tag).Value.Id;
                                if (actual.ContainsKey(idCard))
                                {
                                    if (idPerson == actual[idCard])
                                    {
                                        actual.Remove(idCard);
                                    }
                                    else
                                    {
                                        remove.Add(idCard);
                                    }
                                }
                                else
                                {
                                    remove.Add(idCard);
                                }
                            }
                        }

                        Dictionary<IDCard, IDPerson> add = new Dictionary<IDCard, IDPerson>();
                        foreach (KeyValuePair<int, int> newItem in actual)
                        {
                            // Full card and person objects for the remaining pairs are loaded here
                            // on the worker thread, so the UI handler only builds rows.
                            add.Add(_database.LoadIDCard(newItem.Key), _database.GetIDPerson(newItem.Value));
                        }
                        // A report is sent only when something changed, so an unchanged state
                        // causes no UI work. An exception is passed as the user state so the
                        // handler can show the error label.
                        if (remove.Count > 0 || actual.Count > 0)
                        {
                            backgroundWorkerAssignedSpareCards.ReportProgress(0, new object[] { remove, add });
                        }

                    }
                    catch (System.Exception ex)
                    {
                        backgroundWorkerAssignedSpareCards.ReportProgress(0, ex);
                    }
                }
                else
                {
                    System.Threading.Thread.Sleep(150);
                }
            }
        }

        /// <summary>
        /// Applies a report from the worker on the UI thread, calling itself through Invoke when it
        /// is called from another thread. A well-formed report hides the error label, and a payload
        /// with the wrong shape or types is ignored. An exception report shows the label, which
        /// stays visible until a later change report arrives.
        /// </summary>
        private void backgroundWorkerAssignedSpareCards_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new ProgressChangedEventHandler(backgroundWorkerAssignedSpareCards_ProgressChanged), new object[] { sender, e });
                return;
            }
            if (e.UserState is object[])
            {
                this.labelAssignedSpareCardsError.Visible = false;
                if (((object[])e.UserState).Length == 2)
                {
                    List<int> remove = null;
                    if (((object[])e.UserState)[0] is List<int>)
                    {
                        remove = (List<int>)((object[])e.UserState)[0];
                    }
                    else
                    {
                        return;
                    }
                    Dictionary<IDCard, IDPerson> add = null;
                    if (((object[])e.UserState)[1] is Dictionary<IDCard, IDPerson>)
                    {
                        add = (Dictionary<IDCard, IDPerson>)((object[])e.UserState)[1];
                    }
                    else
                    {
                        return;
                    }
                    // For each id, only the first row with that card id is removed (break), which
                    // fits the one-row-per-card layout kept by the worker.
                    foreach (int idCard in remove )
                    {
                        for (int j = 0; j < this.dataGridViewAssignedSpareCards.Rows.Count; j++)
                        {
                            if (((KeyValuePair<IDCard, IDPerson>)this.dataGridViewAssignedSpareCards.Rows[j].Tag).Key.Id == idCard)
                            {
                                dataGridViewAssignedSpareCards.Rows.RemoveAt(j);
                                break;
                            }
                        }
                    }

                    foreach (KeyValuePair<IDCard, IDPerson> additem in add)
                    {                    
                        DataGridViewRow row = new DataGridViewRow();
                        // The cells are card text, the person's ToString, workplace, telephone,
                        // mobile and e-mail. The Tag keeps the card-person pair so the next worker
                        // pass can compare against it.
                        row.CreateCells(dataGridViewAssignedSpareCards, additem.Key.Text, additem.Value.ToString(), additem.Value.Workplace, additem.Value.Telephone, additem.Value.Mobile, additem.Value.EMail);
                        row.Tag = additem;
                        this.dataGridViewAssignedSpareCards.Rows.Add(row);
                    }
                }
            }
            else if (e.UserState is System.Exception)
            {
                this.labelAssignedSpareCardsError.Visible = true;
            }
        }

        /// <summary>
        /// Builds the release list from the card parts of the selected row tags and stores it in
        /// the menu item's Tag, where the click handler reads it. Exactly one card uses the
        /// single-card text; any other count uses rsReleaseCards with the number, for example "3".
        /// With no selection the item is disabled and its Tag is cleared.
        /// </summary>
        private void contextMenuStripAssignedSpareCards_Opening(object sender, CancelEventArgs e)
        {
            if (this.dataGridViewAssignedSpareCards.SelectedRows.Count > 0)
            {
                List<IDCard> cards = new List<IDCard>();
                foreach (DataGridViewRow row in dataGridViewAssignedSpareCards.SelectedRows)
                {
                    if (row.Tag is KeyValuePair<IDCard, IDPerson>)
                    {
                        cards.Add(((KeyValuePair<IDCard, IDPerson>)row.Tag).Key);
                    }
                }
                releaseCardToolStripMenuItem.Text = cards.Count == 1 ? rsReleaseCard : string.Format(rsReleaseCards, cards.Count.ToString());
                releaseCardToolStripMenuItem.Tag = cards;
                releaseCardToolStripMenuItem.Enabled = true;
            }
            else
            {
                releaseCardToolStripMenuItem.Text = string.Format(rsReleaseCards, "0");
                releaseCardToolStripMenuItem.Enabled = false;
                releaseCardToolStripMenuItem.Tag = null;
            }
        }

        /// <summary>
        /// Releases the cards listed in the menu item's Tag after the user confirms. Cards that are
        /// not visitor cards are skipped. For each visitor card, an optional release archive event
        /// and presence record are written before ReleaseCard. If any released card was an APS key
        /// card, the key card dialog follows.
        /// </summary>
        private void releaseCardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (releaseCardToolStripMenuItem.Tag is List<IDCard>)
            {
                List<IDCard> releaseCards = (List<IDCard>)releaseCardToolStripMenuItem.Tag;
                if (releaseCards.Count == 0)
                {
                    return;
                }
                // Whether the APS key dialog may run is decided from the card selected in
                // comboBoxResidentAccessCard, not from the cards being released.
                bool checkAPSKey = true;
                Cursor.Current = Cursors.WaitCursor;
                IDCard aCard = comboBoxResidentAccessCard.SelectedItem as IDCard;
                if (ExtendedMessageBox.Question(releaseCards.Count == 1 ? string.Format(rsReallyReleaseCard, releaseCards[0].Text) : string.Format(rsReallyReleaseCards, releaseCards.Count), this) != DialogResult.Yes)
                {
                    return;
                }
                try
                {
                    // The warning appears for any system combination other than APS400 when the
                    // server status is not True, which covers both False and an unknown status.
                    if (_database.GetSystemCombination() != IDDatabase.SystemCombination.APS400 && APSServerStatus != APS400nAdministrator.Core.TriState.True)
                    {
                        if (aCard != null && aCard.APSKey)
                        {
                            ExtendedMessageBox.Warning(rsServerIsOfflineAndAPSKeyWarning, this);
                            checkAPSKey = false;
                        }
                        else
                        {
                            ExtendedMessageBox.Warning(rsServerIsOfflineWarning, this);
                        }
                    }
                    // Counts the released visitor cards that are APS key cards. Skipped cards are
                    // not counted, because the continue comes first.
                    int x = 0;
                    foreach (IDCard existCard in releaseCards)
                    {
                        if (!existCard.Visitors)
                        {
                            continue;
                        }
                        if (existCard.APSKey)
                        {
                            ++x;
                        }
                        // Release archive events need database version 17 or above. When local use
                        // is on, the local SID, RID and key are used even if _orUse is also set;
                        // otherwise the global _or* values are used.
                        if (this._database.Version > 16)
                        {

                            //ECO_ARCHIV EVENT

                            if (this._orUse || this._orLocUse)
                            {
                                if (this._orLocUse)
                                {
                                    this._database.InsertArchiv2(this._orLocSID, this._orLocRID, existCard.Code.ToString(), 1, this._orLocKey);
                                }
                                else
                                {
                                    this._database.InsertArchiv2(this._orSID, this._orRID, existCard.Code.ToString(), 1, this._orKey);
                                }
                            }
                            //ECO_ARCHIV EVENT END
                        }
                        // A presence record moves the card's person into area _orArID. This needs
                        // database version 20 or above, an area id of 0 or more, and a card with
                        // an assigned person id above 0.
                        if ((this._database.Version > 19) && (this._orArID > -1) && (existCard.IDPerson > 0))
                            this._database.SavePresence(existCard.IDPerson, this._orArID);

                        // Runs after the archive and presence writes for the same card.
                        this._database.ReleaseCard(existCard.Id);
                        Cursor.Current = Cursors.Default;
                    }

                    // The information box and key card dialog run once for the whole batch, not
                    // once per APS key card.
                    if (x > 0)
                    {

                        if (checkAPSKey)
                        {
                            ExtendedMessageBox.Show(string.Format(rsSelectionContainsAPSKeyCardsForRelease, x), DiaText.INFORMATION, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, true, false, false, this);
                            // The main card handler is detached while the key card dialog uses the
                            // reader, so one read is not also handled by the main window. It is
                            // attached again afterwards, also when Edit throws.
                            _microReader.OnCard -= _alcorReader_OnCard;
                            try
                            {
                                IssueAPSKeyCardDlg.Edit(_microReader, _database);
                            }
                            finally
                            {
                                _microReader.OnCard += _alcorReader_OnCard;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Cursor.Current = Cursors.Default;
                    ExtendedMessageBox.Exception(ex, this);
                }
            }
        }

        /// <summary>
        /// Releases the card the user picks in ReleaseCardsDlg for CurrentResident; null means
        /// nothing was chosen. The question's wording depends on whether the card is a visitor card
        /// and whether release archiving is on (local or global), and resident cards use
        /// ImportantQuestion. This path writes no archive event or presence record, only
        /// ReleaseCard.
        /// </summary>
        private void buttonReleaseCards_Click(object sender, System.EventArgs e)
        {
            IDCard releaseCard = ReleaseCardsDlg.ReleaseCard(_database, CurrentResident, this);
            if (releaseCard != null)
            {
                try
                {
                    if (releaseCard.Visitors)
                    {
                        // ARCHIV move mark
                        if (this._orUse || this._orLocUse)
                        {
                            if (ExtendedMessageBox.Question(string.Format(rsReallyReleaseCardNoArchiveMark, releaseCard.Text), this) != DialogResult.Yes)
                                return;
                        }
                        else
                            if (ExtendedMessageBox.Question(string.Format(rsReallyReleaseCard, releaseCard.Text), this) != DialogResult.Yes)
                            return;
                    }
                    else
                    {
                        if (this._orUse || this._orLocUse)
                        {
                            if (ExtendedMessageBox.ImportantQuestion(string.Format(rsReallyReleaseResidentCardNoArchiveMark, releaseCard.Text), this) != DialogResult.Yes)
                                return;
                        }
                        else
                            if (ExtendedMessageBox.ImportantQuestion(string.Format(rsReallyReleaseResidentCard, releaseCard.Text), this) != DialogResult.Yes)
                            return;
                    }

                    bool checkAPSKey = true;

                    // Here the choice about the APS key dialog depends on the released card
                    // itself.
                    if (_database.GetSystemCombination() != IDDatabase.SystemCombination.APS400 && APSServerStatus != APS400nAdministrator.Core.TriState.True)
                    {
                        if (releaseCard.APSKey)
                        {
                            ExtendedMessageBox.Warning(rsServerIsOfflineAndAPSKeyWarning, this);
                            checkAPSKey = false;
                        }
                        else
                        {
                            ExtendedMessageBox.Warning(rsServerIsOfflineWarning, this);
                        }
                    }

                    _database.ReleaseCard(releaseCard.Id);
                    Cursor.Current = Cursors.Default;

                    // The APS key dialog opens only after the database release, and with no
                    // information box first.
                    if (releaseCard.APSKey)
                    {
                        if (checkAPSKey)
                        {
                            _microReader.OnCard -= _alcorReader_OnCard;
                            try
                            {
                                IssueAPSKeyCardDlg.Edit(_microReader, _database);
                            }
                            finally
                            {
                                _microReader.OnCard += _alcorReader_OnCard;
                            }
                        }
                    }
                    // After the release the resident form is emptied, the card selection is
                    // cleared and the permission labels go back to white.
                    CurrentResident = null;
                    textBoxResidentLastName.Text = string.Empty;
                    textBoxResidentFirstName.Text = string.Empty;
                    textBoxResidentTitle.Text = string.Empty;
                    textBoxResidentPersonalNumber.Text = string.Empty;
                    textBoxResidentWorkplace.Text = string.Empty;
                    textBoxResidentFunction.Text = string.Empty;
                    textBoxResidentPhone.Text = string.Empty;
                    textBoxResidentMobile.Text = string.Empty;
                    textBoxResidentEmail.Text = string.Empty;
                    textBoxResidentDocumentNumber.Text = string.Empty;
                    comboBoxResidentAccessCard.SelectedIndex = -1;
                    labelResidentPermissionValidFrom.Text = string.Empty;
                    labelResidentPermissionExpiration.Text = string.Empty;
                    labelResidentPermissionExpiration.BackColor = Color.White;
                    labelResidentPermissionValidFrom.BackColor = Color.White;                    
                }
                catch (Exception ex)
                {
                    Cursor.Current = Cursors.Default;
                    ExtendedMessageBox.Exception(ex, this);
                }
            }
        }

        /// <summary>
        /// The person id is read before the dialog, and the area list is based on the current
        /// attendant workplace. A null area means nothing was selected. Only a database error is
        /// reported, and the form is not refreshed.
        /// </summary>
        private void buttonSetResidentArea_Click(object sender, EventArgs e)
        {
            if (CurrentResident != null)
            {
                int personId = this.CurrentResident.Id;
                IDArea area = SelectAreaDialog.Select(_database, _attendantWorkplace);
                if (area != null)
                {
                    try
                    {
                        _database.SavePresence(personId, area.Id);
                    }
                    catch (Exception ex)
                    {
                        Cursor.Current = Cursors.Default;
                        ExtendedMessageBox.Exception(ex, this);
                    }
                }
            }
        }

        private void buttonAPSKey_Click(object sender, EventArgs e)
        {
            this.APSKey();
        }

		/// <summary>
		/// Lists the APS key cards whose actual status lies between Ok and SectorsMissing, and the
		/// APS reader modules whose stored data differs from freshly computed data. Both grids are
		/// rebound to new lists on every call. The range check depends on the declaration order of
		/// APSKeyCardActualStatus. Any error is shown in a message box, and the grids then keep
		/// their previous contents.
		/// </summary>
		private void RefreshAPSKeyStatus()
		{
            try
            {
                IDCardCollection aCards = _database.LoadIDCardCollection(true);
                List<IDCard> aInUse = new List<IDCard>();
                IDControllerCollection controllers = _database.LoadIDControllerCollection(false);

                foreach (IDCard existCard in aCards)
                {
                    if (existCard.APSKey)
                    {
                        IDPerson person = _database.GetIDPerson(existCard.IDPerson);
                        if (person != null)
                        {
                            // Tag holds the person's display text only when the card has an
                            // assigned person.
                            existCard.Tag = person.ToString();
                        }
                        // A card with no assigned person has no folder.
                        IDFolder folder = person == null ? null : _database.LoadIDStromItem(person.IdFolder);
                        int cardIndex = 0;
                        if (folder != null)
                        {
                            switch (folder.APSKeyCardGroup)
                            {
                                case 0:
                                    cardIndex = _systemProperties.APSKeyIndexResident;
                                    break;
                                case 1:
                                    cardIndex = _systemProperties.APSKeyIndexHotel;
                                    break;
                                case 2:
                                    cardIndex = _systemProperties.APSKeyIndexVisitor;
                                    break;
                                case 3:
                                    cardIndex = _systemProperties.APSKeyIndexSpecial;
                                    break;
                            }
                        }
                        // The planned data is built with the index chosen above, while the status
                        // check receives all four indexes together with that planned data.
                        byte[] planned = existCard.GetAPSKeyCardData(_systemProperties.UseCardExpiration, person, folder, controllers, cardIndex).PlainData;
                        IDCard.APSKeyCardActualStatus status = existCard.GetAPSKeyCardActualStatus(_systemProperties.APSKeyIndexResident, _systemProperties.APSKeyIndexHotel, _systemProperties.APSKeyIndexVisitor, _systemProperties.APSKeyIndexSpecial, planned, person);
                        if (status >= IDCard.APSKeyCardActualStatus.Ok && status <= IDCard.APSKeyCardActualStatus.SectorsMissing)
                        {
                            existCard.APSKeyCardStatusText = IDCard.GetDefaultAPSKeyCardStatusText(status);
                            existCard.APSKeyCardStatusDescription = IDCard.GetDefaultAPSKeyCardStatusDescription(status);
                            aInUse.Add(existCard);
                        }
                    }
                }

                List<IDModuleDefinition> actual = new List<IDModuleDefinition>() ;
                List<IDModuleDefinition> bad = new List<IDModuleDefinition>() ;
                // pro kazdy ijednotka
                foreach (IDController controller in controllers )
                {
                    // Only controllers with Flags equal to 2 are checked.
                    if( controller.Flags == 2 ) // pouze 420. Vsechny old ijednotky a nove ijednotky
					{
                        foreach (IDModuleDefinition module in (IDModuleDefinitionCollection)controller.Modules)
                        {
                            if (module.Flags == IDModuleDefinition.IDModuleType.APSReader)
                            {
                                // StructuralEqualityComparer compares the two byte arrays element
                                // by element, not by reference. System properties, time plans,
                                // holidays and offline access are loaded again for each reader
                                // module.
                                if (StructuralComparisons.StructuralEqualityComparer.Equals(module.PlainData, module.GetAPSKeyReaderActualPlainData(_database.LoadSystemProperties(), _database.LoadIDTimePlanCollection(), _database.LoadIDHolidayCollection(), this._database.GetIDOfflineAccess(module.HWController,module.HWAddress))))
                                {
                                    actual.Add(module);
                                }
                                else
                                {
                                    // Only modules that differ get the controller name in Tag, and
                                    // only those modules are bound to the grid below.
                                    module.Tag = controller.Name;
                                    bad.Add(module);
                                }
                            }
                        }
                    }
                }

                this.dataGridViewAPSKeyModules.DataSource = bad;
                this.dataGridViewAPSKeyCards.DataSource = aInUse;
            }
            catch (Exception ex)
            {
                ExtendedMessageBox.Exception(ex, this);
            }
        }

        /// <summary>
        /// Shows the APS key panel with fresh data: status and folders are refreshed, the refresh
        /// timer starts, the other panels are hidden and the current person and document are
        /// cleared.
        /// </summary>
        private void APSKey()
        {
            this.RefreshAPSKeyStatus();
            this.RefreshFolders();
            this.timerAPSKeyItemsRefresher.Start();
            this.panelResident.Visible = false;
            this.panelVisitor.Visible = false;
            this.panelAPSKey.Visible = true;
            this.panelEHSContainer.Visible = false;
            this.panelCardPrint.Visible = false;
            this.CurrentPerson = null;
            this.CurrentDocument = null;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            RefreshAPSKeyStatus();
        }

		/// <summary>
		/// Each formatted cell gets the bound card's status description as its tooltip. This works
		/// because the grid is bound to the IDCard list set in RefreshAPSKeyStatus.
		/// </summary>
		private void dataGridViewAPSKeyCards_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			this.dataGridViewAPSKeyCards.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = ((IDCard)this.dataGridViewAPSKeyCards.Rows[e.RowIndex].DataBoundItem).APSKeyCardStatusDescription;
		}

		/// <summary>
		/// Each tick repeats the full refresh, including all of its database reads.
		/// </summary>
		private void timerAPSKeyItemsRefresher_Tick(object sender, EventArgs e)
		{
			this.RefreshAPSKeyStatus();
		}

        /// <summary>
        /// Does nothing when an events thread already exists or the connection string is empty.
        /// Below database version 36 no thread is created, so _eventsThread stays null and a later
        /// call tries again. The field is assigned before Open, so if Open throws the field is not
        /// null and later calls return without retrying. The finally also resets the cursor on the
        /// early return.
        /// </summary>
        private void Connect()
        {
			if (_eventsThread == null)
			{
				try
				{
					if (_database.ConnectionString == string.Empty)
					{
						return;
					}
					Cursor.Current = Cursors.WaitCursor;

					if (_database.Version >= 36)
					{
						_eventsThread = new EventsThread(_database.ConnectionString);
						_eventsThread.MonitorRead += _thread_MonitorRead;
						_eventsThread.Open();
					}
                  
				}
				catch (Exception ex)
				{
                    ExtendedMessageBox.Exception(ex, this);
                }
				finally
				{
					Cursor.Current = Cursors.Default;
				}
			}
		}
	}
}
