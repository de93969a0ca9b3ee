// Stand-in for the Infragistics.Win.UltraWinListView items, columns, collections, UI elements, enums and
// events (third-party UI library). The control itself is in UltraListView.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinListView
{
    public enum UltraListViewStyle { List, Details, Thumbnails, Tiles, Icons }

    public enum ColumnAutoSizeMode { None, Header, ColumnContent, AllItems }

    public enum AutoFitColumns { None, ResizeAllColumns, ExtendLastColumn }

    /// <summary>
    /// The event args carry no data in this stub, while the library's args hold the selected items.
    /// </summary>
    public delegate void ItemSelectionChangedEventHandler(object sender, ItemSelectionChangedEventArgs e);

    public partial class ItemSelectionChangedEventArgs : EventArgs
    {
    }

    public partial class UltraListViewItem
    {
        private object value;
        private Appearance appearance;

        public UltraListViewItem(object value, object[] subItemValues)
        {
            this.value = value;
            SubItems = new UltraListViewSubItemsCollection(subItemValues);
        }

        internal UltraListView Owner { get; set; }

        // The WinForms item showing this item while it is in a list view.
        internal ListViewItem ListViewItem { get; set; }

        public string Key { get; internal set; }

        public object Tag { get; set; }

        public object Value
        {
            get { return value; }
            set
            {
                this.value = value;
                if (ListViewItem != null)
                    ListViewItem.Text = Text;
            }
        }

        public string Text { get { return value == null ? string.Empty : value.ToString(); } }

        public UltraListViewSubItemsCollection SubItems { get; private set; }

        public Appearance Appearance
        {
            get
            {
                if (appearance == null)
                {
                    appearance = new Appearance();
                    appearance.Changed += (s, e) => { if (Owner != null) Owner.OnItemAppearanceChanged(this); };
                }
                return appearance;
            }
        }

        internal bool HasAppearance { get { return appearance != null; } }

        public int Index { get { return Owner == null ? -1 : Owner.Items.IndexOf(this); } }

        public void BringIntoView()
        {
            if (ListViewItem != null)
                ListViewItem.EnsureVisible();
        }

        // The element tree of the item as shown now, or null when the item is not in a list view.
        public UltraListViewItemUIElement UIElement
        {
            get { return Owner == null || ListViewItem == null ? null : Owner.CreateItemElement(this, ListViewItem.Bounds); }
        }
    }

    public partial class UltraListViewSubItem
    {
        internal UltraListViewSubItem(object value)
        {
            Value = value;
        }

        public object Value { get; set; }
    }

    public partial class UltraListViewSubItemsCollection
    {
        private readonly List<UltraListViewSubItem> subItems = new List<UltraListViewSubItem>();

        internal UltraListViewSubItemsCollection(object[] values)
        {
            if (values != null)
            {
                foreach (object v in values)
                    subItems.Add(new UltraListViewSubItem(v));
            }
        }

        public int Count { get { return subItems.Count; } }

        public UltraListViewSubItem this[int index] { get { return subItems[index]; } }
    }

    public partial class UltraListViewItemsCollection : IEnumerable<UltraListViewItem>
    {
        private readonly List<UltraListViewItem> items = new List<UltraListViewItem>();
        private readonly UltraListView owner;

        internal UltraListViewItemsCollection(UltraListView owner)
        {
            this.owner = owner;
        }

        public UltraListViewItem Add(UltraListViewItem item)
        {
            items.Add(item);
            owner.OnItemsAdded(new UltraListViewItem[] { item });
            return item;
        }

        // Adds an empty item under the given key.
        public UltraListViewItem Add(string key)
        {
            UltraListViewItem item = new UltraListViewItem(null, null);
            item.Key = key;
            return Add(item);
        }

        public void AddRange(UltraListViewItem[] newItems)
        {
            items.AddRange(newItems);
            owner.OnItemsAdded(newItems);
        }

        public void Clear()
        {
            owner.OnItemsCleared();
            foreach (UltraListViewItem item in items)
            {
                item.Owner = null;
                item.ListViewItem = null;
            }
            items.Clear();
        }

        public int Count { get { return items.Count; } }

        public UltraListViewItem this[int index] { get { return items[index]; } }

        public UltraListViewItem this[string key]
        {
            get { return items.Find(i => i.Key == key); }
        }

        internal int IndexOf(UltraListViewItem item)
        {
            return items.IndexOf(item);
        }

        public IEnumerator<UltraListViewItem> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public partial class UltraListViewSelectedItemsCollection : IEnumerable<UltraListViewItem>
    {
        private readonly List<UltraListViewItem> items = new List<UltraListViewItem>();

        internal UltraListViewSelectedItemsCollection(IEnumerable<UltraListViewItem> selected)
        {
            items.AddRange(selected);
        }

        public int Count { get { return items.Count; } }

        public UltraListViewItem this[int index] { get { return items[index]; } }

        public void CopyTo(UltraListViewItem[] array, int index)
        {
            items.CopyTo(array, index);
        }

        public IEnumerator<UltraListViewItem> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public partial class UltraListViewMainColumn
    {
        internal readonly ColumnHeader Header = new ColumnHeader();

        public string Key { get; set; }

        public string Text { get { return Header.Text; } set { Header.Text = value; } }

        /// <summary>
        /// AllowMoving and AutoSizeMode are only stored in this stub, while in the library they
        /// control column dragging and auto-sizing.
        /// </summary>
        public DefaultableBoolean AllowMoving { get; set; }

        public ColumnAutoSizeMode AutoSizeMode { get; set; }
    }

    public partial class UltraListViewSubItemColumn
    {
        internal readonly ColumnHeader Header = new ColumnHeader();

        public UltraListViewSubItemColumn(string key)
        {
            Key = key;
        }

        public string Key { get; set; }

        public string Text { get { return Header.Text; } set { Header.Text = value; } }
    }

    public partial class UltraListViewSubItemColumnsCollection
    {
        private readonly List<UltraListViewSubItemColumn> columns = new List<UltraListViewSubItemColumn>();
        private readonly UltraListView owner;

        internal UltraListViewSubItemColumnsCollection(UltraListView owner)
        {
            this.owner = owner;
        }

        public void AddRange(UltraListViewSubItemColumn[] newColumns)
        {
            columns.AddRange(newColumns);
            owner.OnColumnsChanged();
        }

        public UltraListViewSubItemColumn this[int index] { get { return columns[index]; } }

        internal int Count { get { return columns.Count; } }
    }

    public partial class ViewSettingsDetails
    {
        private readonly UltraListView owner;
        private AutoFitColumns autoFitColumns;
        private bool fullRowSelect;
        private Size imageSize = new Size(16, 16);

        internal ViewSettingsDetails(UltraListView owner)
        {
            this.owner = owner;
        }

        public AutoFitColumns AutoFitColumns
        {
            get { return autoFitColumns; }
            set { autoFitColumns = value; owner.OnViewSettingsChanged(); }
        }

        public bool FullRowSelect
        {
            get { return fullRowSelect; }
            set { fullRowSelect = value; owner.OnViewSettingsChanged(); }
        }

        // Size of the item images in the non-thumbnail views; an empty size shows none.
        public Size ImageSize
        {
            get { return imageSize; }
            set { imageSize = value; owner.OnViewSettingsChanged(); }
        }
    }

    public partial class ViewSettingsThumbnails
    {
        private readonly UltraListView owner;
        private Size imageSize = new Size(96, 96);

        internal ViewSettingsThumbnails(UltraListView owner)
        {
            this.owner = owner;
        }

        public Size ImageSize
        {
            get { return imageSize; }
            set { imageSize = value; owner.OnViewSettingsChanged(); }
        }
    }

    // An item's area (context: the item).
    public partial class UltraListViewItemUIElement : UIElement
    {
        internal UltraListViewItemUIElement(UltraListViewItem item, Rectangle rect) : base(null, item, rect)
        {
            Item = item;
        }

        public UltraListViewItem Item { get; private set; }
    }

    // The box an item's image is drawn in.
    public partial class UltraListViewIconicImageAreaUIElement : UIElement
    {
        internal UltraListViewIconicImageAreaUIElement(UIElement parent, UltraListViewItem item, Rectangle rect) : base(parent, item, rect)
        {
        }
    }

    // An item's image.
    public partial class UltraListViewImageUIElement : UIElement
    {
        internal UltraListViewImageUIElement(UIElement parent, UltraListViewItem item, Rectangle rect) : base(parent, item, rect)
        {
        }
    }

    // The area of an item's main text.
    public partial class UltraListViewMainItemTextAreaUIElement : UIElement
    {
        internal UltraListViewMainItemTextAreaUIElement(UIElement parent, UltraListViewItem item, Rectangle rect) : base(parent, item, rect)
        {
        }
    }
}
