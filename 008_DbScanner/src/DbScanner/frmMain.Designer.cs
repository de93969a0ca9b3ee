namespace DbScanner
{
  partial class frmMain
  {
    /// <summary>
    /// Designer variable used to keep track of non-visual components.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private Infragistics.Win.Misc.UltraPanel panelThumbnails;
    private Infragistics.Win.UltraWinListView.UltraListView lvwDetail;
    private Infragistics.Win.Misc.UltraPanel panelTagData;
    private Infragistics.Win.UltraWinListView.UltraListView lvTagData;
    private Infragistics.Win.Misc.UltraPanel panelDocuments;
    private Infragistics.Win.UltraWinGrid.UltraGrid gridMain;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _DocumentTypeForm_Toolbars_Dock_Area_Top;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager tbmMainToolbar;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _DocumentTypeForm_Toolbars_Dock_Area_Bottom;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _DocumentTypeForm_Toolbars_Dock_Area_Left;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _DocumentTypeForm_Toolbars_Dock_Area_Right;
    private Infragistics.Win.UltraWinStatusBar.UltraStatusBar statusBar;
    private Infragistics.Win.IGControls.IGContextMenu ctxThumbnailImages;
    private Infragistics.Win.IGControls.IGContextMenu ctxGrid;
    private Infragistics.Win.UltraWinDock.UltraDockManager ultraDockManager1;
    private Infragistics.Win.UltraWinDock.UnpinnedTabArea _frmMainUnpinnedTabAreaLeft;
    private Infragistics.Win.UltraWinDock.UnpinnedTabArea _frmMainUnpinnedTabAreaRight;
    private Infragistics.Win.UltraWinDock.UnpinnedTabArea _frmMainUnpinnedTabAreaTop;
    private Infragistics.Win.UltraWinDock.UnpinnedTabArea _frmMainUnpinnedTabAreaBottom;
    private Infragistics.Win.UltraWinDock.AutoHideControl _frmMainAutoHideControl;
    private Infragistics.Win.UltraWinDock.WindowDockingArea windowDockingArea3;
    private Infragistics.Win.UltraWinDock.DockableWindow dockableWindow3;
    private Infragistics.Win.UltraWinDock.DockableWindow dockableWindow2;
    private Infragistics.Win.UltraWinDock.DockableWindow dockableWindow1;
    private Infragistics.Win.UltraWinDock.WindowDockingArea windowDockingArea4;
    private Infragistics.Win.UltraWinDock.WindowDockingArea windowDockingArea2;
    private Infragistics.Win.UltraWinDock.WindowDockingArea windowDockingArea1;
    private Infragistics.Win.UltraWinDock.WindowDockingArea windowDockingArea6;
    private DbAcquire.DbImageAcquire dbImageAcquire1;

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn1 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("SubItemColumn 0");
        Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn2 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("FieldValue");
        Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn26 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Band 1");
        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn24 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name", 0);
        Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 1", -1);
        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn34 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Band 2");
        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn22 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ProfileID", 0);
        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn25 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ArchiveID", 1);
        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name", 2);
        Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand3 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 2", -1);
        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn27 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Band 3");
        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn29 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("BatchID", 0);
        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn28 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ProfileID", 1);
        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn30 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name", 2);
        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn31 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ScanDateTime", 3);
        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn32 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Status", 4);
        Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand4 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 3", -1);
        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Band 4");
        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn13 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("DocumentID", 0);
        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("BatchID", 1);
        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn23 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name", 2);
        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Status", 3);
        Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand5 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 4", -1);
        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn12 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("PageID", 0);
        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn17 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("DocumentID", 1);
        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn21 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name", 2);
        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn18 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Status", 3);
        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn20 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Icon", 4);
        Infragistics.Win.UltraWinGrid.ColScrollRegion colScrollRegion1 = new Infragistics.Win.UltraWinGrid.ColScrollRegion(791);
        Infragistics.Win.UltraWinGrid.ColScrollRegion colScrollRegion2 = new Infragistics.Win.UltraWinGrid.ColScrollRegion(-7);
        Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.OptionSet ProfileSettings = new Infragistics.Win.UltraWinToolbars.OptionSet("ProfileSettings");
        Infragistics.Win.UltraWinToolbars.UltraToolbar mnMainMenu = new Infragistics.Win.UltraWinToolbars.UltraToolbar("mnMainMenu");
        Infragistics.Win.UltraWinToolbars.PopupMenuTool mnFile = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("mnFile");
        Infragistics.Win.UltraWinToolbars.PopupMenuTool mnProcessingTasks = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("mnProcessingTasks");
        Infragistics.Win.UltraWinToolbars.PopupMenuTool mnConfiguration = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("mnConfiguration");
        Infragistics.Win.UltraWinToolbars.PopupMenuTool mnHelp = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("mnHelp");
        Infragistics.Win.UltraWinToolbars.UltraToolbar mainToolbar = new Infragistics.Win.UltraWinToolbars.UltraToolbar("mainToolbar");
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiServerConfiguration = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiServerConfiguration");
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiConfigureDocumentSets = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiConfigureDocumentSets");
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiConfigureScanProfiles = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiConfigureScanProfiles");
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiConfigureScanSource = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiConfigureScanSource");
        Infragistics.Win.UltraWinToolbars.PopupGalleryTool tbChangeEnv = new Infragistics.Win.UltraWinToolbars.PopupGalleryTool(" tbChangeEnv");
        Infragistics.Win.UltraWinToolbars.UltraToolbar batchToolbar = new Infragistics.Win.UltraWinToolbars.UltraToolbar("batchToolbar");
        Infragistics.Win.UltraWinToolbars.ComboBoxTool cboGroupBy = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("cboGroupBy");
        Infragistics.Win.UltraWinToolbars.StateButtonTool tbiThumbnailImages = new Infragistics.Win.UltraWinToolbars.StateButtonTool("tbiThumbnailImages", "");
        Infragistics.Win.UltraWinToolbars.ComboBoxTool cboThumbnailSize = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("cboThumbnailSize");
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiRefreshBatches = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiRefreshBatches");
        Infragistics.Win.UltraWinToolbars.StateButtonTool tbiDocumentTagData = new Infragistics.Win.UltraWinToolbars.StateButtonTool("tbiDocumentTagData", "");
        Infragistics.Win.UltraWinToolbars.StateButtonTool tbiOnlyDisplayFrontPage = new Infragistics.Win.UltraWinToolbars.StateButtonTool("tbiOnlyDisplayFrontPage", "");
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiRenameBatch = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiRenameBatch");
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiDeleteBatch = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiDeleteBatch");
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiViewBatchReport = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiViewBatchReport");
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiAppendToBatch = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiAppendToBatch");
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiSecureCurrentBatch = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiSecureCurrentBatch");
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiAccessCurrentBatch = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiAccessCurrentBatch");
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiAddPage = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiAddPage");
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiRenameDocument = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiRenameDocument");
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiDeleteDocument = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiDeleteDocument");
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiAdjustNumberOfPages = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiAdjustNumberOfPages");
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiRelegateToPreviousDocument = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiRelegateToPreviousDocument");
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiDeletePage = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiDeletePage");
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiDeleteSide = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiDeleteSide");
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiCutPage = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiCutPage");
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiPastePage = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiPastePage");
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiConvertToDocument = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiConvertToDocument");
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiConvertToBatchHeader = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiConvertToBatchHeader");
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiViewImage = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiViewImage");
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiRescanPage = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiRescanPage");
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiInvalidateImage = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiInvalidateImage");
        Infragistics.Win.UltraWinToolbars.UltraToolbar tbmScanWizardToolbar = new Infragistics.Win.UltraWinToolbars.UltraToolbar("tbmScanWizardToolbar");
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiScanProperties = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiScanProperties");
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiDefaultTagSetting = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiDefaultTagSetting");
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiDocumentPageCountEntry = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiDocumentPageCountEntry");
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiScanImage = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiScanImage");
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiAdjustDocumentPageCount = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiAdjustDocumentPageCount");
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiImageReview = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiImageReview");
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiTagValidation = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiTagValidation");
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiExport = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiExport");
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiExportDeferred = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiExportDeferred");
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiUndo = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiUndo");
        Infragistics.Win.UltraWinToolbars.UltraToolbar activeSourceToolbar = new Infragistics.Win.UltraWinToolbars.UltraToolbar("activeSourceToolbar");
        Infragistics.Win.UltraWinToolbars.StateButtonTool tbiActiveScanSource1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("tbiActiveScanSource1", "");
        Infragistics.Win.UltraWinToolbars.ComboBoxTool cboScanSources1 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("cboScanSources1");
        Infragistics.Win.UltraWinToolbars.StateButtonTool tbiActiveScanSource2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("tbiActiveScanSource2", "");
        Infragistics.Win.UltraWinToolbars.ComboBoxTool cboScanSources2 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("cboScanSources2");
        Infragistics.Win.UltraWinToolbars.UltraToolbar tbmOneClickToolbar = new Infragistics.Win.UltraWinToolbars.UltraToolbar("tbmOneClickToolbar");
        Infragistics.Win.UltraWinToolbars.PopupMenuTool mnFile2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("mnFile");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniRefreshBatches = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniRefreshBatches");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniSecureBatches = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniSecureBatches");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniExit = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniExit");
        Infragistics.Win.UltraWinToolbars.PopupMenuTool mnProcessingTasks2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("mnProcessingTasks");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniSelectScanSourceAndProfile = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniSelectScanSourceAndProfile");
        Infragistics.Win.UltraWinToolbars.PopupMenuTool mnHelp2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("mnHelp");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniAbout = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniAbout");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniHelpContents = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniHelpContents");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniCurrentStatus = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniCurrentStatus");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniChangePassword = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniChangePassword");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniChangeEnvironment = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniChangeEnvironment");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniChangeUser = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniChangeUser");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniChangeLanguage = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniChangeLanguage");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniEnterSupportMode = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniEnterSupportMode");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniResetToolbars = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniResetToolbars");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniExit2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniExit");
        Infragistics.Win.Appearance appearance67 = new Infragistics.Win.Appearance();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
        Infragistics.Win.UltraWinToolbars.ButtonTool mniAbout2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniAbout");
        Infragistics.Win.Appearance appearance69 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.ButtonTool mniChangePassword2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniChangePassword");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniChangeEnvironment2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniChangeEnvironment");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniChangeLanguage2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniChangeLanguage");
        Infragistics.Win.UltraWinToolbars.PopupMenuTool mnConfiguration1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("mnConfiguration");
        Infragistics.Win.UltraWinToolbars.PopupGalleryTool mnConfigureDbScanner = new Infragistics.Win.UltraWinToolbars.PopupGalleryTool("mnConfigureDbScanner");
        Infragistics.Win.UltraWinToolbars.PopupGalleryTool mnConfigureScanProfiles = new Infragistics.Win.UltraWinToolbars.PopupGalleryTool("mnConfigureScanProfiles");
        Infragistics.Win.UltraWinToolbars.PopupGalleryTool mnConfigureImageSource = new Infragistics.Win.UltraWinToolbars.PopupGalleryTool("mnConfigureImageSources ");
        Infragistics.Win.UltraWinToolbars.PopupGalleryTool mniConfigureDocumentSets = new Infragistics.Win.UltraWinToolbars.PopupGalleryTool("mniConfigureDocumentSets");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniDeleteStaleLocks1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniDeleteStaleLocks");
        Infragistics.Win.UltraWinToolbars.StateButtonTool mniDisplayTagData = new Infragistics.Win.UltraWinToolbars.StateButtonTool("mniDisplayTagData", "");
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiThumbnails = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiThumbnails");
        Infragistics.Win.UltraWinToolbars.PopupMenuTool tbiArrangeIconsBy = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("tbiArrangeIconsBy");
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiAbortScan = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiAbortScan");
        Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiRefreshBatches2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiRefreshBatches");
        Infragistics.Win.Appearance appearance27b = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiSinglePage = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiSinglePage");
        Infragistics.Win.Appearance appearance73 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiProcessBatch = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiProcessBatch");
        Infragistics.Win.Appearance appearance74 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.LabelTool mniAutoValidate = new Infragistics.Win.UltraWinToolbars.LabelTool("mniAutoValidate");
        Infragistics.Win.UltraWinToolbars.LabelTool mniExport = new Infragistics.Win.UltraWinToolbars.LabelTool("mniExport");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniFileLocations = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniFileLocations");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniOptions = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniOptions");
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiImportBatch = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiImportBatch");
        Infragistics.Win.Appearance appearance75 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiViewBatch = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiViewBatch");
        Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.PopupGalleryTool mniAdjustExpectedDocuments = new Infragistics.Win.UltraWinToolbars.PopupGalleryTool("mniAdjustExpectedDocuments");
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiAdjustExpectedDocuments = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiAdjustExpectedDocuments");
        Infragistics.Win.Appearance appearance12b = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiMarkChecked = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiMarkChecked");
        Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.PopupGalleryTool mnScannerSetUp = new Infragistics.Win.UltraWinToolbars.PopupGalleryTool("mnScannerSetUp");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniScannerPageSetup1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniScannerPageSetup1");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniBarcode1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniBarcode1");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniStorageFormat1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniStorageFormat1");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniLoadScannerSettings1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniLoadScannerSettings1");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniSaveScannerSettings1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniSaveScannerSettings1");
        Infragistics.Win.UltraWinToolbars.PopupGalleryTool mniObtainImages = new Infragistics.Win.UltraWinToolbars.PopupGalleryTool("mniObtainImages");
        Infragistics.Win.UltraWinToolbars.StateButtonTool mniScanDocuments1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("mniScanDocuments", "");
        Infragistics.Win.UltraWinToolbars.StateButtonTool mniFileImport1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("mniFileImport ", "");
        Infragistics.Win.UltraWinToolbars.StateButtonTool mniScanDocuments2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("mniScanDocuments", "");
        Infragistics.Win.UltraWinToolbars.StateButtonTool mniFileImport2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("mniFileImport ", "");
        Infragistics.Win.UltraWinToolbars.PopupGalleryTool mnImageOptions = new Infragistics.Win.UltraWinToolbars.PopupGalleryTool("mnImageOptions ");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniDeskew1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniDeskew1");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniBlackBorderRemoval1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniBlackBorderRemoval1");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniDeshade1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniDeshade1");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniDespeckle1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniDespeckle1");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniEdgeEnhance1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniEdgeEnhance1");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniLineRemoval1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniLineRemoval1");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniStreakRemoval1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniStreakRemoval1");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniEnterSupportMode2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniEnterSupportMode");
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiAddBatch = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiAddBatch");
        Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiViewBatchReport2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiViewBatchReport");
        Infragistics.Win.Appearance appearance24b = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiAppendToBatch2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiAppendToBatch");
        Infragistics.Win.Appearance appearance13b = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiAddPage2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiAddPage");
        Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiMarkUnchecked = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiMarkUnchecked");
        Infragistics.Win.Appearance appearance91 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiValidateAuto = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiValidateAuto");
        Infragistics.Win.Appearance appearance92 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiValidateManual = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiValidateManual");
        Infragistics.Win.Appearance appearance93 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.PopupGalleryTool mnConfigureDbScanner2 = new Infragistics.Win.UltraWinToolbars.PopupGalleryTool("mnConfigureDbScanner");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniServerSetUp = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniServerSetUp");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniFileLocations2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniFileLocations");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniOptions2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniOptions");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniDbArchiveServerName = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniDbArchiveServerName");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniServerSetUp2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniServerSetUp");
        Infragistics.Win.UltraWinToolbars.PopupGalleryTool mnConfigureImageSource2 = new Infragistics.Win.UltraWinToolbars.PopupGalleryTool("mnConfigureImageSources ");
        Infragistics.Win.UltraWinToolbars.PopupMenuTool mnDefineSources = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("mnDefineSources");
        Infragistics.Win.UltraWinToolbars.PopupMenuTool mnAssignProfileToSource = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("mnAssignProfileToSource");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniManageSource2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniManageSource");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniDeskew2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniDeskew1");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniBlackBorderRemoval2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniBlackBorderRemoval1");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniDeshade2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniDeshade1");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniDespeckle2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniDespeckle1");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniEdgeEnhance2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniEdgeEnhance1");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniLineRemoval2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniLineRemoval1");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniStreakRemoval2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniStreakRemoval1");
        Infragistics.Win.UltraWinToolbars.PopupGalleryTool mnConfigureScanProfiles2 = new Infragistics.Win.UltraWinToolbars.PopupGalleryTool("mnConfigureScanProfiles");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniAddEditLocalScanProfile1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniAddEditLocalScanProfile");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniAddEditGlobalScanProfile1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniAddEditGlobalScanProfile");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniAddEditLocalScanProfile = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniAddEditLocalScanProfile");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniDeleteStaleLocks = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniDeleteStaleLocks");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniChangeUser2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniChangeUser");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniSelectInputSources = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniSelectInputSources");
        Infragistics.Win.UltraWinToolbars.PopupMenuTool mnProcessExistingDocuments = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("mnProcessExistingDocuments");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniCheckImageQuality1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniCheckImageQuality");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniValidateTagData = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniValidateTagData");
        Infragistics.Win.UltraWinToolbars.LabelTool mniExport1 = new Infragistics.Win.UltraWinToolbars.LabelTool("mniExport");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniManageDocumentsAndBatches = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniManageDocumentsAndBatches");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniCheckImageQuality2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniCheckImageQuality");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniValidateTagData2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniValidateTagData");
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiScanBatch = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiScanBatch");
        Infragistics.Win.UltraWinToolbars.PopupGalleryTool tbChangeEnv2 = new Infragistics.Win.UltraWinToolbars.PopupGalleryTool(" tbChangeEnv");
        Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance17b = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiCurrentStatus = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiCurrentStatus");
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiChangeEnvironment = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiChangeEnvironment");
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiChangeUser = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiChangeUser");
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiChangePassword = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiChangePassword");
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiChangeLanguage = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiChangeLanguage");
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiCurrentStatus2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiCurrentStatus");
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiChangeEnvironment2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiChangeEnvironment");
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiChangeUser2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiChangeUser");
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiChangePassword2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiChangePassword");
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiChangeLanguage2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiChangeLanguage");
        Infragistics.Win.UltraWinToolbars.ComboBoxTool cboScanSources2tbar = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("cboScanSources2");
        Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
        Infragistics.Win.ValueList valueList2 = new Infragistics.Win.ValueList(0);
        Infragistics.Win.UltraWinToolbars.ComboBoxTool cboScanSources1tbar = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("cboScanSources1");
        Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
        Infragistics.Win.ValueList valueList1 = new Infragistics.Win.ValueList(0);
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiServerConfiguration1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiServerConfiguration");
        Infragistics.Win.Appearance appearance18b = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiConfigureScanProfiles1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiConfigureScanProfiles");
        Infragistics.Win.Appearance appearance20b = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiConfigureDocumentSets1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiConfigureDocumentSets");
        Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiRenameBatch1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiRenameBatch");
        Infragistics.Win.Appearance appearance25b = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiDeleteBatch1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiDeleteBatch");
        Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiSecureCurrentBatch1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiSecureCurrentBatch");
        Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.StateButtonTool mniFileImportSource = new Infragistics.Win.UltraWinToolbars.StateButtonTool("mniFileImportSource", "");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniAddEditGlobalScanProfile = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniAddEditGlobalScanProfile");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniImportGlobalScanProfile = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniImportGlobalScanProfile");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniScanProfileDetails = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniScanProfileDetails");
        Infragistics.Win.UltraWinToolbars.StateButtonTool tbiScanDocuments = new Infragistics.Win.UltraWinToolbars.StateButtonTool("tbiScanDocuments", "");
        Infragistics.Win.Appearance appearance31tbar = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.StateButtonTool tbiFileImport = new Infragistics.Win.UltraWinToolbars.StateButtonTool("tbiFileImport", "");
        Infragistics.Win.Appearance appearance44 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiAccessCurrentBatch1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiAccessCurrentBatch");
        Infragistics.Win.Appearance appearance19b = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiRenameDocument1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiRenameDocument");
        Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiDeleteDocument1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiDeleteDocument");
        Infragistics.Win.Appearance appearance45 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiAdjustNumberOfPages1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiAdjustNumberOfPages");
        Infragistics.Win.Appearance appearance46 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiRelegateToPreviousDocument1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiRelegateToPreviousDocument");
        Infragistics.Win.Appearance appearance47 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiViewDocumentReport = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiViewDocumentReport");
        Infragistics.Win.Appearance appearance50 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiDeletePage1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiDeletePage");
        Infragistics.Win.Appearance appearance49 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiCutPage1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiCutPage");
        Infragistics.Win.Appearance appearance51 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiPastePage1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiPastePage");
        Infragistics.Win.Appearance appearance52 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiConvertToDocument1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiConvertToDocument");
        Infragistics.Win.Appearance appearance53 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiViewImage1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiViewImage");
        Infragistics.Win.Appearance appearance54 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiRescanPage1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiRescanPage");
        Infragistics.Win.Appearance appearance56 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiInvalidateImage1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiInvalidateImage");
        Infragistics.Win.Appearance appearance55 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiSwitchPageSides = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiSwitchPageSides");
        Infragistics.Win.Appearance appearance57 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.ComboBoxTool cboGroupBy1 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("cboGroupBy");
        Infragistics.Win.Appearance appearance58 = new Infragistics.Win.Appearance();
        Infragistics.Win.ValueList valueList3 = new Infragistics.Win.ValueList(0);
        Infragistics.Win.UltraWinToolbars.StateButtonTool tbiThumbnailImages1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("tbiThumbnailImages", "");
        Infragistics.Win.Appearance appearance80 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiOneClickProcessing = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiOneClickProcessing");
        Infragistics.Win.Appearance appearance82 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiStartScanWizard = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiStartScanWizard");
        Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.ButtonTool mniRefreshBatches1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniRefreshBatches");
        Infragistics.Win.Appearance appearance58tbar = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.ButtonTool mniSecureBatches1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniSecureBatches");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniCurrentStatus1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniCurrentStatus");
        Infragistics.Win.UltraWinToolbars.ComboBoxTool cboObtainImagesBy = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("cboObtainImagesBy");
        Infragistics.Win.Appearance appearance71 = new Infragistics.Win.Appearance();
        Infragistics.Win.ValueList valueList4 = new Infragistics.Win.ValueList(0);
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiConvertToBatchHeader1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiConvertToBatchHeader");
        Infragistics.Win.Appearance appearance61 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiProfile2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiProfile2");
        Infragistics.Win.Appearance appearance63 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.ComboBoxTool cboThumbnailSize1 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("cboThumbnailSize");
        Infragistics.Win.Appearance appearance66 = new Infragistics.Win.Appearance();
        Infragistics.Win.ValueList valueList11 = new Infragistics.Win.ValueList(0);
        Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ButtonTool1");
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiConfigureScanSource1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiConfigureScanSource");
        Infragistics.Win.Appearance appearance68 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.StateButtonTool tbiActiveScanSource1a = new Infragistics.Win.UltraWinToolbars.StateButtonTool("tbiActiveScanSource1", "");
        Infragistics.Win.Appearance appearance65 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.PopupMenuTool mniSelectImageSource1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("mniSelectImageSource1 ");
        Infragistics.Win.UltraWinToolbars.PopupMenuTool mniSelectImageSource2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("mniSelectImageSource2");
        Infragistics.Win.UltraWinToolbars.PopupMenuTool mnDefineSources1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("mnDefineSources");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniDefineSource1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniDefineSource1");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniDefineSource2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniDefineSource2");
        Infragistics.Win.UltraWinToolbars.PopupMenuTool mnAssignProfileToSource1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("mnAssignProfileToSource");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniAssignProfileToSource1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniAssignProfileToSource1");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniAssignProfileToSource2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniAssignProfileToSource2");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniDefineSource1tbar = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniDefineSource1");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniDefineSource2tbar = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniDefineSource2");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniAssignProfileToSource1tbar = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniAssignProfileToSource1");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniAssignProfileToSource2tbar = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniAssignProfileToSource2");
        Infragistics.Win.UltraWinToolbars.PopupMenuTool mnConfigureSource1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("mnConfigureSource1");
        Infragistics.Win.UltraWinToolbars.PopupMenuTool mnConfigureSource2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("mnConfigureSource2");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniScannerPageSetup2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniScannerPageSetup2");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniBarcode2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniBarcode2");
        Infragistics.Win.UltraWinToolbars.PopupMenuTool mnImageEnhancementOptions2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("mnImageEnhancementOptions2");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniDeskew2tbar = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniDeskew2");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniBlackBorderRemoval2tbar = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniBlackBorderRemoval2");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniDeshade2tbar = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniDeshade2");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniDespeckle2tbar = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniDespeckle2");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniEdgeEnhance2tbar = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniEdgeEnhance2");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniLineRemoval2tbar = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniLineRemoval2");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniStreakRemoval2tbar = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniStreakRemoval2");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniStorageFormat2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniStorageFormat2");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniLoadScannerSettings2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniLoadScannerSettings2");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniSaveScannerSettings2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniSaveScannerSettings2");
        Infragistics.Win.UltraWinToolbars.StateButtonTool mniDisplayTagData1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("mniDisplayTagData", "");
        Infragistics.Win.UltraWinToolbars.StateButtonTool tbiDocumentTagData1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("tbiDocumentTagData", "");
        Infragistics.Win.Appearance appearance70 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.StateButtonTool tbiActiveScanSource2a = new Infragistics.Win.UltraWinToolbars.StateButtonTool("tbiActiveScanSource2", "");
        Infragistics.Win.Appearance appearance72 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.ButtonTool mniDeskew2tbar1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniDeskew2");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniBlackBorderRemoval2tbar1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniBlackBorderRemoval2");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniDeshade2tbar1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniDeshade2");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniDespeckle2tbar1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniDespeckle2");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniEdgeEnhance2tbar1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniEdgeEnhance2");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniLineRemoval2tbar1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniLineRemoval2");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniStreakRemoval2tbar1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniStreakRemoval2");
        Infragistics.Win.UltraWinToolbars.PopupGalleryTool mniConfigureDocumentSets2 = new Infragistics.Win.UltraWinToolbars.PopupGalleryTool("mniConfigureDocumentSets");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniConfigLocalDocumentSet = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniConfigLocalDocumentSet");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniConfigGlobalDocumentSet = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniConfigGlobalDocumentSet");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniConfigLocalDocumentSet1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniConfigLocalDocumentSet");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniConfigGlobalDocumentSet1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniConfigGlobalDocumentSet");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniSelectScanSourceAndProfile1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniSelectScanSourceAndProfile");
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiFirstPageOfNewDocument = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiFirstPageOfNewDocument");
        Infragistics.Win.Appearance appearance62 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiDemoteDocumentHeader = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiDemoteDocumentHeader");
        Infragistics.Win.Appearance appearance112 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiDeleteSide1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiDeleteSide");
        Infragistics.Win.Appearance appearance110 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.StateButtonTool tbiOnlyDisplayFrontPage1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("tbiOnlyDisplayFrontPage", "");
        Infragistics.Win.Appearance appearance113 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiUndo1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiUndo");
        Infragistics.Win.Appearance appearance111 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance114 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.ButtonTool mniManageSource1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniManageSource");
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiImageReview1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiImageReview");
        Infragistics.Win.Appearance appearance71tbar = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance72tbar = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiScanImage1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiScanImage");
        Infragistics.Win.Appearance appearance76 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance77 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiDocumentPageCountEntry1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiDocumentPageCountEntry");
        Infragistics.Win.Appearance appearance78 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance79 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiDefaultTagSetting1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiDefaultTagSetting");
        Infragistics.Win.Appearance appearance94 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance95 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiScanProperties1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiScanProperties");
        Infragistics.Win.Appearance appearance102 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance103 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiAdjustDocumentPageCount1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiAdjustDocumentPageCount");
        Infragistics.Win.Appearance appearance104 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance105 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiTagValidation1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiTagValidation");
        Infragistics.Win.Appearance appearance106 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance107 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiExport1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiExport");
        Infragistics.Win.Appearance appearance108 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance109 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.ButtonTool mniResetToolbars1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniResetToolbars");
        Infragistics.Win.UltraWinToolbars.ButtonTool mniHelpContents1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniHelpContents");
        Infragistics.Win.UltraWinToolbars.ButtonTool tbiExportDeferred1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiExportDeferred");
        Infragistics.Win.Appearance appearance48tbar = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel1 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
        Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel2 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
        Infragistics.Win.UltraWinDock.DockAreaPane pnBatches = new Infragistics.Win.UltraWinDock.DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.DockedBottom, new System.Guid("eb34937c-797c-4bc9-a385-c21cc50e6b77"));
        Infragistics.Win.UltraWinDock.DockableControlPane pnThumbnails = new Infragistics.Win.UltraWinDock.DockableControlPane(new System.Guid("20b9b64f-1a4b-4ace-b663-f2bec59f14f5"), new System.Guid("f7d95f05-4598-4948-a5d7-07d9182daf5f"), 0, new System.Guid("eb34937c-797c-4bc9-a385-c21cc50e6b77"), 0);
        Infragistics.Win.UltraWinDock.DockAreaPane pnTagData = new Infragistics.Win.UltraWinDock.DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.DockedRight, new System.Guid("dc38720f-1de1-4f99-a321-81751a9364b1"));
        Infragistics.Win.UltraWinDock.DockableControlPane pnTagData1 = new Infragistics.Win.UltraWinDock.DockableControlPane(new System.Guid("a30958c7-9c15-4ae4-bdf4-f89dc58bc027"), new System.Guid("83f7b3a0-2277-4466-9b24-c4fea3ef892c"), 0, new System.Guid("dc38720f-1de1-4f99-a321-81751a9364b1"), 0);
        Infragistics.Win.UltraWinDock.DockAreaPane pnBatches1 = new Infragistics.Win.UltraWinDock.DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.DockedLeft, new System.Guid("7e9a7a9a-0409-44db-893b-a3ded51e9114"));
        Infragistics.Win.UltraWinDock.DockableControlPane pnBatch = new Infragistics.Win.UltraWinDock.DockableControlPane(new System.Guid("cff36c47-3e36-4562-825b-6cb8918df8b1"), System.Guid.Empty, -1, new System.Guid("7e9a7a9a-0409-44db-893b-a3ded51e9114"), -1);
        Infragistics.Win.UltraWinDock.DockAreaPane pnTagData2 = new Infragistics.Win.UltraWinDock.DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.Floating, new System.Guid("83f7b3a0-2277-4466-9b24-c4fea3ef892c"));
        Infragistics.Win.UltraWinDock.DockAreaPane pnThumbnails2 = new Infragistics.Win.UltraWinDock.DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.Floating, new System.Guid("f7d95f05-4598-4948-a5d7-07d9182daf5f"));
        this.panelThumbnails = new Infragistics.Win.Misc.UltraPanel();
        this.lvwDetail = new Infragistics.Win.UltraWinListView.UltraListView();
        this.panelTagData = new Infragistics.Win.Misc.UltraPanel();
        this.lvTagData = new Infragistics.Win.UltraWinListView.UltraListView();
        this.panelDocuments = new Infragistics.Win.Misc.UltraPanel();
        this.gridMain = new Infragistics.Win.UltraWinGrid.UltraGrid();
        this._DocumentTypeForm_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
        this.tbmMainToolbar = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
        this._DocumentTypeForm_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
        this._DocumentTypeForm_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
        this._DocumentTypeForm_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
        this.statusBar = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
        this.ctxThumbnailImages = new Infragistics.Win.IGControls.IGContextMenu();
        this.ctxGrid = new Infragistics.Win.IGControls.IGContextMenu();
        this.ultraDockManager1 = new Infragistics.Win.UltraWinDock.UltraDockManager(this.components);
        this._frmMainUnpinnedTabAreaLeft = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
        this._frmMainUnpinnedTabAreaRight = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
        this._frmMainUnpinnedTabAreaTop = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
        this._frmMainUnpinnedTabAreaBottom = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
        this._frmMainAutoHideControl = new Infragistics.Win.UltraWinDock.AutoHideControl();
        this.windowDockingArea3 = new Infragistics.Win.UltraWinDock.WindowDockingArea();
        this.dockableWindow3 = new Infragistics.Win.UltraWinDock.DockableWindow();
        this.dockableWindow2 = new Infragistics.Win.UltraWinDock.DockableWindow();
        this.dockableWindow1 = new Infragistics.Win.UltraWinDock.DockableWindow();
        this.windowDockingArea4 = new Infragistics.Win.UltraWinDock.WindowDockingArea();
        this.windowDockingArea2 = new Infragistics.Win.UltraWinDock.WindowDockingArea();
        this.windowDockingArea1 = new Infragistics.Win.UltraWinDock.WindowDockingArea();
        this.windowDockingArea6 = new Infragistics.Win.UltraWinDock.WindowDockingArea();
        this.dbImageAcquire1 = new DbAcquire.DbImageAcquire(this.components);
        this.panelThumbnails.ClientArea.SuspendLayout();
        this.panelThumbnails.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.lvwDetail)).BeginInit();
        this.panelTagData.ClientArea.SuspendLayout();
        this.panelTagData.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.lvTagData)).BeginInit();
        this.panelDocuments.ClientArea.SuspendLayout();
        this.panelDocuments.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.gridMain)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.tbmMainToolbar)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.ultraDockManager1)).BeginInit();
        this.windowDockingArea3.SuspendLayout();
        this.dockableWindow3.SuspendLayout();
        this.dockableWindow2.SuspendLayout();
        this.dockableWindow1.SuspendLayout();
        this.windowDockingArea4.SuspendLayout();
        this.windowDockingArea2.SuspendLayout();
        this.SuspendLayout();
        // 
        // panelThumbnails
        // 
        // 
        // panelThumbnails.ClientArea
        // 
        this.panelThumbnails.ClientArea.Controls.Add(this.lvwDetail);
        this.panelThumbnails.Location = new System.Drawing.Point(0, 18);
        this.panelThumbnails.Name = "panelThumbnails";
        this.panelThumbnails.Size = new System.Drawing.Size(1184, 199);
        this.panelThumbnails.TabIndex = 34;
        // 
        // lvwDetail
        // 
        this.lvwDetail.AllowDrop = true;
        this.lvwDetail.Dock = System.Windows.Forms.DockStyle.Fill;
        this.lvwDetail.Location = new System.Drawing.Point(0, 0);
        this.lvwDetail.Name = "lvwDetail";
        this.lvwDetail.Size = new System.Drawing.Size(1184, 199);
        ultraListViewSubItemColumn1.Key = "SubItemColumn 0";
        this.lvwDetail.SubItemColumns.AddRange(new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn[] {
            ultraListViewSubItemColumn1});
        this.lvwDetail.TabIndex = 2;
        this.lvwDetail.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.Thumbnails;
        this.lvwDetail.Visible = false;
        this.lvwDetail.DoubleClick += new System.EventHandler(this.lvwDetail_DoubleClick);
        this.lvwDetail.ItemSelectionChanged += new Infragistics.Win.UltraWinListView.ItemSelectionChangedEventHandler(this.lvwDetail_ItemSelectionChanged);
        this.lvwDetail.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvwDetail_MouseDown);
        // 
        // panelTagData
        // 
        // 
        // panelTagData.ClientArea
        // 
        this.panelTagData.ClientArea.Controls.Add(this.lvTagData);
        this.panelTagData.Location = new System.Drawing.Point(0, 18);
        this.panelTagData.Name = "panelTagData";
        this.panelTagData.Size = new System.Drawing.Size(386, 351);
        this.panelTagData.TabIndex = 30;
        // 
        // lvTagData
        // 
        this.lvTagData.AllowDrop = true;
        this.lvTagData.Dock = System.Windows.Forms.DockStyle.Fill;
        this.lvTagData.Location = new System.Drawing.Point(0, 0);
        this.lvTagData.MainColumn.Key = "FieldName";
        this.lvTagData.MainColumn.Text = "Field Name";
        this.lvTagData.Name = "lvTagData";
        this.lvTagData.Size = new System.Drawing.Size(386, 351);
        ultraListViewSubItemColumn2.Key = "FieldValue";
        ultraListViewSubItemColumn2.Text = "Field Value";
        this.lvTagData.SubItemColumns.AddRange(new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn[] {
            ultraListViewSubItemColumn2});
        this.lvTagData.TabIndex = 3;
        this.lvTagData.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.Details;
        this.lvTagData.ViewSettingsDetails.AutoFitColumns = Infragistics.Win.UltraWinListView.AutoFitColumns.ResizeAllColumns;
        this.lvTagData.ViewSettingsDetails.FullRowSelect = true;
        this.lvTagData.ViewSettingsDetails.ImageSize = new System.Drawing.Size(0, 0);
        this.lvTagData.Visible = false;
        // 
        // panelDocuments
        // 
        // 
        // panelDocuments.ClientArea
        // 
        this.panelDocuments.ClientArea.Controls.Add(this.gridMain);
        this.panelDocuments.Dock = System.Windows.Forms.DockStyle.Fill;
        this.panelDocuments.Location = new System.Drawing.Point(0, 18);
        this.panelDocuments.Name = "panelDocuments";
        this.panelDocuments.Size = new System.Drawing.Size(793, 351);
        this.panelDocuments.TabIndex = 32;
        // 
        // gridMain
        // 
        this.gridMain.AllowDrop = true;
        appearance7.BackColor = System.Drawing.SystemColors.Window;
        appearance7.BorderColor = System.Drawing.SystemColors.InactiveCaption;
        this.gridMain.DisplayLayout.Appearance = appearance7;
        this.gridMain.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
        ultraGridColumn26.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
        ultraGridColumn26.Header.VisiblePosition = 1;
        ultraGridColumn26.Width = 766;
        ultraGridColumn24.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
        ultraGridColumn24.CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
        ultraGridColumn24.Header.Caption = "Table Name";
        ultraGridColumn24.Header.VisiblePosition = 0;
        ultraGridColumn24.Width = 25;
        ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn26,
            ultraGridColumn24});
        ultraGridBand2.ColHeadersVisible = false;
        ultraGridColumn34.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
        ultraGridColumn34.Header.VisiblePosition = 3;
        ultraGridColumn34.Width = 343;
        ultraGridColumn22.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
        ultraGridColumn22.Header.VisiblePosition = 0;
        ultraGridColumn22.Hidden = true;
        ultraGridColumn22.Width = 368;
        ultraGridColumn25.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
        ultraGridColumn25.Header.VisiblePosition = 1;
        ultraGridColumn25.Hidden = true;
        ultraGridColumn25.Width = 66;
        ultraGridColumn8.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
        ultraGridColumn8.CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
        ultraGridColumn8.Header.Caption = "Profile Name";
        ultraGridColumn8.Header.VisiblePosition = 2;
        ultraGridColumn8.Width = 448;
        ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn34,
            ultraGridColumn22,
            ultraGridColumn25,
            ultraGridColumn8});
        ultraGridBand2.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
        ultraGridColumn27.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
        ultraGridColumn27.Header.VisiblePosition = 5;
        ultraGridColumn27.Width = 113;
        ultraGridColumn29.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
        ultraGridColumn29.Header.VisiblePosition = 0;
        ultraGridColumn29.Hidden = true;
        ultraGridColumn29.Width = 213;
        ultraGridColumn28.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
        ultraGridColumn28.Header.VisiblePosition = 1;
        ultraGridColumn28.Hidden = true;
        ultraGridColumn28.Width = 73;
        ultraGridColumn30.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
        ultraGridColumn30.CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
        ultraGridColumn30.Header.Caption = "Batch Name";
        ultraGridColumn30.Header.VisiblePosition = 2;
        ultraGridColumn30.Width = 177;
        ultraGridColumn31.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
        ultraGridColumn31.CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
        ultraGridColumn31.Header.Caption = "Scan Date/Time";
        ultraGridColumn31.Header.VisiblePosition = 3;
        ultraGridColumn31.Width = 501;
        ultraGridColumn32.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
        ultraGridColumn32.CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
        ultraGridColumn32.Header.VisiblePosition = 4;
        ultraGridColumn32.Hidden = true;
        ultraGridColumn32.Width = 201;
        ultraGridBand3.Columns.AddRange(new object[] {
            ultraGridColumn27,
            ultraGridColumn29,
            ultraGridColumn28,
            ultraGridColumn30,
            ultraGridColumn31,
            ultraGridColumn32});
        ultraGridBand4.ColHeadersVisible = false;
        ultraGridColumn9.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
        ultraGridColumn9.Header.VisiblePosition = 4;
        ultraGridColumn9.Width = 113;
        ultraGridColumn13.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
        ultraGridColumn13.Header.VisiblePosition = 0;
        ultraGridColumn13.Hidden = true;
        ultraGridColumn13.Width = 242;
        ultraGridColumn3.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
        ultraGridColumn3.Header.VisiblePosition = 1;
        ultraGridColumn3.Hidden = true;
        ultraGridColumn3.Width = 97;
        ultraGridColumn23.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
        ultraGridColumn23.Header.Caption = "Document Name";
        ultraGridColumn23.Header.VisiblePosition = 2;
        ultraGridColumn23.Width = 177;
        ultraGridColumn6.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
        ultraGridColumn6.CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
        ultraGridColumn6.Header.VisiblePosition = 3;
        ultraGridColumn6.Width = 501;
        ultraGridBand4.Columns.AddRange(new object[] {
            ultraGridColumn9,
            ultraGridColumn13,
            ultraGridColumn3,
            ultraGridColumn23,
            ultraGridColumn6});
        ultraGridColumn12.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
        ultraGridColumn12.Header.VisiblePosition = 0;
        ultraGridColumn12.Hidden = true;
        ultraGridColumn12.Width = 278;
        ultraGridColumn17.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
        ultraGridColumn17.Header.VisiblePosition = 1;
        ultraGridColumn17.Hidden = true;
        ultraGridColumn17.Width = 138;
        ultraGridColumn21.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
        ultraGridColumn21.CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
        ultraGridColumn21.Header.Caption = "Page Name";
        ultraGridColumn21.Header.VisiblePosition = 2;
        ultraGridColumn21.Width = 249;
        ultraGridColumn18.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
        ultraGridColumn18.CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
        ultraGridColumn18.Header.VisiblePosition = 4;
        ultraGridColumn18.Width = 202;
        ultraGridColumn20.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
        ultraGridColumn20.Header.Caption = "";
        ultraGridColumn20.Header.VisiblePosition = 3;
        ultraGridColumn20.Width = 340;
        ultraGridBand5.Columns.AddRange(new object[] {
            ultraGridColumn12,
            ultraGridColumn17,
            ultraGridColumn21,
            ultraGridColumn18,
            ultraGridColumn20});
        this.gridMain.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
        this.gridMain.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
        this.gridMain.DisplayLayout.BandsSerializer.Add(ultraGridBand3);
        this.gridMain.DisplayLayout.BandsSerializer.Add(ultraGridBand4);
        this.gridMain.DisplayLayout.BandsSerializer.Add(ultraGridBand5);
        this.gridMain.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
        this.gridMain.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
        this.gridMain.DisplayLayout.ColScrollRegions.Add(colScrollRegion1);
        this.gridMain.DisplayLayout.ColScrollRegions.Add(colScrollRegion2);
        appearance17.BackColor = System.Drawing.SystemColors.ActiveBorder;
        appearance17.BackColor2 = System.Drawing.SystemColors.ControlDark;
        appearance17.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
        appearance17.BorderColor = System.Drawing.SystemColors.Window;
        this.gridMain.DisplayLayout.GroupByBox.Appearance = appearance17;
        appearance13.ForeColor = System.Drawing.SystemColors.GrayText;
        this.gridMain.DisplayLayout.GroupByBox.BandLabelAppearance = appearance13;
        this.gridMain.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
        appearance24.BackColor = System.Drawing.SystemColors.ControlLightLight;
        appearance24.BackColor2 = System.Drawing.SystemColors.Control;
        appearance24.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
        appearance24.ForeColor = System.Drawing.SystemColors.GrayText;
        this.gridMain.DisplayLayout.GroupByBox.PromptAppearance = appearance24;
        this.gridMain.DisplayLayout.MaxColScrollRegions = 1;
        this.gridMain.DisplayLayout.MaxRowScrollRegions = 1;
        appearance18.BackColor = System.Drawing.SystemColors.Window;
        appearance18.ForeColor = System.Drawing.SystemColors.ControlText;
        this.gridMain.DisplayLayout.Override.ActiveCellAppearance = appearance18;
        appearance12.BackColor = System.Drawing.SystemColors.Highlight;
        appearance12.ForeColor = System.Drawing.SystemColors.HighlightText;
        this.gridMain.DisplayLayout.Override.ActiveRowAppearance = appearance12;
        this.gridMain.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
        this.gridMain.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
        this.gridMain.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
        this.gridMain.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
        appearance3.BackColor = System.Drawing.SystemColors.Window;
        this.gridMain.DisplayLayout.Override.CardAreaAppearance = appearance3;
        appearance19.BorderColor = System.Drawing.Color.Silver;
        appearance19.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
        this.gridMain.DisplayLayout.Override.CellAppearance = appearance19;
        this.gridMain.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
        this.gridMain.DisplayLayout.Override.CellPadding = 0;
        this.gridMain.DisplayLayout.Override.FilterClearButtonLocation = Infragistics.Win.UltraWinGrid.FilterClearButtonLocation.Row;
        this.gridMain.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.FilterRow;
        appearance25.BackColor = System.Drawing.SystemColors.Control;
        appearance25.BackColor2 = System.Drawing.SystemColors.ControlDark;
        appearance25.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
        appearance25.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
        appearance25.BorderColor = System.Drawing.SystemColors.Window;
        this.gridMain.DisplayLayout.Override.GroupByRowAppearance = appearance25;
        appearance6.TextHAlignAsString = "Left";
        this.gridMain.DisplayLayout.Override.HeaderAppearance = appearance6;
        this.gridMain.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
        this.gridMain.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
        appearance27.BackColor = System.Drawing.SystemColors.Window;
        appearance27.BorderColor = System.Drawing.Color.Silver;
        this.gridMain.DisplayLayout.Override.RowAppearance = appearance27;
        this.gridMain.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
        appearance20.BackColor = System.Drawing.SystemColors.ControlLight;
        this.gridMain.DisplayLayout.Override.TemplateAddRowAppearance = appearance20;
        this.gridMain.DisplayLayout.Override.WrapHeaderText = Infragistics.Win.DefaultableBoolean.True;
        this.gridMain.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
        this.gridMain.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
        this.gridMain.Dock = System.Windows.Forms.DockStyle.Fill;
        this.gridMain.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.gridMain.Location = new System.Drawing.Point(0, 0);
        this.gridMain.Name = "gridMain";
        this.gridMain.Size = new System.Drawing.Size(793, 351);
        this.gridMain.TabIndex = 15;
        this.gridMain.Text = "UltraGrid1";
        this.gridMain.Visible = false;
        this.gridMain.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridMain_MouseDown);
        this.gridMain.ClickCell += new Infragistics.Win.UltraWinGrid.ClickCellEventHandler(this.gridMain_ClickCell);
        this.gridMain.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.gridMain_InitializeRow);
        this.gridMain.BeforeRowExpanded += new Infragistics.Win.UltraWinGrid.CancelableRowEventHandler(this.gridMain_BeforeRowExpanded);
        this.gridMain.SelectionDrag += new System.ComponentModel.CancelEventHandler(this.gridMain_SelectionDrag);
        this.gridMain.DoubleClickCell += new Infragistics.Win.UltraWinGrid.DoubleClickCellEventHandler(this.gridMain_DoubleClickCell);
        this.gridMain.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.gridMain_AfterSelectChange);
        // 
        // _DocumentTypeForm_Toolbars_Dock_Area_Top
        // 
        this._DocumentTypeForm_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this._DocumentTypeForm_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
        this._DocumentTypeForm_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
        this._DocumentTypeForm_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
        this._DocumentTypeForm_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
        this._DocumentTypeForm_Toolbars_Dock_Area_Top.Name = "_DocumentTypeForm_Toolbars_Dock_Area_Top";
        this._DocumentTypeForm_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(1184, 150);
        this._DocumentTypeForm_Toolbars_Dock_Area_Top.ToolbarsManager = this.tbmMainToolbar;
        // 
        // tbmMainToolbar
        // 
        this.tbmMainToolbar.DesignerFlags = 1;
        this.tbmMainToolbar.DockWithinContainer = this;
        this.tbmMainToolbar.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
        this.tbmMainToolbar.OptionSets.Add(ProfileSettings);
        this.tbmMainToolbar.RuntimeCustomizationOptions = Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.AllowToolbarsListDropdown;
        this.tbmMainToolbar.ShowFullMenusDelay = 500;
        this.tbmMainToolbar.ShowQuickCustomizeButton = false;
        mnMainMenu.DockedColumn = 0;
        mnMainMenu.DockedRow = 0;
        mnMainMenu.FloatingSize = new System.Drawing.Size(323, 24);
        mnMainMenu.IsMainMenuBar = true;
        mnMainMenu.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            mnFile,
            mnProcessingTasks,
            mnConfiguration,
            mnHelp});
        mnMainMenu.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
        mnMainMenu.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
        mnMainMenu.ShowInToolbarList = false;
        mnMainMenu.Text = "mnMainMenu";
        mainToolbar.DockedColumn = 0;
        mainToolbar.DockedRow = 1;
        tbiServerConfiguration.InstanceProps.IsFirstInGroup = true;
        mainToolbar.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            tbiServerConfiguration,
            tbiConfigureDocumentSets,
            tbiConfigureScanProfiles,
            tbiConfigureScanSource,
            tbChangeEnv});
        mainToolbar.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
        mainToolbar.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
        mainToolbar.Settings.UseLargeImages = Infragistics.Win.DefaultableBoolean.True;
        mainToolbar.ShowInToolbarList = false;
        mainToolbar.Text = "Configuration Settings Toolbar";
        batchToolbar.DockedColumn = 0;
        batchToolbar.DockedRow = 3;
        batchToolbar.FloatingLocation = new System.Drawing.Point(-127, 801);
        batchToolbar.FloatingSize = new System.Drawing.Size(1389, 84);
        cboGroupBy.InstanceProps.Width = 265;
        cboThumbnailSize.InstanceProps.Width = 266;
        tbiRefreshBatches.InstanceProps.IsFirstInGroup = true;
        tbiRenameBatch.InstanceProps.IsFirstInGroup = true;
        tbiAddPage.InstanceProps.IsFirstInGroup = true;
        tbiViewImage.InstanceProps.IsFirstInGroup = true;
        batchToolbar.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            cboGroupBy,
            tbiThumbnailImages,
            cboThumbnailSize,
            tbiRefreshBatches,
            tbiDocumentTagData,
            tbiOnlyDisplayFrontPage,
            tbiRenameBatch,
            tbiDeleteBatch,
            tbiViewBatchReport,
            tbiAppendToBatch,
            tbiSecureCurrentBatch,
            tbiAccessCurrentBatch,
            tbiAddPage,
            tbiRenameDocument,
            tbiDeleteDocument,
            tbiAdjustNumberOfPages,
            tbiRelegateToPreviousDocument,
            tbiDeletePage,
            tbiDeleteSide,
            tbiCutPage,
            tbiPastePage,
            tbiConvertToDocument,
            tbiConvertToBatchHeader,
            tbiViewImage,
            tbiRescanPage,
            tbiInvalidateImage});
        batchToolbar.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
        batchToolbar.Settings.UseLargeImages = Infragistics.Win.DefaultableBoolean.True;
        batchToolbar.Text = "Main Toolbar";
        tbmScanWizardToolbar.DockedColumn = 1;
        tbmScanWizardToolbar.DockedRow = 1;
        tbmScanWizardToolbar.FloatingLocation = new System.Drawing.Point(648, 417);
        tbmScanWizardToolbar.FloatingSize = new System.Drawing.Size(378, 64);
        tbiScanProperties.InstanceProps.IsFirstInGroup = true;
        tbmScanWizardToolbar.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            tbiScanProperties,
            tbiDefaultTagSetting,
            tbiDocumentPageCountEntry,
            tbiScanImage,
            tbiAdjustDocumentPageCount,
            tbiImageReview,
            tbiTagValidation,
            tbiExport,
            tbiExportDeferred,
            tbiUndo});
        tbmScanWizardToolbar.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
        tbmScanWizardToolbar.Settings.UseLargeImages = Infragistics.Win.DefaultableBoolean.True;
        tbmScanWizardToolbar.Text = "Scan Wizard Toolbar";
        activeSourceToolbar.DockedColumn = 0;
        activeSourceToolbar.DockedRow = 2;
        cboScanSources1.InstanceProps.Width = 450;
        tbiActiveScanSource2.InstanceProps.IsFirstInGroup = true;
        cboScanSources2.InstanceProps.Width = 450;
        activeSourceToolbar.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            tbiActiveScanSource1,
            cboScanSources1,
            tbiActiveScanSource2,
            cboScanSources2});
        activeSourceToolbar.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
        activeSourceToolbar.Settings.UseLargeImages = Infragistics.Win.DefaultableBoolean.True;
        activeSourceToolbar.Text = "Scan Sources Toolbar";
        tbmOneClickToolbar.DockedColumn = 2;
        tbmOneClickToolbar.DockedRow = 1;
        tbmOneClickToolbar.FloatingLocation = new System.Drawing.Point(189, 345);
        tbmOneClickToolbar.FloatingSize = new System.Drawing.Size(102, 22);
        tbmOneClickToolbar.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
        tbmOneClickToolbar.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
        tbmOneClickToolbar.Settings.ToolDisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
        tbmOneClickToolbar.Settings.UseLargeImages = Infragistics.Win.DefaultableBoolean.True;
        tbmOneClickToolbar.Text = "One Click Toolbar";
        this.tbmMainToolbar.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            mnMainMenu,
            mainToolbar,
            batchToolbar,
            tbmScanWizardToolbar,
            activeSourceToolbar,
            tbmOneClickToolbar});
        this.tbmMainToolbar.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
        this.tbmMainToolbar.ToolbarSettings.AllowHiding = Infragistics.Win.DefaultableBoolean.True;
        mnFile2.SharedPropsInternal.Caption = "&File";
        mniRefreshBatches.InstanceProps.IsFirstInGroup = true;
        mniSecureBatches.InstanceProps.IsFirstInGroup = true;
        mniExit.InstanceProps.IsFirstInGroup = true;
        mnFile2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            mniRefreshBatches,
            mniSecureBatches,
            mniExit});
        mnProcessingTasks2.SharedPropsInternal.Caption = "&Processing";
        mnProcessingTasks2.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
        mnProcessingTasks2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            mniSelectScanSourceAndProfile});
        mnHelp2.SharedPropsInternal.Caption = "&Help";
        mniHelpContents.InstanceProps.IsFirstInGroup = true;
        mniCurrentStatus.InstanceProps.IsFirstInGroup = true;
        mniEnterSupportMode.InstanceProps.IsFirstInGroup = true;
        mnHelp2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            mniAbout,
            mniHelpContents,
            mniCurrentStatus,
            mniChangePassword,
            mniChangeEnvironment,
            mniChangeUser,
            mniChangeLanguage,
            mniEnterSupportMode,
            mniResetToolbars});
        appearance67.Image = resources.GetObject("appearance67.Image");
        mniExit2.SharedPropsInternal.AppearancesSmall.Appearance = appearance67;
        mniExit2.SharedPropsInternal.Caption = "&Exit";
        mniExit2.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.AltF4;
        appearance69.Image = resources.GetObject("appearance69.Image");
        mniAbout2.SharedPropsInternal.AppearancesSmall.Appearance = appearance69;
        mniAbout2.SharedPropsInternal.Caption = "&About";
        mniChangePassword2.SharedPropsInternal.Caption = "Change &Password";
        mniChangeEnvironment2.SharedPropsInternal.Caption = "Change &Environment";
        mniChangeLanguage2.SharedPropsInternal.Caption = "Change &Language";
        mnConfiguration1.SharedPropsInternal.Caption = "&Configuration";
        mniDeleteStaleLocks1.InstanceProps.IsFirstInGroup = true;
        mniDisplayTagData.InstanceProps.IsFirstInGroup = true;
        mnConfiguration1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            mnConfigureDbScanner,
            mnConfigureScanProfiles,
            mnConfigureImageSource,
            mniConfigureDocumentSets,
            mniDeleteStaleLocks1,
            mniDisplayTagData});
        tbiThumbnails.SharedPropsInternal.Caption = "Thumbnails";
        ((Infragistics.Win.UltraWinToolbars.PopupToolBase)(tbiArrangeIconsBy)).Checked = true;
        tbiArrangeIconsBy.SharedPropsInternal.Caption = "Arrange Icon By";
        appearance15.Image = resources.GetObject("appearance15.Image");
        tbiAbortScan.SharedPropsInternal.AppearancesLarge.Appearance = appearance15;
        tbiAbortScan.SharedPropsInternal.Caption = "Abort scan or disk import";
        appearance27b.Image = resources.GetObject("appearance27.Image");
        tbiRefreshBatches2.SharedPropsInternal.AppearancesLarge.Appearance = appearance27b;
        tbiRefreshBatches2.SharedPropsInternal.Caption = "Refresh Batch Scan Status";
        appearance73.Image = resources.GetObject("appearance73.Image");
        tbiSinglePage.SharedPropsInternal.AppearancesSmall.Appearance = appearance73;
        tbiSinglePage.SharedPropsInternal.Caption = "Process Single Page";
        appearance74.Image = resources.GetObject("appearance74.Image");
        tbiProcessBatch.SharedPropsInternal.AppearancesSmall.Appearance = appearance74;
        tbiProcessBatch.SharedPropsInternal.Caption = "Process Batch";
        mniAutoValidate.SharedPropsInternal.Caption = "Auto &Validate";
        mniExport.SharedPropsInternal.Caption = "&Export";
        mniFileLocations.SharedPropsInternal.Caption = "File &Locations";
        mniOptions.SharedPropsInternal.Caption = "&Options";
        appearance75.Image = resources.GetObject("appearance75.Image");
        tbiImportBatch.SharedPropsInternal.AppearancesSmall.Appearance = appearance75;
        tbiImportBatch.SharedPropsInternal.Caption = "Import Batch";
        appearance23.Image = resources.GetObject("appearance23.Image");
        tbiViewBatch.SharedPropsInternal.AppearancesLarge.Appearance = appearance23;
        tbiViewBatch.SharedPropsInternal.Caption = "View Batch";
        mniAdjustExpectedDocuments.SharedPropsInternal.Caption = "Adjust Expected Documents";
        appearance12b.Image = resources.GetObject("appearance12.Image");
        tbiAdjustExpectedDocuments.SharedPropsInternal.AppearancesLarge.Appearance = appearance12b;
        tbiAdjustExpectedDocuments.SharedPropsInternal.Caption = "Adjust Expected Documents";
        appearance9.Image = resources.GetObject("appearance11.Image");
        tbiMarkChecked.SharedPropsInternal.AppearancesLarge.Appearance = appearance9;
        tbiMarkChecked.SharedPropsInternal.Caption = "Mark Checked";
        mnScannerSetUp.SharedPropsInternal.Caption = "Configure Source";
        mniScannerPageSetup1.SharedPropsInternal.Caption = "Scanner Page Set&up";
        mniScannerPageSetup1.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyInMenus;
        mniBarcode1.SharedPropsInternal.Caption = "Bar&code ";
        mniStorageFormat1.SharedPropsInternal.Caption = "Storage &Format ";
        mniLoadScannerSettings1.SharedPropsInternal.Caption = "Lo&ad Scanner Settings";
        mniSaveScannerSettings1.SharedPropsInternal.Caption = "Save Scanner Se&ttings";
        mniObtainImages.SharedPropsInternal.Caption = "Obtain Images";
        mniScanDocuments1.Checked = true;
        mniObtainImages.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            mniScanDocuments1,
            mniFileImport1});
        mniScanDocuments2.Checked = true;
        mniScanDocuments2.SharedPropsInternal.Caption = "Scan &Documents";
        mniFileImport2.SharedPropsInternal.Caption = "File &Import ";
        mnImageOptions.SharedPropsInternal.Caption = "Image Enhancement Options (Kofax only)";
        mnImageOptions.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            mniDeskew1,
            mniBlackBorderRemoval1,
            mniDeshade1,
            mniDespeckle1,
            mniEdgeEnhance1,
            mniLineRemoval1,
            mniStreakRemoval1});
        mniEnterSupportMode2.SharedPropsInternal.Caption = "Enter Support &Mode";
        mniEnterSupportMode2.SharedPropsInternal.Visible = false;
        appearance22.Image = resources.GetObject("appearance22.Image");
        tbiAddBatch.SharedPropsInternal.AppearancesLarge.Appearance = appearance22;
        tbiAddBatch.SharedPropsInternal.Caption = "Add Batch";
        appearance24b.Image = resources.GetObject("appearance24.Image");
        tbiViewBatchReport2.SharedPropsInternal.AppearancesLarge.Appearance = appearance24b;
        tbiViewBatchReport2.SharedPropsInternal.Caption = "View Batch Report";
        appearance13b.Image = resources.GetObject("appearance13.Image");
        tbiAppendToBatch2.SharedPropsInternal.AppearancesLarge.Appearance = appearance13b;
        tbiAppendToBatch2.SharedPropsInternal.Caption = "Append To Batch";
        appearance29.Image = resources.GetObject("appearance29.Image");
        tbiAddPage2.SharedPropsInternal.AppearancesLarge.Appearance = appearance29;
        tbiAddPage2.SharedPropsInternal.Caption = "Add Page";
        appearance91.Image = resources.GetObject("appearance91.Image");
        tbiMarkUnchecked.SharedPropsInternal.AppearancesSmall.Appearance = appearance91;
        tbiMarkUnchecked.SharedPropsInternal.Caption = "Mark Unchecked";
        appearance92.Image = resources.GetObject("appearance92.Image");
        tbiValidateAuto.SharedPropsInternal.AppearancesSmall.Appearance = appearance92;
        tbiValidateAuto.SharedPropsInternal.Caption = "Validate Auto";
        appearance93.Image = resources.GetObject("appearance93.Image");
        tbiValidateManual.SharedPropsInternal.AppearancesSmall.Appearance = appearance93;
        tbiValidateManual.SharedPropsInternal.Caption = "Validate Manual";
        mnConfigureDbScanner2.SharedPropsInternal.Caption = "Configure DbScanner";
        mnConfigureDbScanner2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            mniServerSetUp,
            mniFileLocations2,
            mniOptions2});
        mniDbArchiveServerName.SharedPropsInternal.Caption = "DbArchive Server Name";
        mniServerSetUp2.SharedPropsInternal.Caption = "&Server Settings";
        mnConfigureImageSource2.SharedPropsInternal.Caption = "Configure Image Sources ";
        mnConfigureImageSource2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            mnDefineSources,
            mnAssignProfileToSource,
            mniManageSource2});
        mniDeskew2.SharedPropsInternal.Caption = "&Deskew";
        mniBlackBorderRemoval2.SharedPropsInternal.Caption = "&Black Border Removal";
        mniDeshade2.SharedPropsInternal.Caption = "Des&hade";
        mniDespeckle2.SharedPropsInternal.Caption = "Des&peckle";
        mniEdgeEnhance2.SharedPropsInternal.Caption = "&Edge Enhance";
        mniLineRemoval2.SharedPropsInternal.Caption = "&Line Removal";
        mniStreakRemoval2.SharedPropsInternal.Caption = "&Streak Removal";
        mnConfigureScanProfiles2.SharedPropsInternal.Caption = "Configure Scan Profiles";
        mnConfigureScanProfiles2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            mniAddEditLocalScanProfile1,
            mniAddEditGlobalScanProfile1});
        mniAddEditLocalScanProfile.SharedPropsInternal.Caption = "Add/Edit  &local scan profile(s)";
        mniDeleteStaleLocks.SharedPropsInternal.Caption = "&Delete Stale Locks";
        mniChangeUser2.SharedPropsInternal.Caption = "Change &User";
        mniSelectInputSources.SharedPropsInternal.Caption = "Select Input &Sources";
        mnProcessExistingDocuments.SharedPropsInternal.Caption = "Process Existing Documents";
        mnProcessExistingDocuments.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            mniCheckImageQuality1,
            mniValidateTagData,
            mniExport1});
        mniManageDocumentsAndBatches.SharedPropsInternal.Caption = "&Manage Documents & Batches";
        mniCheckImageQuality2.SharedPropsInternal.Caption = "&Check Image Quality";
        mniValidateTagData2.SharedPropsInternal.Caption = "&Validate Tag Data (Auto or Manual)";
        tbiScanBatch.SharedPropsInternal.Caption = "Scan Batch";
        appearance16.Image = resources.GetObject("appearance16.Image");
        tbChangeEnv2.SharedPropsInternal.AppearancesLarge.Appearance = appearance16;
        appearance17b.Image = resources.GetObject("appearance17.Image");
        tbChangeEnv2.SharedPropsInternal.AppearancesSmall.Appearance = appearance17b;
        tbChangeEnv2.SharedPropsInternal.Caption = " ";
        tbChangeEnv2.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
        tbChangeEnv2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            tbiCurrentStatus,
            tbiChangeEnvironment,
            tbiChangeUser,
            tbiChangePassword,
            tbiChangeLanguage});
        tbiCurrentStatus2.SharedPropsInternal.Caption = "Current Status";
        tbiChangeEnvironment2.SharedPropsInternal.Caption = "Change Environment";
        tbiChangeUser2.SharedPropsInternal.Caption = "Change User";
        tbiChangePassword2.SharedPropsInternal.Caption = "Change Password";
        tbiChangeLanguage2.SharedPropsInternal.Caption = "Change Language";
        appearance8.FontData.BoldAsString = "True";
        cboScanSources2tbar.EditAppearance = appearance8;
        cboScanSources2tbar.SharedPropsInternal.Caption = "Scan Source 2 (Source Name A):";
        cboScanSources2tbar.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
        cboScanSources2tbar.ValueList = valueList2;
        appearance31.FontData.BoldAsString = "True";
        cboScanSources1tbar.EditAppearance = appearance31;
        cboScanSources1tbar.SharedPropsInternal.Caption = "Scan Source 1 (Not Set):";
        cboScanSources1tbar.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
        cboScanSources1tbar.ValueList = valueList1;
        appearance18b.Image = resources.GetObject("appearance18.Image");
        tbiServerConfiguration1.SharedPropsInternal.AppearancesLarge.Appearance = appearance18b;
        tbiServerConfiguration1.SharedPropsInternal.Caption = "Server Settings";
        appearance20b.Image = resources.GetObject("appearance20.Image");
        tbiConfigureScanProfiles1.SharedPropsInternal.AppearancesLarge.Appearance = appearance20b;
        tbiConfigureScanProfiles1.SharedPropsInternal.Caption = "Scan Profiles Configuration";
        appearance21.Image = resources.GetObject("appearance21.Image");
        tbiConfigureDocumentSets1.SharedPropsInternal.AppearancesLarge.Appearance = appearance21;
        tbiConfigureDocumentSets1.SharedPropsInternal.Caption = "Document Sets Configuration";
        appearance25b.Image = resources.GetObject("appearance25.Image");
        tbiRenameBatch1.SharedPropsInternal.AppearancesLarge.Appearance = appearance25b;
        tbiRenameBatch1.SharedPropsInternal.Caption = "Rename Batch";
        appearance26.Image = resources.GetObject("appearance26.Image");
        tbiDeleteBatch1.SharedPropsInternal.AppearancesLarge.Appearance = appearance26;
        tbiDeleteBatch1.SharedPropsInternal.Caption = "Delete Batch";
        appearance14.Image = resources.GetObject("appearance14.Image");
        tbiSecureCurrentBatch1.SharedPropsInternal.AppearancesLarge.Appearance = appearance14;
        tbiSecureCurrentBatch1.SharedPropsInternal.Caption = "Secure current Batch";
        mniFileImportSource.SharedPropsInternal.Caption = "Select File &Import Source";
        mniAddEditGlobalScanProfile.SharedPropsInternal.Caption = "Add/Edit  &global scan profile(s)";
        mniImportGlobalScanProfile.SharedPropsInternal.Caption = "&Import global scan profile(s)";
        mniScanProfileDetails.SharedPropsInternal.Caption = "Scan Profile &Details";
        appearance31tbar.Image = resources.GetObject("appearance31.Image");
        tbiScanDocuments.SharedPropsInternal.AppearancesLarge.Appearance = appearance31tbar;
        tbiScanDocuments.SharedPropsInternal.Caption = "Obtain Images by Scan Documents";
        appearance44.Image = resources.GetObject("appearance44.Image");
        tbiFileImport.SharedPropsInternal.AppearancesLarge.Appearance = appearance44;
        tbiFileImport.SharedPropsInternal.Caption = "Obtain Images by File Import";
        appearance19b.Image = resources.GetObject("appearance19.Image");
        tbiAccessCurrentBatch1.SharedPropsInternal.AppearancesLarge.Appearance = appearance19b;
        tbiAccessCurrentBatch1.SharedPropsInternal.Caption = "Access current Batch";
        appearance30.Image = resources.GetObject("appearance30.Image");
        tbiRenameDocument1.SharedPropsInternal.AppearancesLarge.Appearance = appearance30;
        tbiRenameDocument1.SharedPropsInternal.Caption = "Rename Document";
        appearance45.Image = resources.GetObject("appearance45.Image");
        tbiDeleteDocument1.SharedPropsInternal.AppearancesLarge.Appearance = appearance45;
        tbiDeleteDocument1.SharedPropsInternal.Caption = "Delete Document";
        appearance46.Image = resources.GetObject("appearance46.Image");
        tbiAdjustNumberOfPages1.SharedPropsInternal.AppearancesLarge.Appearance = appearance46;
        tbiAdjustNumberOfPages1.SharedPropsInternal.Caption = "Adjust Number of Pages";
        appearance47.Image = resources.GetObject("appearance47.Image");
        tbiRelegateToPreviousDocument1.SharedPropsInternal.AppearancesLarge.Appearance = appearance47;
        tbiRelegateToPreviousDocument1.SharedPropsInternal.Caption = "Relegate to previous document";
        appearance50.Image = resources.GetObject("appearance50.Image");
        tbiViewDocumentReport.SharedPropsInternal.AppearancesLarge.Appearance = appearance50;
        tbiViewDocumentReport.SharedPropsInternal.Caption = "View Document Report";
        appearance49.Image = resources.GetObject("appearance49.Image");
        tbiDeletePage1.SharedPropsInternal.AppearancesLarge.Appearance = appearance49;
        tbiDeletePage1.SharedPropsInternal.Caption = "Delete Page";
        appearance51.Image = resources.GetObject("appearance51.Image");
        tbiCutPage1.SharedPropsInternal.AppearancesLarge.Appearance = appearance51;
        tbiCutPage1.SharedPropsInternal.Caption = "Cut Page";
        appearance52.Image = resources.GetObject("appearance52.Image");
        tbiPastePage1.SharedPropsInternal.AppearancesLarge.Appearance = appearance52;
        tbiPastePage1.SharedPropsInternal.Caption = "Paste Page";
        appearance53.Image = resources.GetObject("appearance53.Image");
        tbiConvertToDocument1.SharedPropsInternal.AppearancesLarge.Appearance = appearance53;
        tbiConvertToDocument1.SharedPropsInternal.Caption = "Convert to New Document";
        appearance54.Image = resources.GetObject("appearance54.Image");
        tbiViewImage1.SharedPropsInternal.AppearancesLarge.Appearance = appearance54;
        tbiViewImage1.SharedPropsInternal.Caption = "View Image";
        appearance56.Image = resources.GetObject("appearance56.Image");
        tbiRescanPage1.SharedPropsInternal.AppearancesLarge.Appearance = appearance56;
        tbiRescanPage1.SharedPropsInternal.Caption = "Rescan Page";
        appearance55.Image = resources.GetObject("appearance55.Image");
        tbiInvalidateImage1.SharedPropsInternal.AppearancesLarge.Appearance = appearance55;
        tbiInvalidateImage1.SharedPropsInternal.Caption = "Invalidate Image";
        appearance57.Image = resources.GetObject("appearance57.Image");
        tbiSwitchPageSides.SharedPropsInternal.AppearancesLarge.Appearance = appearance57;
        tbiSwitchPageSides.SharedPropsInternal.Caption = "Switch Page Sides";
        appearance58.FontData.BoldAsString = "True";
        cboGroupBy1.EditAppearance = appearance58;
        cboGroupBy1.SharedPropsInternal.Caption = "Group By";
        cboGroupBy1.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
        cboGroupBy1.ValueList = valueList3;
        appearance80.Image = resources.GetObject("appearance80.Image");
        tbiThumbnailImages1.SharedPropsInternal.AppearancesLarge.Appearance = appearance80;
        tbiThumbnailImages1.SharedPropsInternal.Caption = "Documents will be listed with thumbnail images ";
        appearance82.Image = resources.GetObject("appearance82.Image");
        tbiOneClickProcessing.SharedPropsInternal.AppearancesLarge.Appearance = appearance82;
        tbiOneClickProcessing.SharedPropsInternal.Caption = "One Click Processing";
        appearance48.Image = resources.GetObject("appearance48.Image");
        tbiStartScanWizard.SharedPropsInternal.AppearancesSmall.Appearance = appearance48;
        tbiStartScanWizard.SharedPropsInternal.Caption = "Start Scan Wizard";
        appearance58tbar.Image = resources.GetObject("appearance58.Image");
        mniRefreshBatches1.SharedPropsInternal.AppearancesSmall.Appearance = appearance58tbar;
        mniRefreshBatches1.SharedPropsInternal.Caption = "Scan Batches &Update";
        mniRefreshBatches1.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.F5;
        mniSecureBatches1.SharedPropsInternal.Caption = "&Secure Batches";
        mniCurrentStatus1.SharedPropsInternal.Caption = "Current &Status";
        appearance71.FontData.BoldAsString = "True";
        cboObtainImagesBy.EditAppearance = appearance71;
        cboObtainImagesBy.SharedPropsInternal.Caption = "Obtain Images By";
        cboObtainImagesBy.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
        cboObtainImagesBy.ValueList = valueList4;
        appearance61.Image = resources.GetObject("appearance61.Image");
        tbiConvertToBatchHeader1.SharedPropsInternal.AppearancesLarge.Appearance = appearance61;
        tbiConvertToBatchHeader1.SharedPropsInternal.Caption = "Convert to Batch Header";
        appearance63.Image = resources.GetObject("appearance63.Image");
        tbiProfile2.SharedPropsInternal.AppearancesLarge.Appearance = appearance63;
        tbiProfile2.SharedPropsInternal.Caption = "Profile 2";
        appearance66.FontData.BoldAsString = "True";
        cboThumbnailSize1.EditAppearance = appearance66;
        cboThumbnailSize1.SharedPropsInternal.Caption = "Thumbnail Size:";
        cboThumbnailSize1.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
        cboThumbnailSize1.ValueList = valueList11;
        cboThumbnailSize1.VerticalDisplayStyle = Infragistics.Win.UltraWinToolbars.VerticalDisplayStyle.Hide;
        buttonTool1.SharedPropsInternal.Caption = "ButtonTool1";
        appearance68.Image = resources.GetObject("appearance66.Image");
        tbiConfigureScanSource1.SharedPropsInternal.AppearancesLarge.Appearance = appearance68;
        tbiConfigureScanSource1.SharedPropsInternal.Caption = "Scan Source Configuration";
        appearance65.Image = resources.GetObject("appearance68.Image");
        tbiActiveScanSource1a.SharedPropsInternal.AppearancesLarge.Appearance = appearance65;
        tbiActiveScanSource1a.SharedPropsInternal.Caption = "Make this the Active Scan Source";
        mniSelectImageSource1.SharedPropsInternal.Caption = "Scan Source &1 (Source Name A)";
        mniSelectImageSource2.SharedPropsInternal.Caption = "Scan Source &2 (Not Set)";
        mnDefineSources1.SharedPropsInternal.Caption = "Define Sources";
        mnDefineSources1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            mniDefineSource1,
            mniDefineSource2});
        mnAssignProfileToSource1.SharedPropsInternal.Caption = "Assign Profile to Source";
        mnAssignProfileToSource1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            mniAssignProfileToSource1,
            mniAssignProfileToSource2});
        mniDefineSource1tbar.SharedPropsInternal.Caption = "Source 1";
        mniDefineSource2tbar.SharedPropsInternal.Caption = "Source 2";
        mniAssignProfileToSource1tbar.SharedPropsInternal.Caption = "Source 1";
        mniAssignProfileToSource2tbar.SharedPropsInternal.Caption = "Source 2";
        mnConfigureSource1.SharedPropsInternal.Caption = "Source 1";
        mnConfigureSource2.SharedPropsInternal.Caption = "Source 2";
        mniScannerPageSetup2.SharedPropsInternal.Caption = "Scanner Page Set&up";
        mniBarcode2.SharedPropsInternal.Caption = "Bar&code ";
        mnImageEnhancementOptions2.SharedPropsInternal.Caption = "Image Enhancement Options (Kofax only)";
        mnImageEnhancementOptions2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            mniDeskew2tbar,
            mniBlackBorderRemoval2tbar,
            mniDeshade2tbar,
            mniDespeckle2tbar,
            mniEdgeEnhance2tbar,
            mniLineRemoval2tbar,
            mniStreakRemoval2tbar});
        mniStorageFormat2.SharedPropsInternal.Caption = "Storage &Format ";
        mniLoadScannerSettings2.SharedPropsInternal.Caption = "Lo&ad Scanner Settings";
        mniSaveScannerSettings2.SharedPropsInternal.Caption = "Save Scanner Se&ttings";
        mniDisplayTagData1.SharedPropsInternal.Caption = "Display Tag Data";
        appearance70.Image = resources.GetObject("appearance70.Image");
        tbiDocumentTagData1.SharedPropsInternal.AppearancesLarge.Appearance = appearance70;
        tbiDocumentTagData1.SharedPropsInternal.Caption = "Display Tag Data";
        appearance72.Image = resources.GetObject("appearance65.Image");
        tbiActiveScanSource2a.SharedPropsInternal.AppearancesLarge.Appearance = appearance72;
        tbiActiveScanSource2a.SharedPropsInternal.Caption = "Make this the Active Scan Source";
        mniDeskew2tbar1.SharedPropsInternal.Caption = "&Deskew";
        mniBlackBorderRemoval2tbar1.SharedPropsInternal.Caption = "&Black Border Removal";
        mniDeshade2tbar1.SharedPropsInternal.Caption = "Des&hade";
        mniDespeckle2tbar1.SharedPropsInternal.Caption = "Des&peckle";
        mniEdgeEnhance2tbar1.SharedPropsInternal.Caption = "&Edge Enhance";
        mniLineRemoval2tbar1.SharedPropsInternal.Caption = "&Line Removal";
        mniStreakRemoval2tbar1.SharedPropsInternal.Caption = "&Streak Removal";
        mniConfigureDocumentSets2.SharedPropsInternal.Caption = "C&onfigure Document Sets ";
        mniConfigureDocumentSets2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            mniConfigLocalDocumentSet,
            mniConfigGlobalDocumentSet});
        mniConfigLocalDocumentSet1.SharedPropsInternal.Caption = "Add/Edit Local Document Set";
        mniConfigLocalDocumentSet1.SharedPropsInternal.CustomizerCaption = "Add/Edit Local Document Set";
        mniConfigGlobalDocumentSet1.SharedPropsInternal.Caption = "Add/Edit Global Document Set";
        mniConfigGlobalDocumentSet1.SharedPropsInternal.CustomizerCaption = "Add/Edit Global Document Set";
        mniSelectScanSourceAndProfile1.SharedPropsInternal.Caption = "Select Scan S&ource and Profile";
        appearance62.Image = resources.GetObject("appearance62.Image");
        tbiFirstPageOfNewDocument.SharedPropsInternal.AppearancesLarge.Appearance = appearance62;
        tbiFirstPageOfNewDocument.SharedPropsInternal.Caption = "Make a page the first page of a new document";
        appearance112.Image = resources.GetObject("appearance112.Image");
        tbiDemoteDocumentHeader.SharedPropsInternal.AppearancesLarge.Appearance = appearance112;
        tbiDemoteDocumentHeader.SharedPropsInternal.Caption = "Demote a document header to being part of another document ";
        appearance110.Image = resources.GetObject("appearance110.Image");
        tbiDeleteSide1.SharedPropsInternal.AppearancesLarge.Appearance = appearance110;
        tbiDeleteSide1.SharedPropsInternal.Caption = "Delete Side";
        appearance113.Image = resources.GetObject("appearance113.Image");
        tbiOnlyDisplayFrontPage1.SharedPropsInternal.AppearancesLarge.Appearance = appearance113;
        tbiOnlyDisplayFrontPage1.SharedPropsInternal.Caption = "Display Front and Back Page of a document";
        appearance111.Image = resources.GetObject("appearance111.Image");
        tbiUndo1.SharedPropsInternal.AppearancesLarge.Appearance = appearance111;
        appearance114.Image = resources.GetObject("appearance114.Image");
        tbiUndo1.SharedPropsInternal.AppearancesSmall.Appearance = appearance114;
        tbiUndo1.SharedPropsInternal.Caption = "Undo";
        tbiUndo1.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlZ;
        mniManageSource1.SharedPropsInternal.Caption = "Manage Source";
        mniManageSource1.SharedPropsInternal.CustomizerCaption = "Manage Source";
        appearance71tbar.Image = resources.GetObject("appearance71.Image");
        tbiImageReview1.SharedPropsInternal.AppearancesLarge.Appearance = appearance71tbar;
        appearance72tbar.Image = resources.GetObject("appearance72.Image");
        tbiImageReview1.SharedPropsInternal.AppearancesSmall.Appearance = appearance72tbar;
        tbiImageReview1.SharedPropsInternal.Caption = "Image Review";
        tbiImageReview1.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlR;
        appearance76.Image = resources.GetObject("appearance76.Image");
        tbiScanImage1.SharedPropsInternal.AppearancesLarge.Appearance = appearance76;
        appearance77.Image = resources.GetObject("appearance77.Image");
        tbiScanImage1.SharedPropsInternal.AppearancesSmall.Appearance = appearance77;
        tbiScanImage1.SharedPropsInternal.Caption = "Scan/Import the images";
        tbiScanImage1.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
        appearance78.Image = resources.GetObject("appearance78.Image");
        tbiDocumentPageCountEntry1.SharedPropsInternal.AppearancesLarge.Appearance = appearance78;
        appearance79.Image = resources.GetObject("appearance79.Image");
        tbiDocumentPageCountEntry1.SharedPropsInternal.AppearancesSmall.Appearance = appearance79;
        tbiDocumentPageCountEntry1.SharedPropsInternal.Caption = "Document Page Count Entry";
        appearance94.Image = resources.GetObject("appearance94.Image");
        tbiDefaultTagSetting1.SharedPropsInternal.AppearancesLarge.Appearance = appearance94;
        appearance95.Image = resources.GetObject("appearance95.Image");
        tbiDefaultTagSetting1.SharedPropsInternal.AppearancesSmall.Appearance = appearance95;
        tbiDefaultTagSetting1.SharedPropsInternal.Caption = "Default Tag Setting";
        appearance102.Image = resources.GetObject("appearance102.Image");
        tbiScanProperties1.SharedPropsInternal.AppearancesLarge.Appearance = appearance102;
        appearance103.Image = resources.GetObject("appearance103.Image");
        tbiScanProperties1.SharedPropsInternal.AppearancesSmall.Appearance = appearance103;
        tbiScanProperties1.SharedPropsInternal.Caption = "Scan Properties";
        appearance104.Image = resources.GetObject("appearance104.Image");
        tbiAdjustDocumentPageCount1.SharedPropsInternal.AppearancesLarge.Appearance = appearance104;
        appearance105.Image = resources.GetObject("appearance105.Image");
        tbiAdjustDocumentPageCount1.SharedPropsInternal.AppearancesSmall.Appearance = appearance105;
        tbiAdjustDocumentPageCount1.SharedPropsInternal.Caption = "Adjust Document Page Count";
        tbiAdjustDocumentPageCount1.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
        appearance106.Image = resources.GetObject("appearance106.Image");
        tbiTagValidation1.SharedPropsInternal.AppearancesLarge.Appearance = appearance106;
        appearance107.Image = resources.GetObject("appearance107.Image");
        tbiTagValidation1.SharedPropsInternal.AppearancesSmall.Appearance = appearance107;
        tbiTagValidation1.SharedPropsInternal.Caption = "Tag Validation";
        tbiTagValidation1.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
        appearance108.Image = resources.GetObject("appearance108.Image");
        tbiExport1.SharedPropsInternal.AppearancesLarge.Appearance = appearance108;
        appearance109.Image = resources.GetObject("appearance109.Image");
        tbiExport1.SharedPropsInternal.AppearancesSmall.Appearance = appearance109;
        tbiExport1.SharedPropsInternal.Caption = "Export";
        tbiExport1.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlE;
        mniResetToolbars1.SharedPropsInternal.Caption = "Reset Toolbars";
        mniHelpContents1.SharedPropsInternal.Caption = "Contents";
        mniHelpContents1.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.F1;
        appearance48tbar.Image = global::DbScanner.Properties.Resources.HourglassRightArrow24;
        tbiExportDeferred1.SharedPropsInternal.AppearancesLarge.Appearance = appearance48tbar;
        tbiExportDeferred1.SharedPropsInternal.Caption = "Export Deferred";
        this.tbmMainToolbar.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            mnFile2,
            mnProcessingTasks2,
            mnHelp2,
            mniExit2,
            mniAbout2,
            mniChangePassword2,
            mniChangeEnvironment2,
            mniChangeLanguage2,
            mnConfiguration1,
            tbiThumbnails,
            tbiArrangeIconsBy,
            tbiAbortScan,
            tbiRefreshBatches2,
            tbiSinglePage,
            tbiProcessBatch,
            mniAutoValidate,
            mniExport,
            mniFileLocations,
            mniOptions,
            tbiImportBatch,
            tbiViewBatch,
            mniAdjustExpectedDocuments,
            tbiAdjustExpectedDocuments,
            tbiMarkChecked,
            mnScannerSetUp,
            mniScannerPageSetup1,
            mniBarcode1,
            mniStorageFormat1,
            mniLoadScannerSettings1,
            mniSaveScannerSettings1,
            mniObtainImages,
            mniScanDocuments2,
            mniFileImport2,
            mnImageOptions,
            mniEnterSupportMode2,
            tbiAddBatch,
            tbiViewBatchReport2,
            tbiAppendToBatch2,
            tbiAddPage2,
            tbiMarkUnchecked,
            tbiValidateAuto,
            tbiValidateManual,
            mnConfigureDbScanner2,
            mniDbArchiveServerName,
            mniServerSetUp2,
            mnConfigureImageSource2,
            mniDeskew2,
            mniBlackBorderRemoval2,
            mniDeshade2,
            mniDespeckle2,
            mniEdgeEnhance2,
            mniLineRemoval2,
            mniStreakRemoval2,
            mnConfigureScanProfiles2,
            mniAddEditLocalScanProfile,
            mniDeleteStaleLocks,
            mniChangeUser2,
            mniSelectInputSources,
            mnProcessExistingDocuments,
            mniManageDocumentsAndBatches,
            mniCheckImageQuality2,
            mniValidateTagData2,
            tbiScanBatch,
            tbChangeEnv2,
            tbiCurrentStatus2,
            tbiChangeEnvironment2,
            tbiChangeUser2,
            tbiChangePassword2,
            tbiChangeLanguage2,
            cboScanSources2tbar,
            cboScanSources1tbar,
            tbiServerConfiguration1,
            tbiConfigureScanProfiles1,
            tbiConfigureDocumentSets1,
            tbiRenameBatch1,
            tbiDeleteBatch1,
            tbiSecureCurrentBatch1,
            mniFileImportSource,
            mniAddEditGlobalScanProfile,
            mniImportGlobalScanProfile,
            mniScanProfileDetails,
            tbiScanDocuments,
            tbiFileImport,
            tbiAccessCurrentBatch1,
            tbiRenameDocument1,
            tbiDeleteDocument1,
            tbiAdjustNumberOfPages1,
            tbiRelegateToPreviousDocument1,
            tbiViewDocumentReport,
            tbiDeletePage1,
            tbiCutPage1,
            tbiPastePage1,
            tbiConvertToDocument1,
            tbiViewImage1,
            tbiRescanPage1,
            tbiInvalidateImage1,
            tbiSwitchPageSides,
            cboGroupBy1,
            tbiThumbnailImages1,
            tbiOneClickProcessing,
            tbiStartScanWizard,
            mniRefreshBatches1,
            mniSecureBatches1,
            mniCurrentStatus1,
            cboObtainImagesBy,
            tbiConvertToBatchHeader1,
            tbiProfile2,
            cboThumbnailSize1,
            buttonTool1,
            tbiConfigureScanSource1,
            tbiActiveScanSource1a,
            mniSelectImageSource1,
            mniSelectImageSource2,
            mnDefineSources1,
            mnAssignProfileToSource1,
            mniDefineSource1tbar,
            mniDefineSource2tbar,
            mniAssignProfileToSource1tbar,
            mniAssignProfileToSource2tbar,
            mnConfigureSource1,
            mnConfigureSource2,
            mniScannerPageSetup2,
            mniBarcode2,
            mnImageEnhancementOptions2,
            mniStorageFormat2,
            mniLoadScannerSettings2,
            mniSaveScannerSettings2,
            mniDisplayTagData1,
            tbiDocumentTagData1,
            tbiActiveScanSource2a,
            mniDeskew2tbar1,
            mniBlackBorderRemoval2tbar1,
            mniDeshade2tbar1,
            mniDespeckle2tbar1,
            mniEdgeEnhance2tbar1,
            mniLineRemoval2tbar1,
            mniStreakRemoval2tbar1,
            mniConfigureDocumentSets2,
            mniConfigLocalDocumentSet1,
            mniConfigGlobalDocumentSet1,
            mniSelectScanSourceAndProfile1,
            tbiFirstPageOfNewDocument,
            tbiDemoteDocumentHeader,
            tbiDeleteSide1,
            tbiOnlyDisplayFrontPage1,
            tbiUndo1,
            mniManageSource1,
            tbiImageReview1,
            tbiScanImage1,
            tbiDocumentPageCountEntry1,
            tbiDefaultTagSetting1,
            tbiScanProperties1,
            tbiAdjustDocumentPageCount1,
            tbiTagValidation1,
            tbiExport1,
            mniResetToolbars1,
            mniHelpContents1,
            tbiExportDeferred1});
        this.tbmMainToolbar.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
        this.tbmMainToolbar.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.tbmMainToolbar_ToolClick);
        this.tbmMainToolbar.ToolValueChanged += new Infragistics.Win.UltraWinToolbars.ToolEventHandler(this.tbmMainToolbar_ToolValueChanged);
        this.tbmMainToolbar.BeforeToolDropdown += new Infragistics.Win.UltraWinToolbars.BeforeToolDropdownEventHandler(this.tbmMainToolbar_BeforeToolDropdown);
        // 
        // _DocumentTypeForm_Toolbars_Dock_Area_Bottom
        // 
        this._DocumentTypeForm_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this._DocumentTypeForm_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
        this._DocumentTypeForm_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
        this._DocumentTypeForm_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
        this._DocumentTypeForm_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 741);
        this._DocumentTypeForm_Toolbars_Dock_Area_Bottom.Name = "_DocumentTypeForm_Toolbars_Dock_Area_Bottom";
        this._DocumentTypeForm_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(1184, 0);
        this._DocumentTypeForm_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.tbmMainToolbar;
        // 
        // _DocumentTypeForm_Toolbars_Dock_Area_Left
        // 
        this._DocumentTypeForm_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this._DocumentTypeForm_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
        this._DocumentTypeForm_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
        this._DocumentTypeForm_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
        this._DocumentTypeForm_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 150);
        this._DocumentTypeForm_Toolbars_Dock_Area_Left.Name = "_DocumentTypeForm_Toolbars_Dock_Area_Left";
        this._DocumentTypeForm_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 591);
        this._DocumentTypeForm_Toolbars_Dock_Area_Left.ToolbarsManager = this.tbmMainToolbar;
        // 
        // _DocumentTypeForm_Toolbars_Dock_Area_Right
        // 
        this._DocumentTypeForm_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this._DocumentTypeForm_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
        this._DocumentTypeForm_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
        this._DocumentTypeForm_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
        this._DocumentTypeForm_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(1184, 150);
        this._DocumentTypeForm_Toolbars_Dock_Area_Right.Name = "_DocumentTypeForm_Toolbars_Dock_Area_Right";
        this._DocumentTypeForm_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 591);
        this._DocumentTypeForm_Toolbars_Dock_Area_Right.ToolbarsManager = this.tbmMainToolbar;
        // 
        // statusBar
        // 
        this.statusBar.Location = new System.Drawing.Point(0, 741);
        this.statusBar.Name = "statusBar";
        ultraStatusPanel1.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Spring;
        ultraStatusPanel2.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Spring;
        this.statusBar.Panels.AddRange(new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel[] {
            ultraStatusPanel1,
            ultraStatusPanel2});
        this.statusBar.Size = new System.Drawing.Size(1184, 23);
        this.statusBar.TabIndex = 8;
        // 
        // ctxThumbnailImages
        // 
        this.ctxThumbnailImages.ImageList = null;
        this.ctxThumbnailImages.Style = Infragistics.Win.IGControls.MenuStyle.WindowsXP;
        // 
        // ctxGrid
        // 
        this.ctxGrid.ImageList = null;
        this.ctxGrid.Style = Infragistics.Win.IGControls.MenuStyle.WindowsXP;
        // 
        // ultraDockManager1
        // 
        this.ultraDockManager1.CompressUnpinnedTabs = false;
        this.ultraDockManager1.DefaultPaneSettings.AllowClose = Infragistics.Win.DefaultableBoolean.False;
        pnBatches.DockedBefore = new System.Guid("dc38720f-1de1-4f99-a321-81751a9364b1");
        pnBatches.FloatingLocation = new System.Drawing.Point(508, 657);
        pnBatches.Maximized = true;
        pnThumbnails.Control = this.panelThumbnails;
        pnThumbnails.OriginalControlBounds = new System.Drawing.Rectangle(626, 189, 200, 318);
        pnThumbnails.Size = new System.Drawing.Size(100, 100);
        pnBatches.Panes.AddRange(new Infragistics.Win.UltraWinDock.DockablePaneBase[] {
            pnThumbnails});
        pnBatches.Size = new System.Drawing.Size(1184, 217);
        pnTagData.DockedBefore = new System.Guid("7e9a7a9a-0409-44db-893b-a3ded51e9114");
        pnTagData.FloatingLocation = new System.Drawing.Point(272, 416);
        pnTagData.Maximized = true;
        pnTagData1.Control = this.panelTagData;
        pnTagData1.OriginalControlBounds = new System.Drawing.Rectangle(102, 626, 200, 100);
        pnTagData1.Size = new System.Drawing.Size(100, 100);
        pnTagData.Panes.AddRange(new Infragistics.Win.UltraWinDock.DockablePaneBase[] {
            pnTagData1});
        pnTagData.Size = new System.Drawing.Size(386, 369);
        pnTagData.TextTab = "";
        pnBatches1.DefaultPaneSettings.AllowClose = Infragistics.Win.DefaultableBoolean.False;
        pnBatches1.DefaultPaneSettings.ShowCaption = Infragistics.Win.DefaultableBoolean.True;
        pnBatches1.DockedBefore = new System.Guid("83f7b3a0-2277-4466-9b24-c4fea3ef892c");
        pnBatches1.Key = "pnBatches";
        pnBatches1.Maximized = true;
        pnBatch.Control = this.panelDocuments;
        pnBatch.OriginalControlBounds = new System.Drawing.Rectangle(43, 224, 461, 271);
        pnBatch.Size = new System.Drawing.Size(100, 100);
        pnBatches1.Panes.AddRange(new Infragistics.Win.UltraWinDock.DockablePaneBase[] {
            pnBatch});
        pnBatches1.Settings.AllowClose = Infragistics.Win.DefaultableBoolean.False;
        pnBatches1.Size = new System.Drawing.Size(793, 369);
        pnBatches1.UnfilledSize = new System.Drawing.Size(606, 511);
        pnTagData2.DockedBefore = new System.Guid("f7d95f05-4598-4948-a5d7-07d9182daf5f");
        pnTagData2.FloatingLocation = new System.Drawing.Point(272, 416);
        pnTagData2.Maximized = true;
        pnTagData2.Size = new System.Drawing.Size(1136, 95);
        pnTagData2.TextTab = "";
        pnThumbnails2.FloatingLocation = new System.Drawing.Point(508, 657);
        pnThumbnails2.Maximized = true;
        pnThumbnails2.Size = new System.Drawing.Size(260, 511);
        pnThumbnails2.UnfilledSize = new System.Drawing.Size(571, 411);
        this.ultraDockManager1.DockAreas.AddRange(new Infragistics.Win.UltraWinDock.DockAreaPane[] {
            pnBatches,
            pnTagData,
            pnBatches1,
            pnTagData2,
            pnThumbnails2});
        this.ultraDockManager1.DragWindowStyle = Infragistics.Win.UltraWinDock.DragWindowStyle.LayeredWindowWithIndicators;
        this.ultraDockManager1.HostControl = this;
        this.ultraDockManager1.LayoutStyle = Infragistics.Win.UltraWinDock.DockAreaLayoutStyle.FillContainer;
        this.ultraDockManager1.ShowCloseButton = false;
        this.ultraDockManager1.ShowMenuButton = Infragistics.Win.DefaultableBoolean.False;
        this.ultraDockManager1.ShowToolTips = false;
        // 
        // _frmMainUnpinnedTabAreaLeft
        // 
        this._frmMainUnpinnedTabAreaLeft.Dock = System.Windows.Forms.DockStyle.Left;
        this._frmMainUnpinnedTabAreaLeft.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this._frmMainUnpinnedTabAreaLeft.Location = new System.Drawing.Point(0, 150);
        this._frmMainUnpinnedTabAreaLeft.Name = "_frmMainUnpinnedTabAreaLeft";
        this._frmMainUnpinnedTabAreaLeft.Owner = this.ultraDockManager1;
        this._frmMainUnpinnedTabAreaLeft.Size = new System.Drawing.Size(0, 591);
        this._frmMainUnpinnedTabAreaLeft.TabIndex = 25;
        // 
        // _frmMainUnpinnedTabAreaRight
        // 
        this._frmMainUnpinnedTabAreaRight.Dock = System.Windows.Forms.DockStyle.Right;
        this._frmMainUnpinnedTabAreaRight.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this._frmMainUnpinnedTabAreaRight.Location = new System.Drawing.Point(1184, 150);
        this._frmMainUnpinnedTabAreaRight.Name = "_frmMainUnpinnedTabAreaRight";
        this._frmMainUnpinnedTabAreaRight.Owner = this.ultraDockManager1;
        this._frmMainUnpinnedTabAreaRight.Size = new System.Drawing.Size(0, 591);
        this._frmMainUnpinnedTabAreaRight.TabIndex = 26;
        // 
        // _frmMainUnpinnedTabAreaTop
        // 
        this._frmMainUnpinnedTabAreaTop.Dock = System.Windows.Forms.DockStyle.Top;
        this._frmMainUnpinnedTabAreaTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this._frmMainUnpinnedTabAreaTop.Location = new System.Drawing.Point(0, 150);
        this._frmMainUnpinnedTabAreaTop.Name = "_frmMainUnpinnedTabAreaTop";
        this._frmMainUnpinnedTabAreaTop.Owner = this.ultraDockManager1;
        this._frmMainUnpinnedTabAreaTop.Size = new System.Drawing.Size(1184, 0);
        this._frmMainUnpinnedTabAreaTop.TabIndex = 27;
        // 
        // _frmMainUnpinnedTabAreaBottom
        // 
        this._frmMainUnpinnedTabAreaBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
        this._frmMainUnpinnedTabAreaBottom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this._frmMainUnpinnedTabAreaBottom.Location = new System.Drawing.Point(0, 741);
        this._frmMainUnpinnedTabAreaBottom.Name = "_frmMainUnpinnedTabAreaBottom";
        this._frmMainUnpinnedTabAreaBottom.Owner = this.ultraDockManager1;
        this._frmMainUnpinnedTabAreaBottom.Size = new System.Drawing.Size(1184, 0);
        this._frmMainUnpinnedTabAreaBottom.TabIndex = 28;
        // 
        // _frmMainAutoHideControl
        // 
        this._frmMainAutoHideControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this._frmMainAutoHideControl.Location = new System.Drawing.Point(0, 0);
        this._frmMainAutoHideControl.Name = "_frmMainAutoHideControl";
        this._frmMainAutoHideControl.Owner = this.ultraDockManager1;
        this._frmMainAutoHideControl.Size = new System.Drawing.Size(0, 0);
        this._frmMainAutoHideControl.TabIndex = 29;
        // 
        // windowDockingArea3
        // 
        this.windowDockingArea3.Controls.Add(this.dockableWindow3);
        this.windowDockingArea3.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.windowDockingArea3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.windowDockingArea3.Location = new System.Drawing.Point(0, 519);
        this.windowDockingArea3.Name = "windowDockingArea3";
        this.windowDockingArea3.Owner = this.ultraDockManager1;
        this.windowDockingArea3.Size = new System.Drawing.Size(1184, 222);
        this.windowDockingArea3.TabIndex = 0;
        // 
        // dockableWindow3
        // 
        this.dockableWindow3.Controls.Add(this.panelThumbnails);
        this.dockableWindow3.Location = new System.Drawing.Point(0, 5);
        this.dockableWindow3.Name = "dockableWindow3";
        this.dockableWindow3.Owner = this.ultraDockManager1;
        this.dockableWindow3.Size = new System.Drawing.Size(1184, 217);
        this.dockableWindow3.TabIndex = 38;
        // 
        // dockableWindow2
        // 
        this.dockableWindow2.Controls.Add(this.panelTagData);
        this.dockableWindow2.Location = new System.Drawing.Point(5, 0);
        this.dockableWindow2.Name = "dockableWindow2";
        this.dockableWindow2.Owner = this.ultraDockManager1;
        this.dockableWindow2.Size = new System.Drawing.Size(386, 369);
        this.dockableWindow2.TabIndex = 39;
        // 
        // dockableWindow1
        // 
        this.dockableWindow1.Controls.Add(this.panelDocuments);
        this.dockableWindow1.Location = new System.Drawing.Point(0, 0);
        this.dockableWindow1.Name = "dockableWindow1";
        this.dockableWindow1.Owner = this.ultraDockManager1;
        this.dockableWindow1.Size = new System.Drawing.Size(793, 369);
        this.dockableWindow1.TabIndex = 40;
        // 
        // windowDockingArea4
        // 
        this.windowDockingArea4.Controls.Add(this.dockableWindow2);
        this.windowDockingArea4.Dock = System.Windows.Forms.DockStyle.Right;
        this.windowDockingArea4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.windowDockingArea4.Location = new System.Drawing.Point(793, 150);
        this.windowDockingArea4.Name = "windowDockingArea4";
        this.windowDockingArea4.Owner = this.ultraDockManager1;
        this.windowDockingArea4.Size = new System.Drawing.Size(391, 369);
        this.windowDockingArea4.TabIndex = 0;
        // 
        // windowDockingArea2
        // 
        this.windowDockingArea2.Controls.Add(this.dockableWindow1);
        this.windowDockingArea2.Dock = System.Windows.Forms.DockStyle.Fill;
        this.windowDockingArea2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.windowDockingArea2.Location = new System.Drawing.Point(0, 150);
        this.windowDockingArea2.Name = "windowDockingArea2";
        this.windowDockingArea2.Owner = this.ultraDockManager1;
        this.windowDockingArea2.Size = new System.Drawing.Size(793, 369);
        this.windowDockingArea2.TabIndex = 33;
        // 
        // windowDockingArea1
        // 
        this.windowDockingArea1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.windowDockingArea1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.windowDockingArea1.Location = new System.Drawing.Point(8, 8);
        this.windowDockingArea1.Name = "windowDockingArea1";
        this.windowDockingArea1.Owner = this.ultraDockManager1;
        this.windowDockingArea1.Size = new System.Drawing.Size(1136, 95);
        this.windowDockingArea1.TabIndex = 0;
        // 
        // windowDockingArea6
        // 
        this.windowDockingArea6.Dock = System.Windows.Forms.DockStyle.Fill;
        this.windowDockingArea6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.windowDockingArea6.Location = new System.Drawing.Point(0, 527);
        this.windowDockingArea6.Name = "windowDockingArea6";
        this.windowDockingArea6.Owner = this.ultraDockManager1;
        this.windowDockingArea6.Size = new System.Drawing.Size(260, 511);
        this.windowDockingArea6.TabIndex = 47;
        // 
        // frmMain
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(1184, 764);
        this.Controls.Add(this._frmMainAutoHideControl);
        this.Controls.Add(this.windowDockingArea2);
        this.Controls.Add(this.windowDockingArea4);
        this.Controls.Add(this.windowDockingArea3);
        this.Controls.Add(this._frmMainUnpinnedTabAreaTop);
        this.Controls.Add(this._frmMainUnpinnedTabAreaBottom);
        this.Controls.Add(this._frmMainUnpinnedTabAreaLeft);
        this.Controls.Add(this._frmMainUnpinnedTabAreaRight);
        this.Controls.Add(this._DocumentTypeForm_Toolbars_Dock_Area_Left);
        this.Controls.Add(this._DocumentTypeForm_Toolbars_Dock_Area_Right);
        this.Controls.Add(this._DocumentTypeForm_Toolbars_Dock_Area_Top);
        this.Controls.Add(this._DocumentTypeForm_Toolbars_Dock_Area_Bottom);
        this.Controls.Add(this.statusBar);
        this.KeyPreview = true;
        this.MinimumSize = new System.Drawing.Size(900, 38);
        this.Name = "frmMain";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "DbScanner";
        this.Shown += new System.EventHandler(this.frmMain_Shown);
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
        this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmMain_KeyDown);
        this.panelThumbnails.ClientArea.ResumeLayout(false);
        this.panelThumbnails.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.lvwDetail)).EndInit();
        this.panelTagData.ClientArea.ResumeLayout(false);
        this.panelTagData.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.lvTagData)).EndInit();
        this.panelDocuments.ClientArea.ResumeLayout(false);
        this.panelDocuments.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.gridMain)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.tbmMainToolbar)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.ultraDockManager1)).EndInit();
        this.windowDockingArea3.ResumeLayout(false);
        this.dockableWindow3.ResumeLayout(false);
        this.dockableWindow2.ResumeLayout(false);
        this.dockableWindow1.ResumeLayout(false);
        this.windowDockingArea4.ResumeLayout(false);
        this.windowDockingArea2.ResumeLayout(false);
        this.ResumeLayout(false);

    }

    #endregion
  }
}
