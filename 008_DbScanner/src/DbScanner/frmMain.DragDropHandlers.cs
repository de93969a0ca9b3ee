/*
 * Drag-and-drop between a list view and a grid on the main form is handled by nested classes of a
 * partial form class, which plug into the DragDropManager source and target interfaces. The list
 * view source packs its selected items into the drag data and sets the form's isDrapFromListView
 * flag while the drag runs. The grid target reads that flag to decide whether the drag data holds
 * list view items or grid rows, checks which parent and child object pairs may be dropped, and
 * hands accepted drops to DragAndDrop. The list view target reorders its own items in place and
 * then calls RestructuringPages. The flag is cleared on every drop, so the next drag starts from
 * grid rows unless the list view source sets it again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DbScanner.BusinessEntities;
using DbScanner.Helpers;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using BE = DbScanner.BusinessEntities;
using System.Data;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using COA.Globalization;
using Infragistics.Win.UltraWinDock.AutoHide;

namespace DbScanner
{
    public partial class frmMain : BaseForm
    {

        /// <summary>
        /// Drag source for an UltraListView: the dragged data is the array of selected items, not
        /// their values, so drop targets read each item's first sub-item value themselves.
        /// </summary>
        class WinListViewDragSource : DragDropManager.IDragSource
        {

            /// <summary>
            /// Gives access to the form-wide isDrapFromListView flag, which this source sets while
            /// a drag is in progress.
            /// </summary>
            private frmMain _mainForm;
            private UltraListView _listView;
            /// <summary>
            /// Both cursors may be null when the two-argument constructor is used; the properties
            /// below return whatever was stored.
            /// </summary>
            private Cursor _dragMoveCursor;
            private Cursor _dragCopyCursor;


            public WinListViewDragSource(frmMain mainForm, UltraListView listView)
                : this(mainForm, listView, null, null) { }


            /// <summary>
            /// The list view is required and throws ArgumentNullException when missing, but
            /// mainForm is not checked, and OnDragOperationContinuing dereferences it.
            /// </summary>
            public WinListViewDragSource(frmMain mainForm, UltraListView listView, Cursor dragMoveCursor, Cursor dragCopyCursor)
            {
                if (null == listView)
                    throw new ArgumentNullException("listView");

                _listView = listView;
                _dragMoveCursor = dragMoveCursor;
                _dragCopyCursor = dragCopyCursor;
                _mainForm = mainForm;
            }


            #region IDragSource implementation

            Infragistics.Win.UltraControlBase DragDropManager.IDragSource.Control
            {
                get { return _listView; }
            }


            Cursor DragDropManager.IDragSource.DragMoveCursor
            {
                get { return _dragMoveCursor; }
            }


            Cursor DragDropManager.IDragSource.DragCopyCursor
            {
                get { return _dragCopyCursor; }
            }


            Type DragDropManager.IDragSource.HitTestElementType
            {
                // Hit testing on the item UI element type means a drag can only start from an
                // item, not from empty space or headers.
                get { return typeof(UltraListViewItemUIElement); }
            }


            void DragDropManager.IDragSource.OnDragOperationStarting(DragDropManager.DragOperationStartingInfo info)
            {
                // this method provides us with an opportunity to alter the data before the
                // drag operation actually begins on the item being dragged via codeing below we are changing the
                // data to be the ultralistviewitems thus when they are dropped somewhere then the drop target can
                // pick up that info if it makes sense to transfer the items that are being dropped

                UltraListView listView = _listView;
                // The selection is copied into a fixed array at drag start, so later selection
                // changes do not alter what is dropped; targets fetch it back with
                // GetData(typeof(UltraListViewItem[])).
                UltraListViewSelectedItemsCollection selectedItems = listView.SelectedItems;
                UltraListViewItem[] items = new UltraListViewItem[selectedItems.Count];
                selectedItems.CopyTo(items, 0);
                info.Data = items;

                // In order to prevent our misleading the user as to what elements will
                // be effected, we're going to explicit hide the elements we don't
                // want to contribute to the drag image.
                info.DragImageElements = GetDragImageElements(listView.View, items);
            }


            /// <summary>
            /// Returns null for a null or empty item array; otherwise it returns the UI elements
            /// that make up the drag image, so only the dragged parts of each item are drawn.
            /// </summary>
            private static Infragistics.Win.UIElement[] GetDragImageElements(UltraListViewStyle view, UltraListViewItem[] items)
            {
                if (null == items || 0 == items.Length)
                    return null;

                // Capacity is twice the item count in Details view because each item adds two
                // elements there, and one element per item in other views.
                ArrayList uielements = new ArrayList(view == UltraListViewStyle.Details ? items.Length * 2 : items.Length);

                for (int i = 0; i < items.Length; i++)
                {
                    UltraListViewItemUIElement uielement = items[i].UIElement;

                    // Items with no UI element are left out of the drag image, so the returned
                    // array can be shorter than the item array.
                    if (null != uielement)
                    {
                        switch (view)
                        {
                            // In Details view only the image and the main text area are used, so
                            // the other sub-item columns of the row do not appear in the drag
                            // image.
                            case UltraListViewStyle.Details:
                                {
                                    uielements.Add(uielement.GetDescendant(typeof(UltraListViewImageUIElement)));
                                    uielements.Add(uielement.GetDescendant(typeof(UltraListViewMainItemTextAreaUIElement)));
                                    break;
                                }
                            default:
                                {
                                    uielements.Add(uielement);
                                    break;
                                }
                        }
                    }
                }

                return (uielements.ToArray(typeof(Infragistics.Win.UIElement)) as Infragistics.Win.UIElement[]);
            }


            void DragDropManager.IDragSource.OnDragOperationContinuing(DragDropManager.DragOperationContinuingInfo info)
            {
                // this method provides us with an opportunity to modify the rendering
                // of the drag image themselves as the drag operation is progressing.
                _mainForm.isDrapFromListView = true;
            }


            void DragDropManager.IDragSource.OnDragOperationCompleting(DragDropManager.DragOperationCompletingInfo info)
            {
            }

            #endregion
        }




        /// <summary>
        /// Drop target for the main grid: rows carry their business object in the "ReferObject"
        /// column of the bound DataRowView, and both the row under the cursor and the dragged rows
        /// are resolved through that column.
        /// </summary>
        class WinGridViewDropTarget : DragDropManager.IDropTarget
        {


            private frmMain _mainForm;
            private UltraGrid _gridView;


            public WinGridViewDropTarget(frmMain mainform, UltraGrid gridView)
            {
                if (null == gridView)
                    throw new ArgumentNullException("gridView");

                _gridView = gridView;
                _mainForm = mainform;
            }


            #region IDropTarget implementation

            Infragistics.Win.UltraControlBase DragDropManager.IDropTarget.Control
            {
                get { return _gridView; }
            }


            /// <summary>
            /// DragOver only sets the drag effect; DragDrop collects the dragged objects and the
            /// parent object under the cursor and passes them to the form. Other notifications are
            /// ignored.
            /// </summary>
            void DragDropManager.IDropTarget.OnDropTargetNotify(DragDropManager.DropTargetNotifyInfo info)
            {
                switch (info.DropTargetNotification)
                {
                    case DragDropManager.DropTargetNotification.DragOver:
                        SetDragDropEffects(info);
                        break;

                    case DragDropManager.DropTargetNotification.DragDrop:

                        // The screen point is converted to grid client coordinates, and the row is
                        // found through the element's context so that dropping on any cell of a
                        // row resolves to that row.
                        Infragistics.Win.UIElement element = _gridView.DisplayLayout.UIElement.ElementFromPoint(_gridView.PointToClient(info.Point));

                        UltraGridRow ParentRow = element.GetContext(typeof(UltraGridRow), true) as UltraGridRow;

                        // Dropping outside any row does nothing except clear the list view flag
                        // further down.
                        if (ParentRow != null)
                        {

                            List<Object> items = new List<object>();
                            Object ParentObject = ((DataRowView)ParentRow.ListObject)["ReferObject"];

                            // getting extra info for batch parent row so can check destination code
                            string batchOrder = string.Empty;

                            // Only a Batch parent supplies a DestinationId; for Document or Page
                            // parents batchOrder stays an empty string.
                            if (ParentObject is BE.Batch)
                            {
                                batchOrder = ((DataRowView)ParentRow.ListObject)["DestinationId"].ToString();
                            }

                            System.Windows.Forms.IDataObject data = info.Data;

                            // The flag, not the data format, decides how to read the data: list
                            // view drags give the first sub-item values, while grid drags give the
                            // ReferObject of each selected row.
                            if(_mainForm.isDrapFromListView)
                            {
                                 UltraListViewItem[] selectedItems = data.GetData(typeof(UltraListViewItem[])) as UltraListViewItem[];
                                foreach (UltraListViewItem ultralistviewItem in selectedItems)
                                {
                                    items.Add(ultralistviewItem.SubItems[0].Value);
                                }
                            }
                            else
                            {
                            SelectedRowsCollection selectedRows = (SelectedRowsCollection)data.GetData(typeof(SelectedRowsCollection));

                            foreach (UltraGridRow ultraGripRow in selectedRows)
                            {
                                  items.Add(((DataRowView)ultraGripRow.ListObject)["ReferObject"]);
                                }

                            }

                            // The flag is cleared before DragAndDrop runs, so any drag started
                            // during or after that call begins with the flag false.
                            _mainForm.isDrapFromListView = false;

                            _mainForm.DragAndDrop(items, ParentObject, batchOrder);
                        }

                        _mainForm.isDrapFromListView = false;
                        break;
                    default:
                        break;
                }
            }

            /// <summary>
            /// Decides Copy (Ctrl held), Move or None for the row under the cursor. Any exception
            /// thrown while resolving rows, data or parents falls into the catch and gives None.
            /// </summary>
            private void SetDragDropEffects(DragDropManager.DropTargetNotifyInfo info)
            {
                try
                {
                    Infragistics.Win.UIElement element = _gridView.DisplayLayout.UIElement.ElementFromPoint(_gridView.PointToClient(info.Point));
                    UltraGridRow ParentRow = element.GetContext(typeof(UltraGridRow), true) as UltraGridRow;

                    if (ParentRow != null)
                    {
                        // Both formats are requested; the one that is not present comes back null,
                        // and the isDrapFromListView flag decides which one is used below.
                        SelectedRowsCollection selectedRows = (SelectedRowsCollection)info.Data.GetData(typeof(SelectedRowsCollection));
                        UltraListViewItem[] selectedItems = info.Data.GetData(typeof(UltraListViewItem[])) as UltraListViewItem[];

                        if (selectedItems != null)
                        {
                            // A list view drag is refused unless every dragged value has the same
                            // runtime type. The pairwise loop compares each item with every later
                            // one, so a mix such as one Page and one Document gives None.
                            if (_mainForm.isDrapFromListView)
                            {
                                for (int i = 0; i < selectedItems.Length; i++)
                                {
                                    for (int j = i + 1; j < selectedItems.Length; j++)
                                    {
                                        if (selectedItems[i].SubItems[0].Value.GetType() != selectedItems[j].SubItems[0].Value.GetType())
                                        {
                                            info.Effect = DragDropEffects.None;
                                            return;
                                        }
                                    }
                                }
                            }
                       
                        }

                        Object ParentObject = ((DataRowView)ParentRow.ListObject)["ReferObject"];

                        // Only the first dragged object is checked against the target. With three
                        // pages dragged, the page in position 0 decides the effect, and the type
                        // check above makes the rest match it.
                        Object DragingObject = _mainForm.isDrapFromListView ? selectedItems[0].SubItems[0].Value : ((DataRowView)selectedRows[0].ListObject)["ReferObject"];
                      
                        if (DragingObject == null)
                        {
                            info.Effect = DragDropEffects.None;
                            return;
                        }
                        

                        Document draDocument = DragingObject as Document;
                        Page dragPage = DragingObject as Page;

                        Batch ParentBatch = ParentObject as Batch;
                        Document ParentDocument = ParentObject as Document;
                        Page ParentPage = ParentObject as Page;

                        /// if group mode is batch or profile
                        if (_mainForm.m_ViewMode == GroupBy.Batch || _mainForm.m_ViewMode == GroupBy.Profile)
                        {
                            /// drop target is a batch
                            if ((draDocument != null && ParentBatch != null &&
                            draDocument.ParentBatch.Name != ParentBatch.Name)//// and the batch name and document are not the same.
                            ||

                            (dragPage != null && ParentDocument != null) ||/// at the same time, if the drop target is a Document and the source is Page,
                            
                            (dragPage != null && ParentPage != null && dragPage.ParentDocument.Name == ParentPage.ParentDocument.Name 
                            && dragPage.ParentDocument.ParentBatch.Name == ParentPage.ParentDocument.ParentBatch.Name))///// or the drop target is the page in the same document.  
                            {
                                // Holding Ctrl asks for a copy; otherwise the drop is a move.
                                info.Effect = info.IsControlKeyPressed ? DragDropEffects.Copy : DragDropEffects.Move;
                            }
                            else
                            {
                                info.Effect = DragDropEffects.None;
                            }
                        }
                        /// group mode by destination code
                        else if (_mainForm.m_ViewMode == GroupBy.Destination)
                        {
                            if (
                                (draDocument != null && ParentBatch != null) || //// if the drop target is a batch and souce is document

                                (dragPage != null && ParentDocument != null) ||// or if the drop target is the document and the source is page,

                                (dragPage != null && ParentPage != null && dragPage.ParentDocument.Name == ParentPage.ParentDocument.Name
                            && dragPage.ParentDocument.ParentBatch.Name == ParentPage.ParentDocument.ParentBatch.Name))
                            {
                                info.Effect = info.IsControlKeyPressed ? DragDropEffects.Copy : DragDropEffects.Move;
                            }
                            else
                            {
                                info.Effect = DragDropEffects.None;
                            }
                        }
                    }
                    else
                    {
                        // Hovering over empty grid space, with no row under the cursor, refuses
                        // the drop.
                        info.Effect = DragDropEffects.None;
                    }
                }
                catch
                {
                    info.Effect = DragDropEffects.None;
                }

            }

           #endregion
        }

        /// <summary>
        /// Drop target that lets list view items be reordered within the same list view. Dropped
        /// items are inserted directly after the item under the cursor, and the form is then told
        /// to restructure pages to match.
        /// </summary>
        class WinListViewDropTarget : DragDropManager.IDropTarget
        {

            private frmMain _mainForm;
            private UltraListView _listView;


            public WinListViewDropTarget(frmMain mainform, UltraListView listView)
            {
                if (null == listView)
                    throw new ArgumentNullException("listView");

                _listView = listView;
                _mainForm = mainform;
            }


            #region IDropTarget implementation

            Infragistics.Win.UltraControlBase DragDropManager.IDropTarget.Control
            {
                get { return _listView; }
            }


            /// <summary>
            /// DragOver accepts only list view drags over an item; DragDrop rebuilds the item
            /// order. Other notifications fall through the switch and are ignored.
            /// </summary>
            void DragDropManager.IDropTarget.OnDropTargetNotify(DragDropManager.DropTargetNotifyInfo info)
            {
                switch (info.DropTargetNotification)
                {
                    case DragDropManager.DropTargetNotification.DragOver:

                        System.Windows.Forms.IDataObject data = info.Data;

                        if (data != null)
                        {
                            UltraListViewItem[] draggedItems = data.GetData(typeof(UltraListViewItem[])) as UltraListViewItem[];

                            // When the data holds no list view items, or the flag shows the drag
                            // came from elsewhere, the handler breaks without setting an effect,
                            // so whatever effect was already in place is kept.
                            if (draggedItems != null && _mainForm.isDrapFromListView)
                            {

                                for (int i = 0; i < draggedItems.Length; i++)
                                {
                                    for (int j = i + 1; j < draggedItems.Length; j++)
                                    {
                                        // Same rule as the grid target: all dragged values must
                                        // share one runtime type, or the drop is refused.
                                        if (draggedItems[i].SubItems[0].Value.GetType() != draggedItems[j].SubItems[0].Value.GetType())
                                        {
                                            info.Effect = DragDropEffects.None;
                                            return;
                                        }
                                    }
                                }

                                UltraListViewItem item = _listView.ItemFromPoint(_listView.PointToClient(info.Point));
                                if (item != null)
                                {

                                    Page page = item.SubItems[0].Value as Page;

                                    if (page != null)
                                    {
                                        // When front and back sides are shown, a two-sided page's
                                        // item whose text contains "F" refuses the drop, so
                                        // nothing can be placed after it and split it from the
                                        // item that follows.
                                        if (_mainForm.isDisplayFrontAndBackSide)
                                        {
                                            if (page.Sides == 2 && item.Text.Contains("F"))
                                            {
                                                info.Effect = DragDropEffects.None;
                                                return;
                                            }
                                        }
                                    }

                                    // Any other item under the cursor, including items whose value
                                    // is not a Page, accepts a move; copy is never offered here.
                                    info.Effect = DragDropEffects.Move;
                                    return;
                                }
                            }
                        }
                        else
                        {
                            // Null data refuses the drop. If no item is under the cursor, the case
                            // breaks without setting an effect.
                            info.Effect = DragDropEffects.None;
                            return;
                        }
                        
                        break;

                    case DragDropManager.DropTargetNotification.DragDrop:
                            {
                            // The flag is cleared on entry, before any early return, so a
                            // cancelled or no-op drop still resets the shared state.
                            _mainForm.isDrapFromListView = false;
                            bool IsPromay = true;
                            data = info.Data;

                            if (data != null)
                            {
                                UltraListViewItem[] draggedItems = data.GetData(typeof(UltraListViewItem[])) as UltraListViewItem[];
                                UltraListViewItem dropOnItem = _listView.ItemFromPoint(_listView.PointToClient(info.Point));

                                if (draggedItems != null && dropOnItem != null)
                                {
                                    // A single item dropped on itself, or on the item just above
                                    // it, would end up where it already is. For example, an item
                                    // at index 3 dropped on the item at index 2 returns without
                                    // any change.
                                    if (draggedItems.Length == 1)
                                    {
                                        if (draggedItems[0].Index == dropOnItem.Index ||
                                            draggedItems[0].Index == dropOnItem.Index + 1)
                                            return;
                                    }

                                    // tempItems is the block of list items to move, in the order
                                    // they were dragged; dataItems holds their underlying values
                                    // for GetDeleteDocument and RestructuringPages.
                                    List<UltraListViewItem> tempItems = new List<UltraListViewItem>();
                                    List<object> dataItems = new List<object>(); // data object of dragged items

                                    for (int i = 0; i < draggedItems.Length; i++)
                                    {
                                        tempItems.Add(draggedItems[i]);
                                        dataItems.Add(draggedItems[i].SubItems[0].Value);
                                    }

                                    // If we are checking copy Pages that have Front and Back side have same details. If we
                                    // remove any of these pages from list show them all
                                    Document afterDeleteDocument = null;

                                    // The delete check runs only when the grid's active row is a
                                    // Batch. A non-null result names a document that the move
                                    // would empty, and the user must confirm before anything is
                                    // reordered.
                                    if (_mainForm.gridMain.ActiveRow != null && (_mainForm.gridMain.ActiveRow.ListObject as DataRowView)["ReferObject"] is Batch)
                                    {
                                         afterDeleteDocument = _mainForm.GetDeleteDocument(dataItems,
                                                                     dropOnItem.SubItems[0].Value);
                                    }
                                    
                                    if (afterDeleteDocument != null)
                                    {
                                        DialogResult result = System.Windows.Forms.MessageBox.Show(
                                            string.Format(MessageFactory.GetString("Delete_Document_Confirm"),
                                                          afterDeleteDocument.Name),
                                            "DbScanner",
                                            MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);

                                        if (result == DialogResult.Yes)
                                        {
                                            IsPromay = true;
                                        }
                                        else
                                        {
                                            // Answering No skips the whole reorder, but the data
                                            // is still cleared below.
                                            IsPromay = false;
                                        }

                                    }
                                    

                                    if (IsPromay)
                                    {                                      
                                        List<UltraListViewItem> PagefrontandbackItems = new List<UltraListViewItem>();
                                        Page p = null;
                                        // A page that has both front and back file names can
                                        // appear as several list items sharing the same Page
                                        // value. Every item whose value equals that page is
                                        // gathered so that the sides move together.
                                        foreach (UltraListViewItem ultraitem in draggedItems)
                                        {
                                            p = ultraitem.SubItems[0].Value as Page;
                                            if (p != null)
                                            {
                                                if (!string.IsNullOrEmpty(p.ScanImage.FrontFileName)
                                                    && !string.IsNullOrEmpty(p.ScanImage.BackFileName))
                                                {
                                                    foreach (UltraListViewItem subitem in _listView.Items)
                                                    {
                                                        if (subitem.SubItems[0].Value.Equals(p))
                                                        {
                                                            PagefrontandbackItems.Add(subitem);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        foreach (UltraListViewItem ultraItem in PagefrontandbackItems)
                                        {
                                            // Side items not already dragged are added after the
                                            // dragged items, so the block keeps the drag order
                                            // with the extra sides at its end.
                                            if (!tempItems.Contains(ultraItem))
                                            {
                                                tempItems.Add(ultraItem);
                                            }
                                        }
                                        #region remove dragged items from original locations and insert them at desired position
                                        // The list is split around the drop index. Items up to and
                                        // including the target go before the block, and later
                                        // items go after it, with moved items left out of both.
                                        // Example: with A B C D E, dragging D onto B (index 1)
                                        // gives start A B and end C E, and the result is A B D C
                                        // E.
                                        int index = dropOnItem.Index;
                                        List<UltraListViewItem> tempItemsStart = new List<UltraListViewItem>();
                                        List<UltraListViewItem> tempItemsEnd = new List<UltraListViewItem>();
                                        for (int i = 0; i <= index; i++)
                                        {
                                            if (!tempItemsStart.Contains(_listView.Items[i]) && !tempItems.Contains(_listView.Items[i]))
                                            {
                                                tempItemsStart.Add(_listView.Items[i]);
                                            }
                                        }
                                        for (int i = index + 1; i < _listView.Items.Count; i++)
                                        {
                                            if (!tempItemsEnd.Contains(_listView.Items[i]) && !tempItems.Contains(_listView.Items[i]))
                                            {
                                                tempItemsEnd.Add(_listView.Items[i]);
                                            }
                                        }

                                        // The list is cleared and rebuilt from the three lists in
                                        // order, which puts the moved block directly after the
                                        // drop target.
                                        _listView.Items.Clear();

                                        _listView.Items.AddRange(tempItemsStart.ToArray()); // on position 0 sue list of items from row up to dropped on row

                                        _listView.Items.AddRange(tempItems.ToArray());

                                        _listView.Items.AddRange(tempItemsEnd.ToArray());

                                        // The form is given the target's value and the originally
                                        // dragged values, not the extra side items, to update the
                                        // underlying page structure.
                                        _mainForm.RestructuringPages(dropOnItem.SubItems[0].Value, dataItems);

                                        #endregion
                                    }

                                }
                                
                                // The drag data is cleared once the drop has been handled, whether
                                // or not the user confirmed.
                                data.SetData(null);

                            }
                            break;
                        }
                }
            }
           #endregion
        }

        #region generate imposition for listitems

        /// <summary>
        /// Holds a level, an index and a list of child RowIndex entries, forming a tree of
        /// positions. The child list passed to the constructor is stored by reference, not copied.
        /// </summary>
        class RowIndex
        {
            public RowIndex(int level, int index, List<RowIndex> childIndexes)
            {
                _Level = level;
                _Index = index;
                _ChildIndexes = childIndexes;
            }

            private int _Level;

            public int Index
            {
                get { return _Index; }
                set { _Index = value; }
            }

            private int _Index;

            public int Level
            {
                get { return _Level; }
                set { _Level = value; }
            }

            private List<RowIndex> _ChildIndexes;

            public List<RowIndex> ChildIndexes
            {
                get { return _ChildIndexes; }
                set { _ChildIndexes = value; }
            }
        }

        #endregion
    };
 }
