/*
 * Shows a dialog where the user picks a scan profile and a scan source, and says whether that
 * source is the active one. A caller can preset SelectedProfile, SelectedScanSource and
 * IsActiveSource before showing the form. Load fills both combos from those presets and from the
 * loaded profile list. OK writes the choices back into the same properties and closes with an OK
 * result. Cancel closes and leaves the properties unchanged.
 */
using System;
using System.Windows.Forms;
using DbScanner.BusinessEntities;
using DbScanner.Helpers;

namespace DbScanner
{
    public partial class frmScanProfileSelection : BaseForm
    {
        /// <summary>
        /// Kept after Load so OK can map the chosen combo value back to a full ScanProfile by its
        /// id.
        /// </summary>
        ScanProfiles profileList;
        public ScanProfile SelectedProfile { get; set; }
        public string SelectedScanSource { get; set; }
        public bool IsActiveSource { get; set; }

        public frmScanProfileSelection()
        {

            InitializeComponent();
        }

        private void frmScanProfileSelection_Load(object sender, EventArgs e)
        {
            COA.Globalization.UIFactory.Instance.AddForm(this);

            this.BuildScanProfiles();
            this.BuildScanSources();
            this.chkActive.Checked = this.IsActiveSource;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (this.cboScanProfiles.Value != null)
            {
                // The combo value is the ProfileId stored as the item value in BuildScanProfiles.
                this.SelectedProfile = this.profileList.GetProfileById(this.cboScanProfiles.Value.ToString());
            }
            else
            {
                this.SelectedProfile = null;
            }

            if (this.cboScanSources.Value != null)
            {
                this.SelectedScanSource = this.cboScanSources.Value.ToString();
            }
            else
            {
                this.SelectedScanSource = "";
            }

            this.IsActiveSource = this.chkActive.Checked;

            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void BuildScanProfiles()
        {
            this.cboScanProfiles.Items.Clear();
            this.profileList = DbScannerHelper.LoadScanProfiles(false);

            if (this.profileList != null && this.profileList.Count > 0)
            {
                foreach (ScanProfile p in this.profileList)
                {
                    this.cboScanProfiles.Items.Add(p.ProfileId, p.ProfileName);
                }

                // A preset profile is reselected by its id, and with no preset the first profile
                // is chosen. If no profiles load, the combo stays empty and OK sets
                // SelectedProfile to null.
                if (this.SelectedProfile != null)
                {
                    this.cboScanProfiles.Value = this.SelectedProfile.ProfileId;
                }
                else
                {
                    if (this.cboScanProfiles.Items.Count > 0)
                    { this.cboScanProfiles.SelectedIndex = 0; }
                }
            }
        }

        private void BuildScanSources()
        {
            this.cboScanSources.Items.Clear();

            // Each item's value is the key that OK copies into SelectedScanSource, and the second
            // argument is the text the user sees.
            this.cboScanSources.Items.Add("ScanSource1", "Scan Source 1");
            this.cboScanSources.Items.Add("ScanSource2", "Scan Source 2");

            if (!string.IsNullOrEmpty(this.SelectedScanSource))
            {
                this.cboScanSources.Value = this.SelectedScanSource;
            }
            else
            {
                this.cboScanSources.SelectedIndex = 0;
            }
        }
    }
}
