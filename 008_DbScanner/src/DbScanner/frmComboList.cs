/*
 * Edits a sorted copy of the given dropdown items, so the add, remove and default buttons change
 * only that copy. The list box shows the copy in the same order, which makes a selected index also
 * an index into m_Items. OK renumbers the copy and makes it the stored list, while Cancel closes
 * without touching the stored list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using COA.Globalization;
using DbScanner.BusinessEntities;

namespace DbScanner
{
    /// <summary>
    /// Edits the dropdown values of a profile field and which of them is the default. OK stores
    /// the list in its shown order (Order = position); Cancel keeps the list that was given.
    /// </summary>
    public class frmComboList : BaseForm
    {
        /// <summary>
        /// Holds the caller's list until OK replaces it with the edited copy. DefaultValue reads
        /// from this list, so before OK it still reports the original default.
        /// </summary>
        private List<DropdownItem> m_ItemList = new List<DropdownItem>();
        private List<DropdownItem> m_Items = new List<DropdownItem>();

        private ListBox lstItems;
        private TextBox txtValue;
        private Button btnAdd;
        private Button btnRemove;
        private Button btnDefault;
        private Button btnOK;
        private Button btnCancel;

        public frmComboList()
        {
            InitializeComponent();
            UIFactory.Instance.AddForm(this);
        }

        public List<DropdownItem> ItemList
        {
            get { return m_ItemList; }
            set
            {
                m_ItemList = value;
                // A copy is edited, so Cancel leaves the given items untouched.
                m_Items = value.ConvertAll(item => new DropdownItem { Value = item.Value, IsDefault = item.IsDefault, Order = item.Order });
                // Expects a non-null list. Sorting by Order means items saved with Order 2, 0, 1
                // are shown in the order 0, 1, 2.
                m_Items.Sort((a, b) => a.Order.CompareTo(b.Order));
                ShowItems();
            }
        }

        /// <summary>
        /// The item marked as default, or null when none is.
        /// </summary>
        public DropdownItem DefaultValue
        {
            get { return m_ItemList.Find(item => item.IsDefault); }
        }

        private void ShowItems()
        {
            lstItems.Items.Clear();
            // A trailing " *" marks the default item in the list box.
            foreach (DropdownItem item in m_Items)
                lstItems.Items.Add(item.IsDefault ? item.Value + " *" : item.Value);
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            string value = txtValue.Text.Trim();
            // Blank input and an exact, case-sensitive match of an existing value are ignored. New
            // items start as non-default with Order 0 until OK renumbers them.
            if (value == "" || m_Items.Exists(item => item.Value == value))
                return;
            DropdownItem newItem = new DropdownItem();
            newItem.Value = value;
            m_Items.Add(newItem);
            txtValue.Text = "";
            ShowItems();
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (lstItems.SelectedIndex < 0)
                return;
            // Removing the default item leaves the list with no default.
            m_Items.RemoveAt(lstItems.SelectedIndex);
            ShowItems();
        }

        private void btnDefault_Click(object sender, EventArgs e)
        {
            if (lstItems.SelectedIndex < 0)
                return;
            // Every other item is cleared, so at most one default remains.
            for (int i = 0; i < m_Items.Count; i++)
                m_Items[i].IsDefault = i == lstItems.SelectedIndex;
            ShowItems();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Order becomes the shown position: three items shown as B, A, C get 0, 1 and 2.
            for (int i = 0; i < m_Items.Count; i++)
                m_Items[i].Order = i;
            m_ItemList = m_Items;
            // Setting DialogResult closes the modal form with OK.
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.lstItems = new ListBox();
            this.txtValue = new TextBox();
            this.btnAdd = new Button();
            this.btnRemove = new Button();
            this.btnDefault = new Button();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.txtValue.Location = new Point(12, 12);
            this.txtValue.Size = new Size(250, 20);
            this.lstItems.Location = new Point(12, 40);
            this.lstItems.Size = new Size(250, 160);
            this.btnAdd.Text = "Add";
            this.btnAdd.Location = new Point(272, 10);
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            this.btnRemove.Text = "Remove";
            this.btnRemove.Location = new Point(272, 40);
            this.btnRemove.Click += new EventHandler(this.btnRemove_Click);
            this.btnDefault.Text = "Default";
            this.btnDefault.Location = new Point(272, 70);
            this.btnDefault.Click += new EventHandler(this.btnDefault_Click);
            this.btnOK.Text = "OK";
            this.btnOK.Location = new Point(191, 210);
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(272, 210);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(359, 245);
            this.Controls.AddRange(new Control[] { this.txtValue, this.lstItems, this.btnAdd, this.btnRemove, this.btnDefault, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "frmComboList";
            this.Text = "Dropdown Values";
            this.ResumeLayout(false);
        }
    }
}
