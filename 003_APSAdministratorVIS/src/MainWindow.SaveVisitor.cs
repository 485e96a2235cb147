/*
 * Validates the visitor form, then saves the visitor, an optional personal document and a card
 * with its route's access groups, and resets the form for the next visitor. SaveVisitor runs in a
 * fixed order: configuration, licence and field checks; optional creation of a missing issuing
 * state or document type; PIN check; person save; document save; an already-assigned-cards prompt;
 * then card, access-group, archive and presence writes. Every failing step shows a message and
 * returns false before later steps run, except the assigned-cards lookup, whose error is shown but
 * does not stop the save. The remaining handlers refresh combo lists, sort the present-visitors
 * list, match typed document codes and check licences for VIS and EHS.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using APS400nAdministrator.Database;
using APS400nAdministrator.Core;
using APSAdministrator.Dialogs;
using APSAdministrator.Controls;
using APS400nAdministrator.Utils;
using TF.Llt;
using TF.Winform.Configuration;
using TF.Winform.Translations;
using DiaText = TF.Winform.Translations.DiaText;
using APSAdministrator.CardDesigner;

namespace APSAdministrator.VIS
{
	/// <summary>
	/// VIS1n main window.
	/// </summary>
    public partial class MainWindow : Form, ITranslatable
    {
        #region Methods

        /// <summary>
        /// Returns true only when every step succeeded and the form was reset by NewVisitor; false
        /// means a message was already shown and the form keeps its values so the operator can
        /// correct them.
        /// </summary>
        private bool SaveVisitor()
        {       
            if (_visStromItem == null)
            {
                ExtendedMessageBox.Warning(rsSystemNotWellConfigured, this);
                return false;
            }

            // A database version that is too low also closes the window inside CheckLicenceVIS, so
            // nothing after this runs.
            if (!CheckLicenceVIS())
            {
                return false;
            }

            if (textBoxLastName.Text == string.Empty)
            {
                ExtendedMessageBox.Warning(rsEmptyFamily, this);
                textBoxLastName.Select();
                return false;
            }

            if (comboBoxCards.SelectedItem == null)
            {
                ExtendedMessageBox.Warning(rsNoCard, this);
                comboBoxCards.Select();
                return false;
            }

            if (comboBoxPaths.SelectedItem == null)
            {
                ExtendedMessageBox.Warning(rsNoTrasa, this);
                comboBoxPaths.Select();
                return false;
            }

            // Shared by every try block below; each block stores its exception here and the
            // following "exception != null" check stops the save.
            Exception exception = null;

            // Checked only when a document number was typed; an unmatched state name is offered
            // for creation instead of being rejected outright.
            if (comboBoxPersonalDocumentIssuingState.SelectedItem == null && textBoxPersonalDocumentNumber.Text.Length > 0)
            {
                if (ExtendedMessageBox.Question(string.Format(rsUnknownIssuingState, comboBoxPersonalDocumentIssuingState.Text), this) == DialogResult.Yes)
                {
                    // The new state takes the typed text upper-cased as its code, so typing "cz"
                    // offers the code "CZ".
                    PersonalDocumentIssuingState pStateNew = new PersonalDocumentIssuingState(comboBoxPersonalDocumentIssuingState.Text.ToUpper(), string.Empty, 0);
                    try
                    {
                        Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                        // Loaded first only to catch a database error before the dialog opens; the
                        // call on the next statement fetches the list again for the dialog.
                        _database.GetPersonalDocumentIssuingStates(false);
                        Cursor.Current = System.Windows.Forms.Cursors.Default;
                    }
                    catch (Exception ex)
                    {
                        exception = ex;
                        ExtendedMessageBox.Exception(ex, this);
                    }
                    if (exception != null) return false;
                    if (EditPersonalDocumentIssuingState.Edit(pStateNew, _database.GetPersonalDocumentIssuingStates(false)))
                    {
                        try
                        {
                            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                            _database.Save(pStateNew);

                            // Rebinding fills the combo with fresh objects, so pNewState itself is
                            // not in the list; the new entry is found and selected by StateCode
                            // instead.
                            comboBoxPersonalDocumentIssuingState.DataSource = _database.GetPersonalDocumentIssuingStates(false);
                            foreach (PersonalDocumentIssuingState pState in comboBoxPersonalDocumentIssuingState.Items)
                            {
                                if (pState.StateCode == pStateNew.StateCode)
                                {
                                    comboBoxPersonalDocumentIssuingState.SelectedItem = pState;
                                    break;
                                }
                            }
                            Cursor.Current = System.Windows.Forms.Cursors.Default;
                        }
                        catch (Exception ex)
                        {
                            exception = ex;
                            ExtendedMessageBox.Exception(ex, this);
                        }
                    }
                    else
                    {
                        comboBoxPersonalDocumentIssuingState.Select();
                        return false;
                    }
                }
                else
                {
                    comboBoxPersonalDocumentIssuingState.Select();
                    return false;
                }
            }

            // Stops here if saving the new state or rebinding its list failed.
            if (exception != null) return false;

            // Same flow as the issuing state, for the document type: only when a number is present
            // and the typed type matches no list entry.
            if (comboBoxPersonalDocumentType.SelectedItem == null && textBoxPersonalDocumentNumber.Text.Length > 0)
            {
                if (ExtendedMessageBox.Question(string.Format(rsUnknownDocumentType, comboBoxPersonalDocumentType.Text), this) == DialogResult.Yes)
                {
                    List<PersonalDocumentType> typesList = new List<PersonalDocumentType>();
                    try
                    {
                        Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                        typesList = _database.GetPersonalDocumentTypes(false);
                        Cursor.Current = System.Windows.Forms.Cursors.Default;
                    }
                    catch (Exception ex)
                    {
                        exception = ex;
                        ExtendedMessageBox.Exception(ex, this);
                    }
                    if (exception != null) return false;
                    PersonalDocumentType type;
                    if (comboBoxPersonalDocumentType.Text.Length > 0)
                    {
                        // The type code is the first character of the typed text upper-cased, so
                        // "passport" gives 'P'; empty text gives a default type for the dialog.
                        type = new PersonalDocumentType(comboBoxPersonalDocumentType.Text.ToUpper()[0], string.Empty, 0);
                    }
                    else
                    {
                        type = new PersonalDocumentType();
                    }
                    if (EditPersonalDocumentTypeDlg.Edit(type, typesList))
                    {
                        try
                        {
                            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                            _database.Save(type);
                            comboBoxPersonalDocumentType.DataSource = _database.GetPersonalDocumentTypes(false);
                            foreach (PersonalDocumentType pType in comboBoxPersonalDocumentType.Items)
                            {
                                if (pType.DocumentType == type.DocumentType)
                                {
                                    comboBoxPersonalDocumentType.SelectedItem = pType;
                                    break;
                                }
                            }
                            Cursor.Current = System.Windows.Forms.Cursors.Default;
                        }
                        catch (Exception ex)
                        {
                            exception = ex;
                            ExtendedMessageBox.Exception(ex, this);
                        }
                    }
                    else
                    {
                        // Cancelling the type dialog returns without moving focus, unlike the
                        // other branches here.
                        return false;
                    }
                }
                else
                {
                    comboBoxPersonalDocumentType.Select();
                    return false;
                }
            }

            if (exception != null) return false;

            #region Valid PIN check.
            // With PIN setting enabled, an empty PIN is allowed; otherwise it must be exactly four
            // characters that parse to 0..9999.
            if (_enablePINSettingForVisitors)
            {
                bool valid = true;
                if (textBoxVisitorPIN.Text.Length != 0)
                {
                    if (textBoxVisitorPIN.Text.Length == 4)
                    {
                        try
                        {
                            // Examples: "0042" parses to 42 and is valid; "-123" parses to -123
                            // and fails the lower bound; "12a4" throws in int.Parse and is caught
                            // as invalid.
                            if (int.Parse(textBoxVisitorPIN.Text) <= -1 || int.Parse(textBoxVisitorPIN.Text) >= 10000) valid = false;
                        }
                        catch
                        {
                            valid = false;
                        }
                    }
                    else
                    {
                        valid = false;
                    }
                }
                if (!valid)
                {
                    ExtendedMessageBox.Warning(rsPINFormatInvalid, this);
                    return false;
                }
            } 
            #endregion

            // A new person is created under the VIS folder; an existing one is moved to it, and
            // both get the same field values from the form.
            if (CurrentPerson == null)
            {
                CurrentPerson = new IDPerson(_visStromItem);
                CurrentPerson.Family = textBoxLastName.Text;
                CurrentPerson.Name = textBoxFirstName.Text;
                CurrentPerson.Title = comboBoxTitle.Text;
                CurrentPerson.Workplace = textBoxCompany.Text;
                CurrentPerson.EMail = textBoxEMail.Text;
                CurrentPerson.Telephone = textBoxPhone.Text;
                if (_enablePINSettingForVisitors) CurrentPerson.Pin = textBoxVisitorPIN.Text;
            }
            else
            {
                CurrentPerson.ParentFolder = _visStromItem;
                CurrentPerson.Family = textBoxLastName.Text;
                CurrentPerson.Name = textBoxFirstName.Text;
                CurrentPerson.Title = comboBoxTitle.Text;
                CurrentPerson.Workplace = textBoxCompany.Text;
                CurrentPerson.EMail = textBoxEMail.Text;
                CurrentPerson.Telephone = textBoxPhone.Text;
                if (_enablePINSettingForVisitors) CurrentPerson.Pin = textBoxVisitorPIN.Text;
            }
            
            try
            {
                Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                // The person is saved before the document so that the document can be linked
                // through CurrentPerson.Id.
                _database.SaveIDPerson(CurrentPerson);
                Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            catch (Exception ex)
            {
                exception = ex;
                ExtendedMessageBox.Exception(ex, this);
            }

            if (exception != null) return false;

            // An existing document is updated in place; state and type are copied only when a list
            // item is selected, otherwise the stored values stay.
            if (CurrentDocument != null)
            {
                CurrentDocument.IdPerson = CurrentPerson.Id;
                CurrentDocument.Number = textBoxPersonalDocumentNumber.Text;
                if (comboBoxPersonalDocumentIssuingState.SelectedItem != null) CurrentDocument.MRZPersonalDocumentIssuingState = ((PersonalDocumentIssuingState)comboBoxPersonalDocumentIssuingState.SelectedItem).StateCode;
                if (comboBoxPersonalDocumentType.SelectedItem != null) CurrentDocument.MRZPersonalDocumentType = ((PersonalDocumentType)comboBoxPersonalDocumentType.SelectedItem).DocumentType;
            }
            else
            {
                // Without a current document, one is created only when a number was typed; an
                // empty number means no document is saved.
                if (textBoxPersonalDocumentNumber.Text.Length > 0)
                {
                    PersonalDocument doc = new PersonalDocument();

                    doc.IdPerson = CurrentPerson.Id;
                    doc.Number = textBoxPersonalDocumentNumber.Text;
                    doc.MRZPersonalDocumentIssuingState = ((PersonalDocumentIssuingState)comboBoxPersonalDocumentIssuingState.SelectedItem).StateCode;
                    doc.MRZPersonalDocumentType = ((PersonalDocumentType)comboBoxPersonalDocumentType.SelectedItem).DocumentType;

                    CurrentDocument = doc;
                }
            }

            if (CurrentDocument != null)
            {
                try
                {
                    // A document not yet stored (Id 0) that equals one already listed for the
                    // person by number, type and issuing state reuses that record instead of
                    // adding a duplicate.
                    if (CurrentDocument.Id == 0)
                    {
                        foreach (ListViewItem item in listViewAssignedDocuments.Items)
                        {
                            PersonalDocument tmp = (PersonalDocument)item.Tag;
                            if (tmp.Number == CurrentDocument.Number &&
                                tmp.MRZPersonalDocumentType == CurrentDocument.MRZPersonalDocumentType &&
                                tmp.MRZPersonalDocumentIssuingState == CurrentDocument.MRZPersonalDocumentIssuingState)
                            {
                                CurrentDocument = tmp;
                                break;
                            }
                        }
                    }

                    // Cleared before saving so a matched document that was marked deleted is
                    // restored.
                    CurrentDocument.Deleted = false;
                    _database.Save(CurrentDocument);
                    Cursor.Current = System.Windows.Forms.Cursors.Default;
                }
                catch (Exception ex)
                {
                    exception = ex;
                    ExtendedMessageBox.Exception(ex, this);
                }
            }

            if (exception != null) return false;

            try
            {
                Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                // Lists the person's existing visitor cards; an error here is only shown, and the
                // save continues as if none were assigned.
                IDCardCollection cards = _database.LoadAssignedIDCardCollection(CurrentPerson);
                int count = 0;
                string names = string.Empty;
                for (int i = 0; i < cards.Count; i++)
                {
                    if (cards[i].Visitors)
                    {
                        // Builds one line per visitor card: the first as "\r\n- A", later ones as
                        // ",\r\n- B", and the message adds ".\r\n" and the follow-up question.
                        names += (count == 0 ? "\r\n- " + cards[i].Text : ",\r\n- " + cards[i].Text);
                        count++;
                    }
                }
                string message = string.Format(rsVisitorCardsAlreadyAssigned, cards.Count) + names + ".\r\n" + rsDoYouWantToAssignNextCard;
                Cursor.Current = System.Windows.Forms.Cursors.Default;
                // The operator is asked only when at least one visitor card is already assigned;
                // any answer but Yes cancels the save.
                if (count > 0 && 
                    ExtendedMessageBox.Question(message, this) != DialogResult.Yes) return false;
            }
            catch (Exception ex)
            {
                ExtendedMessageBox.Exception(ex, this);
            }

            // Both selections were checked for null at the start of the method.
            IDCard card = comboBoxCards.SelectedItem as IDCard;
            IDTrasa trasa = comboBoxPaths.SelectedItem as IDTrasa;

            card.IDPerson = CurrentPerson.Id;

            // With expiration enabled and time setting on, the expiry is the picked date plus the
            // picked hour and minute, so 14:30 gives that day at 14:30:00 with seconds dropped.
            if (_enableExpiration)
            {
                if (_enableExpirationTimeSetting)
                {
                    CurrentPerson.CardExp = dateTimePickerCardExpirationDate.Value.Date;
                    CurrentPerson.CardExp = CurrentPerson.CardExp.AddHours(dateTimePickerCardExpirationTime.Value.Hour);
                    CurrentPerson.CardExp = CurrentPerson.CardExp.AddMinutes(dateTimePickerCardExpirationTime.Value.Minute);
                }
                else
                {
                    // Without a time picker the card expires at the last second of the picked day,
                    // midnight plus one day minus one second, i.e. 23:59:59.
                    CurrentPerson.CardExp = dateTimePickerCardExpirationDate.Value.Date.AddDays(1).AddSeconds(-1);
                }
            }
            else
            {
                DateTime now = DateTime.Now;             
                // With expiration disabled the card expires at 02:00 on the next day, counted from
                // today's midnight.
                CurrentPerson.CardExp = new DateTime(now.Year, now.Month, now.Day).AddDays(1).AddHours(2);
            }

            try
            {
                bool showWarning = true;
                // The offline warning is shown only when the system is not Combination2 and the
                // server is not Running; for an APS key card it also sets showWarning to false,
                // which skips the key issuing dialog below.
                if (_database.GetSystemCombination() != IDDatabase.SystemCombination.Combination2 &&
                    APSServerStatus != TriState.Running)
                {
                    if (card.APSKey)
                    {
                        ExtendedMessageBox.Warning(rsServerIsOfflineAndAPSKeyWarning, this);
                        showWarning = false;
                    }
                    else
                    {
                        ExtendedMessageBox.Warning(rsServerIsOfflineWarning, this);
                    }
                }
                // Saved again so the CardExp computed above is stored; the person's access groups
                // are then released before the route's groups are related to them.
                _database.SaveIDPerson(CurrentPerson);
                _database.ReleaseAccessGroups(CurrentPerson);
                _database.SaveIDCard(card);
                // Each route group is loaded by its IDSkupina; groups that load as null get no
                // relation or archive entry.
                for (int i=0;i<trasa.Groups.Count;i++)
                {
                    IDAccessGroup accessGroup = _database.LoadIDAccessGroup(trasa.Groups[i].IDSkupina);
                    if (accessGroup != null)
                    {
                        // This throw lands in the catch below and stops the save, but the person
                        // and card were already saved above.
                        if (_database.Version < 13) throw new Exception("Database upgrade required (min. version = 13).");
                        _database.SaveIDPersonIDGroupRelation(CurrentPerson, accessGroup);
                        // The archive note is "<route id> - <route name> - <note text>".
                        _database.SaveNavstevaIntoArchiv(CurrentPerson.Id, card.Id, card.Code, accessGroup.HWController, 1, 0, trasa.Id + " - " + trasa.Name + " - " + textBoxNote.Text);
                    }
                    // Access is recalculated once per route group on version 13 and later,
                    // including for groups that loaded as null.
                    if (_database.Version >= 13)
                    {
                        _database.UpdateAccessForPersonID(CurrentPerson.Id);
                    }
                }

                Cursor.Current = System.Windows.Forms.Cursors.Default;

                // Vytiskeme kartu aps key
                if (card.APSKey)
                {
                    if (showWarning)
                    {
                        // The main card handler is detached while the key dialog reads cards, so a
                        // card read there is not also handled by this window; finally reattaches
                        // it even if the dialog throws.
                        _microReader.OnCard -= new MicroreaderClient.OnCardEventHandler(_alcorReader_OnCard);
                        try
                        {
                            IssueAPSKeyCardDlg.Edit(_microReader, _database);
                        }
                        finally
                        {
                            _microReader.OnCard += new MicroreaderClient.OnCardEventHandler(_alcorReader_OnCard);
                        }
                    }
                }
                // Ulozeni navsteveni
                _database.PathAssigned(CurrentPerson.Id, trasa.Id);
                if (_database.Version >= 19)
                {
                    // Local presence settings take precedence: when _prLocUse is true the _prLoc
                    // values are archived, otherwise the _pr values.
                    if (_prUse || _prLocUse)
                    {
                        if (_prLocUse) _database.InsertArchiv2(_prLocSID, _prLocRID, card.Code.ToString(), 1, _prLocKey);
                        else _database.InsertArchiv2(_prSID, _prRID, card.Code.ToString(), 1, _prKey);
                    }
                }
                if (_database.Version >= 19 && _prArID > -1) // Slozka, ktera slouzi k zobrazeni dochazky navstevniku (prezence)
                {
                    _database.SavePresence(CurrentPerson.Id, _prArID);
                }
            }
            catch (Exception ex)
            {
                exception = ex;
                ExtendedMessageBox.Exception(ex, this);
            }

            if (exception != null) return false;

            // Clearing the card and path lists and the note, then calling NewVisitor, leaves the
            // form empty for the next visitor.
            comboBoxCards.Items.Clear();
            comboBoxPaths.Items.Clear();
            textBoxNote.Clear();
            comboBoxCards.Text = string.Empty;
            NewVisitor();

            return true;
        }
       
        private void button3_Click(object sender, EventArgs e)
        {
            // The result of the save is not used here; SaveVisitor has already shown any message.
            this.SaveVisitor();
        }

		/// <summary>
		/// Reloads the titles when the combo gains focus and puts back the typed text, because
		/// setting DataSource can replace it with the first list item.
		/// </summary>
		private void comboBox1_Enter(object sender, EventArgs e)
		{
			string name = comboBoxTitle.Text;

            comboBoxTitle.DataSource = _database.GetTitles();

			comboBoxTitle.Text = name;
		}	

		/// <summary>
		/// Refresh list of travels.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void comboBox3_Enter(object sender, EventArgs e)
		{
			// The list is rebuilt with new objects, so the previous selection is remembered by Id
			// and reselected when an item with the same Id comes back; otherwise nothing stays
			// selected.
			int selectedId = 0;
			if (comboBoxPaths.SelectedItem != null) selectedId = (comboBoxPaths.SelectedItem as IDTrasa).Id;

            comboBoxPaths.Items.Clear();
            // Only routes returned for _attendantWorkplace are listed.
            foreach (IDTrasa item in _database.LoadIDTrasaList(_attendantWorkplace, false))
            {
                comboBoxPaths.Items.Add(item);
                if (item.Id == selectedId) comboBoxPaths.SelectedItem = item;
            }
		}

        private void ShowManual()
        {
            try
            {
                // The guide is expected next to the running executable: its directory, the path
                // separator and the file name from DiaText; any failure to open it is shown as a
                // message.
                string manualPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + Path.DirectorySeparatorChar + DiaText.UsersGuideFileName;
                Program.Open(manualPath);
            }
            catch (Exception ex)
            {
                ExtendedMessageBox.Exception(ex, this);
            }
        }

        /// <summary>
        /// Used as a one-shot: the timer stops itself and restores the card combo's normal
        /// background.
        /// </summary>
        private void toggleTimer_Tick(object sender, EventArgs e)
        {
            toggleTimer.Stop();
            comboBoxCards.BackColor = System.Drawing.SystemColors.Window;
        }

        /// <summary>
        /// Checks run in this order: database version, then server version for Combination3 and
        /// Combination4 only, then licences, which are not enforced for Combination2; the first
        /// failure shows an error and returns false.
        /// </summary>
        private bool CheckLicenceVIS()
        {
            LltResult lltResult = _database.GetAPSLltResult(_appMaskVis, _minSupportedDatabaseVersion);
            if (!lltResult.DBVersionSufficient)
            {
                // Only this failure also closes the window, because the database is too old for
                // the program to work with.
                ExtendedMessageBox.Error(string.Format(rsDatabaseUpgradeRequired, _minSupportedDatabaseVersion, _database.Version), this);
                this.Close();
                return false;
            }
            if (_database.GetSystemCombination() == IDDatabase.SystemCombination.Combination3 ||
                _database.GetSystemCombination() == IDDatabase.SystemCombination.Combination4)
            {
                if (!lltResult.APSServerVersionSufficient)
                {
                    ExtendedMessageBox.Error(string.Format(rsAPSServerVersionInSufficient, _minSupportedDatabaseVersion), this);
                    return false;
                }
            }
            if (!lltResult.LicensesSufficient &&
                _database.GetSystemCombination() != IDDatabase.SystemCombination.Combination2)
            {
                ExtendedMessageBox.Error(rsLicenceViolation, this);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same checks as CheckLicenceVIS with the EHS mask and the EHS licence message.
        /// </summary>
        private bool CheckLicenceEHS()
        {
            LltResult lltResult = _database.GetAPSLltResult(_appMaskEHS, _minSupportedDatabaseVersion);
            if (!lltResult.DBVersionSufficient)
            {
                ExtendedMessageBox.Error(string.Format(rsDatabaseUpgradeRequired, _minSupportedDatabaseVersion, _database.Version), this);
                this.Close();
                return false;
            }
            if (_database.GetSystemCombination() == IDDatabase.SystemCombination.Combination3 ||
                _database.GetSystemCombination() == IDDatabase.SystemCombination.Combination4)
            {
                if (!lltResult.APSServerVersionSufficient)
                {
                    ExtendedMessageBox.Error(string.Format(rsAPSServerVersionInSufficient, _minSupportedDatabaseVersion), this);
                    return false;
                }
            }
            if (!lltResult.LicensesSufficient &&
                _database.GetSystemCombination() != IDDatabase.SystemCombination.Combination2)
            {
                ExtendedMessageBox.Error(rsLicenceViolationEHS, this);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Clicking the sorted column flips its direction; clicking another column installs a new
        /// comparer for it without changing Sorting. The selected item is then scrolled back into
        /// view.
        /// </summary>
        private void listView2_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            ListViewItem locatedItem = null;
            if (listViewPresentVisitors.SelectedItems.Count > 0) locatedItem = listViewPresentVisitors.SelectedItems[0];
            if ((listViewPresentVisitors.ListViewItemSorter as ListViewItemComparer).Column ==
                e.Column)
            {
                if (listViewPresentVisitors.Sorting == SortOrder.Ascending)
                {
                    listViewPresentVisitors.Sorting = SortOrder.Descending;
                    (listViewPresentVisitors.ListViewItemSorter as ListViewItemComparer).Ascending = false;
                }
                else
                {
                    listViewPresentVisitors.Sorting = SortOrder.Ascending;
                    (listViewPresentVisitors.ListViewItemSorter as ListViewItemComparer).Ascending = true;
                }
            }
            else
            {
                listViewPresentVisitors.ListViewItemSorter = new ListViewItemComparer(e.Column);
            }
            listViewPresentVisitors.Sort();
            if (locatedItem != null) listViewPresentVisitors.EnsureVisible(locatedItem.Index);
        }

		/// <summary>
		/// When nothing is selected, typed text that equals a state code ignoring case selects that
		/// state, so "cz" selects "CZ"; the combo turns light pink while no state is selected.
		/// </summary>
		private void comboBoxPersonalDocumentIssuingState_TextChanged(object sender, EventArgs e)
		{
			if (comboBoxPersonalDocumentIssuingState.SelectedItem == null)
			{
				foreach (PersonalDocumentIssuingState DIS in comboBoxPersonalDocumentIssuingState.Items)
				{
					if (string.Compare(DIS.StateCode, comboBoxPersonalDocumentIssuingState.Text, true) == 0)
					{
						comboBoxPersonalDocumentIssuingState.SelectedItem = DIS;
						break;
					}
				}
			}

			comboBoxPersonalDocumentIssuingState.BackColor = (comboBoxPersonalDocumentIssuingState.SelectedItem == null ? System.Drawing.Color.LightPink : System.Drawing.SystemColors.Window);

			RefreshUI();
		}

		/// <summary>
		/// Document types are matched by their code's text ignoring case, so typing "p" selects
		/// type 'P'; unmatched text leaves the combo light pink.
		/// </summary>
		private void comboBoxPersonalDocumentType_TextChanged(object sender, EventArgs e)
		{
			if (comboBoxPersonalDocumentType.SelectedItem == null)
			{
				foreach (PersonalDocumentType type in comboBoxPersonalDocumentType.Items)
				{					
					if (string.Compare(type.DocumentType.ToString(), comboBoxPersonalDocumentType.Text, true) == 0)
					{
						comboBoxPersonalDocumentType.SelectedItem = type;
						break;
					}
				}
			}

			comboBoxPersonalDocumentType.BackColor = (comboBoxPersonalDocumentType.SelectedItem == null ? System.Drawing.Color.LightPink: System.Drawing.SystemColors.Window);
			
			RefreshUI();
		}

        #endregion
    }
}
