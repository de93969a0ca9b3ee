/*
 * Keeps the main form's toolbar, menus, status bar, grid row decorations and toolbar combo boxes
 * in line with the current selection and settings. UpdateToolbarControls reads m_SelectedObject
 * and the gridMain selection count to show and enable batch, document and page tools.
 * UpdateRowStatus picks each grid row's icon and tooltip from its Status cell. The scan source
 * combo boxes are filled from a ScanProfiles list and wired to shared handlers. Those handlers
 * update m_activeScanProfile1/2, m_activeScanSource1/2, m_scanProfile and
 * DbScannerHelper.ActiveScanSource, then rebuild the scan wizard through the AfterToolDropdown
 * handlers.
 */
using System;
using System.Data;
using System.Text;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinListBar;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;


using DbScanner.BusinessEntities;
using DbScanner.Helpers;
using DbScanner.Properties;

using COA.Globalization;
using UltraGrid = Infragistics.Win.UltraWinGrid.UltraGrid;
using UltraGridColumn = Infragistics.Win.UltraWinGrid.UltraGridColumn;
using UltraGridGroup = Infragistics.Win.UltraWinGrid.UltraGridGroup;
using UltraGridRow = Infragistics.Win.UltraWinGrid.UltraGridRow;
using UltraCalendar = Infragistics.Win.UltraWinSchedule.UltraCalendar;
using UltraTab = Infragistics.Win.UltraWinTabControl.UltraTab;
using System.Linq;

using CalendarView = Infragistics.Win.UltraWinSchedule.CalendarView;

namespace DbScanner
{
	public partial class frmMain : BaseForm
	{

		#region Toolbar/Menu Help Functions

		/// <summary>
		/// Each of batch, document and page is null unless the selected object is of that type.
		/// Visibility follows that type, while Enabled follows the editability flags, so a tool can
		/// be shown but greyed out.
		/// </summary>
		private void UpdateToolbarControls()
		{

			Batch batch = m_SelectedObject as Batch;
			Document document = m_SelectedObject as Document;
			Page page = m_SelectedObject as Page;
			bool val = DbScannerHelper.EnableRC5Encryption;

			// A batch is editable only when exactly one grid row is selected and its state is
			// Unchecked, Invalid or Reviewed. For example, one selected Reviewed batch gives true,
			// and two selected rows give false whatever the state.
			bool bIsBatchNameUpdateable = ((gridMain.Selected.Rows.Count == 1) && batch != null && (batch.State == BatchState.Unchecked || batch.State == BatchState.Invalid || batch.State == BatchState.Reviewed));
			// A document stays editable while lDocVerified is any value other than 1. The check
			// below then turns it off when the parent batch is Checked.
			bool bIsDocumentNameUpdateable = (document != null ? !(document.lDocVerified == 1) : false);
			if (document != null && document.ParentBatch.State == BatchState.Checked)
			{
				bIsDocumentNameUpdateable = false;
			}

			// The single-row rule is applied after the state checks, so a multi-row selection
			// disables every document tool.
			bIsDocumentNameUpdateable = bIsDocumentNameUpdateable && (gridMain.Selected.Rows.Count == 1);


			// The page's integer Status is compared with the numeric value of
			// BatchState.Validated. The following check walks ParentDocument.ParentBatch only when
			// page is non-null.
			bool bIsPageNameUpdateable = (page != null ? !(page.Status == (int)BatchState.Validated) : false);
			if (page != null && page.ParentDocument.ParentBatch.State == BatchState.Checked)
			{
				bIsPageNameUpdateable = false;
			}

			bIsPageNameUpdateable = bIsPageNameUpdateable && (gridMain.Selected.Rows.Count == 1);

			this.tbmMainToolbar.Tools["tbiRenameBatch"].SharedProps.Visible = (batch == null ? false : true);
			this.tbmMainToolbar.Tools["tbiDeleteBatch"].SharedProps.Visible = (batch == null ? false : true);
			this.tbmMainToolbar.Tools["tbiViewBatchReport"].SharedProps.Visible = (batch == null ? false : true);
			this.tbmMainToolbar.Tools["tbiAppendToBatch"].SharedProps.Visible = (batch == null ? false : true);
			// The secure and access batch tools are hidden and disabled for every selection.
			this.tbmMainToolbar.Tools["tbiSecureCurrentBatch"].SharedProps.Visible = false;
			this.tbmMainToolbar.Tools["tbiAccessCurrentBatch"].SharedProps.Visible = false;
			this.tbmMainToolbar.Tools["tbiRenameBatch"].SharedProps.Enabled = bIsBatchNameUpdateable;
			this.tbmMainToolbar.Tools["tbiDeleteBatch"].SharedProps.Enabled = bIsBatchNameUpdateable;
			// The batch report only needs a single selected row. It ignores the batch state,
			// unlike rename, delete and append.
			this.tbmMainToolbar.Tools["tbiViewBatchReport"].SharedProps.Enabled = (gridMain.Selected.Rows.Count == 1);
			this.tbmMainToolbar.Tools["tbiAppendToBatch"].SharedProps.Enabled = bIsBatchNameUpdateable;
			this.tbmMainToolbar.Tools["tbiSecureCurrentBatch"].SharedProps.Enabled = false;
			this.tbmMainToolbar.Tools["tbiAccessCurrentBatch"].SharedProps.Enabled = false;


			this.tbmMainToolbar.Tools["tbiRenameDocument"].SharedProps.Visible = (document == null ? false : true);
			this.tbmMainToolbar.Tools["tbiDeleteDocument"].SharedProps.Visible = (document == null ? false : true);
			this.tbmMainToolbar.Tools["tbiAdjustNumberOfPages"].SharedProps.Visible = false;
			this.tbmMainToolbar.Tools["tbiRelegateToPreviousDocument"].SharedProps.Visible = (document == null ? false : true);

			this.tbmMainToolbar.Tools["tbiRenameDocument"].SharedProps.Enabled = bIsDocumentNameUpdateable;
			this.tbmMainToolbar.Tools["tbiDeleteDocument"].SharedProps.Enabled = bIsDocumentNameUpdateable;
			this.tbmMainToolbar.Tools["tbiRelegateToPreviousDocument"].SharedProps.Enabled = bIsDocumentNameUpdateable;


			this.tbmMainToolbar.Tools["tbiDeletePage"].SharedProps.Visible = (page == null ? false : true);
			// Add Page shows for either a page or a document selection, so pages can be added from
			// the document level too.
			this.tbmMainToolbar.Tools["tbiAddPage"].SharedProps.Visible = (page != null || document != null ? true : false);
			this.tbmMainToolbar.Tools["tbiCutPage"].SharedProps.Visible = false;
			this.tbmMainToolbar.Tools["tbiPastePage"].SharedProps.Visible = false;

			this.tbmMainToolbar.Tools["tbiConvertToDocument"].SharedProps.Visible = (page == null ? false : true);
			this.tbmMainToolbar.Tools["tbiConvertToBatchHeader"].SharedProps.Visible = (page == null ? false : true);
			this.tbmMainToolbar.Tools["tbiInvalidateImage"].SharedProps.Visible = false;
			this.tbmMainToolbar.Tools["tbiViewImage"].SharedProps.Visible = (batch != null || document != null || page != null ? true : false);

			this.tbmMainToolbar.Tools["tbiRescanPage"].SharedProps.Visible = (page == null ? false : true);
			this.tbmMainToolbar.Tools["tbiFirstPageOfNewDocument"].SharedProps.Visible = false;
			this.tbmMainToolbar.Tools["tbiDemoteDocumentHeader"].SharedProps.Visible = false;
			// Delete Side is shown only for a two-sided page while isDisplayFrontAndBackSide is
			// set.
			this.tbmMainToolbar.Tools["tbiDeleteSide"].SharedProps.Visible = (page != null && (m_SelectedObject as Page).Sides == 2 && isDisplayFrontAndBackSide);

			// page editing tools enabled iff a page exists (default document with no pages delivered from generic input is disallowed)
			this.tbmMainToolbar.Tools["tbiAddPage"].SharedProps.Enabled = ((page != null && bIsPageNameUpdateable != false) || document != null && bIsDocumentNameUpdateable);
			// && binds tighter than ||, so this reads as: a cut page is held AND (the page is
			// editable OR the document is editable).
			this.tbmMainToolbar.Tools["tbiPastePage"].SharedProps.Enabled = (m_CutPage != null && (page != null && bIsPageNameUpdateable != false || document != null && bIsDocumentNameUpdateable));
			this.tbmMainToolbar.Tools["tbiDeletePage"].SharedProps.Enabled = bIsPageNameUpdateable;
			this.tbmMainToolbar.Tools["tbiCutPage"].SharedProps.Enabled = bIsPageNameUpdateable;

			this.tbmMainToolbar.Tools["tbiConvertToDocument"].SharedProps.Enabled = bIsPageNameUpdateable;
			this.tbmMainToolbar.Tools["tbiConvertToBatchHeader"].SharedProps.Enabled = bIsPageNameUpdateable;
			this.tbmMainToolbar.Tools["tbiRescanPage"].SharedProps.Enabled = bIsPageNameUpdateable;

			this.tbmMainToolbar.Tools["tbiFirstPageOfNewDocument"].SharedProps.Enabled = bIsPageNameUpdateable;
			this.tbmMainToolbar.Tools["tbiDemoteDocumentHeader"].SharedProps.Enabled = bIsPageNameUpdateable;
			// page.Sides is read only when bIsPageNameUpdateable is true, and that flag can only
			// be true when page is non-null, so this never dereferences a null page.
			this.tbmMainToolbar.Tools["tbiDeleteSide"].SharedProps.Enabled = (bIsPageNameUpdateable && page.Sides == 2);


			// scanning and batch activity tools
			this.tbmMainToolbar.Tools["mniCurrentStatus"].SharedProps.Enabled = true;
			// Status, environment, user, password and language tools are enabled for every
			// selection, each as both a menu item and a toolbar button.
			this.tbmMainToolbar.Tools["tbiCurrentStatus"].SharedProps.Enabled = true;

			this.tbmMainToolbar.Tools["mniChangeEnvironment"].SharedProps.Enabled = true;
			this.tbmMainToolbar.Tools["tbiChangeEnvironment"].SharedProps.Enabled = true;

			this.tbmMainToolbar.Tools["mniChangeUser"].SharedProps.Enabled = true;
			this.tbmMainToolbar.Tools["tbiChangeUser"].SharedProps.Enabled = true;

			this.tbmMainToolbar.Tools["mniChangePassword"].SharedProps.Enabled = true;
			this.tbmMainToolbar.Tools["tbiChangePassword"].SharedProps.Enabled = true;

			this.tbmMainToolbar.Tools["mniChangeLanguage"].SharedProps.Enabled = true;
			this.tbmMainToolbar.Tools["tbiChangeLanguage"].SharedProps.Enabled = true;

			this.tbmMainToolbar.Tools["mniEnterSupportMode"].SharedProps.Enabled = true;

			// &= can only clear visibility here, never restore it. On a validation station these
			// are hidden; elsewhere they keep whatever visibility they already had.
			tbmMainToolbar.Toolbars["activeSourceToolbar"].Visible &= !DbScannerHelper.ValidationStation;
			tbmMainToolbar.Tools["tbiScanImage"].SharedProps.Visible &= !DbScannerHelper.ValidationStation;
			tbmMainToolbar.Tools["tbiRescanPage"].SharedProps.Visible &= !DbScannerHelper.ValidationStation;
			
			// one click toolbar
			tbmMainToolbar.Toolbars["tbmOneClickToolbar"].Visible = !DbScannerHelper.ValidationStation && !missingServer;
		}

		/// <summary>
		/// While auto-validation runs, the configuration entries and stale-lock deletion are
		/// disabled. Otherwise only the stale-lock entry is recalculated, and the other
		/// configuration tools are left as they are. The image sources key is looked up exactly as
		/// written, including its trailing space.
		/// </summary>
		private void UpdateMenuControls()
		{
			if (bAutoValidateInProgress)
			{
				// disable all paths for configuration menu
				tbmMainToolbar.Tools["mnConfigureDbScanner"].SharedProps.Enabled = false;
				tbmMainToolbar.Tools["mnConfigureScanProfiles"].SharedProps.Enabled = false;
				tbmMainToolbar.Tools["mnConfigureImageSources "].SharedProps.Enabled = false;
				tbmMainToolbar.Tools["mniConfigureDocumentSets"].SharedProps.Enabled = false;
				tbmMainToolbar.Tools["mniDeleteStaleLocks"].SharedProps.Enabled = false;
			}
			else
			{
				// Give Service Admin authority to delete stale locks
				if (m_adminLevel == 2)
				{
					tbmMainToolbar.Tools["mniDeleteStaleLocks"].SharedProps.Enabled = true;
				}
				else
				{
					tbmMainToolbar.Tools["mniDeleteStaleLocks"].SharedProps.Enabled = false;
				}
			}
		}

		#endregion

		#region Status Bar Help Functions


		/// <summary>
		/// Writes to the status bar panel at index 1, replacing whatever text it held.
		/// </summary>
		private void UpdateStatusBar(string msg)
		{
			statusBar.Panels[1].Text = msg;
		}

		#endregion

		#region Grid Help Functions

		/// <summary>
		/// Maps a batch state to its localized tooltip text. Any value outside the four listed
		/// cases falls to the Invalid text.
		/// </summary>
		private string GetBatchStatusText(BatchState bs)
		{
			switch (bs)
			{
				case BatchState.Unchecked:
					return MessageFactory.GetString("BatchState_TT_Unchecked");
				case BatchState.Reviewed:
					return MessageFactory.GetString("BatchState_TT_Reviewed");
				case BatchState.Checked:
					return MessageFactory.GetString("BatchState_TT_Checked");
				case BatchState.Validated:
					return MessageFactory.GetString("BatchState_TT_Validated");
				default: // BatchState.Invalid
					return MessageFactory.GetString("BatchState_TT_Invalid");
			}
		}

		/// <summary>
		/// Runs per grid row with InitializeRow arguments. If the Status cell text does not parse
		/// as an integer, or a named cell is missing, the exception is swallowed and the row keeps
		/// its current icon and tooltip.
		/// </summary>
		private void UpdateRowStatus(Infragistics.Win.UltraWinGrid.InitializeRowEventArgs e)
		{
			try
			{
				// Status is parsed once here. The later else-if branches parse the same cell text
				// again and get the same number.
				int Status = System.Int32.Parse(e.Row.Cells["Status"].Text);
				if (e.Row.Cells["ReferObject"].Value is Batch)
				{
					// Only rows whose ReferObject is a Batch get the state tooltip. Document and
					// page rows still get an icon from their Status below.
					e.Row.Cells["Name"].ToolTipText = GetBatchStatusText((BatchState)Status);
				}
				if (Status == (int)BatchState.Unchecked)
				{
					e.Row.Cells["Name"].Appearance.Image = DbScanner.Properties.Resources.New24;
				}
				else if (Status == (int)BatchState.Invalid)
				{
					e.Row.Cells["Name"].Appearance.Image = DbScanner.Properties.Resources.Error24;

					string batchListNotMatchExpectation = "";
					string invalidCvrsAttribute = "";
					// Fills the two ref strings for the batch name shown in the row, and also
					// passes the profileLog field by ref. Only the mismatch text affects the
					// tooltip; when it stays empty, the state tooltip set above remains.
					DbScannerHelper.m_profilesLog.GetByBatchList(e.Row.Cells["Name"].Text.ToString(), ref batchListNotMatchExpectation, ref invalidCvrsAttribute, ref profileLog);
					if (batchListNotMatchExpectation != "")
					{

						// For a mismatch text of "X", the tooltip becomes "X" followed by a space
						// and the localized Do_NotMatchExpectation text. It replaces the state
						// tooltip for Invalid batches.
						String tooltipText = batchListNotMatchExpectation + " " + MessageFactory.GetString("Do_NotMatchExpectation");
						//
						// We use .Net syntax to put the character "\r" in a string:
						//
						tooltipText = tooltipText.Replace(@"\n\r", "\n\r");
						e.Row.Cells["Name"].ToolTipText = tooltipText;
					}

				}
				else if (System.Int32.Parse(e.Row.Cells["Status"].Text) == (int)BatchState.Reviewed)
				{
					e.Row.Cells["Name"].Appearance.Image = DbScanner.Properties.Resources.Print_Preview24;
				}
				else if (System.Int32.Parse(e.Row.Cells["Status"].Text) == (int)BatchState.Checked)
				{
					e.Row.Cells["Name"].Appearance.Image = DbScanner.Properties.Resources.markchecked;
				}
				else if (System.Int32.Parse(e.Row.Cells["Status"].Text) == (int)BatchState.Validated) // "Validated"
				{
					e.Row.Cells["Name"].Appearance.Image = DbScanner.Properties.Resources.OK24;
				}
			}
			catch (Exception)
			{
				//gridMain updates when toggling group by or thumbnail size, so bail out of this thread
			}
		}
		#endregion

		#region ComboBox Help Functions

		/// <summary>
		/// Clears the items and adds three localized entries in a fixed order. The saved
		/// MakeGroupBy index therefore means 0 = Batch, 1 = Profile and 2 = Destination.
		/// </summary>
		private void PopulateGroupByComboBoxTool()
		{
			ComboBoxTool cbtGroupBy = tbmMainToolbar.Tools["cboGroupBy"] as ComboBoxTool;
			cbtGroupBy.ValueList.ResetValueListItems();
			cbtGroupBy.ValueList.ValueListItems.Add(MessageFactory.GetString("Batch"));
			cbtGroupBy.ValueList.ValueListItems.Add(MessageFactory.GetString("Profile"));
			cbtGroupBy.ValueList.ValueListItems.Add(MessageFactory.GetString("Destination"));
			cbtGroupBy.SelectedIndex = DbScannerHelper.MakeGroupBy;
		}

		/// <summary>
		/// Each item uses a fixed key as its data value and localized text for display, so the
		/// stored MakeThumbnailSizes index maps 0, 1 and 2 to small, medium and large.
		/// </summary>
		private void PopulateThumbnailImageSizesComboBoxTool()
		{
			ComboBoxTool cbtThumbnailSize = tbmMainToolbar.Tools["cboThumbnailSize"] as ComboBoxTool;
			cbtThumbnailSize.ValueList.Reset();
			cbtThumbnailSize.ValueList.ValueListItems.Add("SmallThumbnail", MessageFactory.GetString("Small"));
			cbtThumbnailSize.ValueList.ValueListItems.Add("MediumThumbnail", MessageFactory.GetString("Medium"));
			cbtThumbnailSize.ValueList.ValueListItems.Add("LargeThumbnail", MessageFactory.GetString("Large"));
			cbtThumbnailSize.SelectedIndex = DbScannerHelper.MakeThumbnailSizes;
		}

		/// <summary>
		/// Item 0 is the localized NoProfile text added as its own value. It is followed by one
		/// item per profile, with ProfileId as the value and ProfileName as the display text.
		/// </summary>
		private void PopulateScanSource2ComboBoxTool(ScanProfiles profiles)
		{
			ComboBoxTool cbtProfiles = tbmMainToolbar.Tools["cboScanSources2"] as ComboBoxTool;
			cbtProfiles.ValueList.Reset();
			cbtProfiles.ValueList.ValueListItems.Add(MessageFactory.GetString("NoProfile"));
			foreach (ScanProfile sp in profiles)
			{
				cbtProfiles.ValueList.ValueListItems.Add(sp.ProfileId, sp.ProfileName);
			}
			if (m_activeScanProfile2 != null)
			{
				// The previously active profile is matched by ProfileId. If it is no longer in the
				// list, the combo falls back to item 0 and the caption shows NotSet.
				ScanProfile activeScanProfile = profiles.Find((ScanProfile item) => item.ProfileId == m_activeScanProfile2.ProfileId);
				if (activeScanProfile != null)
				{
					cbtProfiles.Value = m_activeScanProfile2.ProfileId;
				}
				else
				{
					// active profile has been deleted, change caption as there is no active profile
					cbtProfiles.SelectedIndex = 0;
					// The localized ScanSource format gets "2" as its argument, followed by the
					// NotSet text in parentheses.
					cbtProfiles.SharedProps.Caption = string.Format(MessageFactory.GetString("ScanSource"), "2") + string.Format(" ({0})", (MessageFactory.GetString("NotSet")));
				}
			}
			else
			{
				// no active profile, change caption as there is no active profile
				cbtProfiles.SelectedIndex = 0;
				cbtProfiles.SharedProps.Caption = string.Format(MessageFactory.GetString("ScanSource"), "2") + string.Format(" ({0})", (MessageFactory.GetString("NotSet")));
			}

			// Removing before adding keeps exactly one subscription, even when the combo is
			// repopulated many times.
			cbtProfiles.ToolValueChanged -= new ToolEventHandler(tbcbProfiles_ToolValueChanged);
			cbtProfiles.ToolValueChanged += new ToolEventHandler(tbcbProfiles_ToolValueChanged);
			// you only want to populate scan wizard when switching profiles
			cbtProfiles.AfterToolDropdown -= new ToolDropdownEventHandler(tbcbProfiles_AfterToolDropdownScanSources2);
			cbtProfiles.AfterToolDropdown += new ToolDropdownEventHandler(tbcbProfiles_AfterToolDropdownScanSources2);
		}

		/// <summary>
		/// Shared ToolValueChanged handler for both scan source combos, which branches on the tool
		/// key. ActiveScanSource is cleared first and is set again only on the paths below.
		/// </summary>
		private void tbcbProfiles_ToolValueChanged(object sender, ToolEventArgs e)
		{
			ComboBoxTool cboScanSource = sender as ComboBoxTool;
			DbScannerHelper.ActiveScanSource = "";

			// In this branch, the active source is published, the helper is synced and
			// m_scanProfile is updated even when the profile lookup returns null. The source 2
			// branch does these only when a profile is found.
			if (e.Tool.Key == "cboScanSources1")
			{
				m_activeScanProfile1 = m_ProfileList.GetProfileById(cboScanSource.Value.ToString());

				if (m_activeScanProfile1 != null)
				{
					// Short-circuit evaluation means the Yes/No prompt appears only when no row
					// click is in progress and the profile's default source is set and differs
					// from the current one.
					if (!isClickRow && !string.IsNullOrEmpty(m_activeScanProfile1.DefaultScanSource) && m_activeScanProfile1.DefaultScanSource != m_activeScanSource1 && COA.Infrastructure.Common.MessageBoxEx.MessageBoxEx.ShowYesNoConfirmation(MessageFactory.GetString("Msg_Confirm_SetDefaultSource")) == DialogResult.Yes)
					{
						if (!string.IsNullOrEmpty(m_activeScanProfile1.DefaultScanSource))
						{
							m_activeScanSource1 = m_activeScanProfile1.DefaultScanSource;
							cboScanSource.SharedProps.Caption = string.Format(MessageFactory.GetString("ScanSource"), "1") + string.Format(" ({0})", (m_activeScanSource1));
						}
						else
						{
							m_activeScanSource1 = "";
							cboScanSource.SharedProps.Caption = string.Format(MessageFactory.GetString("ScanSource"), "1") + string.Format(" ({0})", (MessageFactory.GetString("NotSet")));
						}
					}


				}
				DbScannerHelper.ActiveScanSource = m_activeScanSource1;

				UpdateDbScannerHelperSourceProfile();

				// m_scanProfile follows source 1 only while its state button is checked, so
				// changing an inactive source leaves the scan profile alone.
				StateButtonTool tbiActive = tbmMainToolbar.Tools["tbiActiveScanSource1"] as StateButtonTool;
				if (tbiActive.Checked)
				{
					m_scanProfile = m_activeScanProfile1;
				}

				// During a row click the wizard rebuild is skipped, so only the selection state is
				// updated.
				if(!isClickRow)
				{
					tbcbProfiles_AfterToolDropdownScanSources1(cboScanSource, null);
				}
			}
			else if (e.Tool.Key == "cboScanSources2")
			{
				m_activeScanProfile2 = m_ProfileList.GetProfileById(cboScanSource.Value.ToString());

				if (m_activeScanProfile2 != null)
				{
					// Same prompt conditions as for source 1. In this branch, ActiveScanSource is
					// set only when the user answers Yes.
					if (!isClickRow && !string.IsNullOrEmpty(m_activeScanProfile2.DefaultScanSource) && m_activeScanProfile2.DefaultScanSource != m_activeScanSource2 && COA.Infrastructure.Common.MessageBoxEx.MessageBoxEx.ShowYesNoConfirmation(MessageFactory.GetString("Msg_Confirm_SetDefaultSource")) == DialogResult.Yes)
					{
						if (!string.IsNullOrEmpty(m_activeScanProfile2.DefaultScanSource))
						{
							m_activeScanSource2 = m_activeScanProfile2.DefaultScanSource;
							cboScanSource.SharedProps.Caption = string.Format(MessageFactory.GetString("ScanSource"), "2") + string.Format(" ({0})", (m_activeScanSource2));
							DbScannerHelper.ActiveScanSource = m_activeScanSource2;
						}
						else
						{
							m_activeScanSource2 = "";
							cboScanSource.SharedProps.Caption = string.Format(MessageFactory.GetString("ScanSource"), "2") + string.Format(" ({0})", (MessageFactory.GetString("NotSet")));
							DbScannerHelper.ActiveScanSource = m_activeScanSource2;
						}
					}
					UpdateDbScannerHelperSourceProfile();

					StateButtonTool tbiActive = tbmMainToolbar.Tools["tbiActiveScanSource2"] as StateButtonTool;
					if (tbiActive.Checked)
					{
						m_scanProfile = m_activeScanProfile2;
					}

					// Unlike source 1, this branch rebuilds the wizard whenever a profile is
					// found, with no isClickRow check.
					tbcbProfiles_AfterToolDropdownScanSources2(cboScanSource, null);
				}
			}
		}

		/// <summary>
		/// Mirrors the source 2 population using the source 1 keys, caption argument and dropdown
		/// handler.
		/// </summary>
		private void PopulateScanSource1ComboBoxTool(ScanProfiles profiles)
		{
			ComboBoxTool cbtProfiles = tbmMainToolbar.Tools["cboScanSources1"] as ComboBoxTool;
			cbtProfiles.ValueList.Reset();
			cbtProfiles.ValueList.ValueListItems.Add(MessageFactory.GetString("NoProfile"));
			foreach (ScanProfile sp in profiles)
			{
				cbtProfiles.ValueList.ValueListItems.Add(sp.ProfileId, sp.ProfileName);
			}
			if (m_activeScanProfile1 != null)
			{
				ScanProfile activeScanProfile = profiles.Find((ScanProfile item) => item.ProfileId == m_activeScanProfile1.ProfileId);
				if (activeScanProfile != null)
				{
					cbtProfiles.Value = m_activeScanProfile1.ProfileId;
				}
				else
				{
					// active profile has been deleted, change caption as there is no active profile
					cbtProfiles.SelectedIndex = 0;
					cbtProfiles.SharedProps.Caption = string.Format(MessageFactory.GetString("ScanSource"), "1") + string.Format(" ({0})", (MessageFactory.GetString("NotSet")));
				}
			}
			else
			{
				// no active profile, change caption as there is no active profile
				cbtProfiles.SelectedIndex = 0;
				cbtProfiles.SharedProps.Caption = string.Format(MessageFactory.GetString("ScanSource"), "1") + string.Format(" ({0})", (MessageFactory.GetString("NotSet")));
			}
			cbtProfiles.ToolValueChanged -= new ToolEventHandler(tbcbProfiles_ToolValueChanged);
			cbtProfiles.ToolValueChanged += new ToolEventHandler(tbcbProfiles_ToolValueChanged);
			// you only want to populate scan wizard when switching profiles
			cbtProfiles.AfterToolDropdown -= new ToolDropdownEventHandler(tbcbProfiles_AfterToolDropdownScanSources1);
			cbtProfiles.AfterToolDropdown += new ToolDropdownEventHandler(tbcbProfiles_AfterToolDropdownScanSources1);
		}

		/// <summary>
		/// on profile drop down set the active scan profile and rebuild
		/// the scan wizard toolbar for it
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void tbcbProfiles_AfterToolDropdownScanSources1(object sender, ToolDropdownEventArgs e)
		{

			// Does nothing unless source 1 is the active scan source.
			StateButtonTool tbiActive = tbmMainToolbar.Tools["tbiActiveScanSource1"] as StateButtonTool;
			ComboBoxTool cbtProfile = sender as ComboBoxTool;

			if (tbiActive.Checked)
			{
				m_scanProfile = m_ProfileList.GetProfileById(cbtProfile.Value.ToString());

				// Called after m_scanProfile is updated and before the wizard is rebuilt.
				UncheckedProfileList();

				// The no-profile item was added with its localized text as its value, so comparing
				// the value with that text detects the no-profile choice.
				if (cbtProfile.Value.ToString() != MessageFactory.GetString("NoProfile"))
				{
					PopulateScanWizard();
				}
				else
				{
					// With no profile, the wizard is built from the batch. The two export tools
					// are enabled after this build, so these assignments take precedence over
					// whatever the build set for them.
					BuildScanWizardByBatch();

					//
					// leave export tools enabled so that user can export visualconfig info
					//
					tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Tools["tbiExport"].SharedProps.Enabled = true;
					tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Tools["tbiExportDeferred"].SharedProps.Enabled = true;
				}
			}
		}
		#endregion
	}
}
