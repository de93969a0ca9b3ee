/*
 * Lists the scan profiles loaded through DbScannerHelper by display name and returns the chosen
 * profile object on OK or on a double-click.
 */
using System;
using System.Drawing;
using System.Web;
using System.Windows.Forms;
using COA.Globalization;
using DbScanner.BusinessEntities;
using DbScanner.Helpers;

namespace DbScanner
{
    /// <summary>
    /// Picks the scan profile for scan source ScanSource ("1" or "2"); OK returns it in
    /// SelectedProfile.
    /// </summary>
    public class frmSelectScanProfiles : BaseForm
    {
        private ScanProfiles m_ProfileList;
        private Label lblSource;
        private ListBox lstProfiles;
        private Button btnOK;
        private Button btnCancel;

        public string ScanSource { get; set; }
        public ScanProfile SelectedProfile { get; set; }

        public frmSelectScanProfiles()
        {
            InitializeComponent();
            UIFactory.Instance.AddForm(this);
        }

        private void frmSelectScanProfiles_Load(object sender, EventArgs e)
        {
            lblSource.Text = string.Format(MessageFactory.GetString("ScanSource"), ScanSource);
            m_ProfileList = DbScannerHelper.LoadScanProfiles(false);
            // The list keeps the order of m_ProfileList, so a list index picks the same profile at
            // OK; names are decoded only for display.
            foreach (ScanProfile profile in m_ProfileList)
                lstProfiles.Items.Add(HttpUtility.HtmlDecode(profile.ProfileName));
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // With nothing selected, OK and a double-click on empty space leave the dialog open.
            if (lstProfiles.SelectedIndex < 0)
                return;
            SelectedProfile = m_ProfileList[lstProfiles.SelectedIndex];
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.lblSource = new Label();
            this.lstProfiles = new ListBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblSource.Location = new Point(12, 12);
            this.lblSource.Size = new Size(300, 20);
            this.lstProfiles.Location = new Point(12, 36);
            this.lstProfiles.Size = new Size(300, 180);
            this.lstProfiles.DoubleClick += new EventHandler(this.btnOK_Click);
            this.btnOK.Text = "OK";
            this.btnOK.Location = new Point(156, 222);
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(237, 222);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(324, 257);
            this.Controls.AddRange(new Control[] { this.lblSource, this.lstProfiles, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "frmSelectScanProfiles";
            this.Text = "Assign Scan Profile";
            this.Load += new EventHandler(this.frmSelectScanProfiles_Load);
            this.ResumeLayout(false);
        }
    }
}
