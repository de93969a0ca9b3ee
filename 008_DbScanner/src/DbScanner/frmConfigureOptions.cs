/*
 * Dialog for the batch prefix, the next batch number, two retention periods in days and two flags
 * held in DbScannerHelper. Load copies the helper values into the controls. OK validates, sets
 * OkClicked, saves and closes. Cancel closes without saving and leaves OkClicked false.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;

using COA.Globalization;
using DbScanner.Helpers;

namespace DbScanner
{
    public partial class frmConfigureOptions : BaseForm
    {
        public bool OkClicked
        {
            get;
            set;
        }

        public frmConfigureOptions()
        {
            InitializeComponent();
            COA.Globalization.UIFactory.Instance.AddForm(this);
        }

        private void frmConfigureOptions_Load(object sender, EventArgs e)
        {
            LoadOptionSettings();
        }

        /// <summary>
        /// Accepts any string that int.Parse reads as zero or more, so "0" and " 7 " pass, while
        /// "", "-1", "1.5" and values beyond int range fail.
        /// </summary>
        private bool IsPosint(string s)
        {
            if (s == "")
                return false;

            int n;
            try
            {
                n = int.Parse(s);
            }
            catch
            {
                return false;
            }

            if (n < 0)
                return false;

            return true;
        }
        /// <summary>
        /// Allows only ASCII letters, digits and the characters _ &amp; - and period. "AB-01"
        /// passes, while "AB 01" or an empty prefix fails.
        /// </summary>
        private bool IsValidPrefix(string prefix)
        {
            if (String.IsNullOrEmpty(prefix))
                return false;
            
            foreach (char c in prefix)
            {
                if (c == '_' || c == '&' || c == '-' || c == '.' || (c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z'))
                    continue;
                else
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Checks the fields in order and stops at the first bad one, so at most one error icon
        /// shows. The trimmed prefix is written back to its text box, and that trimmed text is what
        /// SaveOptionSettings stores.
        /// </summary>
        private bool Validate()
        {
            errorProvider1.Clear();

            txtBatchPrefix.Text = txtBatchPrefix.Text.Trim();
            if (!IsValidPrefix(txtBatchPrefix.Text))
            {
                errorProvider1.SetError(txtBatchPrefix, MessageFactory.GetString("Invalid_Value"));
                return false;
            }

            if (!IsPosint(txtNextBatchNumber.Text))
            {
                errorProvider1.SetError(txtNextBatchNumber, MessageFactory.GetString("Invalid_Value"));
                return false;
            }

            if (!IsPosint(txtDayRemoveExport.Text))
            {
                errorProvider1.SetError(txtDayRemoveExport, MessageFactory.GetString("Invalid_Value"));
                return false;
            }

            if (!IsPosint(txtDayRemoveDelete.Text))
            {
                errorProvider1.SetError(txtDayRemoveDelete, MessageFactory.GetString("Invalid_Value"));
                return false;
            }

            return true;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!Validate())
                return;

            OkClicked = true;
            SaveOptionSettings();
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void LoadOptionSettings()
        {
            txtBatchPrefix.Text = DbScannerHelper.BatchPrefix;
            txtNextBatchNumber.Text = DbScannerHelper.NextBatchNumber.ToString();
            chkEnableRC5.Checked = DbScannerHelper.EnableRC5Encryption;
            txtDayRemoveExport.Text = DbScannerHelper.DaysRemoveExportedBatch.ToString();
            txtDayRemoveDelete.Text = DbScannerHelper.DaysRemoveDeletedBatch.ToString();
            // Boolean.Parse accepts only "True" or "False" in any case and throws on anything
            // else. The value saved below with bool.ToString() round-trips through it.
            chkShowOnStartup.Checked = Boolean.Parse(DbScannerHelper.ShowScanProfileOnStartup);
        }
        /// <summary>
        /// The int.Parse calls rely on Validate having passed first. The RC5 check box is hidden
        /// and disabled, so it is saved back with the value it was loaded with.
        /// </summary>
        private void SaveOptionSettings()
        {
            DbScannerHelper.BatchPrefix = txtBatchPrefix.Text;
            DbScannerHelper.NextBatchNumber = int.Parse(txtNextBatchNumber.Text);
            DbScannerHelper.EnableRC5Encryption = chkEnableRC5.Checked;
            DbScannerHelper.DaysRemoveExportedBatch = int.Parse(txtDayRemoveExport.Text);
            DbScannerHelper.DaysRemoveDeletedBatch = int.Parse(txtDayRemoveDelete.Text);
            DbScannerHelper.ShowScanProfileOnStartup = chkShowOnStartup.Checked.ToString();
        }
    }
}
