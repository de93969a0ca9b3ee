// Stand-in for Infragistics.Win.UltraWinStatusBar (third-party UI library): a WinForms StatusBar showing one
// StatusBarPanel per status panel, or the bar's Text while it has no panels.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinStatusBar
{
    public enum PanelSizingMode { Fixed, Automatic, Spring, Adjustable }

    public partial class UltraStatusBar : StatusBar
    {
        public UltraStatusBar()
        {
            Panels = new UltraStatusPanelsCollection(this);
        }

        public new UltraStatusPanelsCollection Panels { get; private set; }

        internal void AddPanels(UltraStatusPanel[] panels)
        {
            foreach (UltraStatusPanel panel in panels)
                base.Panels.Add(panel.Panel);
            ShowPanels = base.Panels.Count > 0;
        }
    }

    public partial class UltraStatusPanelsCollection
    {
        private readonly List<UltraStatusPanel> panels = new List<UltraStatusPanel>();
        private readonly UltraStatusBar owner;

        internal UltraStatusPanelsCollection(UltraStatusBar owner)
        {
            this.owner = owner;
        }

        public void AddRange(UltraStatusPanel[] newPanels)
        {
            panels.AddRange(newPanels);
            owner.AddPanels(newPanels);
        }

        public UltraStatusPanel this[int index] { get { return panels[index]; } }
    }

    public partial class UltraStatusPanel
    {
        private PanelSizingMode sizingMode;

        public UltraStatusPanel()
        {
            Panel = new StatusBarPanel();
        }

        internal StatusBarPanel Panel { get; private set; }

        public string Key { get; set; }

        public string Text
        {
            get { return Panel.Text; }
            set { Panel.Text = value; }
        }

        public int Width
        {
            get { return Panel.Width; }
            set { Panel.Width = value; }
        }

        public PanelSizingMode SizingMode
        {
            get { return sizingMode; }
            set
            {
                sizingMode = value;
                // Adjustable maps to no auto-sizing here, so the user cannot resize the panel,
                // unlike Infragistics, where Adjustable panels can be resized by dragging.
                Panel.AutoSize = value == PanelSizingMode.Spring ? StatusBarPanelAutoSize.Spring
                    : value == PanelSizingMode.Automatic ? StatusBarPanelAutoSize.Contents : StatusBarPanelAutoSize.None;
            }
        }
    }
}
