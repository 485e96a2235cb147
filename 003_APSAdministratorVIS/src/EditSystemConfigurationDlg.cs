/*
 * Backs a modal configuration dialog. The caller pushes settings in through the public properties,
 * the user edits them on six tabs, and the caller reads the same properties back after OK. Each
 * list view row and tree node keeps its model object in Tag, so the getters rebuild collections
 * from the controls rather than from separate fields. Database has to be set before ExitEvents,
 * AssignedUserEvents and the area setters, because they query it. Modules and Controllers have to
 * be set before the SID and RID setters, because those select items in combo boxes that the
 * selection handlers fill from _modules. OKBtn_Click validates and keeps the dialog open by
 * setting DialogResult to None, while Load and FormClosing persist column widths and the selected
 * tab through ConfigurationXml.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using TF.Winform.Translations;
using DiaText = TF.Winform.Translations.DiaText;
using TreeView = CodersLab.Windows.Controls.TreeView;
using APS400nAdministrator.Core;
using APS400nAdministrator.Database;
using APS400nAdministrator.Dialogs;
using CodersLab.Windows.Controls;
using TF.Winform.Configuration;
using APS400nAdministrator.Utils;
using TranslatableAttribute = TF.Winform.Translations.TranslatableAttribute;
using APS400nAdministrator;
using APSAdministrator.Dialogs;
using System.Collections.Specialized;

namespace APSAdministrator.VIS
{
	public partial class EditSystemConfigurationDlg : Form, ITranslatable
	{
		/// <summary>
		/// Message texts for the dialog's message boxes; the Translatable attribute marks them for
		/// TranslationManager.LoadStrings, called from the constructor. rsDeleteItems takes the
		/// number of selected items as {0} and is shared by every delete confirmation in this
		/// class.
		/// </summary>
		[Translatable]
		static private string rsDeleteItems = "Opravdu si přejete smazat vybrané položky ({0})?";
		[Translatable]
		static private string rsFolderNotSelected = "Není vybrána organizační složky pro osobní listy návštěvníků.";
		[Translatable]
		static private string rsExitRuleCannotBeTheSameAsEntryArchiveMark = "Odchozí pravidlo se nemůže shodovat s archivní značkou vkládanou při výdeji karty.";
		[Translatable]
		static private string rsSystemNotSelected = "Není vybrán systém pro vkládání archivní značky.";
		[Translatable]
		static private string rsModuleNotSelected = "Není vybrán modul pro vkládání archivní značky.";
		[Translatable]
		static private string rsSelectionContainsOnlyAdministrators = "Výběr obsahuje pouze uživatele s administrátorským oprávněním. Tyto uživatele nelze odebrat.";
		/// <summary>
		/// {0} receives the administrator list built in RemoveUser, which already starts and ends
		/// with a line break, so the list stands on its own lines inside the sentence.
		/// </summary>
		[Translatable]
		static private string rsSelectionContainsAdministrators = "Výběr obsahuje uživatele s administrátorským oprávněním.{0}Tyto uživatele nelze odebrat. Přejete si odebrat zbylé uživatele ve výběru?";

		/// <summary>
		/// The chosen folder. While it is null, OKBtn_Click refuses to close and opens the folder
		/// selector.
		/// </summary>
		IDFolder _selectedStromItem;
		/// <summary>
		/// Module definitions that the two module combos are filled from. Only entries whose
		/// HWController matches the selected controller and whose type is IdreadingModule are
		/// shown.
		/// </summary>
		IDModuleDefinitionCollection _modules = null;
		/// <summary>
		/// The four stored values hold what the caller passed to the SID and RID setters. The
		/// getters fall back to them when no module is selected, so a stored value that matches no
		/// combo item still comes back unchanged.
		/// </summary>
		int _saveEventOnRegistrationSID = 0;
		int _saveEventOnRegistrationRID = 0;
		int _saveEventOnReleaseSID = 0;
		int _saveEventOnReleaseRID = 0;
		/// <summary>
		/// Source for controllers, modules, areas and all the edit dialogs. Its Version also
		/// decides which tabs and checkboxes are usable.
		/// </summary>
		IDDatabase _database = null;

		/// <summary>
		/// The setter mirrors the folder name into labelFolder and shows "-" for null. Use the
		/// setter rather than the field so the label stays in step.
		/// </summary>
		public IDFolder SelectedStromItem
		{
			get
			{
				return _selectedStromItem;
			}
			set
			{
				_selectedStromItem = value;
				if (_selectedStromItem != null)
				{
					labelFolder.Text = SelectedStromItem.Name;
				}
				else
				{
					labelFolder.Text = "-";
				}
			}
		}

		/// <summary>
		/// Builds the route list in on-screen order. It rewrites each tagged route's Order to its
		/// 1-based row position, so reordering with the up and down buttons takes effect only
		/// through this getter.
		/// </summary>
		public IDTrasaList Trasy
		{
			get
			{
				IDTrasaList trasy = new IDTrasaList();
				for (int i = 0; i < listViewRoutes.Items.Count; i++)
				{
					IDTrasa trasa = listViewRoutes.Items[i].Tag as IDTrasa;
					// This mutates the shared IDTrasa object itself. Example: rows A, B, C yield
					// A.Order=1, B.Order=2, C.Order=3.
					trasa.Order = i + 1;
					trasy.Add(trasa);
				}

				return trasy;
			}
			set
			{
				// BeginUpdate and EndUpdate batch the repaint. The setter replaces all rows, and
				// disabled routes are drawn in red both here and in EditTrasa and NewTrasa.
				listViewRoutes.BeginUpdate();
				listViewRoutes.Items.Clear();
				foreach (IDTrasa item in value)
				{
					ListViewItem lvi = new ListViewItem(item.Name);
					lvi.Tag = item;
					lvi.ForeColor = item.IsDisabled ? Color.Red : Color.Black;
					listViewRoutes.Items.Add(lvi);
				}

				listViewRoutes.EndUpdate();
			}
		}

		/// <summary>
		/// The getter returns the tagged rules in current row order. The setter replaces all rows
		/// and resolves display names through two database loads per call, so _database must
		/// already be set.
		/// </summary>
		public List<EventRuleArg> ExitEvents
		{
			get
			{
				List<EventRuleArg> list = new List<EventRuleArg>();
				foreach (ListViewItem lvi in listViewExitEventRules.Items)
				{
					list.Add(lvi.Tag as EventRuleArg);
				}
				return list;
			}
			set
			{
				IDControllerCollection con = _database.LoadIDControllerCollection();
				IDModuleDefinitionCollection module = _database.LoadIDModuleDefinitionCollection();
				List<ListViewItem> listAdd = new List<ListViewItem>();
				listViewExitEventRules.Items.Clear();
				foreach (EventRuleArg era in value)
				{
					// Unknown controllers or modules fall back to the raw numeric ids, so rules
					// that point at deleted hardware still show up and can still be edited or
					// removed.
					IDController c = con.ContainsControllerWithHWAddress(era.IdSystem);
					IDModuleDefinition m = module.ContainsModule(era.IdSystem, era.IdModule);

					ListViewItem lvi = null;
					if (c == null)
					{
						lvi = new ListViewItem(era.IdSystem.ToString());
					}
					else
					{
						lvi = new ListViewItem(c.ComboBoxString);
					}
					if (m == null)
					{
						lvi.SubItems.Add(era.IdModule.ToString());
					}
					else
					{
						lvi.SubItems.Add(m.ComboBoxString);
					}

					// A negative KeyCode is displayed with the rule's own KeyComboBoxString, and a
					// non-negative one as its number. OKBtn_Click treats a negative code as
					// matching any key.
					if (era.KeyCode < 0)
					{
						lvi.SubItems.Add(era.KeyComboBoxString);
					}
					else
					{
						lvi.SubItems.Add(era.KeyCode.ToString());
					}

					lvi.Tag = era;
					listAdd.Add(lvi);
				}

				// The rows are collected first and added in one AddRange. The exit-rule list has
				// ListViewItemComparer as its sorter from Load onward.
				listViewExitEventRules.Items.AddRange(listAdd.ToArray());
			}
		}

		/// <summary>
		/// Write-only. It appends every controller to both system combos without clearing them
		/// first, so assigning it twice lists each controller twice.
		/// </summary>
		public IDControllerCollection Controllers
		{
			set
			{
				foreach (IDController c in value)
				{
					comboBoxSystemID.Items.Add(c);
					comboBoxReturnCardSystemID.Items.Add(c);
				}
			}
		}

		/// <summary>
		/// Must be assigned before a system combo gets a selection, because
		/// comboBox1_SelectedIndexChanged and comboBoxReturnCardSystemID_SelectedIndexChanged
		/// iterate _modules to fill the module combos.
		/// </summary>
		public IDModuleDefinitionCollection Modules
		{
			get
			{
				return _modules;
			}
			set
			{
				_modules = value;
			}
		}

		public bool SaveEventOnRegistrationUse
		{
			get
			{
				return checkBoxInsertEventWhenIssuingCard.Checked;
			}
			set
			{
				checkBoxInsertEventWhenIssuingCard.Checked = value;
			}
		}

		/// <summary>
		/// The getter takes the controller address from the selected module's HWController, not
		/// from the system combo, and falls back to the stored value when no module is selected.
		/// The setter selects the matching controller, which fires comboBox1_SelectedIndexChanged
		/// and refills comboBoxModuleID, so SID must be set before RID. If no controller matches,
		/// the selection is left as it was.
		/// </summary>
		public int SaveEventOnRegistrationSID
		{
			get
			{
				if (comboBoxModuleID.SelectedItem != null)
				{
					return (comboBoxModuleID.SelectedItem as IDModuleDefinition).HWController;
				}
				else return _saveEventOnRegistrationSID;
			}
			set
			{
				_saveEventOnRegistrationSID = value;
				foreach (IDController c in comboBoxSystemID.Items)
				{
					if (c.HWAddress == value)
					{
						comboBoxSystemID.SelectedItem = c;
						return;
					}
				}
			}
		}

		/// <summary>
		/// The setter can only find modules already listed in comboBoxModuleID, which holds the
		/// reader modules of the selected controller. It matches by HWAddress alone, and the first
		/// match wins.
		/// </summary>
		public int SaveEventOnRegistrationRID
		{
			get
			{
				if (comboBoxModuleID.SelectedItem != null)
				{
					return (comboBoxModuleID.SelectedItem as IDModuleDefinition).HWAddress;
				}
				else return _saveEventOnRegistrationRID;
			}
			set
			{
				_saveEventOnRegistrationRID = value;
				foreach (IDModuleDefinition skp in comboBoxModuleID.Items)
				{
					if (skp.HWAddress == value)
					{
						comboBoxModuleID.SelectedItem = skp;
						return;
					}
				}
			}
		}

		/// <summary>
		/// The getter returns 0 when nothing is selected. On the setter, a value that is not in the
		/// list falls back to index 0, which the constructor fills with 0. Example: value 300 finds
		/// no item and ends as key 0, and value 255 is found at index 1.
		/// </summary>
		public int SaveEventOnRegistrationKey
		{
			get
			{
				if (comboBoxKeyCode.SelectedItem != null)
				{
					return (int)comboBoxKeyCode.SelectedItem;
				}
				else
				{
					return 0;
				}
			}
			set
			{
				foreach (int item in comboBoxKeyCode.Items)
				{
					if (item == value)
					{
						comboBoxKeyCode.SelectedItem = item;
						return;
					}
				}

				comboBoxKeyCode.SelectedIndex = 0;
			}
		}

		public bool SaveEventOnReleaseUse
		{
			get
			{
				return checkBoxInsertEventWhenReleasingCard.Checked;
			}
			set
			{
				checkBoxInsertEventWhenReleasingCard.Checked = value;
			}
		}

		/// <summary>
		/// Mirrors SaveEventOnRegistrationSID for the card-return mark. The type test instead of a
		/// null test also returns the stored value when the selected item is not an
		/// IDModuleDefinition.
		/// </summary>
		public int SaveEventOnReleaseSID
		{
			get
			{
				if (comboBoxReturnCardModuleID.SelectedItem is IDModuleDefinition)
				{
					return ((IDModuleDefinition)comboBoxReturnCardModuleID.SelectedItem).HWController;
				}
				else return _saveEventOnReleaseSID;
			}
			set
			{
				_saveEventOnReleaseSID = value;
				foreach (IDController c in comboBoxReturnCardSystemID.Items)
				{
					if (c.HWAddress == value)
					{
						comboBoxReturnCardSystemID.SelectedItem = c;
						return;
					}
				}
			}
		}

		/// <summary>
		/// Like SaveEventOnRegistrationRID, this searches only the modules of the controller
		/// currently selected in comboBoxReturnCardSystemID.
		/// </summary>
		public int SaveEventOnReleaseRID
		{
			get
			{
				if (comboBoxReturnCardModuleID.SelectedItem is IDModuleDefinition)
				{
					return ((IDModuleDefinition)comboBoxReturnCardModuleID.SelectedItem).HWAddress;
				}
				else return _saveEventOnReleaseRID;
			}
			set
			{
				_saveEventOnReleaseRID = value;
				foreach (IDModuleDefinition skp in comboBoxReturnCardModuleID.Items)
				{
					if (skp.HWAddress == value)
					{
						comboBoxReturnCardModuleID.SelectedItem = skp;
						return;
					}
				}
			}
		}

		/// <summary>
		/// Same fallback as SaveEventOnRegistrationKey: a missing selection reads as 0, and an
		/// unknown value selects index 0, which holds 0.
		/// </summary>
		public int SaveEventOnReleaseKey
		{
			get
			{
				if (comboBoxReturnCardKeyCode.SelectedItem != null)
				{
					return (int)comboBoxReturnCardKeyCode.SelectedItem;
				}
				else
				{
					return 0;
				}
			}
			set
			{
				foreach (int item in comboBoxReturnCardKeyCode.Items)
				{
					if (item == value)
					{
						comboBoxReturnCardKeyCode.SelectedItem = item;
						return;
					}
				}
				comboBoxReturnCardKeyCode.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// The setter dereferences the value at once, so null throws. It also gates features by
		/// schema version: the issuing-card mark needs Version 19 or higher, the document tab's
		/// controls are disabled below 38, and the operator tab's controls below 39.
		/// </summary>
		public IDDatabase Database
		{
			get
			{
				return _database;
			}
			set
			{
				_database = value;
				checkBoxInsertEventWhenIssuingCard.Enabled = _database.Version >= 19;
				// Each dependent control is enabled only when the checkbox is both enabled and
				// checked. Example: on Version 18 the checkbox is disabled, so the system, module
				// and key controls stay disabled even if it was checked earlier.
				labelSystemID.Enabled = checkBoxInsertEventWhenIssuingCard.Enabled && checkBoxInsertEventWhenIssuingCard.Checked;
				comboBoxSystemID.Enabled = checkBoxInsertEventWhenIssuingCard.Enabled && checkBoxInsertEventWhenIssuingCard.Checked;
				labelModuleID.Enabled = checkBoxInsertEventWhenIssuingCard.Enabled && checkBoxInsertEventWhenIssuingCard.Checked;
				comboBoxModuleID.Enabled = checkBoxInsertEventWhenIssuingCard.Enabled && checkBoxInsertEventWhenIssuingCard.Checked;
				labelKeyCode.Enabled = checkBoxInsertEventWhenIssuingCard.Enabled && checkBoxInsertEventWhenIssuingCard.Checked;
				comboBoxKeyCode.Enabled = checkBoxInsertEventWhenIssuingCard.Enabled && checkBoxInsertEventWhenIssuingCard.Checked;

				// Only the tab's direct children are disabled. Disabling a container also disables
				// what it holds, so the lists and buttons inside panels become unusable too.
				if (_database.Version < 38)
				{
					foreach (Control c in tabPageDocumentTypes.Controls)
					{
						c.Enabled = false;
					}
				}

				if (_database.Version < 39)
				{
					foreach (Control c in tabPageOperatorsAndUserEvents.Controls)
					{
						c.Enabled = false;
					}
				}
			}
		}

		#region PersonalDocumentTypes & PersonalDocumentIssuingStates

		/// <summary>
		/// The getter returns the tagged objects in row order, the same objects the edit dialogs
		/// modify. The setter clears the rows and rebuilds them with the DocumentType number and
		/// the description as the two columns.
		/// </summary>
		public List<PersonalDocumentType> PersonalDocumentTypes
		{
			get
			{
				List<PersonalDocumentType> pds = new List<PersonalDocumentType>();
				foreach (ListViewItem lvi in listViewPersonalDocumentTypes.Items)
				{
					pds.Add((PersonalDocumentType)lvi.Tag);
				}
				return pds;
			}
			set
			{
				listViewPersonalDocumentTypes.Items.Clear();
				List<ListViewItem> lvis = new List<ListViewItem>();
				foreach (PersonalDocumentType pd in value)
				{
					ListViewItem lvi = new ListViewItem(pd.DocumentType.ToString());
					lvi.SubItems.Add(pd.Description);
					lvi.Tag = pd;
					lvis.Add(lvi);
				}
				listViewPersonalDocumentTypes.Items.AddRange(lvis.ToArray());
			}
		}

		/// <summary>
		/// Same pattern as PersonalDocumentTypes, with StateCode in the first column and
		/// Description in the second.
		/// </summary>
		public List<PersonalDocumentIssuingState> PersonalDocumentIssuingStates
		{
			get
			{
				List<PersonalDocumentIssuingState> states = new List<PersonalDocumentIssuingState>();
				foreach (ListViewItem lvi in listViewPersonalDocumentIssuingStates.Items)
				{
					states.Add((PersonalDocumentIssuingState)lvi.Tag);
				}
				return states;
			}
			set
			{
				listViewPersonalDocumentIssuingStates.Items.Clear();
				List<ListViewItem> lvis = new List<ListViewItem>();
				foreach (PersonalDocumentIssuingState state in value)
				{
					ListViewItem lvi = new ListViewItem(state.StateCode);
					lvi.SubItems.Add(state.Description);
					lvis.Add(lvi);
					// Tag is assigned after the item goes into the temporary list but before
					// AddRange, so every row carries its state when it reaches the control.
					lvi.Tag = state;
				}
				listViewPersonalDocumentIssuingStates.Items.AddRange(lvis.ToArray());
			}
		}

		/// <summary>
		/// The getter produces one dictionary entry per top-level person node. Each person's events
		/// get Order renumbered from 0 in tree order. Example: three event nodes under one person
		/// become Order 0, 1, 2. Dictionary.Add throws on a repeated key, and AddUser keeps at most
		/// one node per person Id.
		/// </summary>
		public Dictionary<IDPerson, List<AssignedUserEvent>> AssignedUserEvents
		{
			get
			{
				Dictionary<IDPerson, List<AssignedUserEvent>> d = new Dictionary<IDPerson, List<AssignedUserEvent>>();
				foreach (TreeNode opTN in treeViewAssignedUserEvents.Nodes)
				{
					d.Add((IDPerson)opTN.Tag, new List<AssignedUserEvent>());
					int i = 0;
					foreach (TreeNode opEvTN in opTN.Nodes)
					{
						((AssignedUserEvent)opEvTN.Tag).Order = i++;
						d[(IDPerson)opTN.Tag].Add((AssignedUserEvent)opEvTN.Tag);
					}
				}

				return d;
			}
			// The setter loads the controller collection once and labels each event node as "name
			// (system / event)", using "?" for parts it cannot resolve. It appends to the existing
			// nodes without clearing them.
			set
			{
				IDControllerCollection controllerCollection = null;
				try
				{
					controllerCollection = _database.LoadIDControllerCollection(false);
				}
				catch
				{
					throw;
				}

				List<TreeNode> newTreeNodes = new List<TreeNode>();

				foreach (KeyValuePair<IDPerson, List<AssignedUserEvent>> kvp in value)
				{
					// Image index 0 is the ordinary person icon and 2 the administrator icon,
					// matching the key order set in the image list. Event nodes use index 1.
					TreeNode opTN = new TreeNode(kvp.Key.ToString(), 0, 0);
					if (kvp.Key.IsAdministrator())
					{
						opTN.ImageIndex = 2;
						opTN.SelectedImageIndex = 2;
					}
					opTN.Tag = kvp.Key;
					newTreeNodes.Add(opTN);
					foreach (AssignedUserEvent aue in kvp.Value)
					{
						string systemName = "?";
						string moduleEventName = "?";
						// The event label depends on the controller's Flags. For All, it looks up
						// a user event by Code. For XR or KR, it looks up a module whose HWAddress
						// equals the EventCode and formats it with that system type's format
						// string. Any other Flags value leaves "?".
						foreach (IDController cntrl in controllerCollection)
						{
							if (cntrl.HWAddress == aue.SystemId)
							{
								systemName = cntrl.ComboBoxString;
								if (cntrl.Flags == (int)IDControllerXRKR.IDControllerFlags.All)
								{
									foreach (IDUserEvent uEvent in cntrl.UserEvents)
									{
										if (uEvent.Code == aue.EventCode)
										{
											moduleEventName = uEvent.ComboBoxString;
											break;
										}
									}
								}
								else if (cntrl.Flags == (int)IDControllerXRKR.IDControllerFlags.XR)
								{
									foreach (IDModuleDefinition module in cntrl.Modules)
									{
										if (module.HWAddress == aue.EventCode)
										{
											moduleEventName = string.Format(IDUserEvent.GetUserEventFormatString(SystemTypes.XR), module.ComboBoxString);
											break;
										}
									}
								}
								else if (cntrl.Flags == (int)IDControllerXRKR.IDControllerFlags.KR)
								{
									foreach (IDModuleDefinition module in cntrl.Modules)
									{
										if (module.HWAddress == aue.EventCode)
										{
											moduleEventName = string.Format(IDUserEvent.GetUserEventFormatString(SystemTypes.KR), module.ComboBoxString);
											break;
										}
									}
								}
								// This stops at the first controller with a matching HWAddress,
								// whether or not the event part was resolved.
								break;
							}
						}
						TreeNode opEvTN = new TreeNode(string.Format("{0} ({1} / {2})", aue.Name, systemName, moduleEventName), 1, 1);
						opEvTN.Tag = aue;
						opTN.Nodes.Add(opEvTN);
					}
				}

				((TreeView)treeViewAssignedUserEvents).Nodes.AddRange(newTreeNodes.ToArray());
				// Every person node is expanded, and treeViewAssignedUserEvents_BeforeCollapse
				// cancels every collapse, so the tree always shows all events.
				foreach (TreeNode n in ((TreeView)treeViewAssignedUserEvents).Nodes)
				{
					n.ExpandAll();
				}
			}
		}

		/// <summary>
		/// This and the following boolean properties pass straight through to checkboxes on the
		/// general tab; reading them returns whatever the user left checked.
		/// </summary>
		public bool EnterCardIdFromKeyboardEnabled
		{
			get
			{
				return this.checkBoxEnterCardIdFromKeyboardEnabled.Checked;
			}
			set
			{
				this.checkBoxEnterCardIdFromKeyboardEnabled.Checked = value;
			}
		}

		public bool RequirePersonalDocumentWhenAssigningSpareCard
		{
			get
			{
				return checkBoxRequirePersonalDocumentWhenAssigningSpareCard.Checked;
			}
			set
			{
				checkBoxRequirePersonalDocumentWhenAssigningSpareCard.Checked = value;
			}
		}

		public bool EnableResidentsCardsRelease
		{
			get
			{
				return checkBoxEnableResidentsCardsRelease.Checked;
			}
			set
			{
				checkBoxEnableResidentsCardsRelease.Checked = value;
			}
		}

		public bool EnableResidentsPresenceSetting
		{
			get
			{
				return checkBoxEnableResidentsPresenceSetting.Checked;
			}
			set
			{
				checkBoxEnableResidentsPresenceSetting.Checked = value;
			}
		}

		/// <summary>
		/// This checkbox is indented under checkBoxEnableExpiration. Its Enabled state follows that
		/// checkbox only through checkBoxEnableExpiration_CheckedChanged, which runs only when
		/// Checked actually changes value.
		/// </summary>
		public bool EnableExpirationTimeSetting
		{
			get
			{
				return checkBoxEnableExpirationTimeSetting.Checked;
			}
			set
			{
				checkBoxEnableExpirationTimeSetting.Checked = value;
			}
		}

        public bool EnableExpiration
        {
            get
            {
                return checkBoxEnableExpiration.Checked;
            }
            set
            {
                checkBoxEnableExpiration.Checked = value;
            }
        }

        public bool EnablePINSettingForVisitors
        {
            get
            {
                return checkBoxEnablePINSettingForVisitors.Checked;
            }
            set
            {
                checkBoxEnablePINSettingForVisitors.Checked = value;
            }
        }

		#endregion

		#region IdAreaWhenCardIssued & IdAreaWhenCardReturned
		/// <summary>
		/// The getter returns -1 unless the checkbox is checked and an IDArea is selected. The
		/// setter first reloads the area list. A value of 0 or less clears the checkbox, and a
		/// value matching an area Id selects that area and checks the box. Example: 5 with an area
		/// of Id 5 selects it and later reads back 5, while 0 reads back -1.
		/// </summary>
		public int IdAreaWhenCardIssued
		{
			get
			{
				if (checkBoxChangeAreaWhenCardIssued.Checked && comboBoxAreaWhenCardIssued.SelectedItem is IDArea)
				{
					return ((IDArea)comboBoxAreaWhenCardIssued.SelectedItem).Id;
				}
				else
				{
					return -1;
				}
			}
			set
			{
				RefreshAreas(comboBoxAreaWhenCardIssued);
				if (comboBoxAreaWhenCardIssued.DataSource is IDAreaCollection && value > 0)
				{
					foreach (IDArea type in comboBoxAreaWhenCardIssued.DataSource as IDAreaCollection)
					{
						if (type.Id == value)
						{
							comboBoxAreaWhenCardIssued.SelectedItem = type;
							checkBoxChangeAreaWhenCardIssued.Checked = true;
							break;
						}
					}
					// This clears the checkbox only when no area matched and the combo is left
					// with no selection at all.
					if(comboBoxAreaWhenCardIssued.SelectedItem == null)
                    {
						checkBoxChangeAreaWhenCardIssued.Checked = false;
					}
				}
				else
                {
					checkBoxChangeAreaWhenCardIssued.Checked = false;
				}
			}
		}

		/// <summary>
		/// Same rules as IdAreaWhenCardIssued, applied to the card-return area combo and its
		/// checkbox.
		/// </summary>
		public int IdAreaWhenCardReturned
		{
			get
			{
				if (checkBoxChangeAreaWhenCardReturned.Checked && comboBoxAreaWhenCardReturned.SelectedItem is IDArea)
				{
					return ((IDArea)comboBoxAreaWhenCardReturned.SelectedItem).Id;
				}
				else
				{
					return -1;
				}
			}
			set
			{
				RefreshAreas(comboBoxAreaWhenCardReturned);
				if (comboBoxAreaWhenCardReturned.DataSource is IDAreaCollection && value > 0)
				{
					foreach (IDArea type in comboBoxAreaWhenCardReturned.DataSource as IDAreaCollection)
					{
						if (type.Id == value)
						{
							comboBoxAreaWhenCardReturned.SelectedItem = type;
							checkBoxChangeAreaWhenCardReturned.Checked = true;
							break;
						}
					}
					if (comboBoxAreaWhenCardReturned.SelectedItem == null)
					{
						checkBoxChangeAreaWhenCardReturned.Checked = false;
					}
				}
				else
				{
					checkBoxChangeAreaWhenCardReturned.Checked = false;
				}
			}
		}
		#endregion

		/// <summary>
		/// The owner is set before LoadStrings so the translated texts are in place before any
		/// caller sets properties.
		/// </summary>
		public EditSystemConfigurationDlg(Form owner)
		{
			InitializeComponent();
			Owner = owner;
			LoadStrings();

			// Both key lists hold 256 entries in the order 0, 255, 1…254. Index 0 is 0, which the
			// Key setters use as their fallback.
			comboBoxKeyCode.Items.Clear();
			comboBoxKeyCode.Items.Add(0);
			comboBoxKeyCode.Items.Add(255);
			for (int i = 1; i < 255; i++)
			{
				comboBoxKeyCode.Items.Add(i);
			}

			comboBoxReturnCardKeyCode.Items.Clear();
			comboBoxReturnCardKeyCode.Items.Add(0);
			comboBoxReturnCardKeyCode.Items.Add(255);
			for (int i = 1; i < 255; i++)
			{
				comboBoxReturnCardKeyCode.Items.Add(i);
			}
		}

		/// <summary>
		/// Opens the folder selector at the current folder's Id, or at 0 when none is chosen. A
		/// null result, which is what a cancel returns, keeps the current folder.
		/// </summary>
		private void button2_Click(object sender, EventArgs e)
		{
			IDFolder stromItem = null;
			if (_selectedStromItem != null)
			{
				stromItem = SelectIDStromItemDlg.Select(_database, _selectedStromItem.Id);
			}
			else
			{
				stromItem = SelectIDStromItemDlg.Select(_database, 0);
			}

			if (stromItem != null)
			{
				SelectedStromItem = stromItem;
			}
		}

		/// <summary>
		/// Starts from all translatable names and removes controls whose text must not be
		/// translated through this list. OK, Cancel and Help get DiaText in LoadStrings,
		/// labelFolder shows the folder name, and the remaining buttons are image-only.
		/// </summary>
		public NameValueCollection GetNames()
		{
			NameValueCollection nvc = TF.Winform.Translations.TranslationManager.GetNames(this);
			nvc.Remove(buttonOK.Name);
			nvc.Remove(buttonCancel.Name);
			nvc.Remove(buttonHelp.Name);
			nvc.Remove(labelFolder.Name);
			nvc.Remove(buttonMoveRouteUp.Name);
			nvc.Remove(buttonMoveRouteDown.Name);
			nvc.Remove(buttonSelectFolder.Name);
			nvc.Remove(buttonNewRoute.Name);
			nvc.Remove(buttonEditRoute.Name);
			nvc.Remove(buttonDeleteRoute.Name);
			nvc.Remove(buttonNewExitRule.Name);
			nvc.Remove(buttonEditExitRule.Name);
			nvc.Remove(buttonDeleteExitRule.Name);
			nvc.Remove(buttonNewPersonalDocumentType.Name);
			nvc.Remove(buttonEditPersonalDocument.Name);
			nvc.Remove(buttonDeletePersonalDocument.Name);
			nvc.Remove(buttonNewIssuingState.Name);
			nvc.Remove(buttonEditIssuingState.Name);
			nvc.Remove(buttonDeleteIssuingState.Name);
			nvc.Remove(buttonAddUser.Name);
			nvc.Remove(buttonRemoveUser.Name);
			nvc.Remove(buttonUserEventUp.Name);
			nvc.Remove(buttonUserEventDown.Name);
			nvc.Remove(buttonCopy.Name);
			nvc.Remove(buttonPaste.Name);
			nvc.Remove(buttonAssignUserEvent.Name);
			nvc.Remove(buttonEditUserEvent.Name);
			nvc.Remove(buttonRemoveUserEvent.Name);
			return nvc;
		}

		/// <summary>
		/// The three dialog buttons are set after the general load so the shared DiaText captions
		/// always win.
		/// </summary>
		public void LoadStrings()
		{
			TF.Winform.Translations.TranslationManager.LoadStrings(this, this);

			this.buttonOK.Text = TF.Winform.Translations.DiaText.OK;
			this.buttonCancel.Text = TF.Winform.Translations.DiaText.CANCEL;
			this.buttonHelp.Text = TF.Winform.Translations.DiaText.HELP;
		}

		private void button3_Click(object sender, EventArgs e)
		{
			NewTrasa();
		}

		private void button4_Click(object sender, EventArgs e)
		{
			EditTrasa();
		}

		private void button5_Click(object sender, EventArgs e)
		{
			DeleteTrasa();
		}

		/// <summary>
		/// Edits only the first selected route. The dialog changes the tagged object in place, and
		/// the row's text and colour are refreshed only when the dialog reports a change.
		/// </summary>
		private void EditTrasa()
		{
			if (listViewRoutes.SelectedItems.Count > 0)
			{
				IDTrasa trasa = listViewRoutes.SelectedItems[0].Tag as IDTrasa;

				if (EditIDTrasaDlg.Edit(_database, trasa))
				{
					listViewRoutes.SelectedItems[0].Text = trasa.Name;
					listViewRoutes.SelectedItems[0].ForeColor = (trasa.IsDisabled ? Color.Red : Color.Black);
					listViewRoutes.EnsureVisible(listViewRoutes.SelectedItems[0].Index);
				}
			}
		}

		/// <summary>
		/// Order is set to the row count before the add. Example: with two routes, the new one gets
		/// 2, and the Trasy getter later renumbers it to 3. The new row becomes the only selection.
		/// </summary>
		private void NewTrasa()
		{
			IDTrasa trasa = EditIDTrasaDlg.New(_database);
			if (trasa != null)
			{
				trasa.Order = listViewRoutes.Items.Count;
				ListViewItem lvi = new ListViewItem(trasa.Name);
				lvi.ForeColor = (trasa.IsDisabled ? Color.Red : Color.Black);
				lvi.Tag = trasa;
				listViewRoutes.Items.Add(lvi);
				listViewRoutes.SelectedItems.Clear();
				lvi.Selected = true;
				listViewRoutes.EnsureVisible(lvi.Index);
			}
		}

		/// <summary>
		/// Confirms with No as the default button, then removes the first selected row until none
		/// are left, so the loop never walks an index list that shifts under it.
		/// </summary>
		private void DeleteTrasa()
		{
			if (listViewRoutes.SelectedItems.Count > 0 &&
				MessageBox.Show(string.Format(rsDeleteItems, listViewRoutes.SelectedItems.Count),
					TF.Winform.Translations.DiaText.QUESTION, MessageBoxButtons.YesNo,
					MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
			{
				while (listViewRoutes.SelectedItems.Count > 0)
				{
					listViewRoutes.Items.Remove(listViewRoutes.SelectedItems[0]);
				}
			}
		}

		/// <summary>
		/// Enter edits, Delete deletes and Insert creates a route. Enter reaches this handler
		/// because listView1_Enter clears AcceptButton while the list has focus.
		/// </summary>
		private void listView1_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				EditTrasa();
			}
			else if (e.KeyCode == Keys.Delete)
			{
				DeleteTrasa();
			}
			else if (e.KeyCode == Keys.Insert)
			{
				NewTrasa();
			}
		}

		/// <summary>
		/// Shared by the route list and both document lists. Clearing AcceptButton lets Enter edit
		/// a row instead of pressing OK, and listView1_Leave restores OK as the accept button.
		/// </summary>
		private void listView1_Enter(object sender, EventArgs e)
		{
			AcceptButton = null;
		}

		private void listView1_Leave(object sender, EventArgs e)
		{
			AcceptButton = buttonOK;
		}

		private void nováTrasaToolStripMenuItem_Click(object sender, EventArgs e)
		{
			NewTrasa();
		}

		private void editovatToolStripMenuItem_Click(object sender, EventArgs e)
		{
			EditTrasa();
		}

		private void smazatToolStripMenuItem_Click(object sender, EventArgs e)
		{
			DeleteTrasa();
		}

		/// <summary>
		/// A forward scan swaps each selected row after index 0 with the row above it, so a
		/// selected block moves up by one. Example: A,B,C with B and C selected becomes B,A,C and
		/// then B,C,A. listViewRoutes_SelectedIndexChanged disables the button when the first
		/// selected row is already at the top.
		/// </summary>
		private void button7_Click(object sender, EventArgs e)
		{
			for (int i = 0; i < listViewRoutes.Items.Count; i++)
			{
				if (listViewRoutes.Items[i].Selected && i > 0)
				{
					ListViewItem lvi = listViewRoutes.Items[i];
					listViewRoutes.Items.RemoveAt(i);
					listViewRoutes.Items.Insert(i - 1, lvi);
				}
			}

			listViewRoutes.Sort();
		}

		/// <summary>
		/// Mirror of the move-up handler. The scan runs from the bottom so a selected block moves
		/// down together. Example: A,B,C with A and B selected becomes A,C,B and then C,A,B.
		/// </summary>
		private void button6_Click(object sender, EventArgs e)
		{
			for (int i = listViewRoutes.Items.Count - 1; i > -1; i--)
			{
				if (listViewRoutes.Items[i].Selected && i < listViewRoutes.Items.Count - 1)
				{
					ListViewItem lvi = listViewRoutes.Items[i];
					listViewRoutes.Items.RemoveAt(i);
					listViewRoutes.Items.Insert(i + 1, lvi);
				}
			}

			listViewRoutes.Sort();
		}

		private void listView1_DoubleClick(object sender, EventArgs e)
		{
			EditTrasa();
		}

		/// <summary>
		/// Alt+T on the OK button opens the translation editor for this form, but only when
		/// translation is enabled in the manager.
		/// </summary>
		private void OKBtn_KeyDown(object sender, KeyEventArgs e)
		{
			if (TF.Winform.Translations.TranslationManager.Manager.TranslationEnabled && e.KeyCode == Keys.T && e.Modifiers == Keys.Alt)
			{
				TF.Winform.Translations.TranslationManager.Manager.Translate(this);
			}
		}

		/// <summary>
		/// Restores the saved layout. Column widths are stored under keys such as
		/// "listViewRoutes_Column_000", with three-digit column indexes. int.Parse throws on a
		/// stored value that is not a number.
		/// </summary>
		private void EditSystemConfigurationDlg_Load(object sender, EventArgs e)
		{
			NameValueCollection appSection = ConfigurationXml.GetSection(this, Name);
			ConfigurationXml.LoadConfiguration(this);

			// list'
			ListView iterLV = listViewRoutes;
			for (int i = 0; i < iterLV.Columns.Count; i++)
			{
				if (appSection[string.Format("{0}_Column_{1}", iterLV.Name, i.ToString("000"))] != null)
				{
					iterLV.Columns[i].Width = int.Parse(appSection[string.Format("{0}_Column_{1}", iterLV.Name, i.ToString("000"))]);
				}
			}

			iterLV = listViewExitEventRules;
			for (int i = 0; i < iterLV.Columns.Count; i++)
			{
				if (appSection[string.Format("{0}_Column_{1}", iterLV.Name, i.ToString("000"))] != null)
				{
					iterLV.Columns[i].Width = int.Parse(appSection[string.Format("{0}_Column_{1}", iterLV.Name, i.ToString("000"))]);
				}
			}

			iterLV = listViewPersonalDocumentTypes;
			for (int i = 0; i < iterLV.Columns.Count; i++)
			{
				if (appSection[string.Format("{0}_Column_{1}", iterLV.Name, i.ToString("000"))] != null)
				{
					iterLV.Columns[i].Width = int.Parse(appSection[string.Format("{0}_Column_{1}", iterLV.Name, i.ToString("000"))]);
				}
			}

			iterLV = listViewPersonalDocumentIssuingStates;
			for (int i = 0; i < iterLV.Columns.Count; i++)
			{
				if (appSection[string.Format("{0}_Column_{1}", iterLV.Name, i.ToString("000"))] != null)
				{
					iterLV.Columns[i].Width = int.Parse(appSection[string.Format("{0}_Column_{1}", iterLV.Name, i.ToString("000"))]);
				}
			}

			// A stored tab index is used only when it parses and lies between 1 and the last tab.
			// Anything else leaves the first tab. Example: 7 with six tabs is ignored.
			tabControl1.SelectedIndex = 0;
			if (appSection[tabControl1.Name] != null)
			{
				int res;
				if (int.TryParse(appSection[tabControl1.Name], out res))
				{
					if (res > 0 && tabControl1.TabPages.Count > res)
					{
						tabControl1.SelectedIndex = res;
					}
				}
			}

			// The sorter is assigned after any rows were added by the ExitEvents setter.
			listViewExitEventRules.ListViewItemSorter = new ListViewItemComparer();
		}

		/// <summary>
		/// Writes the same column keys as Load, then ConfigurationXml's own form settings, then the
		/// selected tab. This runs on every close, Cancel included. It does not run while
		/// OKBtn_Click keeps the dialog open.
		/// </summary>
		private void EditSystemConfigurationDlg_FormClosing(object sender, FormClosingEventArgs e)
		{
			// list
			NameValueCollection appSection = new NameValueCollection();

			ListView iterLV = listViewRoutes;
			for (int i = 0; i < iterLV.Columns.Count; i++)
			{
				appSection.Add(string.Format("{0}_Column_{1}", iterLV.Name, i.ToString("000")), iterLV.Columns[i].Width.ToString());
			}

			iterLV = listViewExitEventRules;
			for (int i = 0; i < iterLV.Columns.Count; i++)
			{
				appSection.Add(string.Format("{0}_Column_{1}", iterLV.Name, i.ToString("000")), iterLV.Columns[i].Width.ToString());
			}

			iterLV = listViewPersonalDocumentTypes;
			for (int i = 0; i < iterLV.Columns.Count; i++)
			{
				appSection.Add(string.Format("{0}_Column_{1}", iterLV.Name, i.ToString("000")), iterLV.Columns[i].Width.ToString());
			}

			iterLV = listViewPersonalDocumentIssuingStates;
			for (int i = 0; i < iterLV.Columns.Count; i++)
			{
				appSection.Add(string.Format("{0}_Column_{1}", iterLV.Name, i.ToString("000")), iterLV.Columns[i].Width.ToString());
			}

			appSection = ConfigurationXml.AppendConfiguration(appSection, this);
			appSection.Add(tabControl1.Name, tabControl1.SelectedIndex.ToString());

			ConfigurationXml.SetSection(this, Name, appSection);
		}

		/// <summary>
		/// The exit-rule list supports only Insert and Delete. Editing is done through the button,
		/// since this list has no Enter or double-click handler.
		/// </summary>
		private void listView2_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Insert)
			{
				button9_Click(this, EventArgs.Empty);
			}
			else if (e.KeyCode == Keys.Delete)
			{
				button8_Click(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// The button's DialogResult of OK is already set when Click runs, so assigning None here
		/// keeps the dialog open. The missing-folder branch shows the selector but does not return,
		/// so the checks below still run. The dialog stays open even if a folder is picked, and OK
		/// has to be pressed again.
		/// </summary>
		private void OKBtn_Click(object sender, EventArgs e)
		{
			if (_selectedStromItem == null)
			{
				DialogResult = DialogResult.None;
				MessageBox.Show(rsFolderNotSelected, DiaText.WARNING, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				button2_Click(this, EventArgs.Empty);
			}

			if (SaveEventOnRegistrationUse)
			{
				List<EventRuleArg> exitEvents = ExitEvents;
				foreach (ListViewItem item in listViewExitEventRules.Items)
				{
					// An exit rule conflicts with the issuing mark when system and module match
					// and the key is equal or the rule's key is negative, meaning any key.
					// Example: with mark 3/7/12, the rules 3/7/12 and 3/7/-1 block OK, while
					// 3/7/13 passes.
					if (((EventRuleArg)item.Tag).IdSystem == SaveEventOnRegistrationSID
						&& ((EventRuleArg)item.Tag).IdModule == SaveEventOnRegistrationRID)
					{
						if (((EventRuleArg)item.Tag).KeyCode == SaveEventOnRegistrationKey
							|| ((EventRuleArg)item.Tag).KeyCode < 0)
						{
							DialogResult = DialogResult.None;
							listViewExitEventRules.SelectedItems.Clear();
							item.Selected = true;
							listViewExitEventRules.EnsureVisible(item.Index);
							// Selects the conflicting rule and switches to its tab before the
							// message, so the user sees which row to change.
							tabControl1.SelectedTab = tabPage2;
							MessageBox.Show(rsExitRuleCannotBeTheSameAsEntryArchiveMark, DiaText.WARNING, MessageBoxButtons.OK, MessageBoxIcon.Stop);
							return;
						}
					}
				}
				// The system and module checks run only when their checkbox is set.
				// EditSystemConfigurationDlg_Shown already unchecks a checkbox whose stored values
				// could not be resolved.
				if (comboBoxSystemID.SelectedItem == null)
				{
					DialogResult = DialogResult.None;
					tabControl1.SelectedTab = tabPageArchiveMarks;
					comboBoxSystemID.Select();
					MessageBox.Show(rsSystemNotSelected, DiaText.WARNING, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				if (comboBoxModuleID.SelectedItem == null)
				{
					DialogResult = DialogResult.None;
					tabControl1.SelectedTab = tabPageArchiveMarks;
					comboBoxModuleID.Select();
					MessageBox.Show(rsModuleNotSelected, DiaText.WARNING, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
			}

			if (SaveEventOnReleaseUse)
			{
				if (comboBoxReturnCardSystemID.SelectedItem == null)
				{
					DialogResult = DialogResult.None;
					tabControl1.SelectedTab = tabPageArchiveMarks;
					comboBoxReturnCardSystemID.Select();
					MessageBox.Show(rsSystemNotSelected, DiaText.WARNING, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				if (comboBoxReturnCardModuleID.SelectedItem == null)
				{
					DialogResult = DialogResult.None;
					tabControl1.SelectedTab = tabPageArchiveMarks;
					comboBoxReturnCardModuleID.Select();
					MessageBox.Show(rsModuleNotSelected, DiaText.WARNING, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
			}
		}

		/// <summary>
		/// Edit needs exactly one selected row, and delete needs at least one. The same rule is
		/// used for issuing states and exit rules.
		/// </summary>
		private void listViewPersonalDocumentTypes_SelectedIndexChanged(object sender, EventArgs e)
		{
			buttonEditPersonalDocument.Enabled = listViewPersonalDocumentTypes.SelectedItems.Count == 1;
			buttonDeletePersonalDocument.Enabled = listViewPersonalDocumentTypes.SelectedItems.Count > 0;
		}

		/// <summary>
		/// Returns the current tagged types. They are handed to the edit dialog together with the
		/// type being created or edited.
		/// </summary>
		private List<PersonalDocumentType> GetDocumentTypes()
		{
			List<PersonalDocumentType> pds = new List<PersonalDocumentType>();
			foreach (ListViewItem lvi in listViewPersonalDocumentTypes.Items)
			{
				pds.Add((PersonalDocumentType)lvi.Tag);
			}
			return pds;
		}

		/// <summary>
		/// A null result from the dialog adds nothing. Otherwise the new row becomes the only
		/// selection and is scrolled into view.
		/// </summary>
		private void buttonNewPersonalDocumentType_Click(object sender, EventArgs e)
		{
			PersonalDocumentType pd = APSAdministrator.Dialogs.EditPersonalDocumentTypeDlg.New(GetDocumentTypes());
			if (pd != null)
			{
				ListViewItem lvi = new ListViewItem(pd.DocumentType.ToString());
				lvi.SubItems.Add(pd.Description);
				listViewPersonalDocumentTypes.Items.Add(lvi);
				listViewPersonalDocumentTypes.SelectedItems.Clear();
				lvi.Tag = pd;
				lvi.Selected = true;
				listViewPersonalDocumentTypes.EnsureVisible(lvi.Index);
			}
		}

		/// <summary>
		/// The dialog edits the tagged object in place, and both column texts are refreshed from it
		/// only on a true result.
		/// </summary>
		private void buttonEditPersonalDocument_Click(object sender, EventArgs e)
		{
			if (listViewPersonalDocumentTypes.SelectedItems.Count == 1)
			{
				ListViewItem lvi = listViewPersonalDocumentTypes.SelectedItems[0];
				if (APSAdministrator.Dialogs.EditPersonalDocumentTypeDlg.Edit((PersonalDocumentType)lvi.Tag, GetDocumentTypes()))
				{
					lvi.SubItems[0].Text = ((PersonalDocumentType)lvi.Tag).DocumentType.ToString();
					lvi.SubItems[1].Text = ((PersonalDocumentType)lvi.Tag).Description;
				}
			}
		}

		private void buttonDeletePersonalDocument_Click(object sender, EventArgs e)
		{
			if (listViewPersonalDocumentTypes.SelectedItems.Count > 0 &&
					MessageBox.Show(string.Format(rsDeleteItems, listViewPersonalDocumentTypes.SelectedItems.Count),
					DiaText.QUESTION, MessageBoxButtons.YesNo,
					MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
			{
				while (listViewPersonalDocumentTypes.SelectedItems.Count > 0)
				{
					listViewPersonalDocumentTypes.Items.Remove(listViewPersonalDocumentTypes.SelectedItems[0]);
				}
			}
		}

		/// <summary>
		/// Keys act only without modifiers, so combinations such as Shift+Delete are ignored.
		/// </summary>
		private void listViewPersonalDocumentTypes_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Insert && e.Modifiers == 0)
			{
				buttonNewPersonalDocumentType_Click(this, EventArgs.Empty);
			}
			else if (e.KeyCode == Keys.Enter && e.Modifiers == 0)
			{
				buttonEditPersonalDocument_Click(this, EventArgs.Empty);
			}
			else if (e.KeyCode == Keys.Delete && e.Modifiers == 0)
			{
				buttonDeletePersonalDocument_Click(this, EventArgs.Empty);
			}
		}

		private void listViewPersonalDocumentIssuingStates_SelectedIndexChanged(object sender, EventArgs e)
		{
			buttonEditIssuingState.Enabled = listViewPersonalDocumentIssuingStates.SelectedItems.Count == 1;
			buttonDeleteIssuingState.Enabled = listViewPersonalDocumentIssuingStates.SelectedItems.Count > 0;
		}

		/// <summary>
		/// Current tagged issuing states, passed to the state dialog together with the state being
		/// created or edited.
		/// </summary>
		private List<PersonalDocumentIssuingState> GetIssuingStates()
		{
			List<PersonalDocumentIssuingState> states = new List<PersonalDocumentIssuingState>();
			foreach (ListViewItem lvi in listViewPersonalDocumentIssuingStates.Items)
			{
				states.Add((PersonalDocumentIssuingState)lvi.Tag);
			}
			return states;
		}

		private void buttonNewIssuingState_Click(object sender, EventArgs e)
		{
			PersonalDocumentIssuingState state = APSAdministrator.Dialogs.EditPersonalDocumentIssuingState.New(GetIssuingStates());
			if (state != null)
			{
				ListViewItem lvi = new ListViewItem(state.StateCode);
				lvi.SubItems.Add(state.Description);
				lvi.Tag = state;
				listViewPersonalDocumentIssuingStates.Items.Add(lvi);
				listViewPersonalDocumentIssuingStates.SelectedItems.Clear();
				lvi.Selected = true;
				listViewPersonalDocumentIssuingStates.EnsureVisible(lvi.Index);
			}
		}

		/// <summary>
		/// Also wired to the list's double-click. It works on exactly one selected row and
		/// refreshes both columns when the dialog reports a change.
		/// </summary>
		private void buttonEditIssuingState_Click(object sender, EventArgs e)
		{
			if (listViewPersonalDocumentIssuingStates.SelectedItems.Count == 1)
			{
				ListViewItem lvi = listViewPersonalDocumentIssuingStates.SelectedItems[0];
				if (APSAdministrator.Dialogs.EditPersonalDocumentIssuingState.Edit((PersonalDocumentIssuingState)lvi.Tag, GetIssuingStates()))
				{
					lvi.SubItems[0].Text = ((PersonalDocumentIssuingState)lvi.Tag).StateCode;
					lvi.SubItems[1].Text = ((PersonalDocumentIssuingState)lvi.Tag).Description;
				}
			}
		}

		private void buttonDeleteIssuingState_Click(object sender, EventArgs e)
		{
			if (listViewPersonalDocumentIssuingStates.SelectedItems.Count > 0 &&
					MessageBox.Show(string.Format(rsDeleteItems, listViewPersonalDocumentIssuingStates.SelectedItems.Count),
					DiaText.QUESTION, MessageBoxButtons.YesNo,
					MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
			{
				while (listViewPersonalDocumentIssuingStates.SelectedItems.Count > 0)
				{
					listViewPersonalDocumentIssuingStates.Items.Remove(listViewPersonalDocumentIssuingStates.SelectedItems[0]);
				}
			}
		}

		private void listViewPersonalDocumentIssuingStates_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Insert && e.Modifiers == 0)
			{
				buttonNewIssuingState_Click(this, EventArgs.Empty);
			}
			else if (e.KeyCode == Keys.Enter && e.Modifiers == 0)
			{
				buttonEditIssuingState_Click(this, EventArgs.Empty);
			}
			else if (e.KeyCode == Keys.Delete && e.Modifiers == 0)
			{
				buttonDeleteIssuingState_Click(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Clicking the folder name has the same effect as the folder button.
		/// </summary>
		private void labelFolder_Click(object sender, EventArgs e)
		{
			button2_Click(this, EventArgs.Empty);
		}

		/// <summary>
		/// Deletes the selected exit rules after a confirmation with No as the default button. Also
		/// called for the Delete key in listView2_KeyDown.
		/// </summary>
		private void button8_Click(object sender, EventArgs e)
		{
			if (listViewExitEventRules.SelectedItems.Count > 0 &&
					MessageBox.Show(string.Format(rsDeleteItems, listViewExitEventRules.SelectedItems.Count),
					DiaText.QUESTION, MessageBoxButtons.YesNo,
					MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
			{
				while (listViewExitEventRules.SelectedItems.Count > 0)
				{
					listViewExitEventRules.Items.Remove(listViewExitEventRules.SelectedItems[0]);
				}
			}
		}

		/// <summary>
		/// Creates a rule through a dialog that receives the database and the current rules. A
		/// dialog exception is shown and leaves era null, so nothing is added. The new row always
		/// shows KeyComboBoxString in its key column, while the ExitEvents setter shows the number
		/// for non-negative codes.
		/// </summary>
		private void button9_Click(object sender, EventArgs e)
		{
			EventRuleArg era = null;
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				era = APSAdministrator.Dialogs.EditEventRuleArgDlg.New(_database, ExitEvents);
				Cursor.Current = Cursors.Default;
			}
			catch (Exception ex)
			{
				Cursor.Current = Cursors.Default;
				MessageBox.Show(ex.Message, DiaText.ERROR, MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}

			if (era != null)
			{
				listViewExitEventRules.SelectedItems.Clear();
				try
				{
					Cursor.Current = Cursors.WaitCursor;
					// The controller and module are loaded one at a time here, and either one
					// falls back to its numeric id when it cannot be found.
					IDController c = _database.LoadIDController(era.IdSystem);
					ListViewItem lvi = null;
					if (c != null)
					{
						lvi = new ListViewItem(c.ComboBoxString);
						IDModuleDefinition id = _database.LoadIDModuleDefinitionCollection(c).ContainsModule(era.IdSystem, era.IdModule);
						if (id != null)
						{
							lvi.SubItems.Add(id.ComboBoxString);
						}
						else
						{
							lvi.SubItems.Add(era.IdModule.ToString());
						}
					}
					else
					{
						lvi = new ListViewItem(era.IdSystem.ToString());
						lvi.SubItems.Add(era.IdModule.ToString());
					}
					lvi.SubItems.Add(era.KeyComboBoxString);
					lvi.Tag = era;
					listViewExitEventRules.Items.Add(lvi);
					lvi.Selected = true;
					listViewExitEventRules.EnsureVisible(lvi.Index);
					Cursor.Current = Cursors.Default;
				}
				catch (Exception ex)
				{
					Cursor.Current = Cursors.Default;
					MessageBox.Show(ex.Message, DiaText.ERROR, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				}
			}
		}

		/// <summary>
		/// The dialog changes the tagged rule in place. All three columns are then rebuilt from it,
		/// using LoadIDModuleDefinition by module and system id.
		/// </summary>
		private void buttonEditExitRule_Click(object sender, EventArgs e)
		{
			if (listViewExitEventRules.SelectedItems.Count == 1)
			{
				ListViewItem lvi = listViewExitEventRules.SelectedItems[0];
				EventRuleArg era = (EventRuleArg)lvi.Tag;
				if (APSAdministrator.Dialogs.EditEventRuleArgDlg.Edit(era, _database, ExitEvents))
				{
					try
					{
						Cursor.Current = Cursors.WaitCursor;
						IDController c = _database.LoadIDController(era.IdSystem);
						lvi.SubItems[0].Text = c != null ? c.ComboBoxString : era.IdSystem.ToString();
						IDModuleDefinition id = _database.LoadIDModuleDefinition(era.IdModule, era.IdSystem);
						lvi.SubItems[1].Text = id != null ? id.ComboBoxString : era.IdModule.ToString();
						lvi.SubItems[2].Text = era.KeyComboBoxString;
						Cursor.Current = Cursors.Default;
					}
					catch (Exception ex)
					{
						Cursor.Current = Cursors.Default;
						MessageBox.Show(ex.Message, DiaText.ERROR, MessageBoxButtons.OK, MessageBoxIcon.Stop);
					}
				}
			}
		}

		private void listViewExitEventRules_SelectedIndexChanged(object sender, EventArgs e)
		{
			buttonEditExitRule.Enabled = listViewExitEventRules.SelectedItems.Count == 1;
			buttonDeleteExitRule.Enabled = listViewExitEventRules.SelectedItems.Count > 0;
		}

		/// <summary>
		/// Up needs the first selected row below the top, and Down needs the last selected row
		/// above the bottom. Example: with four rows and rows 1 and 3 selected, Up is enabled and
		/// Down is disabled.
		/// </summary>
		private void listViewRoutes_SelectedIndexChanged(object sender, EventArgs e)
		{
			buttonMoveRouteUp.Enabled = listViewRoutes.SelectedItems.Count > 0 && listViewRoutes.SelectedItems[0].Index > 0;
			buttonMoveRouteDown.Enabled = listViewRoutes.SelectedItems.Count > 0 && listViewRoutes.SelectedItems[listViewRoutes.SelectedItems.Count - 1].Index < (listViewRoutes.Items.Count - 1);
			buttonEditRoute.Enabled = listViewRoutes.SelectedItems.Count == 1;
			buttonDeleteRoute.Enabled = listViewRoutes.SelectedItems.Count > 0;
		}

		private void buttonHelp_Click(object sender, EventArgs e)
		{
			try
			{
				string link = "file://";
				string path = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
				char separator = Path.DirectorySeparatorChar;
				Program.Open(link + path + separator + TF.Winform.Translations.DiaText.UsersGuideFileName);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, DiaText.ERROR, MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}

		/// <summary>
		/// Runs after the caller's property setters. If the stored system or module could not be
		/// matched in the combos, the matching checkbox is cleared, and its CheckedChanged handler
		/// disables the related controls.
		/// </summary>
		private void EditSystemConfigurationDlg_Shown(object sender, EventArgs e)
		{
			if (comboBoxModuleID.SelectedItem == null || comboBoxSystemID.SelectedItem == null)
			{
				checkBoxInsertEventWhenIssuingCard.Checked = false;
			}
			if (comboBoxReturnCardSystemID.SelectedItem == null || comboBoxReturnCardModuleID.SelectedItem == null)
			{
				checkBoxInsertEventWhenReleasingCard.Checked = false;
			}
		}

		#region Operators and User Events

		/// <summary>
		/// The target person is the selected person node, or the parent of the selected event node.
		/// The dialog receives that person's current events. When the result has the same SystemId
		/// and EventCode as an existing child, that child's name and description are updated
		/// instead of a duplicate being added. The resulting node becomes the only selection.
		/// </summary>
		private void AssignUserEvent()
		{
			if (treeViewAssignedUserEvents.SelectedNodes.Count > 0)
			{
				TreeNode parent = null;
				if (treeViewAssignedUserEvents.SelectedNodes[0].Level == 0) // Vybrán operátor
				{
					parent = treeViewAssignedUserEvents.SelectedNodes[0];
				}
				else if (treeViewAssignedUserEvents.SelectedNodes[0].Level == 1) // Vybrán operátorský uživatelský požadavek
				{
					parent = treeViewAssignedUserEvents.SelectedNodes[0].Parent;
				}

				List<AssignedUserEvent> aue = new List<AssignedUserEvent>();
				foreach (TreeNode tn in parent.Nodes)
				{
					aue.Add((AssignedUserEvent)tn.Tag);
				}

				AssignedUserEvent ae = EditAssignedUserEventDlg.New(_database, aue);
				if (ae != null)
				{
					IDControllerCollection controllerCollection = null;
					try
					{
						Cursor.Current = Cursors.WaitCursor;
						controllerCollection = _database.LoadIDControllerCollection(false);
						Cursor.Current = Cursors.Default;
					}
					catch (Exception ex)
					{
						Cursor.Current = Cursors.Default;
						MessageBox.Show(ex.Message, DiaText.ERROR, MessageBoxButtons.OK, MessageBoxIcon.Stop);
						return;
					}

					string systemName = "?";
					string moduleEventName = "?";
					foreach (IDController cntrl in controllerCollection)
					{
						if (cntrl.HWAddress == ae.SystemId)
						{
							systemName = cntrl.ComboBoxString;
							if (cntrl.Flags == (int)IDControllerXRKR.IDControllerFlags.All)
							{
								foreach (IDUserEvent uEvent in cntrl.UserEvents)
								{
									if (uEvent.Code == ae.EventCode)
									{
										moduleEventName = uEvent.ComboBoxString;
										break;
									}
								}
							}
							else if (cntrl.Flags == (int)IDControllerXRKR.IDControllerFlags.XR)
							{
								foreach (IDModuleDefinition module in cntrl.Modules)
								{
									if (module.HWAddress == ae.EventCode)
									{
										moduleEventName = string.Format(IDUserEvent.GetUserEventFormatString(SystemTypes.XR), module.ComboBoxString);
										break;
									}
								}
							}
							else if (cntrl.Flags == (int)IDControllerXRKR.IDControllerFlags.KR)
							{
								foreach (IDModuleDefinition module in cntrl.Modules)
								{
									if (module.HWAddress == ae.EventCode)
									{
										moduleEventName = string.Format(IDUserEvent.GetUserEventFormatString(SystemTypes.KR), module.ComboBoxString);
										break;
									}
								}
							}
							break;
						}
					}

					// The new event is bound to the target person's Id before it is put into the
					// tree, so the AssignedUserEvents getter returns it with the right owner.
					ae.IdPerson = ((IDPerson)parent.Tag).Id;
					TreeNode node = null;
					foreach (TreeNode tn in parent.Nodes)
					{
						AssignedUserEvent p = (AssignedUserEvent)tn.Tag;
						if (ae.SystemId == p.SystemId && ae.EventCode == p.EventCode)
						{
							node = tn;
							break;
						}
					}
					if (node == null)
					{
						node = new TreeNode(string.Format("{0} ({1} / {2})", ae.Name, systemName, moduleEventName), 1, 1);
						node.Tag = ae;
						parent.Nodes.Add(node);
					}
					else
					{
						node.Text = string.Format("{0} ({1} / {2})", ae.Name, systemName, moduleEventName);
						((AssignedUserEvent)node.Tag).Name = ae.Name;
						((AssignedUserEvent)node.Tag).Description = ae.Description;
					}
					parent.ExpandAll();
					treeViewAssignedUserEvents.SelectedNodes.Clear();
					treeViewAssignedUserEvents.SelectedNodes.Add(node);
					node.EnsureVisible();
				}
			}
		}

		/// <summary>
		/// Works only for a single selected event node. The dialog edits the tagged event in place.
		/// Afterwards, any sibling that now has the same SystemId and EventCode is removed, so each
		/// system and code pair appears once per person.
		/// </summary>
		private void EditUserEvent()
		{
			if (treeViewAssignedUserEvents.SelectedNodes.Count == 1)
			{
				if (treeViewAssignedUserEvents.SelectedNodes[0].Level == 1) // Vybrán operátorský uživatelský požadavek
				{
					TreeNode node = treeViewAssignedUserEvents.SelectedNodes[0];
					TreeNode parent = node.Parent;
					List<AssignedUserEvent> aue = new List<AssignedUserEvent>();
					foreach (TreeNode tn in parent.Nodes)
					{
						aue.Add((AssignedUserEvent)tn.Tag);
					}
					AssignedUserEvent aueEdit = (AssignedUserEvent)node.Tag;
					if (EditAssignedUserEventDlg.Edit(_database, aueEdit, aue))
					{
						IDControllerCollection controllerCollection = null;
						try
						{
							Cursor.Current = Cursors.WaitCursor;
							controllerCollection = _database.LoadIDControllerCollection(false);
							Cursor.Current = Cursors.Default;
						}
						catch (Exception ex)
						{
							Cursor.Current = Cursors.Default;
							MessageBox.Show(ex.Message, DiaText.ERROR, MessageBoxButtons.OK, MessageBoxIcon.Stop);
							return;
						}

						string systemName = "?";
						string moduleEventName = "?";
						foreach (IDController cntrl in controllerCollection)
						{
							if (cntrl.HWAddress == aueEdit.SystemId)
							{
								systemName = cntrl.ComboBoxString;
								if (cntrl.Flags == (int)IDControllerXRKR.IDControllerFlags.All)
								{
									foreach (IDUserEvent uEvent in cntrl.UserEvents)
									{
										if (uEvent.Code == aueEdit.EventCode)
										{
											moduleEventName = uEvent.ComboBoxString;
											break;
										}
									}
								}
								else if (cntrl.Flags == (int)IDControllerXRKR.IDControllerFlags.XR)
								{
									foreach (IDModuleDefinition module in cntrl.Modules)
									{
										if (module.HWAddress == aueEdit.EventCode)
										{
											moduleEventName = string.Format(IDUserEvent.GetUserEventFormatString(SystemTypes.XR), module.ComboBoxString);
											break;
										}
									}
								}
								else if (cntrl.Flags == (int)IDControllerXRKR.IDControllerFlags.KR)
								{
									foreach (IDModuleDefinition module in cntrl.Modules)
									{
										if (module.HWAddress == aueEdit.EventCode)
										{
											moduleEventName = string.Format(IDUserEvent.GetUserEventFormatString(SystemTypes.KR), module.ComboBoxString);
											break;
										}
									}
								}
								break;
							}
						}

						node.Text = string.Format("{0} ({1} / {2})", aueEdit.Name, systemName, moduleEventName);
						node.EnsureVisible();
						for (int i = 0; i < parent.Nodes.Count; i++)
						{
							AssignedUserEvent p = (AssignedUserEvent)parent.Nodes[i].Tag;
							if ((aueEdit.SystemId == p.SystemId && aueEdit.EventCode == p.EventCode) &&
								(aueEdit != p))
							{
								parent.Nodes.RemoveAt(i);
								// Stepping back after RemoveAt keeps the loop from skipping the
								// node that moved into the freed index.
								i--;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Acts only when the first selected node is an event. After confirmation the selected
		/// event nodes are removed from their parents, and the parent of the first one becomes the
		/// new selection.
		/// </summary>
		private void RemoveUserEvent()
		{
			if (treeViewAssignedUserEvents.SelectedNodes.Count > 0 &&
				treeViewAssignedUserEvents.SelectedNodes[0].Level == 1) // Vybrán operátorský uživatelský požadavek
			{
				if (MessageBox.Show(string.Format(rsDeleteItems, treeViewAssignedUserEvents.SelectedNodes.Count.ToString()),
					DiaText.QUESTION, MessageBoxButtons.YesNo,
					MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
				{
					TreeNode parent = treeViewAssignedUserEvents.SelectedNodes[0].Parent;
					for (int i = 0; i < treeViewAssignedUserEvents.SelectedNodes.Count; i++)
					{
						treeViewAssignedUserEvents.SelectedNodes[i].Parent.Nodes.Remove(treeViewAssignedUserEvents.SelectedNodes[i]);
					}
					treeViewAssignedUserEvents.SelectedNodes.Clear();
					treeViewAssignedUserEvents.SelectedNodes.Add(parent);
					parent.EnsureVisible();
				}
			}
		}

		private void buttonAssignUserEvent_Click(object sender, EventArgs e)
		{
			AssignUserEvent();
		}

		private void buttonEditUserEvent_Click(object sender, EventArgs e)
		{
			EditUserEvent();
		}

		private void buttonRemoveUserEvent_Click(object sender, EventArgs e)
		{
			RemoveUserEvent();
		}

		/// <summary>
		/// Cancelling every collapse keeps the two-level tree permanently expanded. The tree also
		/// hides the plus and minus boxes.
		/// </summary>
		private void treeViewAssignedUserEvents_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
		{
			e.Cancel = true;
		}

		/// <summary>
		/// Recomputes every button on the operators tab from the current selection. The tree's
		/// MultiSameParent mode keeps all selected nodes under one parent, so the first node's
		/// parent and level stand for the whole selection.
		/// </summary>
		private void EnableAssignedUserEventsControls()
		{
			buttonAssignUserEvent.Enabled =
				(treeViewAssignedUserEvents.SelectedNodes.Count > 0 &&
				treeViewAssignedUserEvents.SelectedNodes[0].Level == 1 /* Vybrán operátorský uživatelský požadavek */) ||
				(treeViewAssignedUserEvents.SelectedNodes.Count == 1 &&
				treeViewAssignedUserEvents.SelectedNodes[0].Level == 0 /* Vybrán operátor: přiřazení k jinému operátorovi */);

			buttonEditUserEvent.Enabled =
				treeViewAssignedUserEvents.SelectedNodes.Count == 1 &&
				treeViewAssignedUserEvents.SelectedNodes[0].Level == 1; // Vybrán operátorský uživatelský požadavek

			buttonRemoveUserEvent.Enabled =
				treeViewAssignedUserEvents.SelectedNodes.Count > 0 &&
				treeViewAssignedUserEvents.SelectedNodes[0].Level == 1; // Vybrán operátorský uživatelský požadavek

			// The lowest and highest sibling indexes of the selection decide Up and Down. Example:
			// with siblings 0 to 3 and 1 and 2 selected, both are enabled, while selecting 0
			// disables Up.
			int min = int.MaxValue;
			int max = int.MinValue;
			foreach (TreeNode n in treeViewAssignedUserEvents.SelectedNodes)
			{
				if (min > n.Index)
				{
					min = n.Index;
				}
				if (max < n.Index)
				{
					max = n.Index;
				}
			}
			buttonUserEventUp.Enabled =
				treeViewAssignedUserEvents.SelectedNodes.Count > 0 &&
				treeViewAssignedUserEvents.SelectedNodes[0].Level > 0 &&
				min > 0;
			buttonUserEventDown.Enabled =
				treeViewAssignedUserEvents.SelectedNodes.Count > 0 &&
				treeViewAssignedUserEvents.SelectedNodes[0].Level > 0 &&
				max < treeViewAssignedUserEvents.SelectedNodes[0].Parent.Nodes.Count - 1;

			buttonAddUser.Enabled = true;

			buttonRemoveUser.Enabled =
				treeViewAssignedUserEvents.SelectedNodes.Count > 0 &&
				treeViewAssignedUserEvents.SelectedNodes[0].Level == 0;

			buttonCopy.Enabled =
				(treeViewAssignedUserEvents.SelectedNodes.Count > 0 &&
				treeViewAssignedUserEvents.SelectedNodes[0].Level == 1) ||
				(treeViewAssignedUserEvents.SelectedNodes.Count == 1 &&
				treeViewAssignedUserEvents.SelectedNodes[0].Level == 0 &&
				treeViewAssignedUserEvents.SelectedNodes[0].Nodes.Count > 0);

			// Paste parses the clipboard on every selection change, so it is enabled only while
			// the clipboard holds a readable event list.
			buttonPaste.Enabled =
				AssignedUserEventsFomClipboard().Count > 0 &&
				treeViewAssignedUserEvents.SelectedNodes.Count > 0;
		}

		/// <summary>
		/// Reads clipboard text as XML whose root is AssignedUserEvents and loads each child named
		/// like the AssignedUserEvent type. Any failure, such as an empty clipboard, plain text or
		/// a malformed element, yields an empty list instead of an exception. XmlResolver is null,
		/// so external resources named in the text are not fetched.
		/// </summary>
		private List<AssignedUserEvent> AssignedUserEventsFomClipboard()
		{
			List<AssignedUserEvent> aues = new List<AssignedUserEvent>();
			try
			{
				IDataObject iData = Clipboard.GetDataObject();
				if (iData.GetDataPresent(DataFormats.Text))
				{
					XmlDocument xmlDoc = new XmlDocument();
					xmlDoc.XmlResolver = null;
					xmlDoc.LoadXml((string)iData.GetData(DataFormats.Text));
					if (xmlDoc.DocumentElement.Name == "AssignedUserEvents")
					{
						foreach (XmlNode node in xmlDoc.DocumentElement.ChildNodes)
						{
							if (node.Name == typeof(AssignedUserEvent).Name)
							{
								AssignedUserEvent aue = new AssignedUserEvent();
								aue.LoadFromXml(node);
								aues.Add(aue);
							}
						}
					}
				}
			}
			catch
			{
				return new List<AssignedUserEvent>();
			}

			return aues;
		}

		private void treeViewAssignedUserEvents_SelectionsChanged(object sender, EventArgs e)
		{
			EnableAssignedUserEventsControls();
		}

		private void buttonUserEventUp_Click(object sender, EventArgs e)
		{
			UserEventUp();
		}

		private void buttonUserEventDown_Click(object sender, EventArgs e)
		{
			UserEventDown();
		}

		/// <summary>
		/// Guarded by the button's Enabled state, so it repeats the same conditions. Selected
		/// siblings are swapped upward one place each in a forward scan, which moves a selected
		/// block together, and the buttons are recomputed afterwards.
		/// </summary>
		private void UserEventUp()
		{
			if (buttonUserEventUp.Enabled)
			{
				TreeNodeCollection nodes = treeViewAssignedUserEvents.SelectedNodes[0].Parent.Nodes;
				for (int i = 1; i < nodes.Count; i++)
				{
					if (treeViewAssignedUserEvents.SelectedNodes.Contains(nodes[i]))
					{
						TreeNode tn = nodes[i];
						nodes.RemoveAt(i);
						nodes.Insert(i - 1, tn);
					}
				}
				EnableAssignedUserEventsControls();
			}
		}
		/// <summary>
		/// The backward scan starts at the second-to-last node, because the last one cannot move
		/// down. This keeps a selected block together as it moves down one place.
		/// </summary>
		private void UserEventDown()
		{
			if (buttonUserEventDown.Enabled)
			{
				TreeNodeCollection nodes = treeViewAssignedUserEvents.SelectedNodes[0].Parent.Nodes;
				for (int i = nodes.Count - 2; i > -1; i--)
				{
					if (treeViewAssignedUserEvents.SelectedNodes.Contains(nodes[i]))
					{
						TreeNode tn = nodes[i];
						nodes.RemoveAt(i);
						nodes.Insert(i + 1, tn);
					}
				}
				EnableAssignedUserEventsControls();
			}
		}

		private void buttonAddUser_Click(object sender, EventArgs e)
		{
			AddUser();
		}

		private void buttonRemoveUser_Click(object sender, EventArgs e)
		{
			RemoveUser();
		}

		/// <summary>
		/// People who already have a node, matched by Id, are selected instead of added again. New
		/// people are appended with the administrator icon where it applies. Either way, the
		/// selection becomes exactly the chosen people.
		/// </summary>
		private void AddUser()
		{
			List<IDPerson> people = APSAdministrator.Dialogs.SelectPersonDlg.Select(this, _database);
			if (people.Count > 0)
			{
				treeViewAssignedUserEvents.SelectedNodes.Clear();
				foreach (IDPerson person in people)
				{
					bool existInTreeView = false;
					for (int i = 0; i < treeViewAssignedUserEvents.Nodes.Count; i++)
					{
						if (((IDPerson)treeViewAssignedUserEvents.Nodes[i].Tag).Id == person.Id)
						{
							existInTreeView = true;
							treeViewAssignedUserEvents.SelectedNodes.Add(treeViewAssignedUserEvents.Nodes[i]);
							break;
						}
					}

					if (!existInTreeView)
					{
						TreeNode newOperatorNode = new TreeNode(person.ToString(), 0, 0);
						if (person.IsAdministrator())
						{
							newOperatorNode.ImageIndex = 2;
							newOperatorNode.SelectedImageIndex = 2;
						}
						newOperatorNode.Tag = person;
						treeViewAssignedUserEvents.Nodes.Add(newOperatorNode);
						treeViewAssignedUserEvents.SelectedNodes.Add(newOperatorNode);
					}
				}
			}
		}

		/// <summary>
		/// Administrators are never removed. If every selected person is an administrator, only an
		/// information box is shown. If some are, a second confirmation lists them. Example: with
		/// administrators A and B, the list text is a line break, then A, a comma and a line break,
		/// then B and a final line break.
		/// </summary>
		private void RemoveUser()
		{
			if (buttonRemoveUser.Enabled)
			{
				if (MessageBox.Show(string.Format(rsDeleteItems, treeViewAssignedUserEvents.SelectedNodes.Count.ToString()),
					DiaText.QUESTION, MessageBoxButtons.YesNo,
					MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
				{
					string adminList = string.Empty;
					bool allAreAdmins = true;
					for (int i = 0; i < treeViewAssignedUserEvents.SelectedNodes.Count; i++)
					{
						if (((IDPerson)treeViewAssignedUserEvents.SelectedNodes[i].Tag).IsAdministrator())
						{
							adminList = adminList == string.Empty ? "\r\n" + ((IDPerson)treeViewAssignedUserEvents.SelectedNodes[i].Tag).ToString() : adminList + ",\r\n" + ((IDPerson)treeViewAssignedUserEvents.SelectedNodes[i].Tag).ToString();
						}
						else
						{
							allAreAdmins = false;
						}
					}
					if (allAreAdmins)
					{
						MessageBox.Show(rsSelectionContainsOnlyAdministrators,
							DiaText.INFORMATION, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						return;
					}
					if (adminList != string.Empty)
					{
						adminList += "\r\n";
						if (ExtendedMessageBox.Show(string.Format(rsSelectionContainsAdministrators, adminList),
							DiaText.QUESTION, MessageBoxButtons.YesNo,
							MessageBoxIcon.Question, MessageBoxDefaultButton.Button2, false, false, true, this) != DialogResult.Yes)
						{
							return;
						}
					}
					// Only top-level nodes of people who are not administrators are removed, using
					// each selected node's index in the root collection. The selection is cleared
					// afterwards.
					for (int i = 0; i < treeViewAssignedUserEvents.SelectedNodes.Count; i++)
					{
						if (!((IDPerson)treeViewAssignedUserEvents.SelectedNodes[i].Tag).IsAdministrator())
						{
							treeViewAssignedUserEvents.Nodes.RemoveAt(treeViewAssignedUserEvents.SelectedNodes[i].Index);
						}
					}
					treeViewAssignedUserEvents.SelectedNodes.Clear();
				}
			}
		}

		/// <summary>
		/// A selected person copies all of that person's events, and selected events copy just
		/// those events. They are serialized under an AssignedUserEvents root as clipboard text.
		/// Passing false means the data is not kept on the clipboard after the application exits.
		/// The buttons are refreshed at the end so Paste can become enabled at once.
		/// </summary>
		private void CopyAssignedUserEvents()
		{
			if (treeViewAssignedUserEvents.SelectedNodes.Count > 0)
			{
				List<AssignedUserEvent> aues = new List<AssignedUserEvent>();
				if (treeViewAssignedUserEvents.SelectedNodes[0].Level == 0)
				{
					foreach (TreeNode tn in treeViewAssignedUserEvents.SelectedNodes[0].Nodes)
					{
						aues.Add((AssignedUserEvent)tn.Tag);
					}
				}
				else if (treeViewAssignedUserEvents.SelectedNodes[0].Level == 1)
				{
					foreach (TreeNode tn in treeViewAssignedUserEvents.SelectedNodes)
					{
						aues.Add((AssignedUserEvent)tn.Tag);
					}
				}

				if (aues.Count > 0)
				{
					XmlDocument xmlDoc = new XmlDocument();
					xmlDoc.LoadXml("<?xml version=\"1.0\" encoding=\"unicode\"?><!-- APS Administrator --><AssignedUserEvents></AssignedUserEvents>");
					foreach (AssignedUserEvent aue in aues)
					{
						xmlDoc.DocumentElement.AppendChild(aue.SaveToXml(xmlDoc));
					}

					Clipboard.SetDataObject(xmlDoc.InnerXml, false);
				}
			}
			EnableAssignedUserEventsControls();
		}

		/// <summary>
		/// Selected person nodes, or the parent of the selected events, receive the clipboard
		/// events. An event with the same SystemId and EventCode as an existing child updates that
		/// child's name, description and label. Any other event is added as a clone bound to the
		/// target person. Only the added nodes become the new selection.
		/// </summary>
		private void PasteAssignedUserEvents()
		{
			List<AssignedUserEvent> aues = AssignedUserEventsFomClipboard();
			if (treeViewAssignedUserEvents.SelectedNodes.Count > 0 && aues.Count > 0)
			{
				IDControllerCollection controllerCollection = null;
				try
				{
					Cursor.Current = Cursors.WaitCursor;
					controllerCollection = _database.LoadIDControllerCollection(false);
					Cursor.Current = Cursors.Default;
				}
				catch (Exception ex)
				{
					Cursor.Current = Cursors.Default;
					MessageBox.Show(ex.Message, DiaText.ERROR, MessageBoxButtons.OK, MessageBoxIcon.Stop);
					return;
				}

				List<TreeNode> parents = new List<TreeNode>();
				if (treeViewAssignedUserEvents.SelectedNodes[0].Level == 0)
				{
					foreach (TreeNode tn in treeViewAssignedUserEvents.SelectedNodes)
					{
						parents.Add(tn);
					}
				}
				else if (treeViewAssignedUserEvents.SelectedNodes[0].Level == 1)
				{
					parents.Add(treeViewAssignedUserEvents.SelectedNodes[0].Parent);
				}
				List<TreeNode> newSelectedNodes = new List<TreeNode>();
				foreach (TreeNode parent in parents)
				{
					List<AssignedUserEvent> newaue = new List<AssignedUserEvent>();
					foreach (AssignedUserEvent aue in aues)
					{
						bool isAlreadyExists = false;
						foreach (TreeNode tn in parent.Nodes)
						{
							if (((AssignedUserEvent)tn.Tag).SystemId == aue.SystemId && ((AssignedUserEvent)tn.Tag).EventCode == aue.EventCode)
							{
								isAlreadyExists = true;
								((AssignedUserEvent)tn.Tag).Name = aue.Name;
								((AssignedUserEvent)tn.Tag).Description = aue.Description;
								string systemName = "?";
								string moduleEventName = "?";
								foreach (IDController cntrl in controllerCollection)
								{
									if (cntrl.HWAddress == aue.SystemId)
									{
										systemName = cntrl.ComboBoxString;
										if (cntrl.Flags == (int)IDControllerXRKR.IDControllerFlags.All)
										{
											foreach (IDUserEvent uEvent in cntrl.UserEvents)
											{
												if (uEvent.Code == aue.EventCode)
												{
													moduleEventName = uEvent.ComboBoxString;
													break;
												}
											}
										}
										else if (cntrl.Flags == (int)IDControllerXRKR.IDControllerFlags.XR)
										{
											foreach (IDModuleDefinition module in cntrl.Modules)
											{
												if (module.HWAddress == aue.EventCode)
												{
													moduleEventName = string.Format(IDUserEvent.GetUserEventFormatString(SystemTypes.XR), module.ComboBoxString);
													break;
												}
											}
										}
										else if (cntrl.Flags == (int)IDControllerXRKR.IDControllerFlags.KR)
										{
											foreach (IDModuleDefinition module in cntrl.Modules)
											{
												if (module.HWAddress == aue.EventCode)
												{
													moduleEventName = string.Format(IDUserEvent.GetUserEventFormatString(SystemTypes.KR), module.ComboBoxString);
													break;
												}
											}
										}
										break;
									}
								}
								tn.Text = string.Format("{0} ({1} / {2})", aue.Name, systemName, moduleEventName);
								break;
							}
						}

						if (!isAlreadyExists)
						{
							newaue.Add(aue);
						}
					}

					foreach (AssignedUserEvent aue in newaue)
					{
						string systemName = "?";
						string moduleEventName = "?";
						foreach (IDController cntrl in controllerCollection)
						{
							if (cntrl.HWAddress == aue.SystemId)
							{
								systemName = cntrl.ComboBoxString;
								if (cntrl.Flags == (int)IDControllerXRKR.IDControllerFlags.All)
								{
									foreach (IDUserEvent uEvent in cntrl.UserEvents)
									{
										if (uEvent.Code == aue.EventCode)
										{
											moduleEventName = uEvent.ComboBoxString;
											break;
										}
									}
								}
								else if (cntrl.Flags == (int)IDControllerXRKR.IDControllerFlags.XR)
								{
									foreach (IDModuleDefinition module in cntrl.Modules)
									{
										if (module.HWAddress == aue.EventCode)
										{
											moduleEventName = string.Format(IDUserEvent.GetUserEventFormatString(SystemTypes.XR), module.ComboBoxString);
											break;
										}
									}
								}
								else if (cntrl.Flags == (int)IDControllerXRKR.IDControllerFlags.KR)
								{
									foreach (IDModuleDefinition module in cntrl.Modules)
									{
										if (module.HWAddress == aue.EventCode)
										{
											moduleEventName = string.Format(IDUserEvent.GetUserEventFormatString(SystemTypes.KR), module.ComboBoxString);
											break;
										}
									}
								}
								break;
							}
						}
						TreeNode node = new TreeNode(string.Format("{0} ({1} / {2})", aue.Name, systemName, moduleEventName), 1, 1);
						// Cloning gives each target person its own object, so pasting one set into
						// several people does not share instances between them.
						node.Tag = aue.Clone();
						((AssignedUserEvent)node.Tag).IdPerson = ((IDPerson)parent.Tag).Id;
						parent.Nodes.Add(node);
						newSelectedNodes.Add(node);
					}
					parent.ExpandAll();
				}

				if (newSelectedNodes.Count > 0)
				{
					treeViewAssignedUserEvents.SelectedNodes.Clear();
					foreach (TreeNode tn in newSelectedNodes)
					{
						treeViewAssignedUserEvents.SelectedNodes.Add(tn);
					}
				}
			}
		}

		private void buttonCopy_Click(object sender, EventArgs e)
		{
			CopyAssignedUserEvents();
		}

		private void buttonPaste_Click(object sender, EventArgs e)
		{
			PasteAssignedUserEvents();
		}

		#endregion

		/// <summary>
		/// Enables or disables the six issuing-mark controls together to match the checkbox.
		/// </summary>
		private void checkBox1_CheckedChanged(object sender, EventArgs e)
		{
			labelSystemID.Enabled = checkBoxInsertEventWhenIssuingCard.Checked;
			labelModuleID.Enabled = checkBoxInsertEventWhenIssuingCard.Checked;
			comboBoxSystemID.Enabled = checkBoxInsertEventWhenIssuingCard.Checked;
			comboBoxModuleID.Enabled = checkBoxInsertEventWhenIssuingCard.Checked;
			labelKeyCode.Enabled = checkBoxInsertEventWhenIssuingCard.Checked;
			comboBoxKeyCode.Enabled = checkBoxInsertEventWhenIssuingCard.Checked;
		}

		private void checkBoxInsertEventWhenReleasingCard_CheckedChanged(object sender, EventArgs e)
		{
			labelReturnCardSystemID.Enabled = checkBoxInsertEventWhenReleasingCard.Checked;
			comboBoxReturnCardSystemID.Enabled = checkBoxInsertEventWhenReleasingCard.Checked;
			labelReturnCardModuleID.Enabled = checkBoxInsertEventWhenReleasingCard.Checked;
			comboBoxReturnCardModuleID.Enabled = checkBoxInsertEventWhenReleasingCard.Checked;
			labelReturnCardKeyCode.Enabled = checkBoxInsertEventWhenReleasingCard.Checked;
			comboBoxReturnCardKeyCode.Enabled = checkBoxInsertEventWhenReleasingCard.Checked;
		}

		/// <summary>
		/// Remembers the selected reader's address, refills the module combo with the reader
		/// modules of the newly selected controller, and reselects the same address if that
		/// controller has one. Example: reader 7 stays selected when the new controller also has a
		/// reader 7. With nothing selected the remembered address is 0, so a module at address 0
		/// would become selected.
		/// </summary>
		private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
		{
			int oldSkpId = 0;
			if (comboBoxModuleID.SelectedItem != null)
			{
				oldSkpId = (comboBoxModuleID.SelectedItem as IDModuleDefinition).HWAddress;
			}
			comboBoxModuleID.Items.Clear();
			if (comboBoxSystemID.SelectedItem != null)
			{
				IDController conId = comboBoxSystemID.SelectedItem as IDController;
				foreach (IDModuleDefinition skp in _modules)
				{
					if (skp.HWController == conId.HWAddress && skp.Flags == IDModuleDefinition.IDModuleType.IdreadingModule)
					{
						comboBoxModuleID.Items.Add(skp);
						if (skp.HWAddress == oldSkpId)
						{
							comboBoxModuleID.SelectedItem = skp;
						}
					}
				}
			}
		}

		/// <summary>
		/// Same refill rule as comboBox1_SelectedIndexChanged, applied to the card-return system
		/// and module combos.
		/// </summary>
		private void comboBoxReturnCardSystemID_SelectedIndexChanged(object sender, EventArgs e)
		{
			int oldSkpId = 0;
			if (comboBoxReturnCardModuleID.SelectedItem is IDModuleDefinition)
			{
				oldSkpId = ((IDModuleDefinition)comboBoxReturnCardModuleID.SelectedItem).HWAddress;
			}
			comboBoxReturnCardModuleID.Items.Clear();
			if (comboBoxReturnCardSystemID.SelectedItem is IDController)
			{
				IDController conId = (IDController)comboBoxReturnCardSystemID.SelectedItem;
				foreach (IDModuleDefinition skp in _modules)
				{
					if (skp.HWController == conId.HWAddress && skp.Flags == IDModuleDefinition.IDModuleType.IdreadingModule)
					{
						comboBoxReturnCardModuleID.Items.Add(skp);
						if (skp.HWAddress == oldSkpId)
						{
							comboBoxReturnCardModuleID.SelectedItem = skp;
						}
					}
				}
			}
		}

		/// <summary>
		/// Rebinds the combo to a freshly loaded area list and keeps the previous selection by Id,
		/// where 0 is used when none was selected. The handler is detached while rebinding, because
		/// setting DataSource or SelectedItem raises SelectedIndexChanged, which would call this
		/// method again. The finally block reattaches it even when the load fails, and load errors
		/// are shown through ExtendedMessageBox.
		/// </summary>
		private void RefreshAreas(ComboBox comboBox)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				comboBox.SelectedIndexChanged -= comboBoxArea_SelectedIndexChanged;
				IDAreaCollection areaCollection = _database.LoadIDAreaCollection();
				int currentType = comboBox.SelectedItem is IDArea ? ((IDArea)comboBox.SelectedItem).Id : 0;
				comboBox.DisplayMember = "ComboBoxString";
				comboBox.DataSource = areaCollection;
				foreach (IDArea type in comboBox.DataSource as IDAreaCollection)
				{
					if (type.Id == currentType)
					{
						comboBox.SelectedItem = type;
						break;
					}
				}
				Cursor.Current = Cursors.Default;
			}
			catch (Exception ex)
			{
				ExtendedMessageBox.Exception(ex, this);
			}
			finally
			{
				comboBox.SelectedIndexChanged += comboBoxArea_SelectedIndexChanged;
			}
		}

		/// <summary>
		/// Each user selection reloads the area list from the database and restores the chosen area
		/// by Id.
		/// </summary>
		private void comboBoxArea_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (sender is ComboBox) RefreshAreas((ComboBox)sender);
		}

		/// <summary>
		/// The area combo is usable only while its checkbox is checked. The getter also ignores the
		/// combo when the checkbox is clear.
		/// </summary>
		private void checkBoxChangeAreaWhenCardIssued_CheckedChanged(object sender, EventArgs e)
		{
			comboBoxAreaWhenCardIssued.Enabled = checkBoxChangeAreaWhenCardIssued.Checked;
		}

		private void checkBoxChangeAreaWhenCardReturned_CheckedChanged(object sender, EventArgs e)
		{
			comboBoxAreaWhenCardReturned.Enabled = checkBoxChangeAreaWhenCardReturned.Checked;
		}

        /// <summary>
        /// Enables the expiration time option only while expiration itself is enabled.
        /// </summary>
        internal void checkBoxEnableExpiration_CheckedChanged(object sender, EventArgs e)
        {
            this.checkBoxEnableExpirationTimeSetting.Enabled = this.checkBoxEnableExpiration.Checked;
        }
    }
}
