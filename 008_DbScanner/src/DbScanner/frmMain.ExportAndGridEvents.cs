/*
 * Handles exporting validated batches and the main grid and thumbnail list events of the scanner
 * form. Export chooses its batches from an explicit list, from the current selection, or from the
 * one-click list. It checks that the folder for each kind of batch is set and exists, then exports
 * each validated batch behind a progress window. It then passes the exported batches to
 * ExportToServer and resets the scan wizard. The grid and list view handlers share the selection
 * fields with Export: m_SelectedObject, m_SelectedObjects, thumbnailName and lstSelectedBatch.
 * InitializeUI builds the data tables and sets up drag and drop.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;

using DbScanner.Helpers;
using DbScanner.BusinessEntities;
using COA.Globalization;
using COA.Infrastructure.Common.MessageBoxEx;
using System.Drawing.Imaging;
using DbImageViewer;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinEditors;
using SkinSoft.VisualStyler;
using Infragistics.Win.Misc;

namespace DbScanner
{
    public partial class frmMain : BaseForm
    {
        #region Controller Methods
        
        /// <summary>
        /// exportDeferred only affects the list handed to ExportToServer: when false, batches whose
        /// profile uses deferred export are still moved locally but are dropped from that list.
        /// </summary>
        public void Export(List<Batch> batchesToConsider, bool exportDeferred)
        {
            // Each selected batch sets exactly one of these three flags, and each flag decides
            // which export folder must exist.
            bool exportingRequire = false;
            bool exportToCapture = false;
            bool exportDeferredRequire = false;

            WaitCursorEnabled(true);

            // Starts true; any required folder that is missing clears it, and the method then
            // returns before a single batch is moved.
            bool CorrectDirectoryLink = true;

            List<Batch> exportedBatches = new List<Batch>();
            List<string> exportedBatchNames = new List<string>();
            List<Batch> selectedBatches = new List<Batch>();

            // An explicit batch list takes precedence over both the grid selection and the
            // one-click batch list.
            if (batchesToConsider != null)
            {
                selectedBatches = DbScannerHelper.CopyList(batchesToConsider) as List<Batch>;
            }
            else if (this.scanMode != ScanMode.OneClick)
            {
                if (this.m_SelectedObjects != null)
                {
                    // A selection may hold batches, documents or pages; documents and pages are
                    // walked up to their parent batch, and any other object leaves batch null and
                    // is skipped.
                    foreach (object item in this.m_SelectedObjects)
                    {
                        Batch batch = item as Batch;

                        if (batch == null)
                        {
                            Document document = item as Document;
                            if (document == null)
                            {
                                Page page = item as Page;

                                if (page != null)
                                {
                                    batch = page.ParentDocument.ParentBatch;
                                }
                            }
                            else
                            {
                                batch = document.ParentBatch;
                            }
                        }

                        // Only add the Batch once no matter if the batch was selected, or a document or a page.
                        if ( batch != null && !selectedBatches.Contains(batch) ) 
                        {
                            selectedBatches.Add(batch);
                        }
                    }
                }
            }
            else
            {
                // In one-click mode the batches come from lstSelectedBatch, which is emptied at
                // the end of this method.
                selectedBatches = DbScannerHelper.CopyList(lstSelectedBatch) as List<Batch>;
            }

            // The result of CopyList is cast with "as", so it is checked for null before use.
            if (selectedBatches != null)
            {
                foreach (Batch batchItem in selectedBatches)
                {
                    // Deferred is tested first, so a deferred batch whose destination is DbCapture
                    // counts only as deferred.
                    if (batchItem.Profile.DeferredExport == true)
                    {
                        exportDeferredRequire = true;
                    }
                    else if (batchItem.Profile.Destination == DestinationType.DbCapture)
                    {
                        exportToCapture = true;
                    }
                    else
                    {
                        exportingRequire = true;
                    }
                }
            }

            if (exportToCapture == true)
            {
                // The folder must be non-empty and must exist on disk; the same test is repeated
                // for the archive and deferred folders.
                if ((string.IsNullOrEmpty(DbScannerHelper.BatchExportToDbCaptureFolder)) | (!Directory.Exists(DbScannerHelper.BatchExportToDbCaptureFolder)))
                {
                    CorrectDirectoryLink = false;
                }
            }

            if (exportingRequire == true)
            {
                if ((string.IsNullOrEmpty(DbScannerHelper.BatchExportToDbArchiveFolder)) | (!Directory.Exists(DbScannerHelper.BatchExportToDbArchiveFolder)))
                {
                    CorrectDirectoryLink = false;
                }
            }

            if (exportDeferredRequire == true)
            {
                if ((string.IsNullOrEmpty(DbScannerHelper.DeferredExportFolder)) | (!Directory.Exists(DbScannerHelper.DeferredExportFolder)))
                {
                    CorrectDirectoryLink = false;
                }
            }

            string exportFolder;

            // Only one folder goes to ExportToServer, picked in priority order: deferred, then
            // archive, then capture. For example, a mix of archive and capture batches sends the
            // archive folder.
            if (exportDeferredRequire == true)
            {
                exportFolder = DbScannerHelper.DeferredExportFolder;
            }
            else if (exportingRequire == true)
            {
                exportFolder = DbScannerHelper.BatchExportToDbArchiveFolder;
            }
            else
            {
                exportFolder = DbScannerHelper.BatchExportToDbCaptureFolder;
            }

            // With a missing folder, the user is told to set up export folders, the wait cursor is
            // cleared, and nothing is exported.
            if (CorrectDirectoryLink == false)
            {
                MessageBoxEx.ShowInformationMessage(MessageFactory.GetString("SetupExportFolder"), Application.ProductName);
                
                WaitCursorEnabled(false);
                
                return;
            }

            // find number of files that need to be moved
            int numberFiles = 0;

            // Each batch is looked up again by name in DbScannerHelper.Batches so the live
            // instance is used. The progress maximum is the total document count of the validated
            // ones; for example, validated batches with 3 and 5 documents give a maximum of 8.
            foreach (Batch batchItem in selectedBatches)
            {
                Batch batch = DbScannerHelper.Batches.Find(delegate(Batch item) { return item.Name == batchItem.Name; });

                if (batch != null && batch.State == BatchState.Validated)
                {
                    numberFiles = numberFiles + batch.Documents.Count;
                }
            }

            // initialize progress bar
            DbScannerHelper.progressBar = new frmProgress();
            DbScannerHelper.progressBar.max = numberFiles;
            DbScannerHelper.progressBar.value = 0;
            DbScannerHelper.progressBar.Text = MessageFactory.GetString("Moving_To_Export", "Moving files to export");
            // The progress window is shown only when there is something to move; the hide below
            // uses the same test.
            if (numberFiles > 0)
            {
                DbScannerHelper.progressBar.Show(this);
            }

            // Batches that are missing from DbScannerHelper.Batches or not Validated are skipped
            // without notice.
            foreach (Batch batchItem in selectedBatches)
            {
                Batch batch = DbScannerHelper.Batches.Find(delegate(Batch item) { return item.Name == batchItem.Name; });
                
                if (batch != null)
                {
                    if (batch.State == BatchState.Validated)
                    {
                        // A validated batch is recorded as exported before ExportBatches runs, so
                        // it stays in the lists even if that call returns false.
                        exportedBatches.Add(batch);
                        exportedBatchNames.Add(batch.Name);

                        // A batch leaves the in-memory batch list only when ExportBatches reports
                        // success.
                        if (DbScannerHelper.ExportBatches(batch))
                        {
                            DbScannerHelper.Batches.Remove(batch);
                        }
                    }
                }
            }
            
            // hide progress bar.
            if (numberFiles > 0)
            {
                DbScannerHelper.progressBar.Hide();
            }
            
            if (exportDeferred == false)
            {
                // The index advances only when nothing is removed, because Remove shifts the later
                // items down one place.
                for (int i = 0; i < exportedBatches.Count; )
                {
                    if (exportedBatches[i].Profile.DeferredExport == true)
                    {
                        exportedBatches.Remove(exportedBatches[i]);
                    }
                    else
                    {
                        i++;
                    }
                }
            }

            // Lets pending window messages, such as the progress window hiding, be processed
            // before the server export call.
            Application.DoEvents();
            
            DbScannerHelper.ExportToServer(exportedBatches, exportFolder, exportDeferred);
            
            this.WaitCursorEnabled(false);

            // After export the tree view is rebuilt, the wizard is repopulated, the mode returns
            // to CreateNewBatch and the Undo tool is disabled.
            this.UpdateTreeViewLayoutDisplay();

            this.PopulateScanWizard();
            this.scanMode = ScanMode.CreateNewBatch;
            ((ButtonTool)this.tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Tools["tbiUndo"]).SharedProps.Enabled = false;

            this.WaitCursorEnabled(false);

            // Clears the one-click batch list so that a later export does not reuse it.
            lstSelectedBatch = new List<Batch>();
        }

        /// <summary>
        /// Convenience overload that never sends deferred batches to the server.
        /// </summary>
        public void Export(List<Batch> batchesToConsider)
        {
            Export(batchesToConsider, false);
        }
        #endregion Controller Methods.

        #region Event Delegation Methods
        /// <summary>
        /// A right-click on an item makes that item the current object; the object is held in the
        /// first sub-item's value, and the text becomes the thumbnail name. A click on empty space
        /// changes nothing.
        /// </summary>
        private void lvwDetail_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                Point p = new Point(e.X, e.Y);
                UltraListView lv = sender as UltraListView;

                UltraListViewItem uli = lv.ItemFromPoint(p, true);
                if (uli != null)
                {
                    m_SelectedObject = uli.SubItems[0].Value;
                    thumbnailName = uli.Text;

                    PopulateThumbnailSizesContextMenu(uli);
                }
            }
        }

        /// <summary>
        /// thumbnailName is set only when exactly one item is selected. m_SelectedObject takes the
        /// first selected item, and m_SelectedObjects is rebuilt from every selected item; Export
        /// reads the latter.
        /// </summary>
        private void lvwDetail_ItemSelectionChanged(object sender, ItemSelectionChangedEventArgs e)
        {
            thumbnailName = "";
            if (this.lvwDetail.SelectedItems.Count > 0)
            {
                if (this.lvwDetail.SelectedItems[0].SubItems.Count > 0)
                {
                    if (this.lvwDetail.SelectedItems.Count == 1)
                    {
                        thumbnailName = this.lvwDetail.SelectedItems[0].Text;
                    }

                    m_SelectedObject = this.lvwDetail.SelectedItems[0].SubItems[0].Value;
                    m_SelectedObjects.Clear();
                    for (int i = 0; i < this.lvwDetail.SelectedItems.Count; i++)
                    {
                        m_SelectedObjects.Add(this.lvwDetail.SelectedItems[i].SubItems[0].Value);
                    }
                    UpdateToolbarControls();
                }
            }
        }

        /// <summary>
        /// Sets row icons by view mode and band depth. In Batch view every band goes through
        /// UpdateRowStatus, while in Profile and Destination views band 0 is a grouping row.
        /// </summary>
        private void gridMain_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            int rowIndex = e.Row.Band.Index;
            if (this.m_ViewMode == GroupBy.Batch)
            {
                UpdateRowStatus(e);
            }
            else if (this.m_ViewMode == GroupBy.Profile)
            {
                // Errors while setting the profile icon or row status are swallowed, so one bad
                // row does not stop the grid from loading.
                try
                {
                    if (e.Row.Band.Index == 0)
                    {
                        e.Row.Cells["Name"].Appearance.Image = Properties.Resources.Profile; 
                    }
                    else
                    {
                        UpdateRowStatus(e);
                    }
                }
                catch
                {
                }
            }
            else if (this.m_ViewMode == GroupBy.Destination)
            {
                if (e.Row.Band.Index == 0)
                {
                    try
                    {
                        // DestinationId is expected as "<destination>:<rest>". For example,
                        // "DbArchive:..." gives "DbArchive", which is compared with the enum
                        // names. Without a colon, IndexOf returns -1, Substring throws, the catch
                        // swallows it, and the row gets no icon.
                        string strDestinationId = e.Row.Cells["DestinationId"].Text;
                        int seperatorPos = strDestinationId.IndexOf(":");
                        string strDestination = strDestinationId.Substring(0, seperatorPos);

                        if (strDestination == DestinationType.DbArchive.ToString())
                        {
                            e.Row.Cells["Name"].Appearance.Image = Properties.Resources.DbArchive;
                        }
                        else if (strDestination == DestinationType.DbCapture.ToString())
                        {
                            e.Row.Cells["Name"].Appearance.Image = Properties.Resources.DbCapture;
                        }
                        else if (strDestination == DestinationType.Indeterminate.ToString())
                        {
                            e.Row.Cells["Name"].Appearance.Image = Properties.Resources.Folder__Adorner_in_front__Database24;
                        }
                    }
                    catch
                    {
                    }
                }
                else
                {
                    UpdateRowStatus(e);
                }
            }

            // Every row, whatever the mode or band, is set to 24 pixels high with its text centred
            // vertically.
            e.Row.Height = 24;
            e.Row.Appearance.TextVAlign = Infragistics.Win.VAlign.Middle;
        }

        /// <summary>
        /// Maps the clicked band's depth to the level of thumbnails shown. The bands are offset by
        /// one in Profile and Destination views because band 0 is the grouping row there.
        /// </summary>
        private void gridMain_ClickCell(object sender, ClickCellEventArgs e)
        {
            // Ignore comment column.
            if (e.Cell.Band.Index == 4)
            {
                return;
            }

            // A null sender means the handler was called from code rather than by a click, and
            // that is treated as a one-click run.
            if (sender == null)
            {
                isRunningOneClick = true;
            }
            else
            {
                isRunningOneClick = false;
            }

            if (this.m_ViewMode == GroupBy.Batch)
            {
                if (e.Cell.Band.Index == 0)
                {
                    FillThumbnailImagesData(GroupBy.Batch);
                }
                else if (e.Cell.Band.Index == 1)
                {
                    FillThumbnailImagesData(GroupBy.Document);
                }
                else if (e.Cell.Band.Index == 2)
                {
                    FillThumbnailImagesData(GroupBy.Page);
                }
            }
            else if (this.m_ViewMode == GroupBy.Profile)
            {
                if (e.Cell.Band.Index == 0)
                {
                    // Clicking a grouping row clears the current object before profile-level
                    // thumbnails are filled.
                    m_SelectedObject = null;
                    FillThumbnailImagesData(GroupBy.Profile);
                }
                if (e.Cell.Band.Index == 1)
                {
                    FillThumbnailImagesData(GroupBy.Batch);
                }
                else if (e.Cell.Band.Index == 2)
                {
                    FillThumbnailImagesData(GroupBy.Document);
                }
                else if (e.Cell.Band.Index == 3)
                {
                    FillThumbnailImagesData(GroupBy.Page);
                }
            }
            else if (this.m_ViewMode == GroupBy.Destination)
            {
                if (e.Cell.Band.Index == 0)
                {
                    m_SelectedObject = null;
                    FillThumbnailImagesData(GroupBy.Profile);
                }
                else if (e.Cell.Band.Index == 1)
                {
                    FillThumbnailImagesData(GroupBy.Batch);
                }
                else if (e.Cell.Band.Index == 2)
                {
                    FillThumbnailImagesData(GroupBy.Document);
                }
                else if (e.Cell.Band.Index == 3)
                {
                    FillThumbnailImagesData(GroupBy.Page);
                }
            }

            UpdateToolbarControls();
        }

        /// <summary>
        /// Only rows bound to a DataRowView refresh the tag data and thumbnails, using the current
        /// view mode; other rows are ignored.
        /// </summary>
        private void gridMain_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
        {
            if (this.gridMain.Selected.Rows.Count > 0)
            {
                DataRowView view = gridMain.Selected.Rows[0].ListObject as DataRowView;
                if (view == null)
                {
                    return;
                }
                
                FillTagData();
                FillThumbnailImagesData(this.m_ViewMode);
            }
        }

        private void gridMain_SelectionDrag(object sender, CancelEventArgs e)
        {
            // Starts a move drag that carries the whole selected rows collection.
            this.gridMain.DoDragDrop(this.gridMain.Selected.Rows, DragDropEffects.Move);
        }

        /// <summary>
        /// Every mouse down, not only a right-click, resets the thumbnail name, the batch lists
        /// used by SetColor and the one-click batch list, so a fresh click cannot carry over an
        /// earlier selection.
        /// </summary>
        private void gridMain_MouseDown(object sender, MouseEventArgs e)
        {
            thumbnailName = "";
            if (e.Button == MouseButtons.Right)
            {
                PopulateTreeViewContextMenu();
            }

            lstInvalidBatch = new List<string>();
            lstBatch = new List<string>();
            lstSelectedBatch = new List<Batch>();
            
            // color row when clicked.
            if (this.gridMain.ActiveRow != null)
            {
                // The active row is coloured by its Name cell text; SetColor refills the two
                // string lists passed by ref.
                SetColor(this.gridMain.ActiveRow.Cells["Name"].Text, ref lstInvalidBatch, ref lstBatch, true);
            }

            // Clears runningForm on every mouse down in the grid.
            runningForm = null;
        }

        private void gridMain_BeforeRowExpanded(object sender, CancelableRowEventArgs e)
        {
            Batch batch;
            // The hidden ReferObject column holds the Batch; rows for other objects, or rows
            // without a DataRowView, expand normally.
            DataRowView rowView = e.Row.ListObject as DataRowView;

            batch = rowView != null ? rowView["ReferObject"] as Batch : null;
            if (batch != null)
            {
                // An encrypted batch is focused first so that DecryptBatch works on it; if
                // decryption fails, the row stays collapsed.
                if (DbScannerHelper.BatchEncrypted(batch))
                {
                    SetFocusTo(batch);
                    if (!DecryptBatch())
                    {
                        e.Cancel = true;
                    }
                }
            }
        }
        #endregion Event Delegation Methods.

        #region Private Methods
        private void BuildThumbnailContextMenu()
        {
        }

        /// <summary>
        /// Sets the window title from m_adminLevel: 2 gives admin mode, 1 gives user mode, and any
        /// other value gives default settings mode.
        /// </summary>
        private void InitializeUI()
        {
            if (m_adminLevel == 2)
            {
                this.Text = MessageFactory.GetString("Admin_Mode");
            }
            else if (m_adminLevel == 1)                
            {
                this.Text = MessageFactory.GetString("User_Mode");
            }
            else
            {
                this.Text = MessageFactory.GetString("Default_Settings_Mode");
            }

            this.ultraDockManager1.PaneFromControl(this.panelTagData).Text = MessageFactory.GetString("Tag_Data");
            this.ultraDockManager1.PaneFromControl(this.panelThumbnails).Text = MessageFactory.GetString("Thumbnails");
            this.ultraDockManager1.PaneFromControl(this.panelDocuments).Text = MessageFactory.GetString("Tree_View");

            this.lvTagData.MainColumn.Text = MessageFactory.GetString("FieldName");
            this.lvTagData.SubItemColumns[0].Text = MessageFactory.GetString("FieldValue");

            // A new DataSet and new profile, destination, batch, document and page tables are
            // created each time this runs.
            m_BatchesDataSet = new DataSet();
            m_ProfileTable = DbScannerHelper.CreateProfileTable();
            m_DestinationTable = DbScannerHelper.CreateDestinationTable();
            m_BatchTable = DbScannerHelper.CreateBatchTable();
            m_DocumentTable = DbScannerHelper.CreateDocumentTable();
            m_PageTable = DbScannerHelper.CreatePageTable();

            this.gridMain.AllowDrop = true;
            // Extended selection with auto-drag lets several rows be selected and dragged, which
            // raises the SelectionDrag handler above.
            this.gridMain.DisplayLayout.Override.SelectTypeRow = SelectType.ExtendedAutoDrag;
            this.gridMain.DisplayLayout.Override.RowSelectors = DefaultableBoolean.True;
            this.gridMain.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
            this.gridMain.DisplayLayout.Override.WrapHeaderText = Infragistics.Win.DefaultableBoolean.Default; 

            Cursor cursorMove = GetCursor("Move");
            Cursor cursorCopy = GetCursor("Copy");

            // The thumbnail list is the drag source, with the move and copy cursors, while both
            // the grid and the list view act as drop targets.
            this.dragManager = new DragDropManager(new WinListViewDragSource(this, this.lvwDetail, cursorMove, cursorCopy));
            this.dropGridViewManager = new DragDropManager(new WinGridViewDropTarget(this, this.gridMain));
            this.dropListViewManager = new DragDropManager(new WinListViewDropTarget(this, this.lvwDetail));

            BuildThumbnailContextMenu();
        }
        #endregion Private Methods
    }
}
