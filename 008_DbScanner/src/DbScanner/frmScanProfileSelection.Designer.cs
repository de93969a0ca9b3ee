namespace DbScanner
{
    partial class frmScanProfileSelection
    {
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.Misc.UltraLabel lblScanProfile;
        private Infragistics.Win.Misc.UltraButton btnOK;
        private Infragistics.Win.Misc.UltraButton btnCancel;
        private Infragistics.Win.Misc.UltraLabel lblScanSource;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkActive;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cboScanProfiles;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cboScanSources;
        private DbAcquire.DbImageAcquire dbImageAcquire1;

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
            this.lblScanProfile = new Infragistics.Win.Misc.UltraLabel();
            this.btnOK = new Infragistics.Win.Misc.UltraButton();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.lblScanSource = new Infragistics.Win.Misc.UltraLabel();
            this.chkActive = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.cboScanProfiles = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.cboScanSources = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.dbImageAcquire1 = new DbAcquire.DbImageAcquire(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.cboScanProfiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboScanSources)).BeginInit();
            this.SuspendLayout();
            // 
            // lblScanProfile
            // 
            this.lblScanProfile.Location = new System.Drawing.Point(12, 12);
            this.lblScanProfile.Name = "lblScanProfile";
            this.lblScanProfile.Size = new System.Drawing.Size(120, 32);
            this.lblScanProfile.TabIndex = 2;
            this.lblScanProfile.Text = "Scan Profiles";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(235, 105);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(316, 105);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblScanSource
            // 
            this.lblScanSource.Location = new System.Drawing.Point(12, 41);
            this.lblScanSource.Name = "lblScanSource";
            this.lblScanSource.Size = new System.Drawing.Size(120, 45);
            this.lblScanSource.TabIndex = 8;
            this.lblScanSource.Text = "Scan Sources";
            // 
            // chkActive
            // 
            this.chkActive.Location = new System.Drawing.Point(139, 66);
            this.chkActive.Name = "chkActive";
            this.chkActive.Size = new System.Drawing.Size(252, 20);
            this.chkActive.TabIndex = 3;
            this.chkActive.Text = "Make this the active scan source";
            // 
            // cboScanProfiles
            // 
            this.cboScanProfiles.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cboScanProfiles.Location = new System.Drawing.Point(139, 11);
            this.cboScanProfiles.Name = "cboScanProfiles";
            this.cboScanProfiles.Size = new System.Drawing.Size(252, 21);
            this.cboScanProfiles.TabIndex = 1;
            // 
            // cboScanSources
            // 
            this.cboScanSources.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cboScanSources.Location = new System.Drawing.Point(139, 40);
            this.cboScanSources.Name = "cboScanSources";
            this.cboScanSources.Size = new System.Drawing.Size(252, 21);
            this.cboScanSources.TabIndex = 2;
            // 
            // frmScanProfileSelection
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(403, 140);
            this.Controls.Add(this.cboScanSources);
            this.Controls.Add(this.cboScanProfiles);
            this.Controls.Add(this.chkActive);
            this.Controls.Add(this.lblScanSource);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblScanProfile);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmScanProfileSelection";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Profile Selection";
            this.Load += new System.EventHandler(this.frmScanProfileSelection_Load);
            ((System.ComponentModel.ISupportInitialize)(this.cboScanProfiles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboScanSources)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
