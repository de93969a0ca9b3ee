/*
 * Main window logic for a batch-scanning client: it restores the window layout, re-authenticates
 * or switches the user, reacts to environment and language changes, and runs batch commands on the
 * selected batch. Most state is shared through static DbScannerHelper members (login session,
 * batches, profiles, connection flags), and this form keeps the current selection, scan profile,
 * environment and language in its own fields. Logon and environment changes follow one order:
 * reset the connection flags and cached profiles, reconnect the archive and capture servers where
 * authentication allows, apply the language, then reload batches. Batch commands first check that
 * the selection is a Batch and no auto-validation is running, then pass encryption checks, take
 * the batch through SafeToEditBatch and WorkOnBatch, act, write the batch back and redraw the
 * tree.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.IO;
using System.Globalization;
using COA.Globalization;
using DBQuery.BusinessEntity;
using DBQuery.Common;
using DbScanner.BusinessEntities;
using DbScanner.Helpers;
using Microsoft.VisualBasic;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using Infragistics.Win.UltraWinListView;
using COA.Infrastructure.Common.MessageBoxEx;

namespace DbScanner
{
    public partial class frmMain : BaseForm
    {
        /// <summary>
        /// Multi-selection list; it is cleared alongside m_SelectedObject whenever the selection
        /// becomes invalid, such as after an environment change or a batch deletion.
        /// </summary>
        private List<object> m_SelectedObjects = new List<object>();
        private DataSet m_BatchesDataSet = new DataSet();
        private Page m_CutPage;
        /// <summary>
        /// Guard flag: while set, RefreshBatches does nothing and the rename, delete and append
        /// commands return at once.
        /// </summary>
        private bool bAutoValidateInProgress;

        private DragDropManager dragManager;
        private DragDropManager dropGridViewManager;
        private DragDropManager dropListViewManager;
        private Cursor[] dragCursors;
        private bool isDrapFromListView;

        private bool isDisplayFrontAndBackSide;

        private DataTable m_ProfileTable = new DataTable("Profile");

        private DataTable m_DestinationTable = new DataTable("Destination");

        private DataTable m_BatchTable = new DataTable("Batch");

        private DataTable m_DocumentTable = new DataTable("Document");
        private DataTable m_PageTable = new DataTable("Page");

        /// <summary>
        /// Current grouping of the main grid; it starts grouped by batch.
        /// </summary>
        private GroupBy m_ViewMode = GroupBy.Batch;
        /// <summary>
        /// The single selected item, which the batch commands cast to Batch; any other type, or
        /// null, makes them return without acting.
        /// </summary>
        private object m_SelectedObject;

        private System.Collections.Hashtable m_hasParam = null;

        public bool isLoginSucc = false;

        private string thumbnailName = "";

        private bool isOneClick = false;

        private bool fillingThumbnails;
        private string m_runningLanguage = "";
        private Form runningForm = new Form();
        private ScanProfile m_scanProfile;
        private ScanProfiles m_ProfileList;
        private int m_adminLevel;

        private bool comboInit;
        private string m_runningEvn = "";
        /// <summary>
        /// Replaced in ChangeEnvironment with a fresh instance seeded from the last document count
        /// entered.
        /// </summary>
        private ExpectedBatch expectedBatch = new ExpectedBatch();
        private ExpectedBatch actualBatch = new ExpectedBatch();
        private string runningProfileId="";
        private string oneClickId = "IdOneClickId";

        private ScanProfile m_activeScanProfile1 = null;
        private ScanProfile m_activeScanProfile2 = null;
        private string m_activeScanSource1 = "";

        private string m_activeScanSource2 = "";

        private string m_activeScanSource = "";

        private bool isClickRow = false;

        private ScanMode scanMode;

        private ProfileLog profileLog = new ProfileLog();

        private List<string> lstInvalidBatch = new List<string>();

        private bool isRunningOneClick = false;
        private List<string> lstBatch = new List<string>();

        private List<Batch> lstSelectedBatch = new List<Batch>();
        private bool m_missingServer = false;
        private string errMsg = "";
        /// <summary>
        /// Shows or hides the one-click and scan-wizard toolbars together: true hides both, false
        /// shows both. Any exception from the toolbar lookup is swallowed, so the backing field is
        /// still updated even if the toolbars cannot be reached.
        /// </summary>
        private bool missingServer
        {
            get { return m_missingServer; }
            set
            {
                m_missingServer = value;
                try
                {
                    if (value == true)
                    {
                        tbmMainToolbar.Toolbars["tbmOneClickToolbar"].Visible = false;
                        tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Visible = false;
                    }
                    else
                    {
                        tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Visible = true;
                        tbmMainToolbar.Toolbars["tbmOneClickToolbar"].Visible = true;
                    }
                }
                catch
                { }
            }
        }

        private DocumentSetDetail docSetDetail = new DocumentSetDetail();
        public string userlogin = "";
        public string userpassword = "";
        public string servername = "";
        public string serverport = "";


        public string initProfile = "";
        private string oneClickKey = "";


        /// <summary>
        /// Restores the saved window state, defaulting to Normal. Position and size are restored
        /// only when the window is not maximized, with defaults of left 100, top 50, width 1200 and
        /// height 800.
        /// </summary>
        public frmMain()
        {
            this.InitializeComponent();
            COA.Globalization.UIFactory.Instance.AddForm(this);
            WindowState = (FormWindowState)SyriRia.RegEdit.GetSetting(DbScannerHelper.DbScannerSetting, "State", (int)(FormWindowState.Normal));
            if (WindowState != FormWindowState.Maximized)
            {
                Left = SyriRia.RegEdit.GetSetting(DbScannerHelper.DbScannerSetting, "Left", 100);
                Top = SyriRia.RegEdit.GetSetting(DbScannerHelper.DbScannerSetting, "Top", 50);
                Width = SyriRia.RegEdit.GetSetting(DbScannerHelper.DbScannerSetting, "Width", 1200);
                Height = SyriRia.RegEdit.GetSetting(DbScannerHelper.DbScannerSetting, "Height", 800);
            }
        }


        #region Authentication Service


        /// <summary>
        /// Re-runs the manual logon until it succeeds, makes no change or the user quits. On
        /// success it rebuilds the whole user context: user name, environment, language, admin
        /// level, server connections and the batch list.
        /// </summary>
        protected void LogbackInSelection()
        {

            string strErrorMessage = "";
            int ErrorInt = 0, ErrorExt = 0;
            bool isFailAuthenticate = false;

            try
            {
                // Read from the login settings but not passed to the logon call below.
                string ServerName = SyriRia.RegEdit.GetSetting(@"HKEY_LOCAL_MACHINE\Software\ElviRa\DbLogin", "ServerName", "localhost");
                string ServerPort = SyriRia.RegEdit.GetSetting(@"HKEY_LOCAL_MACHINE\Software\ElviRa\DbLogin", "ServerPort", "32000");

                WaitCursorEnabled(true);

                DbScannerHelper.m_dblilogon.CurrLanguage = m_runningLanguage;


                // Loop outcomes: 0 shows the error and leaves the current user in place; 1 means
                // nothing changed; -1 offers to quit and otherwise retries; any other value is a
                // successful logon unless the user is a guest, in which case the prompt repeats.
                while (true)
                {
                    int retVal = DbScannerHelper.m_dblilogon.DbLIManualInterventionLogon("", "", ref ErrorInt, ref ErrorExt, ref strErrorMessage);

                    // After a failed attempt, a "no change" result is treated as a failure.
                    // Without this, cancelling the retry prompt would leave the cleared user cache
                    // in place as if nothing had happened.
                    if (retVal == 1 && isFailAuthenticate == true) retVal = -1;

                    if (retVal == 0)
                    {
                        MessageBoxEx.ShowErrorMessage(strErrorMessage, "DbLogin Authenticate");
                        WaitCursorEnabled(false);
                        return;
                    }
                    else if (retVal == 1)
                    {
                        UpdateStatus(MessageFactory.GetString("NoChange"));
                        WaitCursorEnabled(false);
                        return;
                    }
                    else if (retVal == -1)
                    {
                        // Cached user data is dropped as soon as authentication fails, before the
                        // user chooses to quit or retry.
                        DbScannerHelper.ClearUserCacheStuff();
                        if (strErrorMessage != "")
                        {
                            MessageBoxEx.ShowErrorMessage(strErrorMessage, "DbLogin Authenticate");
                        }
                        if (MessageBox.Show(MessageFactory.GetString("QuitDbScanner", "Are you sure you wish to quit DbScanner?"), "", MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            Close();
                            return;
                        }
                        else
                        {
                            isFailAuthenticate = true;
                            continue;
                        }
                    }
                    else if (retVal != 0)
                    {
                        isFailAuthenticate = true;
                        if ((DbScannerHelper.m_dblilogon.IsGuestUser()))
                        {
                            MessageBoxEx.ShowErrorMessage(MessageFactory.GetString("GUEST_NOT_ALLOWED", @"This product does not allow the use of guest users"));
                        }
                        else
                        {
                            break;
                        }
                    }
                }

                // Cleared again after a good logon so nothing cached for the previous user
                // survives into the new session.
                DbScannerHelper.ClearUserCacheStuff();

                DbScannerHelper.m_username = DbScannerHelper.m_dblilogon.GetUserName();

                m_runningEvn = DbScannerHelper.m_dblilogon.GetStartupEnvironment();


                statusBar.Panels[0].Text = m_runningEvn;


                // The field is set before ChangeLanguage is called with it. As a result
                // ChangeLanguage sees the same name and only reports "NoChange", unless the status
                // panel already shows the new-user message.
                m_runningLanguage = DbScannerHelper.m_dblilogon.GetCurLanguage(m_runningEvn);
                m_adminLevel = DbScannerHelper.GetUserAdminLevel();
                ChangeLanguage(m_runningLanguage);
                // Both connection flags are reset so that only the servers this user can
                // authenticate to are reconnected below.
                DbScannerHelper.isConnectDbArchive = false;
                DbScannerHelper.isConnectDbCapture = false;

                DbScannerHelper.UserScanProfiles.Clear();

                DbScannerHelper._username = DbScannerHelper.m_dblilogon.GetUserName();

                // Each server is connected only when its authentication check passes. A user with
                // rights to only one of them ends up with just that connection.
                if (DbScannerHelper.CheckDbArchiveAuthentication())
                    DbScannerHelper.ConnectDbArchiveServer();

                if (DbScannerHelper.CheckDbCaptureAuthentication())
                    DbScannerHelper.ConnectDbCaptureServer();

                ResetSelectedValue();
                RefreshBatches();
                PostLogonSetup();
            }
            catch (Exception ex)
            {
                MessageBoxEx.ShowErrorMessage(MessageFactory.GetString("ERR_SWITCHING_USERS", @"An error occurred switching users:") + "\r\n" + ex.ToString(), System.Windows.Forms.Application.ProductName);
                // Any failure while switching users closes the main window rather than leaving a
                // half-initialized session.
                this.Close();
            }
        }

        /// <summary>
        /// Returns true only when the setting is exactly "1". A missing setting defaults to "1", so
        /// login is used unless the value is explicitly something else.
        /// </summary>
        public bool UseDbLogin()
        {
            string useLogin = SyriRia.RegEdit.GetSetting(@"HKEY_CURRENT_USER\Software\ElviRa\DbCaptureExport\Settings", "DbLogin", "1");
            bool isUseLogin = false;
            if (useLogin == "1")
            {
                isUseLogin = true;
            }
            return isUseLogin;
        }
        #endregion


        #region Change Environment & Language

        /// <summary>
        /// The status panel is updated even when the environment has not changed. A real change
        /// resets connections and profiles, reselects the first profile, rebuilds the scan wizard
        /// and batch views, and reapplies access levels.
        /// </summary>
        protected void ChangeEnvironment(string EvnName)
        {
            statusBar.Panels[0].Text = EvnName;
            if (EvnName == m_runningEvn) {
                UpdateStatus(MessageFactory.GetString("NoChange"));
                return;
            }
            m_runningEvn = EvnName;
            UpdateStatus(MessageFactory.GetString("NewEnvironment") + " - " + EvnName);
            DbScannerHelper.isConnectDbArchive = false;
            DbScannerHelper.isConnectDbCapture = false;
            DbScannerHelper.UserScanProfiles.Clear();
            // The running environment is then overwritten with what the login session reports, so
            // the stored name comes from the session rather than from the argument.
            DbScannerHelper.m_currEnvironment = DbScannerHelper.m_dblilogon.GetCurEvn();
            m_runningEvn = DbScannerHelper.m_currEnvironment;
            m_runningLanguage = DbScannerHelper.m_dblilogon.GetCurLanguage(m_runningEvn);
            DbScannerHelper.FindArchiveAndCaptureServers();

            if (DbScannerHelper.CheckDbArchiveAuthentication())
                DbScannerHelper.ConnectDbArchiveServer();

            if (DbScannerHelper.CheckDbCaptureAuthentication())
                DbScannerHelper.ConnectDbCaptureServer();

            ChangeLanguage(m_runningLanguage);

            ResetSelectedValue();

            // The first loaded profile becomes current. If the list is null or empty,
            // m_scanProfile keeps its previous value.
            m_ProfileList = DbScannerHelper.LoadScanProfiles(false);
            if (m_ProfileList != null && m_ProfileList.Count > 0)
            {
                m_scanProfile = m_ProfileList[0];
            }

            // The selection is cleared before the batches are reloaded, so no command acts on an
            // object from the previous environment.
            m_SelectedObject = null;
            m_SelectedObjects.Clear();
            ReloadScanScanWizard(m_ProfileList);
            RefreshBatches();
            BuildScanWizardByBatch();
            SetUserAccessLevel();
            DbLoginLib.Session dbsession = DbScannerHelper.m_dblilogon;
            // Delegate.Combine appends this form's UpdateStatus to the session's existing delegate
            // chain, so invoking the session delegate also runs UpdateStatus.
            dbsession.updateStatus = (DbLoginLib.Util.UpdateStatus)System.Delegate.Combine(dbsession.updateStatus, new DbLoginLib.Util.UpdateStatus(this.UpdateStatus));
            expectedBatch = new ExpectedBatch();
            expectedBatch.NumOfDocument = DbScannerHelper.LastNumOfDocEntered;
        }

        /// <summary>
        /// Applies the culture to both the UI and message factories, then rewrites captions that
        /// are built at runtime rather than held in resources. The "NoChange" or "NewLanguage"
        /// status is suppressed while the status panel shows the new-user message.
        /// </summary>
        protected void ChangeLanguage(string LanguageName)
        {
            COA.Globalization.UIFactory.Instance.ApplyCulture(new System.Globalization.CultureInfo(LanguageName));
            COA.Globalization.MessageFactory.Instance.ApplyCulture(new System.Globalization.CultureInfo(LanguageName));
            ComboBoxTool cboScanSource1 = tbmMainToolbar.Tools["cboScanSources1"] as ComboBoxTool;
            // The "ScanSource" format receives the source number, and the active source name or a
            // "NotSet" text is appended. For example, source 1 set to a scanner named "S1" reads
            // as the formatted label plus " (S1)".
            if (!String.IsNullOrEmpty(m_activeScanSource1))
                cboScanSource1.SharedProps.Caption = string.Format (MessageFactory.GetString("ScanSource"), "1") + string.Format(" ({0})", m_activeScanSource1);
            else
                cboScanSource1.SharedProps.Caption = string.Format (MessageFactory.GetString("ScanSource"), "1") + string.Format(" ({0})", MessageFactory.GetString("NotSet"));
            ComboBoxTool cboScanSource2 = tbmMainToolbar.Tools["cboScanSources2"] as ComboBoxTool;
            if (!String.IsNullOrEmpty(m_activeScanSource2))
                cboScanSource2.SharedProps.Caption = string.Format(MessageFactory.GetString("ScanSource"), "2") + string.Format(" ({0})", m_activeScanSource2);
            else
                cboScanSource2.SharedProps.Caption = string.Format(MessageFactory.GetString("ScanSource"), "2") + string.Format(" ({0})", MessageFactory.GetString("NotSet"));

            ultraDockManager1.PaneFromControl( panelTagData).Text = MessageFactory.GetString("Tag_Data");
            ultraDockManager1.PaneFromControl( panelThumbnails).Text = MessageFactory.GetString("Thumbnails");
            ultraDockManager1.PaneFromControl( panelDocuments).Text = MessageFactory.GetString("Tree_View");

            lvTagData.MainColumn.Text = MessageFactory.GetString("FieldName");
            lvTagData.SubItemColumns[0].Text = MessageFactory.GetString("FieldValue");

            tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Text = MessageFactory.GetString("ScanWizardToolbar");
            tbmMainToolbar.Toolbars["batchToolbar"].Text = MessageFactory.GetString("mainToolbar");
            tbmMainToolbar.Toolbars["activeSourceToolbar"].Text = MessageFactory.GetString("activeSourceToolbar");

            PopulateGroupByComboBoxTool();
            PopulateThumbnailImageSizesComboBoxTool();

            // Regrouping runs only while comboInit is false, so the grid is rebuilt from the
            // repopulated combo values.
            if (!comboInit)
            {
                GroupByComboBox_ToolValueChanged();

            }

            // An unchanged language still reapplies the culture and captions above; only the
            // stored name and the status message are skipped.
            if (LanguageName == m_runningLanguage)
            {
                if (statusBar.Panels[1].Text != MessageFactory.GetString("NewUser")) {
                    UpdateStatus (MessageFactory.GetString("NoChange"));
                }
                return;
            }
            m_runningLanguage = LanguageName;
            if (statusBar.Panels[1].Text != MessageFactory.GetString("NewUser")) {
                UpdateStatus (MessageFactory.GetString("NewLanguage") + " - " + MessageFactory.GetString(m_runningLanguage));
            }
        }
        #endregion
        #region Refresh Batches
        private void UpdateStatus(string strmsg)
        {
            statusBar.Panels[1].Text = strmsg;
        }

        /// <summary>
        /// Skipped entirely while auto-validation runs, so the batch list is not reloaded under it.
        /// </summary>
        private void RefreshBatches()
        {
            if (bAutoValidateInProgress)
            {
                return;
            }
            else
            {
                RefreshScanBatches(true);
            }
        }

        /// <summary>
        /// The flag for showing batches locked by other users comes from the toolbar state button
        /// when that tool exists, and is false otherwise. The IndexOf check avoids a failed keyed
        /// lookup when the tool is absent.
        /// </summary>
        private void RefreshScanBatches(Boolean bShowErrMsg)
        {
            Boolean bShowOther;
            if (tbmMainToolbar.Tools.IndexOf("mniShowOtherLockedBatches") >= 0)
            {
                StateButtonTool otherBatchTool = tbmMainToolbar.Tools["mniShowOtherLockedBatches"] as StateButtonTool;
                bShowOther = otherBatchTool.Checked;
            }
            else
            {
                bShowOther = false;
            }

            // Batches are read first, then the event id and profile logs, and finally the grid is
            // regrouped so it reflects the freshly read data.
            DbScannerHelper.ReadBatches(false, bShowErrMsg, bShowOther);
            DbScannerHelper.SetEventID();
            DbScannerHelper.GetAllProfilesLog();
            GroupByComboBox_ToolValueChanged();
            // With no active grid row, the tag and detail lists are emptied so they do not show
            // data from a batch that may be gone.
            if (gridMain.ActiveRow == null)
            {
                lvTagData.Items.Clear();
                lvwDetail.Items.Clear();
            }
        }
        #endregion

        /// <summary>
        /// Profiles whose destination is not the archive are always allowed. Archive profiles are
        /// allowed only when the first table's name matches a session document type, ignoring case
        /// under the current culture: "Invoices" matches "INVOICES". A null profile or any
        /// exception returns false.
        /// </summary>
        private Boolean CheckProfileAccess()
        {
            try
            {
                if (m_scanProfile == null)
                {
                    return false;
                }
                if (m_scanProfile.Destination != DestinationType.DbArchive)
                {
                    return true;
                }
                foreach (DocumentType t in DbScannerHelper._session.DocumentTypes.DocumentTypeList)
                {
                    if (t.DocumentTypeName.Equals(m_scanProfile.Tables[0].TableName, StringComparison.CurrentCultureIgnoreCase))
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The encryption level comes from settings and defaults to 0. The same level is applied to
        /// the loaded batches and then to the archive and capture export folders, with bEncrypted
        /// and sFinalMsg passed by reference through all three calls so each can add to them.
        /// </summary>
        private void SecureDocuments()
        {

            Boolean bEncrypted = false;
            String sFinalMsg = String.Empty;

            int iEncryptLevel =
                SyriRia.RegEdit.GetSetting(@"HKEY_LOCAL_MACHINE\SOFTWARE\ElviRa\DbArchive\Main", "EncryptionLevel", 0);

            DbScannerHelper.EncryptBatches(DbScannerHelper.Batches, iEncryptLevel, ref bEncrypted);

            string dbArchName = DbScannerHelper.BatchExportToDbArchiveFolder;
            DbScannerHelper.EncryptFolders(dbArchName, iEncryptLevel, ref bEncrypted, ref sFinalMsg);

            string dbCaptureName = DbScannerHelper.BatchExportToDbCaptureFolder;
            DbScannerHelper.EncryptFolders(dbCaptureName, iEncryptLevel, ref bEncrypted, ref sFinalMsg);
        }


        /// <summary>
        /// Lists the *.lck files in the batch directory and deletes them all if the user confirms.
        /// A missing directory returns silently, and no files gives an information message.
        /// </summary>
        private void DeleteStaleLocks()
        {
            WaitCursorEnabled(true);

            string sPath = "";
            DbScannerHelper.GetBatchDir(ref sPath);


            if (!System.IO.Directory.Exists(sPath))
            {
                WaitCursorEnabled(false);
                return;
            }

            string[] fileEntries = System.IO.Directory.GetFiles(sPath, "*.lck");
            string strMsg = string.Empty;
            if (fileEntries == null || fileEntries.Length == 0)
            {
                COA.Infrastructure.Common.MessageBoxEx.MessageBoxEx.ShowInformationMessage(MessageFactory.GetString("No_Lock_Files_Found"), MessageFactory.GetString("Delete_Lock_Files"));
                WaitCursorEnabled(false);
                return;
            }
            else if (fileEntries.Length > 60)
            {
                strMsg = sPath + Environment.NewLine;
                strMsg += ("********************" + Environment.NewLine);
                strMsg += (fileEntries.Length.ToString() + " lck" + Environment.NewLine);
                strMsg += ("********************" + Environment.NewLine);
            }
            else if (fileEntries.Length > 15)
            {
                int i = 0;
                strMsg = sPath + Environment.NewLine;
                foreach (string file in fileEntries)
                {
                    i += 1;
                    strMsg += (Path.GetFileName(file) + Strings.Chr(9));
                    if (i % 4 == 0)
                    {
                        strMsg += Environment.NewLine;
                    }

                }
            }
            else
            {
                // Fifteen or fewer files: each full path is shown on its own line.
                foreach (string file in fileEntries)
                {
                    strMsg += (file + Environment.NewLine);
                }
            }

            strMsg = MessageFactory.GetString("Found_Following_Locks") + Environment.NewLine + strMsg + Environment.NewLine + MessageFactory.GetString("Delete_Stale_Locks_Confirm");


            DialogResult result = MessageBox.Show(strMsg, MessageFactory.GetString("Delete_Lock_Files"), MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Asterisk);
            if (result == DialogResult.Yes)
            {
                foreach (string file in fileEntries)
                {
                    File.Delete(file);
                }

                // Refreshed without error messages so the list shows the batches released by the
                // deleted locks.
                RefreshScanBatches(false);
            }
            WaitCursorEnabled(false);
        }



        /// <summary>
        /// The rename goes through both encryption checks before any lock is taken. If either
        /// fails, the method returns before the wait cursor is turned on.
        /// </summary>
        private void RenameBatchGetLock()
        {
            Batch batch = m_SelectedObject as Batch;
            if (bAutoValidateInProgress || batch == null)
            {
                return;
            }
            bool bIsEncrypted = false;
            DbScannerHelper.PreviousBatchEncryptionCheck(false, batch, ref bIsEncrypted);
            if (bIsEncrypted)
            {
                return;
            }

            //Is the batch encrypted?
            if (!DbScannerHelper.CurrentBatchEncryptionCheck(batch))
            {
                return;
            }

            WaitCursorEnabled(true);
            // Captured before the dialog so the audit entry can record the name the batch had
            // before the rename.
            string sOldName = batch.Name;
            string szWorkOn = MessageFactory.GetString("Batch_Rename");

            // Short-circuit order matters here: WorkOnBatch is attempted only when SafeToEditBatch
            // has passed.
            if (DbScannerHelper.SafeToEditBatch(batch, szWorkOn) && DbScannerHelper.WorkOnBatch(batch.Name, szWorkOn))
            {
                if (RenameBatch(batch))
                {
                    string sMsg = string.Format(MessageFactory.GetString("AUDIT_BATCH_RENAME", "Renamed batch {0} to {1}"), sOldName, batch.Name);
                    DbScannerHelper.AuditMessage(sMsg, null);
                    DbScannerHelper.BatchRecordEditingEvent(batch.Name, szWorkOn);
                    // The tree is redrawn only if the renamed batch was written successfully.
                    if (DbScannerHelper.WriteBatch(batch))
                    {
                        UpdateTreeViewLayoutDisplay();
                        DbScannerHelper.WorkOnBatch(batch.Name, szWorkOn);
                    }
                }
            }
            WaitCursorEnabled(false);
        }

        /// <summary>
        /// Keeps the dialog open until the rename succeeds, fails or is cancelled. Validation
        /// errors are shown in the dialog and the user can try again. It returns true only when
        /// batch.Rename succeeds.
        /// </summary>
        private bool RenameBatch(Batch batch)
        {
            frmInputBox frmRename = new frmInputBox(MessageFactory.GetString("Batch_Rename"), MessageFactory.GetString("Batch_Enter_New_Name"));
            frmRename.UpdatedValue = batch.Name;
            string newBatchName = string.Empty;
            bool bUserCancelled = false;

            do
            {
                DialogResult result = frmRename.ShowDialog();
                if (result == DialogResult.OK)
                {

                    newBatchName = frmRename.UpdatedValue;

                    // An empty name, or the same name ignoring case, returns false with no error.
                    // Renaming "batch1" to "BATCH1" therefore does nothing.
                    if (string.IsNullOrEmpty(newBatchName) || newBatchName.ToUpper() == batch.Name.ToUpper())
                    {
                        return false;
                    }
                    // Renaming is refused if this user no longer holds the batch lock. That check
                    // runs before the name checks.
                    if (!DbScannerHelper.BatchLockedByCurrentUser(batch.Name))
                    {
                        frmRename.SetError(MessageFactory.GetString("Batch_LostData_Warning"));
                    }
                    else if (newBatchName.ToUpper() == "NEW BATCH")
                    {
                        frmRename.SetError(MessageFactory.GetString("Batch_Rename_ReservedName_Error"));
                    }
                    else if (DbScannerHelper.BatchExists(newBatchName))
                    {
                        frmRename.SetError(string.Format(MessageFactory.GetString("Batch_Rename_ExistedName_Error"), newBatchName));
                    }
                    else
                    {
                        if (batch.Rename(newBatchName))
                        {
                            return true;
                        }
                        else
                        {
                            // A failed rename ends the loop, so the method returns false instead
                            // of showing the dialog again.
                            bUserCancelled = true;
                        }
                    }
                }
                else
                {
                    bUserCancelled = true;
                }

            } while (!bUserCancelled);

            return false;

        }


        /// <summary>
        /// After a successful delete, both the single and multi selections are cleared before the
        /// tree is redrawn, so later commands cannot act on the deleted batch.
        /// </summary>
        private void DeleteBatchGetLock()
        {
            Batch batch = m_SelectedObject as Batch;
            if (bAutoValidateInProgress || batch == null)
            {
                return;
            }
            WaitCursorEnabled(true);
            if (DbScannerHelper.DeleteBatchGetLock(batch))
            {
                m_SelectedObject = null;
                if (m_SelectedObjects != null)
                {
                    m_SelectedObjects.Clear();
                }
                UpdateTreeViewLayoutDisplay();
            }
            WaitCursorEnabled(false);
        }

        /// <summary>
        /// Needs only SafeToEditBatch. It takes no work lock and is not blocked by auto-validation.
        /// The shared lstBatch field is replaced with a one-item list holding the batch's name.
        /// </summary>
        private void ViewBatchReport()
        {
            Batch batch = m_SelectedObject as Batch;

            if (batch != null)
            {
                string szWorkOn = MessageFactory.GetString("View_Batch_Report");

                if ( DbScannerHelper.SafeToEditBatch(batch, szWorkOn) )
                {
                    lstBatch = new List<string>();
                    lstBatch.Add(batch.Name);
                    frmViewBatchReport frmBatchReport = new frmViewBatchReport(lstBatch);
                    frmBatchReport.ShowDialog();
                }

            }
        }

        /// <summary>
        /// Same guard and lock sequence as the rename. After appending, the batch is written only
        /// if this user still holds its lock; otherwise a lost-data warning is shown and the list
        /// is reloaded.
        /// </summary>
        private void BatchAppendPagesGetLock()
        {
            Batch batch = m_SelectedObject as Batch;
            if (bAutoValidateInProgress || batch == null)
            {
                return;
            }

            bool bIsEncrypted = false;
            DbScannerHelper.PreviousBatchEncryptionCheck(false,  batch, ref bIsEncrypted);
            if (bIsEncrypted)
            {
                return;
            }

            //Is the batch encrypted?
            if (!DbScannerHelper.CurrentBatchEncryptionCheck(batch))
            {
                return;
            }

            WaitCursorEnabled(true);
            string szWorkOn = MessageFactory.GetString("Batch_Append_Pages");

            if (DbScannerHelper.SafeToEditBatch(batch, szWorkOn) && DbScannerHelper.WorkOnBatch(batch.Name, szWorkOn))
            {
                DbScannerHelper.BatchRecordEditingEvent(batch.Name, szWorkOn);
                if (BatchAppendPages(batch))
                {
                    if (DbScannerHelper.BatchLockedByCurrentUser(batch.Name))
                    {
                        DbScannerHelper.WriteBatch(batch);
                        UpdateTreeViewLayoutDisplay();
                    }
                    else
                    {
                        MessageBoxEx.ShowErrorMessage(MessageFactory.GetString("Batch_LostData_Warning"), MessageFactory.GetString("Add_Page"));
                        RefreshScanBatches(false);
                    }
                }
            }
            WaitCursorEnabled(false);
        }

        /// <summary>
        /// Sets the scan mode to append and takes the scan profile from the batch before starting
        /// the scan. It returns false in every case.
        /// </summary>
        private bool BatchAppendPages(Batch batch)
        {
            scanMode = ScanMode.AppendToBatch;
            m_scanProfile = batch.Profile;
            ScanImage();
            return false;
        }


    }
}
