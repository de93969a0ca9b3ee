// Stand-in for Infragistics.Win.UltraWinGrid.UltraGrid (Infragistics UI library) on plain WinForms: the rows
// of all bands are shown as one indented list in an inner DataGridView (virtual mode, owner-drawn) whose
// columns are the visible columns of each band by position, with +/- glyphs for rows that have children.
// Cells are edited in a text box, combo box, date picker or text-with-button laid over the cell; check box
// cells toggle on click. Mouse, key, drag and context-menu events reach the code with the grid as sender.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGrid : UltraGridBase, ISupportInitialize
    {
        private enum EditKind { Text, List, Date, Check, Button }

        // The cell being edited and the control laid over it.
        private sealed class EditSession
        {
            public UltraGridCell Cell;
            public EditKind Kind;
            public Control Control;
            public TextBox TextBox;
            public ComboBox ComboBox;
            public DateTimePicker DatePicker;
            public bool Loading;
            public bool Dirty;
        }

        private const int IndentWidth = 16;
        private const int GlyphWidth = 14;

        private readonly GridView view;
        private readonly List<UltraGridRow> shown = new List<UltraGridRow>();
        private readonly Dictionary<UltraGridRow, int> shownIndex = new Dictionary<UltraGridRow, int>();
        private readonly Dictionary<UltraGridBand, List<UltraGridColumn>> slots = new Dictionary<UltraGridBand, List<UltraGridColumn>>();
        private UltraGridRow activeRow;
        private UltraGridCell activeCell;
        private EditSession edit;
        private bool viewDirty = true;
        private bool invokePending;
        private bool pushing;
        private bool inBeforeAction;
        private bool showGlyphs;
        private int updateDepth;
        private GridElement element;
        private EditTextBox textEditor;
        private EditComboBox comboEditor;
        private EditDatePicker dateEditor;
        private Panel buttonEditor;
        private EditTextBox buttonEditorText;
        private Button buttonEditorButton;
        private UltraGridRow dragRow;
        private Rectangle dragBox;
        private bool pendingSingleSelect;
        private bool swallowMouseUp;
        private int clickRow = -1;
        private int clickSlot;
        private int viewInput;
        private bool selectionPending;

        public UltraGrid()
        {
            Selected = new Selected(this);
            ActiveRowScrollRegion = new RowScrollRegion(this);
            view = new GridView(this);
            view.CellPainting += View_CellPainting;
            view.CellValueNeeded += View_CellValueNeeded;
            view.CellToolTipTextNeeded += View_CellToolTipTextNeeded;
            view.CurrentCellChanged += View_CurrentCellChanged;
            view.SelectionChanged += View_SelectionChanged;
            view.CellMouseDoubleClick += View_CellMouseDoubleClick;
            view.Scroll += (s, e) => ExitEditMode(true);
            view.KeyPress += View_KeyPress;
            HostControl(view);
        }

        public event CellEventHandler AfterCellUpdate;

        public event EventHandler AfterRowActivate;

        public event AfterSelectChangeEventHandler AfterSelectChange;

        public event BeforeUltraGridPerformActionEventHandler BeforePerformAction;

        public event CancelableRowEventHandler BeforeRowExpanded;

        public event CellEventHandler CellChange;

        public event CellDataErrorEventHandler CellDataError;

        public event ClickCellEventHandler ClickCell;

        public event DoubleClickCellEventHandler DoubleClickCell;

        public event DoubleClickHeaderEventHandler DoubleClickHeader;

        public event DoubleClickRowEventHandler DoubleClickRow;

        public event InitializeLayoutEventHandler InitializeLayout;

        public event InitializeRowEventHandler InitializeRow;

        public event CancelEventHandler SelectionDrag;

        public Selected Selected { get; private set; }

        public RowScrollRegion ActiveRowScrollRegion { get; private set; }

        public UltraGridState CurrentState
        {
            // Only InEdit is ever reported here, and only while an overlaid editor is open;
            // Infragistics also sets state flags for the active row, the active cell, open
            // drop-downs and more.
            get { return edit != null ? UltraGridState.InEdit : 0; }
        }

        public UltraGridRow ActiveRow
        {
            get
            {
                EnsureSynced();
                return activeRow;
            }
            set { SetActive(value, null, false); }
        }

        public UltraGridCell ActiveCell
        {
            get
            {
                EnsureSynced();
                return activeCell;
            }
            set { SetActive(value != null ? value.Row : null, value, false); }
        }

        void ISupportInitialize.BeginInit()
        {
            BeginInitBinding();
        }

        void ISupportInitialize.EndInit()
        {
            EndInitBinding();
            LayoutChanged();
        }

        public void SetDataBinding(object dataSource, string dataMember)
        {
            Bind(dataSource, dataMember);
        }

        // Reads the rows again from the bound list or tables.
        public void DataBind()
        {
            Resync();
        }

        public void BeginUpdate()
        {
            updateDepth++;
        }

        public void EndUpdate()
        {
            if (updateDepth > 0)
                updateDepth--;
            if (updateDepth == 0)
                EnsureView();
        }

        public void SuspendRowSynchronization()
        {
            // This only counts as a BeginUpdate here and so defers redrawing; in Infragistics it
            // stops the grid from following changes in the data source until
            // ResumeRowSynchronization is called.
            BeginUpdate();
        }

        public void ResumeRowSynchronization()
        {
            EndUpdate();
        }

        public bool PerformAction(UltraGridAction action)
        {
            return PerformAction(action, false, false);
        }

        // Runs a keyboard action; BeforePerformAction is raised first (but not again from its own handlers).
        public bool PerformAction(UltraGridAction action, bool shiftKeyDown, bool controlKeyDown)
        {
            if (!inBeforeAction && BeforePerformAction != null)
            {
                BeforeUltraGridPerformActionEventArgs args = new BeforeUltraGridPerformActionEventArgs(action);
                inBeforeAction = true;
                try
                {
                    BeforePerformAction(this, args);
                }
                finally
                {
                    inBeforeAction = false;
                }
                if (args.Cancel)
                    return false;
            }
            EnsureView();
            switch (action)
            {
                case UltraGridAction.AboveCell:
                    return MoveRow(-1, false);
                case UltraGridAction.BelowCell:
                    return MoveRow(1, false);
                case UltraGridAction.NextCell:
                    return MoveCell(1, false);
                case UltraGridAction.EnterEditMode:
                    return EnterEditMode(false);
                case UltraGridAction.EnterEditModeAndDropdown:
                    return EnterEditMode(true);
                default:
                    return ExitEditMode(true);
            }
        }

        #region Model hooks

        internal override UIElement RootElement
        {
            get
            {
                if (element == null)
                    element = new GridElement(this);
                return element;
            }
        }

        internal override void LayoutChanged()
        {
            viewDirty = true;
            ScheduleRefresh();
        }

        internal override void OnDataDirty()
        {
            ScheduleRefresh();
        }

        // Brings the shown rows up to date once the current message is handled.
        private void ScheduleRefresh()
        {
            if (invokePending || !IsHandleCreated || IsDisposed)
                return;
            invokePending = true;
            BeginInvoke(new MethodInvoker(() =>
            {
                invokePending = false;
                if (updateDepth == 0 && !IsDisposed)
                {
                    EnsureView();
                    view.Invalidate();
                }
            }));
        }

        internal override void ValuesChanged()
        {
            view.Invalidate();
        }

        internal override void SelectionChangedByCode()
        {
            PushCurrent();
        }

        internal override bool BeforeExpand(UltraGridRow row)
        {
            if (BeforeRowExpanded == null)
                return true;
            CancelableRowEventArgs args = new CancelableRowEventArgs(row);
            BeforeRowExpanded(this, args);
            return !args.Cancel;
        }

        internal override string EditText(UltraGridCell cell)
        {
            if (edit == null || edit.Cell != cell)
                return null;
            switch (edit.Kind)
            {
                case EditKind.List:
                    return edit.ComboBox.Text;
                case EditKind.Date:
                    return Convert.ToString(DateValue(edit), CultureInfo.CurrentCulture);
                default:
                    return edit.TextBox.Text;
            }
        }

        internal override void OnRebinding()
        {
            if (edit != null)
                CloseEditor();
            activeRow = null;
            activeCell = null;
            Selected.Rows.List.Clear();
            LayoutChanged();
        }

        internal override void OnBandsBuilt()
        {
            if (InitializeLayout != null)
                InitializeLayout(this, new InitializeLayoutEventArgs(DisplayLayout));
        }

        internal override void OnRowsSynced(List<UltraGridRow> created, HashSet<UltraGridRow> alive, bool structureChanged)
        {
            if (edit != null && !alive.Contains(edit.Cell.Row))
                CloseEditor();
            if (activeRow != null && !alive.Contains(activeRow))
            {
                activeRow = null;
                activeCell = null;
            }
            Selected.Rows.List.RemoveAll(r => !alive.Contains(r));
            if (structureChanged)
                LayoutChanged();
            else
                view.Invalidate();
            // InitializeRow is raised here only for rows the sync created; Infragistics also
            // raises it again, with ReInitialize set, when the data of an existing row changes.
            if (InitializeRow != null)
            {
                foreach (UltraGridRow row in created)
                    InitializeRow(this, new InitializeRowEventArgs(row));
            }
        }

        // Sets the columns to the width of their header and shown texts.
        internal override void AutoResizeColumns(UltraGridColumn column)
        {
            EnsureView();
            using (Graphics g = view.CreateGraphics())
            {
                foreach (KeyValuePair<UltraGridBand, List<UltraGridColumn>> band in slots)
                {
                    for (int slot = 0; slot < band.Value.Count; slot++)
                    {
                        UltraGridColumn c = band.Value[slot];
                        if (column != null && c != column)
                            continue;
                        int width = TextRenderer.MeasureText(g, c.Header.Caption, view.ColumnHeadersDefaultCellStyle.Font ?? Font).Width + 8;
                        foreach (UltraGridRow row in shown.Where(r => r.Band == band.Key).Take(500))
                        {
                            UltraGridCell cell = row.Cells[c];
                            int w = TextRenderer.MeasureText(g, cell.Text, Font).Width + 8;
                            if (slot == 0)
                                w += row.Depth * IndentWidth + (showGlyphs ? GlyphWidth : 0) + (cell.Image != null ? view.RowTemplate.Height : 0);
                            width = Math.Max(width, w);
                        }
                        c.Width = Math.Max(width, c.MinWidth);
                    }
                }
            }
        }

        internal void ScrollIntoView(UltraGridRow row)
        {
            EnsureView();
            int index;
            if (row != null && shownIndex.TryGetValue(row, out index) && !view.Rows[index].Displayed)
                ScrollTo(index);
        }

        // The row under a point of the grid, or null.
        internal UltraGridRow RowAt(Point point, out Rectangle bounds)
        {
            EnsureView();
            DataGridView.HitTestInfo hit = view.HitTest(point.X, point.Y);
            bounds = Rectangle.Empty;
            if (hit.RowIndex < 0 || hit.RowIndex >= shown.Count)
                return null;
            bounds = view.GetRowDisplayRectangle(hit.RowIndex, false);
            return shown[hit.RowIndex];
        }

        #endregion

        #region View

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            LayoutChanged();
        }

        protected override void OnLeave(EventArgs e)
        {
            ExitEditMode(true);
            base.OnLeave(e);
        }

        // Shows the current rows and columns in the inner grid if anything changed.
        internal void EnsureView()
        {
            EnsureSynced();
            if (!viewDirty)
                return;
            viewDirty = false;
            pushing = true;
            try
            {
                RebuildView();
            }
            finally
            {
                pushing = false;
            }
            PushCurrent();
        }

        private void RebuildView()
        {
            if (edit != null && !ExitEditMode(true))
                CloseEditor();
            int firstIndex = view.FirstDisplayedScrollingRowIndex;
            UltraGridRow first = firstIndex >= 0 && firstIndex < shown.Count ? shown[firstIndex] : null;
            shown.Clear();
            shownIndex.Clear();
            slots.Clear();
            List<UltraGridBand> bands = DisplayLayout.BoundBands ?? new List<UltraGridBand>();
            bool single = DisplayLayout.ViewStyle == ViewStyle.SingleBand;
            List<UltraGridBand> visibleBands = bands.Where(b => !single || b.Index == 0).ToList();
            foreach (UltraGridBand band in visibleBands)
                slots[band] = band.Columns.List.Where(c => !c.Hidden).OrderBy(c => c.DisplayOrder).ThenBy(c => c.Index).ToList();
            // Expansion glyphs appear here only when more than one band is shown, and child rows
            // are merely indented in the one list; Infragistics draws each expanded child band as
            // its own nested block of rows.
            showGlyphs = visibleBands.Count > 1;
            AddShown(Rows);

            // Each slot takes its caption and width from a single band, the first with visible
            // headers and columns, and only one header row is shown; Infragistics shows each
            // band's own headers and widths above that band's rows.
            UltraGridBand headerBand = visibleBands.FirstOrDefault(b => b.ColHeadersVisible && slots[b].Count > 0);
            int slotCount = Math.Max(1, visibleBands.Count == 0 ? 0 : visibleBands.Max(b => slots[b].Count));
            view.RowCount = 0;
            while (view.Columns.Count > slotCount)
                view.Columns.RemoveAt(view.Columns.Count - 1);
            while (view.Columns.Count < slotCount)
                view.Columns.Add(new DataGridViewTextBoxColumn { SortMode = DataGridViewColumnSortMode.NotSortable });
            AutoFitStyle fit = DisplayLayout.AutoFitStyle;
            for (int i = 0; i < slotCount; i++)
            {
                DataGridViewColumn target = view.Columns[i];
                UltraGridBand source = headerBand != null && i < slots[headerBand].Count ? headerBand : visibleBands.FirstOrDefault(b => i < slots[b].Count);
                UltraGridColumn column = source != null ? slots[source][i] : null;
                target.HeaderText = column != null ? column.Header.Caption : string.Empty;
                target.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                target.MinimumWidth = Math.Max(2, column != null ? column.MinWidth : 0);
                int width = column != null && column.Width > 0 ? column.Width : 100;
                target.Width = Math.Max(width, target.MinimumWidth);
                if (fit == AutoFitStyle.ResizeAllColumns || (fit == AutoFitStyle.ExtendLastColumn && i == slotCount - 1))
                {
                    target.FillWeight = Math.Max(1, width);
                    target.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                }
            }
            view.ColumnHeadersVisible = headerBand != null;
            // Only the layout-wide SelectTypeRow is read here, and it applies to every band; in
            // Infragistics a band's own Override setting wins over the layout's.
            SelectType select = DisplayLayout.Override.SelectTypeRow;
            view.MultiSelect = select != SelectType.Single && select != SelectType.None;
            // Every row gets the height of the tallest row here; Infragistics can size rows one by
            // one, for example when RowSizing is Free.
            int height = shown.Count > 0 ? shown.Max(r => r.Height) : 0;
            view.RowTemplate.Height = height > 0 ? height : Font.Height + 7;
            view.RowCount = shown.Count;
            if (first != null && shownIndex.TryGetValue(first, out firstIndex))
                ScrollTo(firstIndex);
            view.Invalidate();
        }

        // Makes the row the first one shown (as far as the grid can scroll).
        private void ScrollTo(int index)
        {
            try
            {
                view.FirstDisplayedScrollingRowIndex = index;
            }
            catch (InvalidOperationException)
            {
                // The grid has no room to show rows yet.
            }
        }

        private void AddShown(RowsCollection rows)
        {
            foreach (UltraGridRow row in rows)
            {
                if (row.Hidden || !slots.ContainsKey(row.Band))
                    continue;
                shownIndex[row] = shown.Count;
                shown.Add(row);
                if (row.Expanded)
                {
                    foreach (UltraGridChildBand child in row.ChildBands)
                        AddShown(child.Rows);
                }
            }
        }

        // Shows the active cell and the selected rows of the model in the inner grid.
        private void PushCurrent()
        {
            if (viewDirty)
                return;
            pushing = true;
            try
            {
                int index;
                if (activeRow != null && shownIndex.TryGetValue(activeRow, out index))
                {
                    int slot = Math.Max(0, Math.Min(SlotOf(activeCell), view.ColumnCount - 1));
                    DataGridViewCell current = view.CurrentCell;
                    if (current == null || current.RowIndex != index || current.ColumnIndex != slot)
                        view.CurrentCell = view[slot, index];
                }
                else if (view.CurrentCell != null)
                {
                    view.CurrentCell = null;
                }
                view.ClearSelection();
                foreach (UltraGridRow row in Selected.Rows.List)
                {
                    if (shownIndex.TryGetValue(row, out index))
                        view.Rows[index].Selected = true;
                }
            }
            finally
            {
                pushing = false;
            }
        }

        private int SlotOf(UltraGridCell cell)
        {
            List<UltraGridColumn> columns;
            if (cell == null || !slots.TryGetValue(cell.Band, out columns))
                return -1;
            return columns.IndexOf(cell.Column);
        }

        private UltraGridCell CellAt(UltraGridRow row, int slot)
        {
            List<UltraGridColumn> columns;
            if (!slots.TryGetValue(row.Band, out columns) || slot < 0 || slot >= columns.Count)
                return null;
            return row.Cells[columns[slot]];
        }

        private void SetActive(UltraGridRow row, UltraGridCell cell, bool fromView)
        {
            if (edit != null && edit.Cell != cell)
                ExitEditMode(true);
            bool rowChanged = row != activeRow;
            activeRow = row;
            activeCell = cell;
            if (!fromView)
            {
                for (UltraGridRow parent = row != null ? row.ParentRow : null; parent != null; parent = parent.ParentRow)
                    parent.ExpandSilently();
                PushCurrent();
            }
            if (rowChanged && AfterRowActivate != null)
                AfterRowActivate(this, EventArgs.Empty);
        }

        // Activates and selects a row as a user's click or key press does.
        private void UserActivate(UltraGridRow row, UltraGridCell cell)
        {
            SetActive(row, cell, false);
            Selected.Rows.List.Clear();
            Selected.Rows.List.Add(row);
            PushCurrent();
            if (AfterSelectChange != null)
                AfterSelectChange(this, new AfterSelectChangeEventArgs());
        }

        private void View_CurrentCellChanged(object sender, EventArgs e)
        {
            DataGridViewCell current = view.CurrentCell;
            if (pushing || current == null || current.RowIndex >= shown.Count)
                return;
            UltraGridRow row = shown[current.RowIndex];
            SetActive(row, CellAt(row, current.ColumnIndex), true);
        }

        // Input the inner grid handles itself may change its selection in steps; the change is taken once after.
        internal void ViewInput(bool starting)
        {
            viewInput += starting ? 1 : -1;
            if (viewInput == 0 && selectionPending)
            {
                selectionPending = false;
                View_SelectionChanged(view, EventArgs.Empty);
            }
        }

        private void View_SelectionChanged(object sender, EventArgs e)
        {
            if (pushing || Disposing || IsDisposed)
                return;
            if (viewInput > 0)
            {
                selectionPending = true;
                return;
            }
            List<UltraGridRow> rows = view.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index)
                .Where(i => i < shown.Count).OrderBy(i => i).Select(i => shown[i]).ToList();
            if (rows.SequenceEqual(Selected.Rows.List))
                return;
            Selected.Rows.List.Clear();
            Selected.Rows.List.AddRange(rows);
            if (AfterSelectChange != null)
                AfterSelectChange(this, new AfterSelectChangeEventArgs());
        }

        private void View_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            UltraGridCell cell = e.RowIndex < shown.Count ? CellAt(shown[e.RowIndex], e.ColumnIndex) : null;
            e.Value = cell != null ? cell.Text : null;
        }

        private void View_CellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
        {
            UltraGridCell cell = e.RowIndex >= 0 && e.RowIndex < shown.Count ? CellAt(shown[e.RowIndex], e.ColumnIndex) : null;
            if (cell == null)
                return;
            string error = ShowsErrors(cell) ? cell.ErrorText : string.Empty;
            e.ToolTipText = !string.IsNullOrEmpty(error) ? error : cell.ToolTipText;
        }

        private bool ShowsErrors(UltraGridCell cell)
        {
            return cell.Column.SupportDataErrorInfo == DefaultableBoolean.True
                || cell.Band.Override.SupportDataErrorInfo == SupportDataErrorInfo.RowsAndCells
                || DisplayLayout.Override.SupportDataErrorInfo == SupportDataErrorInfo.RowsAndCells;
        }

        private int TreeOffset(UltraGridRow row)
        {
            return row.Depth * IndentWidth + (showGlyphs ? GlyphWidth : 0);
        }

        private void View_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || e.RowIndex >= shown.Count)
                return;
            e.Handled = true;
            bool selected = (e.State & DataGridViewElementStates.Selected) != 0;
            e.Paint(e.ClipBounds, DataGridViewPaintParts.Background | DataGridViewPaintParts.Border
                | (selected ? DataGridViewPaintParts.SelectionBackground : DataGridViewPaintParts.None));
            UltraGridRow row = shown[e.RowIndex];
            Rectangle r = e.CellBounds;
            r.Inflate(-2, 0);
            if (e.ColumnIndex == 0)
            {
                int offset = TreeOffset(row);
                if (showGlyphs && row.HasChild())
                {
                    Rectangle box = new Rectangle(r.X + offset - GlyphWidth + 2, r.Y + (r.Height - 9) / 2, 9, 9);
                    e.Graphics.FillRectangle(SystemBrushes.Window, box);
                    e.Graphics.DrawRectangle(SystemPens.GrayText, box);
                    e.Graphics.DrawLine(SystemPens.WindowText, box.X + 2, box.Y + 4, box.Right - 2, box.Y + 4);
                    if (!row.Expanded)
                        e.Graphics.DrawLine(SystemPens.WindowText, box.X + 4, box.Y + 2, box.X + 4, box.Bottom - 2);
                }
                r.X += offset;
                r.Width -= offset;
            }
            UltraGridCell cell = CellAt(row, e.ColumnIndex);
            if (cell == null || row.DataRow == null && row.ListObject is System.Data.DataRowView)
                return;
            if (KindOf(cell) == EditKind.Check)
            {
                bool on = cell.Value is bool && (bool)cell.Value;
                Rectangle box = new Rectangle(r.X + (r.Width - 13) / 2, r.Y + (r.Height - 13) / 2, 13, 13);
                ControlPaint.DrawCheckBox(e.Graphics, box, (on ? ButtonState.Checked : ButtonState.Normal) | (IsEditable(cell) ? 0 : ButtonState.Inactive));
            }
            else
            {
                Image image = cell.Image;
                if (image != null && r.Height > 2)
                {
                    int h = Math.Min(image.Height, r.Height - 2);
                    int w = image.Width * h / Math.Max(1, image.Height);
                    e.Graphics.DrawImage(image, r.X, r.Y + (r.Height - h) / 2, w, h);
                    r.X += w + 2;
                    r.Width -= w + 2;
                }
                // The colour comes from the inner grid's cell style, turned grey for disabled
                // cells and red for a cell with an error; Infragistics shows a data error as an
                // icon in the cell rather than red text.
                Color color = selected ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor;
                if (cell.Activation == Activation.Disabled || !Enabled)
                    color = SystemColors.GrayText;
                else if (ShowsErrors(cell) && !string.IsNullOrEmpty(cell.ErrorText))
                    color = Color.Red;
                // Text is always drawn on one line with an ellipsis here, so CellMultiLine has no
                // effect; Infragistics wraps cell text when CellMultiLine is True.
                TextRenderer.DrawText(e.Graphics, cell.Text, e.CellStyle.Font, r, color,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix);
            }
            e.Paint(e.ClipBounds, DataGridViewPaintParts.Focus);
        }

        #endregion

        #region Mouse and keys

        // A press on a +/- glyph expands or collapses the row; a press on one of several selected rows keeps
        // the selection until the button is released, so that the rows can be dragged together.
        internal bool ViewMouseDown(MouseEventArgs e)
        {
            ExitEditMode(true);
            dragRow = null;
            pendingSingleSelect = false;
            clickRow = -1;
            DataGridView.HitTestInfo hit = view.HitTest(e.X, e.Y);
            if (hit.Type != DataGridViewHitTestType.Cell || hit.RowIndex >= shown.Count)
                return false;
            UltraGridRow row = shown[hit.RowIndex];
            if (e.Button == MouseButtons.Left && hit.ColumnIndex == 0 && showGlyphs && row.HasChild())
            {
                int glyphRight = view.GetCellDisplayRectangle(0, hit.RowIndex, false).X + 2 + TreeOffset(row);
                if (e.X >= glyphRight - GlyphWidth && e.X < glyphRight)
                {
                    row.Expanded = !row.Expanded;
                    EnsureView();
                    swallowMouseUp = true;
                    OnMouseDown(e);
                    return true;
                }
            }
            if (e.Button != MouseButtons.Left)
                return false;
            clickRow = hit.RowIndex;
            clickSlot = hit.ColumnIndex;
            Size size = SystemInformation.DragSize;
            dragBox = new Rectangle(e.X - size.Width / 2, e.Y - size.Height / 2, size.Width, size.Height);
            dragRow = row;
            if (ModifierKeys == Keys.None && Selected.Rows.Count > 1 && Selected.Rows.List.Contains(row) && AutoDrag)
            {
                pendingSingleSelect = true;
                view.Focus();
                OnMouseDown(e);
                return true;
            }
            return false;
        }

        private bool AutoDrag
        {
            get { return DisplayLayout.Override.SelectTypeRow == SelectType.ExtendedAutoDrag; }
        }

        // Dragging selected rows raises SelectionDrag (the code starts DoDragDrop with Selected.Rows).
        internal bool ViewMouseMove(MouseEventArgs e)
        {
            if (dragRow == null || e.Button != MouseButtons.Left || dragBox.Contains(e.Location) || !AutoDrag || !Selected.Rows.List.Contains(dragRow))
                return false;
            bool wasPending = pendingSingleSelect;
            dragRow = null;
            pendingSingleSelect = false;
            clickRow = -1;
            if (SelectionDrag != null)
                SelectionDrag(this, new CancelEventArgs());
            if (!wasPending)
                view.EndMouseTracking(e);
            return true;
        }

        // Returns true when the release finished a press the inner grid did not see.
        internal bool ViewMouseUp(MouseEventArgs e)
        {
            UltraGridRow row = dragRow;
            dragRow = null;
            if (swallowMouseUp)
            {
                swallowMouseUp = false;
                OnMouseUp(e);
                return true;
            }
            if (!pendingSingleSelect)
                return false;
            pendingSingleSelect = false;
            clickRow = -1;
            DataGridView.HitTestInfo hit = view.HitTest(e.X, e.Y);
            UltraGridCell cell = CellAt(row, Math.Max(0, hit.ColumnIndex));
            UserActivate(row, cell);
            OnMouseUp(e);
            if (cell != null)
                CellClicked(cell);
            return true;
        }

        // A release over the cell that was pressed is a click on it.
        internal void ViewMouseUpDone(MouseEventArgs e)
        {
            DataGridView.HitTestInfo hit = view.HitTest(e.X, e.Y);
            int row = clickRow;
            clickRow = -1;
            if (row < 0 || hit.RowIndex != row || hit.ColumnIndex != clickSlot || row >= shown.Count)
                return;
            UltraGridCell cell = CellAt(shown[row], clickSlot);
            if (cell != null)
                CellClicked(cell);
        }

        private void CellClicked(UltraGridCell cell)
        {
            CellClickAction action = cell.Column.CellClickAction != CellClickAction.Default ? cell.Column.CellClickAction : cell.Band.CellClickAction;
            // A date cell shows its editor's drop-down button, so a click on it edits the cell whatever the action.
            if ((KindOf(cell) == EditKind.Date || (action != CellClickAction.RowSelect && action != CellClickAction.CellSelect)) && IsEditable(cell))
            {
                if (KindOf(cell) == EditKind.Check)
                    ToggleCheck(cell);
                else
                    EnterEditMode(false);
            }
            if (ClickCell != null)
                ClickCell(this, new ClickCellEventArgs(cell));
        }

        private void View_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                if (DoubleClickHeader != null)
                    DoubleClickHeader(this, new DoubleClickHeaderEventArgs());
                return;
            }
            if (e.RowIndex >= shown.Count)
                return;
            UltraGridRow row = shown[e.RowIndex];
            UltraGridCell cell = CellAt(row, e.ColumnIndex);
            if (cell != null && DoubleClickCell != null)
                DoubleClickCell(this, new DoubleClickCellEventArgs(cell));
            if (DoubleClickRow != null)
                DoubleClickRow(this, new DoubleClickRowEventArgs(row));
        }

        // Navigation keys of the inner grid: the grid's KeyDown is raised first and may handle them.
        internal bool ViewKey(Keys keyData)
        {
            Keys code = keyData & Keys.KeyCode;
            if (edit != null || !view.Focused)
                return false;
            if (code != Keys.Up && code != Keys.Down && code != Keys.Left && code != Keys.Right && code != Keys.Tab && code != Keys.Enter
                && code != Keys.F2 && code != Keys.Space && code != Keys.Add && code != Keys.Subtract)
                return false;
            KeyEventArgs e = new KeyEventArgs(keyData);
            OnKeyDown(e);
            if (e.Handled)
                return true;
            EnsureView();
            bool shift = (keyData & Keys.Shift) != 0;
            switch (code)
            {
                case Keys.Up:
                case Keys.Down:
                    MoveRow(code == Keys.Up ? -1 : 1, true);
                    break;
                case Keys.Left:
                case Keys.Right:
                case Keys.Add:
                case Keys.Subtract:
                    bool open = code == Keys.Right || code == Keys.Add;
                    if (activeRow != null && showGlyphs && activeRow.HasChild() && activeRow.Expanded != open && SlotOf(activeCell) <= 0)
                        activeRow.Expanded = open;
                    else if (code == Keys.Left || code == Keys.Right)
                        MoveCell(code == Keys.Left ? -1 : 1, true);
                    break;
                case Keys.Tab:
                    if (!MoveCell(shift ? -1 : 1, true))
                        Parent.SelectNextControl(this, !shift, true, true, true);
                    break;
                case Keys.F2:
                    EnterEditMode(false);
                    break;
                case Keys.Space:
                    if (activeCell != null && KindOf(activeCell) == EditKind.Check && IsEditable(activeCell))
                        ToggleCheck(activeCell);
                    break;
            }
            return true;
        }

        // Typing into an editable cell starts editing it with the typed character.
        private void View_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.Handled || edit != null || char.IsControl(e.KeyChar) || activeCell == null || !IsEditable(activeCell))
                return;
            EditKind kind = KindOf(activeCell);
            if ((kind != EditKind.Text && kind != EditKind.List && kind != EditKind.Date) || !EnterEditMode(false))
                return;
            if (edit.TextBox != null)
            {
                edit.TextBox.Text = e.KeyChar.ToString();
                edit.TextBox.SelectionStart = 1;
            }
            else if (edit.DatePicker != null)
                dateEditor.Type(e.KeyChar);
            else if (edit.ComboBox.DropDownStyle == ComboBoxStyle.DropDown)
            {
                edit.ComboBox.Text = e.KeyChar.ToString();
                edit.ComboBox.SelectionStart = 1;
            }
            e.Handled = true;
        }

        // Moves the active cell to the row above or below (in the same column where the row has it).
        private bool MoveRow(int delta, bool user)
        {
            ExitEditMode(true);
            EnsureView();
            int index;
            if (activeRow == null || !shownIndex.TryGetValue(activeRow, out index))
                index = delta > 0 ? -1 : shown.Count;
            int target = index + delta;
            if (target < 0 || target >= shown.Count)
                return false;
            UltraGridRow row = shown[target];
            UltraGridColumn column = activeCell != null ? row.Band.Columns[activeCell.Column.Key] : null;
            UltraGridCell cell = column != null && slots[row.Band].Contains(column) ? row.Cells[column] : CellAt(row, Math.Max(0, SlotOf(activeCell)));
            if (cell == null)
                cell = CellAt(row, 0);
            if (user)
                UserActivate(row, cell);
            else
                SetActive(row, cell, false);
            return true;
        }

        // Moves the active cell to the next (or previous) cell that can be activated, going on to the next row.
        private bool MoveCell(int delta, bool user)
        {
            ExitEditMode(true);
            EnsureView();
            int index;
            if (activeRow == null || !shownIndex.TryGetValue(activeRow, out index))
                return false;
            int slot = SlotOf(activeCell);
            while (index >= 0 && index < shown.Count)
            {
                UltraGridRow row = shown[index];
                int count = slots[row.Band].Count;
                for (slot += delta; slot >= 0 && slot < count; slot += delta)
                {
                    UltraGridCell cell = CellAt(row, slot);
                    if (cell.Activation != Activation.Disabled)
                    {
                        if (user && row != activeRow)
                            UserActivate(row, cell);
                        else
                            SetActive(row, cell, false);
                        return true;
                    }
                }
                index += delta;
                if (index >= 0 && index < shown.Count)
                    slot = delta > 0 ? -1 : slots[shown[index].Band].Count;
            }
            return false;
        }

        #endregion

        #region Editing

        private static bool IsTrue(DefaultableBoolean value)
        {
            return value != DefaultableBoolean.False;
        }

        private bool IsEditable(UltraGridCell cell)
        {
            if (cell.Activation != Activation.AllowEdit || !IsTrue(cell.Band.Override.AllowUpdate) || !IsTrue(DisplayLayout.Override.AllowUpdate))
                return false;
            if (cell.Column.DataColumn != null)
                return !cell.Column.DataColumn.ReadOnly && cell.Row.DataRow != null;
            return cell.Column.Property != null && !cell.Column.Property.IsReadOnly;
        }

        private static EditKind KindOf(UltraGridCell cell)
        {
            EmbeddableEditorBase editor = cell.Editor;
            if (editor is EditorWithCombo)
                return EditKind.List;
            EditorWithText withText = editor as EditorWithText;
            if (withText != null && withText.ButtonsRight.Count > 0)
                return EditKind.Button;
            if (cell.ValueList != null || cell.Style == ColumnStyle.DropDown || cell.Style == ColumnStyle.DropDownList)
                return EditKind.List;
            if (cell.EditorControl is DateTimePicker)
                return EditKind.Date;
            Type type = cell.Column.DataType;
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(bool))
                return EditKind.Check;
            return type == typeof(DateTime) ? EditKind.Date : EditKind.Text;
        }

        private void ToggleCheck(UltraGridCell cell)
        {
            object value = cell.Value;
            cell.Value = !(value is bool && (bool)value);
            if (CellChange != null)
                CellChange(this, new CellEventArgs(cell));
            if (AfterCellUpdate != null)
                AfterCellUpdate(this, new CellEventArgs(cell));
        }

        private bool EnterEditMode(bool dropDown)
        {
            EnsureView();
            UltraGridCell cell = activeCell;
            if (cell == null)
                return false;
            if (edit != null)
            {
                if (edit.Cell == cell)
                    return true;
                if (!ExitEditMode(true))
                    return false;
            }
            int index;
            int slot = SlotOf(cell);
            EditKind kind = KindOf(cell);
            if (!IsEditable(cell) || kind == EditKind.Check || slot < 0 || !shownIndex.TryGetValue(cell.Row, out index))
                return false;
            pushing = true;
            try
            {
                view.CurrentCell = view[slot, index];
            }
            finally
            {
                pushing = false;
            }
            Rectangle bounds = view.GetCellDisplayRectangle(slot, index, false);
            if (slot == 0)
            {
                int offset = TreeOffset(cell.Row);
                bounds.X += offset;
                bounds.Width -= offset;
            }
            if (bounds.Width <= 0 || bounds.Height <= 0)
                return false;

            EditSession session = new EditSession { Cell = cell, Kind = kind, Loading = true };
            session.Control = PrepareEditor(session);
            edit = session;
            session.Control.Bounds = bounds;
            session.Control.Visible = true;
            session.Control.BringToFront();
            session.Control.Focus();
            if (session.TextBox != null)
                session.TextBox.SelectAll();
            session.Loading = false;
            if (dropDown && session.ComboBox != null)
                session.ComboBox.DroppedDown = true;
            return true;
        }

        private Control PrepareEditor(EditSession session)
        {
            UltraGridCell cell = session.Cell;
            switch (session.Kind)
            {
                case EditKind.List:
                    if (comboEditor == null)
                        comboEditor = (EditComboBox)AddEditor(new EditComboBox());
                    session.ComboBox = comboEditor;
                    comboEditor.DropDownStyle = cell.Style == ColumnStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
                    comboEditor.Items.Clear();
                    List<ValueListItem> items = ListItems(cell.ListSource).ToList();
                    comboEditor.Items.AddRange(items.ToArray());
                    object value = cell.Value;
                    int selected = items.FindIndex(i => Equals(i.DataValue, value) || (value != null && i.DataValue != null && i.DataValue.ToString() == value.ToString()));
                    comboEditor.SelectedIndex = selected;
                    if (selected < 0 && comboEditor.DropDownStyle == ComboBoxStyle.DropDown)
                        comboEditor.Text = cell.Text;
                    return comboEditor;
                case EditKind.Date:
                    if (dateEditor == null)
                        dateEditor = (EditDatePicker)AddEditor(new EditDatePicker());
                    session.DatePicker = dateEditor;
                    DateTimePicker template = cell.EditorControl as DateTimePicker;
                    bool time = template != null && template.ShowUpDown;
                    dateEditor.Format = time ? DateTimePickerFormat.Time : DateTimePickerFormat.Short;
                    dateEditor.ShowUpDown = time;
                    DateTime date;
                    object current = cell.Value;
                    if (current is DateTime)
                        date = (DateTime)current;
                    else if (!DateTime.TryParse(cell.Text, CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
                        date = DateTime.Now;
                    dateEditor.Value = date < dateEditor.MinDate || date > dateEditor.MaxDate ? DateTime.Now : date;
                    return dateEditor;
                case EditKind.Button:
                    if (buttonEditor == null)
                    {
                        buttonEditor = (Panel)AddEditor(new Panel());
                        buttonEditorText = new EditTextBox { Dock = DockStyle.Fill };
                        buttonEditorButton = new Button { Dock = DockStyle.Right, Width = 24 };
                        buttonEditor.Controls.Add(buttonEditorText);
                        buttonEditor.Controls.Add(buttonEditorButton);
                        HookEditor(buttonEditorText);
                        buttonEditorButton.Click += (s, e) => ClickEditorButton();
                    }
                    EditorWithText editor = (EditorWithText)cell.Editor;
                    session.TextBox = buttonEditorText;
                    buttonEditorText.ReadOnly = editor.TextBox.ReadOnly || !editor.TextBox.Enabled;
                    buttonEditorText.Text = cell.Text;
                    buttonEditorButton.Text = editor.ButtonsRight[0].Text;
                    return buttonEditor;
                default:
                    if (textEditor == null)
                        textEditor = (EditTextBox)AddEditor(new EditTextBox());
                    session.TextBox = textEditor;
                    textEditor.Text = cell.Text;
                    return textEditor;
            }
        }

        private Control AddEditor(Control control)
        {
            control.Visible = false;
            view.Controls.Add(control);
            if (!(control is Panel))
                HookEditor(control);
            return control;
        }

        private void HookEditor(Control control)
        {
            control.KeyDown += Editor_KeyDown;
            control.KeyPress += Editor_KeyPress;
            control.KeyUp += (s, e) => OnKeyUp(e);
            control.TextChanged += Editor_Changed;
            if (control is ComboBox)
                ((ComboBox)control).SelectedIndexChanged += Editor_Changed;
            if (control is DateTimePicker)
                ((DateTimePicker)control).ValueChanged += Editor_Changed;
        }

        private void Editor_Changed(object sender, EventArgs e)
        {
            if (edit == null || edit.Loading)
                return;
            edit.Dirty = true;
            if (CellChange != null)
                CellChange(this, new CellEventArgs(edit.Cell));
        }

        private void Editor_KeyDown(object sender, KeyEventArgs e)
        {
            OnKeyDown(e);
            // A key the code handled types nothing (its Enter must not reach the next cell's editor).
            if (e.Handled)
                e.SuppressKeyPress = true;
            if (e.Handled || edit == null)
                return;
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    CloseEditor();
                    e.Handled = true;
                    break;
                case Keys.Tab:
                    if (ExitEditMode(true))
                        MoveCell(e.Shift ? -1 : 1, true);
                    e.Handled = true;
                    break;
                case Keys.Up:
                case Keys.Down:
                    if (edit.TextBox != null && ExitEditMode(true))
                    {
                        MoveRow(e.KeyCode == Keys.Up ? -1 : 1, true);
                        e.Handled = true;
                    }
                    break;
            }
        }

        private void Editor_KeyPress(object sender, KeyPressEventArgs e)
        {
            OnKeyPress(e);
            if (e.KeyChar == '\r' || e.KeyChar == '\t' || e.KeyChar == (char)27)
            {
                if (e.KeyChar == '\r' && edit != null && !e.Handled)
                    ExitEditMode(true);
                e.Handled = true;
            }
        }

        // Raises the button's Click; a value the handler sets on the editor goes into the cell.
        private void ClickEditorButton()
        {
            EditSession session = edit;
            if (session == null)
                return;
            EditorWithText editor = (EditorWithText)session.Cell.Editor;
            editor.Value = session.Cell.Value;
            EventHandler changed = (s, e) =>
            {
                if (edit == session)
                    session.TextBox.Text = Convert.ToString(editor.Value, CultureInfo.CurrentCulture);
                else
                {
                    session.Cell.Value = editor.Value;
                    if (AfterCellUpdate != null)
                        AfterCellUpdate(this, new CellEventArgs(session.Cell));
                }
            };
            editor.ValueChanged += changed;
            try
            {
                editor.ButtonsRight[0].PerformClick(session.Cell);
            }
            finally
            {
                editor.ValueChanged -= changed;
            }
        }

        private static object DateValue(EditSession session)
        {
            DateTime value = session.DatePicker.Value;
            Type type = session.Cell.Column.DataType;
            if ((Nullable.GetUnderlyingType(type) ?? type) == typeof(DateTime))
                return session.DatePicker.ShowUpDown ? value : value.Date;
            return session.DatePicker.ShowUpDown ? value.ToLongTimeString() : value.ToShortDateString();
        }

        // The value the editor holds, converted to the column type; throws when the text does not fit.
        private static object EditorValue(EditSession session)
        {
            UltraGridCell cell = session.Cell;
            object value;
            switch (session.Kind)
            {
                case EditKind.Date:
                    value = DateValue(session);
                    break;
                case EditKind.List:
                    ValueListItem item = session.ComboBox.SelectedItem as ValueListItem;
                    if (item != null && (session.ComboBox.DropDownStyle == ComboBoxStyle.DropDownList || item.ToString() == session.ComboBox.Text))
                        value = item.DataValue;
                    else
                        value = session.ComboBox.DropDownStyle == ComboBoxStyle.DropDownList ? cell.Value : session.ComboBox.Text;
                    break;
                default:
                    value = session.TextBox.Text;
                    break;
            }
            string text = value as string;
            if (!string.IsNullOrEmpty(text))
            {
                EditorWithMask mask = cell.Editor as EditorWithMask;
                if (cell.Style == ColumnStyle.Integer)
                    long.Parse(text, NumberStyles.Integer, CultureInfo.CurrentCulture);
                else if (cell.Style == ColumnStyle.Double)
                    double.Parse(text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture);
                else if (mask != null && mask.ExpectedType != null)
                    Convert.ChangeType(text, mask.ExpectedType, CultureInfo.CurrentCulture);
            }
            return UltraGridRow.ConvertValue(cell.Column, value);
        }

        // Ends editing; with commit a changed value is stored (CellDataError when it does not fit) and AfterCellUpdate raised.
        private bool ExitEditMode(bool commit)
        {
            EditSession session = edit;
            if (session == null)
                return true;
            object value = null;
            bool changed = false;
            if (commit && session.Dirty)
            {
                try
                {
                    value = EditorValue(session);
                    object old = session.Cell.Value;
                    changed = !Equals(old == DBNull.Value ? null : old, value);
                }
                catch (Exception ex)
                {
                    if (ex is OutOfMemoryException || ex is StackOverflowException)
                        throw;
                    CellDataErrorEventArgs args = new CellDataErrorEventArgs();
                    if (CellDataError != null)
                        CellDataError(this, args);
                    if (args.RaiseErrorEvent)
                        MessageBox.Show(FindForm(), ex.Message, "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    if (args.StayInEditMode)
                        return false;
                }
            }
            CloseEditor();
            if (changed)
            {
                session.Cell.Value = value;
                if (AfterCellUpdate != null)
                    AfterCellUpdate(this, new CellEventArgs(session.Cell));
            }
            return true;
        }

        private void CloseEditor()
        {
            EditSession session = edit;
            edit = null;
            if (session == null)
                return;
            if (session.Control.ContainsFocus)
                view.Focus();
            session.Control.Visible = false;
            view.Invalidate();
        }

        #endregion

        // The inner grid: takes the navigation keys and the mouse presses the outer grid handles itself.
        private sealed class GridView : DataGridView
        {
            private readonly UltraGrid owner;

            public GridView(UltraGrid owner)
            {
                this.owner = owner;
                VirtualMode = true;
                ReadOnly = true;
                AllowUserToAddRows = false;
                AllowUserToDeleteRows = false;
                AllowUserToResizeRows = false;
                // Row selectors are turned off here whatever Override.RowSelectors says;
                // Infragistics shows them by default.
                RowHeadersVisible = false;
                SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                EditMode = DataGridViewEditMode.EditProgrammatically;
                BackgroundColor = SystemColors.Window;
                BorderStyle = BorderStyle.FixedSingle;
                StandardTab = false;
            }

            protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
            {
                if (owner.ViewKey(keyData))
                    return true;
                return base.ProcessCmdKey(ref msg, keyData);
            }

            protected override void OnMouseDown(MouseEventArgs e)
            {
                if (owner.ViewMouseDown(e))
                    return;
                owner.ViewInput(true);
                try
                {
                    base.OnMouseDown(e);
                }
                finally
                {
                    owner.ViewInput(false);
                }
            }

            protected override void OnMouseMove(MouseEventArgs e)
            {
                if (owner.ViewMouseMove(e))
                    return;
                owner.ViewInput(true);
                try
                {
                    base.OnMouseMove(e);
                }
                finally
                {
                    owner.ViewInput(false);
                }
            }

            protected override void OnMouseUp(MouseEventArgs e)
            {
                if (owner.ViewMouseUp(e))
                    return;
                owner.ViewInput(true);
                try
                {
                    base.OnMouseUp(e);
                }
                finally
                {
                    owner.ViewInput(false);
                }
                owner.ViewMouseUpDone(e);
            }

            protected override void OnKeyDown(KeyEventArgs e)
            {
                owner.ViewInput(true);
                try
                {
                    base.OnKeyDown(e);
                }
                finally
                {
                    owner.ViewInput(false);
                }
            }

            protected override bool ProcessDialogKey(Keys keyData)
            {
                owner.ViewInput(true);
                try
                {
                    return base.ProcessDialogKey(keyData);
                }
                finally
                {
                    owner.ViewInput(false);
                }
            }

            // Lets the grid forget a press whose drag the code took over.
            public void EndMouseTracking(MouseEventArgs e)
            {
                base.OnMouseUp(new MouseEventArgs(MouseButtons.Left, 0, e.X, e.Y, 0));
            }
        }

        // Editors that let the grid see Tab, Enter, Escape and the arrow keys.
        private sealed class EditTextBox : TextBox
        {
            protected override bool IsInputKey(Keys keyData)
            {
                return IsEditKey(keyData) || base.IsInputKey(keyData);
            }
        }

        private sealed class EditComboBox : ComboBox
        {
            protected override bool IsInputKey(Keys keyData)
            {
                return IsEditKey(keyData) || base.IsInputKey(keyData);
            }
        }

        // Mono's picker takes typed digits only into a selected part: the first part is selected (as Right does)
        // when the picker gets the focus, and a date separator moves on to the next part.
        private sealed class EditDatePicker : DateTimePicker
        {
            protected override bool IsInputKey(Keys keyData)
            {
                return IsEditKey(keyData) || base.IsInputKey(keyData);
            }

            protected override void OnGotFocus(EventArgs e)
            {
                base.OnGotFocus(e);
                OnKeyDown(new KeyEventArgs(Keys.Right));
            }

            protected override void OnKeyPress(KeyPressEventArgs e)
            {
                if ("/.-: ".IndexOf(e.KeyChar) >= 0)
                    OnKeyDown(new KeyEventArgs(Keys.Right));
                base.OnKeyPress(e);
            }

            public void Type(char key)
            {
                OnKeyPress(new KeyPressEventArgs(key));
            }
        }

        private static bool IsEditKey(Keys keyData)
        {
            Keys code = keyData & Keys.KeyCode;
            return code == Keys.Tab || code == Keys.Enter || code == Keys.Escape || code == Keys.Up || code == Keys.Down;
        }

        // The grid's root element: the element under a point carries the row there as its context.
        private sealed class GridElement : UIElement
        {
            private readonly UltraGrid grid;

            public GridElement(UltraGrid grid)
            {
                this.grid = grid;
            }

            /// <summary>
            /// Only rows are resolved here: a point over a data row yields one element carrying
            /// that row, and anything else yields the root itself; Infragistics returns the
            /// innermost element under the point, such as a cell, header or text element.
            /// </summary>
            public override UIElement ElementFromPoint(Point point)
            {
                Rect = grid.ClientRectangle;
                Rectangle bounds;
                UltraGridRow row = grid.RowAt(point, out bounds);
                return row != null ? new UIElement(null, row, bounds) : this;
            }
        }
    }
}
