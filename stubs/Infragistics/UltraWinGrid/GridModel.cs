// Stand-in for the Infragistics.Win.UltraWinGrid data model (Infragistics UI library): the layout, bands,
// columns, rows and cells a grid builds over its bound data. A band is one DataTable (or the item type of a
// bound list); its child bands follow the table's DataRelations; every row knows its list object and its
// child rows in each child band.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGridLayout
    {
        internal UltraGridLayout(UltraGridBase grid)
        {
            Grid = grid;
            Bands = new BandsCollection(this);
            BandsSerializer = new BandsSerializer();
            Override = new UltraGridOverride();
            GroupByBox = new GroupByBox();
            ColScrollRegions = new ColScrollRegionsCollection();
            ValueLists = new ValueListsCollection();
            ViewStyle = ViewStyle.MultiBand;
        }

        internal UltraGridBase Grid { get; private set; }

        // The bands built from the bound data; null while nothing is bound.
        internal List<UltraGridBand> BoundBands { get; set; }

        public BandsCollection Bands { get; private set; }

        public BandsSerializer BandsSerializer { get; private set; }

        public UltraGridOverride Override { get; private set; }

        public GroupByBox GroupByBox { get; private set; }

        public ColScrollRegionsCollection ColScrollRegions { get; private set; }

        public ValueListsCollection ValueLists { get; private set; }

        public Infragistics.Win.Appearance Appearance { get; set; }

        // ResizeAllColumns fits the columns to the width; ExtendLastColumn widens the last one.
        public AutoFitStyle AutoFitStyle { get; set; }

        public UIElementBorderStyle BorderStyle { get; set; }

        public DefaultableBoolean CaptionVisible { get; set; }

        public int MaxColScrollRegions { get; set; }

        public int MaxRowScrollRegions { get; set; }

        public ScrollBounds ScrollBounds { get; set; }

        public ScrollStyle ScrollStyle { get; set; }

        // SingleBand shows the rows of the first band only.
        public ViewStyle ViewStyle { get; set; }

        public ViewStyleBand ViewStyleBand { get; set; }

        // The element covering the grid, for finding the row under a point.
        public UIElement UIElement { get { return Grid.RootElement; } }

        // Sizes the columns to the text they show.
        public void PerformAutoResizeColumns(bool sizeHiddenColumns, PerformAutoSizeType type)
        {
            // Both arguments are ignored in this stub, so hidden columns and the kind of auto-size
            // asked for change nothing; in Infragistics they decide whether hidden columns are
            // sized and which rows are measured.
            Grid.AutoResizeColumns(null);
        }
    }

    public partial class BandsCollection
    {
        private readonly UltraGridLayout layout;

        internal BandsCollection(UltraGridLayout layout)
        {
            this.layout = layout;
        }

        // The bound bands, or the designer's bands while nothing is bound.
        private List<UltraGridBand> List
        {
            get { return layout.BoundBands ?? layout.BandsSerializer.Bands; }
        }

        public int Count { get { return List.Count; } }

        public UltraGridBand this[int index] { get { return List[index]; } }
    }

    public partial class UltraGridBand
    {
        private bool colHeadersVisible = true;

        public UltraGridBand(string key, int parentIndex)
        {
            // The key and parentIndex arguments are ignored in this stub, so the band gets no key
            // from them, unlike Infragistics, where the key given here becomes the band's Key.
            Columns = new ColumnsCollection(this);
            Override = new UltraGridOverride();
            SortedColumns = new SortedColumnsCollection(this);
            ChildBands = new List<UltraGridBand>();
        }

        internal UltraGridLayout Layout { get; set; }

        internal UltraGridBand ParentBand { get; set; }

        internal List<UltraGridBand> ChildBands { get; private set; }

        // The bound table and the relation leading to it from the parent band (table binding).
        internal DataTable Table { get; set; }

        internal DataRelation Relation { get; set; }

        // The bound list (list binding of the first band).
        internal IList List { get; set; }

        internal int BandIndex { get; set; }

        public int Index { get { return BandIndex; } }

        public ColumnsCollection Columns { get; private set; }

        public UltraGridOverride Override { get; private set; }

        public SortedColumnsCollection SortedColumns { get; private set; }

        public bool ColHeadersVisible
        {
            get { return colHeadersVisible; }
            set
            {
                colHeadersVisible = value;
                LayoutChanged();
            }
        }

        internal void LayoutChanged()
        {
            if (Layout != null)
                Layout.Grid.LayoutChanged();
        }

        internal void SortChanged()
        {
            if (Layout != null)
                Layout.Grid.DataChanged();
        }

        // Every row of this band, under all parent rows.
        public IEnumerable GetRowEnumerator(GridRowType rowType)
        {
            // The rowType argument is ignored in this stub, so every row of the band is returned
            // whatever type is asked for; Infragistics returns only rows of the asked types, such
            // as data rows or group-by rows.
            List<UltraGridRow> found = new List<UltraGridRow>();
            if (Layout != null)
                Collect(Layout.Grid.Rows, found);
            return found;
        }

        private void Collect(RowsCollection rows, List<UltraGridRow> found)
        {
            foreach (UltraGridRow row in rows)
            {
                if (row.Band == this)
                    found.Add(row);
                else
                {
                    foreach (UltraGridChildBand child in row.ChildBands)
                        Collect(child.Rows, found);
                }
            }
        }

        // The first setting of the band, else of the layout, that is not Default.
        internal CellClickAction CellClickAction
        {
            get
            {
                if (Override.CellClickAction != CellClickAction.Default)
                    return Override.CellClickAction;
                return Layout != null ? Layout.Override.CellClickAction : CellClickAction.Default;
            }
        }
    }

    public partial class ColumnsCollection
    {
        private readonly List<UltraGridColumn> columns = new List<UltraGridColumn>();
        private readonly UltraGridBand band;

        internal ColumnsCollection(UltraGridBand band)
        {
            this.band = band;
        }

        internal List<UltraGridColumn> List { get { return columns; } }

        internal void Add(UltraGridColumn column)
        {
            column.Band = band;
            column.ColumnIndex = columns.Count;
            columns.Add(column);
        }

        public void AddRange(object[] newColumns)
        {
            foreach (UltraGridColumn column in newColumns)
                Add(column);
        }

        public int Count { get { return columns.Count; } }

        public UltraGridColumn this[string key]
        {
            // A key that matches no column gives null in this stub, unlike Infragistics, which
            // throws.
            get { return columns.Find(c => string.Equals(c.Key, key, StringComparison.OrdinalIgnoreCase)); }
        }

        public UltraGridColumn this[int index] { get { return columns[index]; } }
    }

    public partial class UltraGridColumn
    {
        private bool hidden;
        private int width;
        private int minWidth;
        private Type dataType;

        public UltraGridColumn(string key)
        {
            Key = key;
            Header = new UltraGridColumnHeader(this);
        }

        public UltraGridColumn(string key, int index) : this(key)
        {
        }

        public UltraGridColumn(string key, int index, int? valueList, int sortIndex, SortIndicator sortIndicator, bool hidden) : this(key)
        {
            SortIndicator = sortIndicator;
            this.hidden = hidden;
        }

        internal UltraGridBand Band { get; set; }

        internal int ColumnIndex { get; set; }

        internal SortIndicator SortIndicator { get; set; }

        // Where the value comes from: a table column, a property of the list items, or (neither) the item itself.
        internal DataColumn DataColumn { get; set; }

        internal PropertyDescriptor Property { get; set; }

        internal void LayoutChanged()
        {
            if (Band != null)
                Band.LayoutChanged();
        }

        public string Key { get; private set; }

        public int Index { get { return ColumnIndex; } }

        public UltraGridColumnHeader Header { get; private set; }

        public bool Hidden { get { return hidden; } set { hidden = value; LayoutChanged(); } }

        public int Width { get { return width; } set { width = value; LayoutChanged(); } }

        public int MinWidth { get { return minWidth; } set { minWidth = value; LayoutChanged(); } }

        public Type DataType
        {
            get
            {
                if (DataColumn != null)
                    return DataColumn.DataType;
                if (Property != null)
                    return Property.PropertyType;
                return dataType ?? typeof(object);
            }
            set { dataType = value; }
        }

        public Activation CellActivation { get; set; }

        public CellClickAction CellClickAction { get; set; }

        public DefaultableBoolean AllowGroupBy { get; set; }

        public Infragistics.Win.AutoCompleteMode AutoCompleteMode { get; set; }

        // The editor of the column's cells (a cell's own editor wins).
        public EmbeddableEditorBase Editor { get; set; }

        // A control whose kind picks the cell editor: a date picker edits dates, others edit text.
        public Control EditorControl { get; set; }

        public Infragistics.Win.UltraWinMaskedEdit.MaskMode MaskDisplayMode { get; set; }

        public char PromptChar { get; set; }

        public ColumnStyle Style { get; set; }

        public DefaultableBoolean SupportDataErrorInfo { get; set; }

        // A ValueList or UltraDropDown whose items the cells pick from and show.
        public object ValueList { get; set; }

        public void PerformAutoResize()
        {
            if (Band != null && Band.Layout != null)
                Band.Layout.Grid.AutoResizeColumns(this);
        }

        // Takes the settings a designer gave the column with the same key.
        internal void CopyDesignerSettings(UltraGridColumn designer)
        {
            hidden = designer.hidden;
            if (designer.width > 0)
                width = designer.width;
            if (designer.Header.CaptionSet)
                Header.Caption = designer.Header.Caption;
            if (designer.Header.PositionSet)
                Header.VisiblePosition = designer.Header.VisiblePosition;
            CellActivation = designer.CellActivation;
            CellClickAction = designer.CellClickAction;
            if (designer.SortIndicator == SortIndicator.Ascending || designer.SortIndicator == SortIndicator.Descending)
                Band.SortedColumns.Keys.Add(new KeyValuePair<string, bool>(Key, designer.SortIndicator == SortIndicator.Descending));
        }

        // The column's place in the display order of its band.
        internal int DisplayOrder { get { return Header.PositionSet ? Header.VisiblePosition : ColumnIndex; } }
    }

    public partial class RowsCollection : IEnumerable
    {
        internal RowsCollection(List<UltraGridRow> rows)
        {
            List = rows;
        }

        internal List<UltraGridRow> List { get; private set; }

        public int Count { get { return List.Count; } }

        public UltraGridRow this[int index] { get { return List[index]; } }

        public IEnumerator GetEnumerator()
        {
            return List.GetEnumerator();
        }
    }

    public partial class UltraGridChildBand
    {
        internal UltraGridChildBand(UltraGridBand band, RowsCollection rows)
        {
            Band = band;
            Rows = rows;
        }

        internal UltraGridBand Band { get; private set; }

        public RowsCollection Rows { get; private set; }
    }

    public partial class ChildBandsCollection : IEnumerable
    {
        internal ChildBandsCollection(List<UltraGridChildBand> bands)
        {
            List = bands;
        }

        internal List<UltraGridChildBand> List { get; private set; }

        public int Count { get { return List.Count; } }

        public UltraGridChildBand this[int index] { get { return List[index]; } }

        public IEnumerator GetEnumerator()
        {
            return List.GetEnumerator();
        }
    }

    public partial class UltraGridRow
    {
        private bool expanded;
        private bool hidden;
        private int height;
        private CellsCollection cells;
        private Infragistics.Win.Appearance appearance;

        internal UltraGridRow(UltraGridBand band, object listObject, UltraGridRow parentRow)
        {
            Band = band;
            ListObject = listObject;
            ParentRow = parentRow;
            ChildBands = new ChildBandsCollection(new List<UltraGridChildBand>());
        }

        public UltraGridBand Band { get; private set; }

        public object ListObject { get; internal set; }

        public UltraGridRow ParentRow { get; internal set; }

        public ChildBandsCollection ChildBands { get; internal set; }

        // Position among the rows of the same parent (or of the grid).
        public int Index { get; internal set; }

        public bool IsDataRow { get { return true; } }

        private UltraGridBase Grid { get { return Band.Layout.Grid; } }

        public CellsCollection Cells
        {
            get
            {
                if (cells == null)
                    cells = new CellsCollection(this);
                return cells;
            }
        }

        public Infragistics.Win.Appearance Appearance
        {
            get
            {
                if (appearance == null)
                    appearance = new Infragistics.Win.Appearance();
                return appearance;
            }
        }

        // Expanding raises the grid's BeforeRowExpanded, which may cancel it.
        public bool Expanded
        {
            get { return expanded; }
            set
            {
                if (expanded == value)
                    return;
                if (value && !Grid.BeforeExpand(this))
                    return;
                expanded = value;
                Grid.LayoutChanged();
            }
        }

        // Expands without asking the grid (to show an activated child row).
        internal void ExpandSilently()
        {
            if (expanded)
                return;
            expanded = true;
            Grid.LayoutChanged();
        }

        public void ExpandAll()
        {
            Expanded = true;
            foreach (UltraGridChildBand child in ChildBands)
            {
                foreach (UltraGridRow row in child.Rows)
                    row.ExpandAll();
            }
        }

        public bool Hidden { get { return hidden; } set { hidden = value; Grid.LayoutChanged(); } }

        public int Height { get { return height; } set { height = value; Grid.LayoutChanged(); } }

        public bool HasChild()
        {
            return GetChild(ChildRow.First) != null;
        }

        public UltraGridRow GetChild(ChildRow child)
        {
            // The ChildRow argument is ignored in this stub: the first row of the first child band
            // that has rows is returned, so asking for the last child gives the same row as asking
            // for the first, unlike Infragistics, which returns the last child row for
            // ChildRow.Last.
            foreach (UltraGridChildBand band in ChildBands)
            {
                if (band.Rows.Count > 0)
                    return band.Rows[0];
            }
            return null;
        }

        // Nesting depth: 0 for the grid's own rows.
        internal int Depth
        {
            get
            {
                int depth = 0;
                for (UltraGridRow row = ParentRow; row != null; row = row.ParentRow)
                    depth++;
                return depth;
            }
        }

        // The table row behind a row of a bound table; null once it has left its table.
        internal DataRow DataRow
        {
            get
            {
                DataRowView view = ListObject as DataRowView;
                if (view == null)
                    return null;
                DataRow row = view.Row;
                return row.RowState == DataRowState.Detached || row.RowState == DataRowState.Deleted ? null : row;
            }
        }

        internal object GetValue(UltraGridColumn column)
        {
            if (column.DataColumn != null)
            {
                DataRow row = DataRow;
                return row != null ? row[column.DataColumn] : null;
            }
            if (column.Property != null)
                return column.Property.GetValue(ListObject);
            return ListObject;
        }

        // Stores a value, converted to the column's type (empty text clears a non-text value).
        internal void SetValue(UltraGridColumn column, object value)
        {
            value = ConvertValue(column, value);
            if (column.DataColumn != null)
            {
                DataRow row = DataRow;
                if (row != null)
                    row[column.DataColumn] = value ?? DBNull.Value;
            }
            else if (column.Property != null && !column.Property.IsReadOnly)
            {
                column.Property.SetValue(ListObject, value);
            }
            Grid.ValuesChanged();
        }

        internal static object ConvertValue(UltraGridColumn column, object value)
        {
            Type type = column.DataType;
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null || value == DBNull.Value || type == typeof(object) || type.IsInstanceOfType(value))
                return value == DBNull.Value ? null : value;
            string text = value as string;
            if (text != null && text.Length == 0)
                return null;
            if (type.IsEnum)
                return text != null ? Enum.Parse(type, text, true) : Enum.ToObject(type, value);
            return Convert.ChangeType(value, type, CultureInfo.CurrentCulture);
        }
    }

    public partial class CellsCollection
    {
        private readonly UltraGridRow row;
        private readonly Dictionary<UltraGridColumn, UltraGridCell> cells = new Dictionary<UltraGridColumn, UltraGridCell>();

        internal CellsCollection(UltraGridRow row)
        {
            this.row = row;
        }

        public int Count { get { return row.Band.Columns.Count; } }

        public UltraGridCell this[string key]
        {
            get
            {
                UltraGridColumn column = row.Band.Columns[key];
                // A key that matches no column gives a null cell in this stub, unlike
                // Infragistics, which throws.
                return column != null ? this[column] : null;
            }
        }

        public UltraGridCell this[int index] { get { return this[row.Band.Columns[index]]; } }

        internal UltraGridCell this[UltraGridColumn column]
        {
            get
            {
                UltraGridCell cell;
                if (!cells.TryGetValue(column, out cell))
                {
                    cell = new UltraGridCell(row, column);
                    cells.Add(column, cell);
                }
                return cell;
            }
        }

        // The cell of the column if it was created (so it may carry its own settings), else null.
        internal UltraGridCell Existing(UltraGridColumn column)
        {
            UltraGridCell cell;
            cells.TryGetValue(column, out cell);
            return cell;
        }
    }

    public partial class UltraGridCell
    {
        private Activation? activation;
        private ColumnStyle? style;
        private EmbeddableEditorBase editor;
        private Control editorControl;
        private object valueList;
        private Infragistics.Win.Appearance appearance;

        internal UltraGridCell(UltraGridRow row, UltraGridColumn column)
        {
            Row = row;
            Column = column;
        }

        public UltraGridRow Row { get; private set; }

        public UltraGridColumn Column { get; private set; }

        public UltraGridBand Band { get { return Row.Band; } }

        private UltraGridBase Grid { get { return Row.Band.Layout.Grid; } }

        public Activation Activation
        {
            get { return activation ?? Column.CellActivation; }
            set { activation = value; Grid.ValuesChanged(); }
        }

        public ColumnStyle Style
        {
            get { return style ?? Column.Style; }
            set { style = value; }
        }

        public EmbeddableEditorBase Editor
        {
            get { return editor ?? Column.Editor; }
            set { editor = value; }
        }

        public Control EditorControl
        {
            get { return editorControl ?? Column.EditorControl; }
            set { editorControl = value; }
        }

        public object ValueList
        {
            get { return valueList ?? Column.ValueList; }
            set { valueList = value; Grid.ValuesChanged(); }
        }

        public Infragistics.Win.Appearance Appearance
        {
            get
            {
                if (appearance == null)
                {
                    appearance = new Infragistics.Win.Appearance();
                    appearance.Changed += (s, e) => Grid.ValuesChanged();
                }
                return appearance;
            }
        }

        // The image set on the cell, or null.
        internal Image Image { get { return appearance != null ? appearance.ImageValue : null; } }

        public string ToolTipText { get; set; }

        public bool IsInEditMode { get { return Grid.EditText(this) != null; } }

        public object Value
        {
            get { return Row.GetValue(Column); }
            set { Row.SetValue(Column, value); }
        }

        // The shown text: the text being typed while the cell is edited, else the value as the cell shows it.
        public string Text
        {
            get { return Grid.EditText(this) ?? FormatValue(Value); }
        }

        internal string FormatValue(object value)
        {
            if (value == null || value == DBNull.Value)
                return string.Empty;
            foreach (ValueListItem item in UltraGridBase.ListItems(ListSource))
            {
                if (Equals(item.DataValue, value) || (item.DataValue != null && item.DataValue.ToString() == value.ToString()))
                    return item.ToString();
            }
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        // The list the cell picks from: its combo editor's list, else its (or its column's) value list.
        internal object ListSource
        {
            get
            {
                EditorWithCombo combo = Editor as EditorWithCombo;
                if (combo != null && combo.Owner != null)
                    return combo.Owner.Settings.ValueList;
                return ValueList;
            }
        }

        // The data row's error for this column when the grid shows data errors.
        internal string ErrorText
        {
            get
            {
                DataRow row = Row.DataRow;
                if (row == null || Column.DataColumn == null)
                    return string.Empty;
                return row.GetColumnError(Column.DataColumn);
            }
        }
    }

    public partial class Selected
    {
        internal Selected(UltraGridBase grid)
        {
            Rows = new SelectedRowsCollection(grid);
        }

        public SelectedRowsCollection Rows { get; private set; }
    }

    // The selected rows; also the data the grid hands to DoDragDrop when its rows are dragged.
    public partial class SelectedRowsCollection : IEnumerable
    {
        private readonly UltraGridBase grid;

        internal SelectedRowsCollection(UltraGridBase grid)
        {
            this.grid = grid;
            List = new List<UltraGridRow>();
        }

        internal List<UltraGridRow> List { get; private set; }

        public int Count { get { return List.Count; } }

        public UltraGridRow this[int index] { get { return List[index]; } }

        public void Add(UltraGridRow row)
        {
            if (!List.Contains(row))
                List.Add(row);
            grid.SelectionChangedByCode();
        }

        public void Clear()
        {
            List.Clear();
            grid.SelectionChangedByCode();
        }

        public IEnumerator GetEnumerator()
        {
            return List.GetEnumerator();
        }
    }
}
