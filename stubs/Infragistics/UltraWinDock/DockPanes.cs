// Stand-in for the Infragistics.Win.UltraWinDock panes, containers and enums (third-party UI library).
// The forms' designers build the visible tree themselves (WindowDockingArea > DockableWindow > panel); the
// panes name that tree so code can caption, close, reopen and re-dock it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinDock
{
    public enum DockedLocation { Floating, DockedLeft, DockedRight, DockedTop, DockedBottom }

    public enum DockedSide { Left, Right, Top, Bottom }

    public enum DragWindowStyle { Default, Standard, LayeredWindow, LayeredWindowWithIndicators }

    public enum DockAreaLayoutStyle { Default, FillContainer }

    public partial class PaneSettings
    {
        /// <summary>
        /// AllowClose and ShowCaption are only stored. A window gets a caption whenever its pane's
        /// Text is set, and no close button is drawn. The library hides the caption when
        /// ShowCaption is False.
        /// </summary>
        public DefaultableBoolean AllowClose { get; set; }

        public DefaultableBoolean ShowCaption { get; set; }
    }

    public abstract partial class DockablePaneBase
    {
        private string text;

        public string Text
        {
            get { return text; }
            set { text = value; OnTextChanged(); }
        }

        public abstract bool Closed { get; set; }

        // Moves the pane to a side of the host.
        public abstract void Dock(DockedSide side);

        internal abstract string PaneKey { get; }

        internal virtual void OnTextChanged()
        {
        }
    }

    public partial class DockableControlPane : DockablePaneBase
    {
        private bool closed;

        /// <summary>
        /// The ids and indexes are ignored, so the pane's place comes only from the control tree
        /// the designer builds. The library uses them to link the pane to its parent groups and
        /// floating window.
        /// </summary>
        public DockableControlPane(Guid id, Guid parentId, int parentIndex, Guid floatingParentId, int floatingParentIndex)
        {
        }

        // The control shown in the pane.
        public Control Control { get; set; }

        public Rectangle OriginalControlBounds { get; set; }

        public Size Size { get; set; }

        // Key: the hosted control's name.
        internal override string PaneKey { get { return Control == null ? null : Control.Name; } }

        public override bool Closed
        {
            get { return closed; }
            set
            {
                closed = value;
                DockableWindow window = Window;
                if (window == null)
                    return;
                window.IsShown = !value;
                window.Visible = !value;
                WindowDockingArea area = window.Parent as WindowDockingArea;
                if (area != null)
                    area.Visible = area.HasVisibleWindow;
            }
        }

        /// <summary>
        /// This moves the whole docking area, so every window in it moves too. It throws when the
        /// pane is in no area. The library docks just this pane on that side.
        /// </summary>
        public override void Dock(DockedSide side)
        {
            WindowDockingArea area = Window == null ? null : Window.Parent as WindowDockingArea;
            if (area == null)
                throw new InvalidOperationException("The pane is not in a docking area.");
            area.Dock = side == DockedSide.Left ? DockStyle.Left : side == DockedSide.Right ? DockStyle.Right : side == DockedSide.Top ? DockStyle.Top : DockStyle.Bottom;
            area.BringToFront();
        }

        internal override void OnTextChanged()
        {
            if (Window != null)
                Window.SetCaption(Text);
        }

        // The window holding the pane's control.
        internal DockableWindow Window
        {
            get
            {
                for (Control c = Control; c != null; c = c.Parent)
                {
                    if (c is DockableWindow)
                        return (DockableWindow)c;
                }
                return null;
            }
        }
    }

    public partial class DockAreaPane : DockablePaneBase
    {
        public DockAreaPane(DockedLocation location, Guid id)
        {
            DockedLocation = location;
            Panes = new DockablePanesCollection();
            DefaultPaneSettings = new PaneSettings();
            Settings = new PaneSettings();
        }

        internal DockedLocation DockedLocation { get; private set; }

        public DockablePanesCollection Panes { get; private set; }

        public PaneSettings DefaultPaneSettings { get; private set; }

        public PaneSettings Settings { get; private set; }

        public string Key { get; set; }

        public Guid DockedBefore { get; set; }

        public Point FloatingLocation { get; set; }

        public bool Maximized { get; set; }

        public Size Size { get; set; }

        public Size UnfilledSize { get; set; }

        public string TextTab { get; set; }

        internal override string PaneKey { get { return Key; } }

        // Closed when all its panes are closed; setting it closes or opens all of them.
        public override bool Closed
        {
            get { return Panes.TrueForAll(p => p.Closed); }
            set { Panes.ForEach(p => p.Closed = value); }
        }

        public override void Dock(DockedSide side)
        {
            Panes.ForEach(p => p.Dock(side));
        }
    }

    public partial class DockablePanesCollection
    {
        private readonly List<DockablePaneBase> panes = new List<DockablePaneBase>();

        internal DockablePanesCollection()
        {
        }

        public void AddRange(DockablePaneBase[] newPanes)
        {
            panes.AddRange(newPanes);
        }

        internal bool TrueForAll(Predicate<DockablePaneBase> match)
        {
            return panes.TrueForAll(match);
        }

        internal void ForEach(Action<DockablePaneBase> action)
        {
            panes.ForEach(action);
        }

        // This collection's panes and the panes below them.
        internal IEnumerable<DockablePaneBase> AllPanes()
        {
            foreach (DockablePaneBase pane in panes)
            {
                yield return pane;
                DockAreaPane area = pane as DockAreaPane;
                if (area != null)
                {
                    foreach (DockablePaneBase inner in area.Panes.AllPanes())
                        yield return inner;
                }
            }
        }
    }

    public partial class DockAreasCollection
    {
        internal readonly DockablePanesCollection Panes = new DockablePanesCollection();

        internal DockAreasCollection()
        {
        }

        public void AddRange(DockAreaPane[] areas)
        {
            Panes.AddRange(areas);
        }
    }

    // A docked strip of the host holding dockable windows.
    public partial class WindowDockingArea : Panel
    {
        public UltraDockManager Owner { get; set; }

        internal bool HasVisibleWindow
        {
            get
            {
                foreach (Control c in Controls)
                {
                    if (c is DockableWindow && ((DockableWindow)c).IsShown)
                        return true;
                }
                return false;
            }
        }
    }

    // The window of one pane: fills its docking area and shows the pane's control under its caption.
    public partial class DockableWindow : Panel
    {
        private Label caption;

        public DockableWindow()
        {
            IsShown = true;
        }

        public UltraDockManager Owner { get; set; }

        // False while the window's pane is closed.
        internal bool IsShown { get; set; }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (Parent is WindowDockingArea)
                Dock = DockStyle.Fill;
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control != caption)
                e.Control.Dock = DockStyle.Fill;
        }

        internal void SetCaption(string text)
        {
            if (caption == null)
            {
                caption = new Label();
                caption.Dock = DockStyle.Top;
                caption.Height = 18;
                caption.TextAlign = ContentAlignment.MiddleLeft;
                caption.BackColor = SystemColors.ActiveCaption;
                caption.ForeColor = SystemColors.ActiveCaptionText;
                Controls.Add(caption);
                caption.SendToBack();
            }
            caption.Text = text;
        }
    }

    // Holds the tabs of unpinned panes; no pane is unpinned here, so it stays empty.
    public partial class UnpinnedTabArea : Control
    {
        public UltraDockManager Owner { get; set; }
    }

    // Shows an unpinned pane that slides out; no pane is unpinned here, so it stays hidden.
    public partial class AutoHideControl : Control
    {
        public AutoHideControl()
        {
            Visible = false;
        }

        public UltraDockManager Owner { get; set; }
    }
}
