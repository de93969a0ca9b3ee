// Stand-in for Infragistics.Win.UltraWinDock.UltraDockManager (third-party UI library): the registry of a
// form's dock panes. It finds panes by control or key, closes and opens them, and saves and loads their
// state (closed, docked side, size) as a small XML file.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Infragistics.Win.UltraWinDock
{
    public partial class UltraDockManager : Component, ISupportInitialize
    {
        public UltraDockManager()
        {
            DockAreas = new DockAreasCollection();
            DefaultPaneSettings = new PaneSettings();
        }

        public UltraDockManager(IContainer container) : this()
        {
            container.Add(this);
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        public DockAreasCollection DockAreas { get; private set; }

        public PaneSettings DefaultPaneSettings { get; private set; }

        public Control HostControl { get; set; }

        public DockAreaLayoutStyle LayoutStyle { get; set; }

        public DragWindowStyle DragWindowStyle { get; set; }

        /// <summary>
        /// These flags are only stored, because no pane here has a close, pin or menu button to
        /// show. The library's pane captions carry those buttons.
        /// </summary>
        public bool CompressUnpinnedTabs { get; set; }

        public bool ShowCloseButton { get; set; }

        public DefaultableBoolean ShowMenuButton { get; set; }

        public bool ShowPinButton { get; set; }

        public bool ShowToolTips { get; set; }

        public void BeginUpdate()
        {
            if (HostControl != null)
                HostControl.SuspendLayout();
        }

        public void EndUpdate()
        {
            if (HostControl != null)
                HostControl.ResumeLayout(true);
        }

        public DockableControlPane PaneFromControl(Control control)
        {
            foreach (DockablePaneBase pane in DockAreas.Panes.AllPanes())
            {
                DockableControlPane controlPane = pane as DockableControlPane;
                if (controlPane != null && controlPane.Control == control)
                    return controlPane;
            }
            return null;
        }

        public DockablePaneBase PaneFromKey(string key)
        {
            foreach (DockablePaneBase pane in DockAreas.Panes.AllPanes())
            {
                if (pane.PaneKey == key)
                    return pane;
            }
            return null;
        }

        public void HideAll()
        {
            SetAllClosed(true);
        }

        public void ShowAll()
        {
            SetAllClosed(false);
        }

        private void SetAllClosed(bool closed)
        {
            foreach (DockablePaneBase pane in DockAreas.Panes.AllPanes())
            {
                if (pane is DockableControlPane)
                    pane.Closed = closed;
            }
        }

        // Writes each control pane's key, closed state, docked side and area size.
        public void SaveAsXML(string fileName)
        {
            // Only the key, closed state, docked side and area size are kept. The library saves
            // the whole layout, including floating and unpinned panes.
            XElement root = new XElement("DockPanes");
            foreach (DockablePaneBase pane in DockAreas.Panes.AllPanes())
            {
                DockableControlPane controlPane = pane as DockableControlPane;
                if (controlPane == null || controlPane.PaneKey == null)
                    continue;
                XElement element = new XElement("Pane", new XAttribute("Key", controlPane.PaneKey), new XAttribute("Closed", controlPane.Closed));
                Control area = controlPane.Window == null ? null : controlPane.Window.Parent;
                if (area != null)
                {
                    element.Add(new XAttribute("Dock", area.Dock), new XAttribute("Width", area.Width), new XAttribute("Height", area.Height));
                }
                root.Add(element);
            }
            root.Save(fileName);
        }

        // Applies a state written by SaveAsXML to the panes with the same keys.
        public void LoadFromXML(string fileName)
        {
            XElement root = XElement.Load(fileName);
            foreach (XElement element in root.Elements("Pane"))
            {
                DockableControlPane pane = PaneFromKey((string)element.Attribute("Key")) as DockableControlPane;
                if (pane == null)
                    continue;
                Control area = pane.Window == null ? null : pane.Window.Parent;
                if (area != null && element.Attribute("Dock") != null)
                {
                    area.Dock = (DockStyle)Enum.Parse(typeof(DockStyle), (string)element.Attribute("Dock"));
                    area.Size = new System.Drawing.Size((int)element.Attribute("Width"), (int)element.Attribute("Height"));
                }
                pane.Closed = (bool)element.Attribute("Closed");
            }
        }
    }
}
