// Stand-in for Infragistics.Win.UltraWinListView.UltraListView (third-party UI library): a WinForms ListView
// hosted in an UltraControlBase. Item images (the item's Appearance.Image, or what the draw filter paints in
// the item's image area) are rendered into the list view's image list at the current image size.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinListView
{
    public partial class UltraListView : UltraControlBase, ISupportInitialize
    {
        private readonly ListView listView;
        private UltraListViewStyle view;
        private IUIElementDrawFilter drawFilter;
        private ImageList imageList;

        public UltraListView()
        {
            Items = new UltraListViewItemsCollection(this);
            MainColumn = new UltraListViewMainColumn();
            SubItemColumns = new UltraListViewSubItemColumnsCollection(this);
            ViewSettingsDetails = new ViewSettingsDetails(this);
            ViewSettingsThumbnails = new ViewSettingsThumbnails(this);
            listView = new ListView();
            listView.HideSelection = false;
            listView.MultiSelect = true;
            listView.SelectedIndexChanged += ListView_SelectedIndexChanged;
            listView.Resize += (s, e) => FitColumns();
            HostControl(listView);
            OnColumnsChanged();
            ApplyView();
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        // Raised when the set of selected items changes.
        public event ItemSelectionChangedEventHandler ItemSelectionChanged;

        public UltraListViewItemsCollection Items { get; private set; }

        public UltraListViewMainColumn MainColumn { get; private set; }

        public UltraListViewSubItemColumnsCollection SubItemColumns { get; private set; }

        public ViewSettingsDetails ViewSettingsDetails { get; private set; }

        public ViewSettingsThumbnails ViewSettingsThumbnails { get; private set; }

        public UltraListViewStyle View
        {
            get { return view; }
            set { view = value; ApplyView(); }
        }

        // Filter given each item's image area to paint; it draws the item images from then on.
        public IUIElementDrawFilter DrawFilter
        {
            get { return drawFilter; }
            set { drawFilter = value; RenderImages(); }
        }

        public UltraListViewSelectedItemsCollection SelectedItems
        {
            get
            {
                List<UltraListViewItem> selected = new List<UltraListViewItem>();
                List<int> indices = new List<int>();
                foreach (int index in listView.SelectedIndices)
                    indices.Add(index);
                indices.Sort();
                foreach (int index in indices)
                    selected.Add((UltraListViewItem)listView.Items[index].Tag);
                return new UltraListViewSelectedItemsCollection(selected);
            }
        }

        public void BeginUpdate()
        {
            listView.BeginUpdate();
        }

        public void EndUpdate()
        {
            listView.EndUpdate();
        }

        // The item at a point of this control, or null.
        public UltraListViewItem ItemFromPoint(Point point)
        {
            ListViewItem lvi = listView.GetItemAt(point.X, point.Y);
            return lvi == null ? null : (UltraListViewItem)lvi.Tag;
        }

        /// <summary>
        /// ignoreItemWhitespace is ignored in this stub, so both overloads give the same item,
        /// unlike Infragistics, where the argument decides whether the blank space around an item
        /// counts as the item.
        /// </summary>
        public UltraListViewItem ItemFromPoint(Point point, bool ignoreItemWhitespace)
        {
            return ItemFromPoint(point);
        }

        private void ListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ItemSelectionChanged != null)
                ItemSelectionChanged(this, new ItemSelectionChangedEventArgs());
        }

        private void ApplyView()
        {
            switch (view)
            {
                case UltraListViewStyle.Details:
                    listView.View = System.Windows.Forms.View.Details;
                    break;
                case UltraListViewStyle.Tiles:
                    listView.View = System.Windows.Forms.View.Tile;
                    break;
                case UltraListViewStyle.List:
                    listView.View = System.Windows.Forms.View.List;
                    break;
                default:
                    listView.View = System.Windows.Forms.View.LargeIcon;
                    break;
            }
            listView.FullRowSelect = ViewSettingsDetails.FullRowSelect;
            FitColumns();
            RenderImages();
        }

        internal void OnViewSettingsChanged()
        {
            if (listView != null)
                ApplyView();
        }

        internal void OnColumnsChanged()
        {
            listView.Columns.Clear();
            listView.Columns.Add(MainColumn.Header);
            for (int i = 0; i < SubItemColumns.Count; i++)
                listView.Columns.Add(SubItemColumns[i].Header);
            FitColumns();
        }

        // With ResizeAllColumns the columns share the width of the list.
        private void FitColumns()
        {
            if (ViewSettingsDetails.AutoFitColumns != AutoFitColumns.ResizeAllColumns || listView.Columns.Count == 0)
                return;
            int width = listView.ClientSize.Width / listView.Columns.Count;
            foreach (ColumnHeader header in listView.Columns)
                header.Width = width;
        }

        internal void OnItemsAdded(UltraListViewItem[] items)
        {
            ListViewItem[] lvis = new ListViewItem[items.Length];
            for (int i = 0; i < items.Length; i++)
            {
                UltraListViewItem item = items[i];
                item.Owner = this;
                ListViewItem lvi = new ListViewItem(item.Text);
                lvi.Tag = item;
                for (int j = 0; j < item.SubItems.Count; j++)
                {
                    object v = item.SubItems[j].Value;
                    lvi.SubItems.Add(v == null ? string.Empty : v.ToString());
                }
                item.ListViewItem = lvi;
                ApplyColors(item);
                lvis[i] = lvi;
            }
            listView.Items.AddRange(lvis);
            foreach (UltraListViewItem item in items)
                SetItemImage(item);
        }

        internal void OnItemsCleared()
        {
            listView.Items.Clear();
            if (imageList != null)
                imageList.Images.Clear();
        }

        internal void OnItemAppearanceChanged(UltraListViewItem item)
        {
            if (item.ListViewItem == null)
                return;
            ApplyColors(item);
            SetItemImage(item);
            listView.Invalidate();
        }

        private static void ApplyColors(UltraListViewItem item)
        {
            if (!item.HasAppearance)
                return;
            if (!item.Appearance.BackColor.IsEmpty)
                item.ListViewItem.BackColor = item.Appearance.BackColor;
            if (!item.Appearance.ForeColor.IsEmpty)
                item.ListViewItem.ForeColor = item.Appearance.ForeColor;
        }

        private Size ImageSize
        {
            get { return view == UltraListViewStyle.Thumbnails ? ViewSettingsThumbnails.ImageSize : ViewSettingsDetails.ImageSize; }
        }

        // Builds a new image list at the current image size and renders every item's image into it.
        private void RenderImages()
        {
            ImageList old = imageList;
            Size size = ImageSize;
            imageList = null;
            if (size.Width > 0 && size.Height > 0)
            {
                imageList = new ImageList();
                imageList.ColorDepth = ColorDepth.Depth32Bit;
                imageList.ImageSize = new Size(Math.Min(size.Width, 256), Math.Min(size.Height, 256));
            }
            listView.BeginUpdate();
            listView.SmallImageList = imageList;
            listView.LargeImageList = imageList;
            foreach (UltraListViewItem item in Items)
            {
                item.ListViewItem.ImageIndex = -1;
                SetItemImage(item);
            }
            listView.EndUpdate();
            if (old != null)
                old.Dispose();
        }

        private void SetItemImage(UltraListViewItem item)
        {
            ListViewItem lvi = item.ListViewItem;
            Image image = imageList == null ? null : RenderImage(item, imageList.ImageSize);
            if (image == null)
            {
                lvi.ImageIndex = -1;
            }
            else if (lvi.ImageIndex >= 0 && lvi.ImageIndex < imageList.Images.Count)
            {
                imageList.Images[lvi.ImageIndex] = image;
            }
            else
            {
                imageList.Images.Add(image);
                lvi.ImageIndex = imageList.Images.Count - 1;
            }
        }

        // The item's image at the given size: painted by the draw filter when it takes the item's image
        // area, else the item's Appearance.Image scaled to fit; null when there is nothing to show.
        private Image RenderImage(UltraListViewItem item, Size size)
        {
            Image source = item.HasAppearance ? item.Appearance.Image as Image : null;
            if (source == null && drawFilter == null)
                return null;
            Bitmap bitmap = new Bitmap(size.Width, size.Height);
            bool drawn = false;
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                Rectangle rect = new Rectangle(Point.Empty, size);
                UltraListViewItemUIElement itemElement = new UltraListViewItemUIElement(item, rect);
                UltraListViewIconicImageAreaUIElement area = new UltraListViewIconicImageAreaUIElement(itemElement, item, rect);
                new UltraListViewImageUIElement(area, item, rect);
                if (drawFilter != null)
                {
                    // The draw filter is consulted here only for the item's image area and only in
                    // the BeforeDrawChildElements phase, unlike Infragistics, which offers it each
                    // element it draws.
                    UIElementDrawParams drawParams = new UIElementDrawParams(area, g);
                    if ((drawFilter.GetPhasesToFilter(ref drawParams) & DrawPhase.BeforeDrawChildElements) != 0)
                        drawn = drawFilter.DrawElement(DrawPhase.BeforeDrawChildElements, ref drawParams);
                }
                if (!drawn && source != null)
                {
                    float scale = Math.Min((float)size.Width / source.Width, (float)size.Height / source.Height);
                    int w = (int)(source.Width * scale), h = (int)(source.Height * scale);
                    g.DrawImage(source, new Rectangle((size.Width - w) / 2, (size.Height - h) / 2, w, h));
                    drawn = true;
                }
            }
            if (!drawn)
            {
                bitmap.Dispose();
                return null;
            }
            return bitmap;
        }

        // The element tree of an item as laid out now: image area (holding the image) and main text area.
        internal UltraListViewItemUIElement CreateItemElement(UltraListViewItem item, Rectangle bounds)
        {
            int index = item.ListViewItem.Index;
            UltraListViewItemUIElement element = new UltraListViewItemUIElement(item, bounds);
            Rectangle icon = listView.GetItemRect(index, ItemBoundsPortion.Icon);
            UltraListViewIconicImageAreaUIElement area = new UltraListViewIconicImageAreaUIElement(element, item, icon);
            new UltraListViewImageUIElement(area, item, icon);
            new UltraListViewMainItemTextAreaUIElement(element, item, listView.GetItemRect(index, ItemBoundsPortion.Label));
            return element;
        }
    }
}
