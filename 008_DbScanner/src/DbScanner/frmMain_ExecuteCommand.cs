/*
 * Dispatches every main-form menu, toolbar and context-menu command by its tool key.
 * ExecuteCommand first runs a quiet sanity check on the working batch. It then switches on the key
 * to open a configuration dialog, change session state such as user, environment or language, or
 * call one of the form's batch, document and page operations. Finally it rebuilds the scan wizard.
 * Many keys come in menu/toolbar/context pairs that share one branch. The branches read and write
 * form fields (active sources and profiles, m_adminLevel, m_hasParam, m_runningEvn,
 * m_runningLanguage) and static DbScannerHelper settings. Branches that change servers, profiles,
 * file locations, environment or user call DbScannerHelper.StopWorkOnBatch before their dialog.
 */
using System.Web;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DbAcquire;
using DbLoginLib;
using static DbLoginLib.Util;
using static DbAuditDLL.AuditClient;
using DbScanner.BusinessEntities;
using DbScanner.Helpers;
using Infragistics.Win.UltraWinToolbars;
using UltraWinToolbars = Infragistics.Win.UltraWinToolbars;
using COA.Infrastructure.Common.MessageBoxEx;
using COA.Globalization;

namespace DbScanner
{
    public partial class frmMain
    {
        /// <summary>
        /// Execute Command
        /// </summary>
        /// <param name="key"></param>
        private void ExecuteCommand(string key)
        {
            // Any exception from looking up the tool or from the sanity check is swallowed here,
            // so the switch below always runs, even for a key that is not a registered tool.
            try
            {
                // The batch check only runs when the tool is both visible and enabled; a hidden or
                // disabled tool still reaches the switch, just without the check.
                if (tbmMainToolbar.Tools[key].SharedProps.Visible && tbmMainToolbar.Tools[key].SharedProps.Enabled)
                {
                    DbScannerHelper.SanityCheckWorkingBatch();
                }
            }
            catch
            {   //something is wrong, but don't report it, or worry about it now
            }

            // A key that matches no case does nothing here, but still falls through to
            // BuildScanWizardByBatch at the end of the method.
            switch (key)
            {
                case "mniRefreshBatches":
                case "tbiRefreshBatches":
                    this.RefreshBatches();
                    break;

                case "mniSecureBatches":
                    this.SecureDocuments();
                    break;

                case "mniExit":
                    Application.Exit();
                    break;

                // Opens the profile selector preloaded with the profile of whichever source is
                // active. m_activeScanSource is compared to the literal "ScanSource1", and any
                // other value is treated as source 2.
                case "mniSelectScanSourceAndProfile":
                    {
                        frmScanProfileSelection frmProfile = new frmScanProfileSelection();
                        // This variable is reassigned in both branches after the dialog, so the
                        // combo picked here before the dialog is never the one that receives the
                        // value.
                        UltraWinToolbars.ComboBoxTool cboScanSource;
                        if (m_activeScanSource == "ScanSource1")
                        {
                            frmProfile.SelectedProfile = m_activeScanProfile1;
                            cboScanSource = tbmMainToolbar.Tools["cboScanSources1"] as UltraWinToolbars.ComboBoxTool;
                        }
                        else
                        {
                            frmProfile.SelectedProfile = m_activeScanProfile2;
                            cboScanSource = tbmMainToolbar.Tools["cboScanSources2"] as UltraWinToolbars.ComboBoxTool;
                        }
                        frmProfile.SelectedScanSource = m_activeScanSource;
                        // On OK, the combo updated is the one for the source chosen in the dialog,
                        // not the one active before it. For example, with ScanSource1 active, if
                        // the user picks ScanSource2, profile P and marks it active, then
                        // DisplayActiveScanSource(false, true) runs and cboScanSources2.Value
                        // becomes P.ProfileId.
                        if (frmProfile.ShowDialog(this) == DialogResult.OK)
                        {
                            ScanProfile profile = frmProfile.SelectedProfile;
                            // A null profile from the dialog leaves both combos and the
                            // active-source display unchanged.
                            if (profile != null)
                            {
                                if (frmProfile.SelectedScanSource == "ScanSource1")
                                {
                                    cboScanSource = tbmMainToolbar.Tools["cboScanSources1"] as UltraWinToolbars.ComboBoxTool;

                                    // DisplayActiveScanSource takes true for source 1 and false
                                    // for source 2; the second argument forces the display on.
                                    if (frmProfile.IsActiveSource)
                                    {
                                        this.DisplayActiveScanSource(true, true);
                                    }
                                }
                                else
                                {
                                    cboScanSource = tbmMainToolbar.Tools["cboScanSources2"] as UltraWinToolbars.ComboBoxTool;

                                    if (frmProfile.IsActiveSource)
                                    {
                                        this.DisplayActiveScanSource(false, true);
                                    }
                                }

                                cboScanSource.Value = profile.ProfileId;
                            }
                        }
                    }
                    break;

                case "mniServerSetUp":
                case "tbiServerConfiguration":
                    {
                        // The current server names and ports are copied before the loop so that a
                        // cancel can put them back. The dialog may already have written new values
                        // into DbScannerHelper on an earlier OK pass.
                        frmConfigureServerSetUp frmServerSetUp = new frmConfigureServerSetUp();
                        bool okPressed = false;
                        string dbCaptureServer = DbScannerHelper.DbCaptureServer;
                        int dbCapturePort = DbScannerHelper.DbCapturePort;
                        string dbArchiveServer = DbScannerHelper.DbArchiveServer;
                        int dbArchivePort = DbScannerHelper.DbArchivePort;
                        bool loadDbData = false;
                        // The dialog is shown again until an OK pass connects every server whose
                        // authentication check passes, or until the user cancels and the break
                        // below leaves the loop.
                        while (!okPressed)
                        {
                            frmServerSetUp.ShowDialog(this);
                            if (frmServerSetUp.OKProcess)
                            {
                                // An OK pass drops the working batch, both connection flags and
                                // the cached user scan profiles before reconnecting. loadDbData
                                // records that this reset happened, so a later cancel also clears
                                // the batch list.
                                DbScannerHelper.StopWorkOnBatch();
                                DbScannerHelper.isConnectDbArchive = false;
                                DbScannerHelper.isConnectDbCapture = false;
                                DbScannerHelper.UserScanProfiles.Clear();
                                loadDbData = true;
                                okPressed = true;
                                // A server is only connected when its authentication check returns
                                // true; a server whose check returns false is skipped and does not
                                // clear okPressed. A failed connect on either server sends the
                                // loop round again.
                                if (DbScannerHelper.CheckDbArchiveAuthentication())
                                {
                                    if (!DbScannerHelper.ConnectDbArchiveServer())
                                    {
                                        okPressed = false;
                                    }
                                }
                                if (DbScannerHelper.CheckDbCaptureAuthentication())
                                {
                                    if (!DbScannerHelper.ConnectDbCaptureServer())
                                    {
                                        okPressed = false;
                                    }
                                }
                                // missingServer is true exactly when this pass failed to connect
                                // one of the checked servers. The error is shown, and then the
                                // dialog reopens.
                                this.missingServer = !okPressed;
                                if (this.missingServer)
                                {
                                    MessageBoxEx.ShowErrorMessage(MessageFactory.GetString("ERR_MISSING_SERVER", "Either DbArchive or DbCapture server unavailable. Please fix before attempting to continue. One click disabled."));
                                }
                            }
                            else
                            {
                                //need to restore from back object
                                DbScannerHelper.DbArchiveServer = dbArchiveServer;
                                DbScannerHelper.DbArchivePort = dbArchivePort;
                                DbScannerHelper.DbCaptureServer = dbCaptureServer;
                                DbScannerHelper.DbCapturePort = dbCapturePort;

                                // On cancel, the toolbars are disabled and the selection is reset.
                                // If an earlier OK pass had already torn down the connections, the
                                // batch list is cleared too.
                                EnableAllToolbars(false);

                                ResetSelectedValue();
                                if (loadDbData)
                                {
                                    DbScannerHelper.Batches.Clear();
                                }
                                // This break leaves only the while loop, not the switch, so a
                                // cancel still reloads scan profiles and re-enables the toolbars
                                // below.
                                break;
                            }
                        }
                        // Profiles are reloaded after both OK and cancel. The same list is stored
                        // in m_ProfileList and handed to the wizard rebuild.
                        m_ProfileList = DbScannerHelper.LoadScanProfiles(false);
                        EnableAllToolbars(true);
                        this.ReloadScanScanWizard(this.m_ProfileList);
                    }
                    break;

                case "mniFileLocations":
                    {
                        // Work on the batch stops before the dialog opens, whether or not the user
                        // confirms. On OK, the batch list is refreshed with true, the toolbars are
                        // updated, and the active-source toolbar is hidden whenever
                        // DbScannerHelper.ValidationStation is true.
                        frmConfigureFileLocations frmFileLocations = new frmConfigureFileLocations();
                        DbScannerHelper.StopWorkOnBatch();
                        frmFileLocations.m_adminLevel = this.m_adminLevel;
                        if (frmFileLocations.ShowDialog(this) == DialogResult.OK)
                        {
                            this.RefreshScanBatches(true);
                            this.UpdateToolbarControls();
                            this.tbmMainToolbar.Toolbars["activeSourceToolbar"].Visible = !DbScannerHelper.ValidationStation;
                        }
                    }
                    break;

                case "mniOptions":
                    {
                        // This dialog reports its result through OkClicked rather than
                        // DialogResult, and toolbar controls are only refreshed when it is set.
                        frmConfigureOptions frmOptions = new frmConfigureOptions();
                        frmOptions.ShowDialog(this);
                        if (frmOptions.OkClicked)
                        {
                            this.UpdateToolbarControls();
                        }
                    }
                    break;

                case "tbiConfigureScanProfiles":
                case "mniAddEditLocalScanProfile":
                    {
                        // Opens the profile editor in local mode with the form's admin level. The
                        // dialog is subscribed to ReloadScanScanWizard so it can make the form
                        // rebuild its wizard.
                        frmConfigScanProfiles frmConfigProfile = new frmConfigScanProfiles();

                        //must first stop work on selected batch -if it exists
                        DbScannerHelper.StopWorkOnBatch();

                        frmConfigProfile.IsGlobal = false;
                        frmConfigProfile.IsEdited = false;
                        frmConfigProfile.m_adminLevel = this.m_adminLevel;
                        frmConfigProfile.OnReloadScanScanWizard += ReloadScanScanWizard;
                        frmConfigProfile.ShowDialog(this);
                    }
                    break;

                case "mniAddEditGlobalScanProfile":
                    {
                        // Same setup as the local profile editor, except IsGlobal is true.
                        frmConfigScanProfiles frmConfigProfile = new frmConfigScanProfiles();

                        //must first stop work on selected batch -if it exists
                        DbScannerHelper.StopWorkOnBatch();

                        frmConfigProfile.IsGlobal = true;
                        frmConfigProfile.IsEdited = false;
                        frmConfigProfile.OnReloadScanScanWizard += ReloadScanScanWizard;
                        frmConfigProfile.m_adminLevel = this.m_adminLevel;
                        frmConfigProfile.ShowDialog(this);
                    }
                    break;

                case "tbiConfigureScanSource":
                    {
                        // Hands the source folder, default import folder and colour permission to
                        // the image acquisition control for source management; mniManageSource
                        // below does the same.
                        string defaultFolder = DbScannerHelper.DefaultFileImportFolder;
                        this.dbImageAcquire1.ManageSources(DbScannerHelper.SourceFolder, defaultFolder, DbScannerHelper.ColourPermitted);
                    }
                    break;

                case "mniDefineSource1":
                    {
                        // On OK, the chosen source name is stored for slot 1. The combo caption is
                        // built from the localized "ScanSource" format with "1", plus the name in
                        // brackets. For example, with format "Scan Source {0}" and source "Left",
                        // the caption becomes "Scan Source 1 (Left)". The helper's active source
                        // is also set, and the source/profile pairing is pushed to the helper.
                        frmSelectScanSource frmSource = new frmSelectScanSource();
                        frmSource.SelectedSource = m_activeScanSource1;
                        if (frmSource.ShowDialog(this) == DialogResult.OK)
                        {
                            m_activeScanSource1 = frmSource.SelectedSource;
                            UltraWinToolbars.ComboBoxTool cboScanSource = tbmMainToolbar.Tools["cboScanSources1"] as UltraWinToolbars.ComboBoxTool;

                            cboScanSource.SharedProps.Caption = string.Format(MessageFactory.GetString("ScanSource"), "1") + string.Format(" ({0})", m_activeScanSource1);
                            DbScannerHelper.ActiveScanSource = m_activeScanSource1;

                            this.UpdateDbScannerHelperSourceProfile();
                        }
                    }
                    break;

                case "mniDefineSource2":
                    {
                        // Mirror of mniDefineSource1 for slot 2, including setting
                        // DbScannerHelper.ActiveScanSource to the slot 2 source.
                        frmSelectScanSource frmSource = new frmSelectScanSource();
                        frmSource.SelectedSource = m_activeScanSource2;
                        if (frmSource.ShowDialog(this) == DialogResult.OK)
                        {
                            m_activeScanSource2 = frmSource.SelectedSource;
                            UltraWinToolbars.ComboBoxTool cboScanSource = tbmMainToolbar.Tools["cboScanSources2"] as UltraWinToolbars.ComboBoxTool;

                            cboScanSource.SharedProps.Caption = string.Format(MessageFactory.GetString("ScanSource"), "2") + string.Format(" ({0})", m_activeScanSource2);
                            DbScannerHelper.ActiveScanSource = m_activeScanSource2;

                            this.UpdateDbScannerHelperSourceProfile();
                        }
                    }
                    break;

                case "mniAssignProfileToSource1":
                    {
                        // ScanSource is passed as the string "1", and the dialog is shown without
                        // an owner window. The combo value only changes on OK with a non-null
                        // profile.
                        frmSelectScanProfiles frmProfiles = new frmSelectScanProfiles();
                        frmProfiles.ScanSource = "1";
                        if (frmProfiles.ShowDialog() == DialogResult.OK)
                        {
                            UltraWinToolbars.ComboBoxTool cboScanSource = tbmMainToolbar.Tools["cboScanSources1"] as UltraWinToolbars.ComboBoxTool;
                            ScanProfile scanProfile = frmProfiles.SelectedProfile;
                            if (scanProfile != null)
                            {
                                cboScanSource.Value = scanProfile.ProfileId;
                            }
                        }
                    }
                    break;

                case "mniAssignProfileToSource2":
                    {
                        // Mirror of the source 1 assignment, with ScanSource "2" and the
                        // cboScanSources2 combo.
                        frmSelectScanProfiles frmProfiles = new frmSelectScanProfiles();
                        frmProfiles.ScanSource = "2";
                        if (frmProfiles.ShowDialog() == DialogResult.OK)
                        {
                            UltraWinToolbars.ComboBoxTool cboScanSource = tbmMainToolbar.Tools["cboScanSources2"] as UltraWinToolbars.ComboBoxTool;
                            ScanProfile scanProfile = frmProfiles.SelectedProfile;
                            if (scanProfile != null)
                            {
                                cboScanSource.Value = scanProfile.ProfileId;
                            }
                        }
                    }
                    break;

                case "mniScannerPageSetup1":
                    MessageBoxEx.ShowInformationMessage("Under Construction", "DbScanner");
                    break;
                case "mniBarcode1":
                    MessageBoxEx.ShowInformationMessage("Under Construction", "DbScanner");
                    break;
                case "mniDeskew1":
                    MessageBoxEx.ShowInformationMessage("Under Construction", "DbScanner");
                    break;
                case "mniBlackBorderRemoval1":
                    MessageBoxEx.ShowInformationMessage("Under Construction", "DbScanner");
                    break;
                case "mniDeshade1":
                    MessageBoxEx.ShowInformationMessage("Under Construction", "DbScanner");
                    break;
                case "mniDespeckle1":
                    MessageBoxEx.ShowInformationMessage("Under Construction", "DbScanner");
                    break;
                case "mniEdgeEnhance1":
                    MessageBoxEx.ShowInformationMessage("Under Construction", "DbScanner");
                    break;
                case "mniLineRemoval1":
                    MessageBoxEx.ShowInformationMessage("Under Construction", "DbScanner");
                    break;
                case "mniStreakRemoval1":
                    MessageBoxEx.ShowInformationMessage("Under Construction", "DbScanner");
                    break;
                case "mniStorageFormat1":
                    MessageBoxEx.ShowInformationMessage("Under Construction", "DbScanner");
                    break;
                case "mniLoadScannerSettings1":
                    MessageBoxEx.ShowInformationMessage("Under Construction", "DbScanner");
                    break;
                case "mniSaveScannerSettings1":
                    MessageBoxEx.ShowInformationMessage("Under Construction", "DbScanner");
                    break;

                case "mniScannerPageSetup2":
                    MessageBoxEx.ShowInformationMessage("Under Construction", "DbScanner");
                    break;
                case "mniBarcode2":
                    MessageBoxEx.ShowInformationMessage("Under Construction", "DbScanner");
                    break;
                case "mniDeskew2":
                    MessageBoxEx.ShowInformationMessage("Under Construction", "DbScanner");
                    break;
                case "mniBlackBorderRemoval2":
                    MessageBoxEx.ShowInformationMessage("Under Construction", "DbScanner");
                    break;
                case "mniDeshade2":
                    MessageBoxEx.ShowInformationMessage("Under Construction", "DbScanner");
                    break;
                case "mniDespeckle2":
                    MessageBoxEx.ShowInformationMessage("Under Construction", "DbScanner");
                    break;
                case "mniEdgeEnhance2":
                    MessageBoxEx.ShowInformationMessage("Under Construction", "DbScanner");
                    break;
                case "mniLineRemoval2":
                    MessageBoxEx.ShowInformationMessage("Under Construction", "DbScanner");
                    break;
                case "mniStreakRemoval2":
                    MessageBoxEx.ShowInformationMessage("Under Construction", "DbScanner");
                    break;
                case "mniStorageFormat2":
                    MessageBoxEx.ShowInformationMessage("Under Construction", "DbScanner");
                    break;
                case "mniLoadScannerSettings2":
                    MessageBoxEx.ShowInformationMessage("Under Construction", "DbScanner");
                    break;
                case "mniSaveScannerSettings2":
                    MessageBoxEx.ShowInformationMessage("Under Construction", "DbScanner");
                    break;

                case "mniManageSource":
                    {
                        // Identical to the tbiConfigureScanSource branch, so both keys open the
                        // same source manager with the same settings.
                        string defaultFolder = DbScannerHelper.DefaultFileImportFolder;
                        this.dbImageAcquire1.ManageSources(DbScannerHelper.SourceFolder, defaultFolder, DbScannerHelper.ColourPermitted);
                    }
                    break;

                //Document Sets

                case "tbiConfigureDocumentSets":
                case "mniConfigLocalDocumentSet":
                    {
                        // Local and global document sets use the same dialog and differ only in
                        // IsGlobal.
                        frmDocumentSets frmConfigSets = new frmDocumentSets();
                        frmConfigSets.IsGlobal = false;
                        frmConfigSets.ShowDialog(this);
                    }
                    break;

                case "mniConfigGlobalDocumentSet":
                    {
                        frmDocumentSets frmConfigSets = new frmDocumentSets();
                        frmConfigSets.IsGlobal = true;
                        frmConfigSets.ShowDialog(this);
                    }
                    break;

                case "mniDeleteStaleLocks":
                    DeleteStaleLocks();
                    break;

                // Tag data is shown with true from this menu item, while the tbiDocumentTagData
                // toolbar button passes false.
                case "mniDisplayTagData":
                    {
                        DisplayTagData(true);
                    }
                    break;

                case "mniShowOtherLockedBatches":
                    // Showing other locked batches is handled by a plain batch refresh.
                    RefreshBatches();
                    break;

                //-Do not change key "mniAbout"
                case "mniAbout":
                    // The about box is shown without an owner window.
                    frmAboutBox frmAbout = new frmAboutBox();

                    frmAbout.ShowDialog();
                    break;

                //- Environments -//
                case "mniCurrentStatus":
                case "tbiCurrentStatus":
                    {
                        // Each dialog in this group gets a fresh m_hasParam table whose key names
                        // it reads itself. The names differ between dialogs (CurEnvName here,
                        // CurrEnv for change environment, EnvName for change language), so a key
                        // must match the dialog that receives it.
                        this.m_hasParam = new Hashtable();
                        this.m_hasParam.Add("UserName", DbScannerHelper.m_username);
                        this.m_hasParam.Add("CurEnvName", m_runningEvn);
                        this.m_hasParam.Add("DefaultEnvName", DbScannerHelper.m_dblilogon.GetCurDefaultEnv());
                        this.m_hasParam.Add("CurrLanguage", m_runningLanguage);
                        this.m_hasParam.Add("DefaultLanguage", DbScannerHelper.m_dblilogon.GetCurLanguage(m_runningEvn));

                        frmCurrentStatus currentStatus = new frmCurrentStatus(this.m_hasParam);
                        currentStatus.ShowDialog(this);
                    }
                    break;

                case "mniChangeEnvironment":
                case "tbiChangeEnvironment":
                    // Work on the batch stops before the environment dialog opens, and the dialog
                    // is wired to the form's ChangeEnvironment handler. "DbArchive" is passed as
                    // AppName.
                    this.m_hasParam = new Hashtable();
                    this.m_hasParam.Add("UserName", DbScannerHelper.m_username);
                    this.m_hasParam.Add("CurrEnv", m_runningEvn);
                    this.m_hasParam.Add("DefaultEnv", DbScannerHelper.m_dblilogon.GetCurDefaultEnv());
                    this.m_hasParam.Add("AppName", "DbArchive");
                    this.m_hasParam.Add("CurrLanguage", m_runningLanguage);
                    DbScannerHelper.StopWorkOnBatch();

                    frmChangeEnvironment changeEnv = new frmChangeEnvironment(this.m_hasParam);
                    changeEnv.changeEnvironment += new ChangeEnvironment(this.ChangeEnvironment);
                    changeEnv.ShowDialog(this);
                    if (changeEnv.DialogResult == DialogResult.OK)
                    {
                        // The audit and status text read m_runningEvn after the dialog closes, so
                        // they name the new environment only if the ChangeEnvironment callback
                        // updated that field.
                        DbScannerHelper.AuditMessage(string.Format(MessageFactory.GetString("AUDIT_CHANGE_ENV", "Changed environment to {0}"), m_runningEvn), null);
                        this.UpdateStatus(MessageFactory.GetString("NewEnvironment") + " " + m_runningEvn);
                    }
                    else
                    {
                        this.UpdateStatus(MessageFactory.GetString("NoChange"));
                    }
                    break;

                case "mniChangeUser":
                case "tbiChangeUser":
                    {
                        // The previous user name is captured first. Batch work stops, that user's
                        // source/profile settings are saved, and a pre-event is audited, all
                        // before the logon selection can replace the session.
                        string prevUser = DbScannerHelper.m_dblilogon.GetUserName();

                        DbScannerHelper.StopWorkOnBatch();
                        DbScannerHelper.SaveCurUserSourceProfileSettings(prevUser);
                        string msg = string.Format(MessageFactory.GetString("AUDIT_CHANGE_USER_PRE", "About to change user, current user is {0}"), prevUser);
                        DbScannerHelper.AuditPreEvent(msg, null, ActionTypes.ScannerChangeUser, null);

                        LogbackInSelection();
                        // If the form is no longer visible after the logon selection, the change
                        // is treated as aborted. The abort is audited, the application exits, and
                        // the return skips the wizard rebuild at the end of the method.
                        if (!Visible)
                        {
                            DbScannerHelper.AuditPostEvent(MessageFactory.GetString("AUDIT_CHANGE_USER_ABORT", "Change user was aborted"), null, ActionTypes.ScannerChangeUser, null);

                            //Perform EXIT, will shutdown the app after LogBackinSelection Dialog box is popup and logoff or Pressed Cancel button.
                            Application.Exit();
                            return;
                        }

                        // Change-password availability is reapplied even when the same user logs
                        // back in.
                        EnableChangePassword();

                        //If performed Change User then do Post Login setup;
                        string newUser = DbScannerHelper.m_dblilogon.GetUserName();
                        // The post-event audit is written in both cases, so re-logging as the same
                        // user records "from X to X".
                        msg = string.Format(MessageFactory.GetString("AUDIT_CHANGE_USER_POST_OK", "Changed user from {0} to {1}"), prevUser, newUser);
                        DbScannerHelper.AuditPostEvent(msg, null, ActionTypes.ScannerChangeUser, null);

                        // Only a different user name triggers the full post-logon setup. That
                        // setup reads the new session's startup environment, shows it in the first
                        // status panel, applies that environment's language and refreshes the
                        // batches.
                        if (prevUser != newUser)
                        {
                            this.PostLogonSetup();

                            this.m_runningEvn = DbScannerHelper.m_dblilogon.GetStartupEnvironment();
                            this.statusBar.Panels[0].Text = this.m_runningEvn;
                            this.ChangeLanguage(DbScannerHelper.m_dblilogon.GetCurLanguage(m_runningEvn));

                            // The title follows the admin level: 2 gives Admin_Mode, 1 gives
                            // User_Mode, and any other value, such as 0, gives
                            // Default_Settings_Mode.
                            if (m_adminLevel == 2)
                            {
                                this.Text = MessageFactory.GetString("Admin_Mode");
                            }
                            else if (m_adminLevel == 1)
                            {
                                this.Text = MessageFactory.GetString("User_Mode");
                            }
                            else
                            {
                                this.Text = MessageFactory.GetString("Default_Settings_Mode");
                            }

                            this.UpdateStatus(MessageFactory.GetString("NewUser"));
                            this.RefreshBatches();
                        }
                        else
                        {
                            this.UpdateStatus(MessageFactory.GetString("NoChange"));
                        }
                    }
                    break;

                case "mniChangePassword":
                case "tbiChangePassword":
                    // Only a non-OK result updates the status bar; a successful change leaves the
                    // status text as it was.
                    this.m_hasParam = new Hashtable();
                    this.m_hasParam.Add("UserName", DbScannerHelper.m_username);
                    this.m_hasParam.Add("CurrLanguage", m_runningLanguage);

                    frmChangePassword frmPassword = new frmChangePassword(this.m_hasParam);
                    frmPassword.ShowDialog(this);
                    if (frmPassword.DialogResult != DialogResult.OK)
                    {
                        this.UpdateStatus(MessageFactory.GetString("NoChange"));
                    }
                    break;

                case "mniChangeLanguage":
                case "tbiChangeLanguage":
                    {
                        // LanguageList comes straight from the app settings; if the setting is
                        // missing, a null value goes into the table.
                        this.m_hasParam = new Hashtable();
                        this.m_hasParam.Add("UserName", DbScannerHelper.m_username);
                        this.m_hasParam.Add("EnvName", m_runningEvn);
                        this.m_hasParam.Add("CurrLanguage", m_runningLanguage);
                        this.m_hasParam.Add("DefaultLanguage", DbScannerHelper.m_dblilogon.GetCurLanguage(m_runningEvn));
                        this.m_hasParam.Add("LanguageList", System.Configuration.ConfigurationManager.AppSettings["LanguageList"]);

                        // The dialog is wired to the form's ChangeLanguage handler, which is where
                        // m_runningLanguage can change before the status text reads it below.
                        frmChangeLanguage changeLang = new frmChangeLanguage(this.m_hasParam);
                        changeLang.changeLanguage += new ChangeLanguage(this.ChangeLanguage);
                        changeLang.ShowDialog(this);
                        if (changeLang.DialogResult == DialogResult.OK)
                        {
                            string langStr;
                            // An empty m_runningLanguage means the Windows default language.
                            // Otherwise, the language code itself is used as the message key for
                            // its display name. For example, "fr" gives "NewLanguage - " followed
                            // by GetString("fr").
                            if (m_runningLanguage == "")
                            {
                                langStr = MessageFactory.GetString("UseWindowsDefault");
                            }
                            else
                            {
                                langStr = MessageFactory.GetString(m_runningLanguage);
                            }
                            this.UpdateStatus(MessageFactory.GetString("NewLanguage") + " - " + langStr);
                        }
                        else
                        {
                            this.UpdateStatus(MessageFactory.GetString("NoChange"));
                        }
                    }
                    break;

                case "mniEnterSupportMode":
                    // When the dialog reports AdminSupport, the admin level becomes 2, the same
                    // value that maps to the Admin_Mode title in the change-user branch, and
                    // access is reapplied.
                    frmEnterSupportMode frmSupport = new frmEnterSupportMode();
                    frmSupport.ShowDialog(this);
                    if (frmSupport.AdminSupport)
                    {
                        this.m_adminLevel = 2;
                        this.SetUserAccessLevel();
                    }
                    break;

                case "mniResetToolbars":
                    ResetToolbarPositions();
                    break;

                case "mniHelpContents":
                    {
                        // Opens the help with the literal arguments "1", "" and "mniHelp".
                        SyriRia.HelpFile.GetHelp(this, "1", "", "mniHelp");
                    }
                    break;

                //=============ROW CONTEXT MENU
                case "cmiGroupByBatch":
                    // The row context menu regroups the batch grid by batch, profile or
                    // destination.
                    this.GroupByBatch();
                    break;

                case "cmiGroupByProfile":
                    this.GroupByProfile();
                    break;

                case "cmiGroupByDestination":
                    this.GroupByDestination();
                    break;

                case "tbiRenameBatch":
                case "cmiRenameBatch":
                    // From here on, each toolbar key and its matching context-menu key call the
                    // same form method, so behaviour is defined there, not in this switch.
                    RenameBatchGetLock();
                    break;

                case "tbiDeleteBatch":
                case "cmiDeleteBatch":
                    DeleteBatchGetLock();
                    break;

                case "tbiViewBatchReport":
                case "cmiViewBatchReport":
                    this.ViewBatchReport();
                    break;

                case "cmiViewEnteredValues":
                    // Viewing entered values reuses AdjustDocumentPageCount, but passes the
                    // tbiDocumentPageCountEntry key instead of tbiAdjustDocumentPageCount as the
                    // toolbar branch further down does.
                    AdjustDocumentPageCount("tbiDocumentPageCountEntry", "1");
                    break;

                case "tbiAppendToBatch":
                case "cmiAppendToBatch":
                    BatchAppendPagesGetLock();
                    break;

                case "tbiSecureCurrentBatch":
                case "cmiSecureCurrentBatch":
                    EncryptBatch();
                    break;

                case "tbiAccessCurrentBatch":
                case "cmiAccessCurrentBatch":
                    DecryptBatch();
                    break;

                case "cmiClaimBatchLock":
                    ClaimBatchLock();
                    break;

                case "cmiUnlockBatch":
                    UnlockSelectedBatch();
                    break;

                case "cmiLockBatch":
                    LockSelectedBatch();
                    break;

                //================================
                case "tbiAddPage":
                case "cmiAddPage":
                    {
                        DocumentAddPageGetLock();
                    }
                    break;

                case "tbiRenameDocument":
                case "cmiRenameDocument":
                    {
                        RenameDocumentGetLock();
                    }
                    break;

                case "tbiDeleteDocument":
                case "cmiDeleteDocument":
                    DeleteDocumentGetLock();
                    break;

                case "tbiAdjustNumberOfPages":
                case "cmiAdjustNumberOfPage":
                    AdjustNumberOfPagesGetLock();
                    break;

                case "tbiRelegateToPreviousDocument":
                case "cmiRelegateToPreviousDocument":
                    RelegatePageToPreviousDocumentGetLock();
                    break;

                case "cmiInvalidateDocument":
                    RemoveDocValidation();
                    break;

                case "tbiDeleteSide":
                case "cmiDeleteSide":
                    DeleteSideGetLock();
                    break;

                case "tbiDeletePage":
                case "cmiDeletePage":
                    DeletePageGetLock();
                    break;

                case "tbiCutPage":
                case "cmiCutPage":
                    CutPageGetLock();
                    break;

                case "tbiPastePage":
                case "cmiPastePage":
                    PastePageGetLock();
                    break;

                case "tbiConvertToDocument":
                case "cmiConvertToDocument":
                    ConvertToDocumentGetLock();
                    break;

                case "tbiConvertToBatchHeader":
                case "cmiConvertToBatchHeader":
                    ConvertToBatchHeaderGetLock();
                    break;

                case "tbiViewImage":
                case "cmiViewImage":
                    // ImageReview is called from three keys: tbiViewImage and tbiImageReview pass
                    // false, and tbiTagValidation passes true. The first argument names the
                    // originating tool.
                    ImageReview("tbiViewImage", false);
                    break;

                case "tbiRescanPage":
                case "cmiRescanPage":
                    RescanImageGetLock();
                    break;

                case "cmiChangeDestination":
                    ChangeDestination();
                    break;

                //================================
                case "tbiOnlyDisplayFrontPage":
                    // Toggles whether only front sides are shown; the toolbar button state is not
                    // read here.
                    this.DisplayFrontAndBackSide();
                    break;

                case "tbiActiveScanSource1":
                    {
                        // The state button has already toggled when this runs, so its Checked
                        // value is the new state. The first argument is true for source 1 and
                        // false for source 2.
                        UltraWinToolbars.StateButtonTool btnToolbar =
                            tbmMainToolbar.Tools["tbiActiveScanSource1"] as UltraWinToolbars.StateButtonTool;
                        DisplayActiveScanSource(true, btnToolbar.Checked);
                        break;
                    }

                case "tbiActiveScanSource2":
                    {
                        UltraWinToolbars.StateButtonTool btnToolbar =
                            tbmMainToolbar.Tools["tbiActiveScanSource2"] as UltraWinToolbars.StateButtonTool;
                        DisplayActiveScanSource(false, btnToolbar.Checked);
                        break;
                    }

                case "tbiDocumentTagData":
                    {
                        DisplayTagData(false);
                        break;
                    }

                case "tbiThumbnailImages":
                    {
                        this.DisplayThumbnailImages();
                        break;
                    }

                //================================================
                case "tbiScanProperties":
                    {
                        ExecuteScanProperties();
                    }
                    break;

                case "tbiDefaultTagSetting":
                    {
                        // Default tag settings act on the form's current m_scanProfile, not on a
                        // profile chosen in this branch.
                        ExecuteDefaultTagSetting(this.m_scanProfile);
                    }
                    break;

                case "tbiDocumentPageCountEntry":
                    {
                        ExecutePageCountEntry();
                    }
                    break;

                case "tbiScanImage":
                    {
                        // Scanning is started with false.
                        ExecuteScanImage(false);
                    }
                    break;

                case "tbiImageReview":
                    {
                        ImageReview("tbiImageReview", false);
                    }
                    break;

                case "tbiAdjustDocumentPageCount":
                    {
                        AdjustDocumentPageCount("tbiAdjustDocumentPageCount", "1");
                    }
                    break;

                case "tbiTagValidation":
                    {
                        ImageReview("tbiTagValidation", true);
                    }
                    break;

                case "tbiExport":
                    {
                        // Both exports pass null; the deferred key adds a second argument of true.
                        Export(null);
                        break;
                    }

                case "tbiExportDeferred":
                    {
                        Export(null, true);
                        break;
                    }

                case "tbiUndo":
                    Undo();
                    break;
            }
            // Runs after every branch except the aborted change-user path, which returns early, so
            // the scan wizard reflects whatever the command changed.
            BuildScanWizardByBatch();
        }
    }
}
