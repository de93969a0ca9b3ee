/*
 * Runs the main window's scan, rescan, image-view, batch-lock, logon-setup and close-down work,
 * and routes toolbar clicks into it. A toolbar click either starts a one-click scan, which loads
 * profiles, switches the active scan source and calls ExecuteScanImage, or goes to ExecuteCommand.
 * ExecuteScanImage picks the scan mode from the current selection through
 * SelectScanModeBySelection and then appends, locks or scans a new batch. The methods share form
 * state, chiefly m_SelectedObject, m_SelectedObjects, m_scanProfile and scanMode, plus static
 * DbScannerHelper values such as ActiveScanSource. Several methods rewrite m_SelectedObject, so
 * later steps see the changed selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Shared;
using Infragistics.Win.UltraWinTabControl;
using VBIO = Microsoft.VisualBasic;
using UltraWinEditorsEvents = Infragistics.Win.UltraWinEditors;

using DbAcquire;
using DbScanner.BusinessEntities;
using DbScanner.Helpers;
using DbImageViewer;
using COA.Globalization;
using COA.Infrastructure.Common.MessageBoxEx;



namespace DbScanner
{
    public partial class frmMain : BaseForm
    {
        /// <summary>
        /// Shows the selection in a modal frmViewBatch built from a trimmed batch list. A batch is
        /// shown whole, a document as its batch cut down to that document, and a page as its batch
        /// cut down to its document and that page. The batches stay locked while the viewer is
        /// open.
        /// </summary>
        private void ViewImage(object selectedObjs, string toolName)
        {
            frmViewBatch form = new frmViewBatch();
            form.m_runningEvn = m_runningEvn;
            form.mainForm = this;
            form.IsValidated = false;
            form.toolName = toolName;

            // The three casts are tried in turn, and the last one that matches sets viewImageMode
            // and imageBatches.
            DbScanner.BusinessEntities.Batch batch = selectedObjs as DbScanner.BusinessEntities.Batch;

            List<DbScanner.BusinessEntities.Batch> imageBatches = new List<DbScanner.BusinessEntities.Batch>();
            List<DbScanner.BusinessEntities.Batch> tempBatches = new List<DbScanner.BusinessEntities.Batch>();
            if (batch != null)
            {
                tempBatches.Add(batch);
                // Later filtering is done on the list returned by CopyList, and not on
                // tempBatches.
                imageBatches = (List<DbScanner.BusinessEntities.Batch>)DbScannerHelper.CopyList(tempBatches);
                form.viewImageMode = DbScanner.Helpers.ViewImageMode.Batch;
            }
            DbScanner.BusinessEntities.Document document = selectedObjs as DbScanner.BusinessEntities.Document;

            if (document != null)
            {
                tempBatches.Add(document.ParentBatch);
                imageBatches = (List<DbScanner.BusinessEntities.Batch>)DbScannerHelper.CopyList(tempBatches);
                var myDocuments = imageBatches[0].Documents;
                // Keeps only documents whose Name equals the selected one. For example, documents
                // A, B and C with B selected leave only B; documents sharing that name would all
                // be kept.
                myDocuments.RemoveAll(item => item.Name != document.Name);

                form.viewImageMode = ViewImageMode.Document;
            }
            DbScanner.BusinessEntities.Page page = selectedObjs as DbScanner.BusinessEntities.Page;
            if (page != null)
            {
                document = page.ParentDocument;
                tempBatches.Add(document.ParentBatch);
                imageBatches = (List<DbScanner.BusinessEntities.Batch>)DbScannerHelper.CopyList(tempBatches);

                var myDocuments = imageBatches[0].Documents;
                myDocuments.RemoveAll(item => item.Name != document.Name);
                // After the document filter, Documents[0] is the page's document, so the page
                // filter runs on it.
                var myPages = imageBatches[0].Documents[0].Pages;
                myPages.RemoveAll(item => item.Name != page.Name);
                form.viewImageMode = ViewImageMode.Page;
            }
            // imageBatches stays empty when selectedObjs is null or none of Batch, Document or
            // Page.
            if (imageBatches.Count < 1)
            {
                MessageBox.Show(MessageFactory.GetString("MSG_ERR_NO_IMAGE_SELECTED"));
                return;
            }
            // Any batch without a profile id stops the view before anything is locked.
            foreach (var mybatch in imageBatches)
            {
                if (String.IsNullOrEmpty(mybatch.Profile.ProfileId))
                {
                    MessageBox.Show("No profile id on batch " + mybatch.Name);
                    return;
                }
            }
            // When locking fails the method returns without unlocking, since nothing is held.
            if (!DbScannerHelper.LockBatches(imageBatches, MessageFactory.GetString("ContextMenu_ViewImage")))
            {
                return;
            }
            form.batches = imageBatches;
            form.m_ProfileList = m_ProfileList;
            form.parentIA = dbImageAcquire1;
            // ShowDialog blocks, so the batches are unlocked and the tree refreshed only after the
            // viewer closes.
            form.ShowDialog();
            DbScannerHelper.UnlockBatches(imageBatches);
            UpdateTreeViewLayoutDisplay();
        }
        /// <summary>
        /// Rescans both sides of a page into its batch folder. It returns false without scanning
        /// when neither stored file name has an extension. A side with no stored file name gets a
        /// generated name built from "pg", the next page name, "F" or "B", and the other side's
        /// extension.
        /// </summary>
        private bool RescanDuplexImage(DbScanner.BusinessEntities.Page page, int defaultValue)
        {
            // Two empty names fail this test, so past it at most one of the two paths below is
            // generated.
            if (String.IsNullOrEmpty(Path.GetExtension(page.ScanImage.FrontFileName)) 
                && String.IsNullOrEmpty(Path.GetExtension(page.ScanImage.BackFileName)))
            {
                return false;
            }

            string frontFilePath = page.ParentDocument.ParentBatch.Path + Path.DirectorySeparatorChar;
            string ext = "";
            // The extension comes from the front name when it has one, otherwise from the back
            // name. For example, front "pg0003F.tif" with an empty back name gives ".tif", and the
            // back path becomes batch path + "pg" + next page name + "B.tif".
            if (String.IsNullOrEmpty(Path.GetExtension(page.ScanImage.FrontFileName)))
            {
                ext = Path.GetExtension(page.ScanImage.BackFileName);
            }
            else
            {
                ext = Path.GetExtension(page.ScanImage.FrontFileName);
            }
            if (String.IsNullOrEmpty(page.ScanImage.FrontFileName))
                frontFilePath += "pg" + DbScannerHelper.GetNextPageName(
                    page.ParentDocument.ParentBatch) + "F" + ext;
            else
                frontFilePath += page.ScanImage.FrontFileName;


            string backFilePath = page.ParentDocument.ParentBatch.Path + Path.DirectorySeparatorChar;

            if (String.IsNullOrEmpty(page.ScanImage.BackFileName))
                backFilePath += "pg" + DbScannerHelper.GetNextPageName(
                    page.ParentDocument.ParentBatch) + "B" + ext;
            else
                backFilePath += page.ScanImage.BackFileName;

            // Thumbnails for both target paths are removed before the rescan writes the images.
            DeleteThumbnail(frontFilePath);
            DeleteThumbnail(backFilePath);
            // A non-null result from the helper counts as success, and the page is then opened in
            // the viewer.
            if (DbScannerHelper.RescanDuplexImage(dbImageAcquire1, true, page, 
                frontFilePath, backFilePath, null, null, defaultValue) != null)
            {
                ViewImage(page);
                return true;
            }
            else
            {
                return false;
            }

        }
        /// <summary>
        /// Rescans the selected page under the batch's edit lock and saves the batch on success. It
        /// does nothing while auto-validation runs or when the selection is not a Page.
        /// </summary>
        private void RescanImageGetLock()
        {
            DbScanner.BusinessEntities.Page selectedPage = m_SelectedObject as DbScanner.BusinessEntities.Page;
            if (bAutoValidateInProgress || selectedPage == null)
            {
                return;
            }
            int defaultValue = 0;
            bool bSucced = false;

            // Needs an active grid row bound to a DataRowView. A non-empty thumbnailName takes
            // priority over the row's Name.
            string nodeName = (this.gridMain.ActiveRow.ListObject as DataRowView)["Name"].ToString();
            if (!string.IsNullOrEmpty(thumbnailName)) nodeName = thumbnailName;

            // The "F/B" test must come first because such names also end with "B". For example,
            // "pg0005F/B" gives 2, "pg0005B" gives 1 and "pg0005F" gives 0.
            if (nodeName.EndsWith("F/B")) defaultValue = 2;
            else if (nodeName.EndsWith("B")) defaultValue = 1;
            else defaultValue = 0;

            DbScanner.BusinessEntities.Batch myBatch = selectedPage.ParentDocument.ParentBatch;
            bool result = false;
            // The helper sets result to true when the rescan must not go ahead.
            DbScannerHelper.PreviousBatchEncryptionCheck(false, myBatch, ref result);
            if (result)
            {
                return;
            }
            if (!DbScannerHelper.CurrentBatchEncryptionCheck(myBatch))
            {
                return;
            }

            m_scanProfile = myBatch.Profile;
            // A profile with DuplexSinglePage forces defaultValue to 2, whatever the node name
            // gave.
            if (m_scanProfile.DuplexSinglePage) defaultValue = 2;

            StateButtonTool stateButtonTool1 = this.tbmMainToolbar.Tools["tbiActiveScanSource1"] as StateButtonTool;
            StateButtonTool stateButtonTool2 = this.tbmMainToolbar.Tools["tbiActiveScanSource2"] as StateButtonTool;
            // When no scan source is active, it is taken from the checked toolbar button. Source 1
            // wins if both are checked, and the value stays empty if neither is.
            if (string.IsNullOrEmpty(DbScannerHelper.ActiveScanSource))
            {
                if (stateButtonTool1.Checked)
                {
                    DbScannerHelper.ActiveScanSource = m_activeScanSource1;
                }
                else if (stateButtonTool2.Checked)
                {
                    DbScannerHelper.ActiveScanSource = m_activeScanSource2;
                }
            }

            // Every return after this point first turns the wait cursor off again.
            WaitCursorEnabled(true);
            string transString = MessageFactory.GetString("Rescan_Image");
            // The edit check, the WorkOnBatch claim and the editing event run in this order before
            // any image is touched; either check failing ends the rescan.
            if (!DbScannerHelper.SafeToEditBatch(myBatch, transString))
            {
                WaitCursorEnabled(false);
                return;
            }
            if (!DbScannerHelper.WorkOnBatch(myBatch.Name, transString))
            {
                WaitCursorEnabled(false);
                return;
            }
            DbScannerHelper.BatchRecordEditingEvent(myBatch.Name, transString);
            // DuplexByDefault on the batch's profile chooses between a two-sided and a front-only
            // rescan.
            if (m_scanProfile.DuplexByDefault)
            {
                bSucced = RescanDuplexImage(selectedPage, defaultValue);
            }
            else
            {
                bSucced = RescanImage(selectedPage);
            }
            if (bSucced)
            {
                // The batch is written only after a successful rescan. The selection is set back
                // to the page before the tree is rebuilt.
                bSucced = DbScannerHelper.WriteBatch(myBatch);
                if (bSucced)
                {
                    this.m_SelectedObject = selectedPage;
                    UpdateTreeViewLayoutDisplay();
                }
            }
            WaitCursorEnabled(false);
        }

        /// <summary>
        /// Rescans only the front image, writing over the page's existing front file in the batch
        /// folder, and opens the viewer on success.
        /// </summary>
        private bool RescanImage(DbScanner.BusinessEntities.Page page)
        {
            string filePath = page.ParentDocument.ParentBatch.Path + Path.DirectorySeparatorChar
                + page.ScanImage.FrontFileName;
            DeleteThumbnail(filePath);
            if (DbScannerHelper.RescanImage(dbImageAcquire1, true, page, true, filePath, null) != null)
            {
                ViewImage(page);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Does no work and returns true in every case; its callers ignore the result.
        /// </summary>
        private bool ExecuteScanProperties()
        {
            return true;
        }

        /// <summary>
        /// Opens the tag-defaults dialog for the profile, owned by this form, and wires the
        /// toolbar-status and profile-update callbacks into this form. Only Cancel returns false;
        /// any other dialog result counts as success.
        /// </summary>
        private bool ExecuteDefaultTagSetting(DbScanner.BusinessEntities.ScanProfile m_scanProfile)
        {
            frmTagDefaults form = new frmTagDefaults(m_scanProfile);
            AssignRunningForm(form);
            form.m_ProfileList = m_ProfileList;
            form.ToolbarName = "tbiDefaultTagSetting";
            form.scanMode = this.scanMode;
            form.setScanWizardToolbarStatus += new DbScanner.Helpers.Ultils.SetScanWizardToolbarStatus(SetScanWizardToolbarStatus);
            form.UpdateScanProfileValue += new DbScanner.Helpers.Ultils.UpdateScanProfileValue(UpdateScanProfileValue);
            if (form.ShowDialog(this) == DialogResult.Cancel)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Opens the expected page-count dialog on the shared expectedBatch. Unlike the tag dialog,
        /// any result other than OK returns false.
        /// </summary>
        private bool ExecutePageCountEntry()
        {
            frmPageCountChecking form = new frmPageCountChecking();
            form.ToolbarName = "tbiDocumentPageCountEntry";
            form.expectedBatch = expectedBatch;
            form.scanMode = scanMode;
            if (form.ShowDialog() != DialogResult.OK)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Sets scanMode, and for append modes moves m_SelectedObject up to the append target. A
        /// multi-selection takes priority over the single selected object. For a new batch it also
        /// picks m_scanProfile from the active source.
        /// </summary>
        private void SelectScanModeBySelection()
        {
            // Single selection: a Document appends to its batch, a Page appends to its document,
            // and nothing, a Batch or any other object starts a new batch.
            if (m_SelectedObjects == null || m_SelectedObjects.Count < 1)
            {
                if (m_SelectedObject == null)
                {
                    scanMode = ScanMode.CreateNewBatch;
                }
                else if (m_SelectedObject is DbScanner.BusinessEntities.Batch)
                {
                    scanMode = ScanMode.CreateNewBatch;
                }
                else if (m_SelectedObject is DbScanner.BusinessEntities.Document)
                {
                    scanMode = ScanMode.AppendToBatch;
                    m_SelectedObject = (m_SelectedObject as Document).ParentBatch;
                }
                else if (m_SelectedObject is DbScanner.BusinessEntities.Page)
                {
                    scanMode = ScanMode.AppendToDocument;
                    m_SelectedObject = (m_SelectedObject as DbScanner.BusinessEntities.Page).ParentDocument;
                }
                else
                {
                    scanMode = ScanMode.CreateNewBatch;
                }
            }
            else
            {
                bool bBatchSelected = false;
                bool bDocSelected = false;
                bool bPageSelected = false;

                // The flags record which of the three types appear anywhere in the selection.
                foreach (object obj in m_SelectedObjects)
                {
                    if (obj is DbScanner.BusinessEntities.Batch)
                    {
                        bBatchSelected = true;
                    }
                    if (obj is DbScanner.BusinessEntities.Document)
                    {
                        bDocSelected = true;
                    }
                    if (obj is DbScanner.BusinessEntities.Page)
                    {
                        bPageSelected = true;
                    }

                }

                // Only a pure selection appends. Pages alone append to the first page's document,
                // and documents alone append to the first document's batch. Any mix, such as a
                // page plus a document, or no entity at all, starts a new batch.
                if ((bPageSelected == true && bDocSelected == false && bBatchSelected == false))
                {
                    scanMode = ScanMode.AppendToDocument;
                    m_SelectedObject = (m_SelectedObjects[0] as DbScanner.BusinessEntities.Page).ParentDocument;

                }
                else if ((bDocSelected == true && bPageSelected == false && bBatchSelected == false))
                {
                    scanMode = ScanMode.AppendToBatch;
                    m_SelectedObject = (m_SelectedObjects[0] as Document).ParentBatch;

                }
                else
                {
                    scanMode = ScanMode.CreateNewBatch;
                }

            }
            // Only the exact value "ScanSource1" selects profile 1; any other value, including
            // empty, selects profile 2. Append modes keep the current m_scanProfile.
            if (scanMode == ScanMode.CreateNewBatch)
            {
                if (m_activeScanSource == "ScanSource1")
                {
                    m_scanProfile = m_activeScanProfile1;
                }
                else
                {
                    m_scanProfile = m_activeScanProfile2;
                }
            }
            return;
        }

        /// <summary>
        /// Runs a scan in one-click mode or in the mode chosen from the selection. It returns false
        /// when profile access fails, a pre-scan dialog is cancelled, no profile is set, or a
        /// one-click scan fails.
        /// </summary>
        private bool ExecuteScanImage(bool oneClickMode)
        {
            // The access check runs on the m_scanProfile held before the selection is examined.
            // Its message reads the name of the profile's first table.
            if (!CheckProfileAccess())
            {
                MessageBoxEx.ShowErrorMessage(String.Format(
                    MessageFactory.GetString("ERR_TABLE_NOT_FOUND", "Cannot find table {0} - check access permissions"),
                    m_scanProfile.Tables[0].DisplayName));
                return false;
            }
            // One-click mode shows the optional tag and page-count dialogs and then scans.
            // scanMode is set to OneClick after the dialogs; on the toolbar path it was already
            // OneClick.
            if (oneClickMode)
            {
                ExecuteScanProperties();
                if (m_scanProfile.ReviewTagBeforeScan)
                {
                    if (!ExecuteDefaultTagSetting(m_scanProfile))
                    {
                        return false;
                    }
                }
                if (m_scanProfile.PageCountChecking)
                {
                    if (!ExecutePageCountEntry())
                    {
                        return false;
                    }
                }

                scanMode = ScanMode.OneClick;
                if (!ScanImage())
                    return false;
            }
            else
            {
                SelectScanModeBySelection();
                // Checked after mode selection because a new batch takes its profile from the
                // active profile, which may be null.
                if (m_scanProfile == null)
                {
                    MessageBox.Show(MessageFactory.GetString("SelectScanProfile"));
                    return false;
                }


                // Both append modes hand over to the methods that take the batch lock, and the
                // method returns true whatever they do.
                if (scanMode == ScanMode.AppendToBatch)
                {
                     BatchAppendPagesGetLock();
                }
                else if (scanMode == ScanMode.AppendToDocument)
                {
                     DocumentAddPageGetLock();
                }
                else if (scanMode == ScanMode.CreateNewBatch)
                {

                    ExecuteScanProperties();
                    if (m_scanProfile.ReviewTagBeforeScan)
                    {
                        if (!ExecuteDefaultTagSetting(m_scanProfile))
                        {
                            return false;
                        }
                    }
                    if (m_scanProfile.PageCountChecking)
                    {
                        if (!ExecutePageCountEntry())
                        {
                            return false;
                        }
                    }

                    // After a successful new-batch scan, every batch in lstSelectedBatch whose
                    // profile auto-exports and whose state is Validated is exported. The count
                    // test reads lstBatch while the loop walks lstSelectedBatch.
                    if (ScanImage())
                    {
                        if (lstBatch.Count > 0)
                        {
                            List<DbScanner.BusinessEntities.Batch> lstValidateButNotExportBatch = new List<DbScanner.BusinessEntities.Batch>();
                            foreach (DbScanner.BusinessEntities.Batch batch in lstSelectedBatch)
                            {
                                if (batch.Profile.AutoExport)
                                {
                                    if (batch.State == BatchState.Validated) lstValidateButNotExportBatch.Add(batch);
                                }
                            }
                            if (lstValidateButNotExportBatch.Count > 0)
                            {
                                Export(lstValidateButNotExportBatch);
                                UpdateTreeViewLayoutDisplay();
                            }
                        }
                    }
                }
            }
            // In the selection path, the ScanImage result only decides whether export runs; the
            // method still returns true.
            return true;
        }
     
        /// <summary>
        /// Runs the whole one-click flow for one profile: scan, optional image review, validation
        /// and auto-export. Every path after the profile list loads ends with the scan wizard and
        /// tree being rebuilt.
        /// </summary>
        private void OneClickScan(string profileId)
        {
            // Profiles are reloaded from storage on each one-click scan, and the form's profile
            // list is replaced.
            m_ProfileList = DbScannerHelper.LoadScanProfiles(false);
            if (m_ProfileList == null)
            {
                MessageBox.Show(MessageFactory.GetString("Msg_ScanProfile_Not_Found"));
                return;
            }

            m_scanProfile = m_ProfileList.GetProfileById(profileId);
            // The current scan source is saved and replaced by the profile's default. It is put
            // back only when the scan succeeds and the saved value is non-empty.
            string orgScanSource = DbScannerHelper.ActiveScanSource;
            DbScannerHelper.ActiveScanSource = m_scanProfile.DefaultScanSource;

            if (ExecuteScanImage(true))
            {

                if (!string.IsNullOrEmpty(orgScanSource))
                {
                    DbScannerHelper.ActiveScanSource = orgScanSource;
                }

                // this section handles imaging of a one click batch.
                if (lstBatch.Count > 1)
                {
                    // More than one batch in lstBatch stops the flow here with a message.
                    MessageBox.Show("Multiple batch not yet done for one click");
                }
                else if (m_SelectedObject != null)
                {
                    DbScanner.BusinessEntities.Batch batch = m_SelectedObject as DbScanner.BusinessEntities.Batch;
                    if (batch == null)
                        MessageBox.Show("Selected object is not a batch: Aborting");
                    else
                    {
                        string batchName = batch.Name;
                        // if batch is invalid, stop and ask the operator to review the image
                        if (batch.Profile.PageCountChecking && batch.State == BatchState.Invalid)
                        {
                        }
                        else
                        {
                            if (batch.Profile.ImageReviewRequired == true)
                            {
                                ImageReview("tbiImageReview", false);
                                // The batch is looked up again by name after review, and Find
                                // returns null when no batch has that name. In that case, or when
                                // the batch is neither Reviewed nor Validated, the flow stops
                                // before validation.
                                batch = DbScannerHelper.Batches.Find(item => item.Name == batchName);
                                if (batch == null)
                                {
                                    BuildScanWizardByBatch();
                                    UpdateTreeViewLayoutDisplay();
                                    return;
                                }
                                m_SelectedObject = batch;
                                m_SelectedObjects.Clear();
                                m_SelectedObjects.Add(batch);
                                if (batch.State != BatchState.Reviewed && batch.State != BatchState.Validated)
                                {
                                    // do not do the validation, stop and wait.
                                    BuildScanWizardByBatch();
                                    UpdateTreeViewLayoutDisplay();
                                    return;
                                }
                            }
                            ValidateImages();
                            // The batch is looked up by name again after ValidateImages, and the
                            // selection is rebuilt from the result. The selection stays empty when
                            // the batch is gone.
                            batch = DbScannerHelper.Batches.Find(item => item.Name == batchName);
                            m_SelectedObject = batch;
                            m_SelectedObjects.Clear();

                            if (batch != null)
                            {
                                m_SelectedObjects.Add(batch);
                                // Only a Validated batch is exported, and only when its profile
                                // has AutoExport; a Reviewed batch stays selected without export.
                                if (batch.State == BatchState.Reviewed || batch.State == BatchState.Validated)
                                {
                                    if (batch.Profile.AutoExport)
                                    {
                                        if (batch.State == BatchState.Validated)
                                        {
                                            List<DbScanner.BusinessEntities.Batch> lstValidatedExportBatch = new List<DbScanner.BusinessEntities.Batch>();
                                            lstValidatedExportBatch.Add(batch);
                                            Export(lstValidatedExportBatch);
                                        }
                                    }
                                }



                            }

                        }
                    }
                }
            }
            BuildScanWizardByBatch();
            UpdateTreeViewLayoutDisplay();
        }
        #region Common
        /// <summary>
        /// Sets the form up after logon in a fixed order. Environment, language and admin level are
        /// read first, scan state is reset, and UI and settings are initialised. The one-click
        /// toolbar is built, a scan profile is picked, access levels are set, and the status
        /// callback is registered.
        /// </summary>
        private void PostLogonSetup()
        {
            WaitCursorEnabled(true);
            m_runningEvn = DbScannerHelper.m_dblilogon.GetStartupEnvironment();

            statusBar.Panels[0].Text = m_runningEvn;
            m_runningLanguage = DbScannerHelper.m_dblilogon.GetCurLanguage(m_runningEvn);
            m_adminLevel = DbScannerHelper.GetUserAdminLevel();
            m_activeScanSource = "";
            m_scanProfile = null;
            m_ProfileList = null;
            // comboInit is true only while ChangeLanguage runs.
            comboInit = true;
            ChangeLanguage(m_runningLanguage);
            comboInit = false;
            InitializeUI();
            InitializeSettings();
            this.tbmMainToolbar.Tools["mniEnterSupportMode"].SharedProps.Visible = false;

            EnableScanWizardToolbar(false);
            BuildOneClickToolbar();

            // Uses the same source rule as mode selection: "ScanSource1" picks profile 1, anything
            // else profile 2.
            if (m_scanProfile == null)
            {
                if (m_activeScanSource == "ScanSource1")
                {
                    m_scanProfile = m_activeScanProfile1;
                }
                else
                {
                    m_scanProfile = m_activeScanProfile2;
                }
            }
            SetUserAccessLevel();
            EnableChangePassword();
            DbLoginLib.Session dblIlogon = DbScannerHelper.m_dblilogon;
            // Delegate.Combine adds UpdateStatus to the session's existing invocation list without
            // replacing it, so each call of this method adds one more subscription.
            dblIlogon.updateStatus = (DbLoginLib.Util.UpdateStatus)Delegate.Combine(dblIlogon.updateStatus, new DbLoginLib.Util.UpdateStatus(UpdateStatus));
            expectedBatch = new DbScanner.BusinessEntities.ExpectedBatch();
            // The expected document count starts from the last value the user entered.
            expectedBatch.NumOfDocument = DbScannerHelper.LastNumOfDocEntered;

            WaitCursorEnabled(false);
            this.m_SelectedObjects.Clear();

            BuildScanWizardByBatch();

            tbmMainToolbar.Tools["mniSecureBatches"].SharedProps.Visible = false;

            (tbmMainToolbar.Toolbars["tbmScanWizardToolbar"]).Text = MessageFactory.GetString("ScanWizardToolbar");
        }

        /// <summary>
        /// Loads the user's registry settings, and when login is required and not yet done,
        /// authenticates. A failed authentication disposes the form and skips all post-logon setup.
        /// </summary>
        private void frmMain_Shown(object sender, EventArgs e)
        {
            DbScannerHelper.LoadCurUserRegistrySettings();
            if (DbScannerHelper.UseDbLogin() && !isLoginSucc)
            {
                if (!DbScannerHelper.DbLIAuthenticationProcess(servername, serverport, userlogin, userpassword))
                {
                    Dispose();
                    return;
                }
                isLoginSucc = true;
            }

            PostLogonSetup();
        }

        /// <summary>
        /// Claims the lock on the selected batch. A missing lock file or one owned by this session
        /// is claimed at once. A lock held elsewhere is taken over only after the user confirms,
        /// and the old lock file is deleted first.
        /// </summary>
        private void ClaimBatchLock()
        {
            LockFile lockFile = new LockFile();

            DbScanner.BusinessEntities.Batch selectedBatch = m_SelectedObject as DbScanner.BusinessEntities.Batch;
            if (selectedBatch == null) return;

            lockFile.SetLockBatchId(DbScannerHelper.DbScannerSetting, selectedBatch.Name);
            if (lockFile.IsPresent())
            {
                string temp = "";
                string ownerMachine = "";
                string ownerUser = "";
                string lastLockDTString = "";
                int ownerSession = 0;
                int retVal = 0;
                // A positive result means this session owns the lock, 0 means another owner, whose
                // details are filled into the ref values, and -1 means the lock could not be read.
                retVal = lockFile.CurrentSessionOwnsLock(ref ownerMachine, ref ownerUser, ref ownerSession, ref lastLockDTString);
                if (retVal > 0)
                {
                    DbScannerHelper.WorkOnBatch(selectedBatch.Name, "Claim");
                    return;
                }
                else if (retVal == 0)
                {
                    string lockDetail = string.Format(MessageFactory.GetString("Lock_Details"),
                    ownerMachine, ownerUser, ownerSession);
                    temp = MessageFactory.GetString("Batch_Claim_Lock") + Environment.NewLine;
                    temp += lockDetail;
                    // The prompt defaults to No. If deleting the old lock file fails, control
                    // falls to the error box below, which shows this same prompt text.
                    if (MessageBox.Show(temp, Application.ProductName,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.No)
                        return;
                    else
                    {
                        if (lockFile.DeleteLockFile())
                        {
                            DbScannerHelper.WorkOnBatch(selectedBatch.Name, "Claim");
                            return;
                        }
                    }
                }
                else if (retVal == -1)
                {
                    temp = MessageFactory.GetString("Batch_Access_Error");
                }
                MessageBoxEx.ShowErrorMessage(temp);
                return;
            }
            else
            {
                DbScannerHelper.WorkOnBatch(selectedBatch.Name, "Claim");
            }

        }

        /// <summary>
        /// Releases the selected batch's lock only when a lock file exists and this session owns
        /// it. The batch this session is working on is released through StopWorkOnBatch; any other
        /// batch has its lock file deleted.
        /// </summary>
        private void UnlockSelectedBatch()
        {
            LockFile lockFile = new LockFile();

            DbScanner.BusinessEntities.Batch selectedBatch = this.m_SelectedObject as DbScanner.BusinessEntities.Batch;
            if (selectedBatch == null) return;

            // first make sure this is locked.
            lockFile.SetLockBatchId(DbScannerHelper.DbScannerSetting, selectedBatch.Name);
            if (!lockFile.IsPresent())
            {
                // no work needed - return
                return;
            }
            // is this locked in this session
            if (lockFile.CurrentSessionOwnsLock() != 1)
            {
                // not for this session - return
                return;
            }
            // was this the batch I am working on myself?
            if (DbScannerHelper.workingBatchLock.batchID.Equals(selectedBatch.Name, StringComparison.CurrentCultureIgnoreCase))
            {
                DbScannerHelper.StopWorkOnBatch();
                return;
            }

            // now we know this batch is locked to this session. so erase it
            lockFile.DeleteLockFile();
        }

        /// <summary>
        /// Takes the work lock on the selected batch, but only when the helper reports that the
        /// batch is safe to edit.
        /// </summary>
        private void LockSelectedBatch()
        {
            DbScanner.BusinessEntities.Batch selectedBatch = this.m_SelectedObject as DbScanner.BusinessEntities.Batch;
            if (selectedBatch == null) return;
            if (DbScannerHelper.SafeToEditBatch(selectedBatch, "Lock"))
                DbScannerHelper.WorkOnBatch(selectedBatch.Name, "Lock");
        }
        #endregion

        #region MenubarAndToolbarCommon

        /// <summary>
        /// Copies both active profile names and scan sources into the helper's static settings. A
        /// null profile clears both its name and its source to empty strings.
        /// </summary>
        private void UpdateDbScannerHelperSourceProfile()
        {
            // When both profiles are set, this branch writes the same values the two separate
            // checks below would write.
            if (m_activeScanProfile1 != null && m_activeScanProfile2 != null)
            {

                DbScannerHelper.ScanProfile1 = m_activeScanProfile1.ProfileName;
                DbScannerHelper.ScanProfile2 = m_activeScanProfile2.ProfileName;

                DbScannerHelper.ScanSource1 = m_activeScanSource1;
                DbScannerHelper.ScanSource2 = m_activeScanSource2;
            }
            else
            {
                if (m_activeScanProfile1 != null)
                {
                    DbScannerHelper.ScanProfile1 = m_activeScanProfile1.ProfileName;
                    DbScannerHelper.ScanSource1 = m_activeScanSource1;
                }
                else
                {
                    DbScannerHelper.ScanProfile1 = "";
                    DbScannerHelper.ScanSource1 = "";
                }
                if (m_activeScanProfile2 != null)
                {
                    DbScannerHelper.ScanProfile2 = m_activeScanProfile2.ProfileName;
                    DbScannerHelper.ScanSource2 = m_activeScanSource2;
                }
                else
                {
                    DbScannerHelper.ScanProfile2 = "";
                    DbScannerHelper.ScanSource2 = "";
                }

            }


        }

        /// <summary>
        /// Saves window, scan-source, toolbar and panel state and then closes the sessions. Audit
        /// and batch release come first, and the login session is ended last.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            DbScannerHelper.AuditMessage(DbAuditDLL.AuditClient.ActionTypes.ModuleStop,
                MessageFactory.GetString("AUDIT_CLOSING", "DbScanner stopping"), null);
            DbScannerHelper.StopWorkOnBatch();
            // Bounds are saved only in Normal state, so a maximized or minimized size does not
            // replace the restored bounds; the state itself is always saved.
            if (this.WindowState == FormWindowState.Normal)
            {
                SyriRia.RegEdit.SaveSetting(DbScannerHelper.DbScannerSetting, "Left", this.Left);
                SyriRia.RegEdit.SaveSetting(DbScannerHelper.DbScannerSetting, "Top", this.Top);
                SyriRia.RegEdit.SaveSetting(DbScannerHelper.DbScannerSetting, "Width", this.Width);
                SyriRia.RegEdit.SaveSetting(DbScannerHelper.DbScannerSetting, "Height", this.Height);
            }


            SyriRia.RegEdit.SaveSetting(DbScannerHelper.DbScannerSetting, "State", (int)this.WindowState);
            string scanProfile = "";
            string scanSource = "";
            // The active source picks which profile name and device become the defaults.
            // DefaultSource keeps the source selector string itself, and DefaultScanSource keeps
            // the device name.
            if (m_activeScanSource == "ScanSource1")
            {
                if (m_activeScanProfile1 != null)
                {
                    scanProfile = m_activeScanProfile1.ProfileName;
                }
                scanSource = m_activeScanSource1;
            }
            else
            {
                if (m_activeScanProfile2 != null)
                {
                    scanProfile = m_activeScanProfile2.ProfileName;
                }
                scanSource = m_activeScanSource2;
            }
            DbScannerHelper.DefaultScanProfile = scanProfile;
            DbScannerHelper.DefaultSource = m_activeScanSource;
            DbScannerHelper.DefaultScanSource = scanSource;
            UpdateDbScannerHelperSourceProfile();
            DbScannerHelper.SaveCurUserRegistrySettings();
#region "save settings for toolbars"
            if (!missingServer)
            {
                // Toolbar layout is saved only when a server is available and the toolbar holds
                // more than 100 tools.
                if (tbmMainToolbar.Tools.Count > 100)
                {
                    // Save user related settings to File for caching 
                    // when logon at another machine will check
                    string settingsFilename = Path.GetTempPath() + DbScannerHelper.m_username.Replace('\\', '_') + "_ToolbarSettings";
                    if (File.Exists(settingsFilename)) File.Delete(settingsFilename);
                    tbmMainToolbar.SaveAsXml(settingsFilename, true);
                }
            }
#endregion
            

            // The dock panel layout is saved in every case, deleting any earlier file first, with
            // the same naming rule as the toolbar file.
            string panelsFilename = Path.GetTempPath 
                () + DbScannerHelper.m_username.Replace('\\', '_') + "_PanelSettings";
            if (File.Exists(panelsFilename)) File.Delete(panelsFilename);
            ultraDockManager1.SaveAsXML(panelsFilename);

            DbScannerHelper.CloseDbCaptureSession();

            if (DbScannerHelper.UseDbLogin())
            {
                DbScannerHelper.m_dblilogon.EndSession();
            }
        }

        #region Handling MenuBar, SystemToolBar and ButtonTollbar Event
        /// <summary>
        /// Only the thumbnail-size and group-by combos are handled; changes to other tools are
        /// ignored.
        /// </summary>
        private void tbmMainToolbar_ToolValueChanged(object sender, ToolEventArgs e)
        {
            if (e.Tool.Key == "cboThumbnailSize")
            {
                ThumbnailImageSizesComboBox_ToolValueChanged();
            }
            if (e.Tool.Key == "cboGroupBy")
            {
                GroupByComboBox_ToolValueChanged();
            }
        }

        /// <summary>
        /// Menu state is refreshed before any dropdown opens, so its items reflect the current
        /// selection.
        /// </summary>
        private void tbmMainToolbar_BeforeToolDropdown(object sender, BeforeToolDropdownEventArgs e)
        {
            UpdateMenuControls();
        }

        private void tbmMainToolbar_ToolClick(object sender, ToolClickEventArgs e)
        {
            // A tool whose key contains oneClickId is a one-click button. Its Tag on the one-click
            // toolbar holds the profile id, and every other key goes to ExecuteCommand.
            if (e.Tool.Key.IndexOf(oneClickId) > -1)
            {
                scanMode = ScanMode.OneClick;
                OneClickScan((tbmMainToolbar.Toolbars["tbmOneClickToolbar"].Tools[e.Tool.Key].SharedProps.Tag).ToString());
            }
            else
            {
                ExecuteCommand(e.Tool.Key);
            }
        }
        #endregion
        #endregion

    }

}
