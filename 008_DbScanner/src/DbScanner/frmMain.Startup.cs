/*
 * Runs the main scanner window's startup: it reads per-user settings, connects to the archive,
 * capture and audit servers, restores saved toolbar and dock layouts, and fills the toolbar
 * toggles and scan-source combos. InitializeSettings drives the flow. On the first run it hands
 * server setup to ServerSetupInitial and quits if that fails. Form-wide state is shared through
 * DbScannerHelper's static members and the m_ProfileList, m_activeScanProfile and
 * m_activeScanSource fields. Toolbar events are switched off while controls are set from code and
 * switched back on afterwards. SetUserAccessLevel and EnableChangePassword gate toolbar items by
 * admin level and login type.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using System.Xml.Serialization;

using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinListBar;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinDock;

using COA.Globalization;
using COA.Infrastructure.Common.MessageBoxEx;

using DBQuery.BusinessLogic;
using DBQuery.BusinessEntity;
using DBQuery.Common;

using DbAcquire;
using DbLoginLib;
using DbCapCommon;
using DbCapRemote;
using DbImageViewer;
using System.Text;
using DbScanner.BusinessEntities;
using DbScanner.Helpers;
using System.Security.Cryptography;

namespace DbScanner
{
    /// <summary>
    /// This is the main form of the application. It serves a dual purpose as container
    /// for other forms relating to configuration and performing some tasks associated
    /// with image acquisition and other quality control tasks.
    /// </summary>
    public partial class frmMain : BaseForm
    {
        # region MyRegion
        /// <summary>
        /// Builds the form's starting state in a fixed order. Servers are connected before any
        /// batch list is loaded, and toolbar layouts are restored before tools are looked up by
        /// key. The saved scan sources are applied last so they override the defaults set by the
        /// combo population.
        /// </summary>
        private void InitializeSettings()
        {

            InitialiseOCR();

            // Just set all as connected initially.
            
            missingServer = false;
            
            // The stored flag defaults to 0 when absent, so a machine with no saved setting takes
            // the first-run branch.
            int invokedFirstTime = SyriRia.RegEdit.GetSetting(DbScannerHelper.DbScannerSetting, "FirstTimeInvoked", 0);
            if (invokedFirstTime == 0)
            {
                // The flag is saved as 1 only after setup succeeds, so a failed or cancelled setup
                // runs the first-run path again next launch.
                if (ServerSetupInitial())
                {
                    invokedFirstTime = 1;
                    SyriRia.RegEdit.SaveSetting(DbScannerHelper.DbScannerSetting, "FirstTimeInvoked", 1);
                }
                else
                {
                    // Application.Exit only posts the shutdown, so the return is needed to stop
                    // the rest of the setup from running against unconfigured servers.
                    Application.Exit();
                    return;
                }
            }
            else
            {
                // On later runs the user name is taken from the logon session before any server
                // connection is tried.
                DbScannerHelper._username = DbScannerHelper.m_dblilogon.GetUserName();

                // The archive server is contacted only when authentication for it is configured;
                // if not, the connection flag is cleared instead of being reported as missing.
                if (DbScannerHelper.CheckDbArchiveAuthentication())
                {
                    if (!DbScannerHelper.ConnectDbArchiveServer())
                    {
                        missingServer = true; // can't leave before lvTagData visible.  This can detect server failure
                    }
                }
                else
                {
                    DbScannerHelper.isConnectDbArchive = false;
                }

                // The capture server is handled the same way as the archive server; either
                // connection failure sets missingServer.
                if (DbScannerHelper.CheckDbCaptureAuthentication())
                {
                    if (!DbScannerHelper.ConnectDbCaptureServer())
                    {
                        missingServer = true;
                    }
                }
                else
                {
                    DbScannerHelper.isConnectDbCapture = false;
                }

                if (missingServer)
                {
                    // The error is shown only once here; missingServer is checked again later to
                    // skip refreshing batches.
                    MessageBoxEx.ShowErrorMessage(MessageFactory.GetString("ERR_MISSING_SERVER", "Either DbArchive or DbCapture server unavailable. Please fix before attempting to continue. One click disabled."));
                }
            }

            // Per-user source profile settings are loaded before the profiles, because later steps
            // read DbScannerHelper defaults such as ScanProfile1 and ScanSource1.
            DbScannerHelper.LoadCurUserSourceProfileSettings(DbScannerHelper.m_username);
            m_ProfileList = DbScannerHelper.LoadScanProfiles(false);

            // Saved toolbar and panel layouts are restored only when the running version equals
            // the stored product version. This keeps a layout written by another build from being
            // applied, and in that case ChangeLanguage is also skipped.
            if (Application.ProductVersion == DbScannerHelper.ProductVersion)
            {
                string tbsFileName = Path.GetTempPath() + DbScannerHelper.m_username.Replace('\\', '_') + "_ToolbarSettings"; //tbsFileName = <temp folder>\<user name>_ToolbarSettings
                ButtonTool exportDeferredTool = tbmMainToolbar.Tools["tbiExportDeferred"] as ButtonTool;
                // The image is captured before the tools are cleared and reloaded, so it can be
                // put back on the re-added deferred-export tool below.
                object preferedAppearanceImage = exportDeferredTool.SharedProps.AppearancesLarge.Appearance.Image;

                if (System.IO.File.Exists(tbsFileName))
                {
                    System.IO.FileInfo fInfo = new System.IO.FileInfo(tbsFileName);
                    // The saved layout is loaded only when the file is larger than 100,000 bytes.
                    // A 50,000-byte file leaves the designer toolbar in place.
                    if (fInfo.Length > 100000) //100KB
                    {
                        tbmMainToolbar.Tools.Clear();
                        tbmMainToolbar.LoadFromXml(tbsFileName);
                    }
                }

                // If the restored layout lacks the deferred-export button on the scan wizard
                // toolbar, it is re-registered and inserted just after tbiExport. If tbiExport is
                // absent, IndexOf gives -1, so the insert goes to position 0.
                if (((UltraToolbar)tbmMainToolbar.Toolbars["tbmScanWizardToolbar"]).Tools.IndexOf("tbiExportDeferred") < 0)
                {
                    // The tool is added to the manager's collection only when its key is missing,
                    // since a key can be registered only once.
                    if (tbmMainToolbar.Tools.IndexOf(exportDeferredTool.Key) < 0)
                    {
                        tbmMainToolbar.Tools.Add(exportDeferredTool);
                    }
                    ((UltraToolbar)tbmMainToolbar.Toolbars["tbmScanWizardToolbar"]).Tools.InsertTool(((UltraToolbar)tbmMainToolbar.Toolbars["tbmScanWizardToolbar"]).Tools.IndexOf("tbiExport") + 1, "tbiExportDeferred");
                    tbmMainToolbar.Tools["tbiExportDeferred"].SharedProps.AppearancesLarge.Appearance.Image = preferedAppearanceImage;
                }

                string pnlFileName = Path.GetTempPath() + DbScannerHelper.m_username.Replace('\\', '_') + "_PanelSettings";
                if (System.IO.File.Exists(pnlFileName))
                {
                    ultraDockManager1.LoadFromXML(pnlFileName);
                }

                ChangeLanguage(m_runningLanguage);
            }

            // The server setup items are hidden on every start, whatever the restored layout
            // contained.
            tbmMainToolbar.Tools["mniServerSetUp"].SharedProps.Visible = false;
            tbmMainToolbar.Tools["tbiServerConfiguration"].SharedProps.Visible = false;

            DbScannerHelper.FindAuditServer();

            // A logon audit entry is written only when an audit server was found and the
            // connection succeeds. Otherwise startup continues without auditing.
            if (!string.IsNullOrEmpty(DbScannerHelper.DbAuditServer))
            {
                if (DbScannerHelper.ConnectAuditServer())
                {
                    string cstrMessage = string.Format(MessageFactory.GetString("AUDIT_LOGON", "User {0} has logged on to scanner"),DbScannerHelper.m_username);
                    DbScannerHelper.AuditMessage(cstrMessage, null);
                }
            }

            // The locked-batches toggle is created on demand, so a restored layout without it
            // still gets the item. It is placed in the Configuration menu only if that popup
            // exists.
            if (tbmMainToolbar.Tools.IndexOf("mniShowOtherLockedBatches") < 0)
            {
                StateButtonTool newToggle = new Infragistics.Win.UltraWinToolbars.StateButtonTool("mniShowOtherLockedBatches", "");
                newToggle.SharedProps.Caption = MessageFactory.GetString("ContextMenu_ShowOtherLockedBatches", "Show batches locked by others");
                tbmMainToolbar.Tools.Add(newToggle);
                PopupMenuTool mnConfiguration = tbmMainToolbar.Tools["mnConfiguration"] as PopupMenuTool; //Configuration menu
                if (mnConfiguration != null)
                {
                    mnConfiguration.Tools.AddTool("mniShowOtherLockedBatches");
                }
            }

            // Deleted batches and batches already exported to archive or capture are cleared out
            // before the batch list is built.
            DbScannerHelper.RemoveDeletedBatches();
            DbScannerHelper.RemoveDbArchiveExportedBatches();
            DbScannerHelper.RemoveDbCaptureExportedBatches();

            // With no scan sources configured, the user is warned and the source manager opens
            // before the form is shown.
            List<string> list = dbImageAcquire1.GetSources(DbScannerHelper.SourceFolder);
            if (list.Count == 0)
            {
                MessageBoxEx.ShowWarningMessage(MessageFactory.GetString("Msg_NoSource_Configuration"), Application.ProductName);
                dbImageAcquire1.ManageSources(DbScannerHelper.SourceFolder, DbScannerHelper.ColourPermitted);
            }

            // ToolClick handling is turned off while the toggles and combos below are set from
            // code, so their handlers do not run during setup. It is turned back on once
            // UpdateToolbarControls has run.
            tbmMainToolbar.EventManager.SetEnabled(ToolbarEventIds.ToolClick, false);

            gridMain.Visible = true;
            lvTagData.Visible = true;
            lvwDetail.Visible = true;

            int showTagData = DbScannerHelper.ShowTagData;
            int showThumbnails = DbScannerHelper.ShowThumbnails;
            int showFrontAndBackSide = DbScannerHelper.ShowFrontAndBackSide;
            
            Infragistics.Win.UltraWinToolbars.StateButtonTool tagDataToggle = tbmMainToolbar.Tools["tbiDocumentTagData"] as StateButtonTool;
            Infragistics.Win.UltraWinToolbars.StateButtonTool tagDataToggleMenu = tbmMainToolbar.Tools["mniDisplayTagData"] as StateButtonTool;
            // The stored settings are integers, and only 1 counts as checked. A stored 0 or 2
            // leaves the toggle unchecked.
            tagDataToggle.Checked = showTagData == 1 ? true : false;
            tagDataToggleMenu.Checked = showTagData == 1 ? true : false;

            Infragistics.Win.UltraWinToolbars.StateButtonTool thumbnailToggle = tbmMainToolbar.Tools["tbiThumbnailImages"] as StateButtonTool;
            thumbnailToggle.Checked = showThumbnails == 1 ? true : false;
 
            Infragistics.Win.UltraWinToolbars.StateButtonTool frontAndBackSideToggle = tbmMainToolbar.Tools["tbiOnlyDisplayFrontPage"] as StateButtonTool;
            frontAndBackSideToggle.Checked = showFrontAndBackSide == 1 ? true : false;
            // The field mirrors the toggle so that later display code can read it without going
            // back to the toolbar.
            isDisplayFrontAndBackSide = frontAndBackSideToggle.Checked;

            // The thumbnail and tag-data panes are drawn only after their toggles have been set
            // from the stored settings.
            DisplayThumbnailImages();
            DisplayTagData(true);

            DbScannerHelper.UserScanProfiles = m_ProfileList;

            // Batches are loaded only when at least one profile exists and both servers were
            // reached. Otherwise the shared batch list is emptied so no stale entries show.
            if (m_ProfileList.Count > 0 && !missingServer)
                RefreshScanBatches(true);
            else
                DbScannerHelper.Batches.Clear();

            PopulateGroupByComboBoxTool();
            PopulateThumbnailImageSizesComboBoxTool();
            PopulateScanSource2ComboBoxTool(m_ProfileList);
            PopulateScanSource1ComboBoxTool(m_ProfileList);

            // Passing true as the first argument marks scan source 1 as active, matching the
            // default at the end of the method.
            DisplayActiveScanSource(true, true);
            UpdateToolbarControls();

            tbmMainToolbar.EventManager.SetEnabled(ToolbarEventIds.ToolClick, true);

            DbScannerHelper.LoadCurUserSourceProfileSettings(DbScannerHelper.m_username);

            initProfile = null;

            if (!(string.IsNullOrEmpty(initProfile)))
            {
                ScanProfile tProfile = m_ProfileList.GetProfileByName(initProfile);
                if (tProfile != null)
                {
                    ComboBoxTool newBox = tbmMainToolbar.Tools["cboScanSources1"] as ComboBoxTool;
                    newBox.Value = tProfile.ProfileId;
                }
                else
                {
                    MessageBoxEx.ShowWarningMessage(MessageFactory.GetString("Msg_ScanProfile_Not_Found"), Application.ProductName);
                }
                return;
            }
            else
            {
                // The stored defaults decide which of the two scan-source slots is active at
                // startup.
                string activeScanProfile = DbScannerHelper.DefaultScanProfile;
                string activeSource = DbScannerHelper.DefaultSource;
                string activeScanSource = DbScannerHelper.DefaultScanSource;

                // A profile that cannot be found by name gives null, and that slot's combo and
                // caption are then left unchanged.
                ScanProfile profile1 = m_ProfileList.GetProfileByName(DbScannerHelper.ScanProfile1);
                ScanProfile profile2 = m_ProfileList.GetProfileByName(DbScannerHelper.ScanProfile2);

                if (profile1 != null)
                {
                    m_activeScanProfile1 = profile1;
                    m_activeScanSource1 = DbScannerHelper.ScanSource1;

                    ComboBoxTool scanSources1ComboCtrl = tbmMainToolbar.Tools["cboScanSources1"] as ComboBoxTool;
                    if (!String.IsNullOrEmpty(m_activeScanSource1))
                    {
                        // The caption is the localized "ScanSource" text formatted with the slot
                        // number, then the source name in brackets. If no source is saved, the
                        // localized "NotSet" text is used instead.
                        scanSources1ComboCtrl.SharedProps.Caption = string.Format(MessageFactory.GetString("ScanSource"), "1") + string.Format(" ({0})", m_activeScanSource1);
                    }
                    else
                    {
                        scanSources1ComboCtrl.SharedProps.Caption = string.Format(MessageFactory.GetString("ScanSource"), "1") + string.Format(" ({0})", MessageFactory.GetString("NotSet"));
                    }
                    
                    // ToolValueChanged is suppressed around the assignment, so selecting the saved
                    // profile does not run the combo's change handler a second time.
                    tbmMainToolbar.EventManager.SetEnabled(ToolbarEventIds.ToolValueChanged, false);
                    scanSources1ComboCtrl.Value = profile1.ProfileId;
                    tbmMainToolbar.EventManager.SetEnabled(ToolbarEventIds.ToolValueChanged, true);
                }

                if (profile2 != null)
                {
                    m_activeScanProfile2 = profile2;
                    m_activeScanSource2 = DbScannerHelper.ScanSource2;

                    ComboBoxTool scanSources2ComboCtrl = tbmMainToolbar.Tools["cboScanSources2"] as ComboBoxTool;
                    if (!String.IsNullOrEmpty(m_activeScanSource2))
                    {
                        scanSources2ComboCtrl.SharedProps.Caption = string.Format(MessageFactory.GetString("ScanSource"), "2") + string.Format(" ({0})", m_activeScanSource2);
                    }
                    else
                    {
                        scanSources2ComboCtrl.SharedProps.Caption = string.Format(MessageFactory.GetString("ScanSource"), "2") + string.Format(" ({0})", MessageFactory.GetString("NotSet"));
                    }

                    tbmMainToolbar.EventManager.SetEnabled(ToolbarEventIds.ToolValueChanged, false);
                    scanSources2ComboCtrl.Value = profile2.ProfileId;
                    tbmMainToolbar.EventManager.SetEnabled(ToolbarEventIds.ToolValueChanged, true);
                }

                // Slot 2 becomes active only when both the default profile and the default scan
                // source match slot 2's saved values. Any mismatch falls back to slot 1.
                if (activeScanProfile == DbScannerHelper.ScanProfile2 && activeScanSource == DbScannerHelper.ScanSource2)
                {
                    DbScannerHelper.ActiveScanSource = m_activeScanSource2;
                    DisplayActiveScanSource(false, true);
                }
                else
                {
                    DbScannerHelper.ActiveScanSource = m_activeScanSource1;
                    DisplayActiveScanSource(true, true);
                }
            }

            // Boolean.Parse accepts only "True" or "False", ignoring case and surrounding spaces.
            // Any other stored text throws here and ends the startup.
            bool showProfileDialog = Boolean.Parse(DbScannerHelper.ShowScanProfileOnStartup);
            if (showProfileDialog)
            {
                // The selection dialog is skipped when no profiles exist, since there would be
                // nothing to choose.
                if (m_ProfileList.Count != 0)
                {
                    frmScanProfileSelection profileSelection = new frmScanProfileSelection();
                    if (profileSelection.ShowDialog(this) == DialogResult.OK)
                    {
                        ScanProfile selectedProfile = profileSelection.SelectedProfile;
                        if (selectedProfile != null)
                        {
                            ComboBoxTool sourceCombo;

                            // Any choice other than "ScanSource1" is treated as slot 2. The chosen
                            // slot is marked active only when the dialog reports it as the active
                            // source.
                            if (profileSelection.SelectedScanSource == "ScanSource1")
                            {
                                sourceCombo = tbmMainToolbar.Tools["cboScanSources1"] as ComboBoxTool;
                                if (profileSelection.IsActiveSource)
                                {
                                    DisplayActiveScanSource(true, true);
                                }
                            }
                            else
                            {
                                sourceCombo = tbmMainToolbar.Tools["cboScanSources2"] as ComboBoxTool;
                                if (profileSelection.IsActiveSource)
                                {
                                    DisplayActiveScanSource(false, true);
                                }
                            }

                            // Setting the combo value while ToolValueChanged is enabled lets the
                            // normal change handler apply the chosen profile.
                            sourceCombo.Value = selectedProfile.ProfileId;
                        }
                    }
                }
            }
        }

        private void InitialiseOCR()
        {
        }

        /// <summary>
        /// Configures the servers on first launch before any options become active
        /// </summary>
        /// <returns>returns false if no servers configured and set it exit;  True if everything OK</returns>
        private bool ServerSetupInitial()
        {
            // This may be overkill.  Isn't BatchScanningFolder used as a check that all file locations are set up?
            if (string.IsNullOrEmpty(DbScannerHelper.BatchScanningFolder))
            {
                // An empty batch scanning folder is taken to mean file locations were never set,
                // so the file locations command runs first.
                ExecuteCommand("mniFileLocations");
            }

            // Both connection flags start false, so a skipped or failed connection never leaves a
            // flag stale from an earlier attempt.
            DbScannerHelper.isConnectDbArchive = false;
            DbScannerHelper.isConnectDbCapture = false;

            if (DbScannerHelper.CheckDbArchiveAuthentication())
            {
                if (!DbScannerHelper.ConnectDbArchiveServer())
                {
                    //if unable to connect Db Archive, to disable controls that initializes Db Archive
                    ResetSelectedValue();
                    // On archive failure the batch list is emptied and all toolbars are disabled
                    // before false is returned. The caller then exits the application.
                    DbScannerHelper.Batches.Clear();
                    EnableAllToolbars(false);
                    return false;
                }
            }

            // Configuration is not complete if capture not yet set
            if (DbScannerHelper.CheckDbCaptureAuthentication())
            {
                // A failed capture connection returns true early. The audit logon, profile load,
                // batch refresh and toolbar enabling below are then skipped, and the first-run
                // flag is still saved.
                if (!DbScannerHelper.ConnectDbCaptureServer())
                {
                    //if unable to connect Db Capture, continue showing the dialogs while cancel was not pressed.
                    //Done for defect: C000292
                    return true;
                }
            }

            DbScannerHelper.FindAuditServer();

            if (!string.IsNullOrEmpty(DbScannerHelper.DbAuditServer))
            {
                if (DbScannerHelper.ConnectAuditServer())
                {
                    string cstrMessage = string.Format(MessageFactory.GetString("AUDIT_LOGON", "User {0} has logged on to scanner"),DbScannerHelper._username);
                    DbScannerHelper.AuditMessage(cstrMessage, null);
                }
            }

            // Profiles are reloaded here because this path runs before InitializeSettings loads
            // them, and the scan wizard needs them below.
            m_ProfileList = DbScannerHelper.LoadScanProfiles(false);

            // After the batches are refreshed, the toolbars are enabled and the grouping and tree
            // layout are applied before the scan wizard is rebuilt from the profiles.
            RefreshBatches();
            
            EnableAllToolbars(true);
            GroupByBatch();
            UpdateTreeViewLayoutDisplay();

            ReloadScanScanWizard(m_ProfileList);

            return true;
        }

        /// <summary>
        /// Sets which configuration tools are enabled from m_adminLevel. All fourteen items are
        /// enabled first, then disabled in two tiers, so no earlier state carries over.
        /// </summary>
        private void SetUserAccessLevel()
        {
            tbmMainToolbar.Tools["mniAddEditGlobalScanProfile"].SharedProps.Enabled = true;
            tbmMainToolbar.Tools["mniConfigGlobalDocumentSet"].SharedProps.Enabled = true;
            tbmMainToolbar.Tools["mniFileLocations"].SharedProps.Enabled = true;
            tbmMainToolbar.Tools["mniOptions"].SharedProps.Enabled = true;
            tbmMainToolbar.Tools["tbiConfigureScanSource"].SharedProps.Enabled = true;
            tbmMainToolbar.Tools["mniManageSource"].SharedProps.Enabled = true;
            tbmMainToolbar.Tools["mniDeleteStaleLocks"].SharedProps.Enabled = true;
            tbmMainToolbar.Tools["mniServerSetUp"].SharedProps.Enabled = true;
            tbmMainToolbar.Tools["tbiServerConfiguration"].SharedProps.Enabled = true;
            tbmMainToolbar.Tools["tbiConfigureScanProfiles"].SharedProps.Enabled = true;
            tbmMainToolbar.Tools["mniAddEditLocalScanProfile"].SharedProps.Enabled = true;
            tbmMainToolbar.Tools["tbiConfigureDocumentSets"].SharedProps.Enabled = true;
            tbmMainToolbar.Tools["mniConfigLocalDocumentSet"].SharedProps.Enabled = true;
            tbmMainToolbar.Tools["mniDisplayTagData"].SharedProps.Enabled = true;

            // At level 1, the seven global and site settings items (profiles, document sets,
            // locations, options, sources, stale locks) are disabled. The server, local profile,
            // document set and tag-data items stay enabled.
            if (m_adminLevel < 2)
            {
                tbmMainToolbar.Tools["mniAddEditGlobalScanProfile"].SharedProps.Enabled = false;
                tbmMainToolbar.Tools["mniConfigGlobalDocumentSet"].SharedProps.Enabled = false;
                tbmMainToolbar.Tools["mniFileLocations"].SharedProps.Enabled = false;
                tbmMainToolbar.Tools["mniOptions"].SharedProps.Enabled = false;
                tbmMainToolbar.Tools["tbiConfigureScanSource"].SharedProps.Enabled = false;
                tbmMainToolbar.Tools["mniManageSource"].SharedProps.Enabled = false;
                tbmMainToolbar.Tools["mniDeleteStaleLocks"].SharedProps.Enabled = false;
                
                // At level 0 or below, the remaining seven items are disabled as well, so all
                // fourteen are off.
                if (m_adminLevel < 1)
                {
                    tbmMainToolbar.Tools["mniServerSetUp"].SharedProps.Enabled = false;
                    tbmMainToolbar.Tools["tbiServerConfiguration"].SharedProps.Enabled = false;
                    tbmMainToolbar.Tools["tbiConfigureScanProfiles"].SharedProps.Enabled = false;
                    tbmMainToolbar.Tools["mniAddEditLocalScanProfile"].SharedProps.Enabled = false;
                    tbmMainToolbar.Tools["tbiConfigureDocumentSets"].SharedProps.Enabled = false;
                    tbmMainToolbar.Tools["mniConfigLocalDocumentSet"].SharedProps.Enabled = false;
                    tbmMainToolbar.Tools["mniDisplayTagData"].SharedProps.Enabled = false;
                }
            }
        }
       
        /// <summary>
        /// Both change-password items are hidden here, and their enabled state is still set from
        /// the login type.
        /// </summary>
        protected void EnableChangePassword()
        {
            tbmMainToolbar.Tools["mniChangePassword"].SharedProps.Visible = false;
            tbmMainToolbar.Tools["tbiChangePassword"].SharedProps.Visible = false;

            // Guest sessions and the DBQuery and AD login types cannot change the password here,
            // so both items are disabled and the method returns early.
            if (DbScannerHelper.m_dblilogon.IsGuestUser() ||
                    DbScannerHelper.m_dblilogon.DefaultLoginType == DbLoginLib.Session.LoginTypes.DBQuery||   //refer to DbLoginLib.Session.LoginTypes
                    DbScannerHelper.m_dblilogon.DefaultLoginType == DbLoginLib.Session.LoginTypes.AD)
            {
                tbmMainToolbar.Tools["mniChangePassword"].SharedProps.Enabled = false;
                tbmMainToolbar.Tools["tbiChangePassword"].SharedProps.Enabled = false;
                return;
            }
        
            tbmMainToolbar.Tools["mniChangePassword"].SharedProps.Enabled = true;
            tbmMainToolbar.Tools["tbiChangePassword"].SharedProps.Enabled = true;
        }

        /// <summary>
        /// Setting UseWaitCursor on the form also applies the wait cursor to its child controls;
        /// false restores the normal cursor.
        /// </summary>
        private void WaitCursorEnabled(bool enabled)
        {
            if (enabled)
            {
                this.UseWaitCursor = true;
            }
            else
            {
                this.UseWaitCursor = false;
            }
        }

        #endregion
    }

}
