/*
 * Edits the local settings of an administrator workstation through a tabbed dialog: attendant
 * workplace identity, archive marks on card issue and return, image monitor modules and timeout,
 * anti-passback monitor, and card printer and templates. The constructor loads the controllers,
 * key codes, printers and card templates from the database. The caller then sets the public
 * properties, and Shown pushes the stored ids into the combo boxes. Only after that are the change
 * handlers wired, so they can keep the private fields current while the user edits. The caller
 * reads the same properties back after the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using APS400nAdministrator.Core;
using APS400nAdministrator.Database;
using APSAdministrator.Dialogs;
using APSAdministrator.GT.Database;
using APSAdministrator.VIS.Properties;
using TF.Winform.Translations;

namespace APSAdministrator.VIS {
    public partial class EditLocalSettingDlg : Form, ITranslatable {
        /// <summary>
        /// Items are the empty string followed by the installed printer names, so an empty name
        /// selects the blank first entry.
        /// </summary>
        public string PrinterName {
            get {
                return (string)comboBoxCardPrinter.SelectedItem;
            }
            set {
                comboBoxCardPrinter.SelectedItem = value;
            }
        }
        
        /// <summary>
        /// The getter casts the selected item to IDFile. The setter walks every item and selects
        /// those whose Id matches, so if several share an id the last one stays selected. Id 0 is
        /// the "--- N/A ---" entry added in the constructor.
        /// </summary>
        public int ResidentCardTemplateId {
            get {
                return ((IDFile) comboBoxResidentCardTemplate.SelectedItem).Id;
            }
            set {
                foreach(var item in comboBoxResidentCardTemplate.Items) {
                    if(((IDFile) item).Id == value) {
                        comboBoxResidentCardTemplate.SelectedItem = item;
                    }
                }
            }
        }
        
        /// <summary>
        /// Same lookup as ResidentCardTemplateId, against the visitor combo, which is bound to its
        /// own copy of the template list.
        /// </summary>
        public int VisitorCardTemplateId {
            get {
                return ((IDFile)comboBoxVisitorCardTemplate.SelectedItem).Id;
            }
            set {
                foreach(var item in comboBoxVisitorCardTemplate.Items) {
                    if(((IDFile) item).Id == value) {
                        comboBoxVisitorCardTemplate.SelectedItem = item;
                    }
                }
            }
        }
        
        /// <summary>
        /// Same lookup against the contract member combo and its second copy of the template list.
        /// </summary>
        public int ContractMemberCardTemplateId {
            get {
                return ((IDFile) comboBoxContractMemberCardTemplate.SelectedItem).Id;
            }
            set {
                foreach(var item in comboBoxContractMemberCardTemplate.Items) {
                    if(((IDFile) item).Id == value) {
                        comboBoxContractMemberCardTemplate.SelectedItem = item;
                    }
                }
            }
        }
        
        /// <summary>
        /// The path is kept in the link's Tag, and the link, disabled in the designer, becomes
        /// clickable only once a path is given.
        /// </summary>
        public string LocalConfigurationDirectory {
            set {
                linkLabelOpenLocalConfigurationFolder.Tag = value;
                linkLabelOpenLocalConfigurationFolder.Enabled = true;
            }
        }

        /// <summary>
        /// Backed directly by the checkbox. Setting a different value raises CheckedChanged, which
        /// enables the archive mark table and copies the current combo selections into the fields.
        /// </summary>
        public bool SaveEventOnRegistrationUse { 
            get {
                return checkBoxInsertEvent.Checked;
            }
            set {
                checkBoxInsertEvent.Checked = value;
            }
        }

        /// <summary>
        /// Caption of the placeholder workplace with Id 0, which AttendantWorkplaces puts at the
        /// top of the list. It is marked Translatable so TranslationManager can replace it.
        /// </summary>
        [Translatable]
        static string rsNoIdentity =  "--- bez identity ---";
        
        /// <summary>
        /// Set once in the constructor and reused to load controllers and modules when the user
        /// adds an image monitor module.
        /// </summary>
        private IDDatabase _database;
        /// <summary>
        /// 0 stands for the "no identity" placeholder. Shown selects the workplace with this Id,
        /// and the combo handler writes it back.
        /// </summary>
        private int _attendantWorkplaceId = 0;
        /// <summary>
        /// SID fields hold a controller HWAddress, RID fields a module HWAddress and Key fields a
        /// key code from 0 to 255. The caller sets them before Show, Shown selects them, and the
        /// handlers update them.
        /// </summary>
        private int _saveEventOnRegistrationSID = 0;
        private int _saveEventOnRegistrationRID = 0;
        private int _saveEventOnRegistrationKey = 0;
        private int _saveEventOnReleaseSID = 0;
        private int _saveEventOnReleaseRID = 0;
        private int _saveEventOnReleaseKey = 0;

        public int AttendantWorkplaceId {
            get { return _attendantWorkplaceId; }
            set { _attendantWorkplaceId = value; }
        }

        public int SaveEventOnRegistrationSID {
            get { return _saveEventOnRegistrationSID; }
            set { _saveEventOnRegistrationSID = value; }
        }

        public int SaveEventOnRegistrationRID {
            get { return _saveEventOnRegistrationRID; }
            set { _saveEventOnRegistrationRID = value; }
        }

        public int SaveEventOnRegistrationKey {
            get { return _saveEventOnRegistrationKey; }
            set { _saveEventOnRegistrationKey = value; }
        }

        /// <summary>
        /// Backed by the checkbox, whose CheckedChanged enables the release table and copies the
        /// release selections into the fields.
        /// </summary>
        public bool SaveEventOnReleaseUse {
            get {
                return checkBoxInsertEventOnRelease.Checked;
            }
            set {
                checkBoxInsertEventOnRelease.Checked = value;
            }
        }
       
        /// <summary>
        /// Setting the same value the checkbox already holds raises no CheckedChanged, so the
        /// caller can use ImageMonitorChanged to apply the enabled state of the related controls.
        /// </summary>
        public bool EnableImageMonitor {
            get {
                return checkBoxEnableImageMonitor.Checked;
            }
            set {
                checkBoxEnableImageMonitor.Checked = value;
            }
        }

        public int SaveEventOnReleaseSID {
            get { return _saveEventOnReleaseSID; }
            set { _saveEventOnReleaseSID = value; }
        }

        public int SaveEventOnReleaseRID {
            get { return _saveEventOnReleaseRID; }
            set { _saveEventOnReleaseRID = value; }
        }

        public int SaveEventOnReleaseKey {
            get { return _saveEventOnReleaseKey; }
            set { _saveEventOnReleaseKey = value; }
        }

        /// <summary>
        /// Sorts a new list by Name and puts the placeholder with Id 0 first. For workplaces "B"
        /// and "A" the combo shows placeholder, A, B in that order.
        /// </summary>
        public List<IDAttendantWorkplace> AttendantWorkplaces {
            set {
                value = value.OrderBy(x => x.Name).ToList();
                value.Insert(0, new IDAttendantWorkplace(0, rsNoIdentity, string.Empty, 0));
                comboBoxAttendantWorkplace.DataSource = value;
                comboBoxAttendantWorkplace.DisplayMember = "ComboBoxString";
            }
        }
        
        /// <summary>
        /// Both combos get the same collection. Giving the second one its own BindingContext gives
        /// it a separate currency manager, so choosing a system for release does not move the
        /// selection used for issue.
        /// </summary>
        IDControllerCollection Systems {
            set {
                comboBoxSystemID.DataSource = value;
                comboBoxSystemID.DisplayMember = "ComboBoxString";
                comboBoxInsertEventOnReleaseSystemID.BindingContext = new BindingContext();
                comboBoxInsertEventOnReleaseSystemID.DataSource = value;
                comboBoxInsertEventOnReleaseSystemID.DisplayMember = "ComboBoxString";
            }
        }
        
        
        /// <summary>
        /// The getter returns the IDModuleDefinition kept in each row's Tag, in list order.
        /// </summary>
        public List<IDModuleDefinition> ImageMonitorModules {
            get {
                List<IDModuleDefinition> modules = new List<IDModuleDefinition>();
                foreach (ListViewItem item in listViewImageMonitorModules.Items) {
                    modules.Add((IDModuleDefinition)item.Tag);
                }
                return modules;
            }
            // Appends rows without clearing, ordered by controller and then by address. Each
            // controller name comes from the collection bound in the constructor, so the
            // constructor must have run first. A module whose controller is not found shows, say,
            // "N/A (7)".
            set {
                foreach (IDModuleDefinition module in value.OrderBy(item => item.HWController).ThenBy(item => item.HWAddress)) {
                    IDController system = null;
                    foreach (IDController item in (IDControllerCollection)comboBoxSystemID.DataSource) {
                        if (item.HWAddress == module.HWController) {
                            system = item;
                            break;
                        }
                    }
                    ListViewItem listViewItem = new ListViewItem(system == null ? string.Format("N/A ({0})", module.HWController) : system.ToString());
                    listViewItem.Tag = module;
                    listViewItem.SubItems.Add(module.ToString());
                    listViewImageMonitorModules.Items.Add(listViewItem);
                }
            }
        }
       
        /// <summary>
        /// The value is clamped to the control's range: 900 becomes 600, the designer's Maximum,
        /// and a negative value becomes Minimum. The getter casts the decimal back to int.
        /// </summary>
        public int ImageMonitorTimeout {
            get { return (int)numericUpDownImageMonitorTimeout.Value; }
            set { 
				if(value > numericUpDownImageMonitorTimeout.Maximum) {
					numericUpDownImageMonitorTimeout.Value = 600;
				} else if(value < numericUpDownImageMonitorTimeout.Minimum) {
					numericUpDownImageMonitorTimeout.Value = numericUpDownImageMonitorTimeout.Minimum;
				} else {
					numericUpDownImageMonitorTimeout.Value = value;
				}            	
            }
        }

        public bool EnableApbMonitor {
            get {
                return checkBoxEnableAPBMonitor.Checked;
            }
            set {
                checkBoxEnableAPBMonitor.Checked = value;
            }
        }

        /// <summary>
        /// Any exception from loading the controllers is thrown back to the caller, and the dialog
        /// is not built.
        /// </summary>
        public EditLocalSettingDlg(IDDatabase database) {
            
            InitializeComponent();
            try {
                _database = database;
                // Binds both system combos. ImageMonitorModules and Shown later read this
                // collection back through DataSource.
                Systems   = _database.LoadIDControllerCollection();
            }
            catch {
                throw;
            }
            
            LoadStrings();
            
            // The key codes are listed as 0, 255, then 1 to 254, so 256 entries with 0 and 255 at
            // the top.
            comboBoxKeyCode.Items.Clear();
            comboBoxKeyCode.Items.Add(0);
            comboBoxKeyCode.Items.Add(255);
            for(int i = 1; i < 255; i++) {
                comboBoxKeyCode.Items.Add(i);
            }

            comboBoxInsertEventOnReleaseKeyCode.Items.Clear();
            comboBoxInsertEventOnReleaseKeyCode.Items.Add(0);
            comboBoxInsertEventOnReleaseKeyCode.Items.Add(255);
            for(int i = 1; i < 255; i++) {
                comboBoxInsertEventOnReleaseKeyCode.Items.Add(i);
            }

            comboBoxAttendantWorkplace.Items.Clear();
            // Only an administrator can change the printer and templates. For other users the
            // whole group stays disabled but still shows the values.
            groupBoxCardPrinting.Enabled = _database.LoggedInUser.IsAdministrator();
            comboBoxCardPrinter.Items.Clear();
            comboBoxCardPrinter.Items.Add(string.Empty);
            for(int i = 0; i < PrinterSettings.InstalledPrinters.Count; i++) {
                comboBoxCardPrinter.Items.Add(PrinterSettings.InstalledPrinters[i]);
            }
            
            // Card templates are read through a separate GTDatabase on the same connection string,
            // with its guard set from the logged-in user's id.
            GTDatabase gtDatabase = new GTDatabase(_database.ConnectionString, new APS400nAdministrator.Core.GTGuard());
            gtDatabase.loggedInGtGuard = gtDatabase.GetGuard(_database.LoggedInUser.Id);
            
            // The placeholder with Id 0 lets the template getters return 0 when no template
            // applies.
            IDFile defaultNone = new IDFile();
            defaultNone.Id = 0;
            defaultNone.Name = "--- N/A ---";
            var templates = gtDatabase.GetFiles(IDFile.FileTypes.CardTemplate, false);
            templates.Insert(0, defaultNone);
            // Each combo is bound to a separate list object, so each keeps its own currency
            // manager and the three template selections move independently.
            var copyOfTemplates = new IDFile[templates.Count];
            var copyOfTemplates2 = new IDFile[templates.Count];
            templates.CopyTo(copyOfTemplates);
            templates.CopyTo(copyOfTemplates2);
            comboBoxResidentCardTemplate.DataSource = templates;
            comboBoxResidentCardTemplate.DisplayMember = "Name";
            comboBoxVisitorCardTemplate.DataSource = copyOfTemplates;
            comboBoxVisitorCardTemplate.DisplayMember = "Name";
            comboBoxContractMemberCardTemplate.DataSource = copyOfTemplates2;
            comboBoxContractMemberCardTemplate.DisplayMember = "Name";
        }

        /// <summary>
        /// The three dialog buttons are dropped from the translatable names because LoadStrings
        /// always sets their text from DiaText.
        /// </summary>
        public NameValueCollection GetNames() {
            var ret = TranslationManager.GetNames(this);
            ret.Remove(buttonOK.Name);
            ret.Remove(buttonCancel.Name);
            ret.Remove(buttonHelp.Name);
            return ret;
        }
        /// <summary>
        /// The DiaText texts are applied after TranslationManager, so they replace whatever it set
        /// for the buttons.
        /// </summary>
        public void LoadStrings() {
            TranslationManager.LoadStrings(this);
            this.buttonOK.Text = DiaText.OK;
            this.buttonCancel.Text = DiaText.CANCEL;
            this.buttonHelp.Text = DiaText.HELP;
        }

        #region Event Handlers
        private void buttonHelp_Click(object sender, System.EventArgs e) {
            try {
                Program.Open("file://" + Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + Path.DirectorySeparatorChar + DiaText.UsersGuideFileName);
            }
            catch {
                MessageBox.Show(DiaText.CannotOpenHelpFile,
                                DiaText.ERROR, 
                                MessageBoxButtons.OK, 
                                MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Alt+T pressed while the OK button has focus opens the translation of this form.
        /// </summary>
        private void buttonOK_KeyDown(object sender, KeyEventArgs e) {
            if((e.KeyCode == Keys.T) && (e.Modifiers == Keys.Alt)) {
                TranslationManager.Manager.Translate(this);
            }
        }

        /// <summary>
        /// Runs after the caller has set the properties. It first selects the stored key codes,
        /// systems and workplace, leaving a combo unchanged when no item matches, and only then
        /// attaches the handlers that write selections back into the fields.
        /// </summary>
        private void EditLocalSettingDlg_Shown(object sender, EventArgs e) {
            foreach (int item in comboBoxKeyCode.Items) {
                if (item == _saveEventOnRegistrationKey) {
                    comboBoxKeyCode.SelectedItem = item;
                    break;
                }
            }

            foreach (int item in comboBoxInsertEventOnReleaseKeyCode.Items) {
                if (item == _saveEventOnReleaseKey) {
                    comboBoxInsertEventOnReleaseKeyCode.SelectedItem = item;
                    break;
                }
            }

            foreach (IDController item in (IDControllerCollection)comboBoxSystemID.DataSource) {
                if (item.HWAddress == _saveEventOnRegistrationSID) {
                    comboBoxSystemID.SelectedItem = item;
                    break;
                }
            }

            foreach (IDController item in (IDControllerCollection)comboBoxInsertEventOnReleaseSystemID.DataSource) {
                if (item.HWAddress == _saveEventOnReleaseSID) {
                    comboBoxInsertEventOnReleaseSystemID.SelectedItem = item;
                    break;
                }
            }
            
            foreach (IDAttendantWorkplace item in (List<IDAttendantWorkplace>)comboBoxAttendantWorkplace.DataSource) {
                if (item.Id == _attendantWorkplaceId) {
                    comboBoxAttendantWorkplace.SelectedItem = item;
                    break;
                }
            }

            // The manual call fills the module list for the preselected system and restores the
            // stored RID. The module handler is wired only afterwards, so filling that list cannot
            // replace the stored RID before the lookup runs.
            comboBoxSystemID_SelectedIndexChanged(this, EventArgs.Empty);
            comboBoxSystemID.SelectedIndexChanged += comboBoxSystemID_SelectedIndexChanged;
            comboBoxModuleID.SelectedIndexChanged += comboBoxModuleID_SelectedIndexChanged;
            comboBoxKeyCode.SelectedIndexChanged += comboBoxKeyCode_SelectedIndexChanged;

            // Same sequence for the release archive mark combos.
            comboBoxInserEventOnReleaseSystemID_SelectedIndexChanged(this, EventArgs.Empty);
            comboBoxInsertEventOnReleaseSystemID.SelectedIndexChanged += comboBoxInserEventOnReleaseSystemID_SelectedIndexChanged;
            comboBoxInsertEventOnReleaseModuleID.SelectedIndexChanged += comboBoxInserEventOnReleaseModuleID_SelectedIndexChanged;
            comboBoxInsertEventOnReleaseKeyCode.SelectedIndexChanged += comboBoxInserEventOnReleaseKeyCode_SelectedIndexChanged;

            comboBoxAttendantWorkplace.SelectedIndexChanged += ComboBoxAttendantWorkplace_SelectedIndexChanged;

            // No row is selected yet, so this leaves the delete button disabled.
            EnableImageMonitorControls();
        }

        /// <summary>
        /// Any selection that is not a workplace resets the id to 0, the placeholder.
        /// </summary>
        void ComboBoxAttendantWorkplace_SelectedIndexChanged(object sender, System.EventArgs e) {
            if(comboBoxAttendantWorkplace.SelectedItem is IDAttendantWorkplace) {
                _attendantWorkplaceId = ((IDAttendantWorkplace)comboBoxAttendantWorkplace.SelectedItem).Id;
            } else {
                _attendantWorkplaceId = 0;
            }
        }
        
        private void linkLabelOpenLocalConfigurationFolder_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            try {
                if(File.Exists((string)linkLabelOpenLocalConfigurationFolder.Tag)) {
                    Process.Start(new ProcessStartInfo("Explorer.exe", "/Select, " + (string)linkLabelOpenLocalConfigurationFolder.Tag));
                } else {
                    Process.Start(Path.GetDirectoryName((string)linkLabelOpenLocalConfigurationFolder.Tag));
                }
            }
            catch(Exception ex) {
                ExtendedMessageBox.Exception(ex, this);
            }
        }

        /// <summary>
        /// Enables or disables the issue table. The current selections are copied into the fields
        /// either way, so turning the option on stores what the combos show even if the user
        /// changes nothing.
        /// </summary>
        private void checkBoxInsertEvent_CheckedChanged(object sender, EventArgs e) {
            tableLayoutPanelArchiveMark.Enabled = checkBoxInsertEvent.Checked;
            if(comboBoxSystemID.SelectedItem is IDController) {
                _saveEventOnRegistrationSID = ((IDController)comboBoxSystemID.SelectedItem).HWAddress;
            }
            if(comboBoxModuleID.SelectedItem is IDModuleDefinition) {
                _saveEventOnRegistrationRID = ((IDModuleDefinition)comboBoxModuleID.SelectedItem).HWAddress;
            }
            if(comboBoxKeyCode.SelectedItem is int) {
                _saveEventOnRegistrationKey = (int)comboBoxKeyCode.SelectedItem;
            }
        }

        /// <summary>
        /// Same as checkBoxInsertEvent_CheckedChanged, for the release table and its fields.
        /// </summary>
        private void checkBoxInsertEventOnRelease_CheckedChanged(object sender, EventArgs e) {
            tableLayoutPanelArchiveMarkOnRelease.Enabled = checkBoxInsertEventOnRelease.Checked;

            if(comboBoxInsertEventOnReleaseSystemID.SelectedItem is IDController) {
                _saveEventOnReleaseSID = ((IDController)comboBoxInsertEventOnReleaseSystemID.SelectedItem).HWAddress;
            }
            if(comboBoxInsertEventOnReleaseModuleID.SelectedItem is IDModuleDefinition) {
                _saveEventOnReleaseRID = ((IDModuleDefinition)comboBoxInsertEventOnReleaseModuleID.SelectedItem).HWAddress;
            }
            if(comboBoxInsertEventOnReleaseKeyCode.SelectedItem is int) {
                _saveEventOnReleaseKey = (int)comboBoxInsertEventOnReleaseKeyCode.SelectedItem;
            }
        }

        /// <summary>
        /// Rebuilds the reader list from the selected controller and stores its HWAddress as SID.
        /// If no controller is selected, the reader combo is cleared and disabled.
        /// </summary>
        private void comboBoxSystemID_SelectedIndexChanged(object sender, EventArgs e) {
            if (comboBoxSystemID.SelectedItem is IDController ) {

                List<IDModuleDefinition> modules = new List<IDModuleDefinition>();
                foreach (IDModuleDefinition module in ((IDController)comboBoxSystemID.SelectedItem).Modules) {
                    // Only modules with addresses 1 to 64 are offered. Of the addresses 0, 5, 64
                    // and 65, only 5 and 64 are kept.
                    if ((module.HWAddress > 0) && (module.HWAddress < 65)) {
                        modules.Add(module);
                    }
                }
                comboBoxModuleID.DataSource = modules;

                _saveEventOnRegistrationSID = ((IDController)comboBoxSystemID.SelectedItem).HWAddress;

                comboBoxModuleID.Enabled = true;
                // Reselects the stored RID when the new list contains it. Otherwise the combo
                // keeps the selection the binding gave it.
                foreach (IDModuleDefinition item in modules) {
                    if (item.HWAddress == _saveEventOnRegistrationRID) {
                        comboBoxModuleID.SelectedItem = item;
                        break;
                    }
                }
            }
            else {
                comboBoxModuleID.DataSource = null;
                comboBoxModuleID.Enabled = false;
            }
        }

        /// <summary>
        /// Mirrors comboBoxSystemID_SelectedIndexChanged for the release combos and fields, with
        /// the same 1 to 64 address filter.
        /// </summary>
        private void comboBoxInserEventOnReleaseSystemID_SelectedIndexChanged(object sender, EventArgs e) {
            if (comboBoxInsertEventOnReleaseSystemID.SelectedItem is IDController ) {

                List<IDModuleDefinition> modules = new List<IDModuleDefinition>();
                foreach (IDModuleDefinition module in ((IDController)comboBoxInsertEventOnReleaseSystemID.SelectedItem).Modules) {
                    if ((module.HWAddress > 0) && (module.HWAddress < 65)) {
                        modules.Add(module);
                    }
                }
                comboBoxInsertEventOnReleaseModuleID.DataSource = modules;

                _saveEventOnReleaseSID = ((IDController)comboBoxInsertEventOnReleaseSystemID.SelectedItem).HWAddress;

                comboBoxInsertEventOnReleaseModuleID.Enabled = true;
                foreach (IDModuleDefinition item in modules) {
                    if (item.HWAddress == _saveEventOnReleaseRID) {
                        comboBoxInsertEventOnReleaseModuleID.SelectedItem = item;
                        break;
                    }
                }
            }
            else {
                comboBoxInsertEventOnReleaseModuleID.DataSource = null;
                comboBoxInsertEventOnReleaseModuleID.Enabled = false;
            }
        }

        /// <summary>
        /// Stores the chosen reader's HWAddress. Clearing the list leaves the previous RID
        /// unchanged.
        /// </summary>
        private void comboBoxModuleID_SelectedIndexChanged(object sender, EventArgs e) {
            if (comboBoxModuleID.SelectedItem is IDModuleDefinition) {
                _saveEventOnRegistrationRID = ((IDModuleDefinition)comboBoxModuleID.SelectedItem).HWAddress;
            }
        }

        private void comboBoxInserEventOnReleaseModuleID_SelectedIndexChanged(object sender, EventArgs e) {
            if (comboBoxInsertEventOnReleaseModuleID.SelectedItem is IDModuleDefinition) {
                _saveEventOnReleaseRID = ((IDModuleDefinition)comboBoxInsertEventOnReleaseModuleID.SelectedItem).HWAddress;
            }
        }

        /// <summary>
        /// Items are boxed ints from the constructor, so the check only fails when nothing is
        /// selected.
        /// </summary>
        private void comboBoxKeyCode_SelectedIndexChanged(object sender, EventArgs e) {
            if (comboBoxKeyCode.SelectedItem is int) {
                _saveEventOnRegistrationKey = (int)comboBoxKeyCode.SelectedItem;
            }
        }

        private void comboBoxInserEventOnReleaseKeyCode_SelectedIndexChanged(object sender, EventArgs e) {
            if (comboBoxInsertEventOnReleaseKeyCode.SelectedItem is int) {
                _saveEventOnReleaseKey = (int)comboBoxInsertEventOnReleaseKeyCode.SelectedItem;
            }
        }

        /// <summary>
        /// Opens the path that LocalConfigurationDirectory stored in the link's Tag.
        /// </summary>
        private void linkLabelOpenLocalConfigurationFolder_LinkClicked_1(object sender, LinkLabelLinkClickedEventArgs e) {
            Program.Open(linkLabelOpenLocalConfigurationFolder.Tag as string);
        }

        /// <summary>
        /// The picker offers only INTEGRA and ACU5 systems. Returns without change if the user
        /// cancels.
        /// </summary>
        private void AddImageMonitorModule() {
            IDModuleDefinition module = SelectModuleDlg.Select(this, _database, null, new List<SystemTypes>() { SystemTypes.INTEGRA, SystemTypes.ACU5 });
            if(module != null) {
                ListViewItem item = null;
                // A module counts as already listed when both HWController and HWAddress match.
                // That row is then just selected instead of added a second time.
                foreach(ListViewItem listViewItem in listViewImageMonitorModules.Items) {
                    if(((IDModuleDefinition)listViewItem.Tag).HWController == module.HWController && ((IDModuleDefinition)listViewItem.Tag).HWAddress == module.HWAddress) {
                        item = listViewItem;
                        break;
                    }
                }
                if(item == null) {
                    try {
                        // The controller is loaded only for the row caption. A database error is
                        // shown and the add is abandoned.
                        IDController system = _database.LoadIDController(module.HWController);
                        item = new ListViewItem(system == null ? string.Format("N/A ({0})", module.HWController) : system.ToString());
                        item.Tag = module;
                        item.SubItems.Add(module.ToString());
                        listViewImageMonitorModules.Items.Add(item);
                    }
                    catch(System.Exception ex) {
                        ExtendedMessageBox.Exception(ex, this);
                        return;
                    }
                }
                // Makes the new or existing row the only selection and scrolls it into view.
                if(item != null) {
                    listViewImageMonitorModules.SelectedItems.Clear();
                    item.Selected = true;
                    listViewImageMonitorModules.EnsureVisible(item.Index);
                }
            }
        }

        /// <summary>
        /// Asks once, with the singular or plural question depending on how many rows are selected.
        /// </summary>
        private void DeleteImageMonitorModule() {
            if(listViewImageMonitorModules.SelectedItems.Count > 0) {
                if(ExtendedMessageBox.Question(listViewImageMonitorModules.SelectedItems.Count == 1 ? DiaText.rsDeleteItemQuestion : DiaText.rsDeleteItemsQuestion, this) == DialogResult.Yes) {
                    // Each removal shrinks SelectedItems, so the loop keeps taking index 0 until
                    // the collection is empty.
                    while(listViewImageMonitorModules.SelectedItems.Count > 0) {
                        listViewImageMonitorModules.Items.Remove(listViewImageMonitorModules.SelectedItems[0]);
                    }
                }
            }
        }

        private void buttonAddImageMonitorModule_Click(object sender, EventArgs e) {
            AddImageMonitorModule();
        }

        /// <summary>
        /// Depends only on the selection. The enabled state of the image monitor checkbox is
        /// applied separately in checkBoxEnableImageMonitor_CheckedChanged.
        /// </summary>
        private void EnableImageMonitorControls() {
            buttonDeleteImageMonitorModule.Enabled = listViewImageMonitorModules.SelectedItems.Count > 0;
        }

        private void listViewImageMonitorModules_SelectedIndexChanged(object sender, EventArgs e) {
            EnableImageMonitorControls();
        }

        private void buttonDeleteImageMonitorModule_Click(object sender, EventArgs e) {
            DeleteImageMonitorModule();
        }

        /// <summary>
        /// Insert adds and Delete removes, the same actions as the two buttons beside the list.
        /// </summary>
        private void listViewImageMonitorModules_KeyDown(object sender, KeyEventArgs e) {
            if(e.KeyCode == Keys.Insert) {
                AddImageMonitorModule();
            } else if(e.KeyCode == Keys.Delete) {
                DeleteImageMonitorModule();
            }
        }

        /// <summary>
        /// With the feature off, the timeout, list and add button are disabled. Delete stays
        /// enabled only when the feature is on and at least one row is selected.
        /// </summary>
        private void checkBoxEnableImageMonitor_CheckedChanged(object sender, EventArgs e) {
            numericUpDownImageMonitorTimeout.Enabled = checkBoxEnableImageMonitor.Checked;
            buttonAddImageMonitorModule.Enabled = checkBoxEnableImageMonitor.Checked;
            buttonDeleteImageMonitorModule.Enabled = checkBoxEnableImageMonitor.Checked && listViewImageMonitorModules.SelectedItems.Count > 0;
            listViewImageMonitorModules.Enabled = checkBoxEnableImageMonitor.Checked;
        }

        /// <summary>
        /// Applies the checkbox state to the controls without a CheckedChanged event, which matters
        /// when EnableImageMonitor was set to the value the checkbox already held.
        /// </summary>
        public void ImageMonitorChanged() {
            checkBoxEnableImageMonitor_CheckedChanged(this, EventArgs.Empty);
        }

        #endregion
    }
}
