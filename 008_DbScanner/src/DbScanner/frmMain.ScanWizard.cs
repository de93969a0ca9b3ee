using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using COA.Globalization;
using DbScanner.BusinessEntities;
using DbScanner.Helpers;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;

namespace DbScanner
{
    /// <summary>
    /// The scan wizard and one-click toolbar upkeep, the selection helpers the scan loop uses to
    /// find its append target, the new-document setup and the Undo and Invalidate commands.
    /// </summary>
    public partial class frmMain : BaseForm
    {
        /// <summary>
        /// Remembers the wizard step dialog that is open, so the main window knows which one runs.
        /// </summary>
        private void AssignRunningForm(Form form)
        {
            runningForm = form;
        }

        /// <summary>
        /// Raised by a wizard step dialog as it closes (its toolbar key, result and Tag are in
        /// hasParam); the wizard buttons are then worked out again from the selection.
        /// </summary>
        private void SetScanWizardToolbarStatus(Hashtable hasParam)
        {
            runningForm = null;
            BuildScanWizardByBatch();
        }

        /// <summary>
        /// Takes the profile with the tag defaults just entered as the working profile, in place
        /// of the loaded copy with the same id.
        /// </summary>
        private void UpdateScanProfileValue(ScanProfile scanProfile)
        {
            m_scanProfile = scanProfile;
            int index = m_ProfileList.GetProfileIndex(scanProfile.ProfileId);
            if (index >= 0)
                m_ProfileList[index] = scanProfile;
            if (m_activeScanProfile1 != null && m_activeScanProfile1.ProfileId == scanProfile.ProfileId)
                m_activeScanProfile1 = scanProfile;
            if (m_activeScanProfile2 != null && m_activeScanProfile2.ProfileId == scanProfile.ProfileId)
                m_activeScanProfile2 = scanProfile;
        }

        /// <summary>
        /// Rebuilds the source combos, the one-click toolbar and the wizard from a freshly loaded
        /// profile list. Profiles held by id are taken again from the new list, so edits apply and
        /// a deleted profile is dropped.
        /// </summary>
        private void ReloadScanScanWizard(ScanProfiles profiles)
        {
            m_ProfileList = profiles;
            DbScannerHelper.UserScanProfiles = profiles;
            if (m_activeScanProfile1 != null)
                m_activeScanProfile1 = profiles.GetProfileById(m_activeScanProfile1.ProfileId);
            if (m_activeScanProfile2 != null)
                m_activeScanProfile2 = profiles.GetProfileById(m_activeScanProfile2.ProfileId);
            if (m_scanProfile != null)
                m_scanProfile = profiles.GetProfileById(m_scanProfile.ProfileId);

            // Refilling the combos must not act as a user choice of profile.
            tbmMainToolbar.EventManager.SetEnabled(ToolbarEventIds.ToolValueChanged, false);
            PopulateScanSource1ComboBoxTool(profiles);
            PopulateScanSource2ComboBoxTool(profiles);
            tbmMainToolbar.EventManager.SetEnabled(ToolbarEventIds.ToolValueChanged, true);

            BuildOneClickToolbar();
            BuildScanWizardByBatch();
        }

        /// <summary>
        /// Forgets the selection and everything shown for it.
        /// </summary>
        private void ResetSelectedValue()
        {
            m_SelectedObject = null;
            m_SelectedObjects.Clear();
            m_CutPage = null;
            thumbnailName = "";
            lvTagData.Items.Clear();
            lvwDetail.Items.Clear();
        }

        private void EnableScanWizardToolbar(bool enable)
        {
            foreach (ToolBase tool in tbmMainToolbar.Toolbars["tbmScanWizardToolbar"].Tools)
            {
                tool.SharedProps.Enabled = enable;
            }
        }

        /// <summary>
        /// One button per profile marked for the one-click toolbar. The key is oneClickId plus the
        /// profile id and the Tag holds the profile id, which is what the tool click handler reads.
        /// Buttons of profiles no longer marked (or deleted) are hidden.
        /// </summary>
        private void BuildOneClickToolbar()
        {
            UltraToolbar toolbar = tbmMainToolbar.Toolbars["tbmOneClickToolbar"];
            foreach (ToolBase tool in tbmMainToolbar.Tools)
            {
                if (tool.Key.IndexOf(oneClickId) > -1)
                    tool.SharedProps.Visible = false;
            }
            if (m_ProfileList == null)
                return;

            foreach (ScanProfile profile in m_ProfileList)
            {
                if (!profile.ToolbarOneClick)
                    continue;
                string key = oneClickId + profile.ProfileId;
                if (tbmMainToolbar.Tools.IndexOf(key) < 0)
                    tbmMainToolbar.Tools.Add(new ButtonTool(key));
                if (toolbar.Tools.IndexOf(key) < 0)
                    toolbar.Tools.AddTool(key);
                ToolBase button = toolbar.Tools[key];
                button.SharedProps.Caption = profile.ProfileName;
                button.SharedProps.Tag = profile.ProfileId;
                button.SharedProps.Visible = true;
                button.SharedProps.Enabled = !missingServer;
            }
        }

        /// <summary>
        /// Collects the batches behind the selection (a document or page counts as its batch),
        /// with their distinct profile ids and states.
        /// </summary>
        private void BuildBatchStateProfilesLists(List<string> profileIds, List<Batch> batches, List<BatchState> states)
        {
            foreach (object item in m_SelectedObjects)
            {
                Batch batch = item as Batch;
                if (item is Document)
                    batch = ((Document)item).ParentBatch;
                else if (item is Page)
                    batch = ((Page)item).ParentDocument.ParentBatch;
                if (batch == null || batches.Contains(batch))
                    continue;

                batches.Add(batch);
                if (batch.Profile != null && !profileIds.Contains(batch.Profile.ProfileId))
                    profileIds.Add(batch.Profile.ProfileId);
                if (!states.Contains(batch.State))
                    states.Add(batch.State);
            }
        }

        /// <summary>
        /// The batch an append scan adds to: the selected batch, or the batch of the selected
        /// document or page.
        /// </summary>
        private void GetBatch(ref Batch batch)
        {
            if (m_SelectedObject is Batch)
                batch = (Batch)m_SelectedObject;
            else if (m_SelectedObject is Document)
                batch = ((Document)m_SelectedObject).ParentBatch;
            else if (m_SelectedObject is Page)
                batch = ((Page)m_SelectedObject).ParentDocument.ParentBatch;
        }

        /// <summary>
        /// The document an append scan adds pages to: the selected document, or the document of
        /// the selected page.
        /// </summary>
        private void GetDocument(ref Document document)
        {
            if (m_SelectedObject is Document)
                document = (Document)m_SelectedObject;
            else if (m_SelectedObject is Page)
                document = ((Page)m_SelectedObject).ParentDocument;
        }

        /// <summary>
        /// A "$a$b$c" barcode carries field values: they become the defaults of the profile's
        /// fields in order, and so the tag values of the next new document.
        /// </summary>
        private void PopulateFieldsFromBarcodes(List<DbAcquire.Barcode> barcodes)
        {
            List<DestinationField> fields = m_scanProfile.Tables[0].Fields;
            foreach (DbAcquire.Barcode barcode in barcodes)
            {
                if (!barcode.Value.StartsWith("$") || barcode.Value.IndexOf('$', 1) <= 1)
                    continue;
                string[] values = barcode.Value.Remove(0, 1).Split('$');
                for (int i = 0; i < values.Length && i < fields.Count; i++)
                {
                    fields[i].DefaultValue = values[i];
                }
            }
        }

        /// <summary>
        /// Gives a new document its destination and tag fields from the batch's profile (the
        /// working profile while the batch is still being scanned). For a document set, docSetId
        /// picks the profile table, and the destination name the caller set is kept. Placeholders
        /// in the defaults are filled in for this batch, document and source file.
        /// </summary>
        private void CreateNewDocument(ref Batch batch, ref Document document, string docSetId, string sourceFileName)
        {
            ScanProfile profile = batch.Profile ?? m_scanProfile;
            DestinationTable table = profile.Tables[0];
            if (profile.Destination == DestinationType.DocumentSet)
            {
                table = profile.Tables.Find(item => item.TableName == docSetId) ?? table;
            }
            else if (profile.Destination == DestinationType.DbArchive)
            {
                document.DestinationName = table.TableName;
            }
            else if (profile.Destination == DestinationType.DbCapture)
            {
                document.DestinationName = table.DisplayName;
            }
            document.ParentBatch = batch;
            document.DestinationType = profile.Destination;
            document.ImportFileName = sourceFileName;
            document.Expanded = true;
            document.DestinationFields = DbScannerHelper.BuildDefaultValue(table.Fields, batch.Name, document.Name, sourceFileName);
        }

        /// <summary>
        /// Finds the scan the clicked batch came from in the profile log: its batches go to
        /// batches, and to invalid as well when the scan's expected and actual counts differ. With
        /// color, the grid rows of that scan are shaded (red when the counts differ).
        /// </summary>
        private void SetColor(string batchName, ref List<string> invalid, ref List<string> batches, bool color)
        {
            ProfileLog log = DbScannerHelper.GetProfileLogByBatch(batchName);
            if (log == null)
                return;
            bool mismatch = log.ExpBatch != log.ActBatch || log.ExpDoc != log.ActDoc || log.ExpPage != log.ActPage;
            foreach (InvalidBatch item in log.InvalidBatches)
            {
                batches.Add(item.Name);
                if (mismatch)
                    invalid.Add(item.Name);
            }
            if (!color)
                return;
            foreach (UltraGridRow row in gridMain.Rows)
            {
                if (batches.Contains(row.Cells["Name"].Text))
                    row.Appearance.BackColor = mismatch ? Color.MistyRose : Color.LightYellow;
                else
                    row.Appearance.BackColor = Color.Empty;
            }
        }

        /// <summary>
        /// "Invalidate document": the selected document loses its verification and its batch
        /// steps back from Validated, so it has to be validated again.
        /// </summary>
        private void RemoveDocValidation()
        {
            Document document = m_SelectedObject as Document;
            if (bAutoValidateInProgress || document == null)
            {
                return;
            }
            Batch batch = document.ParentBatch;
            string title = MessageFactory.GetString("ContextMenu_InvalidateDocument", "Invalidate document");
            WaitCursorEnabled(true);
            if (DbScannerHelper.SafeToEditBatch(batch, title) && DbScannerHelper.WorkOnBatch(batch.Name, title))
            {
                DbScannerHelper.BatchRecordEditingEvent(batch.Name, title);
                document.lDocVerified = (int)StatusCode.NOT_VERIFIED;
                if (batch.State == BatchState.Validated)
                    batch.State = DbScannerHelper.GetPreStatus(batch);
                DbScannerHelper.AuditDocumentInvalidate(batch, document);
                if (DbScannerHelper.WriteBatch(batch))
                    UpdateTreeViewLayoutDisplay();
            }
            WaitCursorEnabled(false);
        }

        /// <summary>
        /// Steps the selected batches back one wizard step (GetPreStatus). Leaving Validated, or
        /// undoing on an unchecked batch, also clears the documents' verification.
        /// </summary>
        private void Undo()
        {
            List<string> profileIds = new List<string>();
            List<Batch> batches = new List<Batch>();
            List<BatchState> states = new List<BatchState>();
            BuildBatchStateProfilesLists(profileIds, batches, states);

            string title = MessageFactory.GetString("Undo", "Undo");
            WaitCursorEnabled(true);
            foreach (Batch batch in batches)
            {
                if (!DbScannerHelper.SafeToEditBatch(batch, title) || !DbScannerHelper.WorkOnBatch(batch.Name, title))
                    continue;
                DbScannerHelper.BatchRecordEditingEvent(batch.Name, title);
                if (batch.State == BatchState.Unchecked || batch.State == BatchState.Validated)
                {
                    foreach (Document document in batch.Documents)
                        document.lDocVerified = (int)StatusCode.NOT_VERIFIED;
                }
                batch.State = DbScannerHelper.GetPreStatus(batch);
                DbScannerHelper.WriteBatch(batch);
            }
            WaitCursorEnabled(false);
            UpdateTreeViewLayoutDisplay();
        }
    }
}
