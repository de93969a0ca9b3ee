/*
 * Lists the scan sources that dbImageAcquire1 reports for DbScannerHelper.SourceFolder and returns
 * the chosen name through SelectedSource, which serves as both input and output.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using COA.Globalization;
using DbScanner.Helpers;

namespace DbScanner
{
    /// <summary>
    /// Picks one of the configured scan sources (read from the scan sources folder). Set
    /// SelectedSource before showing to preselect it; OK returns the choice in it.
    /// </summary>
    public class frmSelectScanSource : BaseForm
    {
        private System.ComponentModel.IContainer components = new System.ComponentModel.Container();
        private DbAcquire.DbImageAcquire dbImageAcquire1;
        private ListBox lstSources;
        private Button btnOK;
        private Button btnCancel;

        public string SelectedSource { get; set; }

        public frmSelectScanSource()
        {
            InitializeComponent();
            UIFactory.Instance.AddForm(this);
        }

        private void frmSelectScanSource_Load(object sender, EventArgs e)
        {
            foreach (string source in dbImageAcquire1.GetSources(DbScannerHelper.SourceFolder))
                lstSources.Items.Add(source);
            // A null or unlisted SelectedSource leaves nothing selected, so OK does nothing until
            // the user picks a source.
            lstSources.SelectedItem = SelectedSource;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (lstSources.SelectedItem == null)
                return;
            // SelectedSource is overwritten only here; Cancel keeps the preset value.
            SelectedSource = lstSources.SelectedItem.ToString();
            DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            // components owns dbImageAcquire1, which InitializeComponent creates with it, so this
            // also disposes the acquire control.
            if (disposing)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.dbImageAcquire1 = new DbAcquire.DbImageAcquire(this.components);
            this.lstSources = new ListBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lstSources.Location = new Point(12, 12);
            this.lstSources.Size = new Size(300, 200);
            this.lstSources.DoubleClick += new EventHandler(this.btnOK_Click);
            this.btnOK.Text = "OK";
            this.btnOK.Location = new Point(156, 222);
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(237, 222);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(324, 257);
            this.Controls.AddRange(new Control[] { this.lstSources, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "frmSelectScanSource";
            this.Text = "Select Scan Source";
            this.Load += new EventHandler(this.frmSelectScanSource_Load);
            this.ResumeLayout(false);
        }
    }
}
