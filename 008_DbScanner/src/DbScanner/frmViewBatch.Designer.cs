using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


using DBQuery.BusinessEntity;
using DbAcquire;
using DbAuditDLL;
using DbLoginLib;
using Infragistics.Win.UltraWinDock;





namespace DbScanner
{
    public partial class frmViewBatch : BaseForm
    {
        /// <summary>
        /// Designer-built layout: toolbar tools are registered twice, once on the toolbar and once
        /// on the manager, matched by key.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton ultraDateButton1 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FieldName");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FieldValue", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Descending, false);
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.UltraToolbar dockableToolbar = new Infragistics.Win.UltraWinToolbars.UltraToolbar("tbMainTool");
            Infragistics.Win.UltraWinToolbars.ButtonTool tbiPrint = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiPrint");
            Infragistics.Win.UltraWinToolbars.ButtonTool tbiZoomIn = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiZoomIn");
            Infragistics.Win.UltraWinToolbars.ButtonTool tbiZoomOut = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiZoomOut");
            Infragistics.Win.UltraWinToolbars.StateButtonTool tbiZoom100 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("tbiZoom100", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool tbiFitWidth = new Infragistics.Win.UltraWinToolbars.StateButtonTool("tbiFitWidth", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool tbiFitPage = new Infragistics.Win.UltraWinToolbars.StateButtonTool("tbiFitPage", "");
            Infragistics.Win.UltraWinToolbars.ButtonTool tbiRescan = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiRescan");
            Infragistics.Win.UltraWinToolbars.ButtonTool tbiConvertToDocument = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiConvertToDocument");
            Infragistics.Win.UltraWinToolbars.ButtonTool tbiRelegateToPreDoc = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiRelegateToPreDoc");
            Infragistics.Win.UltraWinToolbars.ButtonTool tbiDelete = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiDelete");
            Infragistics.Win.UltraWinToolbars.StateButtonTool tbiToggle = new Infragistics.Win.UltraWinToolbars.StateButtonTool("tbiToggle", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool tbiFrontAndBack = new Infragistics.Win.UltraWinToolbars.StateButtonTool("tbiFrontAndBack", "");
            Infragistics.Win.UltraWinToolbars.ButtonTool tbiRotateLeft = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiRotateLeft");
            Infragistics.Win.UltraWinToolbars.ButtonTool tbiRotateRight = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiRotateRight");
            Infragistics.Win.UltraWinToolbars.ButtonTool tbiFirst = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiFirst");
            Infragistics.Win.UltraWinToolbars.ButtonTool tbiPrevious = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiPrevious");
            Infragistics.Win.UltraWinToolbars.ButtonTool tbiNext = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiNext");
            Infragistics.Win.UltraWinToolbars.ButtonTool tbiLast = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiLast");
            Infragistics.Win.UltraWinToolbars.ButtonTool tbiExecuteLookup = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiExecuteLookup");
            Infragistics.Win.UltraWinToolbars.ButtonTool tbiAbort = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiAbort");
            Infragistics.Win.UltraWinToolbars.ButtonTool tbiValidate = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiValidate");
            Infragistics.Win.UltraWinToolbars.ButtonTool mniPrint = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniPrint");
            Infragistics.Win.Appearance appearance43 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmViewBatch));
            Infragistics.Win.UltraWinToolbars.ButtonTool toolCheckScanner2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniZoomIn");
            Infragistics.Win.Appearance appearance45 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool toolCheckScanner3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniZoomOut");
            Infragistics.Win.Appearance appearance46 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool mniRotateLeft = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniRotateLeft");
            Infragistics.Win.Appearance appearance44 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool mniRotateRight = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniRotateRight");
            Infragistics.Win.Appearance appearance47 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool mniViewPageFront = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniViewPageFront");
            Infragistics.Win.UltraWinToolbars.ButtonTool mniPreviousPage = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniPreviousPage");
            Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool mniAbout = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniAbout");
            Infragistics.Win.Appearance appearance49 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool tbiPrint2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiPrint");
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool tbiZoomIn2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiZoomIn");
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool tbiZoomOut2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiZoomOut");
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool tbiRotateLeft2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiRotateLeft");
            Infragistics.Win.Appearance toolCheckScannerForFront = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool tbiRotateRight2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiRotateRight");
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool tbiPrevious2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiPrevious");
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool tbiNext2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiNext");
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool tbiFront = new Infragistics.Win.UltraWinToolbars.StateButtonTool("tbiFront", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool tbiFrontAndBack2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("tbiFrontAndBack", "");
            Infragistics.Win.Appearance appearance50 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool tbiFitWidth2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("tbiFitWidth", "");
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool tbiFitPage2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("tbiFitPage", "");
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool tbiToggle2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("tbiToggle", "");
            Infragistics.Win.Appearance appearance51 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool tbiZoom100_2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("tbiZoom100", "");
            Infragistics.Win.Appearance appearance52 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool mniNextPage = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniNextPage");
            Infragistics.Win.Appearance appearance53 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool tbcZoomMode = new Infragistics.Win.UltraWinToolbars.StateButtonTool("tbcZoomMode", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool mniTogglePage = new Infragistics.Win.UltraWinToolbars.StateButtonTool("mniTogglePage", "");
            Infragistics.Win.Appearance appearance54 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool mniViewPageFrontBack = new Infragistics.Win.UltraWinToolbars.StateButtonTool("mniViewPageFrontBack", "");
            Infragistics.Win.Appearance appearance55 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool mniFitAll = new Infragistics.Win.UltraWinToolbars.StateButtonTool("mniFitAll", "");
            Infragistics.Win.Appearance appearance56 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool mniFitWidth = new Infragistics.Win.UltraWinToolbars.StateButtonTool("mniFitWidth", "");
            Infragistics.Win.Appearance appearance57 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool mniZoom100 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("mniZoom100", "");
            Infragistics.Win.Appearance appearance58 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance59 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool toolCkeck = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiRescan");
            Infragistics.Win.Appearance appearance60 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool tbiConvertToDocument2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiConvertToDocument");
            Infragistics.Win.Appearance appearance61 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool tbiRelegateToPreDoc2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiRelegateToPreDoc");
            Infragistics.Win.Appearance appearance62 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool tbiAbort2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiAbort");
            Infragistics.Win.Appearance appearance63 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool tbiValidate2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiValidate");
            Infragistics.Win.Appearance appearance64 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool tbiDelete2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiDelete");
            Infragistics.Win.Appearance appearance65 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool tbiExecuteLookup2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiExecuteLookup");
            Infragistics.Win.Appearance appearance66 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool tbiFirst2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiFirst");
            Infragistics.Win.Appearance appearance67 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool tbiLast2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiLast");
            Infragistics.Win.Appearance appearance68 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel1 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel2 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinDock.DockAreaPane _DisplayForm_Toolbars_Dock_Area_Left_DockAreaPane1 = new Infragistics.Win.UltraWinDock.DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.DockedLeft, new System.Guid("8ae30924-6fbf-4d7b-8adb-e87c57db73ca"));
            Infragistics.Win.UltraWinDock.DockableControlPane _DisplayFormUnpinnedTabAreaLeft_DockableControlPane1 = new Infragistics.Win.UltraWinDock.DockableControlPane(new System.Guid("e4cd50d9-15fd-4ae8-acf9-a3dfd47a6faf"), new System.Guid("00000000-0000-0000-0000-000000000000"), -1, new System.Guid("8ae30924-6fbf-4d7b-8adb-e87c57db73ca"), -1);
            this.ultraPanel1 = new Infragistics.Win.Misc.UltraPanel();
            this.txtString = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtFloatingPoint = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.txtCurrency = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
            this.cboTime = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.cboDate = new Infragistics.Win.UltraWinSchedule.UltraCalendarCombo();
            this.gvwTableDetail = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.btnOK = new Infragistics.Win.Misc.UltraButton();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this._DisplayForm_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.tbmMain = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._DisplayForm_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._DisplayForm_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._DisplayForm_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.stbMain = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
            this.psdPreview = new System.Windows.Forms.PageSetupDialog();
            this.upnImageContainer = new Infragistics.Win.Misc.UltraPanel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.imvFront = new DbImageViewer.uctlImageViewer();
            this.imvBack = new DbImageViewer.uctlImageViewer();
            this.ultraDockManager1 = new Infragistics.Win.UltraWinDock.UltraDockManager(this.components);
            this._DisplayFormUnpinnedTabAreaLeft = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._DisplayFormUnpinnedTabAreaRight = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._DisplayFormUnpinnedTabAreaTop = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._DisplayFormUnpinnedTabAreaBottom = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._DisplayFormAutoHideControl = new Infragistics.Win.UltraWinDock.AutoHideControl();
            this.windowDockingArea1 = new Infragistics.Win.UltraWinDock.WindowDockingArea();
            this.dockableWindow1 = new Infragistics.Win.UltraWinDock.DockableWindow();
            this.dbImageAcquire1 = new DbAcquire.DbImageAcquire(this.components);
            this.ultraPanel1.ClientArea.SuspendLayout();
            this.ultraPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtString)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFloatingPoint)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCurrency)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvwTableDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbmMain)).BeginInit();
            this.upnImageContainer.ClientArea.SuspendLayout();
            this.upnImageContainer.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraDockManager1)).BeginInit();
            this.windowDockingArea1.SuspendLayout();
            this.dockableWindow1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraPanel1
            // 
            // 
            // ultraPanel1.ClientArea
            // 
            this.ultraPanel1.ClientArea.Controls.Add(this.txtString);
            this.ultraPanel1.ClientArea.Controls.Add(this.txtFloatingPoint);
            this.ultraPanel1.ClientArea.Controls.Add(this.txtCurrency);
            this.ultraPanel1.ClientArea.Controls.Add(this.cboTime);
            this.ultraPanel1.ClientArea.Controls.Add(this.cboDate);
            this.ultraPanel1.ClientArea.Controls.Add(this.gvwTableDetail);
            this.ultraPanel1.ClientArea.Controls.Add(this.btnOK);
            this.ultraPanel1.ClientArea.Controls.Add(this.btnCancel);
            this.ultraPanel1.Location = new System.Drawing.Point(0, 18);
            this.ultraPanel1.Name = "ultraPanel1";
            this.ultraPanel1.Size = new System.Drawing.Size(281, 667);
            this.ultraPanel1.TabIndex = 2;
            // 
            // txtString
            // 
            this.txtString.Location = new System.Drawing.Point(46, 373);
            this.txtString.Name = "txtString";
            this.txtString.Size = new System.Drawing.Size(100, 21);
            this.txtString.TabIndex = 36;
            this.txtString.Text = "ultraTextEditor1";
            this.txtString.Visible = false;
            // 
            // txtFloatingPoint
            // 
            this.txtFloatingPoint.Location = new System.Drawing.Point(46, 346);
            this.txtFloatingPoint.Name = "txtFloatingPoint";
            this.txtFloatingPoint.Size = new System.Drawing.Size(100, 21);
            this.txtFloatingPoint.TabIndex = 35;
            this.txtFloatingPoint.Visible = false;
            // 
            // txtCurrency
            // 
            this.txtCurrency.AlwaysInEditMode = true;
            this.txtCurrency.Location = new System.Drawing.Point(46, 319);
            this.txtCurrency.MaskInput = "";
            this.txtCurrency.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.txtCurrency.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
            this.txtCurrency.Name = "txtCurrency";
            this.txtCurrency.Size = new System.Drawing.Size(100, 21);
            this.txtCurrency.TabIndex = 34;
            this.txtCurrency.Visible = false;
            // 
            // cboTime
            // 
            this.cboTime.CausesValidation = false;
            this.cboTime.DateTime = new System.DateTime(0);
            this.cboTime.DropDownButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this.cboTime.Location = new System.Drawing.Point(46, 292);
            this.cboTime.MaskInput = "";
            this.cboTime.Name = "cboTime";
            this.cboTime.PromptChar = ' ';
            this.cboTime.Size = new System.Drawing.Size(83, 21);
            this.cboTime.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.OnMouseEnter;
            this.cboTime.SpinWrap = true;
            this.cboTime.TabIndex = 33;
            this.cboTime.Value = null;
            this.cboTime.Visible = false;
            // 
            // cboDate
            // 
            this.cboDate.AllowMonthPopup = false;
            this.cboDate.AutoSelect = false;
            this.cboDate.BackColor = System.Drawing.SystemColors.Window;
            this.cboDate.DateButtons.Add(ultraDateButton1);
            this.cboDate.Location = new System.Drawing.Point(46, 265);
            this.cboDate.Name = "cboDate";
            this.cboDate.NonAutoSizeHeight = 21;
            this.cboDate.NullDateLabel = "";
            this.cboDate.Size = new System.Drawing.Size(83, 21);
            this.cboDate.TabIndex = 32;
            this.cboDate.Value = new System.DateTime(2011, 7, 15, 0, 0, 0, 0);
            this.cboDate.Visible = false;
            // 
            // gvwTableDetail
            // 
            this.gvwTableDetail.AllowDrop = true;
            this.gvwTableDetail.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance22.BackColor = System.Drawing.SystemColors.Window;
            appearance22.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.gvwTableDetail.DisplayLayout.Appearance = appearance22;
            this.gvwTableDetail.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridColumn1.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.CellSelect;
            ultraGridColumn1.Header.Caption = "Field Name";
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Width = 133;
            ultraGridColumn2.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            ultraGridColumn2.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.CellSelect;
            ultraGridColumn2.Header.Caption = "Field Value";
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Width = 100;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2});
            this.gvwTableDetail.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.gvwTableDetail.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gvwTableDetail.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance23.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance23.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance23.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance23.BorderColor = System.Drawing.SystemColors.Window;
            this.gvwTableDetail.DisplayLayout.GroupByBox.Appearance = appearance23;
            appearance24.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gvwTableDetail.DisplayLayout.GroupByBox.BandLabelAppearance = appearance24;
            this.gvwTableDetail.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gvwTableDetail.DisplayLayout.GroupByBox.Hidden = true;
            appearance25.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance25.BackColor2 = System.Drawing.SystemColors.Control;
            appearance25.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance25.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gvwTableDetail.DisplayLayout.GroupByBox.PromptAppearance = appearance25;
            this.gvwTableDetail.DisplayLayout.MaxColScrollRegions = 1;
            this.gvwTableDetail.DisplayLayout.MaxRowScrollRegions = 1;
            appearance26.BackColor = System.Drawing.SystemColors.Window;
            appearance26.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gvwTableDetail.DisplayLayout.Override.ActiveCellAppearance = appearance26;
            appearance27.BackColor = System.Drawing.SystemColors.Highlight;
            appearance27.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.gvwTableDetail.DisplayLayout.Override.ActiveRowAppearance = appearance27;
            this.gvwTableDetail.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.Yes;
            this.gvwTableDetail.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.gvwTableDetail.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.gvwTableDetail.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gvwTableDetail.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gvwTableDetail.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance28.BackColor = System.Drawing.SystemColors.Window;
            this.gvwTableDetail.DisplayLayout.Override.CardAreaAppearance = appearance28;
            appearance29.BorderColor = System.Drawing.Color.Silver;
            appearance29.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.gvwTableDetail.DisplayLayout.Override.CellAppearance = appearance29;
            this.gvwTableDetail.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.CellSelect;
            this.gvwTableDetail.DisplayLayout.Override.CellMultiLine = Infragistics.Win.DefaultableBoolean.False;
            this.gvwTableDetail.DisplayLayout.Override.CellPadding = 0;
            appearance30.BackColor = System.Drawing.SystemColors.Control;
            appearance30.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance30.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance30.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance30.BorderColor = System.Drawing.SystemColors.Window;
            this.gvwTableDetail.DisplayLayout.Override.GroupByRowAppearance = appearance30;
            appearance31.TextHAlignAsString = "Left";
            this.gvwTableDetail.DisplayLayout.Override.HeaderAppearance = appearance31;
            this.gvwTableDetail.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.Select;
            this.gvwTableDetail.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance32.BackColor = System.Drawing.SystemColors.Window;
            appearance32.BorderColor = System.Drawing.Color.Silver;
            this.gvwTableDetail.DisplayLayout.Override.RowAppearance = appearance32;
            this.gvwTableDetail.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.gvwTableDetail.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.gvwTableDetail.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.gvwTableDetail.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.gvwTableDetail.DisplayLayout.Override.SupportDataErrorInfo = Infragistics.Win.UltraWinGrid.SupportDataErrorInfo.RowsAndCells;
            appearance33.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gvwTableDetail.DisplayLayout.Override.TemplateAddRowAppearance = appearance33;
            this.gvwTableDetail.DisplayLayout.Override.WrapHeaderText = Infragistics.Win.DefaultableBoolean.True;
            this.gvwTableDetail.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
            this.gvwTableDetail.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gvwTableDetail.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.gvwTableDetail.Location = new System.Drawing.Point(3, 0);
            this.gvwTableDetail.Name = "gvwTableDetail";
            this.gvwTableDetail.Size = new System.Drawing.Size(275, 591);
            this.gvwTableDetail.TabIndex = 31;
            this.gvwTableDetail.ClickCell += new Infragistics.Win.UltraWinGrid.ClickCellEventHandler(this.gvwTableDetail_ClickCell);
            this.gvwTableDetail.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gvwTableDetail_KeyDown);
            this.gvwTableDetail.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.gvwTableDetail_InitializeRow);
            this.gvwTableDetail.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.gvwTableDetail_KeyPress);
            this.gvwTableDetail.CellDataError += new Infragistics.Win.UltraWinGrid.CellDataErrorEventHandler(this.gvwTableDetail_CellDataError);
            this.gvwTableDetail.AfterRowActivate += new System.EventHandler(this.gvwTableDetail_AfterRowActivate);
            this.gvwTableDetail.CellChange += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.gvwTableDetail_CellChange);
            this.gvwTableDetail.KeyUp += new System.Windows.Forms.KeyEventHandler(this.gvwTableDetail_KeyUp);
            this.gvwTableDetail.BeforePerformAction += new Infragistics.Win.UltraWinGrid.BeforeUltraGridPerformActionEventHandler(this.gvwTableDetail_BeforePerformAction);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(118, 632);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 30;
            this.btnOK.Tag = "";
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(199, 632);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 29;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // _DisplayForm_Toolbars_Dock_Area_Left
            // 
            this._DisplayForm_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DisplayForm_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
            this._DisplayForm_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._DisplayForm_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DisplayForm_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 43);
            this._DisplayForm_Toolbars_Dock_Area_Left.Name = "_DisplayForm_Toolbars_Dock_Area_Left";
            this._DisplayForm_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 685);
            this._DisplayForm_Toolbars_Dock_Area_Left.ToolbarsManager = this.tbmMain;
            // 
            // tbmMain
            // 
            this.tbmMain.DesignerFlags = 1;
            this.tbmMain.DockWithinContainer = this;
            this.tbmMain.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
            this.tbmMain.LockToolbars = true;
            this.tbmMain.RuntimeCustomizationOptions = Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.None;
            this.tbmMain.ShowFullMenusDelay = 500;
            this.tbmMain.ShowQuickCustomizeButton = false;
            this.tbmMain.ShowShortcutsInToolTips = true;

            dockableToolbar.DockedColumn = 0;
            dockableToolbar.DockedRow = 0;
            dockableToolbar.FloatingLocation = new System.Drawing.Point(222, -775);
            dockableToolbar.FloatingSize = new System.Drawing.Size(630, 126);

            tbiZoomIn.InstanceProps.IsFirstInGroup = true;
            tbiZoom100.InstanceProps.IsFirstInGroup = true;
            tbiRescan.InstanceProps.IsFirstInGroup = true;
            tbiToggle.InstanceProps.IsFirstInGroup = true;
            tbiRotateLeft.InstanceProps.IsFirstInGroup = true;
            tbiFirst.InstanceProps.IsFirstInGroup = true;
            tbiExecuteLookup.InstanceProps.IsFirstInGroup = true;

            dockableToolbar.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            tbiPrint,
            tbiZoomIn,
            tbiZoomOut,
            tbiZoom100,
            tbiFitWidth,
            tbiFitPage,
            tbiRescan,
            tbiConvertToDocument,
            tbiRelegateToPreDoc,
            tbiDelete,
            tbiToggle,
            tbiFrontAndBack,
            tbiRotateLeft,
            tbiRotateRight,
            tbiFirst,
            tbiPrevious,
            tbiNext,
            tbiLast,
            tbiExecuteLookup,
            tbiAbort,
            tbiValidate});
            dockableToolbar.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
            dockableToolbar.ShowInToolbarList = false;
            dockableToolbar.Text = "tbMainTool";
            this.tbmMain.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            dockableToolbar});
            this.tbmMain.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.True;
            this.tbmMain.ToolbarSettings.AllowFloating = Infragistics.Win.DefaultableBoolean.True;
            appearance43.Image = ((object)(resources.GetObject("appearance39.Image")));
            mniPrint.SharedPropsInternal.AppearancesSmall.Appearance = appearance43;
            mniPrint.SharedPropsInternal.Caption = "&Print";
            mniPrint.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
            appearance45.Image = global::DbScanner.Properties.Resources.Zoom_in16;
            toolCheckScanner2.SharedPropsInternal.AppearancesSmall.Appearance = appearance45;
            toolCheckScanner2.SharedPropsInternal.Caption = "Zoom &In";
            appearance46.Image = global::DbScanner.Properties.Resources.Zoom_Out16;
            toolCheckScanner3.SharedPropsInternal.AppearancesSmall.Appearance = appearance46;
            toolCheckScanner3.SharedPropsInternal.Caption = "Zoom &Out";
            appearance44.Image = global::DbScanner.Properties.Resources.RotateLeft24;
            mniRotateLeft.SharedPropsInternal.AppearancesSmall.Appearance = appearance44;
            mniRotateLeft.SharedPropsInternal.Caption = "Rotate Le&ft";
            appearance47.Image = ((object)(resources.GetObject("appearance50.Image")));
            mniRotateRight.SharedPropsInternal.AppearancesSmall.Appearance = appearance47;
            mniRotateRight.SharedPropsInternal.Caption = "Rotate &Right";
            mniViewPageFront.SharedPropsInternal.Caption = "View Pa&ge Front";
            appearance48.Image = ((object)(resources.GetObject("appearance53.Image")));
            mniPreviousPage.SharedPropsInternal.AppearancesSmall.Appearance = appearance48;
            mniPreviousPage.SharedPropsInternal.Caption = "Previo&us Page";
            appearance49.Image = global::DbScanner.Properties.Resources.about16;
            mniAbout.SharedPropsInternal.AppearancesSmall.Appearance = appearance49;
            mniAbout.SharedPropsInternal.Caption = "&About";
            mniAbout.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.F1;
            appearance18.Image = ((object)(resources.GetObject("appearance21.Image")));
            tbiPrint2.SharedPropsInternal.AppearancesLarge.Appearance = appearance18;
            tbiPrint2.SharedPropsInternal.Caption = "Print Document";
            appearance19.Image = ((object)(resources.GetObject("appearance22.Image")));
            tbiZoomIn2.SharedPropsInternal.AppearancesLarge.Appearance = appearance19;
            tbiZoomIn2.SharedPropsInternal.Caption = "Zoom In";
            appearance20.Image = ((object)(resources.GetObject("appearance23.Image")));
            tbiZoomOut2.SharedPropsInternal.AppearancesLarge.Appearance = appearance20;
            tbiZoomOut2.SharedPropsInternal.Caption = "Zoom Out";
            toolCheckScannerForFront.Image = ((object)(resources.GetObject("appearance26.Image")));
            tbiRotateLeft2.SharedPropsInternal.AppearancesLarge.Appearance = toolCheckScannerForFront;
            tbiRotateLeft2.SharedPropsInternal.Caption = "Rotate Left";
            appearance21.Image = ((object)(resources.GetObject("appearance27.Image")));
            tbiRotateRight2.SharedPropsInternal.AppearancesLarge.Appearance = appearance21;
            tbiRotateRight2.SharedPropsInternal.Caption = "Rotate Right";
            appearance10.Image = ((object)(resources.GetObject("appearance31.Image")));
            tbiPrevious2.SharedPropsInternal.AppearancesLarge.Appearance = appearance10;
            tbiPrevious2.SharedPropsInternal.Caption = "Previous";
            appearance11.Image = ((object)(resources.GetObject("appearance32.Image")));
            tbiNext2.SharedPropsInternal.AppearancesLarge.Appearance = appearance11;
            tbiNext2.SharedPropsInternal.Caption = "Next";
            tbiFront.SharedPropsInternal.Caption = "Front";
            tbiFront.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            appearance50.Image = global::DbScanner.Properties.Resources.duplex_doc_one_or_both_sides24;
            tbiFrontAndBack2.SharedPropsInternal.AppearancesLarge.Appearance = appearance50;
            tbiFrontAndBack2.SharedPropsInternal.Caption = "View Front And Back";
            appearance12.Image = ((object)(resources.GetObject("appearance24.Image")));
            tbiFitWidth2.SharedPropsInternal.AppearancesLarge.Appearance = appearance12;
            tbiFitWidth2.SharedPropsInternal.Caption = "Fit Width";
            appearance13.Image = ((object)(resources.GetObject("appearance25.Image")));
            tbiFitPage2.SharedPropsInternal.AppearancesLarge.Appearance = appearance13;
            tbiFitPage2.SharedPropsInternal.Caption = "Fit Page";
            appearance51.Image = global::DbScanner.Properties.Resources.duplex_doc_toggle_front_back_24;
            tbiToggle2.SharedPropsInternal.AppearancesLarge.Appearance = appearance51;
            tbiToggle2.SharedPropsInternal.Caption = "Toggle Front and Back";
            appearance52.Image = global::DbScanner.Properties.Resources.Window24;
            tbiZoom100_2.SharedPropsInternal.AppearancesLarge.Appearance = appearance52;
            tbiZoom100_2.SharedPropsInternal.Caption = "Zoom 100%";
            appearance53.Image = ((object)(resources.GetObject("appearance56.Image")));
            mniNextPage.SharedPropsInternal.AppearancesSmall.Appearance = appearance53;
            mniNextPage.SharedPropsInternal.Caption = "&Next Page";
            tbcZoomMode.SharedPropsInternal.Caption = "Zoom";
            tbcZoomMode.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            appearance54.Image = global::DbScanner.Properties.Resources.duplex_doc_toggle_front_back_24;
            mniTogglePage.SharedPropsInternal.AppearancesSmall.Appearance = appearance54;
            mniTogglePage.SharedPropsInternal.Caption = "&Toggle Page Front and Back";
            appearance55.Image = global::DbScanner.Properties.Resources.duplex_doc_one_or_both_sides24;
            mniViewPageFrontBack.SharedPropsInternal.AppearancesSmall.Appearance = appearance55;
            mniViewPageFrontBack.SharedPropsInternal.Caption = "View Page Front &Back";
            appearance56.Image = ((object)(resources.GetObject("appearance29.Image")));
            mniFitAll.SharedPropsInternal.AppearancesSmall.Appearance = appearance56;
            mniFitAll.SharedPropsInternal.Caption = "F&it Page";
            appearance57.Image = ((object)(resources.GetObject("appearance52.Image")));
            mniFitWidth.SharedPropsInternal.AppearancesSmall.Appearance = appearance57;
            mniFitWidth.SharedPropsInternal.Caption = "Fit &Width";
            appearance58.Image = global::DbScanner.Properties.Resources.Window24;
            mniZoom100.SharedPropsInternal.AppearancesLarge.Appearance = appearance58;
            appearance59.Image = global::DbScanner.Properties.Resources.Window24;
            mniZoom100.SharedPropsInternal.AppearancesSmall.Appearance = appearance59;
            mniZoom100.SharedPropsInternal.Caption = "Zoom &100%";
            mniZoom100.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyInMenus;
            appearance60.Image = ((object)(resources.GetObject("appearance11.Image")));
            toolCkeck.SharedPropsInternal.AppearancesLarge.Appearance = appearance60;
            toolCkeck.SharedPropsInternal.Caption = "Rescan Image";
            appearance61.Image = ((object)(resources.GetObject("appearance12.Image")));
            tbiConvertToDocument2.SharedPropsInternal.AppearancesLarge.Appearance = appearance61;
            tbiConvertToDocument2.SharedPropsInternal.Caption = "Convert to Document";
            appearance62.Image = ((object)(resources.GetObject("appearance13.Image")));
            tbiRelegateToPreDoc2.SharedPropsInternal.AppearancesLarge.Appearance = appearance62;
            tbiRelegateToPreDoc2.SharedPropsInternal.Caption = "Relegate to previous document";
            appearance63.Image = ((object)(resources.GetObject("appearance14.Image")));
            tbiAbort2.SharedPropsInternal.AppearancesLarge.Appearance = appearance63;
            tbiAbort2.SharedPropsInternal.Caption = "Abort";
            appearance64.Image = ((object)(resources.GetObject("appearance15.Image")));
            tbiValidate2.SharedPropsInternal.AppearancesLarge.Appearance = appearance64;
            tbiValidate2.SharedPropsInternal.Caption = "Validate";
            appearance65.Image = ((object)(resources.GetObject("appearance16.Image")));
            tbiDelete2.SharedPropsInternal.AppearancesLarge.Appearance = appearance65;
            tbiDelete2.SharedPropsInternal.Caption = "Delete";
            appearance66.Image = ((object)(resources.GetObject("appearance17.Image")));
            tbiExecuteLookup2.SharedPropsInternal.AppearancesLarge.Appearance = appearance66;
            tbiExecuteLookup2.SharedPropsInternal.Caption = "Execute lookup";
            tbiExecuteLookup2.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.F8;
            appearance67.Image = global::DbScanner.Properties.Resources.first24;
            tbiFirst2.SharedPropsInternal.AppearancesLarge.Appearance = appearance67;
            tbiFirst2.SharedPropsInternal.Caption = "First";
            appearance68.Image = global::DbScanner.Properties.Resources.last24;
            tbiLast2.SharedPropsInternal.AppearancesLarge.Appearance = appearance68;
            tbiLast2.SharedPropsInternal.Caption = "Last";
            this.tbmMain.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            mniPrint,
            toolCheckScanner2,
            toolCheckScanner3,
            mniRotateLeft,
            mniRotateRight,
            mniViewPageFront,
            mniPreviousPage,
            mniAbout,
            tbiPrint2,
            tbiZoomIn2,
            tbiZoomOut2,
            tbiRotateLeft2,
            tbiRotateRight2,
            tbiPrevious2,
            tbiNext2,
            tbiFront,
            tbiFrontAndBack2,
            tbiFitWidth2,
            tbiFitPage2,
            tbiToggle2,
            tbiZoom100_2,
            mniNextPage,
            tbcZoomMode,
            mniTogglePage,
            mniViewPageFrontBack,
            mniFitAll,
            mniFitWidth,
            mniZoom100,
            toolCkeck,
            tbiConvertToDocument2,
            tbiRelegateToPreDoc2,
            tbiAbort2,
            tbiValidate2,
            tbiDelete2,
            tbiExecuteLookup2,
            tbiFirst2,
            tbiLast2});

            this.tbmMain.UseLargeImagesOnToolbar = true;
            this.tbmMain.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.tbmMain_ToolClick);
            // 
            // _DisplayForm_Toolbars_Dock_Area_Right
            // 
            this._DisplayForm_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DisplayForm_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
            this._DisplayForm_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._DisplayForm_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DisplayForm_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(1162, 43);
            this._DisplayForm_Toolbars_Dock_Area_Right.Name = "_DisplayForm_Toolbars_Dock_Area_Right";
            this._DisplayForm_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 685);
            this._DisplayForm_Toolbars_Dock_Area_Right.ToolbarsManager = this.tbmMain;
            // 
            // _DisplayForm_Toolbars_Dock_Area_Top
            // 
            this._DisplayForm_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DisplayForm_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
            this._DisplayForm_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._DisplayForm_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DisplayForm_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._DisplayForm_Toolbars_Dock_Area_Top.Name = "_DisplayForm_Toolbars_Dock_Area_Top";
            this._DisplayForm_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(1162, 43);
            this._DisplayForm_Toolbars_Dock_Area_Top.ToolbarsManager = this.tbmMain;
            // 
            // _DisplayForm_Toolbars_Dock_Area_Bottom
            // 
            this._DisplayForm_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DisplayForm_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
            this._DisplayForm_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._DisplayForm_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DisplayForm_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 728);
            this._DisplayForm_Toolbars_Dock_Area_Bottom.Name = "_DisplayForm_Toolbars_Dock_Area_Bottom";
            this._DisplayForm_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(1162, 0);
            this._DisplayForm_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.tbmMain;
            // 
            // stbMain
            // 
            this.stbMain.Location = new System.Drawing.Point(0, 728);
            this.stbMain.Name = "stbMain";
            ultraStatusPanel1.Key = "CurEnv";
            ultraStatusPanel1.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Automatic;
            ultraStatusPanel2.Key = "StatusInfo";
            ultraStatusPanel2.Width = 2000;
            this.stbMain.Panels.AddRange(new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel[] {
            ultraStatusPanel1,
            ultraStatusPanel2});
            this.stbMain.Size = new System.Drawing.Size(1162, 23);
            this.stbMain.TabIndex = 30;
            // 
            // upnImageContainer
            // 
            this.upnImageContainer.AutoSize = true;
            // 
            // upnImageContainer.ClientArea
            // 
            this.upnImageContainer.ClientArea.Controls.Add(this.splitContainer1);
            this.upnImageContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.upnImageContainer.Location = new System.Drawing.Point(286, 43);
            this.upnImageContainer.Name = "upnImageContainer";
            this.upnImageContainer.Size = new System.Drawing.Size(876, 685);
            this.upnImageContainer.TabIndex = 36;
            this.upnImageContainer.Text = "ultraPanel1";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.imvFront);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.imvBack);
            this.splitContainer1.Size = new System.Drawing.Size(876, 685);
            this.splitContainer1.SplitterDistance = 292;
            this.splitContainer1.TabIndex = 0;
            // 
            // imvFront
            // 
            this.imvFront.AnnotationContextMenu = true;
            this.imvFront.BackColor = System.Drawing.SystemColors.ControlLight;
            this.imvFront.BandingMode = DbImageViewer.uctlImageViewer.BandingEnums.None;
            this.imvFront.DisplayAnnotations = false;
            this.imvFront.DisplayHeader = true;
            this.imvFront.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imvFront.FileName = "";
            this.imvFront.FitPage = true;
            this.imvFront.FontName = "Arial";
            this.imvFront.FontSize = 20;
            this.imvFront.HighlightAlpha = 100;
            this.imvFront.HighlightAnnotations = false;
            this.imvFront.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Default;
            this.imvFront.Location = new System.Drawing.Point(0, 0);
            this.imvFront.MultiPage = false;
            this.imvFront.Name = "imvFront";
            this.imvFront.NewAnnotationMode = DbImageViewer.uctlImageViewer.AnnotationEnum.Underline;
            this.imvFront.NoteBackColor = System.Drawing.Color.Yellow;
            this.imvFront.NoteForeColor = System.Drawing.Color.Black;
            this.imvFront.PageIdx = 0;
            this.imvFront.PagesCount = 0;
            this.imvFront.Rotation = DbImageViewer.uctlImageViewer.RotationEnums.Rotate000;
            this.imvFront.Size = new System.Drawing.Size(292, 685);
            this.imvFront.TabIndex = 4;
            // 
            // imvBack
            // 
            this.imvBack.AnnotationContextMenu = true;
            this.imvBack.BackColor = System.Drawing.SystemColors.ControlLight;
            this.imvBack.BandingMode = DbImageViewer.uctlImageViewer.BandingEnums.None;
            this.imvBack.DisplayAnnotations = false;
            this.imvBack.DisplayHeader = true;
            this.imvBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imvBack.FileName = "";
            this.imvBack.FitPage = true;
            this.imvBack.FontName = "Arial";
            this.imvBack.FontSize = 20;
            this.imvBack.HighlightAlpha = 100;
            this.imvBack.HighlightAnnotations = false;
            this.imvBack.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Default;
            this.imvBack.Location = new System.Drawing.Point(0, 0);
            this.imvBack.MultiPage = false;
            this.imvBack.Name = "imvBack";
            this.imvBack.NewAnnotationMode = DbImageViewer.uctlImageViewer.AnnotationEnum.Underline;
            this.imvBack.NoteBackColor = System.Drawing.Color.Yellow;
            this.imvBack.NoteForeColor = System.Drawing.Color.Black;
            this.imvBack.PageIdx = 0;
            this.imvBack.PagesCount = 0;
            this.imvBack.Rotation = DbImageViewer.uctlImageViewer.RotationEnums.Rotate000;
            this.imvBack.Size = new System.Drawing.Size(580, 685);
            this.imvBack.TabIndex = 6;
            // 
            // ultraDockManager1
            // 
            this.ultraDockManager1.CompressUnpinnedTabs = false;
            _DisplayFormUnpinnedTabAreaLeft_DockableControlPane1.Control = this.ultraPanel1;
            _DisplayFormUnpinnedTabAreaLeft_DockableControlPane1.OriginalControlBounds = new System.Drawing.Rectangle(229, 69, 200, 388);
            _DisplayFormUnpinnedTabAreaLeft_DockableControlPane1.Size = new System.Drawing.Size(100, 100);
            _DisplayFormUnpinnedTabAreaLeft_DockableControlPane1.Text = "Tag Data";
            _DisplayForm_Toolbars_Dock_Area_Left_DockAreaPane1.Panes.AddRange(new Infragistics.Win.UltraWinDock.DockablePaneBase[] {
            _DisplayFormUnpinnedTabAreaLeft_DockableControlPane1});
            _DisplayForm_Toolbars_Dock_Area_Left_DockAreaPane1.Size = new System.Drawing.Size(281, 685);
            this.ultraDockManager1.DockAreas.AddRange(new Infragistics.Win.UltraWinDock.DockAreaPane[] {
            _DisplayForm_Toolbars_Dock_Area_Left_DockAreaPane1});
            this.ultraDockManager1.HostControl = this;
            this.ultraDockManager1.ShowCloseButton = false;
            this.ultraDockManager1.ShowPinButton = false;
            // 
            // _DisplayFormUnpinnedTabAreaLeft
            // 
            this._DisplayFormUnpinnedTabAreaLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this._DisplayFormUnpinnedTabAreaLeft.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._DisplayFormUnpinnedTabAreaLeft.Location = new System.Drawing.Point(0, 43);
            this._DisplayFormUnpinnedTabAreaLeft.Name = "_DisplayFormUnpinnedTabAreaLeft";
            this._DisplayFormUnpinnedTabAreaLeft.Owner = this.ultraDockManager1;
            this._DisplayFormUnpinnedTabAreaLeft.Size = new System.Drawing.Size(0, 685);
            this._DisplayFormUnpinnedTabAreaLeft.TabIndex = 42;
            // 
            // _DisplayFormUnpinnedTabAreaRight
            // 
            this._DisplayFormUnpinnedTabAreaRight.Dock = System.Windows.Forms.DockStyle.Right;
            this._DisplayFormUnpinnedTabAreaRight.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._DisplayFormUnpinnedTabAreaRight.Location = new System.Drawing.Point(1162, 43);
            this._DisplayFormUnpinnedTabAreaRight.Name = "_DisplayFormUnpinnedTabAreaRight";
            this._DisplayFormUnpinnedTabAreaRight.Owner = this.ultraDockManager1;
            this._DisplayFormUnpinnedTabAreaRight.Size = new System.Drawing.Size(0, 685);
            this._DisplayFormUnpinnedTabAreaRight.TabIndex = 43;
            // 
            // _DisplayFormUnpinnedTabAreaTop
            // 
            this._DisplayFormUnpinnedTabAreaTop.Dock = System.Windows.Forms.DockStyle.Top;
            this._DisplayFormUnpinnedTabAreaTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._DisplayFormUnpinnedTabAreaTop.Location = new System.Drawing.Point(0, 43);
            this._DisplayFormUnpinnedTabAreaTop.Name = "_DisplayFormUnpinnedTabAreaTop";
            this._DisplayFormUnpinnedTabAreaTop.Owner = this.ultraDockManager1;
            this._DisplayFormUnpinnedTabAreaTop.Size = new System.Drawing.Size(1162, 0);
            this._DisplayFormUnpinnedTabAreaTop.TabIndex = 44;
            // 
            // _DisplayFormUnpinnedTabAreaBottom
            // 
            this._DisplayFormUnpinnedTabAreaBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._DisplayFormUnpinnedTabAreaBottom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._DisplayFormUnpinnedTabAreaBottom.Location = new System.Drawing.Point(0, 728);
            this._DisplayFormUnpinnedTabAreaBottom.Name = "_DisplayFormUnpinnedTabAreaBottom";
            this._DisplayFormUnpinnedTabAreaBottom.Owner = this.ultraDockManager1;
            this._DisplayFormUnpinnedTabAreaBottom.Size = new System.Drawing.Size(1162, 0);
            this._DisplayFormUnpinnedTabAreaBottom.TabIndex = 45;
            // 
            // _DisplayFormAutoHideControl
            // 
            this._DisplayFormAutoHideControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._DisplayFormAutoHideControl.Location = new System.Drawing.Point(21, 64);
            this._DisplayFormAutoHideControl.Name = "_DisplayFormAutoHideControl";
            this._DisplayFormAutoHideControl.Owner = this.ultraDockManager1;
            this._DisplayFormAutoHideControl.Size = new System.Drawing.Size(18, 665);
            this._DisplayFormAutoHideControl.TabIndex = 46;
            // 
            // windowDockingArea1
            // 
            this.windowDockingArea1.Controls.Add(this.dockableWindow1);
            this.windowDockingArea1.Dock = System.Windows.Forms.DockStyle.Left;
            this.windowDockingArea1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.windowDockingArea1.Location = new System.Drawing.Point(0, 43);
            this.windowDockingArea1.Name = "windowDockingArea1";
            this.windowDockingArea1.Owner = this.ultraDockManager1;
            this.windowDockingArea1.Size = new System.Drawing.Size(286, 685);
            this.windowDockingArea1.TabIndex = 52;
            // 
            // dockableWindow1
            // 
            this.dockableWindow1.Controls.Add(this.ultraPanel1);
            this.dockableWindow1.Location = new System.Drawing.Point(0, 0);
            this.dockableWindow1.Name = "dockableWindow1";
            this.dockableWindow1.Owner = this.ultraDockManager1;
            this.dockableWindow1.Size = new System.Drawing.Size(281, 685);
            this.dockableWindow1.TabIndex = 57;
            // 
            // frmViewBatch
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(1162, 751);
            this.Controls.Add(this._DisplayFormAutoHideControl);
            this.Controls.Add(this.upnImageContainer);
            this.Controls.Add(this._DisplayFormUnpinnedTabAreaLeft);
            this.Controls.Add(this._DisplayFormUnpinnedTabAreaTop);
            this.Controls.Add(this._DisplayFormUnpinnedTabAreaBottom);
            this.Controls.Add(this._DisplayFormUnpinnedTabAreaRight);
            this.Controls.Add(this.windowDockingArea1);
            this.Controls.Add(this._DisplayForm_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._DisplayForm_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._DisplayForm_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._DisplayForm_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this.stbMain);
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(400, 300);
            this.Name = "frmViewBatch";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Display Form";
            this.Load += new System.EventHandler(this.frmViewBatch_Load);
            this.Shown += new System.EventHandler(this.frmViewBatch_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmViewBatch_FormClosed);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.frmViewBatch_KeyPress);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmViewBatch_KeyUp);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmViewBatch_FormClosing);
            this.ultraPanel1.ClientArea.ResumeLayout(false);
            this.ultraPanel1.ClientArea.PerformLayout();
            this.ultraPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtString)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFloatingPoint)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCurrency)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvwTableDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbmMain)).EndInit();
            this.upnImageContainer.ClientArea.ResumeLayout(false);
            this.upnImageContainer.ResumeLayout(false);
            this.upnImageContainer.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraDockManager1)).EndInit();
            this.windowDockingArea1.ResumeLayout(false);
            this.dockableWindow1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
