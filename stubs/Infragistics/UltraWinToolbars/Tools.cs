// Stand-in for the Infragistics.Win.UltraWinToolbars tools (Infragistics UI library). A manager holds one root
// tool per key; toolbars and popup menus hold instances with the same key that share the root's SharedProps
// (caption, enabled, visible, images, ...) and state (checked, combo list and selection).
using System;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
    public abstract partial class ToolBase
    {
        private readonly SharedProps ownProps;

        protected ToolBase(string key)
        {
            Key = key;
            ownProps = new SharedProps(this);
            InstanceProps = new InstanceProps();
        }

        public string Key { get; private set; }

        // Set while this tool is a root tool of a manager.
        internal UltraToolbarsManager RootOf { get; set; }

        // The collection holding this tool when it is an instance on a toolbar or popup menu.
        internal ToolsCollection Parent { get; set; }

        internal UltraToolbarsManager Manager
        {
            get { return RootOf ?? (Parent != null ? Parent.Manager : null); }
        }

        // The manager's root tool with this key, or this tool when it is the root or has none.
        internal ToolBase Root
        {
            get
            {
                if (RootOf != null)
                    return this;
                UltraToolbarsManager manager = Manager;
                ToolBase root = manager != null ? manager.Tools[Key] : null;
                return root ?? this;
            }
        }

        public SharedProps SharedProps { get { return Root.ownProps; } }

        public SharedProps SharedPropsInternal { get { return SharedProps; } }

        public InstanceProps InstanceProps { get; private set; }
    }

    public partial class ButtonTool : ToolBase
    {
        public ButtonTool(string key) : base(key)
        {
        }
    }

    public partial class StateButtonTool : ToolBase
    {
        public StateButtonTool(string key) : base(key)
        {
        }

        public StateButtonTool(string key, string optionSetKey) : base(key)
        {
        }

        // Shared by all instances; a change raises the manager's ToolClick, as a click does.
        public bool Checked
        {
            get { return SharedProps.IsChecked; }
            set
            {
                if (SharedProps.IsChecked == value)
                    return;
                SharedProps.IsChecked = value;
                SharedProps.OnChanged();
                UltraToolbarsManager manager = Manager;
                if (manager != null)
                    manager.RaiseToolClick(this);
            }
        }
    }

    public partial class LabelTool : ToolBase
    {
        public LabelTool(string key) : base(key)
        {
        }
    }

    public abstract partial class PopupToolBase : ToolBase
    {
        private readonly ToolsCollection tools;

        protected PopupToolBase(string key) : base(key)
        {
            tools = new ToolsCollection(this);
        }

        public bool Checked { get; set; }

        // The tools of the popup: those of the root tool, which every instance shows.
        public ToolsCollection Tools
        {
            get
            {
                PopupToolBase root = Root as PopupToolBase;
                return root != null ? root.tools : tools;
            }
        }
    }

    public partial class PopupMenuTool : PopupToolBase
    {
        public PopupMenuTool(string key) : base(key)
        {
        }
    }

    public partial class PopupGalleryTool : PopupToolBase
    {
        public PopupGalleryTool(string key) : base(key)
        {
        }
    }

    public partial class ComboBoxTool : ToolBase
    {
        private ValueList valueList;
        private int selectedIndex = -1;

        public ComboBoxTool(string key) : base(key)
        {
            ValueList = new ValueList();
        }

        // Raised after the list of the combo opens (on the root tool, sender = the root tool).
        public event ToolDropdownEventHandler AfterToolDropdown;

        // Raised when the selected item changes (on the root tool, sender = the root tool).
        public event ToolEventHandler ToolValueChanged;

        public Infragistics.Win.Appearance EditAppearance { get; set; }

        public VerticalDisplayStyle VerticalDisplayStyle { get; set; }

        private ComboBoxTool RootCombo { get { return Root as ComboBoxTool ?? this; } }

        public ValueList ValueList
        {
            get { return RootCombo.valueList; }
            set
            {
                ComboBoxTool root = RootCombo;
                if (root.valueList != null)
                    root.valueList.ValueListItems.Changed -= root.Items_Changed;
                root.valueList = value;
                if (value != null)
                    value.ValueListItems.Changed += root.Items_Changed;
                root.Items_Changed(null, EventArgs.Empty);
            }
        }

        private void Items_Changed(object sender, EventArgs e)
        {
            int count = valueList != null ? valueList.ValueListItems.Count : 0;
            if (selectedIndex >= count)
                selectedIndex = -1;
            SharedProps.OnChanged();
        }

        public int SelectedIndex
        {
            get { return RootCombo.selectedIndex; }
            set
            {
                ComboBoxTool root = RootCombo;
                if (root.selectedIndex == value)
                    return;
                root.selectedIndex = value;
                SharedProps.OnChanged();
                UltraToolbarsManager manager = Manager;
                if (manager != null && manager.EventManager.IsEnabled(ToolbarEventIds.ToolValueChanged))
                {
                    if (root.ToolValueChanged != null)
                        root.ToolValueChanged(root, new ToolEventArgs(root));
                    manager.RaiseToolValueChanged(root);
                }
            }
        }

        // The data value of the selected item; setting it selects the item with that data value.
        public object Value
        {
            get
            {
                ValueList list = ValueList;
                int index = SelectedIndex;
                if (list == null || index < 0 || index >= list.ValueListItems.Count)
                    return null;
                return list.ValueListItems[index].DataValue;
            }
            set
            {
                ValueList list = ValueList;
                SelectedIndex = list != null ? list.ValueListItems.IndexOfDataValue(value) : -1;
            }
        }

        internal void RaiseAfterToolDropdown()
        {
            ComboBoxTool root = RootCombo;
            if (root.AfterToolDropdown != null)
                root.AfterToolDropdown(root, new ToolDropdownEventArgs(root));
        }
    }

    // Properties shared by a root tool and all its instances.
    public partial class SharedProps
    {
        private readonly ToolBase owner;
        private string caption;
        private bool enabled = true;
        private bool visible = true;
        private string toolTipText;
        private Shortcut shortcut;
        private ToolDisplayStyle displayStyle;

        internal SharedProps(ToolBase owner)
        {
            this.owner = owner;
            AppearancesLarge = new AppearancesHolder(this);
            AppearancesSmall = new AppearancesHolder(this);
        }

        internal bool IsChecked { get; set; }

        // Pushes the current settings to every menu or toolbar item showing the tool.
        internal void OnChanged()
        {
            UltraToolbarsManager manager = owner.Manager;
            if (manager != null)
                manager.UpdateItems(this);
        }

        public AppearancesHolder AppearancesLarge { get; private set; }

        public AppearancesHolder AppearancesSmall { get; private set; }

        public string Caption { get { return caption; } set { caption = value; OnChanged(); } }

        public string CustomizerCaption { get; set; }

        public ToolDisplayStyle DisplayStyle { get { return displayStyle; } set { displayStyle = value; OnChanged(); } }

        public bool Enabled { get { return enabled; } set { enabled = value; OnChanged(); } }

        public Shortcut Shortcut { get { return shortcut; } set { shortcut = value; OnChanged(); } }

        public string ToolTipText { get { return toolTipText; } set { toolTipText = value; OnChanged(); } }

        public bool Visible { get { return visible; } set { visible = value; OnChanged(); } }

        public object Tag { get; set; }
    }

    public partial class AppearancesHolder
    {
        private readonly SharedProps owner;
        private Infragistics.Win.Appearance appearance;

        internal AppearancesHolder(SharedProps owner)
        {
            this.owner = owner;
        }

        public Infragistics.Win.Appearance Appearance
        {
            get
            {
                if (appearance == null)
                    Appearance = new Infragistics.Win.Appearance();
                return appearance;
            }
            set
            {
                if (appearance != null)
                    appearance.Changed -= Appearance_Changed;
                appearance = value;
                if (appearance != null)
                    appearance.Changed += Appearance_Changed;
                owner.OnChanged();
            }
        }

        // The tool image, or null when none is set.
        internal System.Drawing.Image Image { get { return appearance != null ? appearance.ImageValue : null; } }

        private void Appearance_Changed(object sender, EventArgs e)
        {
            owner.OnChanged();
        }
    }

    // Properties of one instance of a tool.
    public partial class InstanceProps
    {
        // Puts a separator before the tool.
        public bool IsFirstInGroup { get; set; }

        // Width of a combo box tool, in pixels (0 = default).
        public int Width { get; set; }
    }
}
