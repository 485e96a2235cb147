/*
 * Keeps the on-screen presence overview current, saves the window's settings when it closes, and
 * fills the spare-card picker. When the presence thread reports a status change, the handler moves
 * onto the UI thread. It decides whether the person belongs to the visitor folder or an EHS
 * contract folder, then reads area, visit-history, card, person, route and document data over one
 * SQL connection. It writes that data into the matching visitors list row, or builds a new row and
 * queues it in the shared _presenceItems list. On closing, the form detaches reader and presence
 * events, then writes the MainWindow, Language, Database and Environment sections and the
 * presence-header layout through ConfigurationXml, which ReadHeadersCfg reads back.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using APSAdministrator.CardDesigner;
using APSAdministrator.Controls;
using APSAdministrator.Dialogs;
using APSAdministrator.GT.Database;
using APS400.DeviceInterface;
using APS400nAdministrator.Core;
using APS400nAdministrator.Database;
using APS400nAdministrator.Dialogs;
using APS400nAdministrator.Utils;
using TF.Llt;
using TF.PersonalDocuments;
using TF.Winform.Configuration;
using TF.Winform.Translations;
using TranslationManager = TF.Winform.Translations.TranslationManager;
using PersonalDocument = APS400nAdministrator.Core.PersonalDocument;

namespace APSAdministrator.VIS
{
    public partial class MainWindow : Form, TF.Winform.Translations.ITranslatable
    {
        private void _presenceThread_PresenceStatusChanged(object sender, PresenceStatus status, IDTrasaList paths)
        {
            // Presence events arrive off the UI thread; Invoke re-runs this same handler with the
            // same arguments on the form's thread, and the return stops the body from also running
            // on the calling thread.
            if (listViewPresentVisitors.InvokeRequired || listViewPresentContractMembers.InvokeRequired)
            {
                Invoke(new PresenceStatusChangedEnventHandler(_presenceThread_PresenceStatusChanged), sender, status, paths);
                return;
            }

            // The flag is set before any query runs, so it stays true even when the queries below
            // fail and the exception is swallowed.
            _sqlConnectionIsOK = true;

            SqlConnection sc = new SqlConnection(_database.ConnectionString);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = sc;

            try
            {
                sc.Open();
                ListViewItem item = null;
                bool remove = false;

                bool IsVisitor = false;
                // A status counts as a visitor only when its folder id equals _visStromItem's id;
                // with _visStromItem null, no status is a visitor.
                if (_visStromItem != null)
                {
                    IsVisitor = _visStromItem.Id == status.IdFolder;
                }

                bool IsContract = false;
                if (IsVisitor == false)
                {
                    // Contract members are recognised only when EHS is in use and the folder lies
                    // under _ehsRoot; visitor status takes priority and skips this check.
                    IsContract = (_ehsUsed && _folders.IsEHSSubFolder(status.IdFolder, _ehsRoot));
                }

                // Scanning under the _presenceItems lock; each row's Tag holds the PresenceStatus
                // it was built from, matched on IdPerson, and the first match becomes the row to
                // update.
                lock (_presenceItems)
                {
                    // Add / Modify
                    if (IsVisitor)
                    {
                        // search for Control
                        foreach (ListViewItem li in listViewPresentVisitors.Items)
                        {
                            if (((PresenceStatus)li.Tag).IdPerson == status.IdPerson)
                            {
                                item = li;
                                break;
                            }
                        }
                    }
                    else if (IsContract)
                    {
                        // search for Control
                        foreach (ListViewItem li in listViewPresentContractMembers.Items)
                        {
                            if (((PresenceStatus)li.Tag).IdPerson == status.IdPerson)
                            {
                                item = li;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // For people in neither folder group no row is touched; the flag only
                        // skips the whole loading and update block below.
                        remove = true;
                    }
                }

                if (!remove)
                {
                    // Load Area
                    // [Nazev], [Zkratka], [BarvaPopredi], [BarvaPozadi]
                    List<string> AreaInfo = new List<string>();
                    cmd.Parameters.Clear();
                    // AreaInfo holds name, shortcut, foreground and background in that order; with
                    // no matching area it stays empty and the row keeps its colours and area
                    // columns.
                    cmd.CommandText = "select [Nazev], [Zkratka], [BarvaPopredi], [BarvaPozadi] from [Oblasti] where [IDOblast] = @IDOblast";
                    cmd.Parameters.AddWithValue("@IDOblast", status.IdArea);
                    SqlDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        AreaInfo.Add(reader.GetString(0));
                        AreaInfo.Add(reader.GetString(1));
                        AreaInfo.Add(reader.GetString(2));
                        AreaInfo.Add(reader.GetString(3));
                    }

                    reader.Close();

                    // Load History value
                    // [Poznamka], [DatumACas]
                    List<string> VisInfo = new List<string>();
                    cmd.Parameters.Clear();
                    // Takes the newest Archiv row for the person with these module and event
                    // codes; VisInfo[0] is the note (empty for NULL) and VisInfo[1] the timestamp
                    // as text.
                    cmd.CommandText = "select top 1  IsNull([Poznamka], ''), [DatumACas] from [Archiv] where [HWSitovyModul] = 252 and [KodUdalosti] = 1 and [ID_Osoba] = @ID_Osoba order by [DatumACas] desc";
                    cmd.Parameters.AddWithValue("@ID_Osoba", status.IdPerson);
                    reader = cmd.ExecuteReader();
                    if (reader.Read())
                    {
                        VisInfo.Add(reader.GetString(0));
                        VisInfo.Add(reader.GetDateTime(1).ToString());
                    }
                    else
                    {
                        // Without any history row the note is blank and the visit time shows "?",
                        // so VisInfo always has these two entries before the card count.
                        VisInfo.Add(string.Empty);
                        VisInfo.Add("?");
                    }

                    reader.Close();

                    // @ID_Osoba is still in the parameter collection from the previous query, so
                    // it is reused without being added again; the count covers cards with bit 0x02
                    // set and bit 0x01 clear.
                    cmd.CommandText = "select count([IDKarta]) from [Karty] where [ID_Osoba] = @ID_Osoba and ([Priznaky] & 0x02) = 0x02 and ([Priznaky] & 0x01) = 0x00"; // < 0x02 = aktivni >
                    object result = cmd.ExecuteScalar();
                    if (result != null)
                    {
                        // The count becomes VisInfo[2], which later picks the row icon.
                        VisInfo.Add(((int)result).ToString());
                    }
                    else
                    {
                        VisInfo.Add("0");
                    }

                    // Load Person data
                    // [Prijmeni], [Jmeno], [Titul], [Pracoviste], [Telefon]
                    List<string> PersInfo = new List<string>();
                    int? trasaPrirazena = null;
                    DateTime? datumPrirazeni = null;
                    // From database version 58 the Osoby table also supplies the assigned route id
                    // and assignment date as columns 7 and 8.
                    if (_database.Version >= 58)
                    {
                        cmd.CommandText = "select IsNull([Prijmeni], ''), IsNull([Jmeno], ''), IsNull([Titul], ''), IsNull([Pracoviste], ''), IsNull([Telefon], ''), IsNull([EMail], ''), Expirace, ID_Trasa, TrasaPrirazena from [Osoby] where [IDOsoba] = @ID_Osoba";
                    }
                    else
                    {
                        cmd.CommandText = "select IsNull([Prijmeni], ''), IsNull([Jmeno], ''), IsNull([Titul], ''), IsNull([Pracoviste], ''), IsNull([Telefon], ''), IsNull([EMail], ''), Expirace from [Osoby] where [IDOsoba] = @ID_Osoba";
                    }

                    reader = cmd.ExecuteReader();
                    if (reader.Read())
                    {
                        PersInfo.Add(reader.GetString(0));
                        PersInfo.Add(reader.GetString(1));
                        PersInfo.Add(reader.GetString(2));
                        PersInfo.Add(reader.GetString(3));
                        PersInfo.Add(reader.GetString(4));
                        PersInfo.Add(reader.GetString(5));
                        // Expirace is read as a date without a NULL check and shown as a short
                        // date string in PersInfo[6].
                        PersInfo.Add(reader.GetDateTime(6).ToShortDateString());
                        if (_database.Version >= 58)
                        {
                            if (!reader.IsDBNull(7))
                            {
                                trasaPrirazena = reader.GetInt32(7);
                            }

                            if (!reader.IsDBNull(8))
                            {
                                datumPrirazeni = reader.GetDateTime(8);
                            }
                        }
                    }

                    reader.Close();

                    // Names of routes
                    // Assigned date, route name
                    List<string> routeInfo = new List<string>();
                    // routeInfo gets the assignment date first, then the route name when the
                    // assigned id matches one of the paths passed in, or "-" when no route id is
                    // set.
                    if (datumPrirazeni is DateTime)
                    {
                        routeInfo.Add(datumPrirazeni.ToString());
                        if (trasaPrirazena is int)
                        {
                            foreach (IDTrasa path in paths)
                            {
                                if (path.Id == trasaPrirazena)
                                {
                                    routeInfo.Add(path.Name);
                                    break;
                                }
                            }
                        }
                        else
                        {
                            routeInfo.Add("-");
                        }
                    }

                    // Padding keeps routeInfo[1] valid: with no date the list becomes ["?", "?"];
                    // with a date whose route id matches none of the paths it becomes [date, "?",
                    // "?"], so the name column shows "?".
                    if (routeInfo.Count < 2)
                    {
                        routeInfo.Add("?");
                        routeInfo.Add("?");
                    }

                    IDPerson p = new IDPerson();
                    p.Id = status.IdPerson;
                    // Only the person's id is set before loading documents; their numbers are
                    // joined with commas, e.g. documents "A1" and "B2" give "A1, B2".
                    List<PersonalDocument> PersDocs = _database.GetPersonalDocuments(true, p);
                    string strPersDoc = string.Empty;
                    foreach (PersonalDocument PersDoc in PersDocs)
                    {
                        strPersDoc += (strPersDoc == string.Empty ? PersDoc.Number : ", " + PersDoc.Number);
                    }

                    bool fAdd = false;
                    // A row is created only when the scan found none; new rows take this status as
                    // Tag and one blank subitem per visitors-list column, so column indexes below
                    // can be written directly.
                    if (item == null)
                    {
                        item = new ListViewItem();
                        item.Tag = status;
                        for (int j = 0; j < listViewPresentVisitors.Columns.Count; j++)
                        {
                            item.SubItems.Add("");
                        }

                        fAdd = true;
                    }

                    if (AreaInfo.Count > 0)
                    {
                        // Area colours are stored as hex digits without '#', so the prefix is
                        // added for ColorTranslator.FromHtml; index 3 is background and 2 is
                        // foreground.
                        item.BackColor = ColorTranslator.FromHtml("#" + AreaInfo[3]);
                        item.ForeColor = ColorTranslator.FromHtml("#" + AreaInfo[2]);
                    }

                    // Columns are matched by Name rather than position, so the row fills correctly
                    // however the header settings order or show the columns; a name with no match
                    // leaves that subitem unchanged.
                    for (int j = 0; j < listViewPresentVisitors.Columns.Count; j++)
                    {
                        if (PersInfo.Count > 0)
                        {
                            if (listViewPresentVisitors.Columns[j].Name == "Person_Family")
                            {
                                item.SubItems[j].Text = PersInfo[0];
                            }

                            if (listViewPresentVisitors.Columns[j].Name == "Person_Name")
                            {
                                item.SubItems[j].Text = PersInfo[1];
                            }

                            if (listViewPresentVisitors.Columns[j].Name == "Person_Title")
                            {
                                item.SubItems[j].Text = PersInfo[2];
                            }

                            if (listViewPresentVisitors.Columns[j].Name == "Person_Workplace")
                            {
                                item.SubItems[j].Text = PersInfo[3];
                            }

                            if (listViewPresentVisitors.Columns[j].Name == "Person_Phone")
                            {
                                item.SubItems[j].Text = PersInfo[4];
                            }

                            if (listViewPresentVisitors.Columns[j].Name == "Person_Email")
                            {
                                item.SubItems[j].Text = PersInfo[5];
                            }

                            if (listViewPresentVisitors.Columns[j].Name == "Person_PermissionExpiration")
                            {
                                item.SubItems[j].Text = PersInfo[6];
                            }
                        }

                        if (AreaInfo.Count > 0)
                        {
                            if (listViewPresentVisitors.Columns[j].Name == "Area_Name")
                            {
                                item.SubItems[j].Text = AreaInfo[0];
                            }

                            if (listViewPresentVisitors.Columns[j].Name == "Area_Shortcut")
                            {
                                item.SubItems[j].Text = AreaInfo[1];
                            }
                        }

                        if (listViewPresentVisitors.Columns[j].Name == "Vis_Note")
                        {
                            item.SubItems[j].Text = VisInfo[0];
                        }

                        if (listViewPresentVisitors.Columns[j].Name == "Vis_DateTime")
                        {
                            item.SubItems[j].Text = VisInfo[1];
                        }

                        if (listViewPresentVisitors.Columns[j].Name == "Area_DateTime")
                        {
                            item.SubItems[j].Text = status.DateTime.ToString();
                        }

                        // The icon follows the active-card count: "0" shows none, "1" shows image
                        // 0, and any higher count such as "3" shows image 1.
                        if (VisInfo[2] == "0")
                        {
                            item.ImageIndex = -1;
                        }
                        else if (VisInfo[2] == "1")
                        {
                            item.ImageIndex = 0;
                        }
                        else
                        {
                            item.ImageIndex = 1;
                        }

                        // Documents
                        if (listViewPresentVisitors.Columns[j].Name == "Person_Document")
                        {
                            item.SubItems[j].Text = strPersDoc;
                        }

                        if (routeInfo.Count > 0)
                        {
                            if (listViewPresentVisitors.Columns[j].Name == "Route_Assigned")
                            {
                                item.SubItems[j].Text = routeInfo[0];
                            }

                            if (listViewPresentVisitors.Columns[j].Name == "Route_Name")
                            {
                                item.SubItems[j].Text = routeInfo[1];
                            }
                        }
                    }

                    // Existing rows were updated in place above; only new rows go into
                    // _presenceItems, with timer1 stopped while the shared list changes.
                    if (fAdd)
                    {
                        lock (_presenceItems)
                        {
                            timer1.Stop();
                            _presenceItems.Add(item);
                            timer1.Start();

                            // The first new row switches the presence labels (and the EHS label
                            // when EHS is used) to the reading-data text once, after which
                            // _firstRead stays false.
                            if (_firstRead)
                            {
                                labelPresence.Text = rsReadingData;

                                if (_ehsUsed)
                                {
                                    labelEHSPresence.Text = rsReadingData;
                                }

                                _firstRead = false;
                            }

                            listViewPresentVisitors.Cursor = Cursors.WaitCursor;
                        }
                    }
                }

                // Any failure in the queries or list updates is swallowed here, and the connection
                // and command are released on every path.
                sc.Close();
            }
            catch (Exception)
            {
            }
            finally
            {
                // Disposal happens in finally, so the command and connection are released whether
                // or not the queries succeeded.
                cmd.Dispose();
                sc.Dispose();
            }
        }

        /// <summary>
        /// Runs while the form closes: it stops the live sources first, then persists layout,
        /// connection and device settings, and finally records the logout.
        /// </summary>
        private void MainWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Disconnect runs before the reader and presence thread are released, so those
            // teardown steps follow it.
            Disconnect();

            if (_microReader != null)
            {
                // Handlers are detached before Close so no card or document event reaches the
                // closing form.
                _microReader.OnCard -= _alcorReader_OnCard;
                _microReader.OnPersonalDocument -= _microReader_OnPersonalDocument;
                _microReader.Connected -= _microReader_Connected;
                _microReader.Disconnected -= _microReader_Disconnected;
                _microReader.Close();
            }

            if (_presenceThread != null)
            {
                // The presence thread is closed, unsubscribed and cleared so no further status
                // change calls back into the form.
                _presenceThread.Close();
                _presenceThread.PresenceStatusChanged -= _presenceThread_PresenceStatusChanged;
                _presenceThread = null;
            }

            // CancelAsync only requests cancellation of the spare-card worker; closing continues
            // without waiting for it.
            backgroundWorkerAssignedSpareCards.CancelAsync();

            WriteHeadersCfg();

            NameValueCollection appSettings = new NameValueCollection();
            appSettings.Add("Top", Top.ToString());
            appSettings.Add("Left", Left.ToString());
            appSettings.Add("Width", Width.ToString());
            appSettings.Add("Height", Height.ToString());
            appSettings.Add("LastChangeStatusAreaId", _lastChangeStatusAreaId.ToString());
            appSettings.Add("LastChangeStatusReleaseCards", _lastChangeStatusReleaseCards.ToString());
            appSettings.Add("LastMarkAsLeft", _lastMarkAsLeft.ToString());
            for (int j = 0; j < listViewAssignedDocuments.Columns.Count; j++)
            {
                // Column widths are keyed by control name and index, e.g. column 2 of
                // listViewRentedItems becomes "listViewRentedItems_Column2".
                appSettings.Add(string.Format("{1}_Column{0}", j, listViewAssignedDocuments.Name),
                    listViewAssignedDocuments.Columns[j].Width.ToString());
            }

            for (int j = 0; j < listViewRentedItems.Columns.Count; j++)
            {
                appSettings.Add(string.Format("{1}_Column{0}", j, listViewRentedItems.Name),
                    listViewRentedItems.Columns[j].Width.ToString());
            }

            // Sort settings are saved only when the visitors list uses a ListViewItemComparer; any
            // other sorter leaves both keys out of the section.
            if (listViewPresentVisitors.ListViewItemSorter is ListViewItemComparer)
            {
                appSettings.Add("PresenceOverview_SortedColumn", (listViewPresentVisitors.ListViewItemSorter as ListViewItemComparer).Column.ToString());
                if ((listViewPresentVisitors.ListViewItemSorter as ListViewItemComparer).Ascending)
                {
                    appSettings.Add("PresenceOverview_Sorting", "ascending");
                }
                else
                {
                    appSettings.Add("PresenceOverview_Sorting", "descending");
                }
            }

            appSettings = ConfigurationXml.AppendConfiguration(appSettings, dataGridViewAPSKeyCards);
            appSettings = ConfigurationXml.AppendConfiguration(appSettings, dataGridViewAPSKeyModules);
            appSettings = ConfigurationXml.AppendConfiguration(appSettings, splitContainerAPSKey);
            appSettings = ConfigurationXml.AppendConfiguration(appSettings, splitContainer1);
            appSettings = ConfigurationXml.AppendConfiguration(appSettings, splitContainerEHSContractsAndMembers);
            if (_ehsUsed)
            {
                // The presence splitter is saved only when EHS is in use.
                appSettings = ConfigurationXml.AppendConfiguration(appSettings, splitContainerPresence);
            }

            for (int j = 0; j < dataGridViewAssignedSpareCards.Columns.Count; j++)
            {
                appSettings.Add(string.Format("{1}_Column{0}", j, dataGridViewAssignedSpareCards.Name),
                    dataGridViewAssignedSpareCards.Columns[j].Width.ToString());
            }

            appSettings.Add("ClockFormat", _clockFormat.ToString());

            ConfigurationXml.SetSection(this, "MainWindow", appSettings);

            // The collection is cleared and reused; without an active language the Language
            // section is still written, but empty.
            appSettings.Clear();
            if (TranslationManager.Manager.ActiveLanguage != null)
            {
                appSettings.Add("Language", TranslationManager.Manager.ActiveLanguage.Code);
            }

            ConfigurationXml.SetSection(_database, "Language", appSettings);

            appSettings.Clear();
            // When _changeSQLServer is set, an empty connection string is stored in place of the
            // current one.
            if (_changeSQLServer)
            {
                appSettings.Add("ConnectionString", "");
            }
            else
            {
                appSettings.Add("ConnectionString", _database.ConnectionString);
            }

            int pos = 0;
            foreach (KeyValuePair<string, string> i in _lastServers)
            {
                // Each remembered server gets a two-digit hex key in enumeration order, e.g. the
                // eleventh becomes "LastServer_0A", with server name and connection string packed
                // into one "$ServerName=...$ConnectionString=..." value.
                appSettings.Add(string.Format("LastServer_{0:X2}", pos), string.Format("$ServerName={0}$ConnectionString={1}", i.Key, i.Value));
                pos++;
            }

            ConfigurationXml.SetSection(_database, "Database", appSettings);

            // A fresh collection holds the reader endpoint, the card printer name and the three
            // card-template ids for the Environment section.
            appSettings = new NameValueCollection();
            appSettings.Add("MicroReaderServerAddress", _microReader.ServerAddress.ToString());
            appSettings.Add("MicroReaderServerPort", _microReader.ServerPort.ToString());
            appSettings.Add("MicroReaderEnabled", _microReader.Enabled.ToString());
            appSettings.Add("CTXFPrinter", _cardPrinterName);
            appSettings.Add("CardTemplateResidentId", _cardTemplateResidentId.ToString());
            appSettings.Add("CardTemplateVisitorId", _cardTemplateVisitorId.ToString());
            appSettings.Add("CardTemplateContractMemberId", _cardTemplateContractMemberId.ToString());
            ConfigurationXml.SetSection(this, "Environment", appSettings);

            // The logout is recorded only for a logged-in user; a failure is shown in a message
            // box and does not stop the form from closing.
            if (_database.LoggedInUser != null)
            {
                try
                {
                    _database.MarkLogout();
                }
                catch (Exception exc)
                {
                    ExtendedMessageBox.Exception(exc, this);
                }
            }
        }

        /// <summary>
        /// Restores each presence header's order, visibility and width from keys like
        /// "Person_Name_Order", "Person_Name_Visible" and "Person_Name_Width", the same keys
        /// WriteHeadersCfg writes.
        /// </summary>
        private void ReadHeadersCfg()
        {
            NameValueCollection appSettings = ConfigurationXml.GetSection(this, "PresenceOverviewHeaders");
            foreach (EditEnvironmentCfgDlg.HeaderSetting hs in _headers)
            {
                int order = hs.Order;
                // A value overwrites the setting only when the key exists and parses; "120" sets
                // order 120, while a missing key or text like "abc" leaves the current value.
                if (appSettings[string.Format("{0}_{1}", hs.Name, "Order")] != null &&
                    int.TryParse(appSettings[string.Format("{0}_{1}", hs.Name, "Order")], out order))
                {
                    hs.Order = order;
                }

                bool visible = hs.Selected;
                if (appSettings[string.Format("{0}_{1}", hs.Name, "Visible")] != null &&
                    bool.TryParse(appSettings[string.Format("{0}_{1}", hs.Name, "Visible")], out visible))
                {
                    hs.Selected = visible;
                }
                
                int width = hs.Width;
                if (appSettings[string.Format("{0}_{1}", hs.Name, "Width")] != null &&
                    int.TryParse(appSettings[string.Format("{0}_{1}", hs.Name, "Width")], out width))
                {
                    hs.Width = width;
                }
            }
        }

        /// <summary>
        /// Stores every header's order and visibility; width is taken from the visitors-list column
        /// of the same Name.
        /// </summary>
        private void WriteHeadersCfg()
        {
            NameValueCollection appSettings = new NameValueCollection();
            foreach (EditEnvironmentCfgDlg.HeaderSetting hs in _headers)
            {
                appSettings.Add(string.Format("{0}_{1}", hs.Name, "Order"), hs.Order.ToString());
                appSettings.Add(string.Format("{0}_{1}", hs.Name, "Visible"), hs.Selected.ToString());

                foreach (ColumnHeader header in listViewPresentVisitors.Columns)
                {
                    if (header.Name == hs.Name)
                    {
                        // Without a column of that name no Width key is written, and
                        // ReadHeadersCfg then leaves that header's width as it is.
                        appSettings.Add(string.Format("{0}_{1}", hs.Name, "Width"), header.Width.ToString());
                        break;
                    }
                }
            }

            ConfigurationXml.SetSection(this, "PresenceOverviewHeaders", appSettings);
        }

        /// <summary>
        /// Each time the card combo box gains focus its list is rebuilt from the database's
        /// unassigned cards carrying the SparePass flag, so cards assigned meanwhile drop out.
        /// </summary>
        private void comboBox2_Enter(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // BeginUpdate holds back repainting while the list is cleared and refilled, and
                // EndUpdate repaints once.
                comboBoxCards.BeginUpdate();
                comboBoxCards.Items.Clear();

                IDCardCollection cards = _database.LoadUnassignedCardsWithFlag(IDCard.enStatusFlags.SparePass);
                for (int j = 0; j < cards.Count; j++)
                {
                    comboBoxCards.Items.Add(cards[j]);
                }

                comboBoxCards.EndUpdate();
                // An editable DropDown box starts with empty text; a list-only box selects the
                // first card, and an empty list leaves no selection.
                if (comboBoxCards.DropDownStyle == ComboBoxStyle.DropDown)
                {
                    comboBoxCards.Text = string.Empty;
                }
                else if (comboBoxCards.Items.Count > 0)
                {
                    comboBoxCards.SelectedIndex = 0;
                }

                Cursor.Current = Cursors.Default;
            }
            catch (Exception exc)
            {
                // Load errors are reported in a message box instead of escaping the focus event.
                ExtendedMessageBox.Exception(exc, this);
            }
        }
    }
}
