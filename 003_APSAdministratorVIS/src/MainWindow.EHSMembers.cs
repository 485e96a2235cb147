/*
 * Handles EHS contract-member check-in, the tooltips and refresh of the EHS lists, portraits,
 * training records, rented items and card printing for the main window. SaveContractMember checks
 * the selected card and member, takes the card expiry from the contract's required trainings, and
 * saves the person, card, access groups, archive rows and member status. It then calls
 * buttonRefresh_Click, which reloads the contracts and reselects the rows that were selected
 * before. The save-and-print handlers read the card code before saving and hand it to PrintCard.
 * PrintCard picks a template from the person's folder, loads it into _canvas and prints through
 * doc_PrintPage. State is shared through CurrentPerson, _database and the _pr* and _cardTemplate*
 * fields.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Timers;
using System.Windows.Forms;
using APS400nAdministrator.Core;
using APS400nAdministrator.Database;
using APS400nAdministrator.Utils;
using APSAdministrator.Controls;
using APSAdministrator.Dialogs;
using APSAdministrator.GT.Database;
using TF.Winform.Translations;
using TranslationManager = TF.Winform.Translations.TranslationManager;

namespace APSAdministrator.VIS
{
    public partial class MainWindow : System.Windows.Forms.Form, ITranslatable
    {
        #region EHS

        /// <summary>
        /// Save contract member to database.
        /// </summary>
        /// <returns>
        /// True if contract memeber has been saved successfuly, false otherwise.
        /// </returns>
        private bool SaveContractMember()
        {
        	// Keeps the exception from the main save block, so the method can return false after
        	// the catch and skip the form reset and the refresh.
        	Exception e = null;

        	// A card must be chosen before anything else; the combo gets focus so the user can
        	// pick one.
        	if (comboBoxEHSCard.SelectedItem == null)
			{
				ExtendedMessageBox.Warning(rsNoCard, this);
		    	comboBoxEHSCard.Select();
        		return false;
			}

        	EHSContractMember member;
        	// With no selected member row, SelectedItems[0] throws and the save ends quietly with
        	// false.
        	try
    		{
        		member = (EHSContractMember)listViewEHSContractMembers.SelectedItems[0].Tag;
        	}
        	catch
        	{
        		return false;
        	}

        	// Tag2 holds the member status. LateIssue, MissingQualification and PresentedLate stop
        	// the save. Present only warns and then breaks, so check-in goes on. Any other status
        	// passes with no message.
        	switch ((EHSContractMember.EHSContractMemberStatus)member.Tag2)
			{
				case EHSContractMember.EHSContractMemberStatus.LateIssue:
					ExtendedMessageBox.Warning(rsLateIssue, this);
					return false;

				case EHSContractMember.EHSContractMemberStatus.MissingQualification:
					// The selected row's tooltip text is appended to the missing-qualification
					// warning.
					ExtendedMessageBox.Warning(
						rsMissingQualificationIssue + listViewEHSContractMembers.SelectedItems[0].ToolTipText, this);
					return false;

				case EHSContractMember.EHSContractMemberStatus.Present:
					ExtendedMessageBox.Warning(rsPresentIssue, this);
					break;

				case EHSContractMember.EHSContractMemberStatus.PresentedLate:
					ExtendedMessageBox.Warning(rsPresentLateIssue, this);
					return false;
			}

			// CurrentPerson is replaced by the member's person, and every later step of the save
			// reads it.
			CurrentPerson = _database.GetIDPerson(member.Id_Person);

			EHSContract selectedContract;
			try
			{
				selectedContract = (EHSContract)listViewEHSContracts.SelectedItems[0].Tag;
			}
			catch
			{
				return false;
			}

			// Before assigning another card, the person's assigned cards are listed. The question
			// is asked only when at least one of them is a visitor card.
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				IDCardCollection presentCards = _database.LoadAssignedIDCardCollection(CurrentPerson);
				int assignedVisitorCardCount = 0;
				string strikeout = string.Empty;
				foreach (IDCard card in presentCards)
				{
					if (card.Visitors)
					{
						// The first visitor card is prefixed by a newline and dash, later ones by
						// a comma first, so cards A and B give "\r\n- A,\r\n- B".
						strikeout += (assignedVisitorCardCount == 0 ? "\r\n- " : ",\r\n- ") + card.Text;
						++assignedVisitorCardCount;
					}
				}
				// The count passed to the format is presentCards.Count, which covers every
				// assigned card, not only the listed visitor cards.
				strikeout =
					string.Format(rsVisitorCardsAlreadyAssigned, presentCards.Count)
					+ strikeout + ".\r\n"
					+ rsDoYouWantToAssignNextCard;
				// The wait cursor is reset before the question box is shown.
				Cursor.Current = Cursors.Default;
				if (assignedVisitorCardCount > 0
					&& ExtendedMessageBox.Question(strikeout, this) != DialogResult.Yes)
				{
					return false;
				}
			}
			catch (Exception exc)
			{
				ExtendedMessageBox.Exception(exc, this);
				return false;
			}

        	IDCard card2 = comboBoxEHSCard.SelectedItem as IDCard;
			// Single needs exactly one route whose Id matches the contract's Id_Route, otherwise
			// it throws. This line is outside the try blocks, so such an exception leaves the
			// method.
			IDTrasa idTrasa = _database.LoadIDTrasaList(false).Single(x => x.Id == selectedContract.Id_Route);

			// The card is bound to the person only in memory here; SaveIDCard below stores it.
			card2.IDPerson = CurrentPerson.Id;
			CurrentPerson.PermissionValidFrom = member.From;

			// Try to find the most suitable EHS training as valid date.
			DateTime cardExp = DateTime.MaxValue;

			List<EHSAppliedTraining> appliedTrainings = new List<EHSAppliedTraining>();
			List<Link> contractEhsTrainings = new List<Link>();
			List<int> appliedTrainingIds = _database.EHSAppliedTrainingGetIdList_idPerson(false, true, CurrentPerson.Id);

			// Gathers the trainings required by every work linked to the contract, using each
			// relationship's IdLeft as the work id; a training already in the list by Id is
			// skipped.
			foreach (Relationship rel in _database.EHSWork_ContractLoad_Contract(member.Id_EHSContract))
			{
				foreach (Link l in _database.EHSWork_EHSTrainingLoad_idWork(rel.IdLeft))
				{
					if (contractEhsTrainings.Find(x => x.Id == l.Id) == null)
						contractEhsTrainings.Add(l);
				}
			}

			foreach (int id in appliedTrainingIds)
			{
				appliedTrainings.Add(_database.EHSAppliedTrainingLoad(id));
			}

			// Keeps the earliest ValidTo among the person's applied trainings that the contract
			// requires; applied trainings the contract doesn't need are ignored.
			foreach (EHSAppliedTraining train in appliedTrainings)
			{
				if (contractEhsTrainings.Find(x => x.Id == train.Id_EHSTraining) != null)
				{
					if (cardExp > train.ValidTo)
					{
						cardExp = train.ValidTo;
					}
				}
			}
			// The expiry is the earlier of member.To and cardExp. Example: To on day 30 with
			// matching trainings valid to days 15 and 60 gives day 15.
			CurrentPerson.CardExp = member.To < cardExp ? member.To : cardExp;

			try
			{
				// Outside standalone mode, a server status other than True brings a warning. For
				// an APS key card it also stops the key dialog below. The save itself goes on in
				// both cases.
				bool passAccessToServer = true;
				if (_database.GetSystemCombination() != IDDatabase.SystemCombination.Standalone
					&& APSServerStatus != TriState.True)
				{
					if (card2.APSKey)
					{
						ExtendedMessageBox.Warning(rsServerIsOfflineAndAPSKeyWarning, this);
						passAccessToServer = false;
					}
					else
					{
						ExtendedMessageBox.Warning(rsServerIsOfflineWarning, this);
					}
				}
				_database.SaveIDPerson(CurrentPerson);

				// ReleaseAccessGroups runs before the card is saved and before the route's groups
				// are attached in the loop below.
				_database.ReleaseAccessGroups(CurrentPerson);
				_database.SaveIDCard(card2);

				// For each group of the route, a group that fails to load is skipped. For a loaded
				// group, a database version below 13 throws, and the catch below returns false
				// after the person and card are already stored. UpdateAccessForPersonID runs on
				// every pass, loaded group or not.
				foreach (IDTrasaSkupina skup in idTrasa.Groups)
				{
					IDAccessGroup acg = _database.LoadIDAccessGroup(skup.IDSkupina);
					if (acg != null)
					{
    	                if (_database.Version < 13)
						    throw new Exception("Database upgrade required (min. version = 13).");
						_database.SaveIDPersonIDGroupRelation(CurrentPerson, acg);
						_database.SaveNavstevaIntoArchiv(CurrentPerson.Id, card2.Id, card2.Code, acg.HWController,
							1, 0, textBoxEHSNote.Text);
					}
					if (_database.Version >= 13)
					    _database.UpdateAccessForPersonID(CurrentPerson.Id);
				}

				Cursor.Current = Cursors.Default;
				// While the APS key dialog is open, the reader's OnCard handler is detached so
				// card reads don't reach _alcorReader_OnCard. The finally block reattaches it even
				// if the dialog throws.
				if (card2.APSKey)
				{
					if (passAccessToServer)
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

				_database.PathAssigned(CurrentPerson.Id, idTrasa.Id);

				// From version 19, one archive row is written when either _prUse or _prLocUse is
				// set; the _prLoc values win when both are set.
				if (_database.Version >= 19)
				{
					if (_prUse || _prLocUse)
					{
						if (_prLocUse)
						{
							_database.InsertArchiv2(_prLocSID, _prLocRID, card2.Code.ToString(),
								1, _prLocKey);
						}
						else
						{
							_database.InsertArchiv2(_prSID, _prRID, card2.Code.ToString(),
								1, _prKey);
						}
					}
				}

				// Presence is recorded only when _prArID is zero or more.
				if (_database.Version >= 19)
				{
					// save activity
					if (_prArID > -1)
					{
						_database.SavePresence(CurrentPerson.Id, _prArID);
					}
				}

				// The member is marked as entered and present and saved, then the row's status
				// text and colour are updated and the selection is cleared.
				member.Left = false;
				member.Entered = true;
				member.Tag2 = EHSContractMember.EHSContractMemberStatus.Present;
				_database.EHSContractMemberSave(member);
				listViewEHSContractMembers.SelectedItems[0].SubItems[3].Text =
					EHSContractMember.GetEHSStatusString((EHSContractMember.EHSContractMemberStatus)member.Tag2);
				listViewEHSContractMembers.SelectedItems[0].BackColor =
					GetMemberBackColor((EHSContractMember.EHSContractMemberStatus)member.Tag2);
				listViewEHSContractMembers.SelectedItems.Clear();

				// The contract item's Tag holds its current EHSContractStatus. When the contract
				// was created manually, the first check-in adds a Started status row under the
				// logged-in user and sends both contract mails.
				if (((EHSContractStatus)selectedContract.Tag).EHSStatus == EHSStatuses.CreatedManually)
				{
					EHSContractStatus status = new EHSContractStatus();
					status.DateTime = DateTime.Now;
					status.Description = string.Empty;
					status.Id_EHSContract = selectedContract.Id;
					status.Id_Person = _database.LoggedInUser.Id;
					status.EHSStatus = EHSStatuses.Started;

					_database.EHSContractStatusSave(status);
					Mailing.Mailing.EHSMail_ContractStarting(_database.ConnectionString, selectedContract.Id,
						_database.LoggedInUser.Id);
					Mailing.Mailing.EHSMail_ContractNearEnd(_database.ConnectionString, selectedContract.Id,
						_database.LoggedInUser.Id);
				}
			}
			catch (Exception exc)
			{
				e = exc;
				ExtendedMessageBox.Exception(exc, this);
			}

			if (e != null)
			{
				return false;
			}

			// The card combo and note are cleared only after a successful save.
			comboBoxEHSCard.Items.Clear();
			textBoxEHSNote.Clear();
			comboBoxEHSCard.Text = string.Empty;

			// Refresh lists and argument the selected row
			buttonRefresh_Click(this, EventArgs.Empty);

			return true;
		}

		/// <summary>
		/// Shows a row's tooltip for 3000 ms at the hovered subitem. The timer's Tag remembers the
		/// row, so moving within the same row doesn't reshow it until the timer has ticked and
		/// stopped.
		/// </summary>
		private void listViewEHSContracts_MouseMove(object sender, MouseEventArgs e)
		{
			ListViewItem item = listViewEHSContracts.GetItemAt(e.X, e.Y);
			ListViewHitTestInfo info = listViewEHSContracts.HitTest(e.X, e.Y);

			if (item != null && info.SubItem != null)
			{
				// for the same listview item do not display ToolTip
				if (timerToolTipEHSContracts.Tag != item || !timerToolTipEHSContracts.Enabled)
				{
					timerToolTipEHSContracts.Tag = item;
					timerToolTipEHSContracts.Start();
					toolTipEHSContracts.Show(item.ToolTipText, listViewEHSContracts, info.SubItem.Bounds.Location, 3000);
				}
			}
		}

		/// <summary>
		/// Same tooltip logic as the contracts list, using the members list's own timer and
		/// tooltip.
		/// </summary>
		private void listViewEHSContractMembers_MouseMove(object sender, MouseEventArgs e)
		{
			ListViewItem item = listViewEHSContractMembers.GetItemAt(e.X, e.Y);
			ListViewHitTestInfo info = listViewEHSContractMembers.HitTest(e.X, e.Y);

			if (item != null && info.SubItem != null)
			{
				// for the same listview item do not display ToolTip
				if (timerToolTipEHSContractMembers.Tag != item || !timerToolTipEHSContractMembers.Enabled)
				{
					timerToolTipEHSContractMembers.Tag = item;
					timerToolTipEHSContractMembers.Start();
					toolTipEHSContractMembers.Show(item.ToolTipText, listViewEHSContractMembers, info.SubItem.Bounds.Location, 3000);
				}
			}
		}

		private void timerToolTipEHSContracts_Tick(object sender, EventArgs e)
		{
			// Disabling the timer lets the next mouse move over the same row show the tooltip
			// again.
			timerToolTipEHSContracts.Enabled = false;
		}

		private void timerToolTipEHSContractMembers_Tick(object sender, EventArgs e)
		{
			timerToolTipEHSContractMembers.Enabled = false;
		}

		/// <summary>
		/// Remembers the selected contract id and the member's person id, each 0 unless exactly one
		/// row is selected. It then reloads the contracts through Contracts() and reselects the
		/// matching rows.
		/// </summary>
		private void buttonRefresh_Click(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;

			int id_EHSContract = 0;
			if (listViewEHSContracts.SelectedItems.Count == 1)
			{
				id_EHSContract = ((EHSContract)listViewEHSContracts.SelectedItems[0].Tag).Id;
			}

			int id_Person = 0;
			if (listViewEHSContractMembers.SelectedItems.Count == 1)
			{
				id_Person = ((EHSContractMember)listViewEHSContractMembers.SelectedItems[0].Tag).Id_Person;
			}

			Contracts();

			bool selected = false;
			if (id_EHSContract > 0)
			{
				foreach (ListViewItem li in listViewEHSContracts.Items)
				{
					if (((EHSContract)li.Tag).Id == id_EHSContract)
					{
						li.Selected = true;
						selected = true;
						break;
					}
				}
			}
			// When no contract was reselected, no selection event fires, so the handler is called
			// directly to update the dependent views.
			if (!selected)
			{
				listViewEHSContracts_SelectedIndexChanged(sender, EventArgs.Empty);
			}

			// Members are matched by Id_Person; selected is not set in this loop, so the member
			// handler below always runs.
			selected = false;
			if (id_EHSContract > 0)
			{
				foreach (ListViewItem li in listViewEHSContractMembers.Items)
				{
					if (((EHSContractMember)li.Tag).Id_Person == id_Person)
					{
						li.Selected = true;
						break;
					}
				}
			}
			if (!selected)
			{
				listViewEHSContractMembers_SelectedIndexChanged(sender, EventArgs.Empty);
			}

			// Save-and-print is shown only when a printer name and a contract-member template id
			// are both configured.
			buttonContractSaveAndPrint.Visible = _cardPrinterName != string.Empty && _cardTemplateContractMemberId > 0;

			Cursor.Current = Cursors.Default;
		}

		private void listViewPresentVisitors_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
			// Selecting in one present list clears the other, so only one present person is
			// selected; on the visitors side this applies only when _ehsUsed.
			if (_ehsUsed)
			{
				if (listViewPresentVisitors.SelectedItems.Count > 0)
				{
					listViewPresentContractMembers.SelectedItems.Clear();
				}
			}
		}

		private void listViewPresentContractMembers_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
			if (listViewPresentContractMembers.SelectedItems.Count > 0)
			{
				listViewPresentVisitors.SelectedItems.Clear();
			}
		}

		private void eHSStatusesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Hands fresh EHSContractStatus and EHSContractMember instances to the translation
			// manager.
			TranslationManager.Manager.Translate(new EHSContractStatus());
			TranslationManager.Manager.Translate(new EHSContractMember());
		}

		/// <summary>
		/// The person is loaded again after the dialog and only Portrait is copied over, so the
		/// dialog's other changes to the person are not saved here.
		/// </summary>
		private void buttonEHSTakePicture_Click(object sender, EventArgs e)
		{
			if (listViewEHSContractMembers.SelectedItems.Count == 1)
			{
				int id_Person = ((EHSContractMember)listViewEHSContractMembers.SelectedItems[0].Tag).Id_Person;

				IDPerson p = EditPortraitDlg.Edit(_database.GetIDPerson(id_Person), _database,
					pictureBoxEHSPortrait.Image, true, _attendantWorkplace, this);
				if (p != null)
				{
					IDPerson p1 = _database.GetIDPerson(id_Person);
					p1.Portrait = p.Portrait;
					_database.SaveIDPerson(p1);

					if (p1.Portrait != null)
					{
						// The stored bytes are decoded into the picture box. An empty portrait
						// gets a visible single border instead.
						var photo = new Bitmap(new System.IO.MemoryStream(p1.Portrait));
						pictureBoxEHSPortrait.Image = photo;
						pictureBoxEHSPortrait.Tag = null;
						pictureBoxEHSPortrait.BorderStyle = BorderStyle.None;
					}
					else
					{
						pictureBoxEHSPortrait.Image = null;
						pictureBoxEHSPortrait.BorderStyle = BorderStyle.FixedSingle;
					}
				}
			}
		}

		/// <summary>
		/// The dialog returns null on cancel. Each returned training is matched by Id_EHSTraining
		/// against the person's current ones: one match reuses its Id so the save updates it,
		/// several matches are all deleted and the new one saved with its own Id, and no match
		/// saves it as it is.
		/// </summary>
		private void buttonEHSApplyTraining_Click(object sender, EventArgs e)
		{
			if (listViewEHSContractMembers.SelectedItems.Count == 1)
			{
				int id_Person = ((EHSContractMember)listViewEHSContractMembers.SelectedItems[0].Tag).Id_Person;

				List<EHSAppliedTraining> appliedTrainings = ApplyEHSTrainingProlongDlg.Edit(_database.LoggedInUser, _database.GetIDPerson(id_Person), _database);
				if (appliedTrainings == null)
				{
					return;
				}

				List<EHSAppliedTraining> currentAppliedTrainings = new List<EHSAppliedTraining>();
				foreach (int eat_id in _database.EHSAppliedTrainingGetIdList_idPerson(false, true, id_Person))
				{
					currentAppliedTrainings.Add(_database.EHSAppliedTrainingLoad(eat_id));
				}

				/**
				 * Assign each EHSAppliedTraining we are saving now, its ID. 
				 */
				foreach (EHSAppliedTraining applied in appliedTrainings)
				{
					List<EHSAppliedTraining> currentTrainings = currentAppliedTrainings.Where(x => x.Id_EHSTraining == applied.Id_EHSTraining)
						.ToList();

					if (currentTrainings.Count != 0)
					{
						if (currentTrainings.Count == 1)
						{
							applied.Id = currentTrainings[0].Id;
						}
						else if (currentTrainings.Count > 1)
						{
							// delete all present trainings
							foreach (EHSAppliedTraining tr in currentTrainings)
							{
								_database.EHSAppliedTrainingDelete(tr.Id);
							}

							// and save as new with IDs = 0
						}
					}

					_database.EHSAppliedTrainingSave(applied);
				}

				// Refreshes the lists so the new training dates show.
				buttonRefresh_Click(sender, e);
			}
		}

		#endregion

		#region Visitors / Residents

		/// <summary>
		/// The resident photo item is enabled only with a current resident, no photo yet, and an
		/// administrator or resident photographer logged in. On the visitor panel it is always
		/// enabled.
		/// </summary>
		private void contextMenuStripPortrait_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (panelResident.Visible)
			{
				nastavitFotografiiToolStripMenuItem.Enabled =
					this.CurrentResident != null
					&& this.pictureBoxResidentPhoto.Image == null
					&& (this._database.LoggedInUser.IsAdministrator()
					|| this._database.LoggedInUser.IsVisResidentPhotographer);
			}
			else if (panelVisitor.Visible)
			{
				// for Admins and others having Visitors right
				nastavitFotografiiToolStripMenuItem.Enabled = true;
			}
		}

		/// <summary>
		/// A resident's portrait is saved to the database at once. A visitor's portrait is only set
		/// on CurrentPerson, which is created if null, and is not saved here.
		/// </summary>
		private void nastavitFotografiiToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			if (panelResident.Visible)
			{
				int id_Person = CurrentResident.Id;

				IDPerson p = EditPortraitDlg.Edit(_database.GetIDPerson(id_Person), _database,
					pictureBoxResidentPhoto.Image, true, _attendantWorkplace, this);
				if (p != null)
				{
					IDPerson p1 = _database.GetIDPerson(id_Person);
					p1.Portrait = p.Portrait;
					_database.SaveIDPerson(p1);

					if (p1.Portrait != null)
					{
						var photo = new Bitmap(new System.IO.MemoryStream(p1.Portrait));
						pictureBoxResidentPhoto.Image = photo;
						pictureBoxResidentPhoto.Tag = null;
						pictureBoxResidentPhoto.BorderStyle = BorderStyle.None;
					}
					else
					{
						pictureBoxResidentPhoto.Image = null;
						pictureBoxResidentPhoto.BorderStyle = BorderStyle.FixedSingle;
					}
				}
			}
			else if (panelVisitor.Visible)
			{
				if (CurrentPerson == null)
				{
					CurrentPerson = new IDPerson();
				}

				IDPerson p = EditPortraitDlg.Edit(CurrentPerson, _database,
					pictureBoxVisitorFoto.Image, true, _attendantWorkplace, this);
				if (p != null)
				{
					CurrentPerson.Portrait = p.Portrait;

					if (CurrentPerson.Portrait != null)
					{
						var photo = new Bitmap(new System.IO.MemoryStream(CurrentPerson.Portrait));
						pictureBoxVisitorFoto.Image = photo;
						pictureBoxVisitorFoto.Tag = null;
						pictureBoxVisitorFoto.BorderStyle = BorderStyle.None;
					}
					else
					{
						pictureBoxVisitorFoto.Image = null;
						pictureBoxVisitorFoto.BorderStyle = BorderStyle.FixedSingle;
					}
				}
			}
		}

		/// <summary>
		/// Offers the items loaded for owner id 0, filling in each one's type name. The chosen item
		/// is assigned to CurrentResident, saved, and added as a row.
		/// </summary>
		private void buttonRentItem_Click(object sender, EventArgs e)
		{
			List<IDProstredek> dp = _database.GetProstredkyByOsobaId(0);
			foreach (IDProstredek d in dp)
			{
				d.TypeText = _database.GetTypProstredku(d.Id_TypProstredku).Nazev;
			}
			IDProstredek pr = SelectRentableItemDlg.Select(dp);
			if (pr != null)
			{
				pr.Id_Osoba = CurrentResident.Id;
				_database.SaveProstredek(pr);
				ListViewItem li = new ListViewItem(pr.Nazev);
				li.SubItems.Add(pr.Popis);
				li.SubItems.Add(pr.TypeText);
				li.Tag = pr;
				listViewRentedItems.Items.Add(li);

				if (listViewRentedItems.SelectedItems.Count > 0)
				{
					listViewRentedItems.EnsureVisible(listViewRentedItems.SelectedItems[0].Index);
				}					
			}
		}

		/// <summary>
		/// After one confirmation for the whole selection, each item is freed by setting Id_Osoba
		/// to 0 and saved. The loop always takes the first selected row because Remove shrinks
		/// SelectedItems.
		/// </summary>
		private void buttonReturnItems_Click(object sender, EventArgs e)
		{
			if (listViewRentedItems.SelectedItems.Count > 0
				&& ExtendedMessageBox.Question(string.Format(rsReallyReturnItems, listViewRentedItems.SelectedItems.Count), this) == System.Windows.Forms.DialogResult.Yes)
			{
				while (listViewRentedItems.SelectedItems.Count > 0)
				{
					IDProstredek pr = (IDProstredek)listViewRentedItems.SelectedItems[0].Tag;
					pr.Id_Osoba = 0;
					_database.SaveProstredek(pr);
					listViewRentedItems.SelectedItems[0].Remove();
				}
			}
		}

		private void listViewRentedItems_SelectedIndexChanged(object sender, EventArgs e)
		{
			buttonReturnItems.Enabled = listViewRentedItems.SelectedItems.Count > 0;
		}

		#endregion

		#region Printing

		/// <summary>
		/// The card code is read before SaveContractMember, which clears the card combo. With no
		/// card selected the cast or access throws and the handler returns.
		/// </summary>
		private void buttonContractSaveAndPrint_Click(object sender, EventArgs e)
		{
			if (ExtendedMessageBox.Show(rsSaveAndPrint, TF.Winform.Translations.DiaText.QUESTION, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, true, false, false, this) == DialogResult.Yes)
			{
				IDCardCode code = null;
				try
				{
					code = ((IDCard)comboBoxEHSCard.SelectedItem).Code;
				}
				catch
				{
					return;
				}

				if (SaveContractMember())
				{
					PrintCard(code);
				}
			}
		}

		private void buttonVisitorSaveAndPrint_Click(object sender, EventArgs e)
		{
			if (ExtendedMessageBox.Show(rsSaveAndPrint, TF.Winform.Translations.DiaText.QUESTION, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, true, false, false, this) == DialogResult.Yes)
			{
				IDCardCode code = null;
				try
				{
					// The visitor card code is read before SaveVisitor runs.
					code = ((IDCard)comboBoxCards.SelectedItem).Code;
				}
				catch
				{
				}

				if (SaveVisitor())
				{
					PrintCard(code);
				}
			}
		}

		/// <summary>
		/// Values are powers of two, but PrintCard uses them as a single choice.
		/// </summary>
		enum PrintOptions
		{
			Resident = 1,
			ContractMember = 2,
			Visitor = 4
		}

		/// <summary>
		/// Only a card assigned to a person is printed. The template is Resident by default,
		/// ContractMember when the person's folder lies under the EHSContractorsRoot folder, and
		/// Visitor when it equals the Navstevy_Slozka folder; Visitor wins over ContractMember.
		/// </summary>
		private void PrintCard(IDCardCode code)
		{
			IDCard c = _database.FindCardCode(code.ToString());
			if (c != null && c.IDPerson != 0)
			{
				try
				{
					IDPerson p = _database.GetIDPerson(c.IDPerson);
					IDFolderCollection icol = _database.LoadIDStromCollection();

					PrintOptions printOption = PrintOptions.Resident;
					int rootEHS = (int)_database.ReadPromennaValue("EHSContractorsRoot", 0);
					if (rootEHS > 0)
					{
						if (icol.IsEHSSubFolder(p.IdFolder, rootEHS))
						{
							printOption = PrintOptions.ContractMember;
						}
					}
					if ((int)_database.ReadPromennaValue("Navstevy_Slozka") == p.IdFolder)
					{
						printOption = PrintOptions.Visitor;
					}

					APS400nAdministrator.Core.IDFile file = null;
					var gtDatabase = new GTDatabase(_database.ConnectionString, new GTGuard());

					bool properFileDoesntExist = false;

					switch (printOption)
					{
						case PrintOptions.ContractMember:
							if (_cardTemplateContractMemberId > 0)
								file = gtDatabase.GetFile(_cardTemplateContractMemberId);
							// A template id of 0 or less, a missing file or empty data all count
							// as no template.
							if (file == null || file.Data.Length == 0)
								properFileDoesntExist = true;
							break;
						case PrintOptions.Visitor:
							if (_cardTemplateVisitorId > 0)
								file = gtDatabase.GetFile(_cardTemplateVisitorId);
							if (file == null || file.Data.Length == 0)
								properFileDoesntExist = true;
							break;
						default:
							if (_cardTemplateResidentId > 0)
								file = gtDatabase.GetFile(_cardTemplateResidentId);
							if (file == null || file.Data.Length == 0)
								properFileDoesntExist = true;
							break;
					}

					if (!properFileDoesntExist)
					{
						// _prnCardID and _canvas are left set for doc_PrintPage, which draws the
						// page while pd.Print runs.
						_prnCardID = c.Id;
						_canvas = new APSAdministrator.CardDesigner.DesignerCanvas();
						try
						{
							var xDoc = new System.Xml.XmlDocument();
							string xmlString = Encoding.UTF8.GetString(file.Data);
							xDoc.LoadXml(xmlString);
							// The template is UTF-8 XML, and the first child of its root element
							// is given to the canvas. Any parse or load failure is treated as a
							// missing template.
							_canvas.LoadFromXml(xDoc.DocumentElement.FirstChild, _database.ConnectionString);
						}
						catch
						{
							properFileDoesntExist = true;
						}
					}

					// A missing template shows the message for that print option and stops before
					// printing.
					if (properFileDoesntExist)
					{
						switch (printOption)
						{
							case PrintOptions.ContractMember:
								ExtendedMessageBox.Show(rsNoCardTemplateForContractMembers, TF.Winform.Translations.DiaText.ERROR, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, true, false, false, this);
								break;
							case PrintOptions.Visitor:
								ExtendedMessageBox.Show(rsNoCardTemplateForVisitors, TF.Winform.Translations.DiaText.ERROR, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, true, false, false, this);
								break;
							default:
								ExtendedMessageBox.Show(rsNoCardTemplateForResidents, TF.Winform.Translations.DiaText.ERROR, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, true, false, false, this);
								break;
						}
						return;
					}

					System.Drawing.Printing.PrintDocument pd = new System.Drawing.Printing.PrintDocument();
					pd.PrinterSettings.PrinterName = _cardPrinterName;
					pd.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(doc_PrintPage);
					pd.Print();
				}
				catch (Exception ex)
				{
					// Any other failure while loading or printing is shown in a plain error box
					// rather than rethrown.
					System.Windows.Forms.MessageBox.Show(ex.Message, APS400nAdministrator.Utils.DiaText.Dictionary[APS400nAdministrator.Utils.DiaText.ERROR], MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		#endregion
	}
}
