/*
 * Partial main form code that builds the grid's right-click menus for documents and pages and
 * fills the thumbnail list for the selected grid row. Every menu item carries its command name in
 * Tag and shares one click handler, which passes that name to ExecuteCommand. Thumbnail filling
 * starts from the first selected grid row and reads the table that row belongs to (Batch,
 * Document, Page or Profile). It sets scanMode and m_SelectedObject, loads cached or freshly drawn
 * thumbnails through GetThumbnail, and rebuilds m_SelectedObjects from all selected rows. The
 * remaining helpers reload the batch tables and resolve the destination fields and field display
 * names of a document's profile.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

using DbScanner.BusinessEntities;
using DbScanner.Helpers;

using COA.Globalization;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.IGControls;

namespace DbScanner
{
    public partial class frmMain : BaseForm
    {
        #region Context Menu and Thumbnail Methods

        /// <summary>
        /// Builds the Main Context Menu
        /// </summary>
        private void PopulateDocumentContextMenu()
        {
            // Most items share one enabled flag: a document must be selected, not verified
            // (lDocVerified != 1), its batch must not be Checked, and exactly one grid row must be
            // selected. For example, an unverified document in an Unchecked batch with two rows
            // selected gets every shared item disabled.
            Document doc = m_SelectedObject as Document;
            bool isEnabled = doc != null && doc.lDocVerified != 1;

            // A Checked batch overrides the verification test, so a batch in that state blocks
            // editing of all its documents.
            if (doc != null && doc.ParentBatch.State == BatchState.Checked)
            {
                isEnabled = false;
            }
            // The single-row rule is applied last, so it can only turn the flag off and never on.
            isEnabled = isEnabled && gridMain.Selected.Rows.Count == 1;

            #region Add Page

            // Each item's Tag holds the command string that TreeViewContextMenu_Click passes to
            // ExecuteCommand, so Tag values must match the names ExecuteCommand handles.
            MenuItem cmiAdd = new IGMenuItem();
            cmiAdd.Text = MessageFactory.GetString("ContextMenu_AddPage");
            cmiAdd.Tag = "cmiAddPage";
            cmiAdd.Click += new EventHandler(TreeViewContextMenu_Click);
            cmiAdd.Enabled = isEnabled;
            ctxGrid.MenuItems.Add(cmiAdd);

            #endregion

            #region Rename Document

            MenuItem cmiRename = new IGMenuItem();
            cmiRename.Text = MessageFactory.GetString("ContextMenu_Rename");
            cmiRename.Tag = "cmiRenameDocument";
            cmiRename.Click += new EventHandler(TreeViewContextMenu_Click);
            cmiRename.Enabled = isEnabled;
            ctxGrid.MenuItems.Add(cmiRename);

            #endregion

            #region Delete Document

            MenuItem cmiDeleteDocument = new IGMenuItem();
            cmiDeleteDocument.Text = MessageFactory.GetString("ContextMenu_Delete");
            cmiDeleteDocument.Tag = "cmiDeleteDocument";
            cmiDeleteDocument.Click += new EventHandler(TreeViewContextMenu_Click);
            cmiDeleteDocument.Enabled = isEnabled;
            ctxGrid.MenuItems.Add(cmiDeleteDocument);

            #endregion

            #region Relegate to previous Document

            MenuItem cmiRelegateToPreviousDocument = new IGMenuItem();
            cmiRelegateToPreviousDocument.Text = MessageFactory.GetString("ContextMenu_RelegateToPreviousDocument");
            cmiRelegateToPreviousDocument.Tag = "cmiRelegateToPreviousDocument";
            cmiRelegateToPreviousDocument.Click += new EventHandler(TreeViewContextMenu_Click);
            cmiRelegateToPreviousDocument.Enabled = isEnabled;
            ctxGrid.MenuItems.Add(cmiRelegateToPreviousDocument);

            #endregion

            #region Invalidate Document

            // Invalidate is offered only while the document is Validated or Unchecked. It is enabled
            // regardless of verification, batch state or selection count.
            if (doc.Status == (int)BatchState.Validated || doc.Status == (int)BatchState.Unchecked)
            {
                // Unlike the items around it, this one is not tied to isEnabled, so it stays
                // usable for a verified document or a Checked batch as long as the status test
                // above holds.
                MenuItem cmiInvlaidateDocument = new IGMenuItem();
                cmiInvlaidateDocument.Text = MessageFactory.GetString("ContextMenu_InvalidateDocument", "Invalidate document");
                cmiInvlaidateDocument.Tag = "cmiInvalidateDocument";
                cmiInvlaidateDocument.Click += new EventHandler(TreeViewContextMenu_Click);
                cmiInvlaidateDocument.Enabled = true;
                ctxGrid.MenuItems.Add(cmiInvlaidateDocument);
            }

            #endregion

            #region Paste Page

            MenuItem cmiPasteDocument = new IGMenuItem();
            cmiPasteDocument.Text = MessageFactory.GetString("ContextMenu_PastePage");
            cmiPasteDocument.Tag = "cmiPastePage";
            cmiPasteDocument.Click += new EventHandler(TreeViewContextMenu_Click);
            // Paste needs a page held in m_CutPage as well as the shared flag; with no cut page it
            // stays disabled even when the document is otherwise editable.
            cmiPasteDocument.Enabled = m_CutPage == null ? false : isEnabled;
            ctxGrid.MenuItems.Add(cmiPasteDocument);

            #endregion

            #region Seperator

            // Separator items get no click handler and no Tag, so they never reach ExecuteCommand.
            ctxGrid.MenuItems.Add(new IGMenuItem("-"));

            #endregion

            #region View Image

            // View Image sets no Enabled value and so keeps the item's default, which does not
            // depend on the checks above.
            MenuItem cmiViewImage = new IGMenuItem();
            cmiViewImage.Text = MessageFactory.GetString("ContextMenu_ViewImage");
            cmiViewImage.Tag = "cmiViewImage";
            cmiViewImage.Click += new EventHandler(TreeViewContextMenu_Click);
            ctxGrid.MenuItems.Add(cmiViewImage);

            #endregion

            #region Change Destination

            // Change Destination, with its own leading separator, is added only when the batch
            // profile leaves the destination Indeterminate and the document is not yet verified;
            // otherwise the menu ends after View Image.
            if (doc.ParentBatch.Profile.Destination == DestinationType.Indeterminate
                      && doc.lDocVerified != 1)
            {
                ctxGrid.MenuItems.Add(new IGMenuItem("-"));
                MenuItem cmiChangeDestination = new IGMenuItem();
                cmiChangeDestination.Text = MessageFactory.GetString("ContextMenu_ChangeDestination", "Change Destination");
                cmiChangeDestination.Tag = "cmiChangeDestination";
                cmiChangeDestination.Click += new EventHandler(TreeViewContextMenu_Click);
                ctxGrid.MenuItems.Add(cmiChangeDestination);
            }

            #endregion
        }

        /// <summary>
        /// Context Menu for Page
        /// </summary>
        private void PopulatePageContextMenu(bool allowDeleteSide)
        {
            // For pages, the shared flag tests the page's own Status against Validated instead of
            // a verification field. It then applies the same Checked-batch and single-row tests as
            // the document menu.
            Page page = m_SelectedObject as Page;
            bool isEnabled = page != null && page.Status != (int)BatchState.Validated;

            if (page != null && page.ParentDocument.ParentBatch.State == BatchState.Checked)
            {
                isEnabled = false;
            }
            isEnabled = isEnabled && gridMain.Selected.Rows.Count == 1;

            #region Add Page

            MenuItem cmiAdd = new IGMenuItem();
            cmiAdd.Text = MessageFactory.GetString("ContextMenu_AddPage");
            cmiAdd.Tag = "cmiAddPage";
            cmiAdd.Click += new EventHandler(TreeViewContextMenu_Click);
            cmiAdd.Enabled = isEnabled;
            ctxGrid.MenuItems.Add(cmiAdd);

            #endregion

            #region Delete Page

            MenuItem cmiDeletePage = new IGMenuItem();
            cmiDeletePage.Text = MessageFactory.GetString("ContextMenu_DeletePage");
            cmiDeletePage.Tag = "cmiDeletePage";
            cmiDeletePage.Click += new EventHandler(TreeViewContextMenu_Click);
            cmiDeletePage.Enabled = isEnabled;
            ctxGrid.MenuItems.Add(cmiDeletePage);

            #endregion

            #region Delete Side

            // Callers choose whether Delete Side can appear at all. When it is added, it is
            // visible only for a two-sided page (Sides == 2), so a single-sided page never shows
            // it.
            if (allowDeleteSide)
            {
                MenuItem cmiDeleteSide = new IGMenuItem();
                cmiDeleteSide.Text = MessageFactory.GetString("ContextMenu_DeleteSide");
                cmiDeleteSide.Tag = "cmiDeleteSide";
                cmiDeleteSide.Click += new EventHandler(TreeViewContextMenu_Click);
                cmiDeleteSide.Visible = page != null && page.Sides == 2;
                // This chained assignment also sets the Add Page item's Enabled again, to the same
                // isEnabled value it already has.
                cmiDeleteSide.Enabled = cmiAdd.Enabled = isEnabled;
                ctxGrid.MenuItems.Add(cmiDeleteSide);
            }

            #endregion

            #region Convert To Document

            MenuItem cmiConvertToDocument = new IGMenuItem();
            cmiConvertToDocument.Text = MessageFactory.GetString("ContextMenu_ConvertToDocument");
            cmiConvertToDocument.Tag = "cmiConvertToDocument";
            cmiConvertToDocument.Click += new EventHandler(TreeViewContextMenu_Click);
            cmiConvertToDocument.Enabled = isEnabled;
            ctxGrid.MenuItems.Add(cmiConvertToDocument);

            #endregion

            #region Convert To Batch Header

            MenuItem cmiConvertToBatchHeader = new IGMenuItem();
            cmiConvertToBatchHeader.Text = MessageFactory.GetString("ContextMenu_ConvertToBatchHeader");
            cmiConvertToBatchHeader.Tag = "cmiConvertToBatchHeader";
            cmiConvertToBatchHeader.Click += new EventHandler(TreeViewContextMenu_Click);
            cmiConvertToBatchHeader.Enabled = isEnabled;
            ctxGrid.MenuItems.Add(cmiConvertToBatchHeader);

            #endregion

            #region Separator

            ctxGrid.MenuItems.Add(new IGMenuItem("-"));

            #endregion

            #region View Image

            MenuItem cmiViewImage = new IGMenuItem();
            cmiViewImage.Text = MessageFactory.GetString("ContextMenu_ViewImage");
            cmiViewImage.Tag = "cmiViewImage";
            cmiViewImage.Click += new EventHandler(TreeViewContextMenu_Click);
            ctxGrid.MenuItems.Add(cmiViewImage);

            #endregion

            #region Rescan Page

            // Rescan is left off the menu entirely on a validation station, rather than added in a
            // disabled state.
            if (!DbScannerHelper.ValidationStation)
            {
                MenuItem cmiRescanPage = new IGMenuItem();
                cmiRescanPage.Text = MessageFactory.GetString("ContextMenu_RescanPage");
                cmiRescanPage.Tag = "cmiRescanPage";
                cmiRescanPage.Click += new EventHandler(TreeViewContextMenu_Click);
                cmiRescanPage.Enabled = isEnabled;
                ctxGrid.MenuItems.Add(cmiRescanPage);
            }

            #endregion	
        }

        /// <summary>
        /// Shared click handler for every command item built above. It reads the string Tag and
        /// runs the matching command, so an item with a non-string Tag would fail at the cast.
        /// </summary>
        private void TreeViewContextMenu_Click(object sender, EventArgs e)
        {
            MenuItem item = (MenuItem)sender;
            string commandName = (string)item.Tag;

            ExecuteCommand(commandName);
        }

        /// <summary>
        /// Deletes of thumbnail
        /// </summary>
        private void DeleteThumbnail(string fileName)
        {
            // The thumbnail cache file sits beside the image with the same base name and a .thm
            // extension, for example "scan01.tif" maps to "scan01.thm"; GetThumbnail uses the same
            // rule.
            string thumbnailFilename = Path.Combine(Path.GetDirectoryName(fileName), Path.GetFileNameWithoutExtension(fileName)) + ".thm";

            try
            {
                // Any failure while deleting, such as a locked file, is swallowed, so callers
                // never see an error from this cleanup.
                File.Delete(thumbnailFilename);
            }
            catch (Exception) { } // throw away				
        }

        /// <summary>
        /// Retrives Thumbnail Image
        /// </summary>
        private Image GetThumbnail(string fileName)
        {
            // Returns a 278 by 278 thumbnail, reusing the cached .thm file when it exists and
            // otherwise drawing one and saving it as that cache file.
            string thumbnailFilename = Path.Combine(Path.GetDirectoryName(fileName), Path.GetFileNameWithoutExtension(fileName)) + ".thm";
            Image source;
            if (File.Exists(thumbnailFilename))
            {
                // Image.FromFile keeps the file locked while the image is alive. Copying it into a
                // new Bitmap and disposing the source releases the .thm file, so DeleteThumbnail
                // can later remove it.
                source = Image.FromFile(thumbnailFilename);
                Image result2 = new Bitmap(source);
                source.Dispose();
                source = null;
                return result2;
            }

            source = Image.FromFile(fileName);
            // A fixed 278 by 278, 24-bit canvas is painted white, so any area the scaled image
            // does not cover shows as white margins.
            Image result = new Bitmap(278, 278, PixelFormat.Format24bppRgb);
            Graphics g = Graphics.FromImage(result);

            g.FillRectangle(Brushes.White, 0, 0, result.Width, result.Height);
            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            // The image is scaled to fill the canvas along its longer side and keep its aspect
            // ratio. For example, a 2000 by 1000 landscape image has ratio 2.0 and becomes 278 by
            // 139; a 1000 by 2000 portrait image has ratio 0.5 and becomes 139 by 278.
            double aspectRatio = (double)source.Width / (double)source.Height;
            // A square image (ratio exactly 1) takes the portrait branch and fills the whole 278
            // by 278 canvas.
            bool landscape = aspectRatio > 1;

            Rectangle dest = new Rectangle();
            if (landscape)
            {
                dest.Width = result.Width;
                dest.Height = (int)(result.Height / aspectRatio);
            }
            else
            {
                dest.Height = result.Height;
                dest.Width = (int)(result.Width * aspectRatio);
            }
            // Centering uses integer halves. For the 278 by 139 landscape case, X = 139 - 139 = 0
            // and Y = 139 - 69 = 70, which leaves about 70 white pixels above and below.
            dest.X = (result.Width / 2) - (dest.Width / 2);
            dest.Y = (result.Height / 2) - (dest.Height / 2);

            g.DrawImage(source, dest);
            // Saving creates the cache file, so the next call for the same image takes the fast
            // path above until DeleteThumbnail removes it.
            result.Save(thumbnailFilename);

            source.Dispose();

            return result;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Clears the tables and fills them again with the batch data
        /// </summary>
        private void FillData()
        {
            // Important! Clear all tables before query again.
            #region Performance + Encapsulation Enhancement
            m_PageTable.Rows.Clear();
            // Page and document rows are cleared first, then the whole data set, then the
            // destination and profile rows, so no rows from the previous load remain when the
            // query refills them.
            m_DocumentTable.Rows.Clear();
            #endregion
            m_BatchesDataSet.Clear();
            m_DestinationTable.Rows.Clear();
            m_ProfileTable.Rows.Clear();

            // Get the Details
            StateButtonTool tool = tbmMainToolbar.Tools["tbiOnlyDisplayFrontPage"] as StateButtonTool;
            // The "only display front page" toggle and the current view mode are passed to the
            // query. The tables are passed by ref, so the helper may fill the existing tables or
            // replace them with new ones.
            DbScannerHelper.GetBatchesData(tool.Checked, m_ViewMode, 
                ref m_BatchTable, ref m_DocumentTable, ref m_PageTable, ref m_ProfileTable, ref m_DestinationTable);
        }

        /// <summary>
        /// Delegate
        /// Fill the thumbnail images of the Bound Object is it has pages
        /// </summary>
        private void FillThumbnailImagesData(GroupBy selectedObject)
        {
            // The fillingThumbnails flag makes a call that arrives while a fill is in progress
            // return at once, without touching the list.
            if (this.fillingThumbnails)
                return;

            this.UseWaitCursor = true;
            // The current status text is kept so the finally block can restore it once the fill
            // ends.
            string oldStatusBarText = statusBar.Panels[1].Text;
            statusBar.Panels[1].Text = MessageFactory.GetString("Filling_Thumbnails", "Filling thumbnails...");
            // DoEvents processes pending window messages so the wait cursor and the "Filling
            // thumbnails" text appear before the slow work starts.
            Application.DoEvents();
            fillingThumbnails = true;
            try
            {
                this.FillThumbnailImagesDataMain(selectedObject);
            }
            finally
            {
                // Reset even if FillThumbnailImagesDataMain throws, so later calls fill again.
                fillingThumbnails = false;
                this.UseWaitCursor = false;
                statusBar.Panels[1].Text = oldStatusBarText;
            }
        }

        /// <summary>
        /// Rebuilds lvwDetail from the first selected grid row only. Items are added only when
        /// their image file exists on disk, each item holds its Page as a value and a FileInfo in
        /// Tag, and the list is left empty when the Thumbnail Images toggle is off.
        /// </summary>
        private void FillThumbnailImagesDataMain(GroupBy selectedObject)
        {
            // With nothing selected, the method returns before the selection handler is detached
            // and before the list is cleared, so the old thumbnails stay on screen.
            if (gridMain.Selected.Rows.Count == 0) return;
            StateButtonTool tool = tbmMainToolbar.Tools["tbiThumbnailImages"] as StateButtonTool;
            bool shouldDisplayImages = tool.Checked;

            // The selection handler is detached while the list is rebuilt, so clearing and adding
            // items does not fire it. The early return below ends the update and attaches it again.
            lvwDetail.ItemSelectionChanged -= new ItemSelectionChangedEventHandler(lvwDetail_ItemSelectionChanged);
            // The list is cleared before BeginUpdate, so every branch below starts from an empty
            // list.
            lvwDetail.Items.Clear();
            lvwDetail.BeginUpdate();
            lvwDetail.ContextMenu = this.ctxThumbnailImages;

            // Get the Selected Data Row
            DataRowView rowData = gridMain.Selected.Rows[0].ListObject as DataRowView;
            // A row that is not bound to a DataRowView leaves the list empty and ends the update
            // early.
            if (rowData == null)
            {
                lvwDetail.EndUpdate();
                lvwDetail.ItemSelectionChanged += new ItemSelectionChangedEventHandler(lvwDetail_ItemSelectionChanged);
                return;
            }

            // Get the Maximum Pages
            StateButtonTool onlyDisplayFrontPageTool = tbmMainToolbar.Tools["tbiOnlyDisplayFrontPage"] as StateButtonTool;

            UltraListViewItem item = null;
            ScanProfile profile = null;           

            // The name of the table the row belongs to selects the branch: Batch, Document and
            // Page rows fill thumbnails, and Profile rows open the scan wizard.
            if (rowData.Row.Table.TableName == "Batch")
            {
                Batch batch = rowData["ReferObject"] as Batch;
                if (batch != null)
                {
                    // Mark as new batch
                    if(!this.isRunningOneClick)
                        scanMode = ScanMode.CreateNewBatch;
                    // The selected batch becomes the target of later commands even when thumbnails
                    // are turned off.
                    m_SelectedObject = batch;

                    int pageIndex = 0;
                    string pageName = string.Empty;
                    // Image file names are relative and are joined to the batch folder, so every
                    // thumbnail path is the batch Path plus the page's front or back file name.
                    string thumbnailFileName = batch.Path;
                    string tempPathOfBatch = string.Empty;
                    
                    foreach (Document document in batch.Documents)
                    {
                        // Page numbering restarts at 1 for each document, so labels read, for
                        // example, "DocA:Pg1F", "DocA:Pg2F", then "DocB:Pg1F".
                        pageIndex = 1;
                        if (shouldDisplayImages)
                        {
                            foreach (Page page in document.Pages)
                            {
                                if (onlyDisplayFrontPageTool.Checked)
                                {
                                    // With the front-page toggle on, a page that has both a front
                                    // and a back file still yields both a front item and a back
                                    // item. A page with only a front file yields one item, and a
                                    // page with no front file yields none.
                                    if (!string.IsNullOrEmpty(page.ScanImage.FrontFileName) 
                                        && !string.IsNullOrEmpty(page.ScanImage.BackFileName))
                                    {
                                        // Each item's text is the document name, a colon and
                                        // "Pg<n>F" or "Pg<n>B", so the same page number appears
                                        // once for each side.
                                        pageName = "Pg" + pageIndex + "F";
                                        item = new UltraListViewItem(page.ParentDocument.Name + ":" + pageName, new object[] { page });
                                        tempPathOfBatch = Path.Combine(thumbnailFileName, page.ScanImage.FrontFileName);

                                        if (File.Exists(tempPathOfBatch))
                                        {
                                            item.Appearance.Image = this.GetThumbnail(tempPathOfBatch);
                                            item.Tag = new FileInfo(tempPathOfBatch);
                                            lvwDetail.Items.Add(item);
                                        }

                                        pageName = "Pg" + pageIndex + "B";
                                        item = new UltraListViewItem(page.ParentDocument.Name + ":" + pageName, new object[] { page });
                                        tempPathOfBatch = Path.Combine(thumbnailFileName, page.ScanImage.BackFileName);

                                        if (File.Exists(tempPathOfBatch))
                                        {
                                            item.Tag = new FileInfo(tempPathOfBatch);
                                            item.Appearance.Image = this.GetThumbnail(tempPathOfBatch);
                                            lvwDetail.Items.Add(item);
                                        }
                                    }
                                    else if (!string.IsNullOrEmpty(page.ScanImage.FrontFileName)
                                        && string.IsNullOrEmpty(page.ScanImage.BackFileName))
                                    {
                                        pageName = "Pg" + pageIndex + "F";
                                        item = new UltraListViewItem(page.ParentDocument.Name + ":" + pageName, new object[] { page });
                                        tempPathOfBatch = Path.Combine(thumbnailFileName, page.ScanImage.FrontFileName);
                                        if (File.Exists(tempPathOfBatch))
                                        {
                                            item.Tag = new FileInfo(tempPathOfBatch);
                                            item.Appearance.Image = this.GetThumbnail(tempPathOfBatch);
                                            lvwDetail.Items.Add(item);
                                        }
                                    }
                                }
                                else
                                {
                                    // With the toggle off, a page is listed only when it has a
                                    // front file name; its back side is then tried as well.
                                    pageName = "Pg" + pageIndex + "F";
                                    if (!string.IsNullOrEmpty(page.ScanImage.FrontFileName))
                                    {
                                        item = new UltraListViewItem(page.ParentDocument.Name + ":" + pageName, new object[] { page });
                                        tempPathOfBatch = Path.Combine(thumbnailFileName, page.ScanImage.FrontFileName);
                                        if (File.Exists(tempPathOfBatch))
                                        {
                                            item.Tag = new FileInfo(tempPathOfBatch);
                                            item.Appearance.Image = this.GetThumbnail(tempPathOfBatch);
                                            lvwDetail.Items.Add(item);
                                        }

                                        pageName = "Pg" + pageIndex + "B";
                                        item = new UltraListViewItem(page.ParentDocument.Name + ":" + pageName, new object[] { page });
                                        // A null back name becomes an empty string, so the path
                                        // resolves to the batch folder itself. File.Exists returns
                                        // false for a folder, so no back item is added for
                                        // single-sided pages.
                                        tempPathOfBatch = Path.Combine(thumbnailFileName, page.ScanImage.BackFileName ?? string.Empty);

                                        if (File.Exists(tempPathOfBatch))
                                        {
                                            item.Tag = new FileInfo(tempPathOfBatch);
                                            item.Appearance.Image = this.GetThumbnail(tempPathOfBatch);
                                            lvwDetail.Items.Add(item);
                                        }
                                    }
                                }
                                // The counter moves forward for every page, even when neither
                                // side's file exists, so numbering follows the page's position in
                                // the document.
                                pageIndex++;
                            }
                        }
                    }
                }
            }
            else if (rowData.Row.Table.TableName == "Document")
            {
                // A Document row lists only that document's pages, with paths built from its
                // parent batch's folder and numbering starting at 1.
                Document document = rowData["ReferObject"] as Document;
                if (document != null)
                {
                    // Mark as append to batch
                    if (!this.isRunningOneClick)
                        scanMode = ScanMode.AppendToBatch;
                    m_SelectedObject = document;

                    int pageIndex = 1;
                    string pageName = string.Empty;
                    string thumbnailFileName = document.ParentBatch.Path;
                    string tempPathOfDocument = string.Empty;

                    // The branches below mirror the batch case for a single document; only the
                    // variable names and the counter's placement differ.
                    foreach (Page page in document.Pages)
                    {
                        if (shouldDisplayImages)
                        {
                            // With the toggle on, a page that has both files lists a front and a
                            // back item, and a front-only page lists its front item. The back
                            // attempt for a front-only page finds no file and adds nothing.
                            if (onlyDisplayFrontPageTool.Checked)
                            {
                                if (!string.IsNullOrEmpty(page.ScanImage.FrontFileName)
                                    && !string.IsNullOrEmpty(page.ScanImage.BackFileName))
                                {
                                    pageName = "Pg" + pageIndex + "F";
                                    item = new UltraListViewItem(page.ParentDocument.Name + ":" + pageName, new object[] { page });
                                    tempPathOfDocument = Path.Combine(thumbnailFileName, page.ScanImage.FrontFileName);

                                    if (File.Exists(tempPathOfDocument))
                                    {
                                        item.Tag = new FileInfo(tempPathOfDocument);
                                        item.Appearance.Image = this.GetThumbnail(tempPathOfDocument);
                                        lvwDetail.Items.Add(item);
                                    }

                                    pageName = "Pg" + pageIndex + "B";
                                    item = new UltraListViewItem(page.ParentDocument.Name + ":" + pageName, new object[] { page });
                                    tempPathOfDocument = Path.Combine(thumbnailFileName, page.ScanImage.BackFileName);

                                    if (File.Exists(tempPathOfDocument))
                                    {
                                        item.Tag = new FileInfo(tempPathOfDocument);
                                        item.Appearance.Image = this.GetThumbnail(tempPathOfDocument);
                                        lvwDetail.Items.Add(item);
                                    }
                                }
                                else if (!string.IsNullOrEmpty(page.ScanImage.FrontFileName)
                                    && string.IsNullOrEmpty(page.ScanImage.BackFileName))
                                {
                                    pageName = "Pg" + pageIndex + "F";
                                    item = new UltraListViewItem(page.ParentDocument.Name + ":" + pageName, new object[] { page });
                                    tempPathOfDocument = Path.Combine(thumbnailFileName, page.ScanImage.FrontFileName);

                                    if (File.Exists(tempPathOfDocument))
                                    {
                                        item.Tag = new FileInfo(tempPathOfDocument);
                                        item.Appearance.Image = this.GetThumbnail(tempPathOfDocument);
                                        lvwDetail.Items.Add(item);
                                    }

                                    pageName = "Pg" + pageIndex + "B";
                                    item = new UltraListViewItem(page.ParentDocument.Name + ":" + pageName, new object[] { page });
                                    tempPathOfDocument = Path.Combine(thumbnailFileName, page.ScanImage.BackFileName ?? string.Empty);

                                    if (File.Exists(tempPathOfDocument))
                                    {
                                        item.Tag = new FileInfo(tempPathOfDocument);
                                        item.Appearance.Image = this.GetThumbnail(tempPathOfDocument);
                                        lvwDetail.Items.Add(item);
                                    }
                                }
                            }
                            else
                            {
                                pageName = "Pg" + pageIndex + "F";
                                if (!string.IsNullOrEmpty(page.ScanImage.FrontFileName))
                                {
                                    item = new UltraListViewItem(page.ParentDocument.Name + ":" + pageName, new object[] { page });
                                    tempPathOfDocument = Path.Combine(thumbnailFileName, page.ScanImage.FrontFileName);

                                    if (File.Exists(tempPathOfDocument))
                                    {
                                        item.Tag = new FileInfo(tempPathOfDocument);
                                        item.Appearance.Image = this.GetThumbnail(tempPathOfDocument);
                                        lvwDetail.Items.Add(item);
                                    }

                                    pageName = "Pg" + pageIndex + "B";
                                    item = new UltraListViewItem(page.ParentDocument.Name + ":" + pageName, new object[] { page });
                                    tempPathOfDocument = Path.Combine(thumbnailFileName, page.ScanImage.BackFileName ?? string.Empty);

                                    if (File.Exists(tempPathOfDocument))
                                    {
                                        item.Tag = new FileInfo(tempPathOfDocument);
                                        item.Appearance.Image = this.GetThumbnail(tempPathOfDocument);
                                        lvwDetail.Items.Add(item);
                                    }
                                }
                            }
                            // Here the counter advances only while thumbnails are shown, which is
                            // the only case where page labels are built.
                            pageIndex++;
                        }
                    }
                }
            }
            else if (rowData.Row.Table.TableName == "Page")
            {
                // The row's Name is turned into a base label by removing one side suffix, checked
                // in this order: "F/B", then "F", then "B". For example, "Pg2F/B" and "Pg2F" both
                // become "Pg2".
                string rowIndex = rowData["Name"].ToString();
                Page page = rowData["ReferObject"] as Page;
                string currentBatchPage = page.ParentDocument.ParentBatch.Path;
                
                if (rowIndex.EndsWith("F/B"))
                {
                    rowIndex = rowIndex.Substring(0, rowIndex.Length - "F/B".Length);
                }
                else if (rowIndex.EndsWith("F"))
                {
                    rowIndex = rowIndex.Substring(0, rowIndex.Length - "F".Length);
                }
                else if (rowIndex.EndsWith("B"))
                {
                    rowIndex = rowIndex.Substring(0, rowIndex.Length - "B".Length);
                }

                if (page != null)
                {
                    if(!this.isRunningOneClick)
                        scanMode = ScanMode.AppendToPage;                
                    // The front image is the default. With the front-page toggle on and a row name
                    // ending in "B", the back image is shown instead, and the item label still
                    // ends in "F".
                    string imageCaptured = page.ScanImage.FrontFileName;
                    if (onlyDisplayFrontPageTool.Checked && rowData["Name"].ToString().EndsWith("B"))
                    {
                        imageCaptured = page.ScanImage.BackFileName;
                    }
                    
                    m_SelectedObject = page;
                    // An item is added only when a file name is set and the file exists under the
                    // batch folder.
                    if (!string.IsNullOrEmpty(imageCaptured) && File.Exists(Path.Combine(currentBatchPage, imageCaptured)))
                    {
                        item = new UltraListViewItem(page.ParentDocument.Name + ":" + rowIndex + "F", new object[] { page });
                        item.Tag = new FileInfo(Path.Combine(currentBatchPage, imageCaptured));
                        item.Appearance.Image = this.GetThumbnail(Path.Combine(currentBatchPage, imageCaptured));
                        lvwDetail.Items.Add(item);
                    }

                    // With the toggle off, the back side is added as a second item when its file
                    // exists.
                    if (!onlyDisplayFrontPageTool.Checked)
                    {
                        imageCaptured = page.ScanImage.BackFileName;
                        if (!string.IsNullOrEmpty(imageCaptured) && File.Exists(Path.Combine(currentBatchPage, imageCaptured)))
                        {
                            item = new UltraListViewItem(page.ParentDocument.Name + ":" + rowIndex + "B", new object[] { page });
                            item.Tag = new FileInfo(Path.Combine(currentBatchPage, imageCaptured));
                            item.Appearance.Image = this.GetThumbnail(Path.Combine(currentBatchPage, imageCaptured));
                            lvwDetail.Items.Add(item);
                        }
                    }
                    
                }

            }
            else if (rowData.Row.Table.TableName == "Profile")
            {
                // Mark as new batch
                if (!this.isRunningOneClick)
                    scanMode = ScanMode.CreateNewBatch;
                // The flag is raised before the wizard is built and is cleared again at the end of
                // this method.
                this.isClickRow = true;
                this.PopulateScanWizard();
            }

            // m_SelectedObjects is rebuilt from every selected row, while the thumbnails and
            // m_SelectedObject come from the first row only. Profile rows and rows with no
            // referred object are not added.
            m_SelectedObjects = new List<object>(); 
            for (int i = 0; i < gridMain.Selected.Rows.Count; i++)
			{
				rowData = gridMain.Selected.Rows[i].ListObject as DataRowView;

                if (rowData != null)
                {
                    if (rowData.Row.Table.TableName == "Batch")
                    {
                        Batch selBatch = rowData["ReferObject"] as Batch;
                        if (selBatch != null)
                        {
                            this.m_SelectedObjects.Add(selBatch);
                        }
                    }
                    else if (rowData.Row.Table.TableName == "Document")
                    {
                        Document selDoc = rowData["ReferObject"] as Document;
                        if (selDoc != null)
                        {
                            this.m_SelectedObjects.Add(selDoc);
                        }
                    }
                    else if (rowData.Row.Table.TableName == "Page")
                    {
                        Page selPage = rowData["ReferObject"] as Page;
                        if (selPage != null)
                        {
                            this.m_SelectedObjects.Add(selPage); 
                        }
                    }
                }
			} 
            // Call 2nd Delegate to Compact the Thumbnails View
            ThumbnailImageSizesComboBox_ToolValueChanged(); 
            // EndUpdate comes before the selection handler is attached again, so the handler does
            // not fire for the items added above.
            lvwDetail.EndUpdate();
            lvwDetail.ItemSelectionChanged += new ItemSelectionChangedEventHandler(lvwDetail_ItemSelectionChanged); 
            // The profile variable is never assigned in this method, so BuildScanWizardByBatch
            // runs on every call that gets this far.
            if (profile == null)
            {
                // Build the Wizard for Validation
                BuildScanWizardByBatch();
            }
            // The Profile-row flag is cleared on every full pass, so it is only true while the
            // wizard is being built.
            isClickRow = false; 
        }

        /// <summary>
        /// Get Profile destination field
        /// <returns>
        ///         List of Destination fields of given document, otherwise null
        /// </returns>
        /// </summary>
        public List<DestinationField> GetDocProfileDestFields(Document document)
        {
            // Returns the field list of the destination table that matches the document, or null
            // when the profile, the table or any lookup fails, because every exception is
            // swallowed.
            try
            {
                ScanProfile profile = m_ProfileList.GetProfileById(document.ParentBatch.Profile.ProfileId);
                DestinationTable table;
                // DbCapture destinations store the table's display name on the document, while
                // other destinations store the real table name, so the matching key changes with
                // the destination type.
                if (document.ParentBatch.Profile.Destination == DestinationType.DbCapture)
                    table = profile.Tables.Find(item => item.DisplayName == document.DestinationName);
                else
                    table = profile.Tables.Find(item => item.TableName == document.DestinationName);
                if (table != null)
                {
                    return table.Fields;
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Get Document Field DisplayName from profile
        /// </summary>
        private string GetFieldDisplayName(string fName, string dName, DbCapAdmin.ProfileData pCap, DBQuery.BusinessEntity.DocumentType pArc)
        {
            // The display name is chosen in this order: the explicit dName, then the document
            // type's field, then the capture profile's field, then fName itself. Each name that is
            // found is HTML-decoded, so a stored "&amp;" is shown as "&".
            if (!string.IsNullOrEmpty(dName))
                return System.Web.HttpUtility.HtmlDecode(dName);
            // With no explicit name and no profile data, the raw field name is returned unchanged.
            if (pCap == null && pArc == null) return fName;

            // When both sources are supplied, the document type wins and the capture profile is
            // never consulted.
            if (pArc != null)
            {
                DBQuery.BusinessEntity.Field fld = pArc.Fields.Find(item => item.FieldName == fName);
                // A missing field or an empty display name falls back to the raw field name.
                if (fld == null || string.IsNullOrEmpty(fld.FieldDisplayName))
                    return fName;

                return System.Web.HttpUtility.HtmlDecode(fld.FieldDisplayName);
            }
            if (pCap != null)
            {
                // The capture profile matches fields by Name rather than by FieldName.
                DbCapAdmin.FieldData fld = pCap.Fields.Find(item => item.Name == fName);
                if (fld == null || string.IsNullOrEmpty(fld.DisplayName))
                    return fName;

                return System.Web.HttpUtility.HtmlDecode(fld.DisplayName);
            }

            return fName;
        }

        /// <summary>
        /// Determined whether profileCapture or doctype should be null.
        /// </summary>
        private void SetDocProfileVars(Document doc, ref DbCapAdmin.ProfileData profileCapture,
            ref DBQuery.BusinessEntity.DocumentType doctype)
        {
            // The two out values are set so that at most one is non-null: neither for a null or
            // Indeterminate document, only profileCapture for DbCapture, and only doctype for any
            // other destination.
            if (doc == null || doc.DestinationType == DestinationType.Indeterminate)
            {
                profileCapture = null;
                doctype = null;
                return;
            }
            if (doc.DestinationType == DestinationType.DbCapture)
            {
                // The capture profile is looked up by the batch profile's selected table, not by
                // the document's DestinationName.
                profileCapture = DbScannerHelper.SelectProfileByName(doc.ParentBatch.Profile.SelectedTable);
                doctype = null;
            }
            else
            {
                // For other destinations, the document type is built from the document's own
                // DestinationName.
                doctype = DbScannerHelper.BuildDocumentTypeField(doc.DestinationName);
                profileCapture = null;
            }
        }

        #endregion
    }
}
