/*
 * Shows the global or the local set of scan profiles in a grid, chosen by IsGlobal, and lets the
 * user add, edit, copy, remove, import and export them. BuildScanProfiles loads the list through
 * DbScannerHelper and passes it to BindProfileData, which turns it into a DataTable, rebinds the
 * grid and keeps roughly the same row active. Child dialogs call BindProfileData back through
 * their reload events. Actions set IsEdited; after that, each local-mode rebind raises
 * OnReloadScanScanWizard with the new list. In local mode, a profile whose name is used by any
 * batch opens read-only and cannot be removed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DbScanner.BusinessEntities;
using DbScanner.Helpers;
using COA.Infrastructure.Common.MessageBoxEx;
using COA.Globalization;

namespace DbScanner
{
    public partial class frmConfigScanProfiles : BaseForm
    {
        /// <summary>
        /// Current profile list; every bind replaces it, and grid rows are mapped back to its
        /// entries by the hidden ProfileId column.
        /// </summary>
        private ScanProfiles m_ProfileList;

        private bool m_isGlobal = false;
        /// <summary>
        /// Raised from BindProfileData with the freshly bound list, only in local mode and only
        /// once IsEdited is true.
        /// </summary>
        public delegate void ReloadScanScanWizard(ScanProfiles profiles);
        public event ReloadScanScanWizard OnReloadScanScanWizard;
               

        /// <summary>
        /// Set by every action that can change profiles (add, edit, copy, import, export,
        /// successful remove) and never reset here.
        /// </summary>
        public bool IsEdited { get; set; }

        public bool IsGlobal
        {
            get { return m_isGlobal; }
            set { m_isGlobal = value; }
        }
        /// <summary>
        /// Only the value 2 matters here: together with a visible Import button, it shows the
        /// Export button.
        /// </summary>
        public int m_adminLevel { get; set; }

        public frmConfigScanProfiles()
        {
            InitializeComponent();
            UIFactory.Instance.AddForm(this);

            WaitCursorEnabled(true);
            WaitCursorEnabled(false);
        }

        /// <summary>
        /// Import is offered only for local profiles; the Shown handler later reads this visibility
        /// to decide on Export.
        /// </summary>
        private void frmConfigScanProfiles_Load(object sender, EventArgs e)
        {
            if (IsGlobal)
            {
                btnImport.Visible = false;
            }
            else
            {
                btnImport.Visible = true;

            }
            BuildScanProfiles();
        }
      
        /// <summary>
        /// A negative active-row index disables the row actions; any real row enables Edit, Remove
        /// and Copy.
        /// </summary>
        private void gvScanProfile_AfterRowActivate(object sender, EventArgs e)
        {
            if (gvScanProfile.ActiveRow.Index < 0)
            {
                btnEdit.Enabled = false;
                btnRemove.Enabled = false;
                btnCopy.Enabled = false;
                return;
            }
            btnEdit.Enabled = true;
            btnRemove.Enabled = true;
            btnCopy.Enabled = true;

        }

        /// <summary>
        /// Works like the Edit button, but does not reload from storage afterwards, so it depends
        /// on the dialog's reload callback.
        /// </summary>
        private void gvScanProfile_DoubleClickRow(object sender, Infragistics.Win.UltraWinGrid.DoubleClickRowEventArgs e)
        {
            if (e.Row.ListObject == null) return;
            IsEdited = true;
            DataRow row = (e.Row.ListObject as DataRowView).Row;
            ScanProfile profile = m_ProfileList.GetProfileById(row["ProfileId"].ToString());
            frmScanProfileDetails frmDetails = new frmScanProfileDetails();
            frmDetails.IsGlobal = IsGlobal;
            frmDetails.EditMode = "Edit";
            frmDetails.Profile = profile;
            // In local mode, a profile used by a batch opens in "View" mode after a warning
            // instead of "Edit".
            if (!IsGlobal && ScanProfileInUsed(profile))
            {
                frmDetails.EditMode = "View";
                MessageBoxEx.ShowWarningMessage(MessageFactory.GetString("Msg_War_ScanProfile_InUsed"), Application.ProductName);
            }
            frmDetails.OnReloadScanProfiles += BindProfileData;
           frmDetails.ShowDialog();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            IsEdited = true;
            frmScanProfileDetails frmDetails = new frmScanProfileDetails();
            frmDetails.EditMode = "Addnew";
            frmDetails.IsGlobal = IsGlobal;
            frmDetails.OnReloadScanProfiles += BindProfileData;
            frmDetails.ShowDialog();
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            IsEdited = true;
            frmImportScanProfiles frmImport = new frmImportScanProfiles();
            frmImport.OnReloadScanProfile += BindProfileData;
            frmImport.ShowDialog();
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (gvScanProfile.ActiveRow.ListObject == null) return;
            IsEdited = true;
            DataRow row = (gvScanProfile.ActiveRow.ListObject as DataRowView).Row;
            ScanProfile profile = m_ProfileList.GetProfileById(row["ProfileId"].ToString());
            frmScanProfileDetails frmDetails = new frmScanProfileDetails();
            frmDetails.IsGlobal = IsGlobal;
            frmDetails.EditMode = "Edit";
            frmDetails.Profile = profile;           
            if (!IsGlobal && ScanProfileInUsed(profile))
            {
                frmDetails.EditMode = "View";
                MessageBoxEx.ShowWarningMessage(MessageFactory.GetString("Msg_War_ScanProfile_InUsed"), Application.ProductName);
            }
            // After the modal dialog closes, the list is reloaded from storage, so the grid
            // matches saved data even if the dialog never raised its reload event.
            frmDetails.OnReloadScanProfiles += BindProfileData;
            frmDetails.ShowDialog();
            BuildScanProfiles();
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (gvScanProfile.ActiveRow.ListObject == null) return;
            DataRow row = (gvScanProfile.ActiveRow.ListObject as DataRowView).Row;
            ScanProfile profile = m_ProfileList.GetProfileById(row["ProfileId"].ToString());
            // Removal is refused only in local mode; global profiles can be deleted even when a
            // batch name matches.
            if (!IsGlobal && ScanProfileInUsed(profile))
            {
                MessageBoxEx.ShowWarningMessage(MessageFactory.GetString("Msg_Err_ScanProfile_InUsed"), Application.ProductName);
                return;
            }

            if (MessageBoxEx.ShowYesNoConfirmation(MessageFactory.GetString("Msg_Confirm_Delete_ScanProfile")) == DialogResult.Yes)
            {
                // DeleteScanProfile returns the updated list. A null result means the grid is not
                // rebound, and IsEdited and m_ProfileList stay unchanged.
                ScanProfiles profiles = DbScannerHelper.DeleteScanProfile(profile);
                if (profiles != null)
                {
                    m_ProfileList = profiles;
                    IsEdited = true;
                    BindProfileData(m_ProfileList);
                }
            }
        }

        /// <summary>
        /// Reloads the whole list for the current scope and rebinds; used on load and after the
        /// Edit and Copy dialogs.
        /// </summary>
        private void BuildScanProfiles()
        {
            //Buil Global/Local Profile List
            m_ProfileList = DbScannerHelper.LoadScanProfiles(IsGlobal);
            BindProfileData(m_ProfileList);
        }

        private void BindProfileData(ScanProfiles profiles)
        {
            // Any exception while binding is swallowed, so the grid and buttons stay in whatever
            // state they had reached.
            try
            {
                // Default position when no row was active before the rebind.
                int oldindex = 0;
                if (gvScanProfile.ActiveRow != null)
                {
                    oldindex = gvScanProfile.ActiveRow.Index;                    
                }
                m_ProfileList = profiles;
                // Rebuilt from scratch on every call; ProfileId is kept so later actions can find
                // the ScanProfile by id.
                DataTable tbl = new DataTable("Profile");
                tbl.Columns.Add("ProfileName", typeof(string));
                tbl.Columns.Add("Type", typeof(string));
                tbl.Columns.Add("ProfileId", typeof(string));
                foreach (var profile in profiles)
                {
                    DataRow row = tbl.NewRow();
                    row["ProfileName"] = profile.ProfileName;
                    if (profile.IsGlobal)
                    {
                        // Localized label with a fallback default text when no translation exists.
                        row["Type"] =  MessageFactory.GetString("Global", "Global"); 
                    }
                    else
                    {
                        row["Type"] = MessageFactory.GetString("Local", "Local");                        
                    }
                    row["ProfileId"] = profile.ProfileId;
                    tbl.Rows.Add(row);
                }
                gvScanProfile.DataSource = tbl;
                if (tbl.Rows.Count > 0)
                {
                    // The old position is kept when it still exists, else the last row is chosen:
                    // e.g. old index 4 with 3 new rows activates index 2, while 5 new rows keep
                    // index 4.
                    if (gvScanProfile.Rows.Count > oldindex)
                    {
                        gvScanProfile.ActiveRow = gvScanProfile.Rows[oldindex];
                    }
                    else
                    {
                        gvScanProfile.ActiveRow = gvScanProfile.Rows[gvScanProfile.Rows.Count - 1];
                    }
                }
                // An empty table leaves no active row, which disables every row action.
                if (gvScanProfile.ActiveRow == null)
                {
                    btnEdit.Enabled = false;
                    btnRemove.Enabled = false;
                    btnCopy.Enabled = false;
                }
                else
                {
                    btnEdit.Enabled = true;
                    btnRemove.Enabled = true;
                    // Copy is disabled after every bind, even with an active row; only
                    // AfterRowActivate turns it back on.
                    btnCopy.Enabled = false;
                }
                // The wizard is told only about edits, and only in local mode.
                if (IsEdited)
                {
                    if (!IsGlobal)
                    {
                        OnReloadScanScanWizard(profiles);
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Connects to the archive server only when the helper's flag says it is not connected;
        /// connection errors are ignored.
        /// </summary>
        private void ConnectDbArchive()
        {
            try
            {
                if (!DbScannerHelper.isConnectDbArchive)
                {
                    DbScannerHelper.ConnectDbArchiveServer();
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Same pattern for the capture server: connect once per flag state, ignore any exception.
        /// </summary>
        private void ConnectDbCapture()
        {
            try
            {
                if (!DbScannerHelper.isConnectDbCapture)
                {
                    DbScannerHelper.ConnectDbCaptureServer();
                }
            }
            catch
            {

            }
        }

        private void WaitCursorEnabled(bool enabled)
        {
            if (enabled)
                Cursor = Cursors.WaitCursor;
            else
                Cursor = Cursors.Default;
        }

        /// <summary>
        /// Matches batches to the profile by ProfileName, not by id, and stops at the first match.
        /// </summary>
        private bool ScanProfileInUsed(ScanProfile profile)
        {
            bool bUsed = false;
            foreach (Batch batch in DbScannerHelper.Batches)
            {
                if (batch.ProfileName == profile.ProfileName)
                {
                    bUsed = true;
                    break;
                }
            }
            return bUsed;
        }

        /// <summary>
        /// Publishes the selected local profile to the global set by setting its IsGlobal flag,
        /// saving it through AddScanProfile, and setting the flag back.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            if (gvScanProfile.ActiveRow == null || gvScanProfile.ActiveRow.ListObject == null) return;
            IsEdited = true;
            DataRow row = (gvScanProfile.ActiveRow.ListObject as DataRowView).Row;
            ScanProfile exportingProfile = m_ProfileList.GetProfileById(row["ProfileId"].ToString());
            var globalProfiles = DbScannerHelper.LoadScanProfiles(true);
            // If a global profile with the same id already exists, the user must confirm the
            // update or nothing is saved.
            if (globalProfiles != null && globalProfiles.GetProfileById(exportingProfile.ProfileId)!=null)
            {
                if (MessageBox.Show(MessageFactory.GetString("UPDATE_GLOBAL_PROFILE"), Application.ProductName, MessageBoxButtons.YesNo) != DialogResult.Yes)
                {
                    return;
                }
            }
            exportingProfile.IsGlobal = true;
            // A null result from AddScanProfile is treated as failure.
            if (DbScannerHelper.AddScanProfile(exportingProfile) == null)
            {
                MessageBox.Show(MessageFactory.GetString("ERR_ADD_GLOBAL_PROFILE"), exportingProfile.ProfileName);
            }
            else 
            {
                MessageBox.Show(MessageFactory.GetString("ExportedSuccessfully"), exportingProfile.ProfileName);
            }
            // Runs after both outcomes, so the in-memory profile is local again whether the save
            // worked or not.
            exportingProfile.IsGlobal = false;
        }


        private void frmConfigScanProfiles_Shown(object sender, EventArgs e)
        {
            // Shown runs after Load, so btnImport.Visible is already set: Export appears only in
            // local mode for admin level 2.
            btnExport.Visible = btnImport.Visible && (m_adminLevel==2);
        }

        private void frmConfigScanProfiles_KeyUp(object sender, KeyEventArgs e)
        {
            //showing help
            if (e.KeyCode == Keys.F1)
            {
                // F1 opens the help page for this form and marks the key as handled.
                SyriRia.HelpFile.GetHelp(this, "1", "", "mniHelp");
                e.Handled = true;
            }
        }

        /// <summary>
        /// Opens the details dialog in "Copy" mode, starting from the selected profile.
        /// </summary>
        private void btnCopy_Click(object sender, EventArgs e)
        {
            if (gvScanProfile.ActiveRow.ListObject == null) return;
            IsEdited = true;
            DataRow row = (gvScanProfile.ActiveRow.ListObject as DataRowView).Row;
            ScanProfile Copy_profile = m_ProfileList.GetProfileById(row["ProfileId"].ToString());
            frmScanProfileDetails frmDetails = new frmScanProfileDetails();
            frmDetails.IsGlobal = IsGlobal;
            frmDetails.EditMode = "Copy";
            frmDetails.Profile = Copy_profile;
            // The profile object in m_ProfileList is renamed in place before the dialog opens,
            // e.g. "Daily" becomes "Copy of Daily"; the reload after the dialog replaces this
            // object with stored data.
            Copy_profile.ProfileName = "Copy of " + Copy_profile.ProfileName;
            // The in-use check runs on the prefixed name.
            if (!IsGlobal && ScanProfileInUsed(Copy_profile))
            {
                frmDetails.EditMode = "View";
                MessageBoxEx.ShowWarningMessage(MessageFactory.GetString("Msg_War_ScanProfile_InUsed"), Application.ProductName);
            }
            frmDetails.OnReloadScanProfiles += BindProfileData;
            frmDetails.ShowDialog();
            // Reloads from storage so the grid shows whatever the copy dialog saved.
            BuildScanProfiles();
        }

    }
}
