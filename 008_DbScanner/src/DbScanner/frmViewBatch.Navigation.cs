/*
 * Moves through the pages of one or more scanned batches and shows each page's front and back
 * images in the imvFront and imvBack viewers, keeping the toolbar in step. The shared state is
 * batchIndex and documentIndex (1-based in the Goto methods), _pageIndex, _pageCount, the current
 * batch, document, page and _scanImage, the resolved _frontName/_backName paths and the m_isToggle
 * flag. Each Goto method first calls SaveChanges and stops if it returns false, then updates the
 * indices and calls LoadPage. LoadPage loads the image files and refreshes the status bar,
 * caption, navigation buttons, grid and batch-state tools. Toolbar Checked and Enabled changes are
 * made with ToolClick events turned off, so that setting a state button from code does not run its
 * click handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using COA.Infrastructure.Common.MessageBoxEx;
using Infragistics.Win.UltraWinGrid;
using DbScanner.Helpers;
using DbScanner.BusinessEntities;
namespace DbScanner
{
    public partial class frmViewBatch : DbScanner.BaseForm
    {
        #region Method
        /// <summary>
        /// Fits the whole page into both viewers (the back viewer only while it is visible), then
        /// makes tbiFitPage the only checked zoom-mode button among the three.
        /// </summary>
        private void FitInWindow(bool isMenuClick)
        {
            imvFront.FitPage = true;
            imvFront.RefreshImage();
            if (imvBack.Visible)
            {
                imvBack.FitPage = true;
                imvBack.RefreshImage();
            }

            Infragistics.Win.UltraWinToolbars.ToolbarsEventManager eventManager = tbmMain.EventManager;
            // Turns ToolClick off so that unchecking the other zoom buttons from code does not
            // fire their click handlers and re-enter the zoom logic.
            eventManager.SetEnabled(Infragistics.Win.UltraWinToolbars.ToolbarEventIds.ToolClick, false);
            // tbiFitPage is checked here only for a menu click. A click on the toolbar button has
            // already changed its own checked state.
            if (isMenuClick)
            {
                SetToolbarStateButtonCheckedState("tbiFitPage", true);
            }
            SetToolbarStateButtonCheckedState("tbiZoom100", false);
            SetToolbarStateButtonCheckedState("tbiFitWidth", false);
            eventManager.SetEnabled(Infragistics.Win.UltraWinToolbars.ToolbarEventIds.ToolClick, true);
            // Runs after ToolClick is turned back on. UpdateButtonState turns ToolClick off and on
            // again around its own toggle changes.
            UpdateButtonState();
        }

        /// <summary>
        /// Works like FitInWindow but fits to width, checks tbiFitWidth on a menu click, and
        /// unchecks tbiZoom100 and tbiFitPage.
        /// </summary>
        private void FitWidth(bool isMenuClick)
        {
            imvFront.FitToWidth();
            imvFront.RefreshImage();
            if (imvBack.Visible)
            {
                imvBack.FitToWidth();
                imvBack.RefreshImage();
            }

            Infragistics.Win.UltraWinToolbars.ToolbarsEventManager eventManager = tbmMain.EventManager;
            eventManager.SetEnabled(Infragistics.Win.UltraWinToolbars.ToolbarEventIds.ToolClick, false);
            if (isMenuClick)
            {
                SetToolbarStateButtonCheckedState("tbiFitWidth", true);
            }
            SetToolbarStateButtonCheckedState("tbiZoom100", false);
            SetToolbarStateButtonCheckedState("tbiFitPage", false);
            eventManager.SetEnabled(Infragistics.Win.UltraWinToolbars.ToolbarEventIds.ToolClick, true);
            UpdateButtonState();
        }

        /// <summary>
        /// Sets which page-view tools are enabled from _pageCount, whether the current scan image
        /// has a back file, and whether front-and-back view is checked, then refreshes the window
        /// caption. Nothing changes if any of the three tools is missing.
        /// </summary>
        private void UpdateButtonState()
        {
            // The local named mniTogglePage holds the tool keyed "tbiToggle", and tbiTogglePage
            // holds "mniTogglePage". Both get the same Enabled value below, so the swap has no
            // effect on the result.
            Infragistics.Win.UltraWinToolbars.StateButtonTool mniTogglePage = tbmMain.Tools["tbiToggle"] as Infragistics.Win.UltraWinToolbars.StateButtonTool;
            Infragistics.Win.UltraWinToolbars.StateButtonTool tbiTogglePage = tbmMain.Tools["mniTogglePage"] as Infragistics.Win.UltraWinToolbars.StateButtonTool;
            Infragistics.Win.UltraWinToolbars.StateButtonTool tbiFrontAndBack = tbmMain.Tools["tbiFrontAndBack"] as Infragistics.Win.UltraWinToolbars.StateButtonTool;
            if (mniTogglePage == null || tbiTogglePage == null || tbiFrontAndBack == null)
            {
                return;
            }

            // The group call that follows sets these same toggle keys again. Their final Enabled
            // value comes from the two direct assignments after it.
            if (_pageCount == 1)
            {
                SetStateButtonEnabled(new string[] { "tbiToggle", "mniTogglePage" }, false);
            }
            if (string.IsNullOrEmpty(_scanImage.BackFileName))
            {
                SetStateButtonEnabled(new string[] { "tbiFrontAndBack", "mniViewPageFrontBack", "tbiToggle", "mniTogglePage" }, false);
            }
            else
            {
                SetStateButtonEnabled(new string[] { "tbiFrontAndBack", "mniViewPageFrontBack", "tbiToggle", "mniTogglePage" }, true);                
            }
            tbmMain.EventManager.SetEnabled(Infragistics.Win.UltraWinToolbars.ToolbarEventIds.ToolClick, false);
            // Example: with a back file and front-and-back unchecked, both toggle tools are
            // enabled. If front-and-back is checked, or the page has no back file, they are
            // disabled.
            mniTogglePage.SharedProps.Enabled = !tbiFrontAndBack.Checked && !string.IsNullOrEmpty(_scanImage.BackFileName);
            tbiTogglePage.SharedProps.Enabled = !tbiFrontAndBack.Checked && !string.IsNullOrEmpty(_scanImage.BackFileName);
            tbmMain.EventManager.SetEnabled(Infragistics.Win.UltraWinToolbars.ToolbarEventIds.ToolClick, true);
            UpdateWindowCaption();
        }

        /// <summary>
        /// Keys that are not found or are not state buttons are skipped silently, so one list can
        /// mix toolbar and menu keys.
        /// </summary>
        private void SetStateButtonEnabled(string[] keys, bool isEnabled)
        {
            foreach (string key in keys)
            {
                Infragistics.Win.UltraWinToolbars.StateButtonTool tool = tbmMain.Tools[key] as Infragistics.Win.UltraWinToolbars.StateButtonTool;
                if (tool != null)
                {
                    tool.SharedProps.Enabled = isEnabled;
                }
            }
        }

        /// <summary>
        /// Enables or disables the First/Previous/Next/Last buttons from the current batch,
        /// document and page position. Nothing changes if any of the four tools is missing.
        /// </summary>
        private void UpdateNextPrevious()
        {
            Infragistics.Win.UltraWinToolbars.ButtonTool tbiNext = tbmMain.Tools["tbiNext"] as Infragistics.Win.UltraWinToolbars.ButtonTool;
            Infragistics.Win.UltraWinToolbars.ButtonTool tbiPrevious = tbmMain.Tools["tbiPrevious"] as Infragistics.Win.UltraWinToolbars.ButtonTool;
            Infragistics.Win.UltraWinToolbars.ButtonTool tbiFirst = tbmMain.Tools["tbiFirst"] as Infragistics.Win.UltraWinToolbars.ButtonTool;
            Infragistics.Win.UltraWinToolbars.ButtonTool tbiLast = tbmMain.Tools["tbiLast"] as Infragistics.Win.UltraWinToolbars.ButtonTool;
            if (tbiNext == null || tbiPrevious == null || tbiFirst == null || tbiLast == null)
            {
                return;
            }
            // The mode branches compare indices with Count - 1. The block after them, which runs
            // in every mode, replaces the Enabled values of all four buttons. Only the Page-mode
            // Visible changes are kept.
            if (viewImageMode == ViewImageMode.Batch)
            {  
                // Next is disabled when the current batch has no documents, or when the position
                // equals the last batch, last document and last page under this comparison.
                if (batch.Documents.Count == 0 ||
                    (batchIndex == batches.Count -1 &&
                    documentIndex == batches[batches.Count - 1].Documents.Count - 1 &&
                    _pageIndex == batches[batches.Count - 1].Documents[documentIndex].Pages.Count - 1))
                {
                    tbiNext.SharedProps.Enabled = false;
                }
                else
                {
                    tbiNext.SharedProps.Enabled = true;
                }
                tbiLast.SharedProps.Enabled = tbiNext.SharedProps.Enabled;

                if (batch.Documents.Count == 0 || (batchIndex == 0 && documentIndex == 0 && _pageIndex == 0))
                {
                    tbiPrevious.SharedProps.Enabled = false;
                }
                else
                {
                    tbiPrevious.SharedProps.Enabled = true;
                }
                tbiFirst.SharedProps.Enabled = tbiPrevious.SharedProps.Enabled;
            }
            else if (viewImageMode == ViewImageMode.Document)
            {                   
                if (documentIndex == batches[0].Documents.Count - 1 && 
                    _pageIndex == batches[0].Documents[documentIndex].Pages.Count - 1)
                {
                    tbiNext.SharedProps.Enabled = false;
                }
                else
                {
                    tbiNext.SharedProps.Enabled = true;
                }
                tbiLast.SharedProps.Enabled = tbiNext.SharedProps.Enabled;

                if (batchIndex == 0 && documentIndex == 0 && _pageIndex == 0)
                {
                    tbiPrevious.SharedProps.Enabled = false;
                }
                else
                {
                    tbiPrevious.SharedProps.Enabled = true;
                }
                tbiFirst.SharedProps.Enabled = tbiPrevious.SharedProps.Enabled;
            }
            else if (viewImageMode == ViewImageMode.Page)
            {
                // In Page mode, First and Last are hidden instead of enabled or disabled.
                tbiFirst.SharedProps.Visible = false;
                tbiLast.SharedProps.Visible = false;
            }

            // Uses the 1-based indices of the Goto methods. Example: with 2 batches whose last
            // batch has 3 documents, and document 3 has 4 pages, Next and Last are disabled at (2,
            // 3, 4). At (2, 3, 2) they stay enabled.
            if (batches.Count == 1 && batch.Documents.Count == 0
            || (batchIndex == batches.Count && documentIndex == batches[batches.Count - 1].Documents.Count && (_pageIndex == batches[batches.Count - 1].Documents[documentIndex - 1].Pages.Count || batches[batches.Count - 1].Documents[documentIndex - 1].Pages.Count == 0))
            || (batchIndex == batches.Count && batch.Documents.Count == 0))
            {
                tbiNext.SharedProps.Enabled = false;
            }
            else
            {
                tbiNext.SharedProps.Enabled = true;
            }
            tbiLast.SharedProps.Enabled = tbiNext.SharedProps.Enabled;

            // Previous and First are disabled at page 1 or below of document 1 (or 0) in batch 1,
            // which is where GotoPreviousPage has nothing earlier to reach.
            if ((batchIndex == 1 && (documentIndex == 1 || documentIndex == 0) && _pageIndex <= 1))
            {
                tbiPrevious.SharedProps.Enabled = false;
            }
            else
            {
                tbiPrevious.SharedProps.Enabled = true;
            }
            tbiFirst.SharedProps.Enabled = tbiPrevious.SharedProps.Enabled;
        }

        /// <summary>
        /// Maps a divisor to a zoom factor for both viewers: 1 gives 1.0, 2 gives 0.5, 4 gives
        /// 0.25.
        /// </summary>
        private void ScaleImage(int scaleN)
        {
            // Any other scaleN leaves scale at 0, and 0 is passed to ZoomBy.
            float scale = 0;
            if (scaleN == 1)
            {
                scale = 1f;
            }
            else if (scaleN == 2)
            {
                scale = 0.5f;
            }
            else if (scaleN == 4)
            {
                scale = 0.25f;
            }
            // ActualSize runs before ZoomBy on each viewer. The back viewer is scaled only while
            // it is visible.
            imvFront.ActualSize();
            imvFront.ZoomBy(scale);
            if (imvBack.Visible)
            {
                imvBack.ActualSize();
                imvBack.ZoomBy(scale);
            }
        }

        /// <summary>
        /// Steps back from a 1-based document index of the current batch past documents with no
        /// pages, stopping at document 1.
        /// </summary>
        private int LastDocumentWithPages(int index)
        {
            // Reads batches[batchIndex - 1], so batchIndex must already point at the batch being
            // searched. Example: page counts [2, 0, 0] and index 3 give 1. An index of 0 or 1
            // comes back unchanged.
            while (index > 1 && batches[batchIndex - 1].Documents[index - 1].Pages.Count == 0)
            {
                index--;
            }
            return index;
        }

        /// <summary>
        /// Moves one page back. It crosses to the previous document with pages, or to the previous
        /// batch, when already at the first page.
        /// </summary>
        private void GotoPreviousPage()
        {
            // If saving the current page's changes fails, nothing moves and the current page stays
            // loaded.
            if (!SaveChanges())
            {
                return;
            }
            isNewDoc = false;
            // A batchIndex of 0 is treated as the first batch, so the 1-based lookups below can
            // subtract 1 from it.
            if (batchIndex == 0)
            {
                batchIndex = 1;
            }
            // At the first page of the first document, the view steps to the last page of the last
            // document with pages of the previous batch. If that batch has no documents, it lands
            // on (1, 1) instead.
            if (documentIndex == 1 && _pageIndex == 1)
            {
                // Lookup drop-downs are cleared whenever the document changes, so values from the
                // old document are not reused.
                lookupDropDowns.Clear();
                batchIndex--;
                documentIndex = LastDocumentWithPages(batches[batchIndex - 1].Documents.Count);
                // LastDocumentWithPages returns 0 only when the batch has no documents.
                if (documentIndex > 0)
                {
                    _pageIndex = batches[batchIndex - 1].Documents[documentIndex - 1].Pages.Count;
                }
                else
                {
                    documentIndex = 1;
                    _pageIndex = 1;
                }
                isNewDoc = true;
                LoadData(batchIndex, documentIndex);
            }
            else if (_pageIndex == 1 || _pageCount == 0)
            {
                // Example: page counts [3, 0, 2] at document 3, page 1. The search starts at
                // document 2, skips it because it has no pages, and lands on document 1, page 3.
                lookupDropDowns.Clear();
                documentIndex = LastDocumentWithPages(documentIndex - 1);
                
                if (documentIndex > 0)
                {
                    _pageIndex = batches[batchIndex - 1].Documents[documentIndex - 1].Pages.Count;
                    // document is taken from batch, while the page count comes from
                    // batches[batchIndex - 1]. Both refer to the current batch here.
                    document = batch.Documents[documentIndex - 1];
                }
                else
                {
                    // A null document sends LoadPage into its empty branch. There it clears the
                    // image and then either moves forward or closes the form.
                    document = null;
                    documentIndex = 1;
                    _pageIndex = 1;
                }
                isNewDoc = true;
            }
            else 
            {
                // Staying inside the same document needs no data reload. LoadPage reads the new
                // page from document.
                _pageIndex--;
            }
            LoadPage();
            // Runs after LoadPage. Takes effect only when documentIndex is 0 and the page is 1
            // outside the last batch.
            if (batchIndex < batches.Count && documentIndex == 0 && _pageIndex == 1)
            {
                batchIndex--;
            }
        }

        /// <summary>
        /// Moves one page forward. It goes on to the next document at a document's last page, and
        /// to the next batch at the last page of a batch's last document, or when the batch is
        /// empty.
        /// </summary>
        private void GotoNextPage()
        {
            if (!SaveChanges())
            {
                return;
            }
            isNewDoc = false;
            if (batchIndex == 0)
            {
                batchIndex = 1;
            }
            // Example: in batch 1 of 3, at document 4 of 4 and page 2 of 2, this branch moves to
            // (2, 1, 1). At page 1 of 2 the last branch moves only the page.
            if (batchIndex < batches.Count &&
                (batch.Documents.Count == 0 || (documentIndex == batch.Documents.Count && _pageIndex == _pageCount)))
            {
                lookupDropDowns.Clear();
                batchIndex++;
                documentIndex = 1;
                _pageIndex = 1;
                isNewDoc = true;
                // LoadData loads the new batch and document. LoadPage then resets _pageCount from
                // the loaded document.
                LoadData(batchIndex, documentIndex);    
            }
            else if (_pageIndex == _pageCount || _pageCount == 0)
            {
                lookupDropDowns.Clear();
                // A document with no pages (_pageCount of 0) is passed over here. LoadPage then
                // finds no pages and moves forward again through its empty branch.
                documentIndex++;
                _pageIndex = 1;
                isNewDoc = true;
                document = batch.Documents[documentIndex - 1];
                _pageCount = document.Pages.Count;
            }
            else if (_pageIndex < _pageCount)
            {
                _pageIndex++;
            }
            LoadPage();
        }

        /// <summary>
        /// Jumps to the last page of the last document in the last batch.
        /// </summary>
        private void GotoLastPage()
        {
            if (!SaveChanges())
            {
                return;
            }
            lookupDropDowns.Clear();
            batchIndex = batches.Count;
            // Takes the batch's last document as it is, without skipping documents that have no
            // pages.
            documentIndex = batches[batchIndex - 1].Documents.Count;
            isNewDoc = true;
            LoadData(batchIndex, documentIndex);
            // document is read right after LoadData, so it must be non-null here. If that document
            // has no pages, _pageIndex becomes 0 and LoadPage takes its empty branch.
            _pageCount = document.Pages.Count;
            _pageIndex = _pageCount;
            LoadPage();
        }

        /// <summary>
        /// Jumps to page 1 of document 1 in batch 1. It needs document to be non-null after
        /// LoadData, as GotoLastPage does.
        /// </summary>
        private void GotoFirstPage()
        {
            if (!SaveChanges())
            {
                return;
            }
            lookupDropDowns.Clear();           
            batchIndex = 1;
            documentIndex = 1;
            isNewDoc = true;
            LoadData(1, 1);
            _pageCount = document.Pages.Count;
            _pageIndex = 1;
            LoadPage();
        }

        /// <summary>
        /// Switches the single front viewer between the front and back image of the current page
        /// and flips m_isToggle. If either toggle tool is missing, the method returns before
        /// m_isToggle changes.
        /// </summary>
        private void ToggleImage()
        {
            bool isToggle = !m_isToggle;
            Infragistics.Win.UltraWinToolbars.StateButtonTool tbiTogglePage = tbmMain.Tools["tbiToggle"] as Infragistics.Win.UltraWinToolbars.StateButtonTool;
            Infragistics.Win.UltraWinToolbars.StateButtonTool tbiMniTogglePage = tbmMain.Tools["mniTogglePage"] as Infragistics.Win.UltraWinToolbars.StateButtonTool;
            if (tbiTogglePage == null || tbiMniTogglePage == null)
            {
                return;
            }

            Infragistics.Win.UltraWinToolbars.ToolbarsEventManager eventManager = tbmMain.EventManager;
            // Turns ToolClick off so that setting Checked on both toggle tools does not call back
            // into ToggleImage.
            eventManager.SetEnabled(Infragistics.Win.UltraWinToolbars.ToolbarEventIds.ToolClick, false);
            // Toggling always ends in single-image view: the back viewer is hidden, the split
            // panel collapsed, and the front viewer shows whichever side is selected.
            imvBack.Visible = false;
            splitContainer1.Panel2Collapsed = true;
            imvFront.CloseImage();
            if (isToggle)
            {
                tbiTogglePage.Checked = true;
                tbiMniTogglePage.Checked = true;
                // Uses _backName from the last LoadPage, with the back rotation, so the flipped
                // image keeps the rotation stored for that side.
                imvFront.FileName = _backName;

                imvFront.Rotation = GetRotationEnumValue(_scanImage.BackRotation);

                (tbmMain.Tools["tbiToggle"] as Infragistics.Win.UltraWinToolbars.StateButtonTool).SharedProps.AppearancesLarge.Appearance.Image = global::DbScanner.Properties.Resources.duplex_doc_toggle_front_back_reversed_24;
                (tbmMain.Tools["mniTogglePage"] as Infragistics.Win.UltraWinToolbars.StateButtonTool).SharedProps.AppearancesLarge.Appearance.Image = global::DbScanner.Properties.Resources.duplex_doc_toggle_front_back_reversed_24;
                m_isToggle = true;
            }
            else
            {
                tbiTogglePage.Checked = false;
                tbiMniTogglePage.Checked = false;
                imvFront.FileName = _frontName;

                imvFront.Rotation = GetRotationEnumValue(_scanImage.FrontRotation);

                (tbmMain.Tools["tbiToggle"] as Infragistics.Win.UltraWinToolbars.StateButtonTool).SharedProps.AppearancesLarge.Appearance.Image = global::DbScanner.Properties.Resources.duplex_doc_toggle_front_back_24;
                (tbmMain.Tools["mniTogglePage"] as Infragistics.Win.UltraWinToolbars.StateButtonTool).SharedProps.AppearancesLarge.Appearance.Image = global::DbScanner.Properties.Resources.duplex_doc_toggle_front_back_24;
                m_isToggle = false;
            }
            imvFront.RefreshImage();
            // UpdateButtonState turns ToolClick back on at its own end, so events are already live
            // before the final SetEnabled call.
            UpdateButtonState();
            eventManager.SetEnabled(Infragistics.Win.UltraWinToolbars.ToolbarEventIds.ToolClick, true);
        }

        /// <summary>
        /// Turns front-and-back view on for a menu click and off otherwise, then sets the viewers,
        /// splitter, toggle tools and icons to match. If any of the four tools is missing, it
        /// returns before changing anything.
        /// </summary>
        private void ShowDualPage(bool isMenuClick)
        {
            Infragistics.Win.UltraWinToolbars.StateButtonTool tbiFrontAndBack = tbmMain.Tools["tbiFrontAndBack"] as Infragistics.Win.UltraWinToolbars.StateButtonTool;
            Infragistics.Win.UltraWinToolbars.StateButtonTool mniFrontAndBack = tbmMain.Tools["mniViewPageFrontBack"] as Infragistics.Win.UltraWinToolbars.StateButtonTool;

            Infragistics.Win.UltraWinToolbars.StateButtonTool tbiToggle = tbmMain.Tools["tbiToggle"] as Infragistics.Win.UltraWinToolbars.StateButtonTool;
            Infragistics.Win.UltraWinToolbars.StateButtonTool tbiTogglePage = tbmMain.Tools["mniTogglePage"] as Infragistics.Win.UltraWinToolbars.StateButtonTool;

            if (tbiFrontAndBack == null || mniFrontAndBack == null)
            {
                return;
            }
            if (tbiToggle == null || tbiTogglePage == null)
            {
                return;
            }

            Infragistics.Win.UltraWinToolbars.ToolbarsEventManager eventManager = tbmMain.EventManager;
            eventManager.SetEnabled(Infragistics.Win.UltraWinToolbars.ToolbarEventIds.ToolClick, false);
            // The checked state comes only from isMenuClick, not from the tool's current state, so
            // a non-menu call always leaves dual view.
            if (isMenuClick)
            {
                tbiFrontAndBack.Checked = true;
            }
            else
            {
                tbiFrontAndBack.Checked = false;
            }

            // In dual view the toggle tools are unchecked and disabled. Both viewers are reloaded
            // from the stored front and back paths and rotations, and the second split panel is
            // shown.
            if (tbiFrontAndBack.Checked)
            {
                tbiToggle.Checked = false;
                tbiToggle.SharedProps.Enabled = false;
                tbiTogglePage.Checked = false;
                tbiTogglePage.SharedProps.Enabled = false;
                imvFront.CloseImage();
                imvBack.CloseImage();
                imvFront.Visible = true;
                imvFront.FileName = _frontName;
                imvFront.Rotation = GetRotationEnumValue(_scanImage.FrontRotation);

                imvFront.RefreshImage();
                imvBack.Visible = true;
                splitContainer1.Panel2Collapsed = false;
                imvBack.FileName = _backName;
                imvBack.Rotation = GetRotationEnumValue(_scanImage.BackRotation);
                imvBack.RefreshImage();
                tbiFrontAndBack.SharedProps.AppearancesLarge.Appearance.Image = global::DbScanner.Properties.Resources.duplex_doc_one_or_both_sides24_2;
                mniFrontAndBack.SharedProps.AppearancesSmall.Appearance.Image = global::DbScanner.Properties.Resources.duplex_doc_one_or_both_sides24_2;
            }
            else
            {
                tbiToggle.SharedProps.Enabled = true;
                tbiToggle.Checked = false;
                tbiTogglePage.SharedProps.Enabled = true;
                tbiTogglePage.Checked = false;
                imvBack.Visible = false;
                // Leaving dual view keeps the front image in imvFront. m_isToggle is reset so that
                // ToggleImage and ReloadImages treat the front side as the one shown.
                m_isToggle = false;
                splitContainer1.Panel2Collapsed = true;
                tbiFrontAndBack.SharedProps.AppearancesLarge.Appearance.Image = global::DbScanner.Properties.Resources.duplex_doc_one_or_both_sides24;
                mniFrontAndBack.SharedProps.AppearancesSmall.Appearance.Image = global::DbScanner.Properties.Resources.duplex_doc_one_or_both_sides24;
            }
            // Repaints the form before ToolClick is turned back on.
            this.Update();
            eventManager.SetEnabled(Infragistics.Win.UltraWinToolbars.ToolbarEventIds.ToolClick, true);
            UpdateWindowCaption();
        }

        /// <summary>
        /// Selects single-image view by flipping the shown side through ToggleImage. ToolClick is
        /// turned back on only inside the methods it calls.
        /// </summary>
        private void ShowSinglePage(bool isMenuClick)
        {
            Infragistics.Win.UltraWinToolbars.ToolbarsEventManager eventManager = tbmMain.EventManager;
            eventManager.SetEnabled(Infragistics.Win.UltraWinToolbars.ToolbarEventIds.ToolClick, false);
            if (isMenuClick)
            {
                // For a menu click the toggle button is checked first. ToggleImage then sets both
                // toggle tools' Checked value from its own new m_isToggle.
                SetToolbarStateButtonCheckedState("tbiToggle", true);
            }
            ToggleImage();
            UpdateButtonState();
        }

        /// <summary>
        /// Reloads the current paths into whichever viewers are visible, without changing which
        /// side each viewer shows.
        /// </summary>
        private void ReloadImages()
        {
            if (imvFront.Visible)
            {
                // The front viewer shows the back file only when m_isToggle is set and
                // m_isFrontBack is not.
                if (!m_isFrontBack && m_isToggle)
                {
                    imvFront.FileName = _backName;
                }
                else
                {
                    imvFront.FileName = _frontName;
                }              
                imvFront.RefreshImage();
            }

            if (imvBack.Visible)
            {
                imvBack.FileName = _backName;
                imvBack.RefreshImage();
            }
        }
        /// <summary>
        /// Shows page _pageIndex of document. If there is no document or it has no pages, it clears
        /// the view and either moves on to the next page or closes the form.
        /// </summary>
        private void LoadPage()
        {
            // The paths are reset first, so a page without a back or front side does not keep the
            // previous page's path for ReloadImages and ToggleImage.
            _frontName = string.Empty;
            _backName = string.Empty;
            if (document != null && document.Pages.Count > 0)
            {
                _pageCount = document.Pages.Count;
                // _pageIndex is 1-based and must be between 1 and Pages.Count.
                page = document.Pages[_pageIndex - 1];
                _scanImage = page.ScanImage;
                imvFront.CloseImage();
                imvBack.CloseImage();
                if (!string.IsNullOrEmpty(_scanImage.FrontFileName))
                {
                    // Paths are built as batchDir, batch name and file name joined by backslashes.
                    // Example: directory D, batch N and file F give D\N\F.
                    _frontName = batchDir + "\\" + batch.Name + "\\" + _scanImage.FrontFileName;
                    imvFront.FileName = _frontName;
                    imvFront.Rotation = GetRotationEnumValue(_scanImage.FrontRotation);
                    imvFront.RefreshImage();
                }
                else
                {
                    imvFront.Visible = false;
                }
                if (!string.IsNullOrEmpty(_scanImage.BackFileName))
                {
                    _backName = batchDir + "\\" + batch.Name + "\\" + _scanImage.BackFileName;
                    imvBack.FileName = _backName;
                    imvBack.Rotation = GetRotationEnumValue(_scanImage.BackRotation);
                    imvBack.RefreshImage();
                }
                else
                {
                    imvBack.Visible = false;
                    splitContainer1.Panel2Collapsed = true;
                }
                EnableActionButton(true);
            }
            else 
            {
                ClearImage();
                // In Batch mode with more than one document, an empty document before the last one
                // is skipped by moving forward. GotoNextPage calls SaveChanges first, which can
                // stop the move.
                if (viewImageMode == ViewImageMode.Batch && batch.Documents.Count > 1 && documentIndex < batch.Documents.Count)
                {
                    GotoNextPage();
                    return;
                }
                // Any other empty case, including the last document of a batch, closes the form.
                // The return after either path keeps the UI refresh below from running on stale
                // page data.
                this.Close();
                return;
            }

            // The refresh calls below read document and _scanImage, which are set for the new page
            // at this point.
            if (!string.IsNullOrEmpty(_scanImage.BackFileName))
            {
                tbmMain.Tools["tbiFrontAndBack"].SharedProps.Enabled = true;
            }          
            UpdateStatusbar();
            UpdateWindowCaption();
            UpdateNextPrevious();
            BuildGrid(document);
            BatchStateEnable();
            CheckAutoLookup();
            // Every page with a back side is loaded with both front-and-back tools checked and
            // their dual-view icons set. Pages without one get the toggle and front-and-back tools
            // disabled.
            if (!string.IsNullOrEmpty(_scanImage.BackFileName))
            {
                SetStateButtonChecked(new string[] { "tbiFrontAndBack", "mniViewPageFrontBack" }, true);
                Infragistics.Win.UltraWinToolbars.StateButtonTool mniFrontAndBack = tbmMain.Tools["tbiFrontAndBack"] as Infragistics.Win.UltraWinToolbars.StateButtonTool;
                Infragistics.Win.UltraWinToolbars.StateButtonTool mniMniFrontAndBack = tbmMain.Tools["mniViewPageFrontBack"] as Infragistics.Win.UltraWinToolbars.StateButtonTool;
                if (mniFrontAndBack != null && mniMniFrontAndBack != null)
                {
                    mniFrontAndBack.SharedProps.AppearancesLarge.Appearance.Image = global::DbScanner.Properties.Resources.duplex_doc_one_or_both_sides24_2;
                    mniMniFrontAndBack.SharedProps.AppearancesSmall.Appearance.Image = global::DbScanner.Properties.Resources.duplex_doc_one_or_both_sides24_2;
                }
                tbmMain.Tools["tbiFrontAndBack"].SharedProps.Enabled = true;
            }
            else
            {
                tbmMain.Tools["tbiToggle"].SharedProps.Enabled = false;
                tbmMain.Tools["tbiFrontAndBack"].SharedProps.Enabled = false;
            }
        }
        /// <summary>
        /// Only Unchecked, Reviewed and Invalid count. Every other state returns false.
        /// </summary>
        private bool BatchStateIsUncheckedOrInvalidOrReviewed(BatchState batchState)
        {
            switch (batchState)
            {
                case BatchState.Unchecked:
                case BatchState.Reviewed:
                case BatchState.Invalid:
                    return true;                   
                default:
                    return false;
            }
        }
        /// <summary>
        /// Sets the page-editing, Validate, ExecuteLookup, Rescan and rotate tools, and the
        /// OK/Cancel buttons, from the batch state, the profile's tag validation type, the active
        /// tool names and the document's destination.
        /// </summary>
        public void BatchStateEnable()
        {
            // Convert, relegate and delete are enabled only when the document has pages and the
            // batch is Unchecked, Reviewed or Invalid. With a null document, the method returns
            // before any tool changes.
            bool isEnableValidateToolbar = (document != null && document.Pages.Count > 0 && BatchStateIsUncheckedOrInvalidOrReviewed(batch.State));
            if (document == null)
            {
                return;
            }
            tbmMain.Tools["tbiConvertToDocument"].SharedProps.Enabled = isEnableValidateToolbar;
            tbmMain.Tools["tbiRelegateToPreDoc"].SharedProps.Enabled = isEnableValidateToolbar;
            tbmMain.Tools["tbiDelete"].SharedProps.Enabled = isEnableValidateToolbar;

            bool isEnableValidateButton = false;
            bool isEnableExecuteLookupButton = false;
            // ToolbarName and toolName are separate fields. Validate is offered only under the
            // tag-validation toolbar for a batch that is not Validated.
            if (ToolbarName == "tbiTagValidation")
            {
                if(batch.State != BatchState.Validated)
                {
                    isEnableValidateButton = true;
                }
                if (batch.Profile.TagValidation == TagValidationType.Auto || batch.Profile.TagValidation == TagValidationType.Both)
                {
                    isEnableExecuteLookupButton = true;
                }
                else if (batch.Profile.TagValidation == TagValidationType.None && document.DestinationType == DestinationType.DbArchive && DbScannerHelper.ArchiveDefExists(DbScannerHelper.m_handleServer, document.DestinationName))
                {
                    isEnableExecuteLookupButton = true;
                }
            }

            // The else-if branch is tested whenever the first condition fails, whatever toolName
            // holds. A None profile with a DbArchive destination and an existing archive
            // definition enables lookup for any tool.
            if (toolName == "tbiViewImage" && batch.State != BatchState.Validated &&
                (batch.Profile.TagValidation == TagValidationType.Auto || batch.Profile.TagValidation == TagValidationType.Both))
            {
                isEnableExecuteLookupButton = true;
            }
            else if (batch.Profile.TagValidation == TagValidationType.None && document.DestinationType == DestinationType.DbArchive && DbScannerHelper.ArchiveDefExists(DbScannerHelper.m_handleServer, document.DestinationName))
            {
                isEnableExecuteLookupButton = true;
            }

            // These two overrides come last, so image review and a Validated batch always hide and
            // disable ExecuteLookup. Example: a Both profile under tag validation in an Unchecked
            // batch enables it, but the same batch once Validated does not.
            if (toolName == "tbiImageReview")
            {
                isEnableExecuteLookupButton = false;
            }

            if (batch.State == BatchState.Validated)
            {
                isEnableExecuteLookupButton = false;
            }

            // For an Indeterminate destination, Validate is visible only in image review, though
            // its Enabled value below is computed the same way for every destination.
            if (document.DestinationType == DestinationType.Indeterminate)
            {
                tbmMain.Tools["tbiValidate"].SharedProps.Visible = (toolName == "tbiImageReview");
            }
            else
            {
                tbmMain.Tools["tbiValidate"].SharedProps.Visible = isEnableValidateButton | toolName == "tbiImageReview";
            }
            tbmMain.Tools["tbiValidate"].SharedProps.Enabled = isEnableValidateButton | toolName == "tbiImageReview";
            
            tbmMain.Tools["tbiExecuteLookup"].SharedProps.Visible = isEnableExecuteLookupButton;
            tbmMain.Tools["tbiExecuteLookup"].SharedProps.Enabled = isEnableExecuteLookupButton;

            // Rescan is disabled for Checked and Validated batches and is left unchanged for other
            // states. A Validated batch also loses rotation.
            if (batch.State == BatchState.Checked)
            {
                tbmMain.Tools["tbiRescan"].SharedProps.Enabled = false;
            }
            else if (batch.State == BatchState.Validated)
            {
                tbmMain.Tools["tbiRescan"].SharedProps.Enabled = false;
                tbmMain.Tools["tbiRotateLeft"].SharedProps.Enabled = false;
                tbmMain.Tools["tbiRotateRight"].SharedProps.Enabled = false;
                tbmMain.Tools["tbiNext"].SharedProps.Enabled = true;
                tbmMain.Tools["tbiPrevious"].SharedProps.Enabled = true;
            }

            // UpdateNextPrevious recomputes Enabled for the four navigation buttons, replacing the
            // values set just above for a Validated batch.
            UpdateNextPrevious();
            // An empty detail grid disables OK, Cancel and Validate, overriding the Validate value
            // set above.
            if (gvwTableDetail.Rows.Count == 0)
            {
                btnOK.Enabled = btnCancel.Enabled = false;
                tbmMain.Tools["tbiValidate"].SharedProps.Enabled = false;
                return;
            }
            btnOK.Enabled = btnCancel.Enabled = true;
        }

        /// <summary>
        /// Returns true when it opens the file or builds the page list, and false when it shows the
        /// "Cannot access BLOB" message.
        /// </summary>
        public Boolean ProcessImageContainer()
        {
            string fileName = string.Empty;
            int blobType = 0;
            bool isProcessImageContainer = false;
            // Only the three listed _blobType codes take the BLOB path. Any other code builds the
            // page list through CreatePageList.
            if (_blobType == -2147483392 ||
                _blobType == -2147483393 ||
                _blobType == -2147483391)
            {
                if (blobType == 0)
                {
                    MessageBoxEx.ShowInformationMessage("Cannot access BLOB", "DBArchive");
                }
                else
                {
                    OpenFile(fileName);
                    isProcessImageContainer = true;
                }
            }
            else
            {
                CreatePageList();
                isProcessImageContainer = true;
            }
            return isProcessImageContainer;
        }
        #endregion Method
    }
}
