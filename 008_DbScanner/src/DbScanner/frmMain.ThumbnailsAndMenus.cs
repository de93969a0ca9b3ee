/*
 * Handles the main form's toolbar and context-menu logic: scan-source and profile selection,
 * thumbnail size, grouping, pane toggles, and the right-click menus for the grid and the thumbnail
 * list. Toolbar choices are saved as numbers or strings on DbScannerHelper properties
 * (ShowThumbnails, MakeGroupBy, ShowTagData and others). Scan-source changes flow through
 * m_scanProfile into PopulateScanWizard and BuildScanWizardByBatch. The menu builders share the
 * ctxGrid field: a caller creates a new IGContextMenu first, the Populate*ContextMenu helpers
 * append to it, and the caller then attaches it to a control. Every menu item shown routes its
 * Click to TreeViewContextMenu_Click, and its Tag string tells the items apart.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Windows;
using COA.Globalization;
using DbCapCommon;
using DbImageViewer;
using DbScanner.BusinessEntities;
using DbScanner.Helpers;
using DbScanner.Properties;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Runtime;
using Infragistics.Win.IGControls;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.UltraWinToolbars;
using Microsoft.VisualBasic;
using SkinSoft.VisualStyler;

namespace DbScanner
{
    public partial class frmMain : BaseForm
    {
        /// <summary>
        /// Acts only when the second scan source is the checked one; otherwise closing its dropdown
        /// changes nothing.
        /// </summary>
        private void tbcbProfiles_AfterToolDropdownScanSources2(object sender, ToolDropdownEventArgs e)
        {
            var activeScanSource2 = tbmMainToolbar.Tools["tbiActiveScanSource2"] as StateButtonTool;
            var tbcbProfile = sender as ComboBoxTool;
            if (activeScanSource2.Checked)
            {
                // The lookup runs before the NoProfile test, so m_scanProfile is overwritten
                // whichever entry was picked; PopulateScanWizard returns early if this lookup
                // yields null.
                m_scanProfile = m_ProfileList.GetProfileById(tbcbProfile.Value.ToString());

                UncheckedProfileList();
                
                // Any value whose text differs from the localized NoProfile string is treated as a
                // profile id.
                if (tbcbProfile.Value.ToString() != MessageFactory.GetString("NoProfile"))
                {
                    PopulateScanWizard();
                }
                else
                {
                    // This path builds the wizard without the mode and profile-id setup done in
                    // PopulateScanWizard, and it turns on both export buttons explicitly.
                    BuildScanWizardByBatch();

                    tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Tools["tbiExport"].SharedProps.Enabled = true;

                    tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Tools["tbiExportDeferred"].SharedProps.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Does nothing if no profile is loaded. Otherwise it switches to new-batch mode for
        /// m_scanProfile. scanMode and runningProfileId are set before the two calls at the end, so
        /// those calls see the new mode and profile id.
        /// </summary>
        private void PopulateScanWizard()
        {
            if (m_scanProfile == null)
            {
                return;
            }

            scanMode = ScanMode.CreateNewBatch;

            runningProfileId = m_scanProfile.ProfileId;

            // A fresh list drops whatever was selected under the previous profile.
            m_SelectedObjects = new List<object>();

            UpdateToolbarControls();

            BuildScanWizardByBatch();
        }

        /// <summary>
        /// With a null combo value nothing is redrawn and the saved size is left unchanged.
        /// </summary>
        private void ThumbnailImageSizesComboBox_ToolValueChanged()
        {
            var cboSizeOption = tbmMainToolbar.Tools["cboThumbnailSize"] as ComboBoxTool;
            if (cboSizeOption.Value != null)
            {
                switch (cboSizeOption.Value.ToString())
                {
                    case "SmallThumbnail":
                        DisplaySmallThumbnail();
                        break;
                    case "MediumThumbnail":
                        DisplayMediumThumbnail();
                        break;
                    case "LargeThumbnail":
                        DisplayLargeThumbnail();
                        break;
                    default:
                        // Unlike the three size cases, this does not replace lvwDetail.DrawFilter.
                        // It only sets every item's image to New24, so a thumbnail filter
                        // installed earlier stays in place.
                        DisplayDefaultThumbnail();
                        break;
                }
                // The combo position is saved, not the value string, so reordering the combo items
                // changes what a saved number means.
                DbScannerHelper.MakeThumbnailSizes = cboSizeOption.SelectedIndex;
            }
        }

        private void GroupByComboBox_ToolValueChanged()
        {
            // While comboInit is set, value changes raised during combo setup neither regroup the
            // grid nor overwrite the saved setting.
            if (comboInit) { return; }

            var curGroupbyOption = tbmMainToolbar.Tools["cboGroupBy"] as ComboBoxTool;
            if (curGroupbyOption.Value != null)
            {
                // Index 0 groups by batch, 1 by profile and 2 by destination. Any other index,
                // including -1 for no selection, also groups by batch.
                switch (curGroupbyOption.SelectedIndex)
                {
                    case 0:
                        GroupByBatch();
                        break;
                    case 1:
                        GroupByProfile();
                        break;
                    case 2:
                        GroupByDestination();
                        break;
                    default:
                        GroupByBatch();
                        break;
                }
                // A negative index is saved as 0, matching the batch fallback above. For example,
                // SelectedIndex -1 with a non-null value gives GroupByBatch and MakeGroupBy 0.
                if (curGroupbyOption != null && curGroupbyOption.SelectedIndex >= 0)
                    DbScannerHelper.MakeGroupBy = curGroupbyOption.SelectedIndex;
                else
                    DbScannerHelper.MakeGroupBy = 0;
            }
            else 
            {
                // A null combo value resets the saved grouping to 0 without regrouping the grid.
                DbScannerHelper.MakeGroupBy = 0;
            }
        }

        /// <summary>
        /// Applies the tbiThumbnailImages toggle to three controls together: the list view, its
        /// dock pane and the size combo. It saves the state as 1 or 0.
        /// </summary>
        private void DisplayThumbnailImages()
        {
            var curDisplayThumbnail = tbmMainToolbar.Tools["tbiThumbnailImages"] as StateButtonTool;
            if (curDisplayThumbnail.Checked)
            {
                lvwDetail.Visible = true;
                ((DockablePaneBase)ultraDockManager1.PaneFromControl(panelThumbnails)).Closed = false;
                tbmMainToolbar.Tools["cboThumbnailSize"].SharedProps.Visible = true;
            }
            else
            {
                lvwDetail.Visible = false;
                ((DockablePaneBase)ultraDockManager1.PaneFromControl(panelThumbnails)).Closed = true;
                tbmMainToolbar.Tools["cboThumbnailSize"].SharedProps.Visible = false;
            }
            DbScannerHelper.ShowThumbnails = curDisplayThumbnail.Checked ? 1 : 0;
        }

        /// <summary>
        /// The three size methods differ only in the square pixel size (65, 90 or 140). Each one
        /// installs a new draw filter that replaces the previous one.
        /// </summary>
        private void DisplaySmallThumbnail()
        {
            var thumbnailSize = new System.Drawing.Size(65, 65);
            {
                lvwDetail.DrawFilter = new UltraListViewThumbnailDrawFilter(lvwDetail, thumbnailSize);
            }
        }

        private void DisplayMediumThumbnail()
        {
            var thumbnailSize = new System.Drawing.Size(90, 90);
            {
                lvwDetail.DrawFilter = new UltraListViewThumbnailDrawFilter(lvwDetail, thumbnailSize);
            }
        }

        private void DisplayLargeThumbnail()
        {
            var thumbnailSize = new System.Drawing.Size(140, 140);
            {
                lvwDetail.DrawFilter = new UltraListViewThumbnailDrawFilter(lvwDetail, thumbnailSize);
            }
        }

        /// <summary>
        /// Leaves the current draw filter as it is and sets only the item images.
        /// </summary>
        private void DisplayDefaultThumbnail()
        {
            foreach (UltraListViewItem listItem in lvwDetail.Items)
            {
                listItem.Appearance.Image = Resources.New24;
            }
        }

        /// <summary>
        /// Exactly one scan-source button is checked afterwards. The clicked source gets setActive
        /// and the other gets its opposite. Example: isScanSource1Clicked false and setActive false
        /// leave source 2 unchecked and source 1 checked, so the inner else branch picks
        /// ScanSource1, cboScanSources1 and m_activeScanSource1. The checked button always receives
        /// OK24 with the Inactive_Scan_Source tooltip, and the unchecked one receives OKDisabled24
        /// with Active_Scan_Source.
        /// </summary>
        private void DisplayActiveScanSource(bool isScanSource1Clicked, bool setActive)
        {
            var eventManager = tbmMainToolbar.EventManager;
            // ToolClick events are switched off while Checked is set in code, so toggling these
            // buttons does not raise their click handlers again. The last line switches them back
            // on.
            eventManager.SetEnabled(ToolbarEventIds.ToolClick, false);
            var activeScanSource1 = tbmMainToolbar.Tools["tbiActiveScanSource1"] as StateButtonTool;
            var activeScanSource2 = tbmMainToolbar.Tools["tbiActiveScanSource2"] as StateButtonTool;
            var activeScanSource = "";
            if (isScanSource1Clicked)
            {
                activeScanSource1.Checked = setActive;
                activeScanSource2.Checked = !setActive;
                if (activeScanSource1.Checked)
                {
                    m_activeScanSource = "ScanSource1";
                    activeScanSource1.SharedProps.AppearancesLarge.Appearance.Image = Resources.OK24;
                    activeScanSource1.SharedProps.ToolTipText = MessageFactory.GetString("Inactive_Scan_Source");
                    activeScanSource2.SharedProps.AppearancesLarge.Appearance.Image = Resources.OKDisabled24;
                    activeScanSource2.SharedProps.ToolTipText = MessageFactory.GetString("Active_Scan_Source");
                    activeScanSource = "cboScanSources1";
                    // The helper receives the m_activeScanSource1 field, not the "ScanSource1"
                    // label stored in m_activeScanSource.
                    DbScannerHelper.ActiveScanSource = m_activeScanSource1;
                }
                else
                {
                    m_activeScanSource = "ScanSource2";
                    activeScanSource1.SharedProps.AppearancesLarge.Appearance.Image = Resources.OKDisabled24;
                    activeScanSource1.SharedProps.ToolTipText = MessageFactory.GetString("Active_Scan_Source");
                    activeScanSource2.SharedProps.AppearancesLarge.Appearance.Image = Resources.OK24;
                    activeScanSource2.SharedProps.ToolTipText = MessageFactory.GetString("Inactive_Scan_Source");
                    activeScanSource = "cboScanSources2";
                    DbScannerHelper.ActiveScanSource = m_activeScanSource2;
                }
            }
            else
            {
                activeScanSource2.Checked = setActive;
                activeScanSource1.Checked = !setActive;
                if (activeScanSource2.Checked)
                {
                    m_activeScanSource = "ScanSource2";
                    activeScanSource2.SharedProps.AppearancesLarge.Appearance.Image = Resources.OK24;
                    activeScanSource2.SharedProps.ToolTipText = MessageFactory.GetString("Inactive_Scan_Source");
                    activeScanSource1.SharedProps.AppearancesLarge.Appearance.Image = Resources.OKDisabled24;
                    activeScanSource1.SharedProps.ToolTipText = MessageFactory.GetString("Active_Scan_Source");
                    activeScanSource = "cboScanSources2";
                    DbScannerHelper.ActiveScanSource = m_activeScanSource2;
                }
                else
                {
                    m_activeScanSource = "ScanSource1";
                    activeScanSource2.SharedProps.AppearancesLarge.Appearance.Image = Resources.OKDisabled24;
                    activeScanSource2.SharedProps.ToolTipText = MessageFactory.GetString("Active_Scan_Source");
                    activeScanSource1.SharedProps.AppearancesLarge.Appearance.Image = Resources.OK24;
                    activeScanSource1.SharedProps.ToolTipText = MessageFactory.GetString("Inactive_Scan_Source");
                    activeScanSource = "cboScanSources1";
                    DbScannerHelper.ActiveScanSource = m_activeScanSource1;
                }
            }

            // Reads the profile combo that belongs to whichever source is now active.
            var tbcbProfile = tbmMainToolbar.Tools[activeScanSource] as ComboBoxTool;
            if (tbcbProfile.Value.ToString() != MessageFactory.GetString("NoProfile"))
            {
                m_scanProfile = m_ProfileList.GetProfileById(tbcbProfile.Value.ToString());
                // The looked-up profile then drives PopulateScanWizard, which switches to
                // new-batch mode for it.
                PopulateScanWizard();
            }
            else {
                UpdateScanWizardToolbarStatus(false);
                // When the active source has no profile, this clears the ActiveScanSource value
                // assigned in the branches above.
                DbScannerHelper.ActiveScanSource = "";
            }
            
            eventManager.SetEnabled(ToolbarEventIds.ToolClick, true);
        }

        /// <summary>
        /// Keeps the toolbar button and the menu item for tag data in step. The clicked tool is
        /// copied onto the other one, with ToolClick events off so the copy does not fire the other
        /// tool's handler. The tag-data pane is then opened or closed, and the state is saved as 1
        /// or 0.
        /// </summary>
        private void DisplayTagData(bool isMenuItemClicked)
        {
            var eventManager = tbmMainToolbar.EventManager;
            eventManager.SetEnabled(ToolbarEventIds.ToolClick, false);
            var curStatBtn = tbmMainToolbar.Tools["tbiDocumentTagData"] as StateButtonTool;
            var curMnuBtn = tbmMainToolbar.Tools["mniDisplayTagData"] as StateButtonTool;
            if (isMenuItemClicked)
                curStatBtn.Checked = curMnuBtn.Checked;
            else
                curMnuBtn.Checked = curStatBtn.Checked;
            // After the copy both tools hold the same value, so either one gives the same answer
            // here.
            bool isChecked = isMenuItemClicked ? curMnuBtn.Checked : curStatBtn.Checked;
            if (isChecked)
            {
                ((DockablePaneBase)ultraDockManager1.PaneFromControl(panelTagData)).Closed = false;
                DbScannerHelper.ShowTagData = 1;
            }
            else
            {
                ((DockablePaneBase)ultraDockManager1.PaneFromControl(panelTagData)).Closed = true;
                DbScannerHelper.ShowTagData = 0;
            }
            eventManager.SetEnabled(ToolbarEventIds.ToolClick, true);
        }

        /// <summary>
        /// The Checked state sets isDisplayFrontAndBackSide, which the grid later passes to
        /// PopulatePageContextMenu. The icon and tooltip are swapped, and the tooltip carries the
        /// key for the opposite mode. UpdateTreeViewLayoutDisplay runs last so it sees the updated
        /// flag.
        /// </summary>
        private void DisplayFrontAndBackSide()
        {
            var curTool = tbmMainToolbar.Tools["tbiOnlyDisplayFrontPage"] as StateButtonTool;
            if (curTool.Checked)
            {
                curTool.SharedProps.AppearancesLarge.Appearance.Image = Resources.duplex_doc_one_or_both_sides24;
                curTool.SharedProps.ToolTipText = MessageFactory.GetString("Display_Front_Page");
                isDisplayFrontAndBackSide = true;
            }
            else
            {
                curTool.SharedProps.AppearancesLarge.Appearance.Image = Resources.duplex_doc_one_or_both_sides24_2;
                curTool.SharedProps.ToolTipText = MessageFactory.GetString("Display_Front_And_Back_Page");
                isDisplayFrontAndBackSide = false;
            }

            DbScannerHelper.ShowFrontAndBackSide = curTool.Checked ? 1 : 0;

            UpdateTreeViewLayoutDisplay();
        }

        /// <summary>
        /// Picks the menu by the runtime type of m_SelectedObject. A Page always gets true here,
        /// whereas the grid passes isDisplayFrontAndBackSide. Any other type leaves the new menu
        /// empty, and it is still attached.
        /// </summary>
        private void PopulateThumbnailSizesContextMenu(object context)
        {
            // ctxGrid must be a new menu before the helpers run, because they append to this
            // shared field.
            ctxGrid = new IGContextMenu();
            ctxGrid.MenuItems.Clear();
            if (m_SelectedObject is Batch)
            {
                PopulateBatchContextMenu();
            }
            else if (m_SelectedObject is Document)
            {
                PopulateDocumentContextMenu();
            }
            else if (m_SelectedObject is Page)
            {
                PopulatePageContextMenu(true);
            }
            lvwDetail.ContextMenu = ctxGrid;
        }

        /// <summary>
        /// The grid menu always starts with a Group By submenu and a separator. Entity items are
        /// then added by the active row's band. In batch view bands 0, 1 and 2 are batch, document
        /// and page. Profile and destination views have one more top band, so the same items sit at
        /// bands 1, 2 and 3, and a band-0 row there gets only the grouping part.
        /// </summary>
        private void PopulateTreeViewContextMenu()
        {
            // This plain menu is replaced by ctxGrid at the end of the method.
            gridMain.ContextMenu = new ContextMenu();
            gridMain.ContextMenu.MenuItems.Clear();
            ctxGrid = new IGContextMenu();
            ctxGrid.MenuItems.Clear();
            IGMenuItem groupByMenuItem = new IGMenuItem(MessageFactory.GetString("Group_By"));
            groupByMenuItem.Tag = "GroupBy";
            // One variable is reused for all three submenu items. Only their Tag values tell them
            // apart in TreeViewContextMenu_Click.
            MenuItem groupByBatchCmi = new IGMenuItem(MessageFactory.GetString("Batch"));
            groupByBatchCmi.Tag = "cmiGroupByBatch";
            groupByBatchCmi.Click += new System.EventHandler(TreeViewContextMenu_Click);
            groupByMenuItem.MenuItems.Add(groupByBatchCmi);
            groupByBatchCmi = new IGMenuItem(MessageFactory.GetString("Profile"));
            groupByBatchCmi.Tag = "cmiGroupByProfile";
            groupByBatchCmi.Click += new System.EventHandler(TreeViewContextMenu_Click);
            groupByMenuItem.MenuItems.Add(groupByBatchCmi);
            groupByBatchCmi = new IGMenuItem(MessageFactory.GetString("Destination"));
            groupByBatchCmi.Tag = "cmiGroupByDestination";
            groupByBatchCmi.Click += new System.EventHandler(TreeViewContextMenu_Click);
            groupByMenuItem.MenuItems.Add(groupByBatchCmi);

            ctxGrid.MenuItems.Add(groupByMenuItem);
            ctxGrid.MenuItems.Add(new IGMenuItem("-"));

            // With no active row or no rows, only the Group By part is shown.
            if (gridMain.ActiveRow != null && gridMain.Rows.Count > 0)
            {
                if (m_ViewMode == GroupBy.Batch)
                {
                    if (gridMain.ActiveRow.Band.Index == 0)
                    {
                        PopulateBatchContextMenu();
                    } 
                    else if (gridMain.ActiveRow.Band.Index == 1)
                    {
                        PopulateDocumentContextMenu();
                    } 
                    else if (gridMain.ActiveRow.Band.Index == 2)
                    {
                        PopulatePageContextMenu(isDisplayFrontAndBackSide);
                    }
                }
                else if (m_ViewMode == GroupBy.Profile || m_ViewMode == GroupBy.Destination)
                {
                    if (gridMain.ActiveRow.Band.Index == 1)
                    {
                        PopulateBatchContextMenu();
                    } else if (gridMain.ActiveRow.Band.Index == 2) 
                    {
                        PopulateDocumentContextMenu();
                    } else if (gridMain.ActiveRow.Band.Index == 3) 
                    {
                        PopulatePageContextMenu(isDisplayFrontAndBackSide);
                    }
                }
            }
            gridMain.ContextMenu = ctxGrid;
        }

        /// <summary>
        /// Appends the batch items to ctxGrid, so ctxGrid must already exist. If m_SelectedObject
        /// is not a Batch, nothing is added. The method also reads gridMain.ActiveRow, even when
        /// called for the thumbnail list, so that row must be present.
        /// </summary>
        private void PopulateBatchContextMenu() 
        {

            Batch b = m_SelectedObject as Batch;
            if (b == null)
            {
                return;
            }


            // Rename, Delete and Append need exactly one selected grid row and a batch in
            // Unchecked, Invalid or Reviewed state. With two rows selected they are disabled
            // whatever the state. View report needs only the single selection.
            bool enableContextMenu = (gridMain.Selected.Rows.Count == 1)
                                     && ((b.State == BatchState.Unchecked)
                                         || (b.State == BatchState.Invalid)
                                         || (b.State == BatchState.Reviewed));

            MenuItem menuItem = new IGMenuItem();
            menuItem.Text = MessageFactory.GetString("ContextMenu_Rename");
            menuItem.Tag = "cmiRenameBatch";
            menuItem.Click += new System.EventHandler(TreeViewContextMenu_Click);
            menuItem.Enabled = enableContextMenu;
            ctxGrid.MenuItems.Add(menuItem);

            MenuItem menuItem2 = new IGMenuItem();
            
            menuItem2.Text = MessageFactory.GetString("ContextMenu_Delete");
            menuItem2.Tag = "cmiDeleteBatch";
            menuItem2.Click += new System.EventHandler(TreeViewContextMenu_Click);
            menuItem2.Enabled = enableContextMenu;
            ctxGrid.MenuItems.Add(menuItem2);

            MenuItem menuItem3 = new IGMenuItem();
            
            menuItem3.Text = MessageFactory.GetString("ContextMenu_ViewBatchReport");
            menuItem3.Tag = "cmiViewBatchReport";
            menuItem3.Click += new System.EventHandler(TreeViewContextMenu_Click);
            menuItem3.Enabled = gridMain.Selected.Rows.Count == 1;
            ctxGrid.MenuItems.Add(menuItem3);

            MenuItem menuItem4 = new IGMenuItem();
            menuItem4.Text = MessageFactory.GetString("ContextMenu_AppendToBatch");
            menuItem4.Tag = "cmiAppendToBatch";
            menuItem4.Click += new System.EventHandler(TreeViewContextMenu_Click);
            menuItem4.Enabled = enableContextMenu;
            ctxGrid.MenuItems.Add(menuItem4);

            // The Unlock item appears only when the working lock's batchID equals the batch name,
            // compared case-insensitively under the current culture. SanityCheckWorkingBatch runs
            // before that field is read.
            DbScannerHelper.SanityCheckWorkingBatch();
            if (DbScannerHelper.workingBatchLock.batchID != null &&
                DbScannerHelper.workingBatchLock.batchID.Equals(b.Name, StringComparison.CurrentCultureIgnoreCase))
            {
                MenuItem menuUnlockBatch = new IGMenuItem();
                menuUnlockBatch.Text = MessageFactory.GetString("ContextMenu_UnlockBatch", "Unlock");
                menuUnlockBatch.Tag = "cmiUnlockBatch";
                menuUnlockBatch.Click += new System.EventHandler(TreeViewContextMenu_Click);
                menuUnlockBatch.Enabled = true;
                ctxGrid.MenuItems.Add(menuUnlockBatch);
            }

            // The lock file is keyed by the batch name. Claim is offered only to admin level 1 or
            // above when a lock file exists and CurrentSessionOwnsLock returns 0. Lock is offered
            // only when no lock file exists. So when a lock file exists and that call returns
            // anything but 0, neither item is added.
            LockFile lockFile = new LockFile();
            lockFile.SetLockBatchId(DbScannerHelper.DbScannerSetting, b.Name);
            if (lockFile.IsPresent() && lockFile.CurrentSessionOwnsLock() == 0 && m_adminLevel > 0)
            {
                MenuItem menuClaimBatchLock = new IGMenuItem();
                menuClaimBatchLock.Text = MessageFactory.GetString("ContextMenu_ClaimBatch", "Claim lock");
                menuClaimBatchLock.Tag = "cmiClaimBatchLock";
                menuClaimBatchLock.Click += new System.EventHandler(TreeViewContextMenu_Click);
                menuClaimBatchLock.Enabled = true;
                ctxGrid.MenuItems.Add(menuClaimBatchLock);
            }
            if (!lockFile.IsPresent())
            {
                MenuItem menuLockBatch = new IGMenuItem();
                menuLockBatch.Text = MessageFactory.GetString("ContextMenu_LockBatch", "Lock for editing");
                menuLockBatch.Tag = "cmiLockBatch";
                menuLockBatch.Click += new System.EventHandler(TreeViewContextMenu_Click);
                menuLockBatch.Enabled = true;
                ctxGrid.MenuItems.Add(menuLockBatch);
            }

            // The Status cell is parsed with int.Parse, so a value that is not a whole number
            // throws here. A status of 4 adds the entered-values item.
            if (int.Parse(gridMain.ActiveRow.Cells["Status"].Value.ToString()) == 4)
            {
                MenuItem menuItem8 = new IGMenuItem();
                menuItem8.Text = MessageFactory.GetString("ContextMenu_ViewEnteredValues");
                menuItem8.Tag = "cmiViewEnteredValues";
                menuItem8.Click += new System.EventHandler(TreeViewContextMenu_Click);
                menuItem8.Enabled = gridMain.Selected.Rows.Count == 1;
                ctxGrid.MenuItems.Add(menuItem8);
            } 
            
            // With encryption on, Secure and Access are opposites. For a single selection exactly
            // one of them is enabled, depending on BatchEncrypted(b). With several rows selected
            // both are disabled.
            bool enableEncryption = DbScannerHelper.EnableRC5Encryption;
            if (enableEncryption)
            {
                ctxGrid.MenuItems.Add(new IGMenuItem("-"));

                MenuItem menuSecureCurrentBatch = new IGMenuItem();
                menuSecureCurrentBatch.Text = MessageFactory.GetString("ContextMenu_SecureBatch");
                menuSecureCurrentBatch.Tag = "cmiSecureCurrentBatch";
                menuSecureCurrentBatch.Enabled = !DbScannerHelper.BatchEncrypted(b) && gridMain.Selected.Rows.Count == 1;
                menuSecureCurrentBatch.Click += new System.EventHandler(TreeViewContextMenu_Click);
                ctxGrid.MenuItems.Add(menuSecureCurrentBatch);

                MenuItem menuAccessCurrentBatch = new IGMenuItem();
                menuAccessCurrentBatch.Text = MessageFactory.GetString("ContextMenu_AccessBatch");
                menuAccessCurrentBatch.Tag = "cmiAccessCurrentBatch";
                menuAccessCurrentBatch.Enabled = DbScannerHelper.BatchEncrypted(b) && gridMain.Selected.Rows.Count == 1;
                menuAccessCurrentBatch.Click += new System.EventHandler(TreeViewContextMenu_Click);
                ctxGrid.MenuItems.Add(menuAccessCurrentBatch);
            }
            
            ctxGrid.MenuItems.Add(new IGMenuItem("-"));
            // View image is added for every batch and is left at its default enabled state.
            MenuItem menuItem9 = new IGMenuItem();
            menuItem9.Text = MessageFactory.GetString("ContextMenu_ViewImage");
            menuItem9.Tag = "cmiViewImage";
            menuItem9.Click += new System.EventHandler(TreeViewContextMenu_Click);
            ctxGrid.MenuItems.Add(menuItem9);


            // Change destination appears only when the batch profile's destination is
            // Indeterminate. This line dereferences b.Profile.
            if (b.Profile.Destination == DestinationType.Indeterminate)
            {
                ctxGrid.MenuItems.Add(new IGMenuItem("-"));

                MenuItem menuChangeDest = new IGMenuItem();
                menuChangeDest.Text = MessageFactory.GetString("ContextMenu_ChangeDestination", "Change Destination");
                menuChangeDest.Tag = "cmiChangeDestination";
                menuChangeDest.Click += new System.EventHandler(TreeViewContextMenu_Click);
                ctxGrid.MenuItems.Add(menuChangeDest);
            }
        }
    }
}
