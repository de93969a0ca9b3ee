using System;
using Infragistics.Win.UltraWinGrid;

namespace DbScanner
{
	partial class frmViewBatchReport : BaseForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand band3 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn band3_col0 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Band 1");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name", 0);
			Infragistics.Win.UltraWinGrid.UltraGridBand band5 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 1", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn band5_col0 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Band 2");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ProfileID", 0);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ArchiveID", 1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name", 2);
			Infragistics.Win.UltraWinGrid.UltraGridBand band9 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 2", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn band9_col0 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Band 3");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("BatchID", 0);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ProfileID", 1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name", 2);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ScanDateTime", 3);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Status", 4);
			Infragistics.Win.UltraWinGrid.UltraGridBand band12 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 3", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn band12_col0 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Band 4");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn10 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("DocumentID", 0);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn11 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("BatchID", 1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn12 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name", 2);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn13 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Status", 3);
			Infragistics.Win.UltraWinGrid.UltraGridBand band14 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 4", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn14 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("PageID", 0);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn15 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("DocumentID", 1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn16 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name", 2);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn17 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Status", 3);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn18 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Icon", 4);
			Infragistics.Win.UltraWinGrid.ColScrollRegion band3Col0ScrollRegion = new Infragistics.Win.UltraWinGrid.ColScrollRegion(843);
			Infragistics.Win.UltraWinGrid.ColScrollRegion band5Col0ScrollRegion = new Infragistics.Win.UltraWinGrid.ColScrollRegion(791);
			Infragistics.Win.UltraWinGrid.ColScrollRegion band3Col1ScrollRegion = new Infragistics.Win.UltraWinGrid.ColScrollRegion(-7);
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.UltraToolbar mnuMain = new Infragistics.Win.UltraWinToolbars.UltraToolbar("mainMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool mnFile = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("mnFile");
			Infragistics.Win.UltraWinToolbars.UltraToolbar toolbarsManager_Toolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("toolbar");
			Infragistics.Win.UltraWinToolbars.ButtonTool tbiSave = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiSave");
			Infragistics.Win.UltraWinToolbars.ButtonTool tbiPrint = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiPrint");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool mnFile1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("mnFile");
			Infragistics.Win.UltraWinToolbars.ButtonTool mniSaveReport = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniSaveReport");
			Infragistics.Win.UltraWinToolbars.ButtonTool mniPrintReport = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniPrintReport");
			Infragistics.Win.UltraWinToolbars.ButtonTool mniSaveReport1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniSaveReport");
			Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool mniPrintReport1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("mniPrintReport");
			Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool tbiSave1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiSave");
			Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool tbiPrint1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("tbiPrint");
			Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
			this.frmViewBatchReport_Fill_Panel = new System.Windows.Forms.Panel();
			this.gridMain = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this._frmViewBatchReport_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.toolbarsManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
			this._frmViewBatchReport_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._frmViewBatchReport_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._frmViewBatchReport_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.printDialog = new System.Windows.Forms.PrintDialog();
			this.printDocument = new System.Drawing.Printing.PrintDocument();
			this.frmViewBatchReport_Fill_Panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridMain)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).BeginInit();
			this.SuspendLayout();
			// 
			// frmViewBatchReport_Fill_Panel
			// 
			this.frmViewBatchReport_Fill_Panel.Controls.Add(this.gridMain);
			this.frmViewBatchReport_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
			this.frmViewBatchReport_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.frmViewBatchReport_Fill_Panel.Location = new System.Drawing.Point(0, 62);
			this.frmViewBatchReport_Fill_Panel.Name = "frmViewBatchReport_Fill_Panel";
			this.frmViewBatchReport_Fill_Panel.Size = new System.Drawing.Size(845, 411);
			this.frmViewBatchReport_Fill_Panel.TabIndex = 0;
			// 
			// gridMain
			// 
			this.gridMain.AllowDrop = true;
			appearance1.BackColor = System.Drawing.SystemColors.Window;
			appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
			this.gridMain.DisplayLayout.Appearance = appearance1;
			this.gridMain.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
			band3_col0.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
			band3_col0.Header.VisiblePosition = 1;
			band3_col0.Width = 715;
			ultraGridColumn1.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
			ultraGridColumn1.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn1.Header.Caption = "Table Name";
			ultraGridColumn1.Header.VisiblePosition = 0;
			ultraGridColumn1.Width = 128;
			band3.Columns.AddRange(new object[] {
            band3_col0,
            ultraGridColumn1});
			band5.ColHeadersVisible = false;
			band5_col0.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
			band5_col0.Header.VisiblePosition = 3;
			band5_col0.Width = 266;
			ultraGridColumn2.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
			ultraGridColumn2.Header.VisiblePosition = 0;
			ultraGridColumn2.Hidden = true;
			ultraGridColumn2.Width = 368;
			ultraGridColumn3.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
			ultraGridColumn3.Header.VisiblePosition = 1;
			ultraGridColumn3.Hidden = true;
			ultraGridColumn3.Width = 66;
			ultraGridColumn4.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
			ultraGridColumn4.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn4.Header.Caption = "Profile Name";
			ultraGridColumn4.Header.VisiblePosition = 2;
			ultraGridColumn4.Width = 577;
			band5.Columns.AddRange(new object[] {
            band5_col0,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4});
			band5.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
			band9_col0.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
			band9_col0.Header.VisiblePosition = 5;
			band9_col0.Width = 120;
			ultraGridColumn5.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
			ultraGridColumn5.Header.VisiblePosition = 0;
			ultraGridColumn5.Hidden = true;
			ultraGridColumn5.Width = 213;
			ultraGridColumn6.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
			ultraGridColumn6.Header.VisiblePosition = 1;
			ultraGridColumn6.Hidden = true;
			ultraGridColumn6.Width = 73;
			ultraGridColumn7.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
			ultraGridColumn7.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn7.Header.Caption = "Batch Name";
			ultraGridColumn7.Header.VisiblePosition = 2;
			ultraGridColumn7.Width = 305;
			ultraGridColumn8.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
			ultraGridColumn8.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn8.Header.Caption = "Scan Date/Time";
			ultraGridColumn8.Header.VisiblePosition = 3;
			ultraGridColumn8.Width = 418;
			ultraGridColumn9.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
			ultraGridColumn9.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn9.Header.VisiblePosition = 4;
			ultraGridColumn9.Hidden = true;
			ultraGridColumn9.Width = 201;
			band9.Columns.AddRange(new object[] {
            band9_col0,
            ultraGridColumn5,
            ultraGridColumn6,
            ultraGridColumn7,
            ultraGridColumn8,
            ultraGridColumn9});
			band12.ColHeadersVisible = false;
			band12_col0.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
			band12_col0.Header.VisiblePosition = 4;
			band12_col0.Width = 120;
			ultraGridColumn10.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
			ultraGridColumn10.Header.VisiblePosition = 0;
			ultraGridColumn10.Hidden = true;
			ultraGridColumn10.Width = 242;
			ultraGridColumn11.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
			ultraGridColumn11.Header.VisiblePosition = 1;
			ultraGridColumn11.Hidden = true;
			ultraGridColumn11.Width = 97;
			ultraGridColumn12.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
			ultraGridColumn12.Header.Caption = "Document Name";
			ultraGridColumn12.Header.VisiblePosition = 2;
			ultraGridColumn12.Width = 305;
			ultraGridColumn13.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
			ultraGridColumn13.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn13.Header.VisiblePosition = 3;
			ultraGridColumn13.Width = 418;
			band12.Columns.AddRange(new object[] {
            band12_col0,
            ultraGridColumn10,
            ultraGridColumn11,
            ultraGridColumn12,
            ultraGridColumn13});
			ultraGridColumn14.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
			ultraGridColumn14.Header.VisiblePosition = 0;
			ultraGridColumn14.Hidden = true;
			ultraGridColumn14.Width = 278;
			ultraGridColumn15.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
			ultraGridColumn15.Header.VisiblePosition = 1;
			ultraGridColumn15.Hidden = true;
			ultraGridColumn15.Width = 138;
			ultraGridColumn16.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
			ultraGridColumn16.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn16.Header.Caption = "Page Name";
			ultraGridColumn16.Header.VisiblePosition = 2;
			ultraGridColumn16.Width = 367;
			ultraGridColumn17.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
			ultraGridColumn17.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn17.Header.VisiblePosition = 4;
			ultraGridColumn17.Width = 215;
			ultraGridColumn18.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
			ultraGridColumn18.Header.Caption = "";
			ultraGridColumn18.Header.VisiblePosition = 3;
			ultraGridColumn18.Width = 261;
			band14.Columns.AddRange(new object[] {
            ultraGridColumn14,
            ultraGridColumn15,
            ultraGridColumn16,
            ultraGridColumn17,
            ultraGridColumn18});
			this.gridMain.DisplayLayout.BandsSerializer.Add(band3);
			this.gridMain.DisplayLayout.BandsSerializer.Add(band5);
			this.gridMain.DisplayLayout.BandsSerializer.Add(band9);
			this.gridMain.DisplayLayout.BandsSerializer.Add(band12);
			this.gridMain.DisplayLayout.BandsSerializer.Add(band14);
			this.gridMain.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.gridMain.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
			this.gridMain.DisplayLayout.ColScrollRegions.Add(band3Col0ScrollRegion);
			this.gridMain.DisplayLayout.ColScrollRegions.Add(band5Col0ScrollRegion);
			this.gridMain.DisplayLayout.ColScrollRegions.Add(band3Col1ScrollRegion);
			appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
			appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance2.BorderColor = System.Drawing.SystemColors.Window;
			this.gridMain.DisplayLayout.GroupByBox.Appearance = appearance2;
			appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
			this.gridMain.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
			this.gridMain.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
			appearance4.BackColor2 = System.Drawing.SystemColors.Control;
			appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
			this.gridMain.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
			this.gridMain.DisplayLayout.MaxColScrollRegions = 1;
			this.gridMain.DisplayLayout.MaxRowScrollRegions = 1;
			appearance5.BackColor = System.Drawing.SystemColors.Window;
			appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
			this.gridMain.DisplayLayout.Override.ActiveCellAppearance = appearance5;
			appearance6.BackColor = System.Drawing.SystemColors.Highlight;
			appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
			this.gridMain.DisplayLayout.Override.ActiveRowAppearance = appearance6;
			this.gridMain.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			this.gridMain.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
			this.gridMain.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
			this.gridMain.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
			appearance7.BackColor = System.Drawing.SystemColors.Window;
			this.gridMain.DisplayLayout.Override.CardAreaAppearance = appearance7;
			appearance8.BorderColor = System.Drawing.Color.Silver;
			appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
			this.gridMain.DisplayLayout.Override.CellAppearance = appearance8;
			this.gridMain.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
			this.gridMain.DisplayLayout.Override.CellPadding = 0;
			this.gridMain.DisplayLayout.Override.FilterClearButtonLocation = Infragistics.Win.UltraWinGrid.FilterClearButtonLocation.Row;
			this.gridMain.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.FilterRow;
			appearance9.BackColor = System.Drawing.SystemColors.Control;
			appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
			appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance9.BorderColor = System.Drawing.SystemColors.Window;
			this.gridMain.DisplayLayout.Override.GroupByRowAppearance = appearance9;
			appearance10.TextHAlignAsString = "Left";
			this.gridMain.DisplayLayout.Override.HeaderAppearance = appearance10;
			this.gridMain.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
			this.gridMain.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
			appearance11.BackColor = System.Drawing.SystemColors.Window;
			appearance11.BorderColor = System.Drawing.Color.Silver;
			this.gridMain.DisplayLayout.Override.RowAppearance = appearance11;
			this.gridMain.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
			this.gridMain.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
			this.gridMain.DisplayLayout.Override.WrapHeaderText = Infragistics.Win.DefaultableBoolean.True;
			this.gridMain.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
			this.gridMain.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			this.gridMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridMain.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.gridMain.Location = new System.Drawing.Point(0, 0);
			this.gridMain.Name = "gridMain";
			this.gridMain.Size = new System.Drawing.Size(845, 411);
			this.gridMain.TabIndex = 16;
			this.gridMain.Text = "UltraGrid1";
			this.gridMain.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.gridMain_InitializeRow);
			// 
			// _frmViewBatchReport_Toolbars_Dock_Area_Left
			// 
			this._frmViewBatchReport_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._frmViewBatchReport_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
			this._frmViewBatchReport_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._frmViewBatchReport_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._frmViewBatchReport_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 62);
			this._frmViewBatchReport_Toolbars_Dock_Area_Left.Name = "_frmViewBatchReport_Toolbars_Dock_Area_Left";
			this._frmViewBatchReport_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 411);
			this._frmViewBatchReport_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolbarsManager;
			// 
			// toolbarsManager
			// 
			this.toolbarsManager.DesignerFlags = 1;
			this.toolbarsManager.DockWithinContainer = this;
			this.toolbarsManager.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
			this.toolbarsManager.LockToolbars = true;
			this.toolbarsManager.RuntimeCustomizationOptions = Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.None;
			this.toolbarsManager.ShowFullMenusDelay = 500;
			this.toolbarsManager.ShowQuickCustomizeButton = false;
			mnuMain.DockedColumn = 0;
			mnuMain.DockedRow = 0;
			mnuMain.IsMainMenuBar = true;
			mnuMain.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            mnFile});
			mnuMain.ShowInToolbarList = false;
			mnuMain.Text = "mainMenu";
			toolbarsManager_Toolbar1.DockedColumn = 0;
			toolbarsManager_Toolbar1.DockedRow = 1;
			toolbarsManager_Toolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            tbiSave,
            tbiPrint});
			toolbarsManager_Toolbar1.Settings.UseLargeImages = Infragistics.Win.DefaultableBoolean.True;
			toolbarsManager_Toolbar1.ShowInToolbarList = false;
			toolbarsManager_Toolbar1.Text = "toolbar";
			this.toolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            mnuMain,
            toolbarsManager_Toolbar1});
			this.toolbarsManager.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
			this.toolbarsManager.ToolbarSettings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
			mnFile1.SharedPropsInternal.Caption = "&File";
			mniPrintReport.InstanceProps.IsFirstInGroup = true;
			mnFile1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            mniSaveReport,
            mniPrintReport});
			appearance22.Image = global::DbScanner.Properties.Resources.Save16;
			mniSaveReport1.SharedPropsInternal.AppearancesSmall.Appearance = appearance22;
			mniSaveReport1.SharedPropsInternal.Caption = "&Save Report";
			appearance23.Image = global::DbScanner.Properties.Resources.Printer16;
			mniPrintReport1.SharedPropsInternal.AppearancesSmall.Appearance = appearance23;
			mniPrintReport1.SharedPropsInternal.Caption = "&Print Report";
			appearance25.Image = global::DbScanner.Properties.Resources.Save24;
			tbiSave1.SharedPropsInternal.AppearancesLarge.Appearance = appearance25;
			tbiSave1.SharedPropsInternal.Caption = "Save";
			appearance26.Image = global::DbScanner.Properties.Resources.Printer24;
			tbiPrint1.SharedPropsInternal.AppearancesLarge.Appearance = appearance26;
			tbiPrint1.SharedPropsInternal.Caption = "Print";
			this.toolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            mnFile1,
            mniSaveReport1,
            mniPrintReport1,
            tbiSave1,
            tbiPrint1});
			this.toolbarsManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.toolbarsManager_ToolClick);
			// 
			// _frmViewBatchReport_Toolbars_Dock_Area_Right
			// 
			this._frmViewBatchReport_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._frmViewBatchReport_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
			this._frmViewBatchReport_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._frmViewBatchReport_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._frmViewBatchReport_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(845, 62);
			this._frmViewBatchReport_Toolbars_Dock_Area_Right.Name = "_frmViewBatchReport_Toolbars_Dock_Area_Right";
			this._frmViewBatchReport_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 411);
			this._frmViewBatchReport_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolbarsManager;
			// 
			// _frmViewBatchReport_Toolbars_Dock_Area_Top
			// 
			this._frmViewBatchReport_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._frmViewBatchReport_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
			this._frmViewBatchReport_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._frmViewBatchReport_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._frmViewBatchReport_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._frmViewBatchReport_Toolbars_Dock_Area_Top.Name = "_frmViewBatchReport_Toolbars_Dock_Area_Top";
			this._frmViewBatchReport_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(845, 62);
			this._frmViewBatchReport_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolbarsManager;
			// 
			// _frmViewBatchReport_Toolbars_Dock_Area_Bottom
			// 
			this._frmViewBatchReport_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._frmViewBatchReport_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
			this._frmViewBatchReport_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._frmViewBatchReport_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._frmViewBatchReport_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 473);
			this._frmViewBatchReport_Toolbars_Dock_Area_Bottom.Name = "_frmViewBatchReport_Toolbars_Dock_Area_Bottom";
			this._frmViewBatchReport_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(845, 0);
			this._frmViewBatchReport_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.toolbarsManager;
			// 
			// printDialog
			// 
			this.printDialog.UseEXDialog = true;
			// 
			// printDocument
			// 
			this.printDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument_PrintPage);
			// 
			// frmViewBatchReport
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.ClientSize = new System.Drawing.Size(845, 473);
			this.Controls.Add(this.frmViewBatchReport_Fill_Panel);
			this.Controls.Add(this._frmViewBatchReport_Toolbars_Dock_Area_Left);
			this.Controls.Add(this._frmViewBatchReport_Toolbars_Dock_Area_Right);
			this.Controls.Add(this._frmViewBatchReport_Toolbars_Dock_Area_Top);
			this.Controls.Add(this._frmViewBatchReport_Toolbars_Dock_Area_Bottom);
			this.Name = "frmViewBatchReport";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Batch Report";
			this.Load += new System.EventHandler(this.frmViewBatchReport_Load);
			this.Shown += new System.EventHandler(this.frmViewBatchReport_Shown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmViewBatchReport_FormClosing);
			this.frmViewBatchReport_Fill_Panel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridMain)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).EndInit();
			this.ResumeLayout(false);

		}

		Infragistics.Win.UltraWinToolbars.UltraToolbarsManager toolbarsManager;
		System.Windows.Forms.Panel frmViewBatchReport_Fill_Panel;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmViewBatchReport_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmViewBatchReport_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmViewBatchReport_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmViewBatchReport_Toolbars_Dock_Area_Bottom;

		private System.Data.DataSet m_BatchesDataSet = new System.Data.DataSet();
		private System.Data.DataTable m_BatchTable = new System.Data.DataTable("Batch");
		private System.Data.DataTable m_DocumentTable = new System.Data.DataTable("Document");
		private System.Data.DataTable m_PageTable = new System.Data.DataTable("Page");
		private System.Windows.Forms.PrintDialog printDialog;
		private System.Drawing.Printing.PrintDocument printDocument;

		internal Infragistics.Win.UltraWinGrid.UltraGrid gridMain;
		private System.IO.StreamReader fileToPrint;
		private System.Drawing.Font printFont;
		private System.Collections.Generic.List<string> lstInvalidBatch;
		private DbScanner.BusinessEntities.ProfileLog profileLog;
	}
}
