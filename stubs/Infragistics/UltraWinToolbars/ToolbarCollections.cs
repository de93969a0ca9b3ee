// Stand-in for the Infragistics.Win.UltraWinToolbars collections and UltraToolbar (Infragistics UI library):
// the manager's root tools, the tool instances of a toolbar or popup menu, and the toolbars themselves.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace Infragistics.Win.UltraWinToolbars
{
    // The manager's root tools, one per key.
    public partial class RootToolsCollection : IEnumerable
    {
        private readonly List<ToolBase> tools = new List<ToolBase>();
        private readonly Dictionary<string, ToolBase> byKey = new Dictionary<string, ToolBase>(StringComparer.OrdinalIgnoreCase);
        private readonly UltraToolbarsManager manager;

        internal RootToolsCollection(UltraToolbarsManager manager)
        {
            this.manager = manager;
        }

        public void Add(ToolBase tool)
        {
            AddTool(tool);
            manager.StructureChanged();
        }

        public void AddRange(ToolBase[] newTools)
        {
            foreach (ToolBase tool in newTools)
                AddTool(tool);
            manager.StructureChanged();
        }

        private void AddTool(ToolBase tool)
        {
            tool.RootOf = manager;
            tools.Add(tool);
            if (!byKey.ContainsKey(tool.Key))
                byKey.Add(tool.Key, tool);
        }

        public void Clear()
        {
            foreach (ToolBase tool in tools)
                tool.RootOf = null;
            tools.Clear();
            byKey.Clear();
            manager.StructureChanged();
        }

        public int Count { get { return tools.Count; } }

        public int IndexOf(string key)
        {
            return tools.FindIndex(t => string.Equals(t.Key, key, StringComparison.OrdinalIgnoreCase));
        }

        // The root tool with this key, or null.
        public ToolBase this[string key]
        {
            get
            {
                // A key that is missing or null gives null in this stub, unlike Infragistics,
                // whose keyed indexers throw when the key is not found.
                ToolBase tool;
                return key != null && byKey.TryGetValue(key, out tool) ? tool : null;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return tools.GetEnumerator();
        }
    }

    // The tool instances shown by a toolbar or a popup menu, in display order.
    public partial class ToolsCollection : IEnumerable
    {
        private readonly List<ToolBase> tools = new List<ToolBase>();
        private readonly UltraToolbar toolbar;
        private readonly PopupToolBase popup;

        internal ToolsCollection(UltraToolbar toolbar)
        {
            this.toolbar = toolbar;
        }

        internal ToolsCollection(PopupToolBase popup)
        {
            this.popup = popup;
        }

        internal UltraToolbarsManager Manager
        {
            get { return toolbar != null ? toolbar.Manager : popup.Manager; }
        }

        private void Changed()
        {
            UltraToolbarsManager manager = Manager;
            if (manager != null)
                manager.StructureChanged();
        }

        public void AddRange(ToolBase[] newTools)
        {
            foreach (ToolBase tool in newTools)
            {
                tool.Parent = this;
                tools.Add(tool);
            }
            Changed();
        }

        // Adds an instance of the manager's root tool with this key.
        public ToolBase AddTool(string key)
        {
            return InsertTool(tools.Count, key);
        }

        // Inserts an instance of the manager's root tool with this key at the given position.
        public ToolBase InsertTool(int index, string key)
        {
            UltraToolbarsManager manager = Manager;
            ToolBase root = manager != null ? manager.Tools[key] : null;
            if (root == null)
                throw new ArgumentException("No tool with key '" + key + "' exists in the manager.", "key");
            ToolBase tool = (ToolBase)Activator.CreateInstance(root.GetType(), key);
            tool.Parent = this;
            tools.Insert(index, tool);
            Changed();
            return tool;
        }

        public int IndexOf(string key)
        {
            return tools.FindIndex(t => string.Equals(t.Key, key, StringComparison.OrdinalIgnoreCase));
        }

        public ToolBase this[string key]
        {
            get
            {
                int index = IndexOf(key);
                return index < 0 ? null : tools[index];
            }
        }

        public IEnumerator GetEnumerator()
        {
            return tools.GetEnumerator();
        }
    }

    public partial class UltraToolbarsCollection : IEnumerable
    {
        private readonly List<UltraToolbar> toolbars = new List<UltraToolbar>();
        private readonly UltraToolbarsManager manager;

        internal UltraToolbarsCollection(UltraToolbarsManager manager)
        {
            this.manager = manager;
        }

        public void AddRange(UltraToolbar[] newToolbars)
        {
            foreach (UltraToolbar toolbar in newToolbars)
            {
                toolbar.Manager = manager;
                toolbars.Add(toolbar);
            }
            manager.StructureChanged();
        }

        public int Count { get { return toolbars.Count; } }

        public UltraToolbar this[string key]
        {
            get { return toolbars.Find(t => string.Equals(t.Key, key, StringComparison.OrdinalIgnoreCase)); }
        }

        public UltraToolbar this[int index] { get { return toolbars[index]; } }

        public IEnumerator GetEnumerator()
        {
            return toolbars.GetEnumerator();
        }
    }

    // One toolbar (or the main menu bar) of a manager, shown as a ToolStrip (MenuStrip).
    public partial class UltraToolbar
    {
        private bool visible = true;

        public UltraToolbar(string key)
        {
            Key = key;
            Tools = new ToolsCollection(this);
            Settings = new ToolbarSettings();
            ShowInToolbarList = true;
        }

        internal string Key { get; private set; }

        internal UltraToolbarsManager Manager { get; set; }

        // The strip showing the toolbar while it is built.
        internal System.Windows.Forms.ToolStrip Strip { get; set; }

        public int DockedColumn { get; set; }

        public int DockedRow { get; set; }

        public Point FloatingLocation { get; set; }

        public Size FloatingSize { get; set; }

        public bool IsMainMenuBar { get; set; }

        /// <summary>
        /// The same collection as Tools in this stub, unlike Infragistics, which keeps the tools a
        /// toolbar inherits out of NonInheritedTools.
        /// </summary>
        public ToolsCollection NonInheritedTools { get { return Tools; } }

        public ToolsCollection Tools { get; private set; }

        public ToolbarSettings Settings { get; private set; }

        public bool ShowInToolbarList { get; set; }

        public string Text { get; set; }

        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                if (Manager != null)
                    Manager.ToolbarVisibilityChanged(this);
            }
        }

        // Moves the toolbar to the given row and column of its dock area.
        public void Reposition(DockedPosition position, int row, int column, bool moveOthers)
        {
            // position and moveOthers are ignored in this stub, which only records the row and
            // column, unlike Infragistics, which also docks the toolbar in the given area.
            DockedRow = row;
            DockedColumn = column;
            if (Manager != null)
                Manager.StructureChanged();
        }
    }
}
