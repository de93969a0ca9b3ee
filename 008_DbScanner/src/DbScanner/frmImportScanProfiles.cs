/*
 * At load, builds m_ProfileList from the global profiles whose names are not in the local list,
 * keeping it in the same order as the check list. On OK, it passes the ticked profiles to the
 * import helper and raises the returned local list through OnReloadScanProfile so the opener can
 * rebind, then closes the dialog.
 */
using System;
using System.Drawing;
using System.Web;
using System.Windows.Forms;
using COA.Globalization;
using COA.Infrastructure.Common.MessageBoxEx;
using DbScanner.BusinessEntities;
using DbScanner.Helpers;

namespace DbScanner
{
    /// <summary>
    /// Copies ticked global scan profiles into the user's own list. Only global profiles with no
    /// local profile of the same name are offered.
    /// </summary>
    public class frmImportScanProfiles : BaseForm
    {
        /// <summary>
        /// Kept in the same positions as the lstProfiles items; btnOK_Click uses this to map
        /// checked indices back to profiles.
        /// </summary>
        private ScanProfiles m_ProfileList = new ScanProfiles();
        private CheckedListBox lstProfiles;
        private Button btnOK;
        private Button btnCancel;

        public event ReloadScanProfiles OnReloadScanProfile;

        public frmImportScanProfiles()
        {
            InitializeComponent();
            UIFactory.Instance.AddForm(this);
        }

        private void frmImportScanProfiles_Load(object sender, EventArgs e)
        {
            ScanProfiles localList = DbScannerHelper.LoadScanProfiles(false);
            foreach (ScanProfile profile in DbScannerHelper.LoadScanProfiles(true))
            {
                // Names are compared as stored, so a global profile whose name already exists
                // locally is left out.
                if (localList.GetProfileByName(profile.ProfileName) == null)
                {
                    m_ProfileList.Add(profile);
                    lstProfiles.Items.Add(HttpUtility.HtmlDecode(profile.ProfileName));
                }
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // With nothing ticked, OK leaves the dialog open.
            if (lstProfiles.CheckedIndices.Count == 0)
                return;
            if (MessageBoxEx.ShowYesNoConfirmation(MessageFactory.GetString("Msg_Confirm_Import_ScanProfile", "Import the scan profile?")) != DialogResult.Yes)
                return;

            ScanProfiles selected = new ScanProfiles();
            foreach (int index in lstProfiles.CheckedIndices)
                selected.Add(m_ProfileList[index]);
            ScanProfiles localList = DbScannerHelper.ImportScanProfiles(selected);
            // A null result raises no event, but the dialog still closes.
            if (localList != null && OnReloadScanProfile != null)
                OnReloadScanProfile(localList);
            Close();
        }

        private void InitializeComponent()
        {
            this.lstProfiles = new CheckedListBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lstProfiles.CheckOnClick = true;
            this.lstProfiles.Location = new Point(12, 12);
            this.lstProfiles.Size = new Size(360, 200);
            this.btnOK.Text = "OK";
            this.btnOK.Location = new Point(216, 222);
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(297, 222);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(384, 257);
            this.Controls.AddRange(new Control[] { this.lstProfiles, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "frmImportScanProfiles";
            this.Text = "Import Scan Profiles";
            this.Load += new EventHandler(this.frmImportScanProfiles_Load);
            this.ResumeLayout(false);
        }
    }
}
