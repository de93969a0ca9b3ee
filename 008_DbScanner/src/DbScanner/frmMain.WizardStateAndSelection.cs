/*
 * Keeps the main form's toolbars in step with what the user has selected in the batch grid.
 * BuildScanWizardByBatch reads the selection held in m_SelectedObjects, which
 * BuildSelectedObjectsFromGrid refills from the grid's selected rows. From that selection it
 * enables or disables each scan wizard step according to the profiles and batch states involved,
 * and it stores the chosen profile in m_scanProfile. UpdateScanWizardToolbarStatus and
 * EnableAllToolbars switch whole groups of tools at once, and ResetToolbarPositions restores the
 * default toolbar and pane layout. Keyboard and double-click handlers then route focus, layout
 * resets and image viewing through these methods.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Data.Common;
using DbScanner.BusinessEntities;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinDock;
using DbScanner.Helpers;
using System.Net.Mail;
using Infragistics.Win.UltraWinTabControl;
using System.Linq;

namespace DbScanner
{
    public partial class frmMain : BaseForm
    {

        /// <summary>
        /// Sets the Enabled state of each scan wizard tool from the current selection, so it is
        /// rerun whenever the selection or a batch's state may have changed. Each early return
        /// leaves the tools set by the last branch it passed through. Only on the path with exactly
        /// one batch state does it go on to set m_scanProfile and fill the profile toolbar.
        /// </summary>
        private void BuildScanWizardByBatch()
        {
            //Populate ToolBars with available options

            List<BatchState> batchStateList = new List<BatchState>();
            List<string> profileIDList = new List<string>();
            List<Batch> batchList = new List<Batch>();
            List<string> scanColorList = new List<string>();
            List<string> scanImageTypeList = new List<string>();

            UncheckedProfileList();

            // With nothing selected, it fakes a click on the active row, or on the first row if
            // none is active, by calling the grid click handler directly. It then checks the count
            // again, because that handler may still leave the selection empty.
            if (m_SelectedObjects.Count == 0)
            {
                if (gridMain.ActiveRow != null)
                {
                    ClickCellEventArgs e = new ClickCellEventArgs(gridMain.ActiveRow.Cells[0]);
                    gridMain_ClickCell(null, e);
                }
                else
                {
                    if (gridMain.Rows.Count > 0)
                    {
                        ClickCellEventArgs e = new ClickCellEventArgs(gridMain.Rows[0].Cells[0]);
                        gridMain_ClickCell(null, e);
                    }
                }
                // Still nothing selected: every wizard step is switched off, then scanning is
                // turned back on only if a profile was loaded by an earlier call, and both export
                // tools are turned back on.
                if (m_SelectedObjects.Count == 0)
                {
                    UpdateScanWizardToolbarStatus(false);
                    tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Tools["tbiScanImage"].SharedProps.Enabled = m_scanProfile != null;
                    tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Tools["tbiExport"].SharedProps.Enabled = true;
                    tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Tools["tbiExportDeferred"].SharedProps.Enabled = true;
                    return;
                }
            }

            // The three lists passed here are what every later check reads, and batchStateList[0]
            // below depends on it holding at least one entry.
            BuildBatchStateProfilesLists(profileIDList, batchList, batchStateList);

            // The rest of the method needs one batch state and at most one profile ID. For
            // example, two IDs with a single Validated state fall into this branch: all steps go
            // off, then export is turned back on because batchList[0] is Validated.
            if (profileIDList.Count > 1 || batchStateList.Count > 1 || batchStateList.Count < 1)
            {
                UpdateScanWizardToolbarStatus(false);
                if (batchStateList.Count == 1)
                {
                    if (batchList.Count > 0)
                    {
                        if (batchList[0].State == BatchState.Validated)
                        {
                            tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Tools["tbiExport"].SharedProps.Enabled = true;
                            tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Tools["tbiExportDeferred"].SharedProps.Enabled = true;

                        }
                    }
                }
                return;
            }
            else
            {
                if (scanColorList.Count > 1 || scanImageTypeList.Count > 1)
                {
                    UpdateScanWizardToolbarStatus(false);
                    tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Tools["tbiScanImage"].SharedProps.Enabled = false;
                    return;
                }
            }

            //Populate Select Profile toolbar
            if (profileIDList.Count == 0)
            {
                return;
            }

            // Stored in the shared field, so a later call that finds no selection can still enable
            // scanning from it.
            m_scanProfile = m_ProfileList.GetProfileById(profileIDList[0]);

            PopulateScanWizardToolbar(m_scanProfile);
            // Tag validation starts enabled here, and the state checks below may switch it off
            // again or force it on.
            tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Tools["tbiTagValidation"].SharedProps.Enabled = true;

            // Invalid batches: adjusting the page count is offered only when a single batch is
            // selected. One batch whose profile has PageCountChecking is enough to block tag
            // validation for the whole selection.
            if (batchStateList[0] == BatchState.Invalid)
            {
                if (batchList.Count == 1)
                {
                    tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Tools["tbiAdjustDocumentPageCount"].SharedProps.Enabled = true;
                }
                foreach (Batch bTemp in batchList)
                {
                    if (bTemp.Profile.PageCountChecking == true)
                    {
                        tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Tools["tbiTagValidation"].SharedProps.Enabled = false;
                    }
                }

            }

            // Image review is offered for Unchecked and Checked batches. If any selected batch's
            // profile requires review, tag validation stays off until that review is done.
            if (batchStateList[0] == BatchState.Unchecked || batchStateList[0] == BatchState.Checked)
            {
                tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Tools["tbiImageReview"].SharedProps.Enabled = true;
                foreach (Batch bTemp in batchList)
                {
                    if (bTemp.Profile.ImageReviewRequired == true)
                    {
                        tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Tools["tbiTagValidation"].SharedProps.Enabled = false;
                    }
                }
            }
            // Reviewed switches tag validation back on whatever the checks above decided.
            if (batchStateList[0] == BatchState.Reviewed)
            {
                tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Tools["tbiTagValidation"].SharedProps.Enabled = true;
            }


            if (batchList.Count == 1 && tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Tools["tbiTagValidation"].SharedProps.Enabled == true)
            {
                string destination = batchList[0].Profile.Destination.ToString();
            }

            if (scanColorList.Count == 0 || scanImageTypeList.Count == 0)
            {
                // Undo in Unchecked is enabled only if some document in the selected batches has
                // a nonzero lDocVerified. Invalid leaves undo as earlier steps set it, and every
                // other state enables it.
                switch (batchStateList[0])
                {
                    case BatchState.Unchecked:
                        {
                            tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Tools["tbiUndo"].SharedProps.Enabled = false;
                            foreach (Batch b in batchList)
                            {
                                if (b.Documents.Find(item => item.lDocVerified != 0) != null)
                                {
                                    tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Tools["tbiUndo"].SharedProps.Enabled = true;
                                    break;
                                }
                            }
                            break;
                        }
                    case BatchState.Invalid:
                        {
                            break;
                        }
                    default:
                        {
                            tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Tools["tbiUndo"].SharedProps.Enabled = true;
                            break;
                        }
                }
                // Validated batches can only be exported, so tag validation and page count
                // adjustment are switched off.
                if (batchStateList[0] == BatchState.Validated)
                {
                    tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Tools["tbiTagValidation"].SharedProps.Enabled = false;
                    tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Tools["tbiAdjustDocumentPageCount"].SharedProps.Enabled = false;
                    tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Tools["tbiExport"].SharedProps.Enabled = true;
                    tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Tools["tbiExportDeferred"].SharedProps.Enabled = true;
                }
                else
                {
                    // Any other state also gets both export tools. Checked batches additionally
                    // lose page count adjustment, which the Invalid branch above may have enabled.
                    if (batchStateList[0] != BatchState.Validated)
                    {
                        tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Tools["tbiExport"].SharedProps.Enabled = true;
                        tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Tools["tbiExportDeferred"].SharedProps.Enabled = true;
                        if (batchStateList[0] == BatchState.Checked)
                        {
                            tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Tools["tbiAdjustDocumentPageCount"].SharedProps.Enabled = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Switches all twelve scan wizard steps at once. The default tag setting and page count
        /// entry tools are also hidden or shown, not only disabled. Callers pass false to clear the
        /// toolbar and then re-enable single tools one by one.
        /// </summary>
        private void UpdateScanWizardToolbarStatus(bool bEnable)
        {
            tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Tools["tbiScanProperties"].SharedProps.Enabled = bEnable;
            tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Tools["tbiDefaultTagSetting"].SharedProps.Visible = bEnable;
            tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Tools["tbiDocumentPageCountEntry"].SharedProps.Visible = bEnable;
            tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Tools["tbiDefaultTagSetting"].SharedProps.Enabled = bEnable;
            tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Tools["tbiDocumentPageCountEntry"].SharedProps.Enabled = bEnable;
            tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Tools["tbiScanImage"].SharedProps.Enabled = bEnable;
            tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Tools["tbiImageReview"].SharedProps.Enabled = bEnable;
            tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Tools["tbiAdjustDocumentPageCount"].SharedProps.Enabled = bEnable;
            tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Tools["tbiTagValidation"].SharedProps.Enabled = bEnable;
            tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Tools["tbiExport"].SharedProps.Enabled = bEnable;
            tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Tools["tbiExportDeferred"].SharedProps.Enabled = bEnable;
            tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Tools["tbiUndo"].SharedProps.Enabled = bEnable;
        }

        private void UncheckedProfileList()
        {
        }

        /// <summary>
        /// Enables or disables the menu and toolbar commands as a group. The server setup items are
        /// exempt, so they stay reachable even while everything else is disabled.
        /// </summary>
        private void EnableAllToolbars(bool value)
        {
            tbmMainToolbar.Tools["mniRefreshBatches"].SharedProps.Enabled = value;
            tbmMainToolbar.Tools["tbiRefreshBatches"].SharedProps.Enabled = value;
            tbmMainToolbar.Tools["mniSecureBatches"].SharedProps.Enabled = value;
            tbmMainToolbar.Tools["mniSelectScanSourceAndProfile"].SharedProps.Enabled = value;
            tbmMainToolbar.Tools["tbiConfigureScanProfiles"].SharedProps.Enabled = value;
            tbmMainToolbar.Tools["mniAddEditLocalScanProfile"].SharedProps.Enabled = value;
            tbmMainToolbar.Tools["mniAddEditGlobalScanProfile"].SharedProps.Enabled = value;
            tbmMainToolbar.Tools["tbiConfigureScanSource"].SharedProps.Enabled = value;
            tbmMainToolbar.Tools["mniDefineSource1"].SharedProps.Enabled = value;
            tbmMainToolbar.Tools["mniDefineSource2"].SharedProps.Enabled = value;
            tbmMainToolbar.Tools["mniAssignProfileToSource1"].SharedProps.Enabled = value;
            tbmMainToolbar.Tools["mniAssignProfileToSource2"].SharedProps.Enabled = value;
            tbmMainToolbar.Tools["mniManageSource"].SharedProps.Enabled = value;
            tbmMainToolbar.Tools["tbiConfigureDocumentSets"].SharedProps.Enabled = value;
            tbmMainToolbar.Tools["mniConfigLocalDocumentSet"].SharedProps.Enabled = value;
            tbmMainToolbar.Tools["mniConfigGlobalDocumentSet"].SharedProps.Enabled = value;
            tbmMainToolbar.Tools["mniDeleteStaleLocks"].SharedProps.Enabled = value;
            tbmMainToolbar.Tools["mniDisplayTagData"].SharedProps.Enabled = value;
            tbmMainToolbar.Tools["mniCurrentStatus"].SharedProps.Enabled = value;
            tbmMainToolbar.Tools["tbiCurrentStatus"].SharedProps.Enabled = value;
            tbmMainToolbar.Tools["mniChangeEnvironment"].SharedProps.Enabled = value;
            tbmMainToolbar.Tools["tbiChangeEnvironment"].SharedProps.Enabled = value;
            tbmMainToolbar.Tools["mniChangeUser"].SharedProps.Enabled = value;
            tbmMainToolbar.Tools["tbiChangeUser"].SharedProps.Enabled = value;
            tbmMainToolbar.Tools["mniChangePassword"].SharedProps.Enabled = value;
            tbmMainToolbar.Tools["tbiChangePassword"].SharedProps.Enabled = value;
            tbmMainToolbar.Tools["mniChangeLanguage"].SharedProps.Enabled = value;
            tbmMainToolbar.Tools["tbiChangeLanguage"].SharedProps.Enabled = value;
            tbmMainToolbar.Tools["mniEnterSupportMode"].SharedProps.Enabled = value;

            tbmMainToolbar.Tools["mniServerSetUp"].SharedProps.Enabled = true;
            tbmMainToolbar.Tools["tbiServerConfiguration"].SharedProps.Enabled = true;

            //Update One Click Toolbox buttons
            try
            {
                // Only ButtonTool entries on the one-click toolbar are changed, and other tool
                // types are passed over. Any exception raised while walking this toolbar is
                // ignored, so the scan wizard reset below still runs.
                foreach (ToolBase toolTemp in tbmMainToolbar.Toolbars["tbmOneClickToolbar"].Tools)
                {
                    ButtonTool btnTemp = toolTemp as ButtonTool;
                    if (btnTemp != null)
                    {
                        btnTemp.SharedProps.Enabled = value;
                    }
                }
            }
            catch
            {
                
            }
            // The scan wizard steps are disabled even when value is true. They come back only when
            // BuildScanWizardByBatch or a call to UpdateScanWizardToolbarStatus(true) enables them
            // again.
            UpdateScanWizardToolbarStatus(false);
        }

        /// <summary>
        /// Opens the image viewer for whatever m_SelectedObjects already holds. Unlike the grid
        /// double-click, it does not rebuild the selection first.
        /// </summary>
        private void lvwDetail_DoubleClick(object sender, EventArgs e)
        {
            ImageReview("tbiViewImage", false);
        }

        /// <summary>
        /// Puts the toolbars back in a fixed docked arrangement by index, so at least six toolbars
        /// must exist. The arrangement is applied three times, each inside its own
        /// BeginUpdate/EndUpdate pair.
        /// </summary>
        private void ResetToolbarPositions()
        {
            for (int i = 0; i < 3; i++)
            {
                tbmMainToolbar.BeginUpdate();
                tbmMainToolbar.Toolbars[0].Reposition(DockedPosition.Top, 0, 0, true);
                tbmMainToolbar.Toolbars[1].Reposition(DockedPosition.Top, 1, 0, true);
                tbmMainToolbar.Toolbars[3].Reposition(DockedPosition.Top, 1, 1, true);
                tbmMainToolbar.Toolbars[5].Reposition(DockedPosition.Top, 1, 2, true);
                tbmMainToolbar.Toolbars[4].Reposition(DockedPosition.Top, 2, 0, true);
                tbmMainToolbar.Toolbars[2].Reposition(DockedPosition.Top, 3, 0, true);
                tbmMainToolbar.EndUpdate();
            }

            // Hidden toolbars are shown again as part of the reset.
            for (int i = 0; i < tbmMainToolbar.Toolbars.Count; i++)
            {
                tbmMainToolbar.Toolbars[i].Visible = true;
            }

            // Docks thumbnails right, tag data bottom and documents left. A failure, such as a
            // missing pane key, is ignored, and the panes already docked before it stay as they
            // are. EndUpdate sits after the catch, so the dock manager always resumes drawing.
            ultraDockManager1.BeginUpdate();
            try
            {
                ultraDockManager1.PaneFromKey("panelThumbnails").Dock(DockedSide.Right);
                ultraDockManager1.PaneFromKey("panelTagData").Dock(DockedSide.Bottom);
                ultraDockManager1.PaneFromKey("panelDocuments").Dock(DockedSide.Left);
            }
            catch
            { }
            ultraDockManager1.EndUpdate();
        }

        /// <summary>
        /// F2, F3 and F4 move focus to the grid, the tag data list and the detail list. F3 and F4
        /// do nothing when their list is hidden, yet the key is still marked handled. For the form
        /// to get these keys while a child control has focus, its KeyPreview must be true.
        /// </summary>
        private void frmMain_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F2 || e.KeyCode == Keys.F3 || e.KeyCode == Keys.F4)
            {
                if (e.KeyCode == Keys.F2)
                    gridMain.Focus();

                if (e.KeyCode == Keys.F3)
                    if (lvTagData.Visible)
                        lvTagData.Focus();

                if (e.KeyCode == Keys.F4)
                    if (lvwDetail.Visible)
                        lvwDetail.Focus();

                e.Handled = true;
            }

            // Ctrl+Alt+R restores the default toolbar and pane layout.
            if (e.Control && e.Alt && e.KeyCode == Keys.R)
            {
                ResetToolbarPositions();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Replaces m_SelectedObjects with a new list, so the previous selection is dropped even if
        /// nothing valid is found. Each selected row's table name decides whether its ReferObject
        /// column is read as a Batch, Document or Page. Rows from other tables, or whose
        /// ReferObject is null or of another type, are skipped. The list keeps the grid's selection
        /// order.
        /// </summary>
        private void BuildSelectedObjectsFromGrid()
        {
            m_SelectedObjects = new List<object>();

            DataRowView row;
            for (int i = 0; i < gridMain.Selected.Rows.Count; i++)
            {
                row = gridMain.Selected.Rows[i].ListObject as DataRowView;
                if (row != null)
                {
                    if (row.Row.Table.TableName == "Batch")
                    {
                        Batch b = row["ReferObject"] as Batch;
                        if (b != null)
                        {
                            m_SelectedObjects.Add(b);
                        }
                    }
                    else if (row.Row.Table.TableName == "Document")
                    {
                        Document d = row["ReferObject"] as Document;
                        if (d != null)
                        {
                            m_SelectedObjects.Add(d);
                        }
                    }
                    else if (row.Row.Table.TableName == "Page")
                    {
                        Page p = row["ReferObject"] as Page;
                        if (p != null)
                        {
                            m_SelectedObjects.Add(p);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Rows with fewer than five cells are ignored. Otherwise the selection is rebuilt from the
        /// grid before the viewer opens, so it reflects the row just double-clicked.
        /// </summary>
        private void gridMain_DoubleClickCell(object sender, DoubleClickCellEventArgs e)
        {
            if (e.Cell.Row.Cells.Count < 5)
                return;

            BuildSelectedObjectsFromGrid();

            ImageReview("tbiViewImage", false);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer-created components only when called from Dispose, not from a
            // finalizer, and then lets the base form release its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
