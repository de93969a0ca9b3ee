// Stand-in for Infragistics.Win.UltraWinTabControl (third-party UI library): a tab control whose pages are
// panels the designer fills; each tab's page is moved into a WinForms TabControl page when the tabs are added.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabControl
{
    public partial class UltraTabControl : Control, ISupportInitialize
    {
        private readonly TabControl tabControl = new TabControl();
        private UltraTabSharedControlsPage sharedControlsPage;

        public UltraTabControl()
        {
            Tabs = new UltraTabsCollection(this);
            tabControl.Dock = DockStyle.Fill;
            Controls.Add(tabControl);
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        // The designer sizes this control with its layout suspended, and Mono does not lay it out again:
        // the inner tab control is fitted once the handle exists.
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            PerformLayout();
        }

        public UltraTabsCollection Tabs { get; private set; }

        public UltraTab SelectedTab
        {
            get { return Tabs.Find(t => t.Page == tabControl.SelectedTab); }
            set { tabControl.SelectedTab = value == null ? null : value.Page; }
        }

        // Page whose controls all tabs share; none are shared here, so it is kept hidden.
        public UltraTabSharedControlsPage SharedControlsPage
        {
            get { return sharedControlsPage; }
            set
            {
                sharedControlsPage = value;
                if (value != null)
                    value.Visible = false;
            }
        }

        internal void AddTab(UltraTab tab)
        {
            tab.Page = new TabPage(tab.Text ?? string.Empty);
            if (tab.TabPage != null)
            {
                // Sized as the panel, so that docking does not shrink the panel while the designer has its layout
                // suspended: Mono measures the anchors of its controls when that layout resumes.
                tab.Page.Size = tab.TabPage.Size;
                tab.TabPage.Dock = DockStyle.Fill;
                tab.Page.Controls.Add(tab.TabPage);
            }
            tabControl.TabPages.Add(tab.Page);
        }
    }

    public partial class UltraTab
    {
        private string text;

        public string Key { get; set; }

        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                if (Page != null)
                    Page.Text = value;
            }
        }

        // The panel holding the tab's controls.
        public UltraTabPageControl TabPage { get; set; }

        internal TabPage Page { get; set; }
    }

    public partial class UltraTabsCollection
    {
        private readonly List<UltraTab> tabs = new List<UltraTab>();
        private readonly UltraTabControl owner;

        internal UltraTabsCollection(UltraTabControl owner)
        {
            this.owner = owner;
        }

        public void AddRange(UltraTab[] newTabs)
        {
            foreach (UltraTab tab in newTabs)
            {
                tabs.Add(tab);
                owner.AddTab(tab);
            }
        }

        public UltraTab this[int index] { get { return tabs[index]; } }

        internal UltraTab Find(Predicate<UltraTab> match)
        {
            return tabs.Find(match);
        }
    }

    public partial class UltraTabPageControl : Panel
    {
    }

    public partial class UltraTabSharedControlsPage : Panel
    {
    }
}
