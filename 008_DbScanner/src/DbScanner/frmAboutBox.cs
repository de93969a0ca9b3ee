/*
 * Shows the product's about dialog. The labels are filled from application assembly information
 * and localized MessageFactory strings. The logo comes from the BranchLogo app setting, which
 * V1Styling.ApplyStyling points at the current style folder.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using COA.Globalization;

namespace DbScanner
{
    /// <summary>
    /// Implements the about box.
    /// </summary>
    internal class frmAboutBox : BaseForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Infragistics.Win.Misc.UltraButton btnOK;
        private System.Windows.Forms.PictureBox pbLogo;
        private Infragistics.Win.Misc.UltraLabel lblProductName;
        private Infragistics.Win.Misc.UltraLabel lblCopyRight;
        private Infragistics.Win.Misc.UltraLabel lblVersion;
        private Infragistics.Win.Misc.UltraLabel lblCompanyName;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor textBoxDescription;

        /// <summary>
        /// Initializes a new instance of the <see cref="frmAboutBox"/> class.
        /// </summary>
        public frmAboutBox()
        {
            this.InitializeComponent();
            // Registers the form with UIFactory as soon as its controls exist.
            UIFactory.Instance.AddForm(this);

            //Logo
            string filename = System.Configuration.ConfigurationManager.AppSettings["BranchLogo"];
            // The logo is loaded only when the configured file exists, so a missing or unset path
            // just leaves the picture box empty.
            if (File.Exists(filename))
            {
                Bitmap bitmap = new Bitmap(filename);
                pbLogo.Image = bitmap;
            }

            // These assignments replace the fixed label texts set in InitializeComponent.
            lblProductName.Text = Application.ProductName;
            lblVersion.Text = MessageFactory.GetString("AboutBox_Version") + " " + Application.ProductVersion;
            lblCopyRight.Text = string.Format(MessageFactory.GetString("AboutBox_CopyRight"), Application.CompanyName);
            lblCompanyName.Text = Application.CompanyName;
            // The description ends with the scan source folder from DbScannerHelper, shown after a
            // blank line.
            textBoxDescription.Text = MessageFactory.GetString("AboutBox_Description") + Environment.NewLine + Environment.NewLine + 
                "ScanSources:" + Helpers.DbScannerHelper.SourceFolder;
        }

        /// <summary>
        /// Called when [click ok button].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // btnOK is both AcceptButton and CancelButton, so Enter, Esc and a click all close the
            // dialog.
            this.Close();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the controls are released by
            // base.Dispose.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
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
            this.btnOK = new Infragistics.Win.Misc.UltraButton();
            this.pbLogo = new System.Windows.Forms.PictureBox();
            this.lblProductName = new Infragistics.Win.Misc.UltraLabel();
            this.lblCopyRight = new Infragistics.Win.Misc.UltraLabel();
            this.lblVersion = new Infragistics.Win.Misc.UltraLabel();
            this.lblCompanyName = new Infragistics.Win.Misc.UltraLabel();
            this.textBoxDescription = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDescription)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnOK.Location = new System.Drawing.Point(348, 447);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 25;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // pbLogo
            // 
            this.pbLogo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbLogo.Location = new System.Drawing.Point(2, 3);
            this.pbLogo.Name = "pbLogo";
            this.pbLogo.Size = new System.Drawing.Size(421, 194);
            this.pbLogo.TabIndex = 26;
            this.pbLogo.TabStop = false;
            // 
            // lblProductName
            // 
            this.lblProductName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProductName.Location = new System.Drawing.Point(12, 213);
            this.lblProductName.Name = "lblProductName";
            this.lblProductName.Size = new System.Drawing.Size(402, 18);
            this.lblProductName.TabIndex = 29;
            this.lblProductName.Text = "DbScanner";
            // 
            // lblCopyRight
            // 
            this.lblCopyRight.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCopyRight.Location = new System.Drawing.Point(12, 263);
            this.lblCopyRight.Name = "lblCopyRight";
            this.lblCopyRight.Size = new System.Drawing.Size(402, 18);
            this.lblCopyRight.TabIndex = 28;
            this.lblCopyRight.Text = "Copyright © ElviRa Ltd 2010-2021";
            // 
            // lblVersion
            // 
            this.lblVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVersion.Location = new System.Drawing.Point(12, 237);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(402, 18);
            this.lblVersion.TabIndex = 27;
            this.lblVersion.Text = "Version 2.0.1";
            // 
            // lblCompanyName
            // 
            this.lblCompanyName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCompanyName.Location = new System.Drawing.Point(12, 287);
            this.lblCompanyName.Name = "lblCompanyName";
            this.lblCompanyName.Size = new System.Drawing.Size(402, 18);
            this.lblCompanyName.TabIndex = 28;
            this.lblCompanyName.Text = "ElviRa Ltd";
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Location = new System.Drawing.Point(2, 311);
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.ReadOnly = true;
            this.textBoxDescription.Size = new System.Drawing.Size(420, 130);
            this.textBoxDescription.TabIndex = 30;
            // 
            // frmAboutBox
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(426, 482);
            this.Controls.Add(this.textBoxDescription);
            this.Controls.Add(this.lblProductName);
            this.Controls.Add(this.lblCompanyName);
            this.Controls.Add(this.lblCopyRight);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.pbLogo);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAboutBox";
            this.Padding = new System.Windows.Forms.Padding(9);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About DbScanner";
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDescription)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

    }
}
