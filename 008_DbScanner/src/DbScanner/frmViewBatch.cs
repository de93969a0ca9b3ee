using System.Windows.Forms;
using System.ComponentModel;
using Infragistics.Win;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinSchedule;
using DBQuery.BusinessEntity;
using DBQuery.BusinessLogic;
using DbImageViewer;
using DbAcquire;
using DbCapCommon;

namespace DbScanner
{
    /// <summary>
    /// Tác vụ xử lý khi nhấn các nút trên menu toolstrip
    /// 1- Delete tài liệu tại cửa sổ Display
    /// 2- Delete tài liệu thuộc nhóm Pkg hệ thống đang chọn
    /// 3- Delete Page trang tại cửa số Display ( local file )
    /// 4- Save  : Save những hình  ( local file )
    /// 5- Import : Import hình từng Page
    /// 6- Scan   : Scan hình từng Page
    /// 7- SavePkg: Lưu lại Pkg xuống Server ( cho vào queue verify)
    /// Lưu ý : 
    /// Cái RegisterForm là cầu nối giữa frmDBCapMain và frmDocType : 
    /// public delegate void RegisterForm( object sender, object data, EventArgsForm e );
    /// </summary>

    public partial class frmViewBatch : BaseForm
    {
        #region Controls

        private System.ComponentModel.IContainer components;
        private UltraToolbarsManager tbmMain;
        private UltraToolbarsDockArea _DisplayForm_Toolbars_Dock_Area_Left;
        private UltraToolbarsDockArea _DisplayForm_Toolbars_Dock_Area_Right;
        private UltraToolbarsDockArea _DisplayForm_Toolbars_Dock_Area_Top;
        private UltraToolbarsDockArea _DisplayForm_Toolbars_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinStatusBar.UltraStatusBar stbMain;
        private PageSetupDialog psdPreview;
        private UltraPanel upnImageContainer;
        private AutoHideControl _DisplayFormAutoHideControl;
        private UltraDockManager ultraDockManager1;
        private UnpinnedTabArea _DisplayFormUnpinnedTabAreaBottom;
        private UnpinnedTabArea _DisplayFormUnpinnedTabAreaTop;
        private UnpinnedTabArea _DisplayFormUnpinnedTabAreaRight;
        private UnpinnedTabArea _DisplayFormUnpinnedTabAreaLeft;
        private UltraPanel ultraPanel1;
        private WindowDockingArea windowDockingArea1;
        private DockableWindow dockableWindow1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtString;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtFloatingPoint;
        private Infragistics.Win.UltraWinEditors.UltraCurrencyEditor txtCurrency;
        private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor cboTime;
        private UltraCalendarCombo cboDate;
        private Infragistics.Win.UltraWinGrid.UltraGrid gvwTableDetail;
        private UltraButton btnOK;
        private UltraButton btnCancel;
        private DbImageAcquire dbImageAcquire1;
        private SplitContainer splitContainer1;
        private uctlImageViewer imvFront;
        private uctlImageViewer imvBack;

        #endregion

        #region Member variables


        /// <summary>
        /// Totals for the print job; _currentPrintPage below counts up toward _totalPrintPages.
        /// </summary>
        private int _totalPrintPages, _pageCount;
        private bool abort = false;
        private int _currentPrintPage;
        private bool m_isToggle = false;
        private bool m_isFrontBack = false;
      
        /// <summary>
        /// Starts false so a freshly opened form has no unsaved changes to prompt about on close.
        /// </summary>
        private bool isDirty = false;
        /// <summary>
        /// Starts true: the form counts as closed until a batch is opened in it.
        /// </summary>
        private bool isClosed = true;
        /// <summary>
        /// -1 means no batch is being displayed; any real index is zero or greater.
        /// </summary>
        private int displayBatchIdx = -1;
        /// <summary>
        /// Null until a capture profile is loaded, so code reading it must check for null first.
        /// </summary>
        private DbCapAdmin.ProfileData profileCapture = null;
        private string _localImageCacheDir = string.Empty;
        /// <summary>
        /// -1 means no blob type has been set yet.
        /// </summary>
        private int _blobType = -1;
        public frmMain mainForm;
        private int band;
        private bool _IsInEdit = false;
        /// <summary>
        /// Null until a document type is chosen.
        /// </summary>
        private DocumentType m_docType = null;
        public string ToolbarName; // cung cap danh sach Doc cho window docking area
        private Helpers.Ultils.SetScanWizardToolbarStatus dw;
        private Helpers.Ultils.UpdateScanProfileValue dx;
        private string batchDir;
        private bool isNewDoc=false;
        #endregion
        /// <summary>
        /// Release the resources
        /// </summary>
        /// <param name="disposing">True to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose( bool disposing )
        {
            // Guarded with the null check because a form whose designer added no components leaves
            // this field null; disposing it would throw on close.
            if ( disposing && components != null )
            {
                // Disposing the container releases every designer-created component registered in
                // it, so toolbars, dock manager and editors do not each need their own Dispose
                // call here.
                components.Dispose();
            }
            // Always reached, even when disposing is false, so the base form still frees its
            // window handle when called from the finalizer path.
            base.Dispose( disposing );
        }


    }
}
