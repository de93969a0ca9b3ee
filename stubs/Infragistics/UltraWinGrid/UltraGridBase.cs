// Stand-in for Infragistics.Win.UltraWinGrid.UltraGridBase and UltraDropDown (Infragistics UI library): the
// binding shared by the grid and the drop-down. A DataSet binds its first table (or the named one) as band 0
// and the tables its DataRelations lead to as child bands; a DataTable, DataView, BindingSource or list binds
// one band. The rows follow later changes of the bound tables (and of IBindingList sources).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    public abstract partial class UltraGridBase : UltraControlBase
    {
        private readonly List<DataTable> watchedTables = new List<DataTable>();
        private IBindingList watchedList;
        private object dataSource;
        private string dataMember;
        private RowsCollection rows = new RowsCollection(new List<UltraGridRow>());
        private bool dataDirty;
        private bool syncing;
        private bool structureChanged;
        private bool initializing;
        private bool bindPending;
        private UIElement rootElement;

        protected UltraGridBase()
        {
            DisplayLayout = new UltraGridLayout(this);
        }

        public UltraGridLayout DisplayLayout { get; private set; }

        public object DataSource
        {
            get { return dataSource; }
            set { Bind(value, null); }
        }

        // The rows of the first band.
        public RowsCollection Rows
        {
            get
            {
                EnsureSynced();
                return rows;
            }
        }

        internal virtual UIElement RootElement
        {
            get
            {
                if (rootElement == null)
                    rootElement = new UIElement();
                return rootElement;
            }
        }

        internal virtual void AutoResizeColumns(UltraGridColumn column)
        {
        }

        // The display must be rebuilt (rows shown, columns, sizes).
        internal virtual void LayoutChanged()
        {
        }

        // Cell values changed; the display only needs repainting.
        internal virtual void ValuesChanged()
        {
        }

        internal virtual void SelectionChangedByCode()
        {
        }

        // Asks whether the row may expand.
        internal virtual bool BeforeExpand(UltraGridRow row)
        {
            return true;
        }

        // The text being typed into the cell, or null when the cell is not being edited.
        internal virtual string EditText(UltraGridCell cell)
        {
            return null;
        }

        internal virtual void OnRebinding()
        {
        }

        internal virtual void OnBandsBuilt()
        {
        }

        // The bound data changed; the rows are read again when next needed.
        internal virtual void OnDataDirty()
        {
        }

        internal virtual void OnRowsSynced(List<UltraGridRow> created, HashSet<UltraGridRow> alive, bool structureChanged)
        {
        }

        // While a designer initializes the grid, a data source is only taken; it is bound at EndInitBinding.
        internal void BeginInitBinding()
        {
            initializing = true;
        }

        internal void EndInitBinding()
        {
            initializing = false;
            if (bindPending)
            {
                bindPending = false;
                Bind(dataSource, dataMember);
            }
        }

        internal void Bind(object source, string member)
        {
            if (initializing)
            {
                dataSource = source;
                dataMember = member;
                bindPending = true;
                return;
            }
            Unwatch();
            dataSource = source;
            dataMember = member;
            rows = new RowsCollection(new List<UltraGridRow>());
            DisplayLayout.BoundBands = BuildBands();
            Watch();
            OnRebinding();
            if (DisplayLayout.BoundBands != null)
                OnBandsBuilt();
            dataDirty = true;
            EnsureSynced();
        }

        // Reads the rows again from the bound data.
        internal void Resync()
        {
            dataDirty = true;
            EnsureSynced();
        }

        internal void DataChanged()
        {
            dataDirty = true;
            OnDataDirty();
        }

        private List<UltraGridBand> BuildBands()
        {
            object source = dataSource;
            PropertyDescriptorCollection properties = null;
            BindingSource bindingSource = source as BindingSource;
            if (bindingSource != null)
            {
                if (bindingSource.List is DataView)
                    source = ((DataView)bindingSource.List).Table;
                else
                {
                    source = bindingSource.List;
                    properties = ((ITypedList)bindingSource).GetItemProperties(null);
                }
            }
            DataSet set = source as DataSet;
            if (set != null)
                source = string.IsNullOrEmpty(dataMember) ? (set.Tables.Count > 0 ? set.Tables[0] : null) : set.Tables[dataMember];
            // A DataView is swapped for its table here, and rows are later read from that table's
            // DefaultView (see ItemsOf), so a separate DataView's own RowFilter and Sort have no
            // effect in this stub, unlike the Infragistics grid, which shows the rows of the view
            // it is bound to.
            if (source is DataView)
                source = ((DataView)source).Table;

            List<UltraGridBand> bands = new List<UltraGridBand>();
            DataTable table = source as DataTable;
            IList list = source as IList;
            if (table != null)
                AddTableBand(bands, table, null, null);
            else if (list != null)
                AddListBand(bands, list, properties);
            else
                return null;

            // Designer bands give their column settings to the bound bands at the same position.
            for (int i = 0; i < bands.Count && i < DisplayLayout.BandsSerializer.Bands.Count; i++)
            {
                UltraGridBand designer = DisplayLayout.BandsSerializer.Bands[i];
                bands[i].ColHeadersVisible = designer.ColHeadersVisible;
                foreach (UltraGridColumn column in designer.Columns.List)
                {
                    UltraGridColumn bound = bands[i].Columns[column.Key];
                    if (bound != null)
                        bound.CopyDesignerSettings(column);
                }
            }
            return bands;
        }

        private UltraGridBand NewBand(List<UltraGridBand> bands, string key, UltraGridBand parent)
        {
            UltraGridBand band = new UltraGridBand(key, parent != null ? parent.Index : -1);
            band.Layout = DisplayLayout;
            band.ParentBand = parent;
            band.BandIndex = bands.Count;
            if (parent != null)
                parent.ChildBands.Add(band);
            bands.Add(band);
            return band;
        }

        private void AddTableBand(List<UltraGridBand> bands, DataTable table, DataRelation relation, UltraGridBand parent)
        {
            UltraGridBand band = NewBand(bands, table.TableName, parent);
            band.Table = table;
            band.Relation = relation;
            foreach (DataColumn column in table.Columns)
                band.Columns.Add(new UltraGridColumn(column.ColumnName) { DataColumn = column });
            foreach (DataRelation child in table.ChildRelations)
            {
                bool loop = false;
                for (UltraGridBand b = band; b != null; b = b.ParentBand)
                    loop |= b.Table == child.ChildTable;
                if (!loop)
                    AddTableBand(bands, child.ChildTable, child, band);
            }
        }

        private void AddListBand(List<UltraGridBand> bands, IList list, PropertyDescriptorCollection properties)
        {
            Type itemType = ListBindingHelper.GetListItemType(list);
            UltraGridBand band = NewBand(bands, itemType.Name, null);
            band.List = list;
            // A list of simple values shows the values themselves.
            if (itemType.IsPrimitive || itemType == typeof(string) || itemType == typeof(decimal) || itemType == typeof(DateTime))
            {
                band.Columns.Add(new UltraGridColumn("Value"));
                return;
            }
            foreach (PropertyDescriptor property in properties ?? ListBindingHelper.GetListItemProperties(list))
            {
                Type type = property.PropertyType;
                if (type != typeof(string) && type != typeof(byte[]) && typeof(IEnumerable).IsAssignableFrom(type))
                    continue;
                band.Columns.Add(new UltraGridColumn(property.Name) { Property = property });
            }
        }

        private void Watch()
        {
            if (DisplayLayout.BoundBands == null)
                return;
            foreach (UltraGridBand band in DisplayLayout.BoundBands)
            {
                if (band.Table != null && !watchedTables.Contains(band.Table))
                {
                    band.Table.RowChanged += Table_RowChanged;
                    band.Table.RowDeleted += Table_RowChanged;
                    band.Table.TableCleared += Table_TableCleared;
                    watchedTables.Add(band.Table);
                }
                if (band.List is IBindingList)
                {
                    watchedList = (IBindingList)band.List;
                    watchedList.ListChanged += List_ListChanged;
                }
            }
        }

        private void Unwatch()
        {
            foreach (DataTable table in watchedTables)
            {
                table.RowChanged -= Table_RowChanged;
                table.RowDeleted -= Table_RowChanged;
                table.TableCleared -= Table_TableCleared;
            }
            watchedTables.Clear();
            if (watchedList != null)
                watchedList.ListChanged -= List_ListChanged;
            watchedList = null;
        }

        private void Table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            if (e.Action != DataRowAction.Commit && e.Action != DataRowAction.Rollback && e.Action != DataRowAction.Nothing)
                DataChanged();
        }

        private void Table_TableCleared(object sender, DataTableClearEventArgs e)
        {
            DataChanged();
        }

        private void List_ListChanged(object sender, ListChangedEventArgs e)
        {
            DataChanged();
        }

        // Brings the rows up to date with the data, keeping the row objects of items still there.
        internal void EnsureSynced()
        {
            if (!dataDirty || syncing)
                return;
            dataDirty = false;
            List<UltraGridBand> bands = DisplayLayout.BoundBands;
            if (bands == null)
            {
                rows = new RowsCollection(new List<UltraGridRow>());
                return;
            }
            List<UltraGridRow> created = new List<UltraGridRow>();
            HashSet<UltraGridRow> alive = new HashSet<UltraGridRow>();
            syncing = true;
            try
            {
                Dictionary<Tuple<UltraGridBand, object>, UltraGridRow> old = new Dictionary<Tuple<UltraGridBand, object>, UltraGridRow>();
                CollectRows(rows, old);
                Dictionary<DataTable, Dictionary<DataRow, DataRowView>> views = new Dictionary<DataTable, Dictionary<DataRow, DataRowView>>();
                structureChanged = false;
                rows = new RowsCollection(BuildRows(bands[0], null, old, views, created, alive));
                structureChanged |= old.Count > 0 || created.Count > 0;
            }
            finally
            {
                syncing = false;
            }
            OnRowsSynced(created, alive, structureChanged);
        }

        private static object KeyOf(object item)
        {
            DataRowView view = item as DataRowView;
            return view != null ? view.Row : item;
        }

        private static void CollectRows(RowsCollection rows, Dictionary<Tuple<UltraGridBand, object>, UltraGridRow> found)
        {
            foreach (UltraGridRow row in rows)
            {
                Tuple<UltraGridBand, object> key = Tuple.Create(row.Band, KeyOf(row.ListObject));
                if (key.Item2 != null && !found.ContainsKey(key))
                    found.Add(key, row);
                foreach (UltraGridChildBand child in row.ChildBands)
                    CollectRows(child.Rows, found);
            }
        }

        private List<UltraGridRow> BuildRows(UltraGridBand band, UltraGridRow parent, Dictionary<Tuple<UltraGridBand, object>, UltraGridRow> old,
            Dictionary<DataTable, Dictionary<DataRow, DataRowView>> views, List<UltraGridRow> created, HashSet<UltraGridRow> alive)
        {
            List<UltraGridRow> list = new List<UltraGridRow>();
            foreach (object item in ItemsOf(band, parent, views))
            {
                Tuple<UltraGridBand, object> key = Tuple.Create(band, KeyOf(item));
                UltraGridRow row;
                if (key.Item2 != null && old.TryGetValue(key, out row))
                {
                    old.Remove(key);
                    structureChanged |= row.ParentRow != parent || row.Index != list.Count;
                    row.ListObject = item;
                    row.ParentRow = parent;
                }
                else
                {
                    row = new UltraGridRow(band, item, parent);
                    created.Add(row);
                }
                alive.Add(row);
                list.Add(row);
            }
            Sort(band, list);
            for (int i = 0; i < list.Count; i++)
            {
                UltraGridRow row = list[i];
                row.Index = i;
                List<UltraGridChildBand> children = new List<UltraGridChildBand>();
                foreach (UltraGridBand childBand in band.ChildBands)
                    children.Add(new UltraGridChildBand(childBand, new RowsCollection(BuildRows(childBand, row, old, views, created, alive))));
                row.ChildBands = new ChildBandsCollection(children);
            }
            return list;
        }

        private static IEnumerable ItemsOf(UltraGridBand band, UltraGridRow parent, Dictionary<DataTable, Dictionary<DataRow, DataRowView>> views)
        {
            if (band.List != null)
                return parent == null ? band.List : new object[0];
            if (parent == null)
                return band.Table.DefaultView;
            List<DataRowView> items = new List<DataRowView>();
            DataRow parentRow = parent.DataRow;
            if (parentRow == null)
                return items;
            Dictionary<DataRow, DataRowView> map;
            if (!views.TryGetValue(band.Table, out map))
            {
                map = new Dictionary<DataRow, DataRowView>();
                foreach (DataRowView view in band.Table.DefaultView)
                    map[view.Row] = view;
                views.Add(band.Table, map);
            }
            foreach (DataRow child in parentRow.GetChildRows(band.Relation))
            {
                DataRowView view;
                if (map.TryGetValue(child, out view))
                    items.Add(view);
            }
            return items;
        }

        // Orders the rows by the band's sorted columns; rows that compare equal keep their order.
        private static void Sort(UltraGridBand band, List<UltraGridRow> list)
        {
            List<KeyValuePair<UltraGridColumn, bool>> keys = band.SortedColumns.Keys
                .Select(k => new KeyValuePair<UltraGridColumn, bool>(band.Columns[k.Key], k.Value))
                .Where(k => k.Key != null).ToList();
            if (keys.Count == 0 || list.Count < 2)
                return;
            List<KeyValuePair<UltraGridRow, int>> indexed = list.Select((r, i) => new KeyValuePair<UltraGridRow, int>(r, i)).ToList();
            indexed.Sort((a, b) =>
            {
                foreach (KeyValuePair<UltraGridColumn, bool> key in keys)
                {
                    int c = Compare(a.Key.GetValue(key.Key), b.Key.GetValue(key.Key));
                    if (c != 0)
                        return key.Value ? -c : c;
                }
                return a.Value.CompareTo(b.Value);
            });
            for (int i = 0; i < list.Count; i++)
                list[i] = indexed[i].Key;
        }

        private static int Compare(object a, object b)
        {
            bool aNull = a == null || a == DBNull.Value, bNull = b == null || b == DBNull.Value;
            if (aNull || bNull)
                return aNull == bNull ? 0 : (aNull ? -1 : 1);
            if (a.GetType() == b.GetType() && a is IComparable)
                return ((IComparable)a).CompareTo(b);
            return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture);
        }

        // The items a ValueList or UltraDropDown offers.
        internal static IEnumerable<ValueListItem> ListItems(object source)
        {
            ValueList list = source as ValueList;
            if (list != null)
                return list.ValueListItems;
            UltraDropDown dropDown = source as UltraDropDown;
            if (dropDown != null)
                return dropDown.Items();
            return new ValueListItem[0];
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Unwatch();
            base.Dispose(disposing);
        }
    }

    // A hidden list of values bound like a grid; cells and combo editors given it pick from its rows.
    public partial class UltraDropDown : UltraGridBase
    {
        // The column shown for each row (the value column when not set).
        public string DisplayMember { get; set; }

        // The column whose value a pick stores (the first column when not set).
        public string ValueMember { get; set; }

        internal List<ValueListItem> Items()
        {
            List<ValueListItem> items = new List<ValueListItem>();
            List<UltraGridBand> bands = DisplayLayout.BoundBands;
            if (bands == null || bands[0].Columns.Count == 0)
                return items;
            UltraGridBand band = bands[0];
            UltraGridColumn valueColumn = (ValueMember != null ? band.Columns[ValueMember] : null) ?? band.Columns[0];
            UltraGridColumn displayColumn = (DisplayMember != null ? band.Columns[DisplayMember] : null) ?? valueColumn;
            foreach (UltraGridRow row in Rows)
            {
                object display = row.GetValue(displayColumn);
                items.Add(new ValueListItem(row.GetValue(valueColumn), display == null ? string.Empty : display.ToString()));
            }
            return items;
        }
    }
}
