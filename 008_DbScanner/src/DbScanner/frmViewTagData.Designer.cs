namespace DbScanner
{
    partial class frmViewTagData
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            this.cboDateReceived = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.lblDateReceived = new Infragistics.Win.Misc.UltraLabel();
            this.txtCustomerName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtCustomerCode = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblCustomerName = new Infragistics.Win.Misc.UltraLabel();
            this.lblCustomerCode = new Infragistics.Win.Misc.UltraLabel();
            this.txtCustomerPORef = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtOrderNo = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblCustomerPORef = new Infragistics.Win.Misc.UltraLabel();
            this.lblOurOrderNo = new Infragistics.Win.Misc.UltraLabel();
            this.cboArchiveDate = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.txtDepositedBy = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblArchiveDate = new Infragistics.Win.Misc.UltraLabel();
            this.lblDepositedBy = new Infragistics.Win.Misc.UltraLabel();
            this.ultraButton1 = new Infragistics.Win.Misc.UltraButton();

            ((System.ComponentModel.ISupportInitialize)(this.cboDateReceived)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCustomerName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCustomerCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCustomerPORef)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOrderNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboArchiveDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDepositedBy)).BeginInit();
            this.SuspendLayout();
            // 
            // cboDateReceived
            // 
            this.cboDateReceived.DateTime = new System.DateTime(((long)(0)));
            this.cboDateReceived.Location = new System.Drawing.Point(117, 109);
            this.cboDateReceived.Name = "cboDateReceived";
            this.cboDateReceived.Size = new System.Drawing.Size(111, 21);
            this.cboDateReceived.TabIndex = 27;
            this.cboDateReceived.Value = new System.DateTime(((long)(0)));
            // 
            // lblDateReceived
            // 
            appearance15.TextVAlignAsString = "Middle";
            this.lblDateReceived.Appearance = appearance15;
            this.lblDateReceived.Location = new System.Drawing.Point(12, 109);
            this.lblDateReceived.Name = "lblDateReceived";
            this.lblDateReceived.Size = new System.Drawing.Size(104, 23);
            this.lblDateReceived.TabIndex = 26;
            this.lblDateReceived.Text = "Date Received (*)";
            // 
            // txtCustomerName
            // 
            this.txtCustomerName.Location = new System.Drawing.Point(117, 198);
            this.txtCustomerName.Name = "txtCustomerName";
            this.txtCustomerName.Size = new System.Drawing.Size(110, 21);
            this.txtCustomerName.TabIndex = 25;
            // 
            // txtCustomerCode
            // 
            this.txtCustomerCode.Location = new System.Drawing.Point(118, 82);
            this.txtCustomerCode.Name = "txtCustomerCode";
            this.txtCustomerCode.Size = new System.Drawing.Size(110, 21);
            this.txtCustomerCode.TabIndex = 24;
            // 
            // lblCustomerName
            // 
            appearance18.TextVAlignAsString = "Middle";
            this.lblCustomerName.Appearance = appearance18;
            this.lblCustomerName.Location = new System.Drawing.Point(11, 198);
            this.lblCustomerName.Name = "lblCustomerName";
            this.lblCustomerName.Size = new System.Drawing.Size(100, 23);
            this.lblCustomerName.TabIndex = 23;
            this.lblCustomerName.Text = "Customer Name";
            // 
            // lblCustomerCode
            // 
            appearance21.TextVAlignAsString = "Middle";
            this.lblCustomerCode.Appearance = appearance21;
            this.lblCustomerCode.Location = new System.Drawing.Point(12, 80);
            this.lblCustomerCode.Name = "lblCustomerCode";
            this.lblCustomerCode.Size = new System.Drawing.Size(100, 23);
            this.lblCustomerCode.TabIndex = 22;
            this.lblCustomerCode.Text = "Customer Code";
            // 
            // txtCustomerPORef
            // 
            this.txtCustomerPORef.Location = new System.Drawing.Point(117, 169);
            this.txtCustomerPORef.Name = "txtCustomerPORef";
            this.txtCustomerPORef.Size = new System.Drawing.Size(111, 21);
            this.txtCustomerPORef.TabIndex = 21;
            // 
            // txtOrderNo
            // 
            this.txtOrderNo.Location = new System.Drawing.Point(118, 53);
            this.txtOrderNo.Name = "txtOrderNo";
            this.txtOrderNo.Size = new System.Drawing.Size(111, 21);
            this.txtOrderNo.TabIndex = 20;
            // 
            // lblCustomerPORef
            // 
            appearance22.TextVAlignAsString = "Middle";
            this.lblCustomerPORef.Appearance = appearance22;
            this.lblCustomerPORef.Location = new System.Drawing.Point(11, 169);
            this.lblCustomerPORef.Name = "lblCustomerPORef";
            this.lblCustomerPORef.Size = new System.Drawing.Size(100, 23);
            this.lblCustomerPORef.TabIndex = 19;
            this.lblCustomerPORef.Text = "Customer PO Ref.";
            this.lblCustomerPORef.Click += new System.EventHandler(this.lblCustomerPORef_Click);
            // 
            // lblOurOrderNo
            // 
            appearance23.TextVAlignAsString = "Middle";
            this.lblOurOrderNo.Appearance = appearance23;
            this.lblOurOrderNo.Location = new System.Drawing.Point(12, 51);
            this.lblOurOrderNo.Name = "lblOurOrderNo";
            this.lblOurOrderNo.Size = new System.Drawing.Size(100, 23);
            this.lblOurOrderNo.TabIndex = 18;
            this.lblOurOrderNo.Text = "Our Order No (*)";
            // 
            // cboArchiveDate
            // 
            this.cboArchiveDate.DateTime = new System.DateTime(((long)(0)));
            this.cboArchiveDate.Location = new System.Drawing.Point(117, 140);
            this.cboArchiveDate.Name = "cboArchiveDate";
            this.cboArchiveDate.Size = new System.Drawing.Size(111, 21);
            this.cboArchiveDate.TabIndex = 17;
            this.cboArchiveDate.Value = new System.DateTime(((long)(0)));
            // 
            // txtDepositedBy
            // 
            this.txtDepositedBy.Location = new System.Drawing.Point(118, 22);
            this.txtDepositedBy.Name = "txtDepositedBy";
            this.txtDepositedBy.Size = new System.Drawing.Size(111, 21);
            this.txtDepositedBy.TabIndex = 16;
            // 
            // lblArchiveDate
            // 
            appearance25.TextVAlignAsString = "Middle";
            this.lblArchiveDate.Appearance = appearance25;
            this.lblArchiveDate.Location = new System.Drawing.Point(11, 138);
            this.lblArchiveDate.Name = "lblArchiveDate";
            this.lblArchiveDate.Size = new System.Drawing.Size(100, 23);
            this.lblArchiveDate.TabIndex = 15;
            this.lblArchiveDate.Text = "Archive Date";
            // 
            // lblDepositedBy
            // 
            appearance26.TextVAlignAsString = "Middle";
            this.lblDepositedBy.Appearance = appearance26;
            this.lblDepositedBy.Location = new System.Drawing.Point(12, 22);
            this.lblDepositedBy.Name = "lblDepositedBy";
            this.lblDepositedBy.Size = new System.Drawing.Size(100, 23);
            this.lblDepositedBy.TabIndex = 14;
            this.lblDepositedBy.Text = "Deposited by";

            // 
            // ultraButton1
            // 
            ultraButton1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            ultraButton1.Location = new System.Drawing.Point(86, 238);
            ultraButton1.Name = "ultraButton1";
            ultraButton1.Size = new System.Drawing.Size(90, 23);
            ultraButton1.TabIndex = 28;
            ultraButton1.Text = "Close";
          

            // 
            // frmViewTagData
            // 
            this.AcceptButton = ultraButton1;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(261, 273);
            this.Controls.Add(this.ultraButton1);
            this.Controls.Add(this.cboDateReceived);
            this.Controls.Add(this.lblDateReceived);
            this.Controls.Add(this.txtCustomerName);
            this.Controls.Add(this.txtCustomerCode);
            this.Controls.Add(this.lblCustomerName);
            this.Controls.Add(this.lblCustomerCode);
            this.Controls.Add(this.txtCustomerPORef);
            this.Controls.Add(this.txtOrderNo);
            this.Controls.Add(this.lblCustomerPORef);
            this.Controls.Add(this.lblOurOrderNo);
            this.Controls.Add(this.cboArchiveDate);
            this.Controls.Add(this.txtDepositedBy);
            this.Controls.Add(this.lblArchiveDate);
            this.Controls.Add(this.lblDepositedBy);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmViewTagData";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Review Tag Data";
            ((System.ComponentModel.ISupportInitialize)(this.cboDateReceived)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCustomerName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCustomerCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCustomerPORef)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOrderNo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboArchiveDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDepositedBy)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor cboDateReceived;
        private Infragistics.Win.Misc.UltraLabel lblDateReceived;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCustomerName;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCustomerCode;
        private Infragistics.Win.Misc.UltraLabel lblCustomerName;
        private Infragistics.Win.Misc.UltraLabel lblCustomerCode;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCustomerPORef;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtOrderNo;
        private Infragistics.Win.Misc.UltraLabel lblCustomerPORef;
        private Infragistics.Win.Misc.UltraLabel lblOurOrderNo;
        private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor cboArchiveDate;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtDepositedBy;
        private Infragistics.Win.Misc.UltraLabel lblArchiveDate;
        private Infragistics.Win.Misc.UltraLabel lblDepositedBy;
        private Infragistics.Win.Misc.UltraButton ultraButton1;

    }
}
