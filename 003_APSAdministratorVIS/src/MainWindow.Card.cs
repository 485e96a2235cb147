/*
 * Binds the selected resident, visitor and personal document to the form's controls, and also sets
 * the window title and clock format. Assigning CurrentResident fills the resident fields and
 * reloads that person's personal documents from _database. If the rentable-items feature is on, it
 * also reloads the person's rented items. CurrentPerson fills the visitor fields, and
 * CurrentDocument fills the document fields, falling back to configured defaults when it is set to
 * null. Each of the three setters ends with RefreshUI, so button and panel states are recomputed
 * from the new selection after the fields are filled.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using APSAdministrator.Dialogs;
using APS400.DeviceInterface;
using APS400nAdministrator.Core;
using APS400nAdministrator.Database;
using APS400nAdministrator.Utils;
using CDI = APS400nAdministrator.Core.CardDesignerInterface;
using TF.Winform.Translations;

namespace APSAdministrator.VIS {
	public partial class MainWindow : Form, ITranslatable {
		#region definitions
		private APS400nAdministrator.Core.IDPerson _currentResident = null;
		private APS400nAdministrator.Core.IDPerson _currentPerson = null;
		private APS400nAdministrator.Core.PersonalDocument _currentDocument = null;

		/// <summary>
		/// The setter has no equality guard: assigning the same resident again reloads documents
		/// and rented items from the database. Assigning null disables the resident buttons and
		/// clears the photo and permission labels, but leaves the text fields holding their
		/// previous values.
		/// </summary>
		public APS400nAdministrator.Core.IDPerson CurrentResident {
			get { return _currentResident; }
			set {
				_currentResident = value;

				// The multi-document panel is hidden and its list dropped on every assignment.
				// Only the branch for more than one document shows it again.
				panelResidentPersonalDocumentsInfo.Visible = false;
				panelResidentPersonalDocumentsInfo.Tag = null;

				if (_currentResident == null) {
					buttonReleaseCards.Enabled = false;
					buttonSetResidentArea.Enabled = false;
					pictureBoxResidentPhoto.Image = null;

					labelResidentPermissionValidFrom.Text = string.Empty;
					labelResidentPermissionExpiration.Text = string.Empty;
					labelResidentPermissionExpiration.BackColor = Color.White;
					labelResidentPermissionValidFrom.BackColor = Color.White;

					// Rented-item controls exist only when the feature flag is on, so they are
					// touched only under that flag, in both branches.
					if (_enableRentableItems) {
						listViewRentedItems.Items.Clear();
						buttonRentItem.Enabled = false;
					}
				} else {
					buttonReleaseCards.Enabled = _enableResidentsCardsRelease;
					buttonSetResidentArea.Enabled = _enableResidentsPresenceSetting;

					// Row heights toggle table rows without removing controls. Row 3 (PIN) is 30
					// only when PINs are enabled. Row 2 stays 30 when either PINs or the
					// expiration-time setting is enabled, and collapses to 0 when neither is.
					if (_enablePINSettingForVisitors) {
						tableLayoutPanel3.RowStyles[3].Height = 30;
						labelVisitorPIN.Visible = true;
						textBoxVisitorPIN.Visible = true;
					} else {
						tableLayoutPanel3.RowStyles[3].Height = 0;
						labelVisitorPIN.Visible = false;
						textBoxVisitorPIN.Visible = false;
					}
					if (_enablePINSettingForVisitors || _enableExpirationTimeSetting) {
						tableLayoutPanel3.RowStyles[2].Height = 30;
					} else {
						tableLayoutPanel3.RowStyles[2].Height = 0;
					}

					// The time picker is hidden entirely when time setting is off, so its Enabled
					// state matters only when it is visible.
					dateTimePickerCardExpirationDate.Enabled = _enableExpiration;
					if (_enableExpirationTimeSetting) {
						dateTimePickerCardExpirationTime.Visible = true;
						dateTimePickerCardExpirationTime.Enabled = _enableExpiration;
					} else {
						dateTimePickerCardExpirationTime.Visible = false;
					}

					// Handlers are detached so that the programmatic Text and SelectedIndex
					// assignments below do not fire textBoxResident_TextChanged as if the user had
					// edited them. Removal with a new delegate matches on target and method, and
					// it is a no-op if the handler was not attached, so the re-attach after the
					// try block leaves exactly one subscription either way.
					textBoxResidentLastName.TextChanged -= new EventHandler(textBoxResident_TextChanged);
					textBoxResidentFirstName.TextChanged -= new EventHandler(textBoxResident_TextChanged);
					textBoxResidentTitle.TextChanged -= new EventHandler(textBoxResident_TextChanged);
					textBoxResidentPersonalNumber.TextChanged -= new EventHandler(textBoxResident_TextChanged);
					textBoxResidentWorkplace.TextChanged -= new EventHandler(textBoxResident_TextChanged);
					textBoxResidentFunction.TextChanged -= new EventHandler(textBoxResident_TextChanged);
					textBoxResidentPhone.TextChanged -= new EventHandler(textBoxResident_TextChanged);
					textBoxResidentMobile.TextChanged -= new EventHandler(textBoxResident_TextChanged);
					textBoxResidentEmail.TextChanged -= new EventHandler(textBoxResident_TextChanged);
					textBoxResidentDocumentNumber.TextChanged -= new EventHandler(textBoxResident_TextChanged);
					comboBoxResidentIssuingState.SelectedIndexChanged -= new EventHandler(textBoxResident_TextChanged);
					comboBoxResidentPersonalDocumentType.SelectedIndexChanged -= new EventHandler(textBoxResident_TextChanged);

					// An exception anywhere in loading shows the error dialog and skips the
					// remaining fields, but execution continues, so the handlers are still
					// re-attached and RefreshUI still runs.
					try {
						textBoxResidentLastName.Text = _currentResident.Family;
						textBoxResidentFirstName.Text = _currentResident.Name;
						textBoxResidentTitle.Text = _currentResident.Title;
						textBoxResidentPersonalNumber.Text = _currentResident.PersonalNumber;
						textBoxResidentWorkplace.Text = _currentResident.Workplace;
						textBoxResidentFunction.Text = _currentResident.WorkFunction;
						textBoxResidentPhone.Text = _currentResident.Telephone;
						textBoxResidentMobile.Text = _currentResident.Mobile;
						textBoxResidentEmail.Text = _currentResident.EMail;

						labelResidentPermissionExpiration.Text = _currentResident.CardExp.ToString(rsPermissionDateFormat);
						labelResidentPermissionValidFrom.Text = _currentResident.PermissionValidFrom.ToString(rsPermissionDateFormat);

						// The reference time is the server's clock when the server status is
						// TriState.True, otherwise local time. Example: if CardExp is 10:00 and dt
						// is 10:00, CardExp > dt is false, so the expiration label turns
						// LightPink. ValidFrom stays white only when it lies strictly before dt.
						DateTime dt = (APSServerStatus == TriState.True ? _serverDateTime : DateTime.Now);
						labelResidentPermissionExpiration.BackColor = _currentResident.CardExp > dt ? Color.White : Color.LightPink;
						labelResidentPermissionValidFrom.BackColor = _currentResident.PermissionValidFrom < dt ? Color.White : Color.LightPink;

						if (_currentResident.Portrait == null) {
							pictureBoxResidentPhoto.Image = null;
						} else {
							// A Bitmap built from a stream needs that stream for its whole
							// lifetime, so the MemoryStream is not disposed here.
							MemoryStream ms = new MemoryStream(_currentResident.Portrait);
							pictureBoxResidentPhoto.Image = new Bitmap(ms);
						}

						Cursor.Current = Cursors.WaitCursor;
						List<PersonalDocument> pDocs = _database.GetPersonalDocuments(false, _currentResident);

						// There are three cases. No document gives blank fields and the first
						// combo entries. Exactly one document fills the number, state and type.
						// More than one leaves the fields blank and shows the info panel instead,
						// since no single document can be chosen.
						if (pDocs.Count == 0) {
							textBoxResidentDocumentNumber.Text = string.Empty;
							comboBoxResidentIssuingState.SelectedIndex = 0;
							comboBoxResidentPersonalDocumentType.SelectedIndex = 0;
						} else if (pDocs.Count == 1) {
							textBoxResidentDocumentNumber.Text = pDocs[0].Number;

							bool isDefined = false;
							// The DataSource is cast to a typed list; a different binding would
							// throw and land in the catch below. State codes match
							// case-insensitively, the first match wins, and index 0 is the
							// fallback when none matches.
							foreach (PersonalDocumentIssuingState pdis in (List<PersonalDocumentIssuingState>)comboBoxResidentIssuingState.DataSource) {
								if (string.Compare(pdis.StateCode, pDocs[0].MRZPersonalDocumentIssuingState, true) == 0) {
									isDefined = true;
									comboBoxResidentIssuingState.SelectedItem = pdis;
									break;
								}
							}
							if (!isDefined) {
								comboBoxResidentIssuingState.SelectedIndex = 0;
							}

							isDefined = false;
							foreach (PersonalDocumentType pdt in (List<PersonalDocumentType>)comboBoxResidentPersonalDocumentType.DataSource) {
								// Document types are compared through their string forms, ignoring
								// case, so the two type representations need only agree textually.
								if (string.Compare(pdt.DocumentType.ToString(), pDocs[0].MRZPersonalDocumentType.ToString(), true) == 0) {
									isDefined = true;
									comboBoxResidentPersonalDocumentType.SelectedItem = pdt;
									break;
								}
							}
							if (!isDefined) {
								comboBoxResidentPersonalDocumentType.SelectedIndex = 0;
							}
						} else {
							textBoxResidentDocumentNumber.Text = string.Empty;
							comboBoxResidentIssuingState.SelectedIndex = 0;
							comboBoxResidentPersonalDocumentType.SelectedIndex = 0;

							panelResidentPersonalDocumentsInfo.Visible = true;
							// The panel keeps the full document list in Tag for later use.
							// Clearing Tag at the top of the setter keeps a stale list from
							// surviving a reassignment.
							panelResidentPersonalDocumentsInfo.Tag = pDocs;
						}

						Cursor.Current = Cursors.Default;
					} catch (Exception ex) {
						ExtendedMessageBox.Exception(ex, this);
					}

					textBoxResidentLastName.TextChanged += new EventHandler(textBoxResident_TextChanged);
					textBoxResidentFirstName.TextChanged += new EventHandler(textBoxResident_TextChanged);
					textBoxResidentTitle.TextChanged += new EventHandler(textBoxResident_TextChanged);
					textBoxResidentPersonalNumber.TextChanged += new EventHandler(textBoxResident_TextChanged);
					textBoxResidentWorkplace.TextChanged += new EventHandler(textBoxResident_TextChanged);
					textBoxResidentFunction.TextChanged += new EventHandler(textBoxResident_TextChanged);
					textBoxResidentPhone.TextChanged += new EventHandler(textBoxResident_TextChanged);
					textBoxResidentMobile.TextChanged += new EventHandler(textBoxResident_TextChanged);
					textBoxResidentEmail.TextChanged += new EventHandler(textBoxResident_TextChanged);
					textBoxResidentDocumentNumber.TextChanged += new EventHandler(textBoxResident_TextChanged);
					comboBoxResidentIssuingState.SelectedIndexChanged += new EventHandler(textBoxResident_TextChanged);
					comboBoxResidentPersonalDocumentType.SelectedIndexChanged += new EventHandler(textBoxResident_TextChanged);

					// The list is rebuilt from scratch. Each item costs one extra GetTypProstredku
					// query to resolve its type name, which is written back into TypeText before
					// being shown as the third column. Tag holds the item object for later
					// handlers.
					if (_enableRentableItems) {
						listViewRentedItems.Items.Clear();
						buttonRentItem.Enabled = true;
						foreach (APS400nAdministrator.Core.IDProstredek prostredek in _database.GetProstredkyByOsobaId(_currentResident.Id)) {
							prostredek.TypeText = _database.GetTypProstredku(prostredek.Id_TypProstredku).Nazev;
							ListViewItem item = new ListViewItem(prostredek.Nazev);
							item.SubItems.Add(prostredek.Popis);
							item.SubItems.Add(prostredek.TypeText);
							item.Tag = prostredek;

							listViewRentedItems.Items.Add(item);

							if (listViewRentedItems.SelectedItems.Count > 0) {
								listViewRentedItems.EnsureVisible(listViewAssignedDocuments.SelectedItems[0].Index);
							}
						}
					}
				}

				// Runs in both the null and non-null branches, after every field is set.
				RefreshUI();
			}
		}

		/// <summary>
		/// Unlike CurrentResident, fields are rewritten only when the reference changes, yet
		/// RefreshUI runs on every assignment, including one with the same value.
		/// </summary>
		APS400nAdministrator.Core.IDPerson CurrentPerson {
			get {
				return _currentPerson;
			}
			set {
				if (_currentPerson != value) {
					_currentPerson = value;
					if (_currentPerson != null) {
						textBoxLastName.Text = _currentPerson.Family;
						textBoxFirstName.Text = _currentPerson.Name;
						comboBoxTitle.Text = _currentPerson.Title;
						textBoxCompany.Text = _currentPerson.Workplace;
						textBoxEMail.Text = _currentPerson.EMail;
						textBoxPhone.Text = _currentPerson.Telephone;

						// The PIN box is written only when the PIN feature is enabled, so a hidden
						// box keeps whatever it had.
						if (_enablePINSettingForVisitors) {
							textBoxVisitorPIN.Text = _currentPerson.Pin;
						}

						// With a photo, the picture box loses its border and its Tag is cleared.
						// Without one, a FixedSingle border outlines the empty box.
						if (_currentPerson.Portrait != null) {
							MemoryStream ms = new MemoryStream(CurrentPerson.Portrait);
							Bitmap bmp = new Bitmap(ms);
							pictureBoxVisitorFoto.Image = bmp;
							pictureBoxVisitorFoto.Tag = null;
							pictureBoxVisitorFoto.BorderStyle = BorderStyle.None;
						} else {
							pictureBoxVisitorFoto.Image = null;
							pictureBoxVisitorFoto.BorderStyle = BorderStyle.FixedSingle;
						}
					} else {
						textBoxLastName.Text = string.Empty;
						textBoxFirstName.Text = string.Empty;
						comboBoxTitle.Text = string.Empty;
						textBoxCompany.Text = string.Empty;
						textBoxEMail.Text = string.Empty;
						textBoxPhone.Text = string.Empty;

						if (_enablePINSettingForVisitors) {
							textBoxVisitorPIN.Text = string.Empty;
						}

						pictureBoxVisitorFoto.Image = null;
						pictureBoxVisitorFoto.BorderStyle = BorderStyle.FixedSingle;
					}
				}

				RefreshUI();
			}
		}

		/// <summary>
		/// Every assignment rewrites the fields. A null value resets the controls to the configured
		/// default state and type rather than leaving them blank.
		/// </summary>
		APS400nAdministrator.Core.PersonalDocument CurrentDocument {
			get {
				return _currentDocument;
			}
			set {
				_currentDocument = value;

				if (_currentDocument != null) {
					textBoxPersonalDocumentNumber.Text = _currentDocument.Number;

					// SelectedItem is cleared first so that the null check after the loop reliably
					// means "no listed state matched".
					comboBoxPersonalDocumentIssuingState.SelectedItem = null;
					foreach (PersonalDocumentIssuingState pdis in comboBoxPersonalDocumentIssuingState.Items) {
						if (string.Compare(pdis.StateCode, _currentDocument.MRZPersonalDocumentIssuingState, true) == 0) {
							comboBoxPersonalDocumentIssuingState.SelectedItem = pdis;
							break;
						}
					}
					// An unlisted state code is still shown by writing it as raw combo text, so
					// the document's value stays visible.
					if (comboBoxPersonalDocumentIssuingState.SelectedItem == null) {
						comboBoxPersonalDocumentIssuingState.Text = _currentDocument.MRZPersonalDocumentIssuingState;
					}

					comboBoxPersonalDocumentType.SelectedItem = null;
					foreach (PersonalDocumentType pdt in comboBoxPersonalDocumentType.Items) {
						if (string.Compare(pdt.DocumentType.ToString(), _currentDocument.MRZPersonalDocumentType.ToString(), true) == 0) {
							comboBoxPersonalDocumentType.SelectedItem = pdt;
							break;
						}
					}
					if (comboBoxPersonalDocumentType.SelectedItem == null) {
						comboBoxPersonalDocumentType.Text = _currentDocument.MRZPersonalDocumentType.ToString();
					}
				} else {
					textBoxPersonalDocumentNumber.Text = string.Empty;
					comboBoxPersonalDocumentIssuingState.SelectedItem = null;
					foreach (PersonalDocumentIssuingState pdis in comboBoxPersonalDocumentIssuingState.Items) {
						// The defaults are matched the same case-insensitive way. If no item
						// matches, the combo stays unselected and gets no text fallback.
						if (string.Compare(pdis.StateCode, _defaultPersonalDocumentIssuingState.ToString(), true) == 0) {
							comboBoxPersonalDocumentIssuingState.SelectedItem = pdis;
							break;
						}
					}

					comboBoxPersonalDocumentType.SelectedItem = null;
					foreach (PersonalDocumentType pdt in comboBoxPersonalDocumentType.Items) {
						if (string.Compare(pdt.DocumentType.ToString(), _defaultPersonalDocumentType.ToString(), true) == 0) {
							comboBoxPersonalDocumentType.SelectedItem = pdt;
							break;
						}
					}
				}

				RefreshUI();
			}
		}
		#endregion
		#region properties
		/// <summary>
		/// The title is rebuilt from scratch on each set, so the workplace suffix never
		/// accumulates. Example: data source S, user U and workplace W give "APS Administrator.VIS
		/// (S - U) - W", and null drops the " - W" part.
		/// </summary>
		public APS400nAdministrator.Core.IDAttendantWorkplace AttedantWorkplace {
			get { return _attendantWorkplace; }
			set {
				_attendantWorkplace = value;
				this.Text = string.Format("APS Administrator.VIS ({0} - {1})", _database.Connection.DataSource, _database.LoggedInUser);
				if (value != null) {
					this.Text += string.Format(" - {0}", value);
				}
			}
		}

		/// <summary>
		/// A plain pass-through; setting it triggers no redraw here.
		/// </summary>
		public ClockFormats ClockFormat {
			get {
				return _clockFormat;
			}
			set {
				_clockFormat = value;
			}
		}
		#endregion
	}
}
