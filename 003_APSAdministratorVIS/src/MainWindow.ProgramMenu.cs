/*
 * Manages the visitor-desk main window: it recolors the form to show whether the entered visitor,
 * personal document and resident are new, known, or edited, and it handles the program menu.
 * RefreshUI compares the form fields with CurrentPerson, CurrentDocument and CurrentResident and
 * paints each section blue (nothing entered, or matches the stored record) or orange (new or
 * edited). The settings handler reads every stored value into EditSystemConfigurationDlg inside a
 * try block. If any read fails, it shows the error and stops without opening the dialog. On OK it
 * writes the values back into the window's fields and the database, syncing lists by deleting
 * database entries missing from the edited lists and saving new or changed ones. The options
 * handler stops the micro reader and the presence thread, applies the new settings, rebuilds the
 * list headers and restarts both.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using APS400nAdministrator.Core;
using APS400nAdministrator.Database;
using APS400nAdministrator.Utils;

namespace APSAdministrator.VIS
{
	public partial class MainWindow : Form
	{
		#region Methods

		/// <summary>
		/// Recolors the visitor, document and resident sections, but does nothing while
		/// _allowRefreshUI is false. Blue with white text means nothing entered or the fields match
		/// the loaded record; orange with black text means a new record or an edited one.
		/// </summary>
		private void RefreshUI()
		{
			if (!_allowRefreshUI)
				return;

			if (CurrentPerson == null)
			{
				// With no CurrentPerson loaded, text in any one of the six fields means a visitor
				// is being typed in; only when all six are empty is the section shown as having no
				// visitor.
				if (textBoxLastName.Text == string.Empty && textBoxFirstName.Text == string.Empty && comboBoxTitle.Text == string.Empty && textBoxCompany.Text == string.Empty && textBoxEMail.Text == string.Empty && textBoxPhone.Text == string.Empty)
				{
					// Empty state: the label gets rsNoVisitor, with the same blue scheme as an
					// unchanged known visitor.
					labelVisitor.Text = rsNoVisitor;
					tableLayoutPanel1.BackColor = APSColors.MiddleBlue;
					labelVisitor.BackColor = Color.SteelBlue;
					labelVisitor.ForeColor = Color.White;
				}
				else
				{
					// Same orange scheme and label as a CurrentPerson whose Id is still 0.
					labelVisitor.Text = rsNewVisitor;
					labelVisitor.BackColor = APSColors.MiddleOrange;
					tableLayoutPanel1.BackColor = APSColors.LightOrange;
					labelVisitor.ForeColor = Color.Black;
				}
			}
			else if (CurrentPerson.Id == 0)
			{
				// A person object with Id 0 counts as new whatever the fields contain.
				labelVisitor.Text = rsNewVisitor;
				labelVisitor.BackColor = APSColors.MiddleOrange;
				tableLayoutPanel1.BackColor = APSColors.LightOrange;
				labelVisitor.ForeColor = Color.Black;
			}
			else if (textBoxLastName.Text == CurrentPerson.Family && textBoxFirstName.Text == CurrentPerson.Name && comboBoxTitle.Text == CurrentPerson.Title && textBoxCompany.Text == CurrentPerson.Workplace && textBoxEMail.Text == CurrentPerson.EMail && textBoxPhone.Text == CurrentPerson.Telephone)
			{
				// Reached only when all six fields equal the stored values under ordinary string
				// equality, so a change in case or one trailing space already counts as an edit.
				labelVisitor.Text = rsKnownVisitor;
				tableLayoutPanel1.BackColor = APSColors.MiddleBlue;
				labelVisitor.BackColor = Color.SteelBlue;
				labelVisitor.ForeColor = Color.White;
			}
			else
			{
				// Any difference in one of the six fields lands here, and rsChanged is appended in
				// parentheses to the known-visitor label.
				labelVisitor.Text = rsKnownVisitor + " (" + rsChanged + ")";
				tableLayoutPanel1.BackColor = APSColors.LightOrange;
				labelVisitor.BackColor = APSColors.MiddleOrange;
				labelVisitor.ForeColor = Color.Black;
			}

			// Only direct children of the table that are Panels take its color; panel19 is colored
			// explicitly as well.
			foreach (Control control in tableLayoutPanel1.Controls)
			{
				if (control is Panel)
					control.BackColor = tableLayoutPanel1.BackColor;
			}
			panel19.BackColor = tableLayoutPanel1.BackColor;

			// Without a loaded document, only the number box decides between "no document" and
			// "new document"; the type and state combos are not checked here.
			if (CurrentDocument == null)
			{
				if (textBoxPersonalDocumentNumber.Text == string.Empty)
				{
					labelPersonalDocuments.BackColor = Color.SteelBlue;
					tableLayoutPanel2.BackColor = APSColors.MiddleBlue;
					labelPersonalDocuments.ForeColor = Color.White;
					labelPersonalDocuments.Text = rsNoDocument;
				}
				else
				{
					labelPersonalDocuments.BackColor = APSColors.MiddleOrange;
					tableLayoutPanel2.BackColor = APSColors.LightOrange;
					labelPersonalDocuments.ForeColor = Color.Black;
					labelPersonalDocuments.Text = rsNewDocument;
				}
			}
			else if (CurrentDocument.Id == 0)
			{
				// As with the visitor, a document with Id 0 is always shown as new.
				labelPersonalDocuments.BackColor = APSColors.MiddleOrange;
				tableLayoutPanel2.BackColor = APSColors.LightOrange;
				labelPersonalDocuments.ForeColor = Color.Black;
				labelPersonalDocuments.Text = rsNewDocument;
			}
			else if (comboBoxPersonalDocumentType.SelectedItem != null && comboBoxPersonalDocumentIssuingState.SelectedItem != null && ((PersonalDocumentType)comboBoxPersonalDocumentType.SelectedItem).DocumentType == CurrentDocument.MRZPersonalDocumentType && ((PersonalDocumentIssuingState)comboBoxPersonalDocumentIssuingState.SelectedItem).StateCode == CurrentDocument.MRZPersonalDocumentIssuingState && CurrentDocument.Number == textBoxPersonalDocumentNumber.Text)
			{
				// Known and unchanged requires both combos to have a selection, and the selected
				// type code, state code and the typed number must all equal the stored document. A
				// missing selection drops to the changed branch.
				labelPersonalDocuments.BackColor = Color.SteelBlue;
				tableLayoutPanel2.BackColor = APSColors.MiddleBlue;
				labelPersonalDocuments.ForeColor = Color.White;
				labelPersonalDocuments.Text = rsKnownDocument;
			}
			else
			{
				labelPersonalDocuments.BackColor = APSColors.MiddleOrange;
				tableLayoutPanel2.BackColor = APSColors.LightOrange;
				labelPersonalDocuments.ForeColor = Color.Black;
				labelPersonalDocuments.Text = rsKnownDocument + " (" + rsChanged + ")";
				// Only the edited-document branch also clears the selection in
				// listViewAssignedDocuments.
				listViewAssignedDocuments.SelectedItems.Clear();
			}

			foreach (Control control in tableLayoutPanel2.Controls)
			{
				if (control is Panel)
					control.BackColor = tableLayoutPanel2.BackColor;
			}
			panel5.BackColor = tableLayoutPanel2.BackColor;
			panel20.BackColor = tableLayoutPanel2.BackColor;
			panel21.BackColor = tableLayoutPanel2.BackColor;
			panel22.BackColor = tableLayoutPanel2.BackColor;

			// The resident section depends only on whether CurrentResident is set, not on any
			// field edits. Its panels are listed one by one instead of being looped over.
			if (CurrentResident == null)
			{
				labelResident.BackColor = Color.SteelBlue;
				labelResident.ForeColor = Color.White;
				tableLayoutPanel4.BackColor = APSColors.MiddleBlue;
				panel38.BackColor = APSColors.MiddleBlue;
				panel49.BackColor = APSColors.MiddleBlue;
				panel42.BackColor = APSColors.MiddleBlue;
				panel40.BackColor = APSColors.MiddleBlue;
				panel43.BackColor = APSColors.MiddleBlue;
				panel44.BackColor = APSColors.MiddleBlue;
				panel45.BackColor = APSColors.MiddleBlue;
				panel50.BackColor = APSColors.MiddleBlue;
				panel51.BackColor = APSColors.MiddleBlue;
				panel52.BackColor = APSColors.MiddleBlue;
				panel70.BackColor = APSColors.MiddleBlue;
				panel69.BackColor = APSColors.MiddleBlue;
				panel68.BackColor = APSColors.MiddleBlue;
			}
			else
			{
				labelResident.BackColor = APSColors.MiddleOrange;
				labelResident.ForeColor = Color.Black;
				tableLayoutPanel4.BackColor = APSColors.LightOrange;
				panel38.BackColor = APSColors.LightOrange;
				panel49.BackColor = APSColors.LightOrange;
				panel42.BackColor = APSColors.LightOrange;
				panel40.BackColor = APSColors.LightOrange;
				panel43.BackColor = APSColors.LightOrange;
				panel44.BackColor = APSColors.LightOrange;
				panel45.BackColor = APSColors.LightOrange;
				panel50.BackColor = APSColors.LightOrange;
				panel51.BackColor = APSColors.LightOrange;
				panel52.BackColor = APSColors.LightOrange;
				panel70.BackColor = APSColors.LightOrange;
				panel69.BackColor = APSColors.LightOrange;
				panel68.BackColor = APSColors.LightOrange;
			}
		}

		#endregion

		/// <summary>
		/// The list is reloaded from the database each time the dropdown opens, so types or states
		/// saved through the settings dialog appear without restarting.
		/// </summary>
		private void comboBoxPersonalDocumentIssuingState_DropDown(object sender, EventArgs e)
		{
			comboBoxPersonalDocumentIssuingState.DataSource = _database.GetPersonalDocumentIssuingStates(false);
		}

		private void comboBoxPersonalDocumentType_DropDown(object sender, EventArgs e)
		{
			comboBoxPersonalDocumentType.DataSource = _database.GetPersonalDocumentTypes(false);
		}

		private void buttonNewVIsit_Click(object sender, EventArgs e)
		{
			NewVisitor();
		}

		#region Procedura (základní fce tlačítka se seznamem příkazů)

		/// <summary>
		/// Opens the file menu directly under the button, at its left edge and at a y offset equal
		/// to the button's height.
		/// </summary>
		private void buttonProgram_Click(object sender, EventArgs e)
		{
			contextMenuStripFile.Show(buttonProgram, 0, buttonProgram.Height);
		}

		private void toolStripMenuItemClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void toolStripMenuItemChangeSQLServer_Click(object sender, EventArgs e)
		{
			// The flag is set only when the user answers Yes, and it is set before Close() so it
			// is already true while the form closes.
			if (Dialogs.ExtendedMessageBox.Question(rsChangeServer1 + " " + rsChangeServer2, this) == DialogResult.Yes)
			{
				_changeSQLServer = true;
				Close();
			}
		}

		/// <summary>
		/// Works in three phases: load every setting into the dialog, show it, and on OK persist
		/// the edited values. A failure while loading returns before the dialog is shown.
		/// </summary>
		private void toolStripMenuItemSetting_Click(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;

			EditSystemConfigurationDlg dialog = new EditSystemConfigurationDlg(this);
			Exception ex = null;

			try
			{
				Cursor.Current = Cursors.WaitCursor;
				dialog.Database = _database;
				// Stored values are read with a default. Boolean options are kept as ints, and
				// only the value 1 becomes true.
				dialog.SelectedStromItem = _database.LoadIDStromItem((int)_database.ReadPromennaValue("Navstevy_Slozka", 0));
				dialog.Trasy = _database.LoadIDTrasaList(false);
				dialog.ExitEvents = _database.LoadVISExitEventRules();
				dialog.PersonalDocumentTypes = _database.GetPersonalDocumentTypes(false);
				dialog.PersonalDocumentIssuingStates = _database.GetPersonalDocumentIssuingStates(false);
				dialog.EnterCardIdFromKeyboardEnabled = ((int)_database.ReadPromennaValue("Navstevy_Klavesnice", 0) == 1);
				dialog.RequirePersonalDocumentWhenAssigningSpareCard = ((int)_database.ReadPromennaValue("Navstevy_PD_Required", 0) == 1);
				dialog.EnableResidentsCardsRelease = ((int)_database.ReadPromennaValue("Navstevy_ResidentCR", 0) == 1);
				dialog.EnableResidentsPresenceSetting = ((int)_database.ReadPromennaValue("Navstevy_ResidentPR", 0) == 1);
				dialog.EnablePINSettingForVisitors = ((int)_database.ReadPromennaValue("Navstevy_VisitorPIN", 0) == 1);
				// The area ids fall back to the window's current _prArID and _orArID when nothing
				// is stored.
				dialog.IdAreaWhenCardIssued = (int)_database.ReadPromennaValue("Navstevy_OblastPR", _prArID);
				dialog.IdAreaWhenCardReturned = (int)_database.ReadPromennaValue("Navstevy_OblastOR", _orArID);
				dialog.EnableExpirationTimeSetting = ((int)_database.ReadPromennaValue("Navstevy_ExpiraceCas", 0) == 1);
				// Unlike the other flags, expiration defaults to 1, so it is on when no value is
				// stored.
				dialog.EnableExpiration = ((int)_database.ReadPromennaValue("Navstevy_Expirace", 1) == 1);
				// Runs the dialog's checkbox handler once by hand, so the dialog state derived
				// from EnableExpiration is applied before the dialog is shown.
				dialog.checkBoxEnableExpiration_CheckedChanged(dialog, EventArgs.Empty);

				// Operator event assignments are loaded only for database version above 38. Each
				// operator gets an entry, even one with no assigned events.
				if (_database.Version > 38)
				{
					var assignedUserEvents = new Dictionary<IDPerson, List<AssignedUserEvent>>();
					foreach (var person in _database.LoadVisOperators())
					{
						assignedUserEvents.Add(person, new List<AssignedUserEvent>());
						foreach (var assignedEvent in _database.GetAssignedUserEvents(person))
						{
							assignedUserEvents[person].Add(assignedEvent);
						}
					}
					dialog.AssignedUserEvents = assignedUserEvents;
				}
				Cursor.Current = Cursors.Default;
			}
			catch (Exception fex)
			{
				ex = fex;
				Dialogs.ExtendedMessageBox.Exception(fex, this);
			}

			if (ex != null)
				return;

			// Event-on-registration and event-on-release settings exist only from version 19. They
			// are filled from the window's current fields rather than read from the database here.
			if (_database.Version >= 19)
			{
				dialog.Controllers = _database.LoadIDControllerCollection();
				dialog.Modules = _database.LoadIDModuleDefinitionCollection();
				dialog.SaveEventOnRegistrationUse = _prUse;
				dialog.SaveEventOnRegistrationSID = _prSID;
				dialog.SaveEventOnRegistrationRID = _prRID;
				dialog.SaveEventOnRegistrationKey = _prKey;
				dialog.SaveEventOnReleaseUse = _orUse;
				dialog.SaveEventOnReleaseSID = _orSID;
				dialog.SaveEventOnReleaseRID = _orRID;
				dialog.SaveEventOnReleaseKey = _orKey;
			}

			Cursor.Current = Cursors.Default;
			// After OK, each setting is copied into its window field first and then saved, with
			// flags stored as 1 or 0.
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				try
				{
					Cursor.Current = Cursors.WaitCursor;
					_visStromItem = dialog.SelectedStromItem;

					if (_visStromItem != null)
					{
						_database.SavePromennaValue("Navstevy_Slozka", _visStromItem.Id);
					}

					_enterCardIdFromKeyboardEnabled = dialog.EnterCardIdFromKeyboardEnabled;
					_database.SavePromennaValue("Navstevy_Klavesnice", _enterCardIdFromKeyboardEnabled ? 1 : 0);
					// Keyboard entry makes the cards combo editable (DropDown); otherwise it is
					// DropDownList. The resident and EHS card combos copy the same style.
					if (_enterCardIdFromKeyboardEnabled)
						comboBoxCards.DropDownStyle = ComboBoxStyle.DropDown;
					else
						comboBoxCards.DropDownStyle = ComboBoxStyle.DropDownList;

					comboBoxResidentAccessCard.DropDownStyle = comboBoxCards.DropDownStyle;
					comboBoxEHSCard.DropDownStyle = comboBoxCards.DropDownStyle;

					_requirePersonalDocumentWhenAssigningSpareCard = dialog.RequirePersonalDocumentWhenAssigningSpareCard;
					_database.SavePromennaValue("Navstevy_PD_Required", _requirePersonalDocumentWhenAssigningSpareCard ? 1 : 0);
					_enableResidentsCardsRelease = dialog.EnableResidentsCardsRelease;
					_enableResidentsPresenceSetting = dialog.EnableResidentsPresenceSetting;
					_enablePINSettingForVisitors = dialog.EnablePINSettingForVisitors;
					_database.SavePromennaValue("Navstevy_ResidentCR", _enableResidentsCardsRelease ? 1 : 0);
					_database.SavePromennaValue("Navstevy_ResidentPR", _enableResidentsPresenceSetting ? 1 : 0);
					_database.SavePromennaValue("Navstevy_VisitorPIN", _enablePINSettingForVisitors ? 1 : 0);
					_prArID = dialog.IdAreaWhenCardIssued;
					_orArID = dialog.IdAreaWhenCardReturned;
					_database.SavePromennaValue("Navstevy_OblastPR", _prArID);
					_database.SavePromennaValue("Navstevy_OblastOR", _orArID);

					// The release-cards and resident-area buttons are enabled only while a
					// resident is loaded, and then each follows its own option.
					if (CurrentResident != null)
					{
						buttonReleaseCards.Enabled = _enableResidentsCardsRelease;
						buttonSetResidentArea.Enabled = _enableResidentsPresenceSetting;
					}
					else
					{
						buttonReleaseCards.Enabled = false;
						buttonSetResidentArea.Enabled = false;
					}

					_enableExpirationTimeSetting = dialog.EnableExpirationTimeSetting;
					_enableExpiration = dialog.EnableExpiration;
					_database.SavePromennaValue("Navstevy_ExpiraceCas", _enableExpirationTimeSetting ? 1 : 0);
					_database.SavePromennaValue("Navstevy_Expirace", _enableExpiration ? 1 : 0);

					// The PIN row is shown by giving row 3 a height of 30 and hidden by collapsing
					// it to 0.
					if (_enablePINSettingForVisitors)
					{
						tableLayoutPanel3.RowStyles[3].Height = 30;
						labelVisitorPIN.Visible = true;
						textBoxVisitorPIN.Visible = true;
					}
					else
					{
						tableLayoutPanel3.RowStyles[3].Height = 0;
						labelVisitorPIN.Visible = false;
						textBoxVisitorPIN.Visible = false;
					}

					// Row 2 stays visible when either the PIN option or the expiration-time option
					// is on.
					if (_enablePINSettingForVisitors || _enableExpirationTimeSetting)
					{
						tableLayoutPanel3.RowStyles[2].Height = 30;
					}
					else
					{
						tableLayoutPanel3.RowStyles[2].Height = 0;
					}

					dateTimePickerCardExpirationDate.Enabled = _enableExpiration;

					// When the time picker is shown, it is enabled by the same expiration flag as
					// the date picker.
					if (_enableExpirationTimeSetting)
					{
						dateTimePickerCardExpirationTime.Visible = true;
						dateTimePickerCardExpirationTime.Enabled = _enableExpiration;
					}
					else
					{
						dateTimePickerCardExpirationTime.Visible = false;
					}

					// The routes are synced against a fresh database copy. Every route from the
					// dialog is saved and its match removed from the old list, and whatever
					// remains is deleted. Example: database {1,2,3}, dialog {1,3,new} saves 1, 3
					// and the new one, then deletes 2.
					IDTrasaList oldTrasyList = _database.LoadIDTrasaList(false);

					foreach (IDTrasa trasa in dialog.Trasy)
					{
						IDTrasa oldTrasa = oldTrasyList.ContainsTrasaId(trasa.Id);
						if (oldTrasa != null)
							oldTrasyList.Remove(oldTrasa);

						_database.SaveIDTrasa(trasa);
					}

					foreach (IDTrasa trasa in oldTrasyList)
					{
						_database.DeleteIDTrasa(trasa);
					}

					// Exit rules are matched by CompareTo equal to 0. An old rule with no equal in
					// the new list is deleted, and a new rule is saved only if it is marked
					// Changed.
					List<EventRuleArg> oldExitEvets = _database.LoadVISExitEventRules();
					List<EventRuleArg> newExitEvents = dialog.ExitEvents;

					foreach (EventRuleArg fnovy in newExitEvents)
					{
						for (int ifakt = 0; ifakt < oldExitEvets.Count; ifakt++)
						{
							if (fnovy.CompareTo(oldExitEvets[ifakt]) == 0)
							{
								oldExitEvets.RemoveAt(ifakt);
								ifakt--;
								break;
							}
						}
					}

					foreach (EventRuleArg fstaryprvek in oldExitEvets)
					{
						_database.DeleteVISExitEventRuleArg(fstaryprvek);
					}

					foreach (EventRuleArg fnovyprvek in newExitEvents)
					{
						if (fnovyprvek.Changed)
							_database.SaveVISExitEventRule(fnovyprvek);
					}

					if (_database.Version >= 19)
					{
						_prUse = dialog.SaveEventOnRegistrationUse;
						_prSID = dialog.SaveEventOnRegistrationSID;
						_prRID = dialog.SaveEventOnRegistrationRID;
						_prKey = dialog.SaveEventOnRegistrationKey;

						// The use flags are stored as 1 or 0. _spareCardsQueryInterval is also
						// saved here, although this method does not change it.
						if (_prUse)
						{
							_database.SavePromennaValue("Navstevy_PR_U", 1);
						}
						else
						{
							_database.SavePromennaValue("Navstevy_PR_U", 0);
						}

						_database.SavePromennaValue("Navstevy_PR_SID", _prSID);
						_database.SavePromennaValue("Navstevy_PR_RID", _prRID);
						_database.SavePromennaValue("Navstevy_PR_Key", _prKey);

						_orUse = dialog.SaveEventOnReleaseUse;
						_orSID = dialog.SaveEventOnReleaseSID;
						_orRID = dialog.SaveEventOnReleaseRID;
						_orKey = dialog.SaveEventOnReleaseKey;

						if (_orUse)
						{
							_database.SavePromennaValue("Navstevy_OR_U", 1);
						}
						else
						{
							_database.SavePromennaValue("Navstevy_OR_U", 0);
						}

						_database.SavePromennaValue("Navstevy_OR_SID", _orSID);
						_database.SavePromennaValue("Navstevy_OR_RID", _orRID);
						_database.SavePromennaValue("Navstevy_OR_Key", _orKey);

						_database.SavePromennaValue("Navstevy_SCRI", _spareCardsQueryInterval);
					}

					// From version 38, document types are matched by DocumentType and issuing
					// states by StateCode. Database entries missing from the edited list are
					// deleted, and only entries marked Changed are saved.
					if (_database.Version >= 38)
					{
						List<PersonalDocumentType> oldDocTypes = _database.GetPersonalDocumentTypes(false);
						List<PersonalDocumentType> newDocTypes = dialog.PersonalDocumentTypes;

						for (int i = 0; i < oldDocTypes.Count; i++)
						{
							foreach (PersonalDocumentType newDocType in newDocTypes)
							{
								if (oldDocTypes[i].DocumentType == newDocType.DocumentType)
								{
									oldDocTypes.RemoveAt(i);
									i--;
									break;
								}
							}
						}

						foreach (PersonalDocumentType docType in oldDocTypes)
						{
							_database.Delete(docType);
						}

						foreach (PersonalDocumentType docType in newDocTypes)
						{
							if (docType.Changed)
								_database.Save(docType);
						}

						List<PersonalDocumentIssuingState> oldDocStates = _database.GetPersonalDocumentIssuingStates(false);
						List<PersonalDocumentIssuingState> newDocStates = dialog.PersonalDocumentIssuingStates;

						for (int i = 0; i < oldDocStates.Count; i++)
						{
							foreach (PersonalDocumentIssuingState newDocState in newDocStates)
							{
								if (oldDocStates[i].StateCode == newDocState.StateCode)
								{
									oldDocStates.RemoveAt(i);
									i--;
									break;
								}
							}
						}

						foreach (PersonalDocumentIssuingState docState in oldDocStates)
						{
							_database.Delete(docState);
						}

						foreach (PersonalDocumentIssuingState docState in newDocStates)
						{
							if (docState.Changed)
								_database.Save(docState);
						}
					}

					// Operator rights are synced against a fresh snapshot of each operator's
					// events in the database. Edited users are matched to snapshot users by Id,
					// not by reference, because the dialog's person objects are different
					// instances.
					if (_database.Version > 38)
					{
						var dbAssignedUserEvents = new Dictionary<IDPerson, List<AssignedUserEvent>>();
						var editedUserEvents = dialog.AssignedUserEvents;

						foreach (var person in _database.LoadVisOperators())
						{
							dbAssignedUserEvents.Add(person, new List<AssignedUserEvent>());
							foreach (var assignedEvent in _database.GetAssignedUserEvents(person))
							{
								dbAssignedUserEvents[person].Add(assignedEvent);
							}
						}

						foreach (var kvp in editedUserEvents)
						{
							IDPerson existingUser = null;
							foreach (var dbUserEvents in dbAssignedUserEvents)
							{
								if (dbUserEvents.Key.Id == kvp.Key.Id)
								{
									existingUser = dbUserEvents.Key;
									break;
								}
							}

							// For a user who is still an operator, each database event with no
							// edited event of the same SystemId and EventCode is deleted. The user
							// is then removed from the snapshot, so the snapshot ends up holding
							// only operators absent from the edited set.
							if (existingUser != null)
							{
								// Existující uživatel

								for (int i = 0; i < dbAssignedUserEvents[existingUser].Count; i++)
								{
									foreach (var provedeneAkce in kvp.Value)
									{
										if (dbAssignedUserEvents[existingUser][i].SystemId == provedeneAkce.SystemId && dbAssignedUserEvents[existingUser][i].EventCode == provedeneAkce.EventCode)
										{
											dbAssignedUserEvents[existingUser].RemoveAt(i);
											i--;
											break;
										}
									}
								}

								for (int i = 0; i < dbAssignedUserEvents[existingUser].Count; i++)
								{
									_database.Delete(dbAssignedUserEvents[existingUser][i]);
								}

								dbAssignedUserEvents.Remove(existingUser);
							}
						}

						// Přidělené oprávnění odebraná uživatelům (funkce nemá žádné uživatele)
						foreach (var kvp in dbAssignedUserEvents)
						{
							// An operator missing from the edited set loses all assigned events
							// and only the VisitorSystemOperator bit; &= ~flag leaves every other
							// rights bit as it was.
							_database.DeleteAssignedUserEvents(kvp.Key);
							_database.LoadIDPerson(kvp.Key);
							kvp.Key.Rights &= ~(int) PersonRights.VisitorSystemOperator;
							_database.SaveIDPerson(kvp.Key);
						}

						// Provedné akce uživatelů
						foreach (var kvp in editedUserEvents)
						{
							// A user who is not yet an operator gets the VisitorSystemOperator bit
							// set and saved before their events. Only events marked Changed are
							// written.
							if (!kvp.Key.IsVisOperator())
							{
								_database.LoadIDPerson(kvp.Key);
								kvp.Key.Rights |= (int)PersonRights.VisitorSystemOperator;
								_database.SaveIDPerson(kvp.Key);
							}
							foreach (var provedeneAkce in kvp.Value)
							{
								if (provedeneAkce.Changed)
									_database.Save(provedeneAkce);
							}
						}
					}

					// Once everything is saved, these two calls refresh the parts of the window
					// that depend on the saved settings and operator assignments.
					comboBox3_Enter(this, EventArgs.Empty);
					RefreshAssignedUserFunctions();

					Cursor.Current = Cursors.Default;
				}
				catch (Exception fex)
				{
					Dialogs.ExtendedMessageBox.Exception(fex, this);
				}
			}
		}

		/// <summary>
		/// Before opening the dialog, the current column widths of listViewPresentVisitors are
		/// copied into _headers by matching column Name, so the dialog shows widths as they are
		/// now. Headers with no matching column keep their old width.
		/// </summary>
		private void toolStripMenuItemOptions_Click(object sender, EventArgs e)
		{
			var dialog = new EditEnvironmentCfgDlg {MicroReaderAddress = _microReader.ServerAddress, MicroReaderPort = _microReader.ServerPort, MicroReaderEnabled = _microReader.Enabled};

			foreach (var header in _headers)
			{
				foreach (ColumnHeader columnHeader in listViewPresentVisitors.Columns)
				{
					if (columnHeader.Name == header.Name)
						header.Width = columnHeader.Width;
				}
			}

			dialog.Headers = _headers;
			dialog.ClockFormat = _clockFormat;
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				_clockFormat = dialog.ClockFormat;
				// The reader and the presence thread are closed before the address, port and
				// enabled state change, and reopened only after CreateHeaders: the presence thread
				// first, then the reader.
				_microReader.Close();
				_presenceThread.Close();
				_microReader.ServerAddress = dialog.MicroReaderAddress;
				_microReader.ServerPort = dialog.MicroReaderPort;
				_microReader.Enabled = dialog.MicroReaderEnabled;
				pictureBoxMicroreader.Visible = _microReader.Enabled;
				CreateHeaders();
				_presenceThread.Open();
				_microReader.Open();
			}
		}

		#endregion
	}
}
