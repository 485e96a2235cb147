/*
 * Drives the main window's status clock, builds the current user's event buttons, and runs the
 * Resident panel, where the user searches for a person and assigns a spare access card.
 * timerClock_Tick passes UpdateClock either a server time, estimated from the local clock minus
 * _sqlDateTimeDelta, or DateTime.MinValue to signal a failed SQL connection. UpdateClock keeps the
 * last shown hour, minute and second in fields so labels are rewritten only on change, and it
 * stores each time in _serverDateTime, which card assignment later uses to check permission
 * validity. Resident() resets the search form, FindResident fills CurrentResident, and
 * buttonResidentAssignCard_Click saves the card chosen in the access-card combo. That combo also
 * accepts a typed hex card code, which is padded and masked and then handed to _alcorReader_OnCard
 * as if a reader had produced it.
 */
using System.Linq;

namespace APSAdministrator.VIS {
    
    
    /// <summary>
    /// Represents the Visitor system administration application's main window.
    /// </summary>
    public partial class MainWindow : System.Windows.Forms.Form, TF.Winform.Translations.ITranslatable {
        
        /// <summary>
        /// Splits on the MinValue marker: the failure branch blanks the clock, and the success
        /// branch shows dt. The hourOrMin and second flags record what changed during this call,
        /// and the final check uses them to decide whether the clock layout handler runs.
        /// </summary>
        private void UpdateClock(System.DateTime dt) {
            bool hourOrMin = false;
            bool second = false;
            // Stored even when it is MinValue; buttonResidentAssignCard_Click reads it only while
            // APSServerStatus is True.
            _serverDateTime = dt;

            if (dt == System.DateTime.MinValue) {                                                           // SQL connection not OK
                labelClockHourMin.Text = rsError;
                labelClockAMPM.Text = string.Empty;
                labelClockSecs.Text = string.Empty;
                // The flag is set only when a real time was on screen before, so the layout
                // handler runs once on entering the failure state rather than on every failed
                // tick.
                if (_lastHour != -1) {
                    hourOrMin = true;
                }
                // No real hour, minute or second equals -1, so these values force the first
                // successful tick afterwards to rewrite every clock label.
                _lastHour = -1;
                _lastMinute = -1;
                _lastSecond = -1;
                panelClockContainer.BackColor = APS400nAdministrator.Core.APSColors.LightOrange;

                labelDate.Visible = false;

                // Changing the tooltip to SQL communication failed - only when it was not previously failed
                string currentTip = toolTipSQLCommunication.GetToolTip((System.Windows.Forms.Control)panelClockContainer);
                // Comparing with the current tooltip means the title, icon and text are set once
                // per change of state, not every second.
                string newTip = rsCommunicationWithSQLServerFailed;
                if (currentTip != newTip) {
                    toolTipSQLCommunication.ToolTipTitle = TF.Winform.Translations.DiaText.ERROR;
                    toolTipSQLCommunication.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Error;
                    toolTipSQLCommunication.SetToolTip(panelClockContainer, newTip);
                    // The tooltip is also set on each child label, so hovering over any part of
                    // the clock shows it and not only over bare panel area.
                    foreach (System.Windows.Forms.Control ctrl in panelClockContainer.Controls) {
                        toolTipSQLCommunication.SetToolTip(ctrl, newTip);
                    }
                }
            }
            else {                                                                                          // SQL connection OK
                // Changing the tooltip to SQL communication is OK - only when it was not previously OK
                string currentTip = toolTipSQLCommunication.GetToolTip((System.Windows.Forms.Control)this.panelClockContainer);
                // Mirror of the failure case: the tooltip switches back to the OK text only on the
                // first successful tick after a failure or at start.
                string newTip = rsCommunicationWithSQLServerIsOK;
                if (currentTip != newTip) {
                    toolTipSQLCommunication.ToolTipTitle = TF.Winform.Translations.DiaText.INFORMATION;
                    toolTipSQLCommunication.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
                    toolTipSQLCommunication.SetToolTip(panelClockContainer, newTip);
                    foreach (System.Windows.Forms.Control ctrl in panelClockContainer.Controls) {
                        toolTipSQLCommunication.SetToolTip(ctrl, newTip);
                    }
                }
                
                if (!labelDate.Visible) {
                    labelDate.Visible = true;
                }
                // The date label takes the local machine's date, while the time labels show dt.
                if (labelDate.Text != System.DateTime.Now.ToShortDateString()) {
                    labelDate.Text = System.DateTime.Now.ToShortDateString();
                }
                
                // Guarded so the panel is not invalidated and repainted every second when the
                // colour is already correct.
                if (panelClockContainer.BackColor != APS400nAdministrator.Core.APSColors.LightBlue) {
                    panelClockContainer.BackColor = APS400nAdministrator.Core.APSColors.LightBlue;
                }
                
                {
                    int h = dt.Hour;
                    {
                        int m = dt.Minute;
                        {
                            int s = dt.Second;
                            // All label work below runs only when the second differs from the last
                            // one shown; repeated ticks within the same second change nothing.
                            if (_lastSecond != s) {
                                second = true;

                                // _clockInit counts down once per new second and stops at -1. For
                                // example, a starting value of 3 becomes 2 and then 1, and both of
                                // those seconds trigger the layout handler at the end of the
                                // method; at 0 and -1 it no longer triggers.
                                if (_clockInit >= 0) {
                                    _clockInit--;
                                }

                                // Because dt is the local time minus _sqlDateTimeDelta, d is about
                                // that delta. The digits turn red when the shown time is more than
                                // 60 seconds behind the local clock; a shown time that is ahead
                                // gives a negative d and stays black.
                                System.TimeSpan d = System.DateTime.Now - dt;
                                if (d.TotalSeconds > 60) {
                                    if (labelClockHourMin.ForeColor != System.Drawing.Color.Red) {
                                        labelClockHourMin.ForeColor = System.Drawing.Color.Red;
                                        labelClockAMPM.ForeColor = System.Drawing.Color.Red;
                                        labelClockSecs.ForeColor = System.Drawing.Color.Red;
                                    }
                                }
                                else if (labelClockHourMin.ForeColor != System.Drawing.Color.Black) {
                                    labelClockHourMin.ForeColor = System.Drawing.Color.Black;
                                    labelClockAMPM.ForeColor = System.Drawing.Color.Black;
                                    labelClockSecs.ForeColor = System.Drawing.Color.Black;
                                }

                                // Only Clock24Hour gets the 24-hour layout; every other
                                // _clockFormat value falls through to the 12-hour branch with an
                                // AM/PM label.
                                switch (_clockFormat) {
                                    case ClockFormats.Clock24Hour: {
                                        if (labelClockAMPM.Text != string.Empty) {
                                            labelClockAMPM.Text = string.Empty;
                                        }
                                        if (_lastSecond != s) {
                                            labelClockSecs.Text = s.ToString("00");
                                        }
                                        _lastSecond = s;
                                        // The hour:minute text is rebuilt only when either part
                                        // changes. hourOrMin is set because the new text can have
                                        // a different width and needs the layout handler. For
                                        // example, 9:05 shows as "09:05".
                                        if ((_lastMinute != m) || (_lastHour != h)) {
                                            hourOrMin = true;
                                            _lastMinute = m;
                                            _lastHour = h;
                                            labelClockHourMin.Text = string.Format("{0:00}:{1:00}", h, m);
                                        }
                                        break;
                                    }
                                    default: {
                                        // Hours 0 to 11 are AM and 12 to 23 are PM, so noon (h =
                                        // 12) shows PM.
                                        if (h < 12) {
                                            if (labelClockAMPM.Text != rsClockAM) {
                                                labelClockAMPM.Text = rsClockAM;
                                            }
                                        }
                                        else {
                                            if (labelClockAMPM.Text != rsClockPM) {
                                                labelClockAMPM.Text = rsClockPM;
                                            }
                                        }
                                        if (_lastSecond != s) {
                                            labelClockSecs.Text = s.ToString("00");
                                        }
                                        _lastSecond = s;
                                        if ((_lastMinute != m) || (_lastHour != h)) {
                                            hourOrMin = true;
                                            _lastMinute = m;
                                            _lastHour = h;
                                            // Converts to 12-hour form: 0 becomes 12, 13 to 23
                                            // become 1 to 11, and 12 stays 12. For example, 0:07
                                            // shows "12:07" and 15:30 shows "3:30", with no
                                            // leading zero on the hour, unlike the 24-hour format.
                                            int hh = h;
                                            if (hh == 0) {
                                                hh = 12;
                                            }
                                            else if (hh > 12) {
                                                hh -= 12;
                                            }
                                            labelClockHourMin.Text = string.Format("{0}:{1:00}", hh, m);
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Relays out the clock after the hour:minute text changes or after a switch into the
            // failure state. It also runs on each new second while _clockInit is still above zero.
            if (hourOrMin || ((_clockInit > 0) && second)) {
                labelClockHourMin_AutoSizeChanged(this, new System.EventArgs());
            }
        }

        /// <summary>
        /// The tick never queries the server itself; it relies on _sqlConnectionIsOK and
        /// _sqlDateTimeDelta, which are kept elsewhere in the class.
        /// </summary>
        private void timerClock_Tick(object sender, System.EventArgs e) {
            if (_sqlConnectionIsOK) {
                // Subtracting the stored delta turns local time into an estimate of the server's
                // time without a round trip each second.
                UpdateClock(System.DateTime.Now - _sqlDateTimeDelta);
            }
            else {
                UpdateClock(System.DateTime.MinValue);
            }
        }

        /// <summary>
        /// Refresh all buttons that correspond to current logged user's functions (assigned to current user).
        /// </summary>
        private void RefreshAssignedUserFunctions() {
            // Cleared before the query so repeated calls do not duplicate buttons, and so the
            // panel stays empty if loading throws.
            panelUserEventsButtons.Controls.Clear();
            try {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                System.Collections.Generic.List<APS400nAdministrator.Core.AssignedUserEvent> aef = _database.GetAssignedUserEvents(_database.LoggedInUser);
                System.Collections.Generic.List<System.Windows.Forms.Button> buttons = new System.Collections.Generic.List<System.Windows.Forms.Button>();
                // Walks the list backwards. WinForms docks the highest-indexed child first, so
                // after AddRange the button for aef[0] sits at the far left and the buttons read
                // left to right in list order.
                for (int i = aef.Count; i > 0; i--) {
                    APS400nAdministrator.Core.AssignedUserEvent aefItem = aef[i - 1];
                    System.Windows.Forms.Button newButton = new System.Windows.Forms.Button();
                    newButton.Click += button_Click;
                    newButton.MouseEnter += button_Enter;
                    newButton.MouseLeave += button_Leave;
                    newButton.Text = aefItem.Name;
                    newButton.Width = 90;
                    newButton.Dock = System.Windows.Forms.DockStyle.Left;
                    newButton.UseVisualStyleBackColor = true;
                    newButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
                    newButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                    // The Tag carries the event itself, so button_Click can run it without looking
                    // it up again.
                    newButton.Tag = aefItem;
                    newButton.Image = APSAdministrator.VIS.Properties.Resources.GT_Play_36;
                    buttons.Add(newButton);
                }
                // Added in one call so the panel lays out once instead of once per button.
                panelUserEventsButtons.Controls.AddRange(buttons.ToArray());
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            catch (System.Exception exc) {
                APSAdministrator.Dialogs.ExtendedMessageBox.Exception(exc, this);
            }
        }

        private void button_Click(object sender, System.EventArgs e) {
            // APSServerStatus is a tri-state; both False and the third state refuse to run and
            // show the offline warning.
            if (APSServerStatus == APS400nAdministrator.Core.TriState.True) {
                try {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    // The cast assumes the sender is one of the buttons built in
                    // RefreshAssignedUserFunctions, whose Tag holds an AssignedUserEvent.
                    _database.ExecuteAssignedUserEvent((APS400nAdministrator.Core.AssignedUserEvent)((System.Windows.Forms.Button)sender).Tag);
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                }
                catch (System.Exception exc) {
                    APSAdministrator.Dialogs.ExtendedMessageBox.Exception(exc, this);
                }
            }
            else {
                APSAdministrator.Dialogs.ExtendedMessageBox.Warning(rsCannotExecuteCommandAPSServerIsOffline, this);
            }
        }

        private void pictureBoxMicroreader_Click(object sender, System.EventArgs e) {
            try {
                // Shows the unknown-status icon first, then closes and reopens the reader
                // connection. If Close or Open throws, the icon stays on unknown and the exception
                // is shown.
                pictureBoxMicroreader.Image = APSAdministrator.VIS.Properties.Resources.MicroserverStatus_Unknown_16;
                _microReader.Close();
                _microReader.Open();
            }
            catch (System.Exception exc) {
                APSAdministrator.Dialogs.ExtendedMessageBox.Exception(exc, this);
            }
        }

        private void buttonResident_Click(object sender, System.EventArgs e) {
            Resident();
        }

        /// <summary>
        /// Prepare window when "Resident" button is clicked.
        /// </summary>
        private void Resident() {
            // Clearing CurrentResident and CurrentDocument prevents a person found in an earlier
            // session from being reused for card assignment.
            RefreshFolders();
            CurrentResident = null;
            CurrentDocument = null;
            try {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                System.Collections.Generic.List<APS400nAdministrator.Core.PersonalDocumentIssuingState> 
                        issuingStatesFiltered = _database.GetPersonalDocumentIssuingStates(false);
                issuingStatesFiltered.Add(new APS400nAdministrator.Core.PersonalDocumentIssuingState());
                comboBoxResidentIssuingState.DataSource =
                        issuingStatesFiltered.OrderBy(item => item.StateCode).ThenBy(item => item.Description).ToList();

                System.Collections.Generic.List<APS400nAdministrator.Core.PersonalDocumentType>
                        documentTypesFiltered = _database.GetPersonalDocumentTypes(false);
                // Same blank-entry pattern as the issuing states; FindResident sends a space
                // character for the type when index 0 is selected.
                documentTypesFiltered.Add(new APS400nAdministrator.Core.PersonalDocumentType());
                comboBoxResidentPersonalDocumentType.DataSource =
                        documentTypesFiltered.OrderBy(item => item.DocumentType).ThenBy(item => item.Description).ToList();

                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            catch (System.Exception exc) {
                APSAdministrator.Dialogs.ExtendedMessageBox.Exception(exc, this);
            }
            // These resets run even when loading the lists failed, because they come after the
            // catch.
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
            comboBoxResidentIssuingState.SelectedIndex = 0;
            comboBoxResidentPersonalDocumentType.SelectedIndex = 0;
            // Shows only the resident panel and hides the visitor, key, EHS and card-print panels.
            panelVisitor.Visible = false;
            panelAPSKey.Visible = false;
            panelResident.Visible = true;
            panelEHSContainer.Visible = false;
            panelCardPrint.Visible = false;
            // Puts the caret in the last-name box so the user can start typing search criteria at
            // once.
            textBoxResidentLastName.Select();
        }

        private void textBoxResident_TextChanged(object sender, System.EventArgs e) {
            // Any edit to a search field invalidates the found resident and document, so a card
            // can be assigned only after a fresh search matches the current criteria.
            CurrentResident = null;
            CurrentDocument = null;
        }

        /// <summary>
         /// Find user and fill in the values in Mainwindow.
         /// </summary>
        private void FindResident() {
            // While a personal document is required, searching by typed criteria is refused
            // entirely and nothing is queried.
            if (_requirePersonalDocumentWhenAssigningSpareCard) {
                APSAdministrator.Dialogs.ExtendedMessageBox.Information(rsPersonalDocumentRequired, this);
                return;
            }
            try {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                // Every text box is sent as a criterion. Index 0 in the combos maps to an empty
                // state code and a space for the document type.
                System.Collections.Generic.List<int> idPersonList = _database.FindIdPersonList(
                    textBoxResidentLastName.Text, textBoxResidentFirstName.Text, textBoxResidentTitle.Text,
                    textBoxResidentPersonalNumber.Text, textBoxResidentWorkplace.Text, textBoxResidentFunction.Text,
                    textBoxResidentPhone.Text, textBoxResidentMobile.Text, textBoxResidentEmail.Text,
                    textBoxResidentDocumentNumber.Text,
                    comboBoxResidentIssuingState.SelectedIndex == 0
                        ? ""
                        : ((APS400nAdministrator.Core.PersonalDocumentIssuingState)
                            comboBoxResidentIssuingState.SelectedItem).StateCode,
                    comboBoxResidentPersonalDocumentType.SelectedIndex == 0
                        ? ' '
                        : ((APS400nAdministrator.Core.PersonalDocumentType) comboBoxResidentPersonalDocumentType
                            .SelectedItem).DocumentType, false);
                
                // Three outcomes: zero matches shows a message, one match is loaded directly, and
                // several matches go to a selection dialog.
                if (idPersonList.Count == 0) {
                    APSAdministrator.Dialogs.ExtendedMessageBox.Information(rsNoPersonalCardsMatchingGivenCriteriaFound,
                        this);
                }
                else if (idPersonList.Count == 1) {
                    CurrentResident = _database.GetIDPerson(idPersonList[0]);
                }
                else { // more than one found => let user to choose one
                    // The lookup lists are loaded once here, outside the per-person loop, and
                    // reused to turn codes into descriptions.
                    System.Collections.Generic.List<APS400nAdministrator.Core.PersonalDocumentType> docTypes =
                        _database.GetPersonalDocumentTypes(false);
                    System.Collections.Generic.List<APS400nAdministrator.Core.PersonalDocumentIssuingState>
                        issuingStates = _database.GetPersonalDocumentIssuingStates(false);
                    System.Collections.Generic.List<APS400nAdministrator.Core.IDPerson> residentsWithTags =
                        new System.Collections.Generic.List<APS400nAdministrator.Core.IDPerson>();
                    foreach (int id in idPersonList) {
                        // Each candidate's documents are summarised into its Tag as "number (type,
                        // state)" entries joined by ", ", for example "A1 (T, S), B2 (T, S)", so
                        // the dialog can tell similar people apart.
                        APS400nAdministrator.Core.IDPerson current = _database.GetIDPerson(id);
                        System.Collections.Generic.List<APS400nAdministrator.Core.PersonalDocument> docs =
                            _database.GetPersonalDocuments(false, current)
                                .OrderBy(item => item.MRZPersonalDocumentIssuingState)
                                .ThenBy(item => item.MRZPersonalDocumentType).ThenBy(item => item.Number).ToList();
                        string docsString = string.Empty;
                        foreach (APS400nAdministrator.Core.PersonalDocument doc in docs) {
                            string docType = doc.MRZPersonalDocumentType.ToString();
                            foreach (APS400nAdministrator.Core.PersonalDocumentType item in docTypes) {
                                // Codes are matched case-insensitively. When no match is found,
                                // the raw type or state code stays in the summary.
                                if (string.Compare(item.DocumentType.ToString(), docType, true) == 0) {
                                    docType = item.Description;
                                    break;
                                }
                            }
                            string issuingState = doc.MRZPersonalDocumentIssuingState;
                            foreach (
                                APS400nAdministrator.Core.PersonalDocumentIssuingState item in issuingStates) {
                                if (
                                    string.Compare(item.StateCode.ToString(), doc.MRZPersonalDocumentIssuingState, true) ==
                                    0) {
                                    issuingState = item.Description;
                                    break;
                                }
                            }
                            docsString += (docsString.Length == 0
                                ? string.Format("{0} ({1}, {2})", doc.Number, docType, issuingState)
                                : ", " + string.Format("{0} ({1}, {2})", doc.Number, docType, issuingState));
                        }
                        current.Tag = docsString;
                        residentsWithTags.Add(current);
                    }

                    // Only a selection of exactly one person is accepted. A cancel or any other
                    // count leaves CurrentResident as it was before the dialog.
                    System.Collections.Generic.List<APS400nAdministrator.Core.IDPerson> res =
                        APSAdministrator.Dialogs.SelectPersonDialog.Select(residentsWithTags,
                            rsPersonalCardsMatchingGivenCriteria, false, this);
                    if (res.Count == 1) {
                        CurrentResident = res[0];
                    }
                }
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            catch (System.Exception exc) {
                APSAdministrator.Dialogs.ExtendedMessageBox.Exception(exc, this);
            }
        }

        private void buttonResidentFind_Click(object sender, System.EventArgs e) {
            FindResident();
        }

        private void textBoxResident_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
            // Ctrl+F, plain F3 and plain Enter all start the search; && binds tighter than ||, so
            // each key is checked with its own modifier.
            if ((e.KeyCode == System.Windows.Forms.Keys.F) && (e.Modifiers == System.Windows.Forms.Keys.Control) ||
                ((e.KeyCode == System.Windows.Forms.Keys.F3) && (e.Modifiers == System.Windows.Forms.Keys.None)) ||
                ((e.KeyCode == System.Windows.Forms.Keys.Return) && (e.Modifiers == System.Windows.Forms.Keys.None))) {
                FindResident();
            }
        }

        private void linkLabelResidentPersonalDocumentInfo_Click(object sender, System.EventArgs e) {
            // Shows the document list stored in the panel's Tag; the cast requires that Tag to
            // hold a List of PersonalDocument.
            APSAdministrator.Dialogs.SelectPersonalDocumentDialog.SelectDocuments(
                (System.Collections.Generic.List<APS400nAdministrator.Core.PersonalDocument>)
                    panelResidentPersonalDocumentsInfo.Tag, rsAssignedPersonalDocuments, false, this);
        }

        private void buttonResidentAssignCard_Click(object sender, System.EventArgs e) {
            // Checks run in this order: licence, selected resident, required document, permission
            // validity, then a card chosen in the combo. Each failed check returns or warns before
            // anything is saved.
            if (!CheckLicenceVIS()) return;

            if (CurrentResident != null) {
                if ((CurrentDocument == null) && _requirePersonalDocumentWhenAssigningSpareCard) {
                    APSAdministrator.Dialogs.ExtendedMessageBox.Warning(rsPersonalDocumentRequired, this);
                    return;
                }
                // Validity is judged against the server's time when the APS server is online, and
                // against the local time otherwise.
                System.DateTime dt = (APSServerStatus == APS400nAdministrator.Core.TriState.True)
                    ? _serverDateTime
                    : System.DateTime.Now;
                // Warns when the permission has not started yet or the card has expired at that
                // moment; the user may still go on by answering Yes.
                if ((_currentResident.PermissionValidFrom > dt) || (_currentResident.CardExp < dt)) {
                    if (
                        APSAdministrator.Dialogs.ExtendedMessageBox.Question(rsPermissionWillNotBeValid, this) !=
                        System.Windows.Forms.DialogResult.Yes) {
                        return;
                    }
                }
                
                if (comboBoxResidentAccessCard.SelectedItem is APS400nAdministrator.Core.IDCard) {
                    try {
                        bool cardIsValid = true; 
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                        APS400nAdministrator.Core.IDCard card =
                            (comboBoxResidentAccessCard.SelectedItem as APS400nAdministrator.Core.IDCard);
                        // When the combination is not APS alone and the APS server is not online:
                        // an APSKey card is warned about and marked invalid, which skips the key
                        // dialog below while still saving the card, and any other card gets only a
                        // general warning.
                        if ((_database.GetSystemCombination() != APS400nAdministrator.Database.IDDatabase.SystemCombination.APS) && 
                                (APSServerStatus != APS400nAdministrator.Core.TriState.True)) {                                              // GT could be used
                            if (card.APSKey) {
                                APSAdministrator.Dialogs.ExtendedMessageBox.Warning(rsServerIsOfflineAndAPSKeyWarning, this);
                                cardIsValid = false;
                            }
                            else {
                                APSAdministrator.Dialogs.ExtendedMessageBox.Warning(rsServerIsOfflineWarning, this);
                            }
                        }
                        // The card is linked to the person and saved before access is recalculated
                        // for that person.
                        card.IDPerson = CurrentResident.Id;
                        _database.SaveIDCard(card);
                        _database.UpdateAccessForPersonID(CurrentResident.Id);
                        // These archive and presence writes happen only on database version 19 or
                        // later; when both flags are set, the _prLoc values take precedence over
                        // the _pr values.
                        if (_database.Version >= 19) {
                            if (_prUse || _prLocUse) {
                                if (_prLocUse) {
                                    _database.InsertArchiv2(_prLocSID, _prLocRID, card.Code.ToString(), 1, _prLocKey);
                                }
                                else {
                                    _database.InsertArchiv2(_prSID, _prRID, card.Code.ToString(), 1, _prKey);
                                }                                
                            }
                        }
                        // SavePresence runs only when _prArID is zero or greater.
                        if (_database.Version >= 19 && _prArID > -1) {
                            _database.SavePresence(CurrentResident.Id, _prArID);
                        }
                        _nextSpareCardsQuery = System.DateTime.Now;
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                        if (card.APSKey) {
                            if (cardIsValid) {
                                // Disabling on card event handler to prevent adding new user because it could lead to unexpected results
                                _microReader.OnCard -= _alcorReader_OnCard;
                                try {
                                    APSAdministrator.Dialogs.IssueAPSKeyCardDlg.Edit(_microReader, _database);
                                }
                                finally {
                                    _microReader.OnCard += _alcorReader_OnCard;
                                }
                            }
                        }
                    }
                    catch (System.Exception exc) {
                        APSAdministrator.Dialogs.ExtendedMessageBox.Exception(exc, this);
                    }
                    // The form is reset after both success and failure, because this code follows
                    // the catch.
                    comboBoxResidentAccessCard.DataSource = null;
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
                    labelResidentPermissionExpiration.BackColor = System.Drawing.Color.White;
                    labelResidentPermissionValidFrom.BackColor = System.Drawing.Color.White;
                }
                else {
                    APSAdministrator.Dialogs.ExtendedMessageBox.Warning(rsNoCard, this);
                    comboBoxResidentAccessCard.Select();
                }
            }
            else {
                APSAdministrator.Dialogs.ExtendedMessageBox.Warning(rsUserNotSelected, this);
            }
        }

        /// <summary>
        /// Reloads the unassigned cards every time the combo gains focus, so cards assigned in the
        /// meantime drop out. EndUpdate sits in finally so drawing resumes even if loading throws.
        /// </summary>
        private void comboBoxResidentAccessCard_Enter(object sender, System.EventArgs e) {
            try {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                comboBoxResidentAccessCard.BeginUpdate();
                comboBoxResidentAccessCard.Items.Clear();
                foreach (APS400nAdministrator.Core.IDCard card in _database.LoadUnassignedCardsWithFlag(2)) {
                    comboBoxResidentAccessCard.Items.Add(card);
                }
                // In DropDown style the text is cleared so a code can be typed; in DropDownList
                // style the first card is preselected when there is one.
                if (comboBoxResidentAccessCard.DropDownStyle == System.Windows.Forms.ComboBoxStyle.DropDown) {
                    comboBoxResidentAccessCard.Text = string.Empty;
                }
                else if (comboBoxResidentAccessCard.Items.Count > 0) {
                    comboBoxResidentAccessCard.SelectedIndex = 0;
                }
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            catch (System.Exception exc) {
                APSAdministrator.Dialogs.ExtendedMessageBox.Exception(exc, this);
            }
            finally {
                comboBoxResidentAccessCard.EndUpdate();
            }
        }

        private void comboBoxCards_TextChanged(object sender, System.EventArgs e) {
            System.Windows.Forms.ComboBox cb = (System.Windows.Forms.ComboBox)sender;
            // Acts only on typed text with no list item selected and exactly 16 characters.
            // Sixteen hex digits are exactly the 64 bits of a ulong, so any valid entry fits.
            if ((cb.SelectedItem == null) && (cb.Text.Length == 16)) {
                ulong val = 0;
                if (ulong.TryParse(cb.Text, System.Globalization.NumberStyles.HexNumber, null, out val)) {
                    // Detaching the handler stops the rewrite of cb.Text from re-entering this
                    // method.
                    cb.TextChanged -= comboBoxCards_TextChanged;
                    // For example, "00000000000000ff" becomes "00000000000000FF" when the mask
                    // keeps those bits; X16 always writes 16 uppercase digits.
                    val &= _manuallyEnteredCardMask;
                    cb.Text = val.ToString("X16");
                    cb.TextChanged += comboBoxCards_TextChanged;
                    // The masked code is passed to the same handler a physical reader uses, so
                    // typed and read cards go through one path.
                    _alcorReader_OnCard(this, new APS400nAdministrator.Core.IDCardCode(val));
                }
                else {
                    // Reached for 16 characters that are not all hex digits, such as any entry
                    // containing "G".
                    APSAdministrator.Dialogs.ExtendedMessageBox.Information(
                        string.Format(rsValueXIsNotAValidCardId, cb.Text), this);
                }
            }
        }

        private void comboBoxCards_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
            try {
                System.Windows.Forms.ComboBox cb = (System.Windows.Forms.ComboBox)sender;
                // Enter with partial typed text pads it with leading zeros to 16 characters. For
                // example, "1A2B" becomes "0000000000001A2B", and the TextChanged handler then
                // runs once. Text longer than 16 characters is left as is and then ignored by that
                // handler.
                if ((e.KeyCode == System.Windows.Forms.Keys.Return) && (cb.Text.Length > 0) &&
                    (cb.SelectedItem == null)) {
                    // Detached during padding so each added zero does not fire TextChanged; the
                    // single explicit call at the end does the parsing.
                    cb.TextChanged -= comboBoxCards_TextChanged;
                    while (cb.Text.Length < 16) {
                        cb.Text = "0" + cb.Text;
                    }
                    cb.TextChanged += comboBoxCards_TextChanged;
                    comboBoxCards_TextChanged(sender, e);
                }
            }
            catch (System.Exception exc) {
                APSAdministrator.Dialogs.ExtendedMessageBox.Exception(exc, this);
            }
        }
    }
}
