// Stand-in for Infragistics.Win.UltraWinToolbars.UltraToolbarsManager and UltraToolbarsDockArea (Infragistics
// UI library): builds a MenuStrip for the main menu bar and a ToolStrip per other toolbar in the top dock area
// of its form, raises ToolClick / ToolValueChanged / BeforeToolDropdown for the tools, and keeps the items in
// step with the tools' shared properties.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace Infragistics.Win.UltraWinToolbars
{
    public partial class UltraToolbarsManager : Component, ISupportInitialize
    {
        // One shown item (or separator) and the tool it shows.
        private class ItemBinding
        {
            public ToolBase Tool;
            public ToolBase Root;
            public SharedProps Props;
            public ToolStripItem Item;
            public bool InMenu;
            public bool LargeImage;
            public ToolDisplayStyle Style;
            public bool SeparatorOnly;
        }

        private readonly List<ItemBinding> bindings = new List<ItemBinding>();
        private readonly List<UltraToolbarsDockArea> dockAreas = new List<UltraToolbarsDockArea>();
        private bool initializing;
        private int updateDepth;
        private bool updating;

        public UltraToolbarsManager()
        {
            Tools = new RootToolsCollection(this);
            Toolbars = new UltraToolbarsCollection(this);
            ToolbarSettings = new ToolbarSettings();
            OptionSets = new OptionSetsCollection();
            EventManager = new ToolbarsEventManager();
        }

        public UltraToolbarsManager(IContainer container) : this()
        {
            container.Add(this);
        }

        public event ToolClickEventHandler ToolClick;

        public event ToolEventHandler ToolValueChanged;

        public event BeforeToolDropdownEventHandler BeforeToolDropdown;

        public RootToolsCollection Tools { get; private set; }

        public UltraToolbarsCollection Toolbars { get; private set; }

        public ToolbarSettings ToolbarSettings { get; private set; }

        public OptionSetsCollection OptionSets { get; private set; }

        public ToolbarsEventManager EventManager { get; private set; }

        public int DesignerFlags { get; set; }

        public ContainerControl DockWithinContainer { get; set; }

        public Type DockWithinContainerBaseType { get; set; }

        /// <summary>
        /// LockToolbars, RuntimeCustomizationOptions, ShowQuickCustomizeButton and
        /// ShowShortcutsInToolTips are only stored, and nothing in this stub reads them. In
        /// Infragistics they stop the user from moving toolbars, allow runtime customization, show
        /// the quick-customize button and add shortcut text to tooltips.
        /// </summary>
        public bool LockToolbars { get; set; }

        public RuntimeCustomizationOptions RuntimeCustomizationOptions { get; set; }

        public int ShowFullMenusDelay { get; set; }

        public bool ShowQuickCustomizeButton { get; set; }

        public bool ShowShortcutsInToolTips { get; set; }

        public DefaultableBoolean UseFlatMode { get; set; }

        public bool UseLargeImagesOnToolbar { get; set; }

        void ISupportInitialize.BeginInit()
        {
            initializing = true;
        }

        void ISupportInitialize.EndInit()
        {
            initializing = false;
            StructureChanged();
        }

        public void BeginUpdate()
        {
            updateDepth++;
        }

        public void EndUpdate()
        {
            if (updateDepth > 0)
                updateDepth--;
            StructureChanged();
        }

        internal void RaiseToolClick(ToolBase tool)
        {
            if (ToolClick != null && EventManager.IsEnabled(ToolbarEventIds.ToolClick))
                ToolClick(this, new ToolClickEventArgs(tool));
        }

        internal void RaiseToolValueChanged(ToolBase tool)
        {
            if (ToolValueChanged != null && EventManager.IsEnabled(ToolbarEventIds.ToolValueChanged))
                ToolValueChanged(this, new ToolEventArgs(tool));
        }

        // Saves the placement and visibility of the toolbars.
        public void SaveAsXml(string fileName, bool saveUserCustomizations)
        {
            // Only each toolbar's key, visibility, docked row and docked column are written, and
            // saveUserCustomizations is ignored. The Infragistics method saves the whole toolbar
            // layout and includes user customizations only when that argument is true.
            using (XmlWriter writer = XmlWriter.Create(fileName, new XmlWriterSettings { Indent = true }))
            {
                writer.WriteStartElement("Toolbars");
                foreach (UltraToolbar toolbar in Toolbars)
                {
                    writer.WriteStartElement("Toolbar");
                    writer.WriteAttributeString("Key", toolbar.Key);
                    writer.WriteAttributeString("Visible", toolbar.Visible.ToString());
                    writer.WriteAttributeString("DockedRow", toolbar.DockedRow.ToString());
                    writer.WriteAttributeString("DockedColumn", toolbar.DockedColumn.ToString());
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
        }

        // Restores what SaveAsXml wrote onto the toolbars with the same keys.
        public void LoadFromXml(string fileName)
        {
            XmlDocument document = new XmlDocument();
            document.Load(fileName);
            BeginUpdate();
            // Only the format SaveAsXml writes above is understood. A missing or malformed
            // DockedRow, DockedColumn or Visible attribute makes int.Parse or bool.Parse throw,
            // and the update count stays raised because EndUpdate is never reached.
            foreach (XmlElement element in document.DocumentElement.GetElementsByTagName("Toolbar"))
            {
                UltraToolbar toolbar = Toolbars[element.GetAttribute("Key")];
                if (toolbar == null)
                    continue;
                toolbar.DockedRow = int.Parse(element.GetAttribute("DockedRow"));
                toolbar.DockedColumn = int.Parse(element.GetAttribute("DockedColumn"));
                toolbar.Visible = bool.Parse(element.GetAttribute("Visible"));
            }
            EndUpdate();
        }

        internal void RegisterDockArea(UltraToolbarsDockArea area)
        {
            if (!dockAreas.Contains(area))
                dockAreas.Add(area);
            StructureChanged();
        }

        internal void ToolbarVisibilityChanged(UltraToolbar toolbar)
        {
            if (toolbar.Strip == null)
                return;
            toolbar.Strip.Visible = toolbar.Visible;
            UltraToolbarsDockArea area = TopArea;
            if (area != null)
                area.FitToContent();
        }

        private UltraToolbarsDockArea TopArea
        {
            get { return dockAreas.FirstOrDefault(a => a.DockedPosition == DockedPosition.Top && !a.IsDisposed); }
        }

        // Rebuilds the menu bar and toolbars after tools or toolbars were added, moved or removed.
        internal void StructureChanged()
        {
            UltraToolbarsDockArea area = TopArea;
            // Only the first undisposed Top dock area is ever built. Infragistics also docks
            // toolbars in bottom, left and right areas and lets them float, which this stub never
            // does.
            if (initializing || updateDepth > 0 || updating || area == null)
                return;
            updating = true;
            try
            {
                Build(area);
            }
            finally
            {
                updating = false;
            }
        }

        private void Build(UltraToolbarsDockArea area)
        {
            bindings.Clear();
            area.SuspendLayout();
            List<Control> old = area.Controls.Cast<Control>().ToList();
            area.Controls.Clear();
            foreach (Control control in old)
                control.Dispose();

            // Rows top to bottom; a docked Top control added later goes above, so add the rows in reverse.
            List<Control> rows = new List<Control>();
            foreach (IGrouping<int, UltraToolbar> row in Toolbars.Cast<UltraToolbar>()
                .OrderBy(t => t.DockedRow).ThenBy(t => t.DockedColumn).GroupBy(t => t.DockedRow))
            {
                FlowLayoutPanel panel = null;
                foreach (UltraToolbar toolbar in row)
                {
                    ToolStrip strip = BuildStrip(toolbar);
                    strip.Tag = toolbar;
                    toolbar.Strip = strip;
                    strip.Visible = toolbar.Visible;
                    if (toolbar.IsMainMenuBar)
                    {
                        strip.Dock = DockStyle.Top;
                        rows.Add(strip);
                        Form form = DockWithinContainer as Form;
                        if (form != null)
                            form.MainMenuStrip = (MenuStrip)strip;
                        continue;
                    }
                    if (panel == null)
                    {
                        panel = new FlowLayoutPanel { Dock = DockStyle.Top, WrapContents = true, Margin = Padding.Empty };
                        rows.Add(panel);
                    }
                    strip.Dock = DockStyle.None;
                    strip.AutoSize = true;
                    strip.Margin = Padding.Empty;
                    panel.Controls.Add(strip);
                }
            }
            for (int i = rows.Count - 1; i >= 0; i--)
                area.Controls.Add(rows[i]);
            area.ResumeLayout(true);
            foreach (UltraToolbarsDockArea dockArea in dockAreas)
                dockArea.FitToContent();
        }

        private ToolStrip BuildStrip(UltraToolbar toolbar)
        {
            // Grips are hidden and nothing handles dragging, so the user cannot move a toolbar.
            // With Infragistics toolbars can be dragged unless they are locked.
            ToolStrip strip = toolbar.IsMainMenuBar ? new MenuStrip() : new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
            strip.Text = toolbar.Text;
            DefaultableBoolean large = toolbar.Settings.UseLargeImages != DefaultableBoolean.Default ? toolbar.Settings.UseLargeImages : ToolbarSettings.UseLargeImages;
            bool useLarge = large == DefaultableBoolean.True || (large == DefaultableBoolean.Default && UseLargeImagesOnToolbar);
            ToolDisplayStyle style = toolbar.Settings.ToolDisplayStyle != ToolDisplayStyle.Default ? toolbar.Settings.ToolDisplayStyle : ToolbarSettings.ToolDisplayStyle;
            if (useLarge)
                strip.ImageScalingSize = new Size(32, 32);
            AddItems(strip.Items, toolbar.Tools, toolbar.IsMainMenuBar, useLarge && !toolbar.IsMainMenuBar, style);
            return strip;
        }

        private void AddItems(ToolStripItemCollection items, ToolsCollection tools, bool inMenu, bool largeImages, ToolDisplayStyle style)
        {
            foreach (ToolBase tool in tools)
            {
                if (tool.InstanceProps.IsFirstInGroup && items.Count > 0)
                {
                    ToolStripSeparator separator = new ToolStripSeparator();
                    items.Add(separator);
                    Bind(new ItemBinding { Tool = tool, Item = separator, SeparatorOnly = true });
                }
                // A combo on a toolbar shows its caption in front of it.
                if (!inMenu && tool.Root is ComboBoxTool)
                {
                    ToolStripLabel label = new ToolStripLabel();
                    items.Add(label);
                    Bind(new ItemBinding { Tool = tool, Item = label, Style = ToolDisplayStyle.TextOnlyAlways });
                }
                ToolStripItem item = CreateItem(tool, inMenu, largeImages);
                items.Add(item);
                Bind(new ItemBinding { Tool = tool, Item = item, InMenu = inMenu, LargeImage = largeImages, Style = style });
            }
        }

        private ToolStripItem CreateItem(ToolBase tool, bool inMenu, bool largeImages)
        {
            ToolBase root = tool.Root;
            PopupToolBase popup = root as PopupToolBase;
            if (popup != null)
            {
                ToolStripDropDownItem item = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
                AddItems(item.DropDownItems, popup.Tools, true, false, ToolDisplayStyle.Default);
                // The Cancel flag of the event arguments is never read after the handlers run, so
                // a handler cannot stop the dropdown from opening as it can in Infragistics.
                item.DropDownOpening += (s, e) =>
                {
                    if (BeforeToolDropdown != null)
                        BeforeToolDropdown(this, new BeforeToolDropdownEventArgs(tool));
                };
                return item;
            }
            ComboBoxTool combo = root as ComboBoxTool;
            if (combo != null)
            {
                ToolStripComboBox item = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
                if (tool.InstanceProps.Width > 0)
                    item.Size = new Size(tool.InstanceProps.Width, item.Height);
                item.SelectedIndexChanged += (s, e) =>
                {
                    if (!updating)
                        combo.SelectedIndex = item.SelectedIndex;
                };
                item.DropDown += (s, e) => combo.RaiseAfterToolDropdown();
                return item;
            }
            if (root is LabelTool)
                return new ToolStripLabel();
            ToolStripItem button = inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
            if (largeImages)
            {
                button.ImageScaling = ToolStripItemImageScaling.None;
                button.TextImageRelation = TextImageRelation.ImageAboveText;
            }
            StateButtonTool state = root as StateButtonTool;
            if (state != null)
                button.Click += (s, e) => state.Checked = !state.Checked;
            else
                button.Click += (s, e) => RaiseToolClick(tool);
            return button;
        }

        private void Bind(ItemBinding binding)
        {
            binding.Root = binding.Tool.Root;
            binding.Props = binding.Tool.SharedProps;
            bindings.Add(binding);
            Apply(binding);
        }

        // Shows the current shared properties (and state) of a tool on all its items.
        internal void UpdateItems(SharedProps props)
        {
            bool wasUpdating = updating;
            updating = true;
            try
            {
                foreach (ItemBinding binding in bindings)
                {
                    if (binding.Props == props)
                        Apply(binding);
                }
            }
            finally
            {
                updating = wasUpdating;
            }
        }

        private void Apply(ItemBinding binding)
        {
            SharedProps props = binding.Props;
            ToolStripItem item = binding.Item;
            item.Visible = props.Visible;
            if (binding.SeparatorOnly)
                return;
            item.Enabled = props.Enabled;
            string caption = props.Caption ?? string.Empty;
            string plain = caption.Replace("&&", "\u0001").Replace("&", "").Replace("\u0001", "&");
            // The tooltip falls back to the caption with its mnemonic ampersands removed, and
            // shortcut text is never added.
            item.ToolTipText = string.IsNullOrEmpty(props.ToolTipText) ? plain : props.ToolTipText;

            ToolStripComboBox comboItem = item as ToolStripComboBox;
            if (comboItem != null)
            {
                ComboBoxTool combo = (ComboBoxTool)binding.Root;
                List<ValueListItem> listItems = combo.ValueList != null ? combo.ValueList.ValueListItems.ToList() : new List<ValueListItem>();
                if (!listItems.SequenceEqual(comboItem.Items.Cast<object>()))
                {
                    comboItem.Items.Clear();
                    comboItem.Items.AddRange(listItems.ToArray());
                }
                int index = combo.SelectedIndex < comboItem.Items.Count ? combo.SelectedIndex : -1;
                if (comboItem.SelectedIndex != index)
                    comboItem.SelectedIndex = index;
                return;
            }

            item.Text = caption;
            Image image = binding.InMenu || !binding.LargeImage
                ? props.AppearancesSmall.Image ?? props.AppearancesLarge.Image
                : props.AppearancesLarge.Image ?? props.AppearancesSmall.Image;
            item.Image = image;
            ToolDisplayStyle style = props.DisplayStyle != ToolDisplayStyle.Default ? props.DisplayStyle : binding.Style;
            if (binding.InMenu || item is ToolStripLabel)
                item.DisplayStyle = style == ToolDisplayStyle.TextOnlyAlways || image == null ? ToolStripItemDisplayStyle.Text : ToolStripItemDisplayStyle.ImageAndText;
            else if (style == ToolDisplayStyle.TextOnlyAlways)
                item.DisplayStyle = ToolStripItemDisplayStyle.Text;
            else if (style == ToolDisplayStyle.ImageAndText)
                item.DisplayStyle = image != null ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Text;
            else
                item.DisplayStyle = image != null ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.Text;

            ToolStripMenuItem menuItem = item as ToolStripMenuItem;
            if (menuItem != null && menuItem.DropDownItems.Count == 0)
                menuItem.ShortcutKeys = (Keys)props.Shortcut;
            StateButtonTool state = binding.Root as StateButtonTool;
            if (state != null)
            {
                if (menuItem != null)
                    menuItem.Checked = state.Checked;
                ToolStripButton button = item as ToolStripButton;
                if (button != null)
                    button.Checked = state.Checked;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                bindings.Clear();
            base.Dispose(disposing);
        }
    }

    // A side of the form holding the manager's toolbars; the top one shows the menu bar and toolbars.
    public partial class UltraToolbarsDockArea : Panel
    {
        private DockedPosition dockedPosition;
        private UltraToolbarsManager toolbarsManager;

        public DockedPosition DockedPosition
        {
            get { return dockedPosition; }
            set
            {
                dockedPosition = value;
                switch (value)
                {
                    case DockedPosition.Top: Dock = DockStyle.Top; break;
                    case DockedPosition.Bottom: Dock = DockStyle.Bottom; break;
                    case DockedPosition.Left: Dock = DockStyle.Left; break;
                    case DockedPosition.Right: Dock = DockStyle.Right; break;
                }
                if (toolbarsManager != null)
                    toolbarsManager.RegisterDockArea(this);
            }
        }

        public UltraToolbarsManager ToolbarsManager
        {
            get { return toolbarsManager; }
            set
            {
                toolbarsManager = value;
                if (value != null)
                    value.RegisterDockArea(this);
            }
        }

        private int fittedWidth = -1;

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (Width != fittedWidth && Controls.Count > 0)
                FitToContent();
        }

        // Sizes the area to its rows of visible toolbars, wrapping toolbars that do not fit in the width.
        internal void FitToContent()
        {
            fittedWidth = Width;
            int height = 0;
            foreach (Control row in Controls)
            {
                UltraToolbar menuBar = row.Tag as UltraToolbar;
                if (menuBar != null)
                {
                    if (menuBar.Visible)
                        height += row.GetPreferredSize(Size.Empty).Height;
                    continue;
                }
                int x = 0, lineHeight = 0, rowHeight = 0;
                foreach (Control strip in row.Controls)
                {
                    if (!((UltraToolbar)strip.Tag).Visible)
                        continue;
                    Size size = strip.GetPreferredSize(Size.Empty);
                    if (x > 0 && x + size.Width > Width)
                    {
                        rowHeight += lineHeight;
                        x = lineHeight = 0;
                    }
                    x += size.Width;
                    lineHeight = Math.Max(lineHeight, size.Height);
                }
                rowHeight += lineHeight;
                row.Visible = rowHeight > 0;
                row.Height = rowHeight;
                height += rowHeight;
            }
            if (DockedPosition == DockedPosition.Top || DockedPosition == DockedPosition.Bottom)
                Height = height;
            else
                Width = 0;
        }
    }
}
