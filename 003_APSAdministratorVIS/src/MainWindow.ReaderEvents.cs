/*
 * Handles the two kinds of input from the reader device in the main window: scanned personal
 * documents and read access cards. Each reader callback is first moved onto the UI thread, and the
 * working handler then stops toggleTimer and unhooks its own reader event while it works, hooking
 * it back and restarting the timer when it leaves. A scanned document is looked up in the
 * database, and the owner's folder and the logged-in user's rights decide whether the visitor or
 * the resident panel is filled. A read card is looked up, then created, undeleted, converted,
 * released or handed to the APS key dialog, and the result is shown in the card combo of whichever
 * panel is visible. NewVisitor resets the window to an empty visitor form and reloads the folder
 * list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using APS400nAdministrator.Core;
using APS400nAdministrator.Database;
using APS400nAdministrator.Utils;
using TF.Winform.Translations;
using APSAdministrator.Dialogs;

namespace APSAdministrator.VIS
{
    public partial class MainWindow : Form, ITranslatable
    {
        #region Handlers
        #region OnPersonalDocument
        /// <summary>
        /// Runs on the UI thread, reached through _microReader_OnPersonalDocument. The scanned MRZ
        /// data decides which of panelVisitor or panelResident ends up visible and what
        /// CurrentDocument, CurrentPerson or CurrentResident hold.
        /// </summary>
        void OnPersonalDocument(object sender, TF.PersonalDocuments.PersonalDocument data)
        {
            // The timer stop and the unhooked handler are undone by hand before each return below,
            // so any new early return must also re-add the handler and restart toggleTimer, or
            // scans stop arriving.
            toggleTimer.Stop();

            //try eliminate bursts
            _microReader.OnPersonalDocument -= _microReader_OnPersonalDocument;

            // _visStromItem is the folder new and restored visitors are placed in; without it no
            // visitor person can be built, so the scan is dropped.
            if (_visStromItem == null)
            {
                ExtendedMessageBox.Warning(rsSystemNotWellConfigured, this);
                _microReader.OnPersonalDocument += _microReader_OnPersonalDocument;
                toggleTimer.Start();
                return;
            }

            PersonalDocument foundedDocument = null;
            IDPerson foundedIDPerson = null;
            // The scanned fields serve as the search key, and if nothing is stored this same
            // object becomes CurrentDocument further down.
            PersonalDocument document = new PersonalDocument()
            {
                MRZLastName = data.LastName,
                MRZPersonalDocumentIssuingState = data.IssuingState,
                MRZPersonalDocumentSubType = data.DocumentSubTypeChar,
                MRZPersonalDocumentType = data.DocumentTypeChar,
                MRZFirstName = data.FirstName,
                Number = data.DocumentNumber,
            };

            // If the lookup throws, the error is shown and foundedDocument stays null, so the code
            // goes on as if the document were new and shows the visitor panel.
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                //searh for each personal document
                foundedDocument = _database.FindPersonalDocument(document);
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                ExtendedMessageBox.Exception(ex, this);
            }

            // A stored document was found, so its owner is loaded to pick the panel and to check
            // the user's rights.
            if (foundedDocument != null)
            {
                //check corrupted ID
                try
                {
                    Cursor.Current = Cursors.WaitCursor;
                    foundedIDPerson = _database.GetIDPerson(foundedDocument.IdPerson);
                    if (foundedIDPerson != null)
                    {
                        // A deleted owner can only be restored by a VIS operator who confirms;
                        // refusing or lacking the right ends handling of this scan.
                        if (foundedIDPerson.Deleted)
                        {
                            if (_database.LoggedInUser.IsVisOperator())
                            {
                                if (ExtendedMessageBox.Question(string.Format(rsDeletedPersonalCardFound, foundedIDPerson.ToString()), this) == DialogResult.Yes)
                                {
                                    Cursor.Current = Cursors.WaitCursor;
                                    // The restored person is placed in the visitor folder before
                                    // saving.
                                    foundedIDPerson.ParentFolder = _visStromItem;
                                    foundedIDPerson.Deleted = false;
                                    _database.SaveIDPerson(foundedIDPerson);
                                }
                                else
                                {
                                    _microReader.OnPersonalDocument += _microReader_OnPersonalDocument;
                                    toggleTimer.Start();
                                    return;
                                }
                                
                            }
                            else
                            {
                                ExtendedMessageBox.Warning(string.Format(rsDeletedPersonalCardFoundInsufficientAccessRightsToRestore, foundedIDPerson.ToString()), this);
                                _microReader.OnPersonalDocument += _microReader_OnPersonalDocument;
                                toggleTimer.Start();
                                return;
                            }
                        }

                        // An owner in the visitor folder means a visitor document, which only a
                        // VIS operator may take over; any other folder means a resident, which
                        // needs spare-card issuer or administrator rights. In both allowed cases a
                        // deleted document is undeleted and saved.
                        if (foundedIDPerson.IdFolder == _visStromItem.Id)
                        {
                            if (_database.LoggedInUser.IsVisOperator())
                            {
                                panelResident.Visible = false;
                                panelAPSKey.Visible = false;
                                panelVisitor.Visible = true;
                                if (foundedDocument.Deleted)
                                {
                                    foundedDocument.Deleted = false;
                                    _database.Save(foundedDocument);
                                }
                            }
                            else
                            {
                                Cursor.Current = Cursors.Default;
                                // Builds one warning line per case; the {4} and {8} slots get ", "
                                // plus rsDeleted only when that object is flagged deleted, e.g.
                                // "(ID = 5, deleted)" versus "(ID = 5)".
                                var message = string.Format("{0}\r\n{1} \"{2}\" ({3}{4}) {5} \"{6}\" ({7}{8}).",
                                    rsCannotAssignVisitorsCard,
                                    rsThereWasFoundPersonalDocument,
                                    foundedDocument.ToString(),
                                    string.Format("ID = {0}", foundedDocument.Id),
                                    (foundedDocument.Deleted ? ", " + rsDeleted : string.Empty),
                                    rsAssignedToVisitor,
                                    foundedIDPerson.ToString(),
                                    string.Format("ID = {0}", foundedIDPerson.Id),
                                    (foundedIDPerson.Deleted ? ", " + rsDeleted : string.Empty));
                                ExtendedMessageBox.Warning(message, this);
                                _microReader.OnPersonalDocument += _microReader_OnPersonalDocument;
                                toggleTimer.Start();
                                return;
                            }
                        }
                        else
                        {
                            if (_database.LoggedInUser.IsSpareCardsIssuer || _database.LoggedInUser.IsAdministrator())
                            {
                                if (foundedDocument.Deleted)
                                {
                                    foundedDocument.Deleted = false;
                                    _database.Save(foundedDocument);
                                }
                                panelVisitor.Visible = false;
                                panelAPSKey.Visible = false;
                                panelResident.Visible = true;
                            }
                            else
                            {
                                // Same layout as the visitor warning, but with the spare-card and
                                // resident texts.
                                ExtendedMessageBox.Warning(
                                    string.Format("{0}\r\n{1} \"{2}\""+
                                    " ({3}{4}) {5} \"{6}\" ({7}{8}).",
                                    rsCannotAssignSpareCard,
                                    rsThereWasFoundPersonalDocument,
                                    foundedDocument.ToString(),
                                    string.Format("ID = {0}", foundedDocument.Id),
                                    (foundedDocument.Deleted ? ", " + rsDeleted : string.Empty),
                                    rsAssignedToResidentUser,
                                    foundedIDPerson.ToString(),
                                    string.Format("ID = {0}", foundedIDPerson.Id),
                                    (foundedIDPerson.Deleted ? ", " + rsDeleted : string.Empty)), this);
                                _microReader.OnPersonalDocument += _microReader_OnPersonalDocument;
                                toggleTimer.Start();
                                return;
                            }
                        }
                    }
                    else
                    {
                        // The document points at a person that GetIDPerson did not return, so it
                        // is handled as a visitor and foundedIDPerson stays null; a new person is
                        // built for it below.
                        panelResident.Visible = false;
                        panelAPSKey.Visible = false;
                        panelVisitor.Visible = true;
                    }

                    Cursor.Current = Cursors.Default;
                }
                catch (Exception ex)
                {
                    // An error here leaves the panels as they were before the scan, so the branch
                    // chosen below depends on which panel was already visible.
                    ExtendedMessageBox.Exception(ex, this);
                }
            }
            else
            {
                panelResident.Visible = false;
                panelAPSKey.Visible = false;
                panelVisitor.Visible = true;
            }

            // The visitor panel is filled either from the stored document and its owner or, when
            // nothing was found, from the scan itself.
            if (panelVisitor.Visible)
            {
                if (foundedDocument != null)
                {
                    CurrentDocument = foundedDocument;
                    if (foundedIDPerson == null)
                    {
                        // A stored document without an owner gets a fresh person in the visitor
                        // folder.
                        foundedIDPerson = new IDPerson(_visStromItem);
                    }
                    foundedIDPerson.Deleted = false;
                    CurrentPerson = foundedIDPerson;
                    listViewAssignedDocuments.Items.Clear();
                    try
                    {
                        // Lists every document of the person; each row shows the number, then the
                        // type and issuing state, with their codes turned into display names.
                        List<PersonalDocument> documents = _database.GetPersonalDocuments(false, CurrentPerson);
                        List<ListViewItem> itemsToAdd = new List<ListViewItem>();
                        foreach (PersonalDocument d in documents)
                        {
                            var item = new ListViewItem(d.Number);
                            // The raw type code is replaced by the text of the first combo item
                            // whose DocumentType matches it ignoring case; with no match the raw
                            // code stays in the row.
                            var typeName = d.MRZPersonalDocumentType.ToString();
                            foreach (PersonalDocumentType t in comboBoxPersonalDocumentType.Items)
                            {
                                if (string.Compare(typeName, t.DocumentType.ToString(), true) == 0)
                                {
                                    typeName = t.ToString();
                                    break;
                                }
                            }

                            var issuingStateName = d.MRZPersonalDocumentIssuingState;
                            foreach (PersonalDocumentIssuingState i in comboBoxPersonalDocumentIssuingState.Items)
                            {
                                if (string.Compare(i.StateCode, d.MRZPersonalDocumentIssuingState, true) == 0)
                                {
                                    issuingStateName = i.ToString();
                                    break;
                                }
                            }

                            item.Tag = d;
                            // The row of the scanned document is selected so EnsureVisible below
                            // can scroll to it after AddRange.
                            if (d.Id == foundedDocument.Id)
                                item.Selected = true;
                            itemsToAdd.Add(item);
                            item.SubItems.Add(typeName);
                            item.SubItems.Add(issuingStateName);
                        }
                        listViewAssignedDocuments.Items.AddRange(itemsToAdd.ToArray());
                        if (listViewAssignedDocuments.SelectedItems.Count > 0)
                            listViewAssignedDocuments.EnsureVisible(listViewAssignedDocuments.SelectedItems[0].Index);
                        Cursor.Current = Cursors.Default;
                    }
                    catch (Exception ex)
                    {
                        ExtendedMessageBox.Exception(ex, this);
                    }
                }
                else
                {
                    // No stored document: the scan becomes the current document, and a new person
                    // is built from the MRZ names unless a person is already being edited.
                    CurrentDocument = document;
                    if (CurrentPerson == null)
                    {
                        IDPerson p = new IDPerson(_visStromItem);
                        p.Family = document.MRZLastName;
                        p.Name = document.MRZFirstName;
                        listViewAssignedDocuments.Items.Clear();
                        CurrentPerson = p;
                    }
                    else
                    {
                        // The typed names, passed through RemoveDiacritics, are compared with the
                        // MRZ names ignoring case; thanks to the && order, NewPersonQuestionDlg
                        // appears only when one differs. For example, typed "Novak"/"Jan" against
                        // MRZ "NOVAK"/"JANA" differ in the first name, so the question is asked.
                        var userText1 = textBoxLastName.Text.RemoveDiacritics();
                        var userText2 = textBoxFirstName.Text.RemoveDiacritics();
                        if ((string.Compare(userText1, CurrentDocument.MRZLastName, true) != 0 || string.Compare(userText2, CurrentDocument.MRZFirstName, true) != 0) && NewPersonQuestionDlg.ShowQuestion() == DialogResult.Yes)
                        {
                            IDPerson p = new IDPerson(_visStromItem);
                            p.Family = document.MRZLastName;
                            p.Name = document.MRZFirstName;
                            CurrentPerson = p;
                            listViewAssignedDocuments.Items.Clear();
                        }
                    }
                }
            }
            else if (panelResident.Visible && foundedDocument != null && foundedIDPerson != null)
            {
                try
                {
                    Cursor.Current = Cursors.WaitCursor;
                    // Both combo sources are reloaded with one extra blank entry added, then
                    // sorted by code and description before binding.
                    List<PersonalDocumentIssuingState> issuingStates = _database.GetPersonalDocumentIssuingStates(false);
                    issuingStates.Add(new PersonalDocumentIssuingState());
                    comboBoxResidentIssuingState.DataSource =
                        issuingStates.OrderBy(item => item.StateCode).ThenBy(item => item.Description)
                        .ToList<PersonalDocumentIssuingState>();
                    List<PersonalDocumentType> documentTypes = _database.GetPersonalDocumentTypes(false);
                    documentTypes.Add(new PersonalDocumentType());
                    comboBoxResidentPersonalDocumentType.DataSource =
                        documentTypes.OrderBy(item => item.DocumentType).ThenBy(item => item.Description)
                        .ToList<PersonalDocumentType>();
                    // The found owner and document are shown in the resident panel.
                    CurrentResident = foundedIDPerson;
                    CurrentDocument = foundedDocument;
                    Cursor.Current = Cursors.Default;
                }
                catch (Exception ex)
                {
                    ExtendedMessageBox.Exception(ex, this);
                }
            }

            // Normal exit: the reader event and the timer are restored, as on each early return
            // above.
            _microReader.OnPersonalDocument += _microReader_OnPersonalDocument;
            toggleTimer.Start();
        }
        #endregion
        #region OnCard
        /// <summary>
        /// Runs on the UI thread, reached through _alcorReader_OnCard. The card read may create,
        /// undelete, convert or release a card in the database; at the end card is non-null only if
        /// the read card may be put into the visible panel's card combo.
        /// </summary>
        private void OnCard(object sender, IDCardCode data)
        {
            // Unlike the document handler, this one restores the event and timer in the finally
            // block, so every return and every exception puts them back.
            toggleTimer.Stop();
            //try eliminate bursts
            _microReader.OnCard -= _alcorReader_OnCard;
            // Set when EHS contract memberships are closed during a release, so the EHS view can
            // be refreshed at the end.
            bool residentsChanged = false;
            // The lookup sits inside the try, so a database error here is shown and the finally
            // still reattaches the card event and restarts the timer.
            IDCard card = null;
            try
            {
                card = _database.FindCardCode(data.ToString());
                // In card-print mode the combo is cleared and then holds only the read card, and
                // only when that card belongs to a person; nothing else happens in this mode.
                if (panelCardPrint.Visible)
                {
                    comboBoxCardPrintCard.BeginUpdate();
                    comboBoxCardPrintCard.Items.Clear();
                    comboBoxCardPrintCard.EndUpdate();
                    if (card != null && card.IDPerson != 0)
                    {
                        comboBoxCardPrintCard.BeginUpdate();
                        comboBoxCardPrintCard.Items.Add(card);
                        comboBoxCardPrintCard.EndUpdate();
                        comboBoxCardPrintCard.SelectedIndex = 0;
                    }
                }
                else
                {
                    // An unknown code becomes a new visitor card, saved only if the description
                    // dialog is confirmed; cancelling nulls card, which later colours the combo
                    // red.
                    if (card == null)
                    {
                        card = new IDCard() { Code = data, Visitors = true, OneShot = false, Text = "" };
                        InsertCardDescriptionDlg dlg = new InsertCardDescriptionDlg();
                        if (dlg.ShowDialog(string.Empty, rsNewCardQuery, rsNewCardCaption, false) == DialogResult.OK)
                        {
                            card.Text = dlg.CardDescription;
                            card.APSKey = dlg.APSKey;
                            _database.SaveIDCard(card);
                        }
                        else
                        {
                            card = null;
                        }
                    }
                    else
                    {
                        // A deleted card can be revived through the same dialog, prefilled with
                        // its text and APS key flag; a revived card is always made a visitor card.
                        if (card.Deleted)
                        {
                            InsertCardDescriptionDlg dlg = new InsertCardDescriptionDlg();
                            if (dlg.ShowDialog(card.Text, rsUndeleteCardQuery, rsUndeleteCardCaption, card.APSKey) == DialogResult.OK)
                            {
                                card.Visitors = true;
                                card.Deleted = false;
                                card.APSKey = dlg.APSKey;
                                _database.SaveIDCard(card);
                            }
                            else
                            {
                                card = null;
                            }
                        }
                        if (card != null)
                        {
                            // A non-visitor card either switches to the resident view for its
                            // owner, may be converted to a visitor card from the EHS panel if
                            // unassigned, or is refused with a warning.
                            if (!card.Visitors)
                            {
                                if (buttonResident.Enabled && card.IDPerson != 0)
                                {
                                    buttonResident_Click(this, EventArgs.Empty);
                                    // The owner is loaded into the resident view and card is
                                    // nulled, so the card is not put into any panel's combo.
                                    CurrentResident = _database.GetIDPerson(card.IDPerson, true);
                                    card = null;
                                }
                                else
                                {
                                    if (panelEHSContainer.Visible)
                                    {
                                        if (card.IDPerson == 0)
                                        {
                                            if (ExtendedMessageBox.Question(rsCardNotVisitors_Reassign, this) == DialogResult.Yes)
                                            {
                                                card.Visitors = true;
                                                _database.SaveIDCard(card);
                                            }
                                            else
                                            {
                                                card = null;
                                            }
                                        }
                                        else
                                        {
                                            ExtendedMessageBox.Warning(rsCardNotVisitorsAndAssigned, this);
                                            card = null;
                                        }
                                    }
                                    else
                                    {
                                        ExtendedMessageBox.Warning(rsCardNotVisitors, this);
                                        card = null;
                                    }
                                }
                            }
                            else
                            {
                                // Cards without the APS key flag keep InvalidPlainText, which is
                                // not in the list checked below, so they go straight to the
                                // release branch.
                                IDCard.APSKeyCardActualStatus s = IDCard.APSKeyCardActualStatus.InvalidPlainText;
                                if (card.APSKey)
                                {
                                    // For an APS key card the expected card data is rebuilt from
                                    // the card's owner, that owner's folder and all controllers,
                                    // and compared by GetAPSKeyCardActualStatus to judge the
                                    // card's state.
                                    IDControllerCollection controllers = _database.LoadIDControllerCollection(false); //Get all controllers
                                    IDPerson person = _database.GetIDPerson(card.IDPerson);
                                    // A key card with IDPerson 0, or one pointing to a missing
                                    // person, has no folder.
                                    IDFolder folder = person == null ? null : _database.LoadIDStromItem(person.IdFolder);
                                    int keyIndex = 0;
                                    // The key index comes from the folder's APSKeyCardGroup, e.g.
                                    // group 1 uses APSKeyIndexHotel; no folder or a group outside
                                    // 0 to 3 leaves it at 0.
                                    if (folder != null)
                                    {
                                        switch (folder.APSKeyCardGroup)
                                        {
                                            case 0: //resident
                                                keyIndex = _systemProperties.APSKeyIndexResident;
                                                break;
                                            case 1: //hotel
                                                keyIndex = _systemProperties.APSKeyIndexHotel;
                                                break;
                                            case 2: //visitor
                                                keyIndex = _systemProperties.APSKeyIndexVisitor;
                                                break;
                                            case 3: //special
                                                keyIndex = _systemProperties.APSKeyIndexSpecial;
                                                break;
                                        }
                                    }
                                    byte[] plainData = card.GetAPSKeyCardData(
                                        _systemProperties.UseCardExpiration,
                                        person, folder, controllers, keyIndex).PlainData;
                                    s = card.GetAPSKeyCardActualStatus(
                                        _systemProperties.APSKeyIndexResident,
                                        _systemProperties.APSKeyIndexHotel,
                                        _systemProperties.APSKeyIndexVisitor,
                                        _systemProperties.APSKeyIndexSpecial,
                                        plainData, person);
                                }
                                // A card in one of these five states is opened in the APS key
                                // dialog instead of being assigned, and card is nulled so it is
                                // not placed in a combo.
                                if (s == IDCard.APSKeyCardActualStatus.Personal ||
                                    s == IDCard.APSKeyCardActualStatus.Resident ||
                                    s == IDCard.APSKeyCardActualStatus.Visitor ||
                                    s == IDCard.APSKeyCardActualStatus.Special ||
                                    s == IDCard.APSKeyCardActualStatus.UnknownActual)
                                {
                                    IssueAPSKeyCardDlg.Edit(_microReader, _database);
                                    card = null; //It must show again
                                }
                                else
                                {
                                    // A card already owned by someone can be used again only after
                                    // the user agrees to release it; refusing nulls card.
                                    if (card.IDPerson != 0)
                                    {
                                        if (ExtendedMessageBox.Question(string.Format(rsCardAssigned, card.Text), this) == DialogResult.Yes)
                                        {
                                            // Throwing here is caught below, shown as an error,
                                            // and the finally block still restores the event and
                                            // timer.
                                            if (_database.Version < 13) throw new Exception("Database upgrade required (min. version = 13).");
                                            // From schema version 17 the release is written to the
                                            // archive, with the local _orLoc settings taking
                                            // precedence over _or ones when both are enabled.
                                            if (_database.Version > 16)
                                            {
                                                if (_orUse || _orLocUse)
                                                {
                                                    if (_orLocUse)
                                                        _database.InsertArchiv2(_orLocSID, _orLocRID, card.Code.ToString(), 1, _orLocKey);
                                                    else
                                                        _database.InsertArchiv2(_orSID, _orRID, card.Code.ToString(), 1, _orKey);
                                                }
                                            }
                                            // From schema version 20 a presence record is saved
                                            // for the owner, but only when _orArID is set (above
                                            // -1).
                                            if (_database.Version > 19 && _orArID > -1 && card.IDPerson > 0)
                                            {
                                                _database.SavePresence(card.IDPerson, _orArID);
                                            }
                                            bool showKeyDlg = true;
                                            // From version 81, if this is the owner's only card,
                                            // each of the owner's active EHS memberships not yet
                                            // marked Left is closed and saved before the card is
                                            // released.
                                            if (_database.Version >= 81)
                                            {
                                                //Assigned to one resident only
                                                IDPerson p = _database.GetIDPerson(card.IDPerson);
                                                // Counts all cards whose IDPerson equals the owner's
                                                // Id; a count of 1 means the card being released is
                                                // the last one.
                                                if (_database.LoadIDCardCollection(false).Cast<IDCard>().ToList().OrderBy(item => item.Id).ToList().Where(x =>
                                                    x.IDPerson == p.Id).ToList().Count == 1)
                                                {
                                                    foreach (var c in _database.ehsGetListEhsNavsteva_Osoba_ActiveIdOsoba(p.Id))
                                                    {
                                                        if (!c.Left)
                                                        {
                                                            c.Entered = false;
                                                            c.Left = true;
                                                            c.Deleted = false;
                                                            _database.EHSContractMemberSave(c);
                                                            residentsChanged = true;
                                                        }
                                                    }
                                                }
                                            }
                                            // In the EHSAdmin combination the card is unassigned
                                            // directly in the database; otherwise the release goes
                                            // through ReleaseCard and the server.
                                            if (_database.GetSystemCombination() == IDDatabase.SystemCombination.EHSAdmin)
                                            {
                                                card.IDPerson = 0;
                                                _database.SaveIDCard(card);
                                            }
                                            else
                                            {
                                                // With the server not on, a plain card only gets a
                                                // warning, while an APS key card also skips the key
                                                // dialog afterwards.
                                                if (APSServerStatus != TriState.State_on)
                                                {
                                                    if (card.APSKey)
                                                    {
                                                        ExtendedMessageBox.Warning(rsServerIsOfflineAndAPSKeyWarning, this);
                                                        showKeyDlg = false;
                                                    }
                                                    else
                                                    {
                                                        ExtendedMessageBox.Warning(rsServerIsOfflineWarning, this);
                                                    }
                                                }
                                                // ReleaseCard returns a command key whose status is
                                                // polled every 150 ms for up to 2 seconds, about 13
                                                // checks, ending early once the status is above 0. A
                                                // timeout raises no error, and the UI thread is
                                                // blocked for the wait.
                                                decimal key = _database.ReleaseCard(card.Id);
                                                TimeSpan params2Sec = new TimeSpan(0, 0, 0, 2, 0);
                                                var end = DateTime.Now + params2Sec;
                                                Cursor.Current = Cursors.WaitCursor;
                                                while (DateTime.Now < end)
                                                {
                                                    System.Threading.Thread.Sleep(150);
                                                    if (_database.GetCommandStatus(key) > 0)
                                                    {
                                                        break;
                                                    }

                                                }
                                                Cursor.Current = Cursors.Default;
                                            }
                                            // After the release an APS key card is opened in the
                                            // key dialog, unless the offline case above turned
                                            // that off.
                                            if (card.APSKey)
                                            {
                                                if (showKeyDlg)
                                                {
                                                    IssueAPSKeyCardDlg.Edit(_microReader, _database);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            card = null;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Only the visible panel's card combo is updated: red when card is null,
                    // otherwise green and refilled with the unassigned cards loaded with flag 2,
                    // selecting the one whose code equals the read code.
                    if (panelVisitor.Visible)
                    {
                        if (card == null)
                        {
                            comboBoxCards.BackColor = Color.Tomato;
                        }
                        else
                        {
                            comboBoxCards.BackColor = Color.LightGreen;
                            comboBoxCards.BeginUpdate();
                            comboBoxCards.Items.Clear();
                            IDCardCollection cards = _database.LoadUnassignedCardsWithFlag(2);
                            for (int i = 0; i < cards.Count; i++)
                            {
                                comboBoxCards.Items.Add(cards[i]);
                                if (cards[i].Code.CompareTo(data) == 0)
                                {
                                    comboBoxCards.SelectedItem = cards[i];
                                }
                            }
                            comboBoxCards.EndUpdate();
                            // The read card is selected again by scanning the combo items after
                            // EndUpdate; with no matching code nothing is selected.
                            foreach (IDCard c in comboBoxCards.Items)
                            {
                                if (c.Code.CompareTo(data) == 0)
                                {
                                    comboBoxCards.SelectedItem = c;
                                    break;
                                }
                            }
                        }
                    }
                    else if (panelResident.Visible)
                    {
                        if (card == null)
                        {
                            comboBoxResidentAccessCard.BackColor = Color.Tomato;
                        }
                        else
                        {
                            comboBoxResidentAccessCard.BackColor = Color.LightGreen;
                            IDCardCollection cards = _database.LoadUnassignedCardsWithFlag(2);
                            comboBoxResidentAccessCard.BeginUpdate();
                            comboBoxResidentAccessCard.Items.Clear();
                            for (int i = 0; i < cards.Count; i++)
                            {
                                comboBoxResidentAccessCard.Items.Add(cards[i]);
                                if (cards[i].Code.CompareTo(data) == 0)
                                {
                                    comboBoxResidentAccessCard.SelectedItem = cards[i];
                                }
                            }
                            comboBoxResidentAccessCard.EndUpdate();
                            foreach (IDCard c in comboBoxCards.Items)
                            {
                                if (c.Code.CompareTo(data) == 0)
                                {
                                    comboBoxResidentAccessCard.SelectedItem = c;
                                    break;
                                }
                            }
                        }
                    }
                    else if (panelEHSContainer.Visible)
                    {
                        if (card == null)
                        {
                            comboBoxEHSCard.BackColor = Color.Tomato;
                        }
                        else
                        {
                            comboBoxEHSCard.BackColor = Color.LightGreen;
                            IDCardCollection cards = _database.LoadUnassignedCardsWithFlag(2);
                            comboBoxEHSCard.BeginUpdate();
                            comboBoxEHSCard.Items.Clear();
                            for (int i = 0; i < cards.Count; i++)
                            {
                                comboBoxEHSCard.Items.Add(cards[i]);
                                if (cards[i].Code.CompareTo(data) == 0)
                                {
                                    comboBoxEHSCard.SelectedItem = cards[i];
                                }
                            }
                            comboBoxEHSCard.EndUpdate();
                            foreach (IDCard c in comboBoxCards.Items)
                            {
                                if (c.Code.CompareTo(data) == 0)
                                {
                                    comboBoxEHSCard.SelectedItem = c;
                                    break;
                                }
                            }
                        }
                        // The EHS view is refreshed only when memberships were actually closed
                        // above.
                        if (residentsChanged)
                        {
                            buttonRefresh_Click(this, EventArgs.Empty);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure during lookup, dialogs or saves is shown here; changes already saved
                // before the failure stay in the database.
                ExtendedMessageBox.Exception(ex, this);
            }
            finally
            {
                // Restores the reader event and timer on every path, including after an exception.
                _microReader.OnCard += _alcorReader_OnCard;
                toggleTimer.Start();
            }
        }
        #endregion
        #region _alcorReader_OnCard
        /// <summary>
        /// The reader may raise events on another thread; BeginInvoke queues OnCard on the UI
        /// thread and returns at once, so reads queued before the handler unhooks itself still run
        /// one after another.
        /// </summary>
        void _alcorReader_OnCard(object sender, IDCardCode data)
        {
            if (this.comboBoxCards.InvokeRequired)
            {
                this.BeginInvoke(new MicroreaderClient.OnCardEventHandler(OnCard), new object[] { sender, data });
            }
            else
            {
                OnCard(sender, data);
            }
        }
        #endregion
        #region _microReader_OnPersonalDocument
        /// <summary>
        /// Invoke is synchronous, so the reader's thread waits until OnPersonalDocument, including
        /// any message boxes, has finished; the marshalled call re-enters this method, now with
        /// InvokeRequired false.
        /// </summary>
        void _microReader_OnPersonalDocument(object sender, TF.PersonalDocuments.PersonalDocument document)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MicroreaderClient.OnPersonalDocumentEventHandler(_microReader_OnPersonalDocument), new object[] { sender, document });
            }
            else
            {
                OnPersonalDocument(sender, document);
            }
        }
        #endregion
        #endregion
        #region ClearControls
        /// <summary>
        /// Resets the window to an empty visitor form: reloads folders, shows only the visitor
        /// panel and clears the current person, document, photo, document list and selections.
        /// </summary>
        void NewVisitor()
        {
            RefreshFolders();

            panelResident.Visible = false;
            panelAPSKey.Visible = false;
            panelVisitor.Visible = true;
            panelEHSContainer.Visible = false;
            panelCardPrint.Visible = false;
            CurrentPerson = null;
            CurrentDocument = null;
            pictureBoxVisitorFoto.Image = null;
            listViewAssignedDocuments.Items.Clear();
            comboBoxCards.SelectedItem = null;
            comboBoxPaths.SelectedItem = null;
            // Both the date and its minimum are set to now, so no expiration date in the past can
            // be chosen.
            dateTimePickerCardExpirationDate.Value = DateTime.Now;
            dateTimePickerCardExpirationDate.MinDate = DateTime.Now;
            textBoxLastName.Select();
            // Starts a fresh, empty rentable-item list for the new visitor.
            _selectedRentableItems = new List<IDProstredek>();

            // The save-and-print button shows only when a card printer name is set and a visitor
            // template id above 0 exists.
            buttonVisitorSaveAndPrint.Visible = _cardPrinterName != null && _cardTemplateVisitorId > 0;
        }
        #endregion
        #region RefreshFolders
        /// <summary>
        /// Replaces _folders with a freshly loaded collection, so later reads see the current
        /// folders from the database.
        /// </summary>
        void RefreshFolders()
        {
            _folders = _database.LoadIDStromCollection();
        }
        #endregion
    }
}
