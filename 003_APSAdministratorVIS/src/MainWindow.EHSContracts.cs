/*
 * Drives two parts of the main window: a photo monitor that shows the person or event behind each
 * recent card read, and a contract coordinator view that lists started contracts and rates each
 * member's readiness. The background events thread raises MonitorRead with a batch of archive
 * events, and the handler forwards qualifying card events to the image monitor window; Disconnect
 * detaches that handler. Contracts() fills the contract list and stores each contract in its
 * item's Tag. Selecting a contract fills the member list, storing each member with a computed
 * status, and selecting a member loads that member's portrait and validity dates into the editing
 * controls.
 */
using APS400.DeviceInterface;
using APS400nAdministrator.Core;
using APS400nAdministrator.Database;
using APSAdministrator.Controls;
using APSAdministrator.Dialogs;
using APSAdministrator.VIS.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TF.Winform.Translations;

namespace APSAdministrator.VIS {
    public partial class MainWindow : Form, ITranslatable {

        #region Thread

        /// <summary>
        /// Runs for each batch read by the events thread, and does nothing unless the read
        /// succeeded, returned events and the monitor window exists and is visible, so reads while
        /// the window is hidden are dropped.
        /// </summary>
        private void _thread_MonitorRead(object sender, ArchiveEventsMonitor monitor) {
            if (monitor.Exception == null && monitor.Events.Count > 0 && _imageMonitorWindow != null && !_imageMonitorWindow.IsDisposed && _imageMonitorWindow.Visible) {
                // The server time is read once, so every event in the batch is judged against the
                // same moment.
                DateTime systemDateTime = _serverDateTime;
                foreach (ArchiveEvent eventt in monitor.Events) {
                    // Only recent events are shown: with a timeout of 10 seconds, an event at
                    // 12:00:00 is shown while server time is before 12:00:10 and skipped at
                    // 12:00:15.
                    if (eventt.EventDateTime.AddSeconds(_imageMonitorDisplayTimeout) > systemDateTime) {
                        IDModuleDefinition module = null;
                        // The loop does not break, so if several monitored modules share the same
                        // controller and module address, the last one in the list wins.
                        foreach (IDModuleDefinition moduleItem in _monitorModules) {
                            if (moduleItem.HWController == eventt.ControllerAddress && moduleItem.HWAddress == eventt.ModuleAddress) {
                                module = moduleItem;
                            }
                        }
                        if (module != null) {
                            bool check = false;
                            // The module's Tag must hold its controller; the card-event test
                            // depends on the controller's system type, and modules of any other
                            // type are never shown.
                            if (module.Tag is IDController) {
                                if (((IDController)module.Tag).SystemType == SystemTypes.APS400) {
                                    check = DeviceAPS400Controller.IsReaderCardEvent(eventt.EventID);
                                } else if (((IDController)module.Tag).SystemType == SystemTypes.APSminiPlus) {
                                    check = DeviceAPSminiPlusReader.IsCardEvent(eventt.EventID);
                                }
                            }
                            if (check) {
                                try {
                                    Image image = null;
                                    string message = string.Empty;
                                    // A positive person id means the read is tied to a person,
                                    // whose portrait or a placeholder is shown; otherwise the
                                    // module's system event description is shown, or "N/A" if the
                                    // event id is not defined for the module.
                                    if (eventt.Id_Person > 0) {
                                        IDPerson person = _database.GetIDPerson(eventt.Id_Person);
                                        if (person.Portrait != null) {
                                            image = new Bitmap(new MemoryStream(person.Portrait));
                                        } else {
                                            image = Resources.UserPhoto_NotFound;
                                        }
                                        message = person.ToString();
                                    } else {
                                        IDSystemEvent systemEvent = module.SystemEvents.ContainsSystemEventID(eventt.EventID);
                                        message = ((systemEvent == null) ? "N/A" : systemEvent.Description);
                                        image = Resources.UserPhoto_UserNotFound;
                                    }
                                    Color? textColor = null;
                                    Color? backColor = null;
                                    // Event ids 3 and 2 get alert and warning backgrounds with
                                    // black text; every other id passes null colours, leaving the
                                    // window's defaults.
                                    if (eventt.EventID == 3) {
                                        backColor = APSColors.Alert;
                                        textColor = Color.Black;
                                    } else if (eventt.EventID == 2) {
                                        backColor = APSColors.Warning;
                                        textColor = Color.Black;
                                    }
                                    // Any exception while building or showing one event is
                                    // swallowed, so the remaining events in the batch are still
                                    // processed.
                                    _imageMonitorWindow.DisplayImage(module, message, textColor, backColor, eventt.EventDateTime, _imageMonitorDateTimeFormat, image, _imageMonitorDisplayTimeout);
                                } catch (Exception) {
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unsubscribes before closing, so a late read cannot reach a window being closed. The
        /// finally block clears the field even when Close throws, so the next Connect always starts
        /// from null.
        /// </summary>
        private void Disconnect() {
            try {
                if (_eventsThread != null) {
                    _eventsThread.MonitorRead -= _thread_MonitorRead;
                    _eventsThread.Close();
                }
            } catch (Exception ex) {
                ExtendedMessageBox.Exception(ex, this);
            } finally {
                _eventsThread = null;
            }
        }

        #endregion

        /// <summary>
        /// Toggles the photo monitor: it creates and shows the window if none exists or it was
        /// disposed, closes a visible one, and reshows a hidden one. Connect is called after Show
        /// so that the visibility check in the MonitorRead handler already passes for the first
        /// batch.
        /// </summary>
        private void buttonOfflinePhoto_Click(object sender, EventArgs e) {
            if (_imageMonitorWindow == null || _imageMonitorWindow.IsDisposed) {
                _imageMonitorWindow = new ImageMonitorWindow(this, _monitorModules);
                _imageMonitorWindow.Show();
                Connect();
            } else {
                if (_imageMonitorWindow.Visible) {
                    Disconnect();
                    _imageMonitorWindow.Close();
                } else {
                    _imageMonitorWindow.Show();
                    Connect();
                }
            }
        }

        private void cardStatusesToolStripMenuItem_Click(object sender, EventArgs e) {
            TranslationManager.Manager.Translate(new IDCard());
        }

        #region EHS - koordinátor

        private void buttonEHS_Click(object sender, EventArgs e) {
            Contracts();
        }

        /// <summary>
        /// Builds the contract list. Nothing happens without a valid licence, or on a database
        /// older than version 64.
        /// </summary>
        private void Contracts() {
            if (!CheckLicenceEHS()) {
                return;
            }
            if (_database.Version < 64) {
                ExtendedMessageBox.Warning(rsDBVersion64Required, this);
                return;
            }
            RefreshFolders();
            try {
                Cursor.Current = Cursors.WaitCursor;
                listViewEHSContracts.Items.Clear();
                List<int> ids = _database.EHSContractGetIdList(false, true, false);
                List<EHSContract> temp = new List<EHSContract>();
                foreach (int id in ids) {
                    EHSContract contract = _database.EHSContractLoad(id);
                    // Only contracts whose start time has passed are listed. For each one, the
                    // member, status and work links are attached so the member handler can work
                    // without reloading the contract.
                    if (DateTime.Now >= contract.From) {
                        contract.Id_EHSContractStatusList = new List<Link>();
                        contract.Id_MemberList = new List<Link>();
                        // Member ids come from the right side of the contract-member relationship,
                        // while work ids below come from the left side of the work-contract
                        // relationship.
                        foreach (Relationship relationship in _database.EHSContractMemberGetIdList_idContract(false, contract.Id)) {
                            contract.Id_MemberList.Add(new Link(relationship.IdRight));
                        }
                        foreach (int statusId in _database.EHSContractStatusGetIdList_idContract(contract.Id, false)) {
                            Link link = new Link();
                            link.Id = statusId;
                            link.Tag = _database.EHSContractStatusLoad(statusId);
                            contract.Id_EHSContractStatusList.Add(link);
                        }
                        List<Relationship> workList = _database.EHSWork_ContractLoad_Contract(contract.Id);
                        contract.Id_EHSWorkList = new List<Link>();
                        foreach (Relationship workRelationship in workList) {
                            contract.Id_EHSWorkList.Add(new Link(workRelationship.IdLeft));
                        }
                        // The contract's Tag becomes its most recent status other than CREATED. If
                        // a contract has only CREATED statuses, Max throws on the empty sequence,
                        // the catch reports it, and the rest of the list is not filled.
                        DateTime max = contract.Id_EHSContractStatusList.Where(delegate (Link x) {
                            return ((EHSContractStatus)x.Tag).EHSStatus != EHSStatuses.CREATED;
                        }).Max(delegate (Link x) {
                            return ((EHSContractStatus)x.Tag).DateTime;
                        });
                        contract.Tag = contract.Id_EHSContractStatusList.First(delegate (Link x) {
                            return ((EHSContractStatus)x.Tag).DateTime == max;
                        }).Tag;
                        temp.Add(contract);
                    }
                }
                // Ordering is by status descending, then by start time ascending.
                temp = (from x in temp
                        orderby ((EHSContractStatus)x.Tag).EHSStatus descending, x.From
                        select x).ToList();
                foreach (EHSContract sortedContract in temp) {
                    // A contract is available unless this workstation has an attendant workplace
                    // and the contract is bound to workplaces that do not include it; a contract
                    // with no bound workplaces is available everywhere.
                    string message = rsAvailableOnWorkplaces;
                    List<Relationship> list = _database.IDAttendantWorkplace_EHSContractLoad_Workplace(sortedContract.Id);
                    bool valid = true;
                    if (_attendantWorkplace != null) {
                        if (list.Count > 0) {
                            valid = false;
                            foreach (Relationship workplaceRelationship in list) {
                                if (workplaceRelationship.IdRight == _attendantWorkplace.Id) {
                                    valid = true;
                                    break;
                                }
                            }
                        }
                        // For an unavailable contract, the tooltip lists its workplaces. Bound to
                        // "Gate A" and "Gate B", the text becomes prefix + "Gate A, Gate B, ", and
                        // the Substring cuts the final ", ". The list is never empty here, so the
                        // cut is always in range.
                        if (!valid) {
                            foreach (Relationship otherWorkplace in list) {
                                message = message + _database.LoadIDAttendanceWorkplace(otherWorkplace.IdRight, deleted: false).Name + ", ";
                            }
                            message = message.Substring(0, message.Length - 2);
                        }
                    }
                    IDFolder folder = _database.LoadIDStromItem(sortedContract.Id_Folder);
                    // The first column shows the folder's company name, falling back to the folder
                    // name when that is empty.
                    ListViewItem listViewItem = new ListViewItem((!string.IsNullOrEmpty(folder.CompanyName)) ? folder.CompanyName : folder.Name);
                    listViewItem.SubItems.Add(sortedContract.Name);
                    listViewItem.SubItems.Add(EHSContractStatus.GetEHSStatusString(((EHSContractStatus)sortedContract.Tag).EHSStatus));
                    listViewItem.SubItems.Add(_database.LoadIDStromItem(sortedContract.Id_Folder).Name);
                    listViewItem.SubItems.Add(_database.GetIDPerson(sortedContract.Id_ResponsiblePerson).ToString());
                    listViewItem.SubItems.Add(sortedContract.From.ToString(rsContractDateTimeFormatter));
                    // The Tag holds the fully loaded contract, including its latest status in
                    // contract.Tag, which the member selection handler reads back.
                    listViewItem.Tag = sortedContract;
                    // Grey marks a contract as unavailable here; the member handler checks this
                    // exact colour and shows no members for such rows.
                    if (!valid) {
                        listViewItem.BackColor = APSColors.GreyBackground;
                        listViewItem.ToolTipText = message;
                    }
                    listViewEHSContracts.Items.Add(listViewItem);
                    // With Sorting set to Ascending, the ListView sorts items by their text, the
                    // first column, so the displayed order follows company or folder name rather
                    // than the LINQ order above.
                    listViewEHSContracts.Sorting = SortOrder.Ascending;
                }
            } catch (Exception ex) {
                ExtendedMessageBox.Exception(ex, this);
            } finally {
                Cursor.Current = Cursors.Default;
            }
            // Switches the right-hand area to the contract panel and hides the other panels. The
            // save-and-print button appears only when a card printer name is set and a contract
            // member card template id is positive.
            textBoxEHSNote.Text = string.Empty;
            panelVisitor.Visible = false;
            panelAPSKey.Visible = false;
            panelResident.Visible = false;
            panelEHSContainer.Visible = true;
            panelCardPrint.Visible = false;
            buttonContractSaveAndPrint.Visible = ((_cardPrinterName != string.Empty) & (_cardTemplateContractMemberId > 0));
        }

        /// <summary>
        /// Clearing the members and calling the member handler first disables the member buttons
        /// and blanks the portrait, so the view stays consistent even when no contract is then
        /// shown.
        /// </summary>
        private void listViewEHSContracts_SelectedIndexChanged(object sender, EventArgs e) {
            listViewEHSContractMembers.Items.Clear();
            listViewEHSContractMembers_SelectedIndexChanged(sender, e);
            if (listViewEHSContracts.SelectedItems.Count == 1 && listViewEHSContracts.SelectedItems[0].BackColor != APSColors.GreyBackground) {
                // All non-deleted cards are loaded once and matched to each member's person,
                // rather than querying cards per person; the matched list is stored in the
                // person's Tag.
                IDCardCollection cards = _database.LoadIDCardCollection(deleted: false);
                EHSContract contract = (EHSContract)listViewEHSContracts.SelectedItems[0].Tag;
                List<EHSContractMember> members = new List<EHSContractMember>();
                foreach (Link id_Member in contract.Id_MemberList) {
                    EHSContractMember contractMember = _database.EHSContractMemberLoad(new Relationship(contract.Id, id_Member.Id));
                    IDPerson presentPerson = _database.GetIDPerson(contractMember.Id_Person);
                    List<IDCard> personCards = new List<IDCard>();
                    foreach (IDCard card in cards) {
                        if (card.IDPerson == presentPerson.Id) {
                            personCards.Add(card);
                        }
                    }
                    presentPerson.Tag = personCards;
                    contractMember.Tag = presentPerson;
                    members.Add(contractMember);
                }
                // Members are ordered by the person's string form, which is also the text of the
                // first column.
                members = (from x in members
                           orderby x.Tag.ToString()
                           select x).ToList();
                foreach (EHSContractMember member in members) {
                    string activities = string.Empty;
                    string toolTip = string.Empty;
                    bool qualified = true;
                    IDPerson person = (IDPerson)member.Tag;
                    List<IDCard> cardsAssignedToPerson = (List<IDCard>)person.Tag;
                    List<EHSAppliedTraining> appliedTrainings = new List<EHSAppliedTraining>();
                    List<EHSWork> missingQualifications = new List<EHSWork>();
                    // Only the person's valid applied trainings count toward qualification.
                    List<int> idList = _database.EHSAppliedTrainingGetIdList_idPerson(deleted: false, valid: true, person.Id);
                    List<EHSTraining> missingTrainings = new List<EHSTraining>();
                    foreach (int trainingId in idList) {
                        appliedTrainings.Add(_database.EHSAppliedTrainingLoad(trainingId));
                    }
                    toolTip = string.Empty;
                    activities = string.Empty;
                    // A member is qualified only if, for every work of the contract, each training
                    // linked to that work appears among the person's applied trainings. Every
                    // missing training is recorded once, since duplicates are rejected by id.
                    foreach (Link workLink in contract.Id_EHSWorkList) {
                        EHSWork work = _database.EHSWorkLoad(workLink.Id);
                        work.Id_EHSTrainingList = _database.EHSWork_EHSTrainingLoad_idWork(work.Id);
                        bool trained = true;
                        foreach (Link trainingLink in work.Id_EHSTrainingList) {
                            if (appliedTrainings.Find((EHSAppliedTraining q) => q.Id_EHSTraining == trainingLink.Id) == null) {
                                trained = false;
                                if (missingTrainings.Find((EHSTraining x) => x.Id == trainingLink.Id) == null) {
                                    missingTrainings.Add(_database.EHSTrainingLoad(trainingLink.Id));
                                }
                            }
                        }
                        if (!trained) {
                            missingQualifications.Add(work);
                            qualified = false;
                        }
                    }
                    // For an unqualified member the tooltip has two lines: the unmet works, then
                    // the missing trainings sorted by name, each with its expiry date when the
                    // training's Tag holds one. Both lists hold at least one entry here, so
                    // trimming the trailing ", " is always in range.
                    if (qualified) {
                        toolTip = string.Empty;
                    } else {
                        activities = rsUnableToDoActitities;
                        missingQualifications = (from x in missingQualifications
                                                 orderby x.Name
                                                 select x).ToList();
                        foreach (EHSWork missingWork in missingQualifications) {
                            activities = activities + missingWork.Name + ", ";
                        }
                        activities = activities.Substring(0, activities.Length - 2);
                        toolTip = activities + "\r\n" + rsMissingQualifications;
                        missingTrainings = (from x in missingTrainings
                                            orderby x.Name
                                            select x).ToList();
                        foreach (EHSTraining missingTraining in missingTrainings) {
                            if (missingTraining.Tag == null) {
                                toolTip = toolTip + missingTraining.Name + ", ";
                            } else {
                                toolTip = toolTip + missingTraining.Name + " " + string.Format(rsValidOnlyUntil, ((DateTime)missingTraining.Tag).ToShortDateString()) + ", ";
                            }
                        }
                        toolTip = toolTip.Substring(0, toolTip.Length - 2);
                    }
                    // Statuses are decided in priority order. Missing qualification overrides
                    // everything. A member who has neither entered nor left is outside, or out of
                    // validity once the end time has passed. Otherwise, a member with cards is
                    // inside working, or out of validity, when a positive area id is found, and
                    // inside with no rights solving when it is not. A member without cards is
                    // inside with no card.
                    EHSContractMember.EHSContractMemberStatus status = EHSContractMember.EHSContractMemberStatus.UNDEFINED;
                    if (!qualified) {
                        status = EHSContractMember.EHSContractMemberStatus.QUALIFICATION_NOT_FULFILED;
                    } else if (!member.Entered && !member.Left) {
                        if (DateTime.Now > member.To) {
                            status = EHSContractMember.EHSContractMemberStatus.OUT_OF_VALIDITY;
                        } else {
                            status = EHSContractMember.EHSContractMemberStatus.OUT_SIDE;
                        }
                    } else if (cardsAssignedToPerson.Count > 0) {
                        if (_database.GetPresentPersonAreaIdNoRightsSolving(member.Id_Person) > 0) {
                            if (DateTime.Now > member.To) {
                                status = EHSContractMember.EHSContractMemberStatus.INSIDE_WORKS_OUT_OF_VALIDITY;
                            } else {
                                status = EHSContractMember.EHSContractMemberStatus.INSIDE_WORKS;
                            }
                        } else {
                            status = EHSContractMember.EHSContractMemberStatus.INSIDE_NO_RIGHTS_SOLVING;
                        }
                    } else {
                        status = EHSContractMember.EHSContractMemberStatus.INSIDE_NO_CARD;
                    }
                    // Tag2 keeps the computed status next to the member, and the row colour is
                    // derived from the same value.
                    member.Tag2 = status;
                    ListViewItem listViewItem = new ListViewItem(person.ToString());
                    listViewItem.SubItems.Add(member.From.ToShortDateString());
                    listViewItem.SubItems.Add(member.To.ToShortDateString());
                    listViewItem.SubItems.Add(EHSContractMember.GetEHSStatusString(status));
                    listViewItem.SubItems.Add(cardsAssignedToPerson.Count.ToString());
                    listViewItem.ToolTipText = toolTip;
                    listViewItem.Tag = member;
                    listViewItem.BackColor = GetMemberBackColor(status);
                    listViewEHSContractMembers.Items.Add(listViewItem);
                }
            }
        }

        /// <summary>
        /// Maps a member status to a row colour; out of validity, inside but out of validity, and
        /// inside with no rights solving all share light orange, and UNDEFINED or any unlisted
        /// value falls to white.
        /// </summary>
        private Color GetMemberBackColor(EHSContractMember.EHSContractMemberStatus status) {
            switch (status) {
                case EHSContractMember.EHSContractMemberStatus.OUT_OF_VALIDITY:
                    return APSColors.LightOrange;
                case EHSContractMember.EHSContractMemberStatus.INSIDE_NO_CARD:
                    return APSColors.GreyBackground;
                case EHSContractMember.EHSContractMemberStatus.QUALIFICATION_NOT_FULFILED:
                    return APSColors.MiddleRed;
                case EHSContractMember.EHSContractMemberStatus.INSIDE_WORKS:
                    return APSColors.Information;
                case EHSContractMember.EHSContractMemberStatus.INSIDE_WORKS_OUT_OF_VALIDITY:
                    return APSColors.LightOrange;
                case EHSContractMember.EHSContractMemberStatus.OUT_SIDE:
                    return APSColors.MiddleGreen;
                case EHSContractMember.EHSContractMemberStatus.INSIDE_NO_RIGHTS_SOLVING:
                    return APSColors.LightOrange;
                case EHSContractMember.EHSContractMemberStatus.UNDEFINED:
                default:
                    return Color.White;
            }
        }

        /// <summary>
        /// The member action buttons are enabled only for exactly one selected member. With no
        /// selection or several, the portrait is cleared and a border is drawn as an empty frame.
        /// </summary>
        private void listViewEHSContractMembers_SelectedIndexChanged(object sender, EventArgs e) {
            buttonEHSIssueCardSave.Enabled = (listViewEHSContractMembers.SelectedItems.Count == 1);
            buttonContractSaveAndPrint.Enabled = (listViewEHSContractMembers.SelectedItems.Count == 1);
            buttonEHSApplyTraining.Enabled = (listViewEHSContractMembers.SelectedItems.Count == 1);
            buttonEHSTakePicture.Enabled = (listViewEHSContractMembers.SelectedItems.Count == 1);
            buttonEHSCards.Enabled = (listViewEHSContractMembers.SelectedItems.Count == 1);
            if (listViewEHSContractMembers.SelectedItems.Count == 1) {
                EHSContractMember member = (EHSContractMember)listViewEHSContractMembers.SelectedItems[0].Tag;
                IDPerson person = _database.GetIDPerson(member.Id_Person);
                if (person.Portrait != null) {
                    Bitmap image = new Bitmap(new MemoryStream(person.Portrait));
                    pictureBoxEHSPortrait.Image = image;
                    pictureBoxEHSPortrait.Tag = null;
                    pictureBoxEHSPortrait.BorderStyle = BorderStyle.None;
                } else {
                    pictureBoxEHSPortrait.Image = null;
                    pictureBoxEHSPortrait.BorderStyle = BorderStyle.FixedSingle;
                }
                // The date and time pickers each take the full From and To values, so together
                // they show both the date and the time.
                dateTimePickerEHSValidFromDate.Value = member.From;
                dateTimePickerEHSValidFromTime.Value = member.From;
                dateTimePickerEHSValidToDate.Value = member.To;
                dateTimePickerEHSValidToTime.Value = member.To;
            } else {
                pictureBoxEHSPortrait.Image = null;
                pictureBoxEHSPortrait.BorderStyle = BorderStyle.FixedSingle;
            }
        }

        /// <summary>
        /// Each time the combo box gets focus, it is refilled with unassigned cards from
        /// LoadUnassignedCardsWithFlag(2), so cards assigned meanwhile disappear. An editable combo
        /// box starts with empty text; a fixed list preselects its first card when one exists.
        /// </summary>
        private void comboBoxEHSCard_Enter(object sender, EventArgs e) {
            try {
                Cursor.Current = Cursors.WaitCursor;
                comboBoxEHSCard.BeginUpdate();
                comboBoxEHSCard.Items.Clear();
                IDCardCollection cards = _database.LoadUnassignedCardsWithFlag(2);
                for (int i = 0; i < cards.Count; i++) {
                    comboBoxEHSCard.Items.Add(cards[i]);
                }
                comboBoxEHSCard.EndUpdate();
                if (comboBoxEHSCard.DropDownStyle == ComboBoxStyle.DropDown) {
                    comboBoxEHSCard.Text = string.Empty;
                } else if (comboBoxEHSCard.Items.Count > 0) {
                    comboBoxEHSCard.SelectedIndex = 0;
                }
                Cursor.Current = Cursors.Default;
            } catch (Exception ex) {
                ExtendedMessageBox.Exception(ex, this);
            }
        }

        private void buttonEHSIssueCardSave_Click(object sender, EventArgs e) {
            SaveContractMember();
        }

        #endregion EHS - koordinátor
    }
}
