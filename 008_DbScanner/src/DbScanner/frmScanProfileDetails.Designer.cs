namespace DbScanner
{
    partial class frmScanProfileDetails
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton1 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem5 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem6 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem7 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem8 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem9 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem10 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.chkSeparationOnBarcode = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkOnePagePerDoc = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.cboScanSource = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.lblDefaultScanSource = new Infragistics.Win.Misc.UltraLabel();
            this.optScanRotation = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.chkDetectUnknownBarcode = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkDiscardDocumentHeader = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkDiscardBatchHeader = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkLookBarcode = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkDuplexByDefault = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkDuplexInSingle = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.btnLoadScanProperties = new Infragistics.Win.Misc.UltraButton();
            this.lblLoadScanProperties = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
            this.txtScanProfileProperties = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.chkDeferExport = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.cboTagValidation = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.chkReviewTags = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkPageCountChecking = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkImageReview = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.lblTagValidation = new Infragistics.Win.Misc.UltraLabel();
            this.chkAutoExport = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.cboDate = new Infragistics.Win.UltraWinSchedule.UltraCalendarCombo();
            this.gvwTableDetail = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.lblTable = new Infragistics.Win.Misc.UltraLabel();
            this.cboDetination = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.optDestination = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.btnOK = new Infragistics.Win.Misc.UltraButton();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.lblProfileName = new Infragistics.Win.Misc.UltraLabel();
            this.txtProfileName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.tabDetail = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.chkToolbarOneClick = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.dbImageAcquire1 = new DbAcquire.DbImageAcquire(this.components);
            this.chkAutoLookup = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraTabPageControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboScanSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optScanRotation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtScanProfileProperties)).BeginInit();
            this.ultraTabPageControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboTagValidation)).BeginInit();
            this.ultraTabPageControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvwTableDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboDetination)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optDestination)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtProfileName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabDetail)).BeginInit();
            this.tabDetail.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.chkSeparationOnBarcode);
            this.ultraTabPageControl1.Controls.Add(this.chkOnePagePerDoc);
            this.ultraTabPageControl1.Controls.Add(this.cboScanSource);
            this.ultraTabPageControl1.Controls.Add(this.lblDefaultScanSource);
            this.ultraTabPageControl1.Controls.Add(this.optScanRotation);
            this.ultraTabPageControl1.Controls.Add(this.chkDetectUnknownBarcode);
            this.ultraTabPageControl1.Controls.Add(this.chkDiscardDocumentHeader);
            this.ultraTabPageControl1.Controls.Add(this.chkDiscardBatchHeader);
            this.ultraTabPageControl1.Controls.Add(this.chkLookBarcode);
            this.ultraTabPageControl1.Controls.Add(this.chkDuplexByDefault);
            this.ultraTabPageControl1.Controls.Add(this.chkDuplexInSingle);
            this.ultraTabPageControl1.Controls.Add(this.btnLoadScanProperties);
            this.ultraTabPageControl1.Controls.Add(this.lblLoadScanProperties);
            this.ultraTabPageControl1.Controls.Add(this.ultraLabel7);
            this.ultraTabPageControl1.Controls.Add(this.txtScanProfileProperties);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(2, 24);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(769, 378);
            // 
            // chkSeparationOnBarcode
            // 
            this.chkSeparationOnBarcode.Location = new System.Drawing.Point(3, 278);
            this.chkSeparationOnBarcode.Name = "chkSeparationOnBarcode";
            this.chkSeparationOnBarcode.Size = new System.Drawing.Size(341, 20);
            this.chkSeparationOnBarcode.TabIndex = 48;
            this.chkSeparationOnBarcode.Text = "Separation on header barcode change";
            // 
            // chkOnePagePerDoc
            // 
            this.chkOnePagePerDoc.Location = new System.Drawing.Point(3, 252);
            this.chkOnePagePerDoc.Name = "chkOnePagePerDoc";
            this.chkOnePagePerDoc.Size = new System.Drawing.Size(585, 20);
            this.chkOnePagePerDoc.TabIndex = 47;
            this.chkOnePagePerDoc.Text = "One page per document";
            // 
            // cboScanSource
            // 
            this.cboScanSource.DropDownListWidth = -1;
            this.cboScanSource.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cboScanSource.Location = new System.Drawing.Point(250, 13);
            this.cboScanSource.Name = "cboScanSource";
            this.cboScanSource.Size = new System.Drawing.Size(179, 21);
            this.cboScanSource.TabIndex = 3;
            // 
            // lblDefaultScanSource
            // 
            appearance1.TextVAlignAsString = "Middle";
            this.lblDefaultScanSource.Appearance = appearance1;
            this.lblDefaultScanSource.Location = new System.Drawing.Point(3, 13);
            this.lblDefaultScanSource.Name = "lblDefaultScanSource";
            this.lblDefaultScanSource.Size = new System.Drawing.Size(206, 23);
            this.lblDefaultScanSource.TabIndex = 46;
            this.lblDefaultScanSource.Text = "Default Scan Source";
            // 
            // optScanRotation
            // 
            this.optScanRotation.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            valueListItem1.CheckState = System.Windows.Forms.CheckState.Checked;
            valueListItem1.DataValue = "0";
            valueListItem1.DisplayText = "0";
            valueListItem2.DataValue = "90";
            valueListItem2.DisplayText = "90";
            valueListItem3.DataValue = "180";
            valueListItem3.DisplayText = "180";
            valueListItem4.DataValue = "270";
            valueListItem4.DisplayText = "270";
            this.optScanRotation.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3,
            valueListItem4});
            this.optScanRotation.Location = new System.Drawing.Point(250, 90);
            this.optScanRotation.Name = "optScanRotation";
            this.optScanRotation.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.optScanRotation.Size = new System.Drawing.Size(179, 20);
            this.optScanRotation.TabIndex = 6;
            // 
            // chkDetectUnknownBarcode
            // 
            this.chkDetectUnknownBarcode.Location = new System.Drawing.Point(2, 226);
            this.chkDetectUnknownBarcode.Name = "chkDetectUnknownBarcode";
            this.chkDetectUnknownBarcode.Size = new System.Drawing.Size(585, 20);
            this.chkDetectUnknownBarcode.TabIndex = 12;
            this.chkDetectUnknownBarcode.Text = "Document detect on unknown barcode value ";
            // 
            // chkDiscardDocumentHeader
            // 
            this.chkDiscardDocumentHeader.Location = new System.Drawing.Point(2, 200);
            this.chkDiscardDocumentHeader.Name = "chkDiscardDocumentHeader";
            this.chkDiscardDocumentHeader.Size = new System.Drawing.Size(585, 20);
            this.chkDiscardDocumentHeader.TabIndex = 11;
            this.chkDiscardDocumentHeader.Text = "Discard document header sheet";
            // 
            // chkDiscardBatchHeader
            // 
            this.chkDiscardBatchHeader.Location = new System.Drawing.Point(3, 174);
            this.chkDiscardBatchHeader.Name = "chkDiscardBatchHeader";
            this.chkDiscardBatchHeader.Size = new System.Drawing.Size(584, 20);
            this.chkDiscardBatchHeader.TabIndex = 10;
            this.chkDiscardBatchHeader.Text = "Discard batch header sheet";
            // 
            // chkLookBarcode
            // 
            this.chkLookBarcode.Location = new System.Drawing.Point(3, 148);
            this.chkLookBarcode.Name = "chkLookBarcode";
            this.chkLookBarcode.Size = new System.Drawing.Size(584, 20);
            this.chkLookBarcode.TabIndex = 9;
            this.chkLookBarcode.Text = "Look for barcodes";
            this.chkLookBarcode.CheckedChanged += new System.EventHandler(this.chkLookBarcode_CheckedChanged);
            // 
            // chkDuplexByDefault
            // 
            this.chkDuplexByDefault.Location = new System.Drawing.Point(3, 42);
            this.chkDuplexByDefault.Name = "chkDuplexByDefault";
            this.chkDuplexByDefault.Size = new System.Drawing.Size(241, 20);
            this.chkDuplexByDefault.TabIndex = 4;
            this.chkDuplexByDefault.Text = "Scan duplexed by default";
            // 
            // chkDuplexInSingle
            // 
            this.chkDuplexInSingle.Location = new System.Drawing.Point(3, 68);
            this.chkDuplexInSingle.Name = "chkDuplexInSingle";
            this.chkDuplexInSingle.Size = new System.Drawing.Size(241, 20);
            this.chkDuplexInSingle.TabIndex = 5;
            this.chkDuplexInSingle.Text = "Scan duplex in single page mode";
            // 
            // btnLoadScanProperties
            // 
            this.btnLoadScanProperties.Location = new System.Drawing.Point(446, 121);
            this.btnLoadScanProperties.Name = "btnLoadScanProperties";
            this.btnLoadScanProperties.Size = new System.Drawing.Size(35, 23);
            this.btnLoadScanProperties.TabIndex = 8;
            this.btnLoadScanProperties.Text = "...";
            this.btnLoadScanProperties.Click += new System.EventHandler(this.btnLoadScanProperties_Click);
            // 
            // lblLoadScanProperties
            // 
            appearance2.TextVAlignAsString = "Middle";
            this.lblLoadScanProperties.Appearance = appearance2;
            this.lblLoadScanProperties.Location = new System.Drawing.Point(2, 119);
            this.lblLoadScanProperties.Name = "lblLoadScanProperties";
            this.lblLoadScanProperties.Size = new System.Drawing.Size(242, 23);
            this.lblLoadScanProperties.TabIndex = 39;
            this.lblLoadScanProperties.Text = "Load scan properties before scanning ";
            // 
            // ultraLabel7
            // 
            appearance3.TextVAlignAsString = "Middle";
            this.ultraLabel7.Appearance = appearance3;
            this.ultraLabel7.Location = new System.Drawing.Point(3, 90);
            this.ultraLabel7.Name = "ultraLabel7";
            this.ultraLabel7.Size = new System.Drawing.Size(205, 23);
            this.ultraLabel7.TabIndex = 35;
            this.ultraLabel7.Text = "Scan rotation";
            // 
            // txtScanProfileProperties
            // 
            this.txtScanProfileProperties.Location = new System.Drawing.Point(250, 121);
            this.txtScanProfileProperties.Name = "txtScanProfileProperties";
            this.txtScanProfileProperties.Size = new System.Drawing.Size(179, 21);
            this.txtScanProfileProperties.TabIndex = 7;
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.chkAutoLookup);
            this.ultraTabPageControl2.Controls.Add(this.chkDeferExport);
            this.ultraTabPageControl2.Controls.Add(this.cboTagValidation);
            this.ultraTabPageControl2.Controls.Add(this.chkReviewTags);
            this.ultraTabPageControl2.Controls.Add(this.chkPageCountChecking);
            this.ultraTabPageControl2.Controls.Add(this.chkImageReview);
            this.ultraTabPageControl2.Controls.Add(this.lblTagValidation);
            this.ultraTabPageControl2.Controls.Add(this.chkAutoExport);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(769, 378);
            // 
            // chkDeferExport
            // 
            this.chkDeferExport.Location = new System.Drawing.Point(3, 151);
            this.chkDeferExport.Name = "chkDeferExport";
            this.chkDeferExport.Size = new System.Drawing.Size(341, 20);
            this.chkDeferExport.TabIndex = 34;
            this.chkDeferExport.Text = "Defer export";
            // 
            // cboTagValidation
            // 
            this.cboTagValidation.Location = new System.Drawing.Point(200, 98);
            this.cboTagValidation.Name = "cboTagValidation";
            this.cboTagValidation.Size = new System.Drawing.Size(144, 21);
            this.cboTagValidation.TabIndex = 16;
            this.cboTagValidation.Text = "ultraComboEditor1";
            // 
            // chkReviewTags
            // 
            this.chkReviewTags.Location = new System.Drawing.Point(3, 19);
            this.chkReviewTags.Name = "chkReviewTags";
            this.chkReviewTags.Size = new System.Drawing.Size(341, 20);
            this.chkReviewTags.TabIndex = 13;
            this.chkReviewTags.Text = "Enter/Review tags before scanning";
            // 
            // chkPageCountChecking
            // 
            this.chkPageCountChecking.Location = new System.Drawing.Point(3, 45);
            this.chkPageCountChecking.Name = "chkPageCountChecking";
            this.chkPageCountChecking.Size = new System.Drawing.Size(341, 20);
            this.chkPageCountChecking.TabIndex = 14;
            this.chkPageCountChecking.Text = "Document page count checking";
            // 
            // chkImageReview
            // 
            this.chkImageReview.Location = new System.Drawing.Point(3, 71);
            this.chkImageReview.Name = "chkImageReview";
            this.chkImageReview.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkImageReview.Size = new System.Drawing.Size(341, 20);
            this.chkImageReview.TabIndex = 15;
            this.chkImageReview.Text = "Image review required";
            // 
            // lblTagValidation
            // 
            this.lblTagValidation.Location = new System.Drawing.Point(3, 99);
            this.lblTagValidation.Name = "lblTagValidation";
            this.lblTagValidation.Size = new System.Drawing.Size(190, 23);
            this.lblTagValidation.TabIndex = 33;
            this.lblTagValidation.Text = "Tag validation type ";
            // 
            // chkAutoExport
            // 
            this.chkAutoExport.Location = new System.Drawing.Point(3, 125);
            this.chkAutoExport.Name = "chkAutoExport";
            this.chkAutoExport.Size = new System.Drawing.Size(341, 20);
            this.chkAutoExport.TabIndex = 17;
            this.chkAutoExport.Text = "Auto-export when valid";
            // 
            // ultraTabPageControl3
            // 
            this.ultraTabPageControl3.Controls.Add(this.cboDate);
            this.ultraTabPageControl3.Controls.Add(this.gvwTableDetail);
            this.ultraTabPageControl3.Controls.Add(this.lblTable);
            this.ultraTabPageControl3.Controls.Add(this.cboDetination);
            this.ultraTabPageControl3.Controls.Add(this.optDestination);
            this.ultraTabPageControl3.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            this.ultraTabPageControl3.Size = new System.Drawing.Size(769, 378);
            // 
            // cboDate
            // 
            this.cboDate.AllowMonthPopup = false;
            this.cboDate.AutoSelect = false;
            this.cboDate.BackColor = System.Drawing.SystemColors.Window;
            this.cboDate.DateButtons.Add(dateButton1);
            this.cboDate.Location = new System.Drawing.Point(559, 38);
            this.cboDate.Name = "cboDate";
            this.cboDate.NonAutoSizeHeight = 21;
            this.cboDate.NullDateLabel = "";
            this.cboDate.Size = new System.Drawing.Size(121, 21);
            this.cboDate.TabIndex = 58;
            this.cboDate.Value = new System.DateTime(2011, 8, 3, 0, 0, 0, 0);
            this.cboDate.Visible = false;
            // 
            // gvwTableDetail
            // 
            this.gvwTableDetail.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gvwTableDetail.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.gvwTableDetail.Location = new System.Drawing.Point(0, 65);
            this.gvwTableDetail.Name = "gvwTableDetail";
            this.gvwTableDetail.Size = new System.Drawing.Size(769, 314);
            this.gvwTableDetail.TabIndex = 57;
            this.gvwTableDetail.Text = "ultraGrid1";
            this.gvwTableDetail.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.gvwTableDetail_AfterCellUpdate);
            this.gvwTableDetail.DoubleClickHeader += new Infragistics.Win.UltraWinGrid.DoubleClickHeaderEventHandler(this.gvwTableDetail_DoubleClickHeader);
            this.gvwTableDetail.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.gvwTableDetail_InitializeRow);
            this.gvwTableDetail.CellDataError += new Infragistics.Win.UltraWinGrid.CellDataErrorEventHandler(this.gvwTableDetail_CellDataError);
            this.gvwTableDetail.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.gvwTableDetail_InitializeLayout);
            this.gvwTableDetail.AfterRowActivate += new System.EventHandler(this.gvwTableDetail_AfterRowActivate);
            this.gvwTableDetail.CellChange += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.gvwTableDetail_CellChange);
            // 
            // lblTable
            // 
            appearance4.TextVAlignAsString = "Middle";
            this.lblTable.Appearance = appearance4;
            this.lblTable.Location = new System.Drawing.Point(5, 38);
            this.lblTable.Name = "lblTable";
            this.lblTable.Size = new System.Drawing.Size(92, 23);
            this.lblTable.TabIndex = 37;
            this.lblTable.Text = "Table";
            // 
            // cboDetination
            // 
            valueListItem5.DataValue = "ValueListItem0";
            valueListItem5.DisplayText = "PurchaseInvoices";
            valueListItem6.DataValue = "ValueListItem1";
            valueListItem6.DisplayText = "PurchaseOrder";
            this.cboDetination.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem5,
            valueListItem6});
            this.cboDetination.Location = new System.Drawing.Point(112, 38);
            this.cboDetination.Name = "cboDetination";
            this.cboDetination.Size = new System.Drawing.Size(213, 21);
            this.cboDetination.TabIndex = 20;
            this.cboDetination.SelectionChanged += new System.EventHandler(this.cboDetination_SelectionChanged);
            // 
            // optDestination
            // 
            this.optDestination.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            valueListItem7.DataValue = "DbArchive";
            valueListItem7.DisplayText = "DbArchive";
            valueListItem8.DataValue = "DbCapture";
            valueListItem8.DisplayText = "DbCapture";
            valueListItem9.DataValue = "Indeterminate";
            valueListItem9.DisplayText = "Indeterminate";
            valueListItem10.DataValue = "DocumentSet";
            valueListItem10.DisplayText = "Document Set";
            this.optDestination.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem7,
            valueListItem8,
            valueListItem9,
            valueListItem10});
            this.optDestination.Location = new System.Drawing.Point(5, 12);
            this.optDestination.Name = "optDestination";
            this.optDestination.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.optDestination.Size = new System.Drawing.Size(558, 20);
            this.optDestination.TabIndex = 19;
            this.optDestination.Click += new System.EventHandler(this.optDestination_ValueChanged);
            this.optDestination.ValueChanged += new System.EventHandler(this.optDestination_ValueChanged);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(603, 477);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 21;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(684, 477);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 22;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblProfileName
            // 
            appearance5.TextVAlignAsString = "Middle";
            this.lblProfileName.Appearance = appearance5;
            this.lblProfileName.Location = new System.Drawing.Point(12, 12);
            this.lblProfileName.Name = "lblProfileName";
            this.lblProfileName.Size = new System.Drawing.Size(98, 23);
            this.lblProfileName.TabIndex = 25;
            this.lblProfileName.Text = "Profile Name";
            // 
            // txtProfileName
            // 
            this.txtProfileName.Location = new System.Drawing.Point(116, 12);
            this.txtProfileName.Name = "txtProfileName";
            this.txtProfileName.Size = new System.Drawing.Size(485, 21);
            this.txtProfileName.TabIndex = 1;
            // 
            // tabDetail
            // 
            this.tabDetail.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabDetail.Controls.Add(this.ultraTabSharedControlsPage1);
            this.tabDetail.Controls.Add(this.ultraTabPageControl1);
            this.tabDetail.Controls.Add(this.ultraTabPageControl2);
            this.tabDetail.Controls.Add(this.ultraTabPageControl3);
            this.tabDetail.Location = new System.Drawing.Point(12, 67);
            this.tabDetail.Name = "tabDetail";
            this.tabDetail.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.tabDetail.Size = new System.Drawing.Size(773, 404);
            this.tabDetail.TabIndex = 35;
            ultraTab1.Key = "DefaultParameter";
            ultraTab1.TabPage = this.ultraTabPageControl1;
            ultraTab1.Text = "Default Parameters";
            ultraTab2.Key = "ProcessSettings";
            ultraTab2.TabPage = this.ultraTabPageControl2;
            ultraTab2.Text = "Process Settings";
            ultraTab3.Key = "DestinationDetails";
            ultraTab3.TabPage = this.ultraTabPageControl3;
            ultraTab3.Text = "Destination Details";
            this.tabDetail.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab3});
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(769, 378);
            // 
            // chkToolbarOneClick
            // 
            this.chkToolbarOneClick.Location = new System.Drawing.Point(12, 39);
            this.chkToolbarOneClick.Name = "chkToolbarOneClick";
            this.chkToolbarOneClick.Size = new System.Drawing.Size(225, 20);
            this.chkToolbarOneClick.TabIndex = 2;
            this.chkToolbarOneClick.Text = "Make One-Click toolbar";
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // chkAutoLookup
            // 
            this.chkAutoLookup.Location = new System.Drawing.Point(3, 177);
            this.chkAutoLookup.Name = "chkAutoLookup";
            this.chkAutoLookup.Size = new System.Drawing.Size(341, 20);
            this.chkAutoLookup.TabIndex = 35;
            this.chkAutoLookup.Text = "Auto run lookup";
            // 
            // frmScanProfileDetails
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(794, 512);
            this.Controls.Add(this.chkToolbarOneClick);
            this.Controls.Add(this.tabDetail);
            this.Controls.Add(this.txtProfileName);
            this.Controls.Add(this.lblProfileName);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.KeyPreview = true;
            this.Name = "frmScanProfileDetails";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Scan Profile Details";
            this.Shown += new System.EventHandler(this.frmScanProfileDetails_Shown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmScanProfileDetails_KeyUp);
            this.ultraTabPageControl1.ResumeLayout(false);
            this.ultraTabPageControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboScanSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optScanRotation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtScanProfileProperties)).EndInit();
            this.ultraTabPageControl2.ResumeLayout(false);
            this.ultraTabPageControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboTagValidation)).EndInit();
            this.ultraTabPageControl3.ResumeLayout(false);
            this.ultraTabPageControl3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvwTableDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboDetination)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optDestination)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtProfileName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabDetail)).EndInit();
            this.tabDetail.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private Infragistics.Win.Misc.UltraButton btnOK;
        private Infragistics.Win.Misc.UltraButton btnCancel;
        private Infragistics.Win.Misc.UltraLabel lblProfileName;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtProfileName;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl tabDetail;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDetectUnknownBarcode;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDiscardDocumentHeader;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDiscardBatchHeader;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkLookBarcode;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDuplexByDefault;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDuplexInSingle;
        private Infragistics.Win.Misc.UltraButton btnLoadScanProperties;
        private Infragistics.Win.Misc.UltraLabel lblLoadScanProperties;
        private Infragistics.Win.Misc.UltraLabel ultraLabel7;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtScanProfileProperties;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkReviewTags;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkPageCountChecking;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkImageReview;
        private Infragistics.Win.Misc.UltraLabel lblTagValidation;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkAutoExport;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;
        private Infragistics.Win.UltraWinEditors.UltraOptionSet optDestination;
        private Infragistics.Win.Misc.UltraLabel lblTable;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cboDetination;
        private Infragistics.Win.UltraWinEditors.UltraOptionSet optScanRotation;
        private Infragistics.Win.UltraWinGrid.UltraGrid gvwTableDetail;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cboTagValidation;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cboScanSource;
        private Infragistics.Win.Misc.UltraLabel lblDefaultScanSource;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkToolbarOneClick;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private DbAcquire.DbImageAcquire dbImageAcquire1;
        private Infragistics.Win.UltraWinSchedule.UltraCalendarCombo cboDate;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkOnePagePerDoc;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkSeparationOnBarcode;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDeferExport;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkAutoLookup;
    }
}
