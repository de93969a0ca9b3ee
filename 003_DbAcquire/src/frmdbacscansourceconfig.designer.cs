namespace DbAcquire
{
    partial class frmdbacScanSourceConfig
    {
        private System.ComponentModel.IContainer components = null;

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
            this.lblAcquireType = new System.Windows.Forms.Label();
            this.txtFileImport = new System.Windows.Forms.TextBox();
            this.lblFileImport = new System.Windows.Forms.Label();
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblSourceName = new System.Windows.Forms.Label();
            this.lblKofaxChannel = new System.Windows.Forms.Label();
            this.cbKofaxChannel = new System.Windows.Forms.ComboBox();
            this.btnDeviceProperties = new System.Windows.Forms.Button();
            this.btnStorageFormat = new System.Windows.Forms.Button();
            this.btnBarcodes = new System.Windows.Forms.Button();
            this.btnDeskew = new System.Windows.Forms.Button();
            this.btnBBRemoval = new System.Windows.Forms.Button();
            this.btnDeshade = new System.Windows.Forms.Button();
            this.btnDespeckle = new System.Windows.Forms.Button();
            this.btnEdgeEnhance = new System.Windows.Forms.Button();
            this.btnLineRemoval = new System.Windows.Forms.Button();
            this.btnStreakRemoval = new System.Windows.Forms.Button();
            this.lblDeviceProperties = new System.Windows.Forms.Label();
            this.lblDeskew = new System.Windows.Forms.Label();
            this.lblBBRemoval = new System.Windows.Forms.Label();
            this.lblDeshade = new System.Windows.Forms.Label();
            this.lblDespeckle = new System.Windows.Forms.Label();
            this.lblEdgeEnhance = new System.Windows.Forms.Label();
            this.lblLineRemoval = new System.Windows.Forms.Label();
            this.lblStreakRemoval = new System.Windows.Forms.Label();
            this.lblStorageFormat = new System.Windows.Forms.Label();
            this.lblBarcodes = new System.Windows.Forms.Label();
            this.cbAcquireType = new System.Windows.Forms.ComboBox();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.btnAdvanced = new System.Windows.Forms.Button();
            this.cbTWAINSource = new System.Windows.Forms.ComboBox();
            this.lblTWAINSource = new System.Windows.Forms.Label();
            this.cmdSave = new System.Windows.Forms.Button();
            this.txtKofaxChannel = new System.Windows.Forms.TextBox();
            this.txtTWAINSource = new System.Windows.Forms.TextBox();
            this.txtAcquireType = new System.Windows.Forms.TextBox();
            this.cmdPreview = new System.Windows.Forms.Button();
            this.txtPostImport = new System.Windows.Forms.TextBox();
            this.lblPostImport = new System.Windows.Forms.Label();
            this.btnPostImportBrowse = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblAcquireType
            // 
            this.lblAcquireType.AutoSize = true;
            this.lblAcquireType.Location = new System.Drawing.Point(172, 58);
            this.lblAcquireType.Name = "lblAcquireType";
            this.lblAcquireType.Size = new System.Drawing.Size(85, 13);
            this.lblAcquireType.TabIndex = 6;
            this.lblAcquireType.Text = "Acquisition Type";
            this.lblAcquireType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblAcquireType.Click += new System.EventHandler(this.lblAcquireType_Click);
            // 
            // txtFileImport
            // 
            this.txtFileImport.Location = new System.Drawing.Point(27, 95);
            this.txtFileImport.Name = "txtFileImport";
            this.txtFileImport.Size = new System.Drawing.Size(436, 20);
            this.txtFileImport.TabIndex = 9;
            // 
            // lblFileImport
            // 
            this.lblFileImport.AutoSize = true;
            this.lblFileImport.Location = new System.Drawing.Point(24, 79);
            this.lblFileImport.Name = "lblFileImport";
            this.lblFileImport.Size = new System.Drawing.Size(100, 13);
            this.lblFileImport.TabIndex = 8;
            this.lblFileImport.Text = "File Import Directory";
            this.lblFileImport.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new System.Drawing.Point(291, 486);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.TabIndex = 40;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(372, 486);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 41;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(27, 21);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(436, 20);
            this.txtName.TabIndex = 3;
            this.txtName.TextChanged += new System.EventHandler(this.txtName_TextChanged);
            // 
            // lblSourceName
            // 
            this.lblSourceName.AutoSize = true;
            this.lblSourceName.Location = new System.Drawing.Point(24, 5);
            this.lblSourceName.Name = "lblSourceName";
            this.lblSourceName.Size = new System.Drawing.Size(35, 13);
            this.lblSourceName.TabIndex = 2;
            this.lblSourceName.Text = "Name";
            this.lblSourceName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblKofaxChannel
            // 
            this.lblKofaxChannel.AutoSize = true;
            this.lblKofaxChannel.Location = new System.Drawing.Point(24, 118);
            this.lblKofaxChannel.Name = "lblKofaxChannel";
            this.lblKofaxChannel.Size = new System.Drawing.Size(76, 13);
            this.lblKofaxChannel.TabIndex = 14;
            this.lblKofaxChannel.Text = "Kofax Channel";
            this.lblKofaxChannel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbKofaxChannel
            // 
            this.cbKofaxChannel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbKofaxChannel.FormattingEnabled = true;
            this.cbKofaxChannel.ItemHeight = 13;
            this.cbKofaxChannel.Location = new System.Drawing.Point(27, 134);
            this.cbKofaxChannel.Name = "cbKofaxChannel";
            this.cbKofaxChannel.Size = new System.Drawing.Size(436, 21);
            this.cbKofaxChannel.TabIndex = 15;
            this.cbKofaxChannel.SelectedIndexChanged += new System.EventHandler(this.cbKofaxChannel_SelectedIndexChanged);
            // 
            // btnDeviceProperties
            // 
            this.btnDeviceProperties.Location = new System.Drawing.Point(27, 200);
            this.btnDeviceProperties.Name = "btnDeviceProperties";
            this.btnDeviceProperties.Size = new System.Drawing.Size(126, 23);
            this.btnDeviceProperties.TabIndex = 20;
            this.btnDeviceProperties.Text = "Device Properties";
            this.btnDeviceProperties.UseVisualStyleBackColor = true;
            this.btnDeviceProperties.Click += new System.EventHandler(this.btnDeviceProperties_Click);
            // 
            // btnStorageFormat
            // 
            this.btnStorageFormat.Location = new System.Drawing.Point(27, 258);
            this.btnStorageFormat.Name = "btnStorageFormat";
            this.btnStorageFormat.Size = new System.Drawing.Size(126, 23);
            this.btnStorageFormat.TabIndex = 24;
            this.btnStorageFormat.Text = "Storage Format";
            this.btnStorageFormat.UseVisualStyleBackColor = true;
            this.btnStorageFormat.Click += new System.EventHandler(this.btnStorageFormat_Click);
            // 
            // btnBarcodes
            // 
            this.btnBarcodes.Location = new System.Drawing.Point(27, 229);
            this.btnBarcodes.Name = "btnBarcodes";
            this.btnBarcodes.Size = new System.Drawing.Size(126, 23);
            this.btnBarcodes.TabIndex = 22;
            this.btnBarcodes.Text = "Barcodes";
            this.btnBarcodes.UseVisualStyleBackColor = true;
            this.btnBarcodes.Click += new System.EventHandler(this.btnBarcodes_Click);
            // 
            // btnDeskew
            // 
            this.btnDeskew.Location = new System.Drawing.Point(27, 287);
            this.btnDeskew.Name = "btnDeskew";
            this.btnDeskew.Size = new System.Drawing.Size(126, 23);
            this.btnDeskew.TabIndex = 26;
            this.btnDeskew.Text = "Deskew";
            this.btnDeskew.UseVisualStyleBackColor = true;
            this.btnDeskew.Click += new System.EventHandler(this.btnDeskew_Click);
            // 
            // btnBBRemoval
            // 
            this.btnBBRemoval.Location = new System.Drawing.Point(27, 316);
            this.btnBBRemoval.Name = "btnBBRemoval";
            this.btnBBRemoval.Size = new System.Drawing.Size(126, 23);
            this.btnBBRemoval.TabIndex = 28;
            this.btnBBRemoval.Text = "Black Border Removal";
            this.btnBBRemoval.UseVisualStyleBackColor = true;
            this.btnBBRemoval.Click += new System.EventHandler(this.btnBBRemoval_Click);
            // 
            // btnDeshade
            // 
            this.btnDeshade.Location = new System.Drawing.Point(27, 345);
            this.btnDeshade.Name = "btnDeshade";
            this.btnDeshade.Size = new System.Drawing.Size(126, 23);
            this.btnDeshade.TabIndex = 30;
            this.btnDeshade.Text = "Deshade";
            this.btnDeshade.UseVisualStyleBackColor = true;
            this.btnDeshade.Click += new System.EventHandler(this.btnDeshade_Click);
            // 
            // btnDespeckle
            // 
            this.btnDespeckle.Location = new System.Drawing.Point(27, 374);
            this.btnDespeckle.Name = "btnDespeckle";
            this.btnDespeckle.Size = new System.Drawing.Size(126, 23);
            this.btnDespeckle.TabIndex = 32;
            this.btnDespeckle.Text = "Despeckle";
            this.btnDespeckle.UseVisualStyleBackColor = true;
            this.btnDespeckle.Click += new System.EventHandler(this.btnDespeckle_Click);
            // 
            // btnEdgeEnhance
            // 
            this.btnEdgeEnhance.Location = new System.Drawing.Point(27, 403);
            this.btnEdgeEnhance.Name = "btnEdgeEnhance";
            this.btnEdgeEnhance.Size = new System.Drawing.Size(126, 23);
            this.btnEdgeEnhance.TabIndex = 34;
            this.btnEdgeEnhance.Text = "Edge Enhance";
            this.btnEdgeEnhance.UseVisualStyleBackColor = true;
            this.btnEdgeEnhance.Click += new System.EventHandler(this.btnEdgeEnhance_Click);
            // 
            // btnLineRemoval
            // 
            this.btnLineRemoval.Location = new System.Drawing.Point(27, 432);
            this.btnLineRemoval.Name = "btnLineRemoval";
            this.btnLineRemoval.Size = new System.Drawing.Size(126, 23);
            this.btnLineRemoval.TabIndex = 36;
            this.btnLineRemoval.Text = "Line Removal";
            this.btnLineRemoval.UseVisualStyleBackColor = true;
            this.btnLineRemoval.Click += new System.EventHandler(this.btnLineRemoval_Click);
            // 
            // btnStreakRemoval
            // 
            this.btnStreakRemoval.Location = new System.Drawing.Point(27, 461);
            this.btnStreakRemoval.Name = "btnStreakRemoval";
            this.btnStreakRemoval.Size = new System.Drawing.Size(126, 23);
            this.btnStreakRemoval.TabIndex = 38;
            this.btnStreakRemoval.Text = "Streak Removal";
            this.btnStreakRemoval.UseVisualStyleBackColor = true;
            this.btnStreakRemoval.Click += new System.EventHandler(this.btnStreakRemoval_Click);
            // 
            // lblDeviceProperties
            // 
            this.lblDeviceProperties.AutoSize = true;
            this.lblDeviceProperties.Location = new System.Drawing.Point(172, 205);
            this.lblDeviceProperties.Name = "lblDeviceProperties";
            this.lblDeviceProperties.Size = new System.Drawing.Size(55, 13);
            this.lblDeviceProperties.TabIndex = 21;
            this.lblDeviceProperties.Text = "Waiting ...";
            this.lblDeviceProperties.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDeskew
            // 
            this.lblDeskew.AutoSize = true;
            this.lblDeskew.Location = new System.Drawing.Point(172, 292);
            this.lblDeskew.Name = "lblDeskew";
            this.lblDeskew.Size = new System.Drawing.Size(55, 13);
            this.lblDeskew.TabIndex = 27;
            this.lblDeskew.Text = "Waiting ...";
            this.lblDeskew.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblBBRemoval
            // 
            this.lblBBRemoval.AutoSize = true;
            this.lblBBRemoval.Location = new System.Drawing.Point(172, 321);
            this.lblBBRemoval.Name = "lblBBRemoval";
            this.lblBBRemoval.Size = new System.Drawing.Size(55, 13);
            this.lblBBRemoval.TabIndex = 29;
            this.lblBBRemoval.Text = "Waiting ...";
            this.lblBBRemoval.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDeshade
            // 
            this.lblDeshade.AutoSize = true;
            this.lblDeshade.Location = new System.Drawing.Point(172, 350);
            this.lblDeshade.Name = "lblDeshade";
            this.lblDeshade.Size = new System.Drawing.Size(55, 13);
            this.lblDeshade.TabIndex = 31;
            this.lblDeshade.Text = "Waiting ...";
            this.lblDeshade.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDespeckle
            // 
            this.lblDespeckle.AutoSize = true;
            this.lblDespeckle.Location = new System.Drawing.Point(172, 379);
            this.lblDespeckle.Name = "lblDespeckle";
            this.lblDespeckle.Size = new System.Drawing.Size(55, 13);
            this.lblDespeckle.TabIndex = 33;
            this.lblDespeckle.Text = "Waiting ...";
            this.lblDespeckle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblEdgeEnhance
            // 
            this.lblEdgeEnhance.AutoSize = true;
            this.lblEdgeEnhance.Location = new System.Drawing.Point(172, 408);
            this.lblEdgeEnhance.Name = "lblEdgeEnhance";
            this.lblEdgeEnhance.Size = new System.Drawing.Size(55, 13);
            this.lblEdgeEnhance.TabIndex = 35;
            this.lblEdgeEnhance.Text = "Waiting ...";
            this.lblEdgeEnhance.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblLineRemoval
            // 
            this.lblLineRemoval.AutoSize = true;
            this.lblLineRemoval.Location = new System.Drawing.Point(172, 437);
            this.lblLineRemoval.Name = "lblLineRemoval";
            this.lblLineRemoval.Size = new System.Drawing.Size(55, 13);
            this.lblLineRemoval.TabIndex = 37;
            this.lblLineRemoval.Text = "Waiting ...";
            this.lblLineRemoval.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblStreakRemoval
            // 
            this.lblStreakRemoval.AutoSize = true;
            this.lblStreakRemoval.Location = new System.Drawing.Point(172, 466);
            this.lblStreakRemoval.Name = "lblStreakRemoval";
            this.lblStreakRemoval.Size = new System.Drawing.Size(55, 13);
            this.lblStreakRemoval.TabIndex = 39;
            this.lblStreakRemoval.Text = "Waiting ...";
            this.lblStreakRemoval.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblStorageFormat
            // 
            this.lblStorageFormat.AutoSize = true;
            this.lblStorageFormat.Location = new System.Drawing.Point(172, 263);
            this.lblStorageFormat.Name = "lblStorageFormat";
            this.lblStorageFormat.Size = new System.Drawing.Size(55, 13);
            this.lblStorageFormat.TabIndex = 25;
            this.lblStorageFormat.Text = "Waiting ...";
            this.lblStorageFormat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblBarcodes
            // 
            this.lblBarcodes.AutoSize = true;
            this.lblBarcodes.Location = new System.Drawing.Point(172, 234);
            this.lblBarcodes.Name = "lblBarcodes";
            this.lblBarcodes.Size = new System.Drawing.Size(55, 13);
            this.lblBarcodes.TabIndex = 23;
            this.lblBarcodes.Text = "Waiting ...";
            this.lblBarcodes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbAcquireType
            // 
            this.cbAcquireType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAcquireType.FormattingEnabled = true;
            this.cbAcquireType.Location = new System.Drawing.Point(301, 54);
            this.cbAcquireType.Name = "cbAcquireType";
            this.cbAcquireType.Size = new System.Drawing.Size(162, 21);
            this.cbAcquireType.TabIndex = 4;
            this.cbAcquireType.SelectedIndexChanged += new System.EventHandler(this.cbAcquireType_SelectedIndexChanged);
            // 
            // errorProvider1
            // 
            this.errorProvider1.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProvider1.ContainerControl = this;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(469, 93);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(27, 23);
            this.btnBrowse.TabIndex = 10;
            this.btnBrowse.Text = "...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnFolder_Click);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // btnAdvanced
            // 
            this.btnAdvanced.Location = new System.Drawing.Point(27, 53);
            this.btnAdvanced.Name = "btnAdvanced";
            this.btnAdvanced.Size = new System.Drawing.Size(97, 23);
            this.btnAdvanced.TabIndex = 7;
            this.btnAdvanced.Text = "Advanced >>";
            this.btnAdvanced.UseVisualStyleBackColor = true;
            this.btnAdvanced.Click += new System.EventHandler(this.btnAdvanced_Click);
            // 
            // cbTWAINSource
            // 
            this.cbTWAINSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTWAINSource.FormattingEnabled = true;
            this.cbTWAINSource.ItemHeight = 13;
            this.cbTWAINSource.Location = new System.Drawing.Point(27, 174);
            this.cbTWAINSource.Name = "cbTWAINSource";
            this.cbTWAINSource.Size = new System.Drawing.Size(436, 21);
            this.cbTWAINSource.TabIndex = 15;
            this.cbTWAINSource.SelectedIndexChanged += new System.EventHandler(this.cbTWAINSource_SelectedIndexChanged);
            // 
            // lblTWAINSource
            // 
            this.lblTWAINSource.AutoSize = true;
            this.lblTWAINSource.Location = new System.Drawing.Point(24, 158);
            this.lblTWAINSource.Name = "lblTWAINSource";
            this.lblTWAINSource.Size = new System.Drawing.Size(78, 13);
            this.lblTWAINSource.TabIndex = 17;
            this.lblTWAINSource.Text = "Device Source";
            this.lblTWAINSource.Click += new System.EventHandler(this.lblTWAINSource_Click);
            // 
            // cmdSave
            // 
            this.cmdSave.Location = new System.Drawing.Point(29, 486);
            this.cmdSave.Name = "cmdSave";
            this.cmdSave.Size = new System.Drawing.Size(95, 23);
            this.cmdSave.TabIndex = 42;
            this.cmdSave.Text = "Save Settings";
            this.cmdSave.UseVisualStyleBackColor = true;
            this.cmdSave.Click += new System.EventHandler(this.cmdSave_Click);
            // 
            // txtKofaxChannel
            // 
            this.txtKofaxChannel.Location = new System.Drawing.Point(488, 134);
            this.txtKofaxChannel.Name = "txtKofaxChannel";
            this.txtKofaxChannel.ReadOnly = true;
            this.txtKofaxChannel.Size = new System.Drawing.Size(26, 20);
            this.txtKofaxChannel.TabIndex = 16;
            // 
            // txtTWAINSource
            // 
            this.txtTWAINSource.Location = new System.Drawing.Point(488, 175);
            this.txtTWAINSource.Name = "txtTWAINSource";
            this.txtTWAINSource.ReadOnly = true;
            this.txtTWAINSource.Size = new System.Drawing.Size(26, 20);
            this.txtTWAINSource.TabIndex = 19;
            // 
            // txtAcquireType
            // 
            this.txtAcquireType.Location = new System.Drawing.Point(488, 54);
            this.txtAcquireType.Name = "txtAcquireType";
            this.txtAcquireType.ReadOnly = true;
            this.txtAcquireType.Size = new System.Drawing.Size(26, 20);
            this.txtAcquireType.TabIndex = 5;
            // 
            // cmdPreview
            // 
            this.cmdPreview.Location = new System.Drawing.Point(130, 486);
            this.cmdPreview.Name = "cmdPreview";
            this.cmdPreview.Size = new System.Drawing.Size(75, 23);
            this.cmdPreview.TabIndex = 43;
            this.cmdPreview.Text = "Preview";
            this.cmdPreview.UseVisualStyleBackColor = true;
            this.cmdPreview.Click += new System.EventHandler(this.cmdPreview_Click);
            // 
            // txtPostImport
            // 
            this.txtPostImport.Location = new System.Drawing.Point(349, 322);
            this.txtPostImport.Name = "txtPostImport";
            this.txtPostImport.Size = new System.Drawing.Size(114, 20);
            this.txtPostImport.TabIndex = 12;
            this.txtPostImport.Visible = false;
            // 
            // lblPostImport
            // 
            this.lblPostImport.AutoSize = true;
            this.lblPostImport.Location = new System.Drawing.Point(346, 306);
            this.lblPostImport.Name = "lblPostImport";
            this.lblPostImport.Size = new System.Drawing.Size(105, 13);
            this.lblPostImport.TabIndex = 11;
            this.lblPostImport.Text = "Post Import Directory";
            this.lblPostImport.Visible = false;
            // 
            // btnPostImportBrowse
            // 
            this.btnPostImportBrowse.Location = new System.Drawing.Point(469, 319);
            this.btnPostImportBrowse.Name = "btnPostImportBrowse";
            this.btnPostImportBrowse.Size = new System.Drawing.Size(26, 23);
            this.btnPostImportBrowse.TabIndex = 13;
            this.btnPostImportBrowse.Text = "...";
            this.btnPostImportBrowse.UseVisualStyleBackColor = true;
            this.btnPostImportBrowse.Visible = false;
            this.btnPostImportBrowse.Click += new System.EventHandler(this.btnPostImportBrowse_Click);
            // 
            // frmdbacScanSourceConfig
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(517, 512);
            this.Controls.Add(this.btnPostImportBrowse);
            this.Controls.Add(this.lblPostImport);
            this.Controls.Add(this.txtPostImport);
            this.Controls.Add(this.cmdPreview);
            this.Controls.Add(this.txtAcquireType);
            this.Controls.Add(this.txtTWAINSource);
            this.Controls.Add(this.txtKofaxChannel);
            this.Controls.Add(this.cmdSave);
            this.Controls.Add(this.lblTWAINSource);
            this.Controls.Add(this.cbTWAINSource);
            this.Controls.Add(this.btnAdvanced);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.cbAcquireType);
            this.Controls.Add(this.lblBarcodes);
            this.Controls.Add(this.lblStorageFormat);
            this.Controls.Add(this.lblStreakRemoval);
            this.Controls.Add(this.lblLineRemoval);
            this.Controls.Add(this.lblEdgeEnhance);
            this.Controls.Add(this.lblDespeckle);
            this.Controls.Add(this.lblDeshade);
            this.Controls.Add(this.lblBBRemoval);
            this.Controls.Add(this.lblDeskew);
            this.Controls.Add(this.lblDeviceProperties);
            this.Controls.Add(this.btnStreakRemoval);
            this.Controls.Add(this.btnLineRemoval);
            this.Controls.Add(this.btnEdgeEnhance);
            this.Controls.Add(this.btnDespeckle);
            this.Controls.Add(this.btnDeshade);
            this.Controls.Add(this.btnBBRemoval);
            this.Controls.Add(this.btnDeskew);
            this.Controls.Add(this.btnBarcodes);
            this.Controls.Add(this.btnStorageFormat);
            this.Controls.Add(this.btnDeviceProperties);
            this.Controls.Add(this.cbKofaxChannel);
            this.Controls.Add(this.lblKofaxChannel);
            this.Controls.Add(this.lblSourceName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.lblFileImport);
            this.Controls.Add(this.txtFileImport);
            this.Controls.Add(this.lblAcquireType);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmdbacScanSourceConfig";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Scan Source";
            this.Load += new System.EventHandler(this.frmdbacScanSourceConfig_Load);
            this.Shown += new System.EventHandler(this.frmdbacScanSourceConfig_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblAcquireType;
        private System.Windows.Forms.TextBox txtFileImport;
        private System.Windows.Forms.Label lblFileImport;
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lblSourceName;
        private System.Windows.Forms.Label lblKofaxChannel;
        private System.Windows.Forms.ComboBox cbKofaxChannel;
        private System.Windows.Forms.Button btnDeviceProperties;
        private System.Windows.Forms.Button btnStorageFormat;
        private System.Windows.Forms.Button btnBarcodes;
        private System.Windows.Forms.Button btnDeskew;
        private System.Windows.Forms.Button btnBBRemoval;
        private System.Windows.Forms.Button btnDeshade;
        private System.Windows.Forms.Button btnDespeckle;
        private System.Windows.Forms.Button btnEdgeEnhance;
        private System.Windows.Forms.Button btnLineRemoval;
        private System.Windows.Forms.Button btnStreakRemoval;
        private System.Windows.Forms.Label lblDeviceProperties;
        private System.Windows.Forms.Label lblDeskew;
        private System.Windows.Forms.Label lblBBRemoval;
        private System.Windows.Forms.Label lblDeshade;
        private System.Windows.Forms.Label lblDespeckle;
        private System.Windows.Forms.Label lblEdgeEnhance;
        private System.Windows.Forms.Label lblLineRemoval;
        private System.Windows.Forms.Label lblStreakRemoval;
        private System.Windows.Forms.Label lblStorageFormat;
        private System.Windows.Forms.Label lblBarcodes;
        private System.Windows.Forms.ComboBox cbAcquireType;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Button btnAdvanced;
        private System.Windows.Forms.Label lblTWAINSource;
        private System.Windows.Forms.ComboBox cbTWAINSource;
        private System.Windows.Forms.Button cmdSave;
        private System.Windows.Forms.TextBox txtTWAINSource;
        private System.Windows.Forms.TextBox txtKofaxChannel;
        private System.Windows.Forms.TextBox txtAcquireType;
        private System.Windows.Forms.Button cmdPreview;
        private System.Windows.Forms.Label lblPostImport;
        private System.Windows.Forms.TextBox txtPostImport;
        private System.Windows.Forms.Button btnPostImportBrowse;
    }
}
