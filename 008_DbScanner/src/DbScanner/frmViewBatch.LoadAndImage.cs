/*
 * Loads a batch's documents into a viewer form, shows the current page's front and back scans in
 * two image viewers, keeps the toolbar, caption and status bar in step with what is shown, and
 * prints every scanned image. On Load the input masks and the saved dock layout are restored.
 * Shown then restores the window from the registry, calls LoadData to pick the batch and document
 * and build the grid, and opens page 1 through ProcessImageViewer. The caption, status bar and
 * toolbar code all read the shared batch, document, page, _scanImage, _pageIndex and _pageCount
 * fields, so they must run after those fields are set. Printing gathers file paths into
 * _filePrints, and the PrintPage handler walks through them with a counter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using COA.Globalization;
using COA.Infrastructure.Common.Exceptions;
using COA.Infrastructure.Common.MessageBoxEx;
using DBQuery.Common;
using DbScanner.BusinessEntities;
using DbScanner.Helpers;
using DbScanner.Properties;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using SyriRia;

namespace DbScanner
{
	public partial class frmViewBatch : BaseForm
	{	
		#region Vars
		/// <summary>
		/// Names of the batches handled by the form; the constructor starts it as an empty list.
		/// </summary>
		public List<string> batchName { get; set; }
		/// <summary>
		/// All batches shown by the form. LoadData indexes it with 1-based batch numbers, and
		/// CollectFileName prints every page of every batch in it.
		/// </summary>
		public List<Batch> batches { get; set; }
		public Batch batch { get; set; }
		public DbAcquire.DbImageAcquire parentIA { get; set; }
		public Document document { get; set; }
		public Page page { get; set; }
		public ViewImageMode viewImageMode { get; set; }
		public ScanProfiles m_ProfileList { get; set; }
		public bool IsValidated { get; set; }
		public ScanMode scanMode { get; set; }
		/// <summary>
		/// The number of page(s) in the current document.
		/// </summary>
		public int PageCount { get { return _pageCount; } set { _pageCount = value; } }
		public string LocalImageCacheDir { get { return _localImageCacheDir; } set { _localImageCacheDir = value; } }
		public int BlobType { get { return _blobType; } set { _blobType = value; } }

		/// <summary>
		/// Images of the page on screen. ProcessImageViewer replaces it with the page's ScanImage,
		/// and the caption and toolbar code test its BackFileName to decide whether a back side
		/// exists.
		/// </summary>
		private ScanImage _scanImage = new ScanImage();
		public string m_runningEvn = string.Empty;
		/// <summary>
		/// The path of the image file displayed in the "front" window.
		/// </summary>
		private string _frontName = string.Empty;
		/// <summary>
		/// The path of the image file displayed in the "back" window.
		/// </summary>
		private string _backName = string.Empty;
		/// <summary>
		/// Page entries built by OpenFile from a listing file or by CreatePageList. Both only
		/// append to it and never clear it.
		/// </summary>
		private List<ScanImage> _pageList = new List<ScanImage>();
		/// <summary>
		/// The number of the currently displayed page in the active document.
		/// </summary>
		private int _pageIndex = 1;
		private int _rowIndex = -1;
		/// <summary>
		/// Full paths of the images being printed. PrintClient fills it and prdPrintDoc_PrintPage
		/// reads one entry per printed page.
		/// </summary>
		private List<string> _filePrints = new List<string>();
		private PrintDocument pd = new PrintDocument();
		public string toolName = "";
		private string errMsg = "";
		/// <summary>
		/// The dropdown objects displayed for the fields with the lookup type given by the dictionary key.
		/// </summary>
		private Dictionary<string, UltraDropDown> lookupDropDowns = new Dictionary<string, UltraDropDown>();
		private DataTable dt = new DataTable();
		/// <summary>
		/// 1-based positions of the batch and document that Shown passes to LoadData.
		/// </summary>
		int batchIndex = 1;
		int documentIndex = 1;
		#endregion
		#region Events & Delegates
		/// <summary>
		/// add and remove hand the subscriber on to a backing delegate field; the form keeps no
		/// other list of handlers.
		/// </summary>
		public event Ultils.SetScanWizardToolbarStatus setScanWizardToolbarStatus
		{
			add { dw += value; }
			remove { dw -= value; }
		}
		public event Ultils.UpdateScanProfileValue UpdateScanProfileValue
		{
			add { dx += value; }
			remove { dx -= value; }
		}
		#endregion
		#region Constructor
		public frmViewBatch()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Starts every list and gives the form an empty batch with one document, so batch and
			// document are not null before a caller replaces them and Shown runs.
			batchName = new List<string>();
			batches = new List<Batch>();
			batch = new Batch();
			document = new Document(batch);

			COA.Globalization.UIFactory.Instance.AddForm(this);
		}

		#endregion
		#region EventHandlers
		private void frmViewBatch_Load(object sender, System.EventArgs e)
		{
			try
			{

				// The time editor uses the culture's time separator as its prompt character, and
				// its mask is "{LOC}" followed by the culture's long time pattern in lower case.
				cboTime.PromptChar = Convert.ToChar(Thread.CurrentThread.CurrentCulture.DateTimeFormat.TimeSeparator);
				cboTime.MaskInput = "{LOC}" + Thread.CurrentThread.CurrentCulture.DateTimeFormat.LongTimePattern.ToLower();
				txtCurrency.MaskInput = UIFactory.GetCurrencyMask();

				batchDir = DbScannerHelper.BatchScanningFolder;					

				//Load panel setting
				string fileName = Path.GetTempPath() + DbScannerHelper.m_username.Replace('\\', '_') + "_PanelSettingsViewBatch"
					;
				if (File.Exists(fileName))
				{
					this.ultraDockManager1.LoadFromXML(fileName);

				}
			}
            catch (Exception ex)
			{
				// Any failure in this handler shows the same generic retrieval error message.
				MessageBoxEx.ShowErrorMessage(MessageFactory.GetString("Error_Retrieving_Data"), Application.ProductName);
			}
		}
		/// <summary>
		/// Sets each document's ParentBatch to the batch that holds it, for every batch.
		/// CollectFileName builds its print paths through page.ParentDocument.ParentBatch.Path, so
		/// it depends on these links.
		/// </summary>
		private void UpdateParentBatches()
		{
			foreach (Batch tempBatch in this.batches)
			{
				foreach (Document tempDoc in tempBatch.Documents)
				{
					tempDoc.ParentBatch = tempBatch;
				}
			}
		}
		/// <summary>
		/// Returns false when the tool under the key is not a StateButtonTool; otherwise returns
		/// its Checked state.
		/// </summary>
		private bool GetStateButtonCheckedState(string buttonKey)
		{
			StateButtonTool thisButton = this.tbmMain.Tools[buttonKey] as StateButtonTool;
			if (thisButton == null)
			{
				return false;
			}
			else
			{
				return thisButton.Checked;
			}
		}
		private void frmViewBatch_Shown(object sender, System.EventArgs e)
		{
			// Window position, size and state come from the registry, with defaults of 200, 100,
			// 1178 × 788 and state 0, which is FormWindowState.Normal.
			this.Left   = SyriRia.RegEdit.GetSetting ("HKEY_CURRENT_USER\\Software\\Version One\\DbScanner\\ViewBatch", "Left", 200);
			this.Top    = SyriRia.RegEdit.GetSetting ("HKEY_CURRENT_USER\\Software\\Version One\\DbScanner\\ViewBatch", "Top", 100);
			this.Width  = SyriRia.RegEdit.GetSetting ("HKEY_CURRENT_USER\\Software\\Version One\\DbScanner\\ViewBatch", "Width", 1178);
			this.Height = SyriRia.RegEdit.GetSetting ("HKEY_CURRENT_USER\\Software\\Version One\\DbScanner\\ViewBatch", "Height", 788);
			FormWindowState state = (FormWindowState)SyriRia.RegEdit.GetSetting ("HKEY_CURRENT_USER\\Software\\Version One\\DbScanner\\ViewBatch", "State", 0);
			this.WindowState = state;			
			this.stbMain.Panels[0].Text = m_runningEvn;           
			splitContainer1.SplitterDistance = this.splitContainer1.Width / 2;

			isNewDoc = true;

			// The order matters here. LoadData sets batch and document, ProcessImageViewer opens
			// page 1 and may check tbiFrontAndBack, and only then are the toggle states read into
			// m_isToggle and m_isFrontBack. Because of that, a page with a back image leads to
			// ShowDualPage(true) below.
			LoadData(batchIndex, documentIndex);

			UpdateParentBatches();

			this.InitializationImageViewerAttributes(this.imvFront);
			this.InitializationImageViewerAttributes(this.imvBack);
			this.ProcessImageViewer();
			this.InitializeToolbar();
			UpdateButtonState();
			m_isToggle = GetStateButtonCheckedState("tbiToggle");
			m_isFrontBack = GetStateButtonCheckedState("tbiFrontAndBack");
         
			// Moving pages to the previous document is offered only in Document view mode, and
			// only when the current document has at least one page.
			if (this.viewImageMode == Helpers.ViewImageMode.Document && this.document != null && this.document.Pages.Count > 0)
			{
				this.tbmMain.Tools["tbiRelegateToPreDoc"].SharedProps.Enabled = true;
			}
			else
			{
				this.tbmMain.Tools["tbiRelegateToPreDoc"].SharedProps.Enabled = false;
			}

			// tbiValidate is hidden when there is no document or its destination is Indeterminate,
			// unless the tool is image review. In every other case it is shown when IsValidated is
			// set or the tool is image review.
			if ((this.document == null || this.document.DestinationType == Helpers.DestinationType.Indeterminate) && this.toolName != "tbiImageReview" )
			{
				this.tbmMain.Tools["tbiValidate"].SharedProps.Visible = false;
			}
			else
			{
				this.tbmMain.Tools["tbiValidate"].SharedProps.Visible = this.IsValidated || this.toolName == "tbiImageReview";
			}
			// The lookup tool is shown only when the profile destination is not DbCapture and the
			// form is not in image review.
			if (this.batch.Profile.Destination != Helpers.DestinationType.DbCapture)
			{ 
				this.tbmMain.Tools["tbiExecuteLookup"].SharedProps.Visible = this.toolName != "tbiImageReview";
			}
			else
			{
				this.tbmMain.Tools["tbiExecuteLookup"].SharedProps.Visible = false;
			}
			this.BatchStateEnable();
			// Image review hides every docked panel. The other modes show them and put the cursor
			// in the DefaultValue cell of the grid's first row.
			if (this.toolName == "tbiImageReview")
			{
				this.ultraDockManager1.HideAll();
			}
			else
			{
				this.ultraDockManager1.ShowAll();
				this.gvwTableDetail.Focus();
				if (this.gvwTableDetail.Rows.Count > 0)
				{
					gvwTableDetail.ActiveCell = gvwTableDetail.Rows[0].Cells["DefaultValue"];
				}
			}
			if (this.m_isFrontBack)
			{
				this.ShowDualPage(true);
			}
			this.CheckAutoLookup();

		}

		#region LoadGrid
		/// <summary>
		/// Both indexes are 1-based, so LoadData(1, 1) selects batches[0].Documents[0]. A batch
		/// with no documents leaves document null and _pageCount at 0. displayBatchIdx is 0-based.
		/// It is reset to this batch when it is still -1 or when it points to a batch with a
		/// different Id. ConnectDbArchive is called only for destinations other than DbCapture.
		/// ParentBatch is set before BuildGrid receives the document, which may be null.
		/// </summary>
		private void LoadData(int loadBatchIndex, int loadDocumentIndex)
		{
            this.batch = this.batches[loadBatchIndex - 1];
			if (batch.Documents.Count > 0)
			{
				this.document = this.batch.Documents[loadDocumentIndex - 1];
				this._pageCount = this.document.Pages.Count;
			}
			else
			{
				this.document = null;
				this._pageCount = 0;
			}

            if (displayBatchIdx == -1 || this.batches[displayBatchIdx].Id != this.batch.Id)
                displayBatchIdx = loadBatchIndex - 1;

			if (this.batch.Profile.Destination != Helpers.DestinationType.DbCapture)
				ConnectDbArchive();
			if (document != null)
				document.ParentBatch = this.batch;
			this.BuildGrid(document);
		}
		#endregion

		private void frmViewBatch_FormClosed(object sender, FormClosedEventArgs e)
		{
      }
		#endregion
      
		 #region Toolbar
		/// <summary>
		/// Initializes the toolbar and buttons on load of the form.
		/// </summary>
		private void InitializeToolbar()
		{
         
			// The zoom mode tool is always hidden. The toggle tools are disabled when the current
			// image has no back file, and Fit Page starts out checked.
			this.tbmMain.Tools["tbcZoomMode"].SharedProps.Visible = false;
			if (this._scanImage.BackFileName == string.Empty)
			{
				this.tbmMain.Tools["tbiToggle"].SharedProps.Enabled		   = false;
				this.tbmMain.Tools["mniTogglePage"].SharedProps.Enabled	   = false;
			}
			SetStateButtonChecked(new string[] { "tbiFitPage", "mniFitAll" },   true);
		}
		#endregion
		#region Image Processing
		/// <summary>
		/// Always starts at page 1 of the current document. The front path is batchDir\batch
		/// name\FrontFileName, and the back path is built the same way only when BackFileName is
		/// not empty. In that case the front/back tools are checked and given the duplex icon. If
		/// no back path is set, the back panel collapses and its viewer is hidden. Each viewer
		/// takes the rotation stored for its side. The action buttons are enabled only when a page
		/// exists; a document with no pages goes to ClearImage instead.
		/// </summary>
		private void ProcessImageViewer()
		{
			#region ShowThumbnails
			try
			{
				this._pageCount = this.document.Pages.Count;
				if (this._pageCount > 0)
				{
					this._pageIndex = 1;
					this.page = this.document.Pages[this._pageIndex - 1];
					this._scanImage = this.page.ScanImage;
					this._frontName = this.batchDir + "\\" + this.batch.Name + "\\" + this._scanImage.FrontFileName;
					if (_scanImage.BackFileName != string.Empty)
					{
						SetStateButtonChecked(new string[] { "tbiFrontAndBack", "mniViewPageFrontBack" },   true);
						StateButtonTool thisButton = this.tbmMain.Tools["tbiFrontAndBack"] as StateButtonTool;
						StateButtonTool subButton = this.tbmMain.Tools["mniViewPageFrontBack"] as StateButtonTool;
						if (thisButton != null && subButton != null)
						{
							thisButton.SharedProps.AppearancesLarge.Appearance.Image = Resources.duplex_doc_one_or_both_sides24_2;
							subButton.SharedProps.AppearancesSmall.Appearance.Image = Resources.duplex_doc_one_or_both_sides24_2;
						}
						this._backName  = this.batchDir + "\\" + this.batch.Name + "\\" + this._scanImage.BackFileName;
					}
					else
					{
						SetStateButtonChecked(new string[] { "tbiFrontAndBack", "mniViewPageFrontBack" },   false);
					}
					imvFront.CloseImage();
					imvBack.CloseImage();

					if (!string.IsNullOrEmpty(_frontName))
					{
						imvFront.FileName = _frontName;						
					}
					else
					{
						this.imvFront.Visible = false;
					}
					if (!string.IsNullOrEmpty(_backName))
					{
						imvBack.FileName = _backName;
						
					}
					else
					{
						this.splitContainer1.Panel2Collapsed = true;
						this.imvBack.Visible = false;
					}

					imvFront.RefreshImage();
					imvFront.Rotation = this.GetRotationEnumValue(_scanImage.FrontRotation);

					imvFront.BandingMode = DbImageViewer.uctlImageViewer.BandingEnums.None;		
					
					imvBack.Rotation = this.GetRotationEnumValue(_scanImage.BackRotation);
					imvBack.RefreshImage();
					imvBack.BandingMode = DbImageViewer.uctlImageViewer.BandingEnums.None;
					this.EnableActionButton(true);
				}
				else
				{
					this.ClearImage();
				}
				this.UpdateNextPrevious();				
				this.UpdateWindowCaption();
				this.UpdateStatusbar();
			}
			catch (Exception)
			{
			}
			#endregion
		}
		/// <summary>
		/// Empties both viewers, resets their rotation, clears page and disables the action
		/// buttons. Because page is now null, UpdateWindowCaption falls through to its
		/// document-only branch and shows page 0 of 0.
		/// </summary>
		private void ClearImage()
		{
			#region ClearImage
			imvFront.CloseImage();
			imvBack.CloseImage();
			imvFront.FileName    = "";
			imvFront.Rotation    = DbImageViewer.uctlImageViewer.RotationEnums.None;
			imvFront.RefreshImage();
			this.imvBack.FileName = "";
			this.imvBack.Rotation    = DbImageViewer.uctlImageViewer.RotationEnums.None;
			this.imvBack.RefreshImage();
			this.page = null;
			this.EnableActionButton(false);
			#endregion
		}
		/// <summary>
		/// Switches the image action tools on or off together. The toggle and front/back tools are
		/// disabled whatever the argument is. Relegate is enabled only in Document view mode when
		/// the document has pages.
		/// </summary>
		private void EnableActionButton(bool enable)
		{
			#region EnableActionButtons
			this.tbmMain.Tools["tbiPrint"].SharedProps.Enabled         = enable;			
			this.tbmMain.Tools["tbiZoomIn"].SharedProps.Enabled        = enable;
			this.tbmMain.Tools["tbiZoomOut"].SharedProps.Enabled       = enable;
			this.tbmMain.Tools["tbiZoom100"].SharedProps.Enabled       = enable;
			this.tbmMain.Tools["tbiFitWidth"].SharedProps.Enabled      = enable;
			this.tbmMain.Tools["tbiFitPage"].SharedProps.Enabled	   = enable;
			this.tbmMain.Tools["tbiToggle"].SharedProps.Enabled		   = false;
			this.tbmMain.Tools["tbiFrontAndBack"].SharedProps.Enabled	   = false;
			this.tbmMain.Tools["tbiRotateLeft"].SharedProps.Enabled    = enable;
			this.tbmMain.Tools["tbiRotateRight"].SharedProps.Enabled	= enable;
			this.tbmMain.Tools["tbiRescan"].SharedProps.Enabled	   = enable;
			this.tbmMain.Tools["tbiConvertToDocument"].SharedProps.Enabled = enable;
			if (this.viewImageMode == Helpers.ViewImageMode.Document && this.document != null && this.document.Pages.Count > 0)
			{
				this.tbmMain.Tools["tbiRelegateToPreDoc"].SharedProps.Enabled = enable;
			}
			else
			{
				this.tbmMain.Tools["tbiRelegateToPreDoc"].SharedProps.Enabled = false;
			}
			
			this.tbmMain.Tools["tbiDelete"].SharedProps.Enabled        = enable;
			#endregion
		}

		private void UpdateStatusbar()
		{
			#region UpdateStatusBar
			// Status panel 1 shows the document name and its verification code, built from
			// localized labels; panel 0 holds the environment text that Shown sets.
			if (this.document != null)
			{
				stbMain.Panels[1].Text = COA.Globalization.MessageFactory.GetString("TreeView_DocumentName") + ":" + document.Name + " "+ COA.Globalization.MessageFactory.GetString("Status") + ":" + document.GetDocVerificationCode();
			}
			else
			{
				stbMain.Panels[1].Text = "";
			}
			#endregion
		}
		/// <summary>
		/// Sets high-quality interpolation and a yellow note background on a viewer, redraws it,
		/// and then updates the button state.
		/// </summary>
		private void InitializationImageViewerAttributes(DbImageViewer.uctlImageViewer imageViewer)
		{
			#region InitializationImageViewerAttributes

			imageViewer.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
			imageViewer.NoteBackColor = System.Drawing.Color.Yellow;
			imageViewer.RefreshImage();
			UpdateButtonState();
         #endregion
		}
		/// <summary>
		/// Removes the thumbnail that goes with an image: C:\b\pg1.tif maps to C:\b\pg1.thm. Any
		/// exception during the delete is caught here.
		/// </summary>
		private void DeleteThumbnail(string fileName)
		{
			string thumbFileName;
			
			thumbFileName = Path.Combine(Path.GetDirectoryName(fileName), Path.GetFileNameWithoutExtension(fileName)) + ".thm";
			try
			{
			System.IO.File.Delete(thumbFileName);
			}
			catch (Exception ex)
			{
			}
		}

		/// <summary>
		/// Appends one entry per page, named pg1.tif up to pg{_pageCount}.tif, each with an empty
		/// back name. With _pageCount 3 it adds pg1.tif, pg2.tif and pg3.tif.
		/// </summary>
		private void CreatePageList()
		{
			for (int idx = 1; idx <= this._pageCount; idx++)
			{
				ScanImage obj = new ScanImage();
				obj.FrontFileName = "pg" + idx + ".tif";
				obj.BackFileName = "";
				_pageList.Add(obj);
			}
		}
		#endregion
		/// <summary>
		/// Converts the image rotation integer values to the image viewer rotation enum. 
		/// </summary>
		/// <param name="rotationValue">The integer value.</param>
		/// <returns>The rotation enum value.</returns>
		private DbImageViewer.uctlImageViewer.RotationEnums GetRotationEnumValue(int rotationValue)
		{
			#region GetRotationEnumValue
			// The stored value counts clockwise quarter turns: 0 gives None, 1 Right90, 2
			// Right180, 3 Right270. Any other value falls back to None.
			DbImageViewer.uctlImageViewer.RotationEnums ret = DbImageViewer.uctlImageViewer.RotationEnums.None;		
			switch (rotationValue)
			{
				case 0:
					ret = DbImageViewer.uctlImageViewer.RotationEnums.None;
					break;
				case 1:
					ret = DbImageViewer.uctlImageViewer.RotationEnums.Right90;			   
					break;
				case 2:
					ret = DbImageViewer.uctlImageViewer.RotationEnums.Right180;			
					break;
				case 3:
					ret = DbImageViewer.uctlImageViewer.RotationEnums.Right270;
					break;
				default:
					break;
			}
			return ret;
			#endregion
		}
		/// <summary>
		/// Image review and view are chosen by toolName, while tag validation and page count
		/// adjustment are chosen by ToolbarName. A name that matches none of them gives "???".
		/// </summary>
		private string GetViewModeText()
		{
			if(this.toolName == "tbiImageReview")
			{
				return COA.Globalization.MessageFactory.GetString("IR_Mode_Image_Review","Image Review");

			}
			else if( this.toolName == "tbiViewImage")
			{
				return COA.Globalization.MessageFactory.GetString("IR_Mode_View","View");
			}
			else if(this.ToolbarName == "tbiTagValidation")
			{
				return COA.Globalization.MessageFactory.GetString("IR_Mode_Tag_Validation","Tag Validation");
			}

			else if( this.ToolbarName == "tbiAdjustDocumentPageCount")
			{
				return COA.Globalization.MessageFactory.GetString("IR_Mode_Adjust_DPC","Adjust Page Count");
			}
			else
			{
				return "???";
			}
		}
		#region Externals
		/// <summary>
		/// Updates the captioon of the form.
		/// </summary>
		private void UpdateWindowCaption()
		{

			#region UpdateWindowCaption
			// Returns without changing the caption unless both the front/back tool and the toggle
			// tool are StateButtonTools.
			StateButtonTool thisButton = this.tbmMain.Tools["tbiFrontAndBack"] as StateButtonTool;
			StateButtonTool subButton = this.tbmMain.Tools["tbiToggle"] as StateButtonTool;
			if (thisButton == null || subButton == null)
			{
				return;
			}

			// Every caption format receives the same five arguments: batch name, document name,
			// page number, page count and view mode text. Only the format key changes between
			// cases.
			if (this.batches.Count == 1 && this.batches[0].Documents.Count == 1 && this.batches[0].Documents[0].Pages.Count == 1)
			{
				this.Text = string.Format(COA.Globalization.MessageFactory.GetString("DisplayForm_Document_View_Page_Single"),
							this.batch.Name,
							this.document.Name,
							this._pageIndex,
							this._pageCount,
							this.GetViewModeText());
			}
			else if (this.page != null)
			{
				// In front/back mode, a page that has a back image also opens the back panel and
				// shows its viewer.
				if (thisButton.Checked)
				{
					if (!string.IsNullOrEmpty(_scanImage.BackFileName))
					{
						this.splitContainer1.Panel2Collapsed = false;
						this.imvBack.Visible = true;
						this.Text = string.Format(COA.Globalization.MessageFactory.GetString("DisplayForm_Document_Viewer_Page_Front_Back"),
                           this.batch.Name,
							this.document.Name,
							this._pageIndex,
							this._pageCount,
							this.GetViewModeText());
					}
					else
					{
						this.Text = string.Format(COA.Globalization.MessageFactory.GetString("DisplayForm_Document_Viewer_Page"),
							this.batch.Name,
							this.document.Name,
							this._pageIndex,
							this._pageCount,
							this.GetViewModeText());
					}
				}
				else
				{
					// In single-side mode, the toggle tool's Checked state decides whether the
					// caption names the back or the front. The toggle is enabled only when the
					// page has a back image.
					if (!string.IsNullOrEmpty(_scanImage.BackFileName))
					{
						if (subButton.Checked)
						{
							this.Text = string.Format(COA.Globalization.MessageFactory.GetString("DisplayForm_Document_Viewer_Page_Back"),
							this.batch.Name,
							this.document.Name,
							this._pageIndex,
							this._pageCount,
							this.GetViewModeText());
						}
						else
						{
							this.Text = string.Format(COA.Globalization.MessageFactory.GetString("DisplayForm_Document_Viewer_Page_Front"),
							this.batch.Name,
							this.document.Name,
							this._pageIndex,
							this._pageCount,
							this.GetViewModeText());
						}
						subButton.SharedProps.Enabled = true;
					}
					else
					{
						this.Text = string.Format(COA.Globalization.MessageFactory.GetString("DisplayForm_Document_Viewer_Page"),
							this.batch.Name,
							this.document.Name,
							this._pageIndex,
							this._pageCount,
							this.GetViewModeText());
						subButton.SharedProps.Enabled = false;
					}
				}

			}
			else if (this.document != null)
			{
				// A document with no displayed page is shown as page 0 of 0.
				this.Text = string.Format(COA.Globalization.MessageFactory.GetString("DisplayForm_Document_Viewer_Page"), this.batch.Name, this.document.Name, 0, 0, this.GetViewModeText());
				subButton.SharedProps.Enabled = false;
			}
			else
			{
				this.Text = string.Format(COA.Globalization.MessageFactory.GetString("DisplayForm_Document_Viewer_Page"), batch.Name, "", 0, 0, this.GetViewModeText());
			}
			#endregion
		}

		/// <summary>
		/// Reads a comma-separated listing of page images. A missing file only shows an information
		/// message.
		/// </summary>
		private void OpenFile(string fileName)
		{
			#region OpenFile
			if (!File.Exists(fileName))
			{
				MessageBoxEx.ShowInformationMessage(string.Format(MessageFactory.GetString("Unable_Find_Image"), fileName), ConstantData.ApplicationName);
				return;
			}
			
			try
			{ 
				StreamReader sr = new StreamReader(fileName);
				// The first line is read and skipped as a header; an empty file stops here.
				string s = sr.ReadLine();
				//
				// Parse the csv-string to display
				//
				if (s==null)
					return;

				string frontFilename;
				string backFilename;
				// Get all records
				while (true)
				{
					 s = sr.ReadLine();
					if (s==null)
						break;

					ScanImage sImage = new ScanImage();
					string[] arrCol;
					// Column 0 holds the quoted front file name and column 2 the quoted back file
					// name. Columns 1 and 3 are passed through Convert.ToInt32 only when they are
					// not empty. A non-numeric value there, or a line with fewer than four
					// columns, throws and ends the read in the catch below.
					arrCol = s.Split(new char[] {','});

					frontFilename = arrCol[0].Substring(arrCol[0].IndexOf("\"",  System.StringComparison.Ordinal)+1, arrCol[0].LastIndexOf("\"",  System.StringComparison.Ordinal) - 1);
					if (arrCol[1] != string.Empty)
						Convert.ToInt32(arrCol[1]);
         
					backFilename = arrCol[2].Substring(arrCol[2].IndexOf("\"",  System.StringComparison.Ordinal)+1, arrCol[2].LastIndexOf("\"",  System.StringComparison.Ordinal) - 1);
					if (arrCol[3] != string.Empty)
						Convert.ToInt32(arrCol[3]);

					sImage.FrontFileName  = GlobalUtil.GetFileName(frontFilename);
					sImage.BackFileName  = GlobalUtil.GetFileName(backFilename);
					this._pageList.Add(sImage);
				}
				// The page count is the size of the whole list, which also includes any entries
				// added before this call.
				this._pageCount = this._pageList.Count;
				sr.Close();
			}
			catch (Exception ex)
			{
				// The error message is shown only when ExceptionHelper.ProcessException returns
				// true.
				if  (ExceptionHelper.ProcessException(ex, "Presentation"))
				{
					MessageBoxEx.ShowErrorMessage(string.Format(MessageFactory.GetString("Unable_Open"), fileName), ConstantData.ApplicationName);
				}
			}
			#endregion
		}

		#region Print
		/// <summary>
		/// Handles the printing of images.
		/// </summary>
		private void Print()
		{
			PrintClient();
		}
		/// <summary>
		/// Prints every front and back image of every batch; if there are none, nothing happens.
		/// Cancelling the print dialog stops here. The page counters are reset before the handler
		/// is attached. Because each call creates a new PrintDocument, handlers never pile up
		/// across calls.
		/// </summary>
		private void PrintClient()
		{
			try
			{
				_filePrints  = new List<string>();
				_filePrints = CollectFileName();

				if (_filePrints.Count > 0)
				{
					PrintDocument prdPrintDoc = new PrintDocument();
					PrintDialog thisPrintDialog = new PrintDialog();
					thisPrintDialog.Document = prdPrintDoc;

					DialogResult res = thisPrintDialog.ShowDialog();
					if (res != DialogResult.OK)
					{
						return;
					}
					
					Graphics gPrintGraphics = thisPrintDialog.PrinterSettings.CreateMeasurementGraphics();
					IntPtr printContext = gPrintGraphics.GetHdc();

					_totalPrintPages = _filePrints.Count;
					_currentPrintPage    = 0;

					prdPrintDoc.PrintPage += new PrintPageEventHandler(this.prdPrintDoc_PrintPage);

					prdPrintDoc.Print();
				}
			}
			catch (Exception ex)
			{
				MessageBoxEx.ShowErrorMessage(ex.Message, Application.ProductName);
			}
		}

		/// <summary>
		/// Paper size is in hundredths of an inch. Each call draws one image from _filePrints at
		/// the top-left corner, scaled by GetDimensions, and then advances the counter. With three
		/// files, HasMorePages is true after pages 1 and 2 and false after page 3.
		/// </summary>
		private void prdPrintDoc_PrintPage(object sender, PrintPageEventArgs e)
		{
			int iPageWidth, iPageHeight;
			iPageWidth		= e.PageSettings.PaperSize.Width;
			iPageHeight		= e.PageSettings.PaperSize.Height;

			Bitmap print_image = new Bitmap(_filePrints[_currentPrintPage]);
			Size thisSize = GetDimensions(iPageWidth, iPageHeight, ref print_image);
			e.Graphics.DrawImage(print_image, new Rectangle(0, 0,  thisSize.Width,  thisSize.Height), new Rectangle(0, 0, print_image.Width, print_image.Height), GraphicsUnit.Pixel);
			
			_currentPrintPage++;
			if (_currentPrintPage < _totalPrintPages)
			{
				e.HasMorePages = true;
			}
			else
			{
				e.HasMorePages = false;			
			}
			Thread.Sleep(2000);
		}

		#endregion

		/// <summary>
		/// Paths are built as the parent batch's Path, a backslash and the file name. The front
		/// image comes before the back one, and empty names are skipped.
		/// </summary>
		private List<string> CollectFileName()
		{
			List<string> collFileName = new List<string>();
			foreach (Batch bat in batches)
			{
				foreach (Document doc in bat.Documents)
				{
					foreach (Page page in doc.Pages)
					{
						if (page.ScanImage.FrontFileName != "")
							collFileName.Add(page.ParentDocument.ParentBatch.Path + @"\" + page.ScanImage.FrontFileName);
						if (page.ScanImage.BackFileName != "")
							collFileName.Add(page.ParentDocument.ParentBatch.Path + @"\" + page.ScanImage.BackFileName);
					}
				}
			}
			return collFileName;
		}

		/// <summary>
		/// Returns a size that fits inside the limits while keeping the aspect ratio; an image that
		/// already fits keeps its size. Fitting to the width is tried first. For a 1700 × 2200
		/// image on an 850 × 1100 page the ratio is 0.5, giving 850 × 1100. For 1000 × 3000, width
		/// fitting gives a height of 2550, which is too tall, so the height ratio 1100/3000 is used
		/// instead and gives 366 × 1100.
		/// </summary>
		private Size GetDimensions(int maxWidth, int maxHeight, ref Bitmap img)
		{
			int iHeight		= img.Height;
			int iWidth		= img.Width ;

			if (iHeight <= maxHeight && iWidth <= maxWidth)
				return new Size(iWidth, iHeight);

			float  ratio      = (float)maxWidth / (float)iWidth;

			if (iHeight * ratio <= maxHeight)
			{
				iHeight = (int)(iHeight * ratio);
				return  new Size(maxWidth, iHeight);
			}

			ratio      = (float)maxHeight / (float)iHeight;
			iWidth     = (int)(iWidth * ratio);
			return new Size(iWidth, maxHeight);
		}
		/// <summary>
		/// Sets the checked state of a number of state button tools.
		/// </summary>
		/// <param name="sbToolKey">The state button tool keys as a string array.</param>
		/// <param name="isChecked">The checked state to set the tools to.</param>
		private void SetStateButtonChecked(string[] sbToolKey, bool isChecked)
		{
			#region SetStateButtonChecked
			ToolbarsEventManager eventManager = this.tbmMain.EventManager;
			// Raise no ToolClick events while setting Checked, so setting a button state
			// from code does not run the tool's click logic again. Events are turned back on at
			// the end; an exception part way through would leave them off.
			eventManager.SetEnabled(ToolbarEventIds.ToolClick, false);
			foreach (string key in sbToolKey)
			{
				// Keys that do not resolve to a StateButtonTool are skipped.
				StateButtonTool tool = this.tbmMain.Tools[key] as StateButtonTool;
				if (tool != null)
				{
					tool.Checked = isChecked;
				}
			}
			eventManager.SetEnabled(ToolbarEventIds.ToolClick, true);
			#endregion
		}
		#region ZoomRotate
		/// <summary>
		/// The front is always rotated, but the back only while its viewer is visible. Each
		/// rotation is followed by SaveChanges.
		/// </summary>
		private void RotatePageLeft()
		{
			imvFront.Rotate(false);
			if (imvBack.Visible == true)
				imvBack.Rotate(false);
			this.SaveChanges();
		}

		private void RotatePageRight()
		{
			imvFront.Rotate(true);
			if (imvBack.Visible == true)
				imvBack.Rotate(true);
			this.SaveChanges();
		}

		/// <summary>
		/// Turns banding off, then zooms the front, and the back only if it is visible. The factors
		/// 1.25 and 0.8 are reciprocals (1.25 × 0.8 = 1). Afterwards every fit and 100% button is
		/// unchecked, because the scale is now free.
		/// </summary>
		private void ZoomIn()
		{
			imvFront.BandingMode = DbImageViewer.uctlImageViewer.BandingEnums.None;
			imvBack.BandingMode = DbImageViewer.uctlImageViewer.BandingEnums.None;
			
			imvFront.ZoomBy(1.25f);
			if (imvBack.Visible == true)
				imvBack.ZoomBy(1.25f);
			this.ResetZoomButton();
		}

		private void ZoomOut()
		{
			imvFront.BandingMode = DbImageViewer.uctlImageViewer.BandingEnums.None;
			imvBack.BandingMode = DbImageViewer.uctlImageViewer.BandingEnums.None;
			
			imvFront.ZoomBy(0.8f);
			if (imvBack.Visible == true)
				imvBack.ZoomBy(0.8f);
			this.ResetZoomButton();
		}

		/// <summary>
		/// Sets the scale to 1, unchecks the fit buttons and checks tbiZoom100.
		/// </summary>
		private void Zoom100()
		{
			this.ScaleImage(1);
			this.SetStateButtonChecked(new string[] {"tbiFitPage", "tbiFitWidth",  "mniFitWidth",  "mniFitAll"},   false);
			this.SetStateButtonChecked(new string[] {"tbiZoom100"},   true);
		}

		private void ResetZoomButton()
		{
			this.SetStateButtonChecked(new string[] {"tbiFitPage", "tbiFitWidth",  "mniFitWidth",  "mniFitAll",  "tbiZoom100",  "mniZoom100"},   false);
		}
		#endregion
		/// <summary>
		/// Sets the checked state of a state button tool based on a tool key and checked state.
		/// </summary>
		/// <param name="buttonKey">The state button tool key.</param>
		/// <param name="value">The checked state.</param>
		private void SetToolbarStateButtonCheckedState(string buttonKey, bool value)
		{
			#region SetToolbarStateButtonCheckedState
			StateButtonTool thisButton = this.tbmMain.Tools[buttonKey] as StateButtonTool;
			if (thisButton != null)
			{
				thisButton.Checked = value;
			}
			#endregion
		}
	}
	#endregion
}
