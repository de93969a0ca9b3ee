namespace DbScanner
{
    partial class frmConfigureOptions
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
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            this.lblBatchPrefix = new Infragistics.Win.Misc.UltraLabel();
            this.txtBatchPrefix = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblNextBatchNumber = new Infragistics.Win.Misc.UltraLabel();
            this.txtNextBatchNumber = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.chkShowOnStartup = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.btnOK = new Infragistics.Win.Misc.UltraButton();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.txtDayRemoveExport = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.lblDays = new Infragistics.Win.Misc.UltraLabel();
            this.lblDays2 = new Infragistics.Win.Misc.UltraLabel();
            this.lblRemoveDeletedBatch = new Infragistics.Win.Misc.UltraLabel();
            this.txtDayRemoveDelete = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.lblRemoveExportedBatch = new Infragistics.Win.Misc.UltraLabel();
            this.lblShowAvailableScanProfile = new Infragistics.Win.Misc.UltraLabel();
            this.lblEnableRC5 = new Infragistics.Win.Misc.UltraLabel();
            this.chkEnableRC5 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.txtBatchPrefix)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNextBatchNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDayRemoveExport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDayRemoveDelete)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblBatchPrefix
            // 
            appearance1.TextVAlignAsString = "Middle";
            this.lblBatchPrefix.Appearance = appearance1;
            this.lblBatchPrefix.Location = new System.Drawing.Point(15, 11);
            this.lblBatchPrefix.Name = "lblBatchPrefix";
            this.lblBatchPrefix.Size = new System.Drawing.Size(231, 23);
            this.lblBatchPrefix.TabIndex = 0;
            this.lblBatchPrefix.Text = "Batch Prefix";
            // 
            // txtBatchPrefix
            // 
            this.txtBatchPrefix.Location = new System.Drawing.Point(252, 11);
            this.txtBatchPrefix.Name = "txtBatchPrefix";
            this.txtBatchPrefix.Size = new System.Drawing.Size(117, 21);
            this.txtBatchPrefix.TabIndex = 1;
            // 
            // lblNextBatchNumber
            // 
            appearance2.TextVAlignAsString = "Middle";
            this.lblNextBatchNumber.Appearance = appearance2;
            this.lblNextBatchNumber.Location = new System.Drawing.Point(15, 39);
            this.lblNextBatchNumber.Name = "lblNextBatchNumber";
            this.lblNextBatchNumber.Size = new System.Drawing.Size(231, 23);
            this.lblNextBatchNumber.TabIndex = 2;
            this.lblNextBatchNumber.Text = "Next Batch Number";
            // 
            // txtNextBatchNumber
            // 
            this.txtNextBatchNumber.Location = new System.Drawing.Point(252, 38);
            this.txtNextBatchNumber.MinValue = 0;
            this.txtNextBatchNumber.Name = "txtNextBatchNumber";
            this.txtNextBatchNumber.Nullable = true;
            this.txtNextBatchNumber.PromptChar = ' ';
            this.txtNextBatchNumber.Size = new System.Drawing.Size(117, 21);
            this.txtNextBatchNumber.TabIndex = 2;
            // 
            // chkShowOnStartup
            // 
            this.chkShowOnStartup.Location = new System.Drawing.Point(252, 158);
            this.chkShowOnStartup.Name = "chkShowOnStartup";
            this.chkShowOnStartup.Size = new System.Drawing.Size(172, 20);
            this.chkShowOnStartup.TabIndex = 6;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(147, 185);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 7;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(228, 185);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // txtDayRemoveExport
            // 
            this.txtDayRemoveExport.Location = new System.Drawing.Point(252, 98);
            this.txtDayRemoveExport.MinValue = 0;
            this.txtDayRemoveExport.Name = "txtDayRemoveExport";
            this.txtDayRemoveExport.Nullable = true;
            this.txtDayRemoveExport.PromptChar = ' ';
            this.txtDayRemoveExport.Size = new System.Drawing.Size(117, 21);
            this.txtDayRemoveExport.TabIndex = 4;
            // 
            // lblDays
            // 
            appearance3.TextVAlignAsString = "Middle";
            this.lblDays.Appearance = appearance3;
            this.lblDays.Location = new System.Drawing.Point(389, 96);
            this.lblDays.Name = "lblDays";
            this.lblDays.Size = new System.Drawing.Size(61, 23);
            this.lblDays.TabIndex = 12;
            this.lblDays.Text = "days";
            // 
            // lblDays2
            // 
            appearance4.TextVAlignAsString = "Middle";
            this.lblDays2.Appearance = appearance4;
            this.lblDays2.Location = new System.Drawing.Point(389, 127);
            this.lblDays2.Name = "lblDays2";
            this.lblDays2.Size = new System.Drawing.Size(61, 23);
            this.lblDays2.TabIndex = 15;
            this.lblDays2.Text = "days";
            // 
            // lblRemoveDeletedBatch
            // 
            appearance5.TextVAlignAsString = "Middle";
            this.lblRemoveDeletedBatch.Appearance = appearance5;
            this.lblRemoveDeletedBatch.Location = new System.Drawing.Point(15, 127);
            this.lblRemoveDeletedBatch.Name = "lblRemoveDeletedBatch";
            this.lblRemoveDeletedBatch.Size = new System.Drawing.Size(231, 23);
            this.lblRemoveDeletedBatch.TabIndex = 14;
            this.lblRemoveDeletedBatch.Text = "Remove deleted batches after ";
            // 
            // txtDayRemoveDelete
            // 
            this.txtDayRemoveDelete.Location = new System.Drawing.Point(252, 127);
            this.txtDayRemoveDelete.MinValue = 0;
            this.txtDayRemoveDelete.Name = "txtDayRemoveDelete";
            this.txtDayRemoveDelete.Nullable = true;
            this.txtDayRemoveDelete.PromptChar = ' ';
            this.txtDayRemoveDelete.Size = new System.Drawing.Size(117, 21);
            this.txtDayRemoveDelete.TabIndex = 5;
            // 
            // lblRemoveExportedBatch
            // 
            appearance6.TextVAlignAsString = "Middle";
            this.lblRemoveExportedBatch.Appearance = appearance6;
            this.lblRemoveExportedBatch.Location = new System.Drawing.Point(15, 98);
            this.lblRemoveExportedBatch.Name = "lblRemoveExportedBatch";
            this.lblRemoveExportedBatch.Size = new System.Drawing.Size(231, 23);
            this.lblRemoveExportedBatch.TabIndex = 11;
            this.lblRemoveExportedBatch.Text = "Remove exported batches after";
            // 
            // lblShowAvailableScanProfile
            // 
            appearance7.TextVAlignAsString = "Middle";
            this.lblShowAvailableScanProfile.Appearance = appearance7;
            this.lblShowAvailableScanProfile.Location = new System.Drawing.Point(15, 155);
            this.lblShowAvailableScanProfile.Name = "lblShowAvailableScanProfile";
            this.lblShowAvailableScanProfile.Size = new System.Drawing.Size(233, 23);
            this.lblShowAvailableScanProfile.TabIndex = 16;
            this.lblShowAvailableScanProfile.Text = "Show available scan profile on startup";
            // 
            // lblEnableRC5
            // 
            appearance8.TextVAlignAsString = "Middle";
            this.lblEnableRC5.Appearance = appearance8;
            this.lblEnableRC5.Location = new System.Drawing.Point(15, 69);
            this.lblEnableRC5.Name = "lblEnableRC5";
            this.lblEnableRC5.Size = new System.Drawing.Size(231, 23);
            this.lblEnableRC5.TabIndex = 17;
            this.lblEnableRC5.Text = "Enable RC5 encryption";
            this.lblEnableRC5.Visible = false;
            // 
            // chkEnableRC5
            // 
            this.chkEnableRC5.Enabled = false;
            this.chkEnableRC5.Location = new System.Drawing.Point(252, 70);
            this.chkEnableRC5.Name = "chkEnableRC5";
            this.chkEnableRC5.Size = new System.Drawing.Size(172, 20);
            this.chkEnableRC5.TabIndex = 3;
            this.chkEnableRC5.Visible = false;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // frmConfigureOptions
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(441, 214);
            this.Controls.Add(this.chkEnableRC5);
            this.Controls.Add(this.lblEnableRC5);
            this.Controls.Add(this.lblShowAvailableScanProfile);
            this.Controls.Add(this.lblDays2);
            this.Controls.Add(this.lblRemoveDeletedBatch);
            this.Controls.Add(this.txtDayRemoveDelete);
            this.Controls.Add(this.lblDays);
            this.Controls.Add(this.lblRemoveExportedBatch);
            this.Controls.Add(this.txtDayRemoveExport);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.chkShowOnStartup);
            this.Controls.Add(this.txtNextBatchNumber);
            this.Controls.Add(this.lblNextBatchNumber);
            this.Controls.Add(this.txtBatchPrefix);
            this.Controls.Add(this.lblBatchPrefix);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmConfigureOptions";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Options Settings";
            this.Load += new System.EventHandler(this.frmConfigureOptions_Load);
            ((System.ComponentModel.ISupportInitialize)(this.txtBatchPrefix)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNextBatchNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDayRemoveExport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDayRemoveDelete)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Infragistics.Win.Misc.UltraLabel lblBatchPrefix;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtBatchPrefix;
        private Infragistics.Win.Misc.UltraLabel lblNextBatchNumber;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtNextBatchNumber;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkShowOnStartup;
        private Infragistics.Win.Misc.UltraButton btnOK;
        private Infragistics.Win.Misc.UltraButton btnCancel;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtDayRemoveExport;
        private Infragistics.Win.Misc.UltraLabel lblDays;
        private Infragistics.Win.Misc.UltraLabel lblDays2;
        private Infragistics.Win.Misc.UltraLabel lblRemoveDeletedBatch;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtDayRemoveDelete;
        private Infragistics.Win.Misc.UltraLabel lblRemoveExportedBatch;
        private Infragistics.Win.Misc.UltraLabel lblShowAvailableScanProfile;
        private Infragistics.Win.Misc.UltraLabel lblEnableRC5;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkEnableRC5;
        private System.Windows.Forms.ErrorProvider errorProvider1;
    }
}
