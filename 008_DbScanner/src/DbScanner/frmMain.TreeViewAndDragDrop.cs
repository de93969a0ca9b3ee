/*
 * Shows scanned data in the main grid as a four-level tree of destinations, batches, documents and
 * pages, and lets pages and documents be moved between these nodes. GroupByDestination binds the
 * grid to a data set whose relations give four bands. Every change is saved through
 * DbScannerHelper.WriteBatch or a DbScannerHelper move helper, and then
 * UpdateTreeViewLayoutDisplay refills the data. Each refresh puts back the expanded rows and
 * reselects m_SelectedObject, so callers set m_SelectedObject before refreshing. m_ViewMode,
 * gridMain and the thumbnail list lvwDetail are shared by these steps, and the order of lvwDetail
 * items is what RestructuringPages copies back into the model.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinGrid;

using COA.Globalization;

using DbScanner.Helpers;
using DbScanner.Properties;
using DbScanner.BusinessEntities;

namespace DbScanner
{
    /// <summary>
    /// The main interface form
    /// </summary>
    public partial class frmMain : BaseForm
    {
        /// <summary>
        /// Group by destination to create TreeView
        /// </summary>
        private void GroupByDestination()
        {
            // The mode is set first because SetActiveRowRecursive reads it to decide whether
            // top-level rows are matched by name.
            m_ViewMode = GroupBy.Destination;
            ToolbarsEventManager manager = this.tbmMainToolbar.EventManager;
            // The combo box's selection-changed event is switched off while index 2 is set in
            // code, so that setting it raises no group-by change, and it is switched on again
            // straight after.
            manager.SetEnabled(ToolbarEventIds.ComboBoxToolSelectionChanged, false);
            ComboBoxTool cboGroupBy = this.tbmMainToolbar.Tools["cboGroupBy"] as ComboBoxTool;
            cboGroupBy.SelectedIndex = 2;
            manager.SetEnabled(ToolbarEventIds.ComboBoxToolSelectionChanged, true);

            // The member tables are detached and then added again in order from parent to child,
            // because a DataTable can belong to only one DataSet. The relations are added
            // afterwards because each one needs both of its tables in the set.
            m_BatchesDataSet.Reset();
            m_BatchesDataSet.Relations.Clear();
            m_BatchesDataSet.Tables.Clear();
            m_BatchesDataSet.Tables.Add(m_DestinationTable);
            m_BatchesDataSet.Tables.Add(m_BatchTable);
            m_BatchesDataSet.Tables.Add(m_DocumentTable);
            m_BatchesDataSet.Tables.Add(m_PageTable);

            // These three relations chain the tables, so the grid shows band 0 as Destination,
            // band 1 as Batch, band 2 as Document and band 3 as Page. They are linked by
            // DestinationId, BatchId and DocumentId.
            m_BatchesDataSet.Relations.Add("Destination_Batch", m_BatchesDataSet.Tables["Destination"].Columns["DestinationId"], m_BatchesDataSet.Tables["Batch"].Columns["DestinationId"]);
            m_BatchesDataSet.Relations.Add("Batch_Document", m_BatchesDataSet.Tables["Batch"].Columns["BatchId"], m_BatchesDataSet.Tables["Document"].Columns["BatchId"]);
            m_BatchesDataSet.Relations.Add("Document_Page", m_BatchesDataSet.Tables["Document"].Columns["DocumentId"], m_BatchesDataSet.Tables["Page"].Columns["DocumentId"]);
            // The data is filled before the set is bound. The band layout below can only be set
            // after binding, because the bands come from the relations.
            FillData();
            gridMain.DataSource = m_BatchesDataSet;

            // When nothing is active yet, the first destination row is made active and selected,
            // so the detail views have something to show.
            if (gridMain.Rows.Count > 0 && gridMain.ActiveRow == null)
            {
                gridMain.ActiveRow = gridMain.Rows[0];
                gridMain.Selected.Rows.Add(gridMain.ActiveRow);
            }

            // Band 0 holds destinations. Only the name stays visible, it is read-only and no
            // column header is shown.
            gridMain.DisplayLayout.Bands[0].Columns["DestinationId"].Hidden = true;
            gridMain.DisplayLayout.Bands[0].Columns["ReferObject"].Hidden = true;

            gridMain.DisplayLayout.Bands[0].Columns["Name"].Header.Caption = MessageFactory.GetString("Destination");
            gridMain.DisplayLayout.Bands[0].Columns["Name"].MinWidth = 30;
            gridMain.DisplayLayout.Bands[0].Columns["Name"].CellActivation = Activation.NoEdit;
            gridMain.DisplayLayout.Bands[0].ColHeadersVisible = false;
            gridMain.DisplayLayout.Bands[0].Override.AllowRowFiltering = DefaultableBoolean.False;

            // Batch rows are sorted ascending by Status even though that column is hidden. The
            // second argument is the descending flag.
            gridMain.DisplayLayout.Bands[1].SortedColumns.Add("Status", false);
            gridMain.DisplayLayout.Bands[1].Columns["BatchId"].Hidden = true;
            gridMain.DisplayLayout.Bands[1].Columns["ProfileId"].Header.Caption = MessageFactory.GetString("Profile");
            gridMain.DisplayLayout.Bands[1].Columns["ProfileId"].CellActivation = Activation.NoEdit;
            gridMain.DisplayLayout.Bands[1].Columns["DestinationId"].Hidden = true;
            gridMain.DisplayLayout.Bands[1].Columns["Destinations"].Hidden = true;
            gridMain.DisplayLayout.Bands[1].Columns["Name"].Header.Caption = MessageFactory.GetString("TreeView_Batch_Name");
            gridMain.DisplayLayout.Bands[1].Columns["Name"].MinWidth = 30;
            gridMain.DisplayLayout.Bands[1].Columns["Name"].CellActivation = Activation.NoEdit;
            gridMain.DisplayLayout.Bands[1].Columns["Status"].Hidden = true;
            gridMain.DisplayLayout.Bands[1].Columns["ScanDateTime"].Header.Caption = MessageFactory.GetString("TreeView_ScanDateTime");
            gridMain.DisplayLayout.Bands[1].Columns["ScanDateTime"].CellActivation = Activation.NoEdit;
            gridMain.DisplayLayout.Bands[1].Columns["NumOfDoc"].Header.Caption = MessageFactory.GetString("TreeView_Documents");
            gridMain.DisplayLayout.Bands[1].Columns["NumOfDoc"].CellActivation = Activation.NoEdit;
            gridMain.DisplayLayout.Bands[1].Columns["NumOfPage"].Header.Caption = MessageFactory.GetString("TreeView_Pages");
            gridMain.DisplayLayout.Bands[1].Columns["NumOfPage"].CellActivation = Activation.NoEdit;
            gridMain.DisplayLayout.Bands[1].Columns["ReferObject"].Hidden = true;
            gridMain.DisplayLayout.Bands[1].Override.AllowRowFiltering = DefaultableBoolean.False;
            gridMain.DisplayLayout.Bands[1].ColHeadersVisible = true;
            // With headers shown, they appear once per group of sibling batch rows instead of
            // above every row.
            gridMain.DisplayLayout.Bands[1].Override.HeaderPlacement = HeaderPlacement.OncePerGroupedRowIsland;

            // Band 2 holds documents and shows only their read-only name.
            gridMain.DisplayLayout.Bands[2].Columns["DocumentId"].Hidden = true;
            gridMain.DisplayLayout.Bands[2].Columns["BatchId"].Hidden = true;
            gridMain.DisplayLayout.Bands[2].Columns["Name"].Header.Caption = MessageFactory.GetString("TreeView_DocumentName");
            gridMain.DisplayLayout.Bands[2].Columns["Name"].MinWidth = 30;
            gridMain.DisplayLayout.Bands[2].Columns["Name"].CellActivation = Activation.NoEdit;
            gridMain.DisplayLayout.Bands[2].Columns["Status"].Hidden = true;
            gridMain.DisplayLayout.Bands[2].Columns["ReferObject"].Hidden = true;
            gridMain.DisplayLayout.Bands[2].Override.AllowRowFiltering = DefaultableBoolean.False;
            gridMain.DisplayLayout.Bands[2].ColHeadersVisible = false;

            // Band 3 holds pages. The name column is narrowed to 50 and is the only one visible.
            gridMain.DisplayLayout.Bands[3].Columns["PageId"].Hidden = true;
            gridMain.DisplayLayout.Bands[3].Columns["DocumentId"].Hidden = true;
            gridMain.DisplayLayout.Bands[3].Columns["Name"].Width = 50;
            gridMain.DisplayLayout.Bands[3].Columns["Name"].MinWidth = 30;
            gridMain.DisplayLayout.Bands[3].Columns["Name"].CellActivation = Activation.NoEdit;
            gridMain.DisplayLayout.Bands[3].Columns["Status"].Hidden = true;
            gridMain.DisplayLayout.Bands[3].Columns["ReferObject"].Hidden = true;
            gridMain.DisplayLayout.Bands[3].Override.AllowRowFiltering = DefaultableBoolean.False;
            gridMain.DisplayLayout.Bands[3].ColHeadersVisible = false;

        }

        #region Update TreeView
        /// <summary>
        /// Updates the tree view layout display.
        /// </summary>
        private void UpdateTreeViewLayoutDisplay()
        {
            // The expanded rows are saved before FillData rebuilds the grid rows, and restored
            // afterwards by their index path.
            List<RowIndex> expandedRows = new List<RowIndex>();
            expandedRows = StoreExpandedState(gridMain);

            FillData();

            RestoreExpandedState(gridMain, expandedRows);
            // Reselects whatever the caller last put in m_SelectedObject. This is why every caller
            // assigns it before the refresh.
            SetFocusTo(m_SelectedObject);

            if (gridMain.ActiveRow != null)
            {
                // Runs the grid's click handler for the first cell of the active row, with a null
                // sender, so the views that depend on the active row are loaded again.
                ClickCellEventArgs e = new ClickCellEventArgs(gridMain.ActiveRow.Cells[0]);
                gridMain_ClickCell(null, e);
            }
            // The drag flag is reset once the refresh has finished.
            isDrapFromListView = false;

        }

        private void SetFocusTo(object activeObject)
        {
            // The search may leave no row active. In that case the first top-level row is used,
            // and when the grid is empty the selection state is cleared.
            SetActiveRowRecursive(activeObject, gridMain.Rows);

            if (gridMain.Rows.Count > 0 && gridMain.ActiveRow == null)
            {
                gridMain.ActiveRow = gridMain.Rows[0];
            }

            gridMain.Selected.Rows.Clear();
            if (gridMain.ActiveRow != null)
            {
                gridMain.Selected.Rows.Add(gridMain.ActiveRow);
            }
            else
            {
                // With no rows at all, the selected object and both list views are emptied, so no
                // stale data stays on screen.
                m_SelectedObject = null;
                lvTagData.Items.Clear();
                lvwDetail.Items.Clear();
            }

            // The toolbar is updated last so that it reflects the final selection.
            UpdateToolbarControls();
        }

        private void SetActiveRowRecursive(object activeObject, Infragistics.Win.UltraWinGrid.RowsCollection rows)
        {
            DataRowView rowView;
            foreach (UltraGridRow row in rows)
            {
                rowView = row.ListObject as DataRowView;
                // In destination mode a top-level row is matched by comparing its Name text with
                // activeObject.ToString(). Every other row is matched by Equals on its
                // ReferObject.
                if (m_ViewMode == GroupBy.Destination && row.Band.Index == 0 && activeObject != null)
                {
                    if (rowView["Name"].ToString() == activeObject.ToString())
                    {
                        gridMain.ActiveRow = row;
                        break;
                    }
                }
                else if (rowView["ReferObject"].Equals(activeObject))
                {
                    gridMain.ActiveRow = row;
                    break;
                }
                // The search goes only into the first child band of each row, which is the single
                // child relation each level has.
                if (row.HasChild())
                {
                    SetActiveRowRecursive(activeObject, row.ChildBands[0].Rows);
                }
            }
        }
        #endregion Update TreeView

        #region Clear Displayed Data

        /// <summary>
        /// Clears the displayed thumbnail images data.
        /// </summary>
        private void ClearThumbnailImagesData()
        {
            // After the items are cleared, a full collection is forced and the call waits for
            // pending finalizers, so that objects released by the cleared thumbnails are reclaimed
            // before returning.
            lvwDetail.Items.Clear();
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        #endregion Clear Displayed Data

        #region Defer Export Folder

        /// <summary>
        /// Determines whether exported folder is Valid.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if [is export deferred folder valid]; otherwise, <c>false</c>.
        /// </returns>
        private Boolean IsExportDeferredFolderValid()
        {
            // Returns true only when the configured folder is neither null nor empty and the
            // directory exists on disk.
            if (String.IsNullOrEmpty(DbScannerHelper.DeferredExportFolder))
            {
                return false;
            }
            if (Directory.Exists(DbScannerHelper.DeferredExportFolder))
            {
                return true;
            }
            return false;
        }
        #endregion Defer Export Folder

        #region Cursor

        /// <summary>
        /// Gets the cursor.
        /// </summary>
        /// <param name="dragOperationType">Type of the drag operation.</param>
        /// <returns></returns>
        private Cursor GetCursor(string dragOperationType)
        {
            System.IO.Stream cursorStream = null;
            Type type = this.GetType();
            // Index 0 holds the copy cursor and index 1 holds the move cursor.
            dragCursors = new Cursor[2];
            switch (dragOperationType)
            {
                case "Copy":
                    if (dragCursors[0] == null)
                    {
                        // The cursor is built from embedded resource bytes through a memory
                        // stream, which is closed once the Cursor has been constructed.
                        cursorStream = new MemoryStream(Resources.DragCopy);
                        dragCursors[0] = new Cursor(cursorStream);
                        cursorStream.Close();
                    }
                    return dragCursors[0];

                case "Move":
                    if (dragCursors[1] == null)
                    {
                        cursorStream = new MemoryStream(Resources.DragMove);
                        dragCursors[1] = new Cursor(cursorStream);
                        cursorStream.Close();
                    }
                    return dragCursors[1];
            }
            // Any operation name other than "Copy" or "Move" gives null.
            return null;
        }
        #endregion Cursor

        #region ExpandedState
        /// <summary>
        /// Restores the expanded state.
        /// </summary>
        /// <param name="ultraGrid">The ultra grid.</param>
        /// <param name="_expandedRows">The expanded rows.</param>
        private void RestoreExpandedState(UltraGrid ultraGrid, List<RowIndex> _expandedRows)
        {
            RowsCollection rows = ultraGrid.Rows;
            // Walks the new rows from the top level and expands each one whose index appears in
            // the saved list at the same depth.
            RestoreExpandedStateRecursive(_expandedRows, rows);
        }

        private void RestoreExpandedStateRecursive(List<RowIndex> rowIndexes, RowsCollection rows)
        {
            RowIndex unitRow;
            foreach (UltraGridRow row in rows)
            {
                // A row is matched by its position only. For example, a saved entry with index 2
                // and one child with index 0 expands the third top-level row and then the first
                // row under it. Rows that are not in the list keep their current state.
                unitRow = GetRowIndexFromExpandedList(rowIndexes, row);
                if (unitRow != null)
                {
                    row.Expanded = true;
                    if (row.ChildBands.Count > 0)
                    {
                        // Each matched row passes only its own saved children to the next level,
                        // so indexes are compared within one parent at a time.
                        RestoreExpandedStateRecursive(unitRow.ChildIndexes, row.ChildBands[0].Rows);
                    }
                }
            }
        }

        private List<RowIndex> StoreExpandedState(UltraGrid ultraGrid)
        {
            // Builds a tree of RowIndex entries that mirrors the expanded rows, starting at level
            // 0.
            int level = 0;
            RowsCollection rows = ultraGrid.Rows;
            List<RowIndex> _expandedRows = new List<RowIndex>();
            StoreExpandedStateRecursive(_expandedRows, level, rows);
            return _expandedRows;
        }

        private void StoreExpandedStateRecursive(List<RowIndex> _expandedRows, int level, RowsCollection rows)
        {
            if (_expandedRows == null || rows == null)
            {
                return;
            }

            List<RowIndex> childIndexes;
            RowIndex _expandIndex;
            foreach (UltraGridRow row in rows)
            {
                // Only rows that are both expanded and have child bands are recorded. An expanded
                // row whose children are all collapsed is still recorded, with an empty child
                // list.
                if (row != null && row.Expanded)
                {
                    try
                    {
                        if ((row.ChildBands != null) && (row.ChildBands.Count > 0))
                        {
                            childIndexes = new List<RowIndex>();
                            // The children are collected before the entry is created, so each
                            // entry carries its whole expanded subtree.
                            StoreExpandedStateRecursive(childIndexes, level + 1, row.ChildBands[0].Rows);
                            _expandIndex = new RowIndex(level, row.Index, childIndexes);
                            _expandedRows.Add(_expandIndex);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure on one row is shown to the user and the walk goes on with the
                        // next row.
                        MessageBox.Show(ex.Message);
                    }
                }
            }

        }

        private RowIndex GetRowIndexFromExpandedList(List<RowIndex> rowIndexes, UltraGridRow row)
        {
            // Returns the first entry with the same row index, or null when there is none, which
            // RestoreExpandedStateRecursive treats as "leave collapsed".
            return rowIndexes.Find(delegate(RowIndex rowIndex)
            {
                return row.Index == rowIndex.Index;
            });
        }

        #endregion Expanded State

        #region Drag And Drop

        /// <summary>
        /// Moves the dragged objects onto the drop object.
        /// </summary>
        /// <param name="drapObjs">The dragged objects.</param>
        /// <param name="dropObj">The drop obj.</param>
        /// <param name="destinationId">The destination id.</param>
        private void DragAndDrop(List<object> drapObjs, object dropObj, string destinationId)
        {
            WaitCursorEnabled(true);
            // The thumbnails are cleared up front, so both outcomes below must fill them again: a
            // move through a full refresh, and no move through FillThumbnailImagesData.
            ClearThumbnailImagesData();
            Boolean isMoved = false;
            Batch dropBatch = dropObj as Batch;
            Document dropDocument = dropObj as Document;
            Page dropPage = dropObj as Page;

            // The kind of drop target decides the operation. A batch takes documents, a document
            // or a page takes pages, and any other target changes nothing.
            if (dropBatch != null)
            {
                // For a batch target, whether anything was moved depends on the helper's result.
                if (DbScannerHelper.MoveDocumentsToBatch(drapObjs, dropBatch, m_ViewMode, destinationId))
                {
                    isMoved = true;
                }
            }
            else if (dropDocument != null)
            {
                // For a document target, the user is asked before a source document that would be
                // left with no pages is deleted. Answering No cancels the whole move.
                Document deleteDocument = GetDeleteDocument(drapObjs, dropObj);
                if (deleteDocument != null)
                {
                    DialogResult result = MessageBox.Show(String.Format(MessageFactory.GetString("Delete_Document_Confirm"), deleteDocument.Name), "DbScanner", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
                    if (result == DialogResult.Yes)
                    {
                        isMoved = true;
                        // The emptied document leaves its batch before the move writes the batch.
                        deleteDocument.ParentBatch.Documents.Remove(deleteDocument);
                        DbScannerHelper.MovePagesToDocument(drapObjs, dropDocument);
                    }
                }
                else
                {
                    isMoved = true;
                    DbScannerHelper.MovePagesToDocument(drapObjs, dropDocument);
                }
            }
            else if (dropPage != null)
            {
                // For a page target, the move always counts as done.
                isMoved = true;
                DbScannerHelper.MovePagesToPage(drapObjs, dropPage);
            }

            if (isMoved)
            {
                // The drop target becomes the object to reselect after the refresh.
                m_SelectedObject = dropObj;
                UpdateTreeViewLayoutDisplay();
            }
            else
            {
                FillThumbnailImagesData(m_ViewMode);
            }
            WaitCursorEnabled(false);
        }

        #endregion Drag And Drop

        #region Restructuring Pages

        /// <summary>
        /// Rebuilds the active batch or document from the order of the thumbnails.
        /// </summary>
        private void RestructuringPages()
        {
            if (gridMain.ActiveRow == null)
            {
                return;
            }

            // The active row's ReferObject decides the mode. For a document, its pages are
            // reordered. For a batch, both its documents and its pages are rebuilt.
            object activeObject = ((DataRowView)gridMain.ActiveRow.ListObject)["ReferObject"];
            Batch batch = activeObject as Batch;
            Document document = activeObject as Document;
            Page page;
            Document itemDocument, currentDocument;
            List<Document> originalDocuments;
            Document newDocument;

            if (document != null)
            {
                // The page list is rebuilt in thumbnail order. The Contains check keeps a page
                // that is listed twice from being added a second time.
                document.Pages.Clear();
                page = null;
                foreach (UltraListViewItem item in lvwDetail.Items)
                {
                    page = item.SubItems[0].Value as Page;
                    if (!document.Pages.Contains(page))
                    {
                        document.Pages.Add(page);
                    }
                }
                // Pages belong to the batch file, so the parent batch is written.
                DbScannerHelper.WriteBatch(document.ParentBatch);
            }

            if (batch != null)
            {
                page = null;
                itemDocument = null;
                currentDocument = null;
                originalDocuments = new List<Document>();
                // The old documents are copied before the batch is cleared, so that a generated
                // name can be checked against them.
                originalDocuments.AddRange(batch.Documents);
                batch.Documents.Clear();

                // The thumbnails hold documents followed by their pages. A document item becomes
                // the current document, and its pages are cleared so that it takes only the pages
                // that come after it.
                foreach (UltraListViewItem item in lvwDetail.Items)
                {
                    itemDocument = item.SubItems[0].Value as Document;
                    page = item.SubItems[0].Value as Page;
                    if (itemDocument != null)
                    {
                        itemDocument.ParentBatch = batch;
                        batch.Documents.Add(itemDocument);
                        currentDocument = itemDocument;
                        currentDocument.Pages.Clear();
                    }
                    else if (page != null)
                    {
                        if (currentDocument != null)
                        {
                            if (!currentDocument.Pages.Contains(page))
                            {
                                page.ParentDocument = currentDocument;
                                currentDocument.Pages.Add(page);
                            }
                        }
                        else
                        {
                            // Pages that come before any document item go into one new document
                            // created on first need. For example, the items P1, P2, D1, P3 give a
                            // new document with P1 and P2, then D1 with P3.
                            newDocument = new Document(batch);
                            CreateNewDocument(ref batch, ref newDocument, "", page.ImportFileName);
                            newDocument.Name = DbScannerHelper.GenerateDocumentName(originalDocuments, "NEW DOC");
                            batch.Documents.Add(newDocument);
                            currentDocument = newDocument;
                            if (!currentDocument.Pages.Contains(page))
                            {
                                page.ParentDocument = currentDocument;
                                currentDocument.Pages.Add(page);
                            }
                        }
                    }
                }

                // Documents left without pages are removed. The walk goes backwards so that each
                // removal does not shift entries that have not been visited yet.
                for (int index = batch.Documents.Count - 1; index >= 0; index--)
                {
                    if (batch.Documents[index].Pages.Count == 0)
                    {
                        batch.Documents.Remove(batch.Documents[index]);
                    }
                }
                DbScannerHelper.WriteBatch(batch);
            }

            // The active object is reselected after the refresh.
            m_SelectedObject = activeObject;
            UpdateTreeViewLayoutDisplay();
        }

        /// <summary>
        /// Rebuilds the active batch or document after pages are dropped on a page.
        /// </summary>
        /// <param name="dropObj">The drop obj.</param>
        /// <param name="dragObjs">The dragged objects.</param>
        private void RestructuringPages(object dropObj, List<object> dragObjs)
        {
            Page dropPage = dropObj as Page;
            // This overload applies only to a drop onto a page and only when a row is active.
            // Otherwise nothing changes and there is no refresh.
            if (gridMain.ActiveRow == null || dropPage == null)
            {
                return;
            }

            object activeObject = ((DataRowView)gridMain.ActiveRow.ListObject)["ReferObject"];
            Batch batch = activeObject as Batch;
            Document document = activeObject as Document;
            Page page = null;
            Document nextDocument, currentDocument;

            // When a document is active, its pages are rebuilt in thumbnail order, as in the
            // overload without parameters.
            if (document != null)
            {
                document.Pages.Clear();
                foreach (UltraListViewItem item in lvwDetail.Items)
                {
                    page = item.SubItems[0].Value as Page;
                    if (!document.Pages.Contains(page))
                    {
                        document.Pages.Add(page);
                    }
                }
                DbScannerHelper.WriteBatch(document.ParentBatch);
            }

            if (batch != null && lvwDetail.Items.Count > 0)
            {
                // The dragged pages are given the target page's document first, so the walk below
                // keeps them in that document. For example, dropping B2 beside A2 in the order A1
                // A2 B2 B1 gives A with A1, A2 and B2, then B with B1.
                foreach (Page dragPage in dragObjs)
                {
                    dragPage.ParentDocument = dropPage.ParentDocument;
                }

                nextDocument = null;
                // The batch is rebuilt by walking the thumbnails in order and starting a new
                // document whenever the parent document changes between neighbours. For pages A1
                // A2 B1 A3, documents A, B and A are met in that order. A is not cleared when it is
                // met a second time, so A ends up holding A1, A2 and A3.
                currentDocument = (lvwDetail.Items[0].SubItems[0].Value as Page).ParentDocument;
                currentDocument.Pages.Clear();
                batch.Documents.Clear();
                currentDocument.ParentBatch = batch;
                batch.Documents.Add(currentDocument);

                for (int index = 0; index < lvwDetail.Items.Count; index++)
                {
                    page = lvwDetail.Items[index].SubItems[0].Value as Page;
                    if (!currentDocument.Pages.Contains(page))
                    {
                        currentDocument.Pages.Add(page);
                    }

                    // For the last item, the next document is taken from that same item, so no new
                    // document is started after it.
                    if (index < lvwDetail.Items.Count - 1)
                    {
                        nextDocument = (lvwDetail.Items[index + 1].SubItems[0].Value as Page).ParentDocument;
                    }
                    else
                    {
                        nextDocument = (lvwDetail.Items[index].SubItems[0].Value as Page).ParentDocument;
                    }

                    // A document that is met again after a different one keeps its pages and is
                    // not added to the batch a second time.
                    if (!currentDocument.Equals(nextDocument))
                    {
                        currentDocument = nextDocument;
                        if (!batch.Documents.Contains(currentDocument))
                        {
                            currentDocument.Pages.Clear();
                            currentDocument.ParentBatch = batch;
                            batch.Documents.Add(currentDocument);
                        }
                    }
                }

                // Documents that received no pages are removed from back to front before the batch
                // is saved.
                for (int index = batch.Documents.Count - 1; index >= 0; index--)
                {
                    if (batch.Documents[index].Pages.Count == 0)
                    {
                        batch.Documents.Remove(batch.Documents[index]);
                    }
                }
                DbScannerHelper.WriteBatch(batch);
            }

            // As in the other overload, the active object is reselected after the refresh.
            m_SelectedObject = activeObject;
            UpdateTreeViewLayoutDisplay();
        }

        #endregion Restructuring Pages

        #region Get Delete Document

        /// <summary>
        /// Gets the delete document.
        /// </summary>
        /// <param name="movingObjects">The moving objects.</param>
        /// <param name="dropObj">The drop obj.</param>
        /// <returns></returns>
        private Document GetDeleteDocument(List<object> movingObjects, object dropObj)
        {
            Document deleteDocument = null;
            Document dropDocument = dropObj as Document;
            Page dropPage = dropObj as Page;
            Page page;
            Boolean scanningDoc;

            // Only moving objects that are pages are checked. Other objects are skipped.
            foreach (object movingObj in movingObjects)
            {
                page = movingObj as Page;
                if (page != null)
                {
                    // A page's parent document counts as emptied only when every one of its pages
                    // is among the moving objects.
                    scanningDoc = true;
                    foreach (Page pg in page.ParentDocument.Pages)
                    {
                        if (!movingObjects.Contains(pg))
                        {
                            scanningDoc = false;
                            break;
                        }
                    }
                    if (scanningDoc)
                    {
                        // An emptied document is returned only when the drop goes to a different
                        // document. For example, dragging both pages of C onto a page of D returns
                        // C, while dropping them onto C's own page returns null. A target that is
                        // neither a page nor a document also gives null.
                        if ((dropPage != null && !page.ParentDocument.Equals(dropPage.ParentDocument))
                            || (dropDocument != null && !page.ParentDocument.Equals(dropDocument)))
                        {
                            deleteDocument = page.ParentDocument;
                            break;
                        }
                    }
                }
            }

            return deleteDocument;
        }

        #endregion Get Delete Document

        #region Tag Validation

        /// <summary>
        /// Determines whether any selected batch can still be validated.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if a selected batch is not yet validated; otherwise, <c>false</c>.
        /// </returns>
        protected bool AllowTagValidation()
        {
            // Returns false when the grid has no rows or no selected rows.
            if (gridMain.Rows == null)
            {
                return false;
            }
            if (gridMain.Rows.Count < 1)
            {
                return false;
            }

            List<object> selectedObjects = new List<object>();
            DataRowView rowView;
            // Each selected row's ReferObject is collected whatever band the row belongs to.
            foreach (UltraGridRow row in gridMain.Selected.Rows)
            {
                rowView = row.ListObject as DataRowView;
                selectedObjects.Add(rowView["ReferObject"]);
            }
            if (selectedObjects.Count < 1)
            {
                return false;
            }

            Batch batch;
            object selectedObject;
            int index = 0;
            // Each object is mapped to its batch: a document through ParentBatch, and a page
            // through its document. Any other object is dropped.
            while (index < selectedObjects.Count)
            {
                selectedObject = selectedObjects[index];
                if (selectedObject is Batch)
                {
                    batch = (Batch)selectedObject;
                }
                else if (selectedObject is Document)
                {
                    batch = ((Document)selectedObject).ParentBatch;
                }
                else if (selectedObject is Page)
                {
                    batch = ((Page)selectedObject).ParentDocument.ParentBatch;
                }
                else
                {
                    selectedObjects.Remove(selectedObject);
                    continue;
                }

                // Items whose batch is already validated are removed. The index moves forward only
                // when an item is kept, because Remove shifts the later items down.
                if (batch.State == BatchState.Validated)
                {
                    selectedObjects.Remove(selectedObject);
                }
                else
                {
                    index++;
                }
            }

            // The result is true when at least one selected item belongs to a batch that is not
            // validated. For example, a page from a validated batch together with a document from
            // an open batch gives true.
            if (selectedObjects.Count < 1)
            {
                return false;
            }
            return true;
        }

        #endregion Tag Validation
    }
}
