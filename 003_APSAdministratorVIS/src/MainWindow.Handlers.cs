using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using APS400nAdministrator.Core;
using APS400nAdministrator.Database;
using APSAdministrator.Controls;
using APSAdministrator.Dialogs;
using TF.Winform.Translations;

namespace APSAdministrator.VIS
{
	/// <summary>
	/// The event handlers that the designer parts and the code wire but no piece defined, written
	/// from their siblings.
	/// </summary>
	public partial class MainWindow : Form, TF.Winform.Translations.ITranslatable
	{
		/// <summary>
		/// The designer's Dispose: the components (the timers among them) stop with the window, and
		/// the window no longer follows the language of the shared translation manager.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
				TranslationManager.Manager.ActiveLanguageChanged -= Manager_ActiveLanguageChaged;
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Start and monitors

		/// <summary>
		/// Raised by the message monitor on its own thread when this workstation is asked to exit;
		/// the window closes as through the Program menu, so FormClosing saves and logs out. An open
		/// dialog is closed (cancelled) first, and the window closes once its loop has ended.
		/// </summary>
		private void _msgMonitor_ExitRequested(object sender, EventArgs e)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandler(_msgMonitor_ExitRequested), sender, e);
				return;
			}
			Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f != this && f.Modal && f.Visible);
			if (dialog != null)
			{
				dialog.Close();
				BeginInvoke(new EventHandler(_msgMonitor_ExitRequested), sender, e);
				return;
			}
			Close();
		}

		/// <summary>
		/// Raised on every presence poll with the antipassback list of this workplace's areas. The
		/// monitor window is used only while the local setting turns it on; it is shown when the
		/// list holds someone.
		/// </summary>
		private void _presenceThread_ApbStatusChanged(object sender, List<UserAntipassbackInfo> info)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new ApbStatusChangedEventHandler(_presenceThread_ApbStatusChanged), sender, info);
				return;
			}
			if (!_apbMonitorEnabled)
			{
				if (_apbMonitorWindow != null && !_apbMonitorWindow.IsDisposed)
					_apbMonitorWindow.Close();
				_apbMonitorWindow = null;
				return;
			}
			if (_apbMonitorWindow == null || _apbMonitorWindow.IsDisposed)
				_apbMonitorWindow = new ApbMonitorWindow();
			_apbMonitorWindow.DisplayApbInfo(info);
			if (info.Count > 0 && !_apbMonitorWindow.Visible)
				_apbMonitorWindow.Show(this);
		}

		private void antipassbackMonitorToolStripMenuItem_Click(object sender, EventArgs e)
		{
			using (ApbMonitorWindow window = new ApbMonitorWindow())
			{
				TranslationManager.Manager.Translate(window);
			}
		}

		#endregion

		#region Presence lists

		private void listViewPresentContractMembers_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			SortByColumn(listViewPresentContractMembers, e.Column);
		}

		private void listViewEHSContracts_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			SortByColumn(listViewEHSContracts, e.Column);
		}

		/// <summary>
		/// As listView2_ColumnClick: the sorted column again reverses the order, another column
		/// sorts ascending by it; the selected item stays in view.
		/// </summary>
		private void SortByColumn(ListView listView, int column)
		{
			ListViewItem locatedItem = listView.SelectedItems.Count > 0 ? listView.SelectedItems[0] : null;
			ListViewItemComparer comparer = listView.ListViewItemSorter as ListViewItemComparer;
			if (comparer != null && comparer.Column == column)
			{
				comparer.Ascending = !comparer.Ascending;
				listView.Sorting = comparer.Ascending ? SortOrder.Ascending : SortOrder.Descending;
			}
			else
			{
				listView.ListViewItemSorter = new ListViewItemComparer(column);
				listView.Sorting = SortOrder.Ascending;
			}
			listView.Sort();
			if (locatedItem != null) listView.EnsureVisible(locatedItem.Index);
		}

		/// <summary>
		/// Opens the contracts with the double-clicked present contract member selected in the
		/// contract that lists him.
		/// </summary>
		private void listViewPresentContractMembers_DoubleClick(object sender, EventArgs e)
		{
			if (listViewPresentContractMembers.SelectedItems.Count == 0)
				return;
			PresenceStatus ps = (PresenceStatus)listViewPresentContractMembers.SelectedItems[0].Tag;
			Contracts();
			if (!panelEHSContainer.Visible)
				return;
			foreach (ListViewItem contractItem in listViewEHSContracts.Items)
			{
				if (contractItem.BackColor == APSColors.GreyBackground)
					continue;
				listViewEHSContracts.SelectedItems.Clear();
				contractItem.Selected = true;
				foreach (ListViewItem memberItem in listViewEHSContractMembers.Items)
				{
					if (((EHSContractMember)memberItem.Tag).Id_Person == ps.IdPerson)
					{
						contractItem.EnsureVisible();
						memberItem.Selected = true;
						memberItem.EnsureVisible();
						return;
					}
				}
			}
			listViewEHSContracts.SelectedItems.Clear();
		}

		#endregion

		#region Residents and contract members

		/// <summary>
		/// "Zrušit": drops the found resident and clears the resident form, as a new Resident view.
		/// </summary>
		private void buttonCancelResident_Click(object sender, EventArgs e)
		{
			Resident();
		}

		/// <summary>
		/// "Karty": the selected member's cards; the one picked is released as a visitor card is
		/// (release archive mark, exit area), then the contracts are refreshed.
		/// </summary>
		private void buttonEHSCards_Click(object sender, EventArgs e)
		{
			if (listViewEHSContractMembers.SelectedItems.Count != 1)
				return;
			EHSContractMember member = (EHSContractMember)listViewEHSContractMembers.SelectedItems[0].Tag;
			IDCard releaseCard = ReleaseCardsDlg.ReleaseCard(_database, _database.GetIDPerson(member.Id_Person), this);
			if (releaseCard == null)
				return;
			if (ExtendedMessageBox.Question(string.Format(rsReallyReleaseCard, releaseCard.Text), this) != DialogResult.Yes)
				return;
			try
			{
				bool checkAPSKey = true;
				if (_database.GetSystemCombination() != IDDatabase.SystemCombination.Standalone && APSServerStatus != TriState.True)
				{
					if (releaseCard.APSKey)
					{
						ExtendedMessageBox.Warning(rsServerIsOfflineAndAPSKeyWarning, this);
						checkAPSKey = false;
					}
					else
					{
						ExtendedMessageBox.Warning(rsServerIsOfflineWarning, this);
					}
				}
				Cursor.Current = Cursors.WaitCursor;
				if (_database.Version > 16 && (_orUse || _orLocUse))
				{
					if (_orLocUse)
						_database.InsertArchiv2(_orLocSID, _orLocRID, releaseCard.Code.ToString(), 1, _orLocKey);
					else
						_database.InsertArchiv2(_orSID, _orRID, releaseCard.Code.ToString(), 1, _orKey);
				}
				if (_database.Version > 19 && _orArID > -1)
					_database.SavePresence(member.Id_Person, _orArID);
				_database.ReleaseCard(releaseCard.Id);
				Cursor.Current = Cursors.Default;
				if (releaseCard.APSKey && checkAPSKey)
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
				buttonRefresh_Click(sender, e);
			}
			catch (Exception ex)
			{
				Cursor.Current = Cursors.Default;
				ExtendedMessageBox.Exception(ex, this);
			}
		}

		#endregion

		#region Card print panel

		/// <summary>
		/// "Potisk karet": shows the print panel; its card is picked from the list or by reading it.
		/// </summary>
		private void buttonPrintPanel_Click(object sender, EventArgs e)
		{
			comboBoxCardPrintCard.Items.Clear();
			panelVisitor.Visible = false;
			panelAPSKey.Visible = false;
			panelResident.Visible = false;
			panelEHSContainer.Visible = false;
			panelCardPrint.Visible = true;
			CurrentPerson = null;
			CurrentDocument = null;
		}

		/// <summary>
		/// Offers the cards that are assigned to someone, the only ones PrintCard prints.
		/// </summary>
		private void comboBoxCardPrintCard_DropDown(object sender, EventArgs e)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				object selected = comboBoxCardPrintCard.SelectedItem;
				comboBoxCardPrintCard.BeginUpdate();
				comboBoxCardPrintCard.Items.Clear();
				foreach (IDCard card in _database.LoadIDCardCollection(false))
				{
					if (card.IDPerson != 0)
					{
						comboBoxCardPrintCard.Items.Add(card);
						if (selected is IDCard && ((IDCard)selected).Id == card.Id)
							comboBoxCardPrintCard.SelectedItem = card;
					}
				}
				comboBoxCardPrintCard.EndUpdate();
				Cursor.Current = Cursors.Default;
			}
			catch (Exception ex)
			{
				comboBoxCardPrintCard.EndUpdate();
				ExtendedMessageBox.Exception(ex, this);
			}
		}

		private void buttonPrintCard_Click(object sender, EventArgs e)
		{
			IDCard card = comboBoxCardPrintCard.SelectedItem as IDCard;
			if (card == null)
			{
				ExtendedMessageBox.Warning(rsNoCard, this);
				return;
			}
			if (ExtendedMessageBox.Question(rsPrintCardLabel, this) == DialogResult.Yes)
			{
				PrintCard(card.Code);
			}
		}

		/// <summary>
		/// Draws the template that PrintCard loaded into _canvas with the data of card _prnCardID.
		/// </summary>
		private void doc_PrintPage(object sender, PrintPageEventArgs e)
		{
			_canvas.Print(e.Graphics, _prnCardID);
			e.HasMorePages = false;
		}

		#endregion
	}
}
