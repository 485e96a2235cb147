/*
 * Searches the visitor database by one field and lets the user pick one matching person in a modal
 * list. Each public Find… method builds a LIKE condition with SQL parameters and calls
 * database.FindVisitor. If that call did not throw, the private Find fills a new dialog's list
 * view with the results, shows it, and returns the selected row's IDPerson; otherwise it returns
 * null. Inside the dialog, OK is enabled only when exactly one row is selected, and column clicks
 * re-sort the rows through NaturalListComparer. Load restores the layout and the sort column and
 * order through ConfigurationXml, and FormClosing writes them back.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data.SqlClient;
using System.Windows.Forms;
using APS400nAdministrator.Core;
using APS400nAdministrator.Database;
using TF.Winform.Configuration;
using TF.Winform.Translations;

namespace APSAdministrator.VIS
{
    public partial class FindVisitorDlg : Form, ITranslatable
    {
        #region Constructor, destructor

        /// <summary>
        /// The owner is assigned before the dialog is shown. LoadStrings runs after
        /// InitializeComponent because it overwrites the button texts set there.
        /// </summary>
        public FindVisitorDlg(Form ownerForm)
        {
            InitializeComponent();

            Owner = ownerForm;

            LoadStrings();

            // Load, FormClosing and ColumnClick cast ListViewItemSorter to NaturalListComparer, so
            // a comparer has to be installed here before the form is shown.
            listViewVisitors.ListViewItemSorter = new NaturalListComparer();
        }

        /// <summary>
        /// The three button names are removed from the translatable set because LoadStrings takes
        /// their texts from DiaText rather than from TranslationManager.
        /// </summary>
        public System.Collections.Specialized.NameValueCollection GetNames()
        {
            var names = TranslationManager.GetNames(this);
            names.Remove(buttonOK.Name);
            names.Remove(buttonCancel.Name);
            names.Remove(buttonHelp.Name);

            return names;
        }

        #endregion
        #region Methods

        public void LoadStrings()
        {
            TranslationManager.LoadStrings(this);

            // These assignments run after TranslationManager.LoadStrings, so the DiaText values
            // win for the three buttons.
            buttonOK.Text = DiaText.OK;
            buttonCancel.Text = DiaText.CANCEL;
            buttonHelp.Text = DiaText.HELP;
        }

        #endregion
        #region Event handling

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            try
            {
                Program.Open(@"file://" + System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + System.IO.Path.DirectorySeparatorChar + DiaText.UsersGuideFileName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, DiaText.ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void buttonOK_KeyDown(object sender, KeyEventArgs e)
        {
            // Alt+T opens translation for this form, but only while OK has focus, which needs an
            // enabled OK and so one selected row.
            if (e.KeyCode == System.Windows.Forms.Keys.T && e.Modifiers == System.Windows.Forms.Keys.Alt)
                TranslationManager.Manager.Translate(this);
        }

        /// <summary>
        /// Builds one row per dictionary entry, with the columns in the designer's order and the
        /// dictionary value in the last, "Personal documents", column. Tag keeps the IDPerson so it
        /// can be returned later. An empty dictionary shows an empty list in which OK stays
        /// disabled, so only Cancel or closing remains and the result is null.
        /// </summary>
        private static IDPerson Find(Dictionary<IDPerson, string> data, Form ownerForm)
        {
            IDPerson visitor = null;
            FindVisitorDlg dlg = new FindVisitorDlg(ownerForm);

            List<ListViewItem> items = new List<ListViewItem>();
            foreach (KeyValuePair<IDPerson, string> pair in data)
            {
                ListViewItem item = new ListViewItem(pair.Key.Family);
                item.Tag = pair.Key;
                item.SubItems.Add(pair.Key.Name);
                item.SubItems.Add(pair.Key.Title);
                item.SubItems.Add(pair.Key.Workplace);
                item.SubItems.Add(pair.Key.EMail);
                item.SubItems.Add(pair.Key.Telephone);
                item.SubItems.Add(pair.Value);
                items.Add(item);
            }
            
            dlg.listViewVisitors.Items.AddRange(items.ToArray());

            // With exactly one hit, that row is preselected and OK gets focus, so Enter (the
            // AcceptButton) accepts it at once. With zero or several hits, focus goes to the list
            // instead.
            if (dlg.listViewVisitors.Items.Count == 1)
            {
                dlg.listViewVisitors.Items[0].Selected = true;
                dlg.buttonOK.Select();
            }
            else
                dlg.listViewVisitors.Select();

            // A person is returned only for an OK result with a selection. If several rows are
            // selected, the first one is used.
            if (dlg.ShowDialog() == DialogResult.OK)
                if (dlg.listViewVisitors.SelectedItems.Count > 0)
                    visitor = (IDPerson)(dlg.listViewVisitors.SelectedItems[0].Tag);

            return visitor;
        }

        #endregion
        #region Event handling - Data

        /// <summary>
        /// The list allows several selected rows, so this check keeps OK usable only for exactly
        /// one. Deselecting everything, or selecting two or more rows, disables it again.
        /// </summary>
        private void listViewVisitors_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listViewVisitors.SelectedItems.Count == 1)
                buttonOK.Enabled = true;
            else
                buttonOK.Enabled = false;
        }
        /// <summary>
        /// Setting DialogResult closes the modal dialog the same way the OK button does. The guard
        /// stops a double-click from accepting when zero or several rows are selected.
        /// </summary>
        private void listViewVisitors_DoubleClick(object sender, EventArgs e)
        {
            if (buttonOK.Enabled)
                DialogResult = DialogResult.OK;
        }

        #endregion
        #region Event handling

        private void FindVisitorDlg_Load(object sender, EventArgs e)
        {
            // The section is read once, before the LoadConfiguration calls. It then provides the
            // saved sort keys, which default to column 0 and to the list's current Sorting.
            NameValueCollection config = ConfigurationXml.GetSection(this, Name);

            ConfigurationXml.LoadConfiguration(this);
            ConfigurationXml.LoadConfiguration(this, listViewVisitors);

            ((NaturalListComparer)(listViewVisitors.ListViewItemSorter)).Column = (int)(ConfigurationXml.GetValue(config, listViewVisitors.Name + "_SortedColumn", 0));
            // The column is set before Sorting, so any sort that follows uses the restored column.
            listViewVisitors.Sorting = (System.Windows.Forms.SortOrder)(ConfigurationXml.GetValue(config, listViewVisitors.Name + "_Sorting", listViewVisitors.Sorting));
        }
        private void FindVisitorDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A fresh collection is built, so the saved section holds only the current values. Its
            // "_Sorting" and "_SortedColumn" keys match the ones read in Load.
            NameValueCollection config = new NameValueCollection();

            config = ConfigurationXml.AppendConfiguration(config, this);
            config = ConfigurationXml.AppendConfiguration(config, listViewVisitors);

            ConfigurationXml.SetValue(config, listViewVisitors.Name + "_Sorting", listViewVisitors.Sorting);
            ConfigurationXml.SetValue(config, listViewVisitors.Name + "_SortedColumn", ((NaturalListComparer)(listViewVisitors.ListViewItemSorter)).Column);

            ConfigurationXml.SetSection(this, Name, config);
        }

        #endregion

        #region Query

        /// <summary>
        /// Does a prefix match on the last-name column against both the typed text and its
        /// diacritics-stripped form. For example, "Nov" becomes "Nov%" for both parameters. The
        /// user's text goes only into parameters, never into the SQL string.
        /// </summary>
        public static IDPerson FindByLastName(IDDatabase database, string lastName, Form ownerForm)
        {
            IDPerson selectedVisitor = null;

            string where = "((O.[Prijmeni] like @HodnotaBezDiakritiky)  or (O.[Prijmeni] like @Hodnota))";

            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.Add(new SqlParameter("@Hodnota", lastName + "%"));
            parameters.Add(new SqlParameter("@HodnotaBezDiakritiky", lastName.RemoveDiacritics() + "%"));

            // The empty dictionary and the exception flag let a failed query skip the dialog
            // entirely and return null after the error box.
            Exception exception = null;
            Dictionary<IDPerson, string> visitors = new Dictionary<IDPerson, string>();
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                visitors = database.FindVisitor(where, parameters);
            }
            catch (Exception ex)
            {
                exception = ex;
                MessageBox.Show(ex.Message, DiaText.ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // The finally block restores the normal cursor even when FindVisitor throws.
                Cursor.Current = Cursors.Default;
            }

            if (exception == null)
                selectedVisitor = Find(visitors, ownerForm);

            return selectedVisitor;
        }

        /// <summary>
        /// Same flow as FindByLastName, applied to the Pracoviste column, which the list shows
        /// under Company.
        /// </summary>
        public static IDPerson FindByCompany(IDDatabase database, string company, Form ownerForm)
        {
            IDPerson selectedVisitor = null;

            // Both parameters are prefix patterns, so "Abc" matches values that start with "Abc"
            // with or without diacritics.
            string where = "((O.[Pracoviste] like @HodnotaBezDiakritiky)  or (O.[Pracoviste] like @Hodnota))";

            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.Add(new SqlParameter("@Hodnota", company + "%"));
            parameters.Add(new SqlParameter("@HodnotaBezDiakritiky", company.RemoveDiacritics() + "%"));

            Exception exception = null;
            Dictionary<IDPerson, string> visitors = new Dictionary<IDPerson, string>();
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                visitors = database.FindVisitor(where, parameters);
            }
            catch (Exception ex)
            {
                exception = ex;
                MessageBox.Show(ex.Message, DiaText.ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            if (exception == null)
                selectedVisitor = Find(visitors, ownerForm);

            return selectedVisitor;
        }

        /// <summary>
        /// Substring match without a diacritics variant: "abc" becomes "%abc%" and matches "abc"
        /// anywhere in the e-mail.
        /// </summary>
        public static IDPerson FindByEMail(IDDatabase database, string email, Form ownerForm)
        {
            IDPerson selectedVisitor = null;

            string where = "(O.[EMail] like @Hodnota)";

            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.Add(new SqlParameter("@Hodnota", "%" + email + "%"));

            Exception exception = null;
            Dictionary<IDPerson, string> visitors = new Dictionary<IDPerson, string>();
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                visitors = database.FindVisitor(where, parameters);
            }
            catch (Exception ex)
            {
                exception = ex;
                MessageBox.Show(ex.Message, DiaText.ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            if (exception == null)
                selectedVisitor = Find(visitors, ownerForm);

            return selectedVisitor;
        }

        /// <summary>
        /// Same substring pattern as FindByEMail, so any part of a number matches. For example,
        /// "123" becomes "%123%".
        /// </summary>
        public static IDPerson FindByTelephone(IDDatabase database, string telephone, Form ownerForm)
        {
            IDPerson selectedVisitor = null;

            string where = "(O.[Telefon] like @Hodnota)";

            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.Add(new SqlParameter("@Hodnota", "%" + telephone + "%"));

            Exception exception = null;
            Dictionary<IDPerson, string> visitors = new Dictionary<IDPerson, string>();
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                visitors = database.FindVisitor(where, parameters);
            }
            catch (Exception ex)
            {
                exception = ex;
                MessageBox.Show(ex.Message, DiaText.ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            if (exception == null)
                selectedVisitor = Find(visitors, ownerForm);

            return selectedVisitor;
        }

        /// <summary>
        /// The condition uses alias D instead of O, so it filters on a document's number rather
        /// than a person column. The match is a substring match like the e-mail search.
        /// </summary>
        public static IDPerson FindByDocumentNumber(IDDatabase database, string documentNumber, Form ownerForm)
        {
            IDPerson selectedVisitor = null;

            string where = "(D.[Cislo] like @Hodnota)";

            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.Add(new SqlParameter("@Hodnota", "%" + documentNumber + "%"));

            Exception exception = null;
            Dictionary<IDPerson, string> visitors = new Dictionary<IDPerson, string>();
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                visitors = database.FindVisitor(where, parameters);
            }
            catch (Exception ex)
            {
                exception = ex;
                MessageBox.Show(ex.Message, DiaText.ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            if (exception == null)
                selectedVisitor = Find(visitors, ownerForm);

            return selectedVisitor;
        }

        #endregion

        /// <summary>
        /// Remembers the first selected row so it can be scrolled back into view after the rows are
        /// reordered.
        /// </summary>
        private void listViewVisitors_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            ListViewItem item = null;
            if (listViewVisitors.SelectedItems.Count > 0)
                item = listViewVisitors.SelectedItems[0];

            if (listViewVisitors.ListViewItemSorter == null)
            {
                listViewVisitors.ListViewItemSorter = new NaturalListComparer(e.Column);
                listViewVisitors.Sort();
            }
            else
                if (((NaturalListComparer)(listViewVisitors.ListViewItemSorter)).Column == e.Column)
                {
                    if (listViewVisitors.Sorting == System.Windows.Forms.SortOrder.Ascending)
                        listViewVisitors.Sorting = System.Windows.Forms.SortOrder.Descending;
                    else
                        listViewVisitors.Sorting = System.Windows.Forms.SortOrder.Ascending;

                    listViewVisitors.Sort();
                }
                else
                {
                    listViewVisitors.ListViewItemSorter = new NaturalListComparer(e.Column);
                    listViewVisitors.Sort();
                }

            // item.Index is read after the sort, so it gives the row's new position.
            if (item != null)
                listViewVisitors.EnsureVisible(item.Index);
        }
    }
}
