/*
 * Handles the visitor screen of the main form. On first show it reads the local configuration XML
 * to set monitor modules, the two archive-mark settings, the attendant workplace and the APB
 * monitor flag. It then opens the presence thread and picks the start screen from the logged-in
 * user's roles. The search boxes run a FindVisitorDlg lookup and hand the person to PersonFound,
 * which sets CurrentPerson and fills the assigned-documents list; selecting in that list drives
 * CurrentDocument. A timer drains the shared _presenceItems list, under a lock on it, into the
 * visitor or contract-member lists, and EditPresenceStatus saves area changes for the selected
 * entries and can release their visitor cards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

using APS400nAdministrator.Core;
using APS400nAdministrator.Database;
using APS400nAdministrator.Dialogs;
using APS400nAdministrator.Utils;
using APSAdministrator.CardDesigner;
using APSAdministrator.Controls;
using APSAdministrator.Dialogs;
using APSAdministrator.GT.Database;

using TF.Llt;
using TF.PersonalDocuments;
using TF.Winform.Configuration;
using TF.Winform.Translations;
using DiaText = TF.Winform.Translations.DiaText;
using TranslationManager = TF.Winform.Translations.TranslationManager;
using PersonalDocument = APS400nAdministrator.Core.PersonalDocument;
using tf.tur;

namespace APSAdministrator.VIS
{
    public partial class MainWindow : Form, ITranslatable
    {
        private void MainWindow_Shown(object sender, EventArgs e)
        {
            // Load closes the window before creating the presence thread; Mono raises Shown even then.
            if (this._presenceThread == null) return;
            // Shared scratch value for every int.TryParse below. It is read only inside a
            // successful-parse branch, so a failed parse never overwrites a field.
            int value = 0;
            try {
                // With no local configuration loaded, every flag keeps its prior value and the
                // button visibility and menu width below are not recomputed.
                if (LocalConfigurationXmlDocument != null) {
                    // Elements are matched by name and unknown names are ignored. A repeated
                    // element is processed again: later attribute values overwrite earlier ones,
                    // and its LocalMonitorModule entries are appended to _monitorModules a second
                    // time.
                    foreach(XmlNode n in LocalConfigurationXmlDocument.DocumentElement.ChildNodes) {
                        bool b = false;

                        if (n.Name == "LocalMonitorModules") {
                            // A missing attribute, or one that is not "true"/"false", leaves the
                            // current flag unchanged.
                            if (n.Attributes["Use"] != null && bool.TryParse(n.Attributes["Use"].Value, out b)) {
                                this._enableImageMonitor = b;
                            }
                            if (n.Attributes["ImageMonitorDisplayTimeout"] != null && int.TryParse(n.Attributes["ImageMonitorDisplayTimeout"].Value, out value)) {
                                this._imageMonitorDisplayTimeout = value;
                            }
                            foreach (XmlNode m in n.ChildNodes) {
                                if (m.Name == "LocalMonitorModule") {
                                    // A missing attribute keeps the -1 sentinel, so the module is
                                    // skipped. An unparseable attribute makes TryParse write 0
                                    // instead, which fails the SystemId test but passes the
                                    // ModuleId test.
                                    int SystemId = -1;
                                    int ModuleId = -1;
                                    if (m.Attributes["SystemId"] != null) {
                                        int.TryParse(m.Attributes["SystemId"].Value, out SystemId);
                                    }
                                    if (m.Attributes["ModuleId"] != null) {
                                        int.TryParse(m.Attributes["ModuleId"].Value, out ModuleId);
                                    }
                                    // SystemId must be positive and ModuleId may be zero. For
                                    // example, SystemId="3" with ModuleId="0" loads module 0 of
                                    // system 3, while SystemId="0" is skipped.
                                    if (SystemId > 0 && ModuleId >= 0) {
                                        // Each module has its own try block, so a failing load
                                        // shows the error and the loop moves on to the next
                                        // module.
                                        try {
                                            IDModuleDefinition md = this._database.LoadIDModuleDefinition(ModuleId, SystemId);
                                            if (md != null) {
                                                // The module's system events and its hardware
                                                // controller are attached before it joins
                                                // _monitorModules. The controller travels in the
                                                // module's Tag.
                                                md.SystemEvents = this._database.LoadIDSystemEventCollection(md);
                                                IDController c = this._database.LoadIDController(md.HWController);
                                                md.Tag = c;
                                                this._monitorModules.Add(md);
                                            }
                                        }
                                        catch(Exception exc) {
                                            ExtendedMessageBox.Exception(exc, this);
                                        }
                                    }    
                                }
                            }
                        }
                        // LocalArchiveMark and LocalReleaseArchiveMark read the same four
                        // attributes into the _prLoc* and _orLoc* fields respectively. Each
                        // attribute is applied only when it is present and parses.
                        if (n.Name == "LocalArchiveMark") {
                            if (n.Attributes["Enabled"] != null && bool.TryParse(n.Attributes["Enabled"].Value, out b)) {
                                this._prLocUse = b;
                            }
                            if (n.Attributes["SystemId"] != null && int.TryParse(n.Attributes["SystemId"].Value, out value)) {
                                this._prLocSID = value;
                            }
                            if (n.Attributes["ModuleId"] != null && int.TryParse(n.Attributes["ModuleId"].Value, out value)) {
                                this._prLocRID = value;
                            }
                            if (n.Attributes["KeyCode"] != null && int.TryParse(n.Attributes["KeyCode"].Value, out value)) {
                                this._prLocKey = value;
                            }
                        }
                        if (n.Name == "LocalReleaseArchiveMark") {
                            if (n.Attributes["Enabled"] != null && bool.TryParse(n.Attributes["Enabled"].Value, out b)) {
                                this._orLocUse = b;
                            }
                            if (n.Attributes["SystemId"] != null && int.TryParse(n.Attributes["SystemId"].Value, out value)) {
                                this._orLocSID = value;
                            }
                            if (n.Attributes["ModuleId"] != null && int.TryParse(n.Attributes["ModuleId"].Value, out value)) {
                                this._orLocRID = value;
                            }
                            if (n.Attributes["KeyCode"] != null && int.TryParse(n.Attributes["KeyCode"].Value, out value)) {
                                this._orLocKey = value;
                            }
                        }
                        // The Id value goes through Turing.Decrypt and then int.Parse. Any failure
                        // in decrypting, parsing or loading sets AttedantWorkplace to null. If the
                        // Id attribute is missing, AttedantWorkplace keeps its existing value.
                        if (n.Name == "AttendantWorkplace") {
                            if (n.Attributes["Id"] != null) {
                                try {
                                    string s = n.Attributes["Id"].Value;
                                    this.AttedantWorkplace = this._database.LoadIDAttendanceWorkplace(int.Parse(Turing.Decrypt(s)), false);
                                }
                                catch {
                                    this.AttedantWorkplace = null;
                                }
                            }
                            // The presence thread receives 0 when there is no workplace, and is
                            // then notified, for every AttendantWorkplace element, even one
                            // without an Id.
                            this._presenceThread.IdAttendantWorkplace = this.AttedantWorkplace == null ? 0 : this.AttedantWorkplace.Id;
                            this._presenceThread.LocalConfigurationChanged();
                        }
                        if (n.Name == "LocalAPBMonitor") {
                            if (n.Attributes["Use"] != null && bool.TryParse(n.Attributes["Use"].Value, out b)) {
                                this._apbMonitorEnabled = b;
                            }
                        }
                    }
                    

                    // The visibility updates run after the whole loop. The print panel needs a
                    // non-empty printer name and at least one positive template id. For example, a
                    // printer name with visitor id 0 and resident id 2 shows the panel; with all
                    // three ids at 0 it stays hidden.
                    this.buttonOfflinePhoto.Visible = this._enableImageMonitor;
                    this.buttonPrintPanel.Visible = this._cardPrinterName != string.Empty && (this._cardTemplateVisitorId > 0 || this._cardTemplateResidentId > 0 || this._cardTemplateContractMemberId > 0);
                    // The menu panel width is recomputed because the button visibility may have
                    // just changed.
                    this.panelMenuButtons.Width = this.GetMenuButtonsWidth();
                }
            }
            catch {
            }
            // Opening runs whether or not the configuration block succeeded. Any exception in that
            // block was swallowed, leaving the remaining nodes unread. An open failure is reported
            // and startup continues.
            try {
                this._presenceThread.Open();
            }
            catch(Exception exc) {
                ExtendedMessageBox.Exception(exc, this);
            }
            ConfigurationXml.GetSection(this, "MainWindow");

            // Start screen by role. A VIS operator gets NewVisitor even if also an administrator.
            // A spare-cards issuer or administrator gets Resident. Anyone else closes the window.
            if (this._database.LoggedInUser.IsVisOperator()) {
                this.NewVisitor();
            }
            else if (this._database.LoggedInUser.IsSpareCardsIssuer || this._database.LoggedInUser.IsAdministrator()) {
                this.Resident();
            }
            else {
                this.Close();
            }

            // The buttons use the same role tests as the start-screen choice above.
            this.buttonNewVisit.Enabled = this._database.LoggedInUser.IsVisOperator();
            this.buttonResident.Enabled = this._database.LoggedInUser.IsSpareCardsIssuer || this._database.LoggedInUser.IsAdministrator();

            // HideHint puts the logged-in user's text into the hint label as its resting state.
            HideHint();

            this._clockInit = 5;
        }
       
        /// <summary>
        /// The settings items are re-evaluated on every opening and enabled only for
        /// administrators.
        /// </summary>
        private void contextMenuStripHelp_Opening(object sender, CancelEventArgs e)
        {
            this.toolStripMenuItemSetting.Enabled = this._database.LoggedInUser.IsAdministrator();
            this.localSettingToolStripMenuItem.Enabled = this._database.LoggedInUser.IsAdministrator();
        }

        private void helpToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            this.ShowManual();
        }

        private void aboutToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            AboutDlg.Show(this._database);
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            // Pops the help menu directly under the button's bottom edge.
            this.contextMenuStripHelp.Show(this.buttonHelp, 0, this.buttonHelp.Height);
        }

        private void buttonProgram_MouseEnter(object sender, EventArgs e)
        {
            // Only buttons whose Tag is a string show a hover hint. Buttons tagged with an
            // AssignedUserEvent use the focus hint in button_Enter instead.
            if (((Button)sender).Tag is string)
                ShowHint((string)((Button)sender).Tag);
        }

        /// <summary>
        /// Focus, not hover, shows an assigned user event's description in its own label, separate
        /// from labelButtonsHint.
        /// </summary>
        private void button_Enter(object sender, EventArgs e)
        {
            if (((Button)sender).Tag is AssignedUserEvent)
                ShowAssignedUserFunctionHint(((AssignedUserEvent)((Button)sender).Tag).Description);
        }

        private void button_Leave(object sender, EventArgs e)
        {
            HideAssgnedUserFunctionHint();
        }

        /// <summary>
        /// Orange with black text marks an active hint. HideAssgnedUserFunctionHint restores the
        /// light blue, slate-gray empty state.
        /// </summary>
        private void ShowAssignedUserFunctionHint(string text)
        {
            labelAssignedUserEventsHint.BackColor = APSColors.LightOrange;
            labelAssignedUserEventsHint.ForeColor = Color.Black;
            labelAssignedUserEventsHint.Text = text;
        }

        private void HideAssgnedUserFunctionHint()
        {
            labelAssignedUserEventsHint.BackColor = APSColors.LightBlue;
            labelAssignedUserEventsHint.ForeColor = Color.SlateGray;
            labelAssignedUserEventsHint.Text = String.Empty;
        }

        /// <summary>
        /// The microreader picture box takes the label's back color, so the two read as one strip
        /// in both the shown and hidden states.
        /// </summary>
        private void ShowHint(string text)
        {
            labelButtonsHint.BackColor = APSColors.LightOrange;
            labelButtonsHint.ForeColor = Color.Black;
            labelButtonsHint.Text = text;
            pictureBoxMicroreader.BackColor = labelButtonsHint.BackColor;
        }

        /// <summary>
        /// The resting text is the logged-in user's ToString, or "-" when _database or LoggedInUser
        /// is null. This lets the method run before the database is assigned.
        /// </summary>
        private void HideHint()
        {
            labelButtonsHint.BackColor = APSColors.LightBlue;
            labelButtonsHint.ForeColor = Color.SlateGray;
            if (this._database == null)
            {
                labelButtonsHint.Text = "-";
            }
            else if (this._database.LoggedInUser != null)
            {
                labelButtonsHint.Text = this._database.LoggedInUser.ToString();
            }
            else
            {
                labelButtonsHint.Text = "-";
            }
            pictureBoxMicroreader.BackColor = labelButtonsHint.BackColor;
        }


        private void buttonProgram_MouseLeave(object sender, EventArgs e)
        {
            HideHint();
        }

        /// <summary>
        /// Opens the translation of this form's own texts.
        /// </summary>
        private void mainWindowToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            TranslationManager.Manager.Translate(this);
        }

        /// <summary>
        /// Both menu items open the same DiaText translation target.
        /// </summary>
        private void standardMessagesAndDialogCaptionsToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            TranslationManager.Manager.Translate(new DiaText());
        }

        private void stadardMessagesAndDialogCaptionsIIchangingTechnologySorryForThisToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TranslationManager.Manager.Translate(new DiaText());
        }

        /// <summary>
        /// RefreshUI is suppressed through _allowRefreshUI while CurrentDocument is assigned. It is
        /// re-enabled and called once in finally, even if the cast from Tag fails. A
        /// multi-selection leaves CurrentDocument unchanged but still enables removal.
        /// </summary>
        private void listViewAssignedDocuments_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.listViewAssignedDocuments.SelectedItems.Count == 1) {
                try {
                    this._allowRefreshUI = false;
                    this.CurrentDocument = (PersonalDocument)this.listViewAssignedDocuments.SelectedItems[0].Tag;
                }
                catch (Exception exc) {
                    ExtendedMessageBox.Exception(exc, this);
                }
                finally {
                    this._allowRefreshUI = true;
                    this.RefreshUI();
                }
            }
            this.buttonRemoveDocument.Enabled = this.listViewAssignedDocuments.SelectedItems.Count > 0;
        }

        /// <summary>
        /// Makes person the current one and rebuilds the assigned-documents list from the database.
        /// When a different person replaces an existing one, CurrentDocument is first cleared.
        /// </summary>
        private void PersonFound(IDPerson person)
        {
            if (this.CurrentPerson != null && this.CurrentPerson.Id != person.Id && this.CurrentDocument != null) {
                this.CurrentDocument = null;    // prisel jiny cely objekt, proto neverim, ze CurrentDocument je pro prave nalezeneho cloveka
            }
            this.CurrentPerson = person;
            try {
                // The list is cleared before loading, so a failed load leaves it empty rather than
                // showing the previous person's documents.
                this.listViewAssignedDocuments.Items.Clear();
                List<PersonalDocument> prslDocs = this._database.GetPersonalDocuments(false, this.CurrentPerson);
                // Rows are collected first and added with a single AddRange.
                List<ListViewItem> l = new List<ListViewItem>();
                foreach (PersonalDocument d in prslDocs) {
                    ListViewItem lvi = new ListViewItem(d.Number);
                    string documentType, issuingState;
                    // The raw MRZ document type is replaced by the display text of the combo entry
                    // whose DocumentType matches, ignoring case. Without a match the raw value
                    // stays. For example, "p" matching an entry whose type prints "P" shows that
                    // entry's text.
                    documentType = d.MRZPersonalDocumentType.ToString();
                    foreach (PersonalDocumentType t in this.comboBoxPersonalDocumentType.Items) {
                        if (string.Compare(documentType, t.DocumentType.ToString(), true) == 0) {
                            documentType = t.ToString();
                            break;
                        }
                    }
                    issuingState = d.MRZPersonalDocumentIssuingState;
                    // The issuing state is resolved the same way, by a case-insensitive StateCode
                    // match against the combo items, falling back to the MRZ code.
                    foreach (PersonalDocumentIssuingState st in this.comboBoxPersonalDocumentIssuingState.Items) {
                        if (string.Compare(st.StateCode, d.MRZPersonalDocumentIssuingState, true) == 0) {
                            issuingState = st.ToString();
                            break;
                        }
                    }
                    lvi.SubItems.Add(issuingState);
                    lvi.SubItems.Add(documentType);
                    lvi.Tag = d;
                    l.Add(lvi);
                }
                this.listViewAssignedDocuments.Items.AddRange(l.ToArray());
                // The cursor is reset only on the success path.
                Cursor.Current = Cursors.Default;
            }
            catch (Exception exc) {
                ExtendedMessageBox.Exception(exc, this);
            }
        }      
        
        /// <summary>
        /// The person chosen in the dialog is reloaded by Id with GetIDPerson(..., true) before
        /// PersonFound. A cancelled dialog (null) changes nothing.
        /// </summary>
        private void buttonFindLastName_Click(object sender, EventArgs e)
        {
            IDPerson person = FindVisitorDlg.FindByLastName(this._database, this.textBoxLastName.Text, this);
            if (person != null) {
                person = this._database.GetIDPerson(person.Id, true);
                this.PersonFound(person);
            }
        }


        private void buttonFindCompany_Click(object sender, EventArgs e)
        {
            IDPerson person = FindVisitorDlg.FindByCompany(this._database, this.textBoxCompany.Text, this);
            if (person != null) {
                person = this._database.GetIDPerson(person.Id, true);
                this.PersonFound(person);
            }
        }

        private void buttonFindEMail_Click(object sender, EventArgs e)
        {
            IDPerson person = FindVisitorDlg.FindByEMail(this._database, this.textBoxEMail.Text, this);
            if (person != null) {
                person = this._database.GetIDPerson(person.Id, true);
                this.PersonFound(person);
            }
        }

        private void buttonFindTelephone_Click(object sender, EventArgs e)
        {
            IDPerson person = FindVisitorDlg.FindByTelephone(this._database, this.textBoxPhone.Text, this);
            if (person != null) {
                person = this._database.GetIDPerson(person.Id, true);
                this.PersonFound(person);
            }
        }

        /// <summary>
        /// Unlike the other searches, this passes the dialog's person to PersonFound without
        /// reloading it by Id.
        /// </summary>
        private void buttonFindPersonalDocument_Click(object sender, EventArgs e)
        {
            IDPerson person = FindVisitorDlg.FindByDocumentNumber(this._database, this.textBoxPersonalDocumentNumber.Text, this);
            if (person != null) {
                this.PersonFound(person);        
            }
            // Auto-selection runs even when no person was found, on whatever the list holds. A
            // single row is selected. Otherwise the first row whose Number contains the typed text
            // (case-sensitive) is selected: typing "123" over numbers "A9" and "X1234" picks the
            // second. Selecting fires SelectedIndexChanged, which sets CurrentDocument.
            if (this.listViewAssignedDocuments.Items.Count == 1) {
                this.listViewAssignedDocuments.Items[0].Selected = true;
            }
            else if (this.listViewAssignedDocuments.Items.Count > 0 && this.textBoxPersonalDocumentNumber.Text.Length > 0) {
                foreach (ListViewItem it in this.listViewAssignedDocuments.Items) {
                    if (((PersonalDocument)it.Tag).Number.Contains(this.textBoxPersonalDocumentNumber.Text)) {
                        it.Selected = true;
                        break;
                    }
                }
            }
        }

        private void buttonRemoveDocument_Click(object sender, EventArgs e)
        {
            // The confirmation text is formatted with the number of selected rows.
            if (this.listViewAssignedDocuments.SelectedItems.Count > 0 && ExtendedMessageBox.Question(String.Format(rsReallyDeleteDocuments, this.listViewAssignedDocuments.SelectedItems.Count), this) == DialogResult.Yes) {
                try {
                    Cursor.Current = Cursors.WaitCursor;
                    // The loop always takes SelectedItems[0], because removing a row shrinks the
                    // selection. CurrentDocument is cleared before its record is deleted. If
                    // Delete throws, the loop stops and the remaining rows stay listed.
                    while (this.listViewAssignedDocuments.SelectedItems.Count > 0) {
                        if (this.CurrentDocument != null && this.CurrentDocument.Id == ((PersonalDocument)this.listViewAssignedDocuments.SelectedItems[0].Tag).Id) {
                            this.CurrentDocument = null;
                        }
                        this._database.Delete((PersonalDocument)this.listViewAssignedDocuments.SelectedItems[0].Tag);
                        this.listViewAssignedDocuments.Items.Remove(this.listViewAssignedDocuments.SelectedItems[0]);
                    }
                    Cursor.Current = Cursors.Default;
                }
                catch (Exception exc) {
                    ExtendedMessageBox.Exception(exc, this);
                }
            }
        }

        /// <summary>
        /// Stopping first makes each tick move one batch. The lock guards _presenceItems against
        /// concurrent access while it is drained.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            timer1.Stop();
            lock(this._presenceItems) {
                // Without EHS, every queued item goes to the visitors list in queue order.
                if (!this._ehsUsed) {
                    this.listViewPresentVisitors.Items.AddRange(_presenceItems.ToArray());
                    this._presenceItems.Clear();
                }
                else {
                    // With EHS, the loop walks backwards so RemoveAt(i) never shifts an unvisited
                    // index. Items whose IdFolder equals _visStromItem.Id go to visitors and all
                    // others to contract members. For three items, indices 2, 1, 0 are appended in
                    // that order.
                    for (int i = this._presenceItems.Count - 1; i >= 0; i--) {
                        if (this._visStromItem.Id == ((PresenceStatus)this._presenceItems[i].Tag).IdFolder) {
                            this.listViewPresentVisitors.Items.Add(this._presenceItems[i]);
                        }
                        else {
                            this.listViewPresentContractMembers.Items.Add(this._presenceItems[i]);
                        }
                        this._presenceItems.RemoveAt(i);
                    }
                }
            }
            // The header shows the caption and the row count, such as "Present (4)".
            this.labelPresence.Text = String.Format("{0} ({1})", rsPresent, this.listViewPresentVisitors.Items.Count.ToString());
            if (this._ehsUsed) {
                this.labelEHSPresence.Text = String.Format("{0} ({1})", rsPresentEHSContractMembers, this.listViewPresentContractMembers.Items.Count.ToString());
            }
            this.listViewPresentVisitors.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Acts on the selected presence rows. The visitors selection wins, and contract members
        /// are used only when no visitor row is selected. It requires the APS server to be online
        /// and returns with a warning otherwise.
        /// </summary>
        private void EditPresenceStatus()
        {
            if (this.listViewPresentVisitors.SelectedItems.Count > 0 || this.listViewPresentContractMembers.SelectedItems.Count > 0) {
                if (this.APSServerStatus != TriState.Online) {
                    ExtendedMessageBox.Warning(rsCannotExecuteCommandAPSServerIsOffline, this);
                    return;
                }
                List<PresenceStatus> statobjs = new List<PresenceStatus>();
                if (this.listViewPresentVisitors.SelectedItems.Count > 0) {
                    foreach (ListViewItem lvi in this.listViewPresentVisitors.SelectedItems) {
                        statobjs.Add((PresenceStatus)lvi.Tag);
                    }
                }
                else {
                    foreach (ListViewItem lvi in this.listViewPresentContractMembers.SelectedItems) {
                        statobjs.Add((PresenceStatus)lvi.Tag);
                    }
                }
                // The dialog is told whether the selection comes from the visitors list.
                EditPresenceStatusDlg dlg = new EditPresenceStatusDlg(this.listViewPresentVisitors.SelectedItems.Count > 0);
                try {
                    Cursor.Current = Cursors.WaitCursor;
                    // If the areas cannot be loaded, the dialog is never shown.
                    dlg.Areas = this._database.LoadIDAreaCollection();
                    Cursor.Current = Cursors.Default;
                }
                catch (Exception exc) {
                    ExtendedMessageBox.Exception(exc, this);
                    return;
                }
                // The dialog is prefilled with the choices from the last confirmed edit in this
                // session.
                dlg.SelectedAreaId = this._lastChangeStatusAreaId;
                dlg.ReleaseCards = this._lastChangeStatusReleaseCards;
                dlg.MarkAsLeft = this._lastMarkAsLeft;
                dlg.VisitorsCount = statobjs.Count;
                if (dlg.ShowDialog() == DialogResult.OK) {
                    this._lastChangeStatusAreaId = dlg.SelectedAreaId;
                    this._lastChangeStatusReleaseCards = dlg.ReleaseCards;
                    // The mark-as-left choice is remembered only when contract-member rows are
                    // selected.
                    if (this.listViewPresentContractMembers.SelectedItems.Count > 0) {
                        this._lastMarkAsLeft = dlg.MarkAsLeft;
                        if (dlg.MarkAsLeft) {
                            // oznacuji se jako odchozi
                            try {
                                Cursor.Current = Cursors.WaitCursor;
                                // Every EHS contract member record is loaded one by one. For each
                                // selected status, the records whose IdResident matches are set
                                // left, not entered and not deleted, and saved. An exception stops
                                // the remaining saves.
                                List<Relationship> ehscmids = this._database.EHSContractMemberGetIdList(false);
                                List<EHSContractMember> ehsms = new List<EHSContractMember>();
                                foreach (Relationship r in ehscmids) {
                                    ehsms.Add(this._database.EHSContractMemberLoad(r));
                                }
                                foreach (PresenceStatus stat in statobjs) {
                                    foreach (EHSContractMember em in ehsms.Where(x => x.IdResident == stat.IdPerson).ToList()) {
                                        em.Left = true;
                                        em.Entered = false;
                                        em.Deleted = false;
                                        this._database.EHSContractMemberSave(em);
                                    }
                                }
                                Cursor.Current = Cursors.Default;
                            }
                            catch (Exception exc) {
                                ExtendedMessageBox.Exception(exc, this);
                            }
                            this.buttonRefresh_Click(this, EventArgs.Empty);    // aktualizuji seznam nyni prisutnych
                        }
                    }
                    try {
                        Cursor.Current = Cursors.WaitCursor;
                        // The chosen area is saved for every selected person, whether or not
                        // mark-as-left ran. A failure stops the remaining saves but card release
                        // still follows.
                        foreach (PresenceStatus stat in statobjs) {
                            _database.SavePresence(stat.IdPerson, dlg.SelectedAreaId);
                        }
                        Cursor.Current = Cursors.Default;
                    }
                    catch (Exception exc) {
                        ExtendedMessageBox.Exception(exc, this);
                    }
                    if (dlg.ReleaseCards) {    // uvolnit karty
                        try {
                            // Cards are collected first and released afterwards, and only cards
                            // flagged Visitors count. For example, two people holding three
                            // visitor cards, one of them an APS key, release 3 cards, show 3, and
                            // then report 1 key.
                            List<IDCard> releasecards = new List<IDCard>();
                            int paymentkeys = 0;

                            Cursor.Current = Cursors.WaitCursor;
                            foreach (PresenceStatus stat in statobjs) {
                                foreach (IDCard card in _database.LoadAssignedIDCardCollection(stat.IdPerson)) {
                                    if (card.Visitors) {
                                        releasecards.Add(card);
                                        if (card.APSKey) {
                                            paymentkeys++;
                                        }
                                    }
                                }
                            }
                            foreach (IDCard card in releasecards) {
                                _database.ReleaseCard(card.Id);
                            }
                            Cursor.Current = Cursors.Default;
                            ExtendedMessageBox.Show(String.Format(rsXVisitorsCardsReleased, releasecards.Count), DiaText.INFORMATION, MessageBoxButtons.OK, MessageBoxIcon.Information, this);
                            if (paymentkeys > 0) {
                                ExtendedMessageBox.Show(string.Format(rsSelectionContainsAPSKeyCardsForRelease, paymentkeys), DiaText.INFORMATION, MessageBoxButtons.OK, MessageBoxIcon.Information, this);
                                // The main window's OnCard handler is detached while
                                // IssueAPSKeyCardDlg uses the reader. The finally block reattaches
                                // it even if the dialog throws.
                                this._microReader.OnCard -= this._alcorReader_OnCard;
                                try {
                                    IssueAPSKeyCardDlg.Edit(this._microReader, this._database);
                                }
                                finally {
                                    this._microReader.OnCard += this._alcorReader_OnCard;
                                }
                            }
                        }
                        catch (Exception exc) {
                            ExtendedMessageBox.Exception(exc, this);
                        }
                    }
                    // After OK, every selected status is flagged Changed, even if a save or
                    // release step failed.
                    foreach (PresenceStatus p in statobjs) {
                        p.Changed = true;
                    }
                }
            }
        }

        private void contextMenuStripPresentVisitors_Opening(object sender, CancelEventArgs e)
        {
            // Change status is enabled when either presence list has a selection.
            this.changeStatusToolStripMenuItem.Enabled = this.listViewPresentVisitors.SelectedItems.Count > 0 || this.listViewPresentContractMembers.SelectedItems.Count > 0;
        }

        private void changeStatusToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.EditPresenceStatus();
        }

        private void textBoxLastName_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+F, F3 and plain Enter run the last-name search. This handler also marks the key
            // handled.
            if ((e.KeyCode == Keys.F && e.Modifiers == Keys.Control) || (e.KeyCode == Keys.F3 && e.Modifiers == Keys.None) || (e.KeyCode == Keys.Enter && e.Modifiers == Keys.None)) {
                this.buttonFindLastName_Click(this, EventArgs.Empty);
                e.Handled = true;
            }
        }

        private void textBoxCompany_KeyDown(object sender, KeyEventArgs e)
        {
            // The same three keys trigger each field's own search button.
            if ((e.KeyCode == Keys.F && e.Modifiers == Keys.Control) || (e.KeyCode == Keys.F3 && e.Modifiers == Keys.None) || (e.KeyCode == Keys.Enter && e.Modifiers == Keys.None)) {
                this.buttonFindCompany_Click(this, EventArgs.Empty);
            }
        }

        private void textBoxEMail_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.F && e.Modifiers == Keys.Control) || (e.KeyCode == Keys.F3 && e.Modifiers == Keys.None) || (e.KeyCode == Keys.Enter && e.Modifiers == Keys.None)) {
                this.buttonFindEMail_Click(this, EventArgs.Empty);
            }
        }

        private void textBoxPhone_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.F && e.Modifiers == Keys.Control) || (e.KeyCode == Keys.F3 && e.Modifiers == Keys.None) || (e.KeyCode == Keys.Enter && e.Modifiers == Keys.None)) {
                this.buttonFindTelephone_Click(this, EventArgs.Empty);
            }
        }

        private void textBoxPersonalDocumentNumber_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.F && e.Modifiers == Keys.Control) || (e.KeyCode == Keys.F3 && e.Modifiers == Keys.None) || (e.KeyCode == Keys.Enter && e.Modifiers == Keys.None)) {
                this.buttonFindPersonalDocument_Click(this, EventArgs.Empty);
            }
        }

        private void textBoxPersonalDocumentNumber_TextChanged(object sender, EventArgs e)
        {
            // RefreshUI runs after any text change, whether or not the document was cleared.
            if (this.textBoxPersonalDocumentNumber.Text == string.Empty) { // kdyz se tam napise jen mezera, document se nepreda = je to tak spravne
                this.CurrentDocument = null;
            }
            this.RefreshUI();
        }

        private void textBoxLastName_TextChanged(object sender, EventArgs e)
        {
            // Each edited identity field re-runs RefreshUI.
            this.RefreshUI();
        }

        private void textBoxFirstName_TextChanged(object sender, EventArgs e)
        {
            this.RefreshUI();
        }

        private void comboBoxTitle_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.RefreshUI();
        }

        private void textBoxCompany_TextChanged(object sender, EventArgs e)
        {
            this.RefreshUI();
        }

        private void textBoxEMail_TextChanged(object sender, EventArgs e)
        {
            this.RefreshUI();
        }

        private void textBoxPhone_TextChanged(object sender, EventArgs e)
        {
            this.RefreshUI();
        }

        /// <summary>
        /// Only the first selected visitor row is used. A blank IDPerson carrying the status's
        /// IdPerson is loaded from the database, and a load failure aborts the handler.
        /// </summary>
        private void listViewPresentVisitors_DoubleClick(object sender, EventArgs e)
        {
            if (this.listViewPresentVisitors.SelectedItems.Count > 0) {
                PresenceStatus ps = (PresenceStatus)this.listViewPresentVisitors.SelectedItems[0].Tag;
                IDPerson person = new IDPerson();
                person.Id = ps.IdPerson;
                try {
                    Cursor.Current = Cursors.WaitCursor;
                    this._database.LoadIDPerson(person);
                    Cursor.Current = Cursors.Default;
                }
                catch (Exception exc) {
                    ExtendedMessageBox.Exception(exc, this);
                    return;
                }
                // The person is shown only when they sit in the _visStromItem folder. Anyone else
                // gets a warning instead.
                if (person.ParentFolder.Id == this._visStromItem.Id) {
                    this.PersonFound(person);
                }
                else {
                    ExtendedMessageBox.Warning(rsSelectedPersonIsNotVisitor, this);
                }
            }
        }

        private void panelClockDisplay_SizeChanged(object sender, EventArgs e)
        {
            // A resize reuses the same layout routine as the label's auto-size change.
            labelClockHourMin_AutoSizeChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Each position is assigned only when it differs from the computed value. The hour-minute
        /// label sits at the container's top-left padding.
        /// </summary>
        private void labelClockHourMin_AutoSizeChanged(object sender, EventArgs e)
        {
            int top = this.panelClockContainer.Padding.Top;
            if (this.labelClockHourMin.Top != top) {
                this.labelClockHourMin.Top = top;
            }
            int left = this.panelClockContainer.Padding.Left;
            if (this.labelClockHourMin.Left != left) {
                this.labelClockHourMin.Left = left;
            }
            // Seconds sit right after the hour-minute label, and AM/PM shares their left edge.
            left = this.panelClockContainer.Padding.Left + this.labelClockHourMin.Width;
            if (this.labelClockSecs.Left != left) {
                this.labelClockSecs.Left = left;
                this.labelClockAMPM.Left = this.labelClockSecs.Left;
            }
            // Seconds start at the hour-minute label's vertical middle, and AM/PM ends there. For
            // example, Top 4 and Height 40 put seconds at 24, and a 12-pixel AM/PM at 12.
            top = this.labelClockHourMin.Top + this.labelClockHourMin.Height / 2;
            if (this.labelClockSecs.Top != top) {
                this.labelClockSecs.Top = top;
            }
            top = this.labelClockHourMin.Top + this.labelClockHourMin.Height / 2 - this.labelClockAMPM.Height;
            if (this.labelClockAMPM.Top != top) {
                this.labelClockAMPM.Top = top;
            }
            // The date sits 1 pixel below the time. It is centered when the container is wider
            // than the date, otherwise it uses the left padding: a 200-wide container with a
            // 120-wide date gives left 40.
            top = this.labelClockHourMin.Top + this.labelClockHourMin.Height + 1;
            left = this.panelClockContainer.Padding.Left;
            if (this.panelClockContainer.ClientRectangle.Width > this.labelDate.Width) {
                left = (this.panelClockContainer.ClientRectangle.Width - this.labelDate.Width) / 2;
            }
            if (top != this.labelDate.Top) {
                this.labelDate.Top = top;
            }
            if (left != this.labelDate.Left) {
                this.labelDate.Left = left;
            }
            // The container is right-aligned with a 1-pixel margin. panelClockActive takes the
            // full height and the remaining width minus 2: a 300-wide display with a 200-wide
            // container gives left 99 and width 98.
            left = this.panelClockDisplay.Width - this.panelClockContainer.Width - 1;
            top = 1;
            if (this.panelClockContainer.Left != left) {
                this.panelClockContainer.Left = left;
            }
            if (this.panelClockContainer.Top != top) {
                this.panelClockContainer.Top = top;
            }
            this.panelClockActive.Height = this.panelClockDisplay.ClientSize.Height;
            this.panelClockActive.Width = this.panelClockDisplay.ClientSize.Width - this.panelClockContainer.Width - 2;
        }
     }
}
