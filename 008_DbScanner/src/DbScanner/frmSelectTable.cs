/*
 * Lists the document type names of DbScannerHelper's current session and returns the chosen name
 * in tableName.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using COA.Globalization;
using DbScanner.Helpers;

namespace DbScanner
{
    /// <summary>
    /// Picks one DbArchive document type of the current session; OK returns its name in tableName.
    /// </summary>
    public class frmSelectTable : BaseForm
    {
        public string tableName = "";

        private ListBox lstTables;
        private Button btnOK;
        private Button btnCancel;

        public frmSelectTable()
        {
            InitializeComponent();
            UIFactory.Instance.AddForm(this);
            // The list is filled once, in the constructor; without a session or document types it
            // stays empty and OK does nothing.
            if (DbScannerHelper._session != null && DbScannerHelper._session.DocumentTypes != null)
            {
                foreach (DBQuery.BusinessEntity.DocumentType type in DbScannerHelper._session.DocumentTypes.DocumentTypeList)
                    lstTables.Items.Add(type.DocumentTypeName);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (lstTables.SelectedItem == null)
                return;
            // tableName stays empty unless the user confirms a selection.
            tableName = lstTables.SelectedItem.ToString();
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.lstTables = new ListBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lstTables.Location = new Point(12, 12);
            this.lstTables.Size = new Size(300, 200);
            this.lstTables.DoubleClick += new EventHandler(this.btnOK_Click);
            this.btnOK.Text = "OK";
            this.btnOK.Location = new Point(156, 222);
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(237, 222);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(324, 257);
            this.Controls.AddRange(new Control[] { this.lstTables, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "frmSelectTable";
            this.Text = "Select Table";
            this.ResumeLayout(false);
        }
    }
}
