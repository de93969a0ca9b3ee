/*
 * Lays out a fixed-border dialog of grouped Infragistics editors: an enhancement checkbox and
 * combo, a width-alignment checkbox and combo, a JPEG quality spinner, a two-option page-size set
 * and an Extensions button. The constructor runs InitializeComponent once, and no code here reads
 * or changes the editors after that.
 */
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DbScanner
{
    /// <summary>
    /// Layout-only dialog with no event handlers of its own. OK and Cancel carry DialogResults, so
    /// OK or Enter (through AcceptButton) closes it with DialogResult.OK and
    /// Cancel or Esc (through CancelButton) closes it with DialogResult.Cancel.
    /// </summary>
    public class frmAdvancedSourceProperties : BaseForm
    {
        /// <summary>
        /// Stays null because InitializeComponent never creates a container, so Dispose skips it
        /// and the base call disposes the child controls.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private UltraGroupBox gbImageEnhancement;
        private UltraCheckEditor chkEnable;
        private UltraComboEditor ultraComboEditor1;
        private UltraGroupBox gbImageFormatting;
        private UltraComboEditor ultraComboEditor2;
        private UltraCheckEditor chkEnableWidthAlignment;
        /// <summary>
        /// The lower bound is 0, no upper bound is set, and the spin buttons always show.
        /// </summary>
        private UltraNumericEditor txtNumeric;
        private UltraLabel lblJPEGCompressionQuality;
        private UltraGroupBox gbPageSizes;
        /// <summary>
        /// Holds two items with data values "Kofax" and "ISO", and the Kofax item starts checked.
        /// </summary>
        private UltraOptionSet rdoPageSizes;
        private UltraGroupBox gbExtensions;
        private UltraButton btnExtension;
        private UltraGroupBox gbCommands;
        private UltraButton btnCancel;
        private UltraButton btnOK;

        public frmAdvancedSourceProperties()
        {
            InitializeComponent();
        }

        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbImageEnhancement = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraComboEditor1 = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.chkEnable = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.gbImageFormatting = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtNumeric = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.lblJPEGCompressionQuality = new Infragistics.Win.Misc.UltraLabel();
            this.ultraComboEditor2 = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.chkEnableWidthAlignment = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.gbPageSizes = new Infragistics.Win.Misc.UltraGroupBox();
            this.rdoPageSizes = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.gbExtensions = new Infragistics.Win.Misc.UltraGroupBox();
            this.btnExtension = new Infragistics.Win.Misc.UltraButton();
            this.gbCommands = new Infragistics.Win.Misc.UltraGroupBox();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.btnOK = new Infragistics.Win.Misc.UltraButton();
            ((System.ComponentModel.ISupportInitialize)(this.gbImageEnhancement)).BeginInit();
            this.gbImageEnhancement.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboEditor1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbImageFormatting)).BeginInit();
            this.gbImageFormatting.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtNumeric)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboEditor2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbPageSizes)).BeginInit();
            this.gbPageSizes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rdoPageSizes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbExtensions)).BeginInit();
            this.gbExtensions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbCommands)).BeginInit();
            this.gbCommands.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbImageEnhancement
            // 
            this.gbImageEnhancement.Controls.Add(this.ultraComboEditor1);
            this.gbImageEnhancement.Controls.Add(this.chkEnable);
            this.gbImageEnhancement.Location = new System.Drawing.Point(6, 6);
            this.gbImageEnhancement.Name = "gbImageEnhancement";
            this.gbImageEnhancement.Size = new System.Drawing.Size(329, 85);
            this.gbImageEnhancement.TabIndex = 0;
            this.gbImageEnhancement.Text = "Image Enhancement";
            // 
            // ultraComboEditor1
            // 
            this.ultraComboEditor1.Location = new System.Drawing.Point(7, 56);
            this.ultraComboEditor1.Name = "ultraComboEditor1";
            this.ultraComboEditor1.Size = new System.Drawing.Size(315, 21);
            this.ultraComboEditor1.TabIndex = 1;
            this.ultraComboEditor1.Text = "Descreening";
            // 
            // chkEnable
            // 
            this.chkEnable.Location = new System.Drawing.Point(7, 29);
            this.chkEnable.Name = "chkEnable";
            this.chkEnable.Size = new System.Drawing.Size(315, 20);
            this.chkEnable.TabIndex = 0;
            this.chkEnable.Text = "Enable";
            // 
            // gbImageFormatting
            // 
            this.gbImageFormatting.Controls.Add(this.txtNumeric);
            this.gbImageFormatting.Controls.Add(this.lblJPEGCompressionQuality);
            this.gbImageFormatting.Controls.Add(this.ultraComboEditor2);
            this.gbImageFormatting.Controls.Add(this.chkEnableWidthAlignment);
            this.gbImageFormatting.Location = new System.Drawing.Point(6, 98);
            this.gbImageFormatting.Name = "gbImageFormatting";
            this.gbImageFormatting.Size = new System.Drawing.Size(329, 123);
            this.gbImageFormatting.TabIndex = 1;
            this.gbImageFormatting.Text = "Image Formatting";
            // 
            // txtNumeric
            // 
            this.txtNumeric.Location = new System.Drawing.Point(226, 86);
            this.txtNumeric.MinValue = 0;
            this.txtNumeric.Name = "txtNumeric";
            this.txtNumeric.PromptChar = ' ';
            this.txtNumeric.Size = new System.Drawing.Size(96, 21);
            this.txtNumeric.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this.txtNumeric.TabIndex = 3;
            // 
            // lblJPEGCompressionQuality
            // 
            this.lblJPEGCompressionQuality.Location = new System.Drawing.Point(7, 86);
            this.lblJPEGCompressionQuality.Name = "lblJPEGCompressionQuality";
            this.lblJPEGCompressionQuality.Size = new System.Drawing.Size(202, 23);
            this.lblJPEGCompressionQuality.TabIndex = 2;
            this.lblJPEGCompressionQuality.Text = "JPEG Compression Quality:";
            // 
            // ultraComboEditor2
            // 
            this.ultraComboEditor2.Location = new System.Drawing.Point(7, 58);
            this.ultraComboEditor2.Name = "ultraComboEditor2";
            this.ultraComboEditor2.Size = new System.Drawing.Size(315, 21);
            this.ultraComboEditor2.TabIndex = 1;
            this.ultraComboEditor2.Text = "Pad Width to Byte Boundary";
            // 
            // chkEnableWidthAlignment
            // 
            this.chkEnableWidthAlignment.Checked = true;
            this.chkEnableWidthAlignment.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkEnableWidthAlignment.Location = new System.Drawing.Point(7, 31);
            this.chkEnableWidthAlignment.Name = "chkEnableWidthAlignment";
            this.chkEnableWidthAlignment.Size = new System.Drawing.Size(315, 20);
            this.chkEnableWidthAlignment.TabIndex = 0;
            this.chkEnableWidthAlignment.Text = "Enable Width Alignment";
            // 
            // gbPageSizes
            // 
            this.gbPageSizes.Controls.Add(this.rdoPageSizes);
            this.gbPageSizes.Location = new System.Drawing.Point(6, 228);
            this.gbPageSizes.Name = "gbPageSizes";
            this.gbPageSizes.Size = new System.Drawing.Size(329, 75);
            this.gbPageSizes.TabIndex = 2;
            this.gbPageSizes.Text = "Page Sizes";
            // 
            // rdoPageSizes
            // 
            this.rdoPageSizes.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            valueListItem1.CheckState = System.Windows.Forms.CheckState.Checked;
            valueListItem1.DataValue = "Kofax";
            valueListItem1.DisplayText = "Kofax Default";
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            valueListItem2.DataValue = "ISO";
            valueListItem2.DisplayText = "ISO Standard";
            this.rdoPageSizes.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2});
            this.rdoPageSizes.ItemSpacingHorizontal = 200;
            this.rdoPageSizes.ItemSpacingVertical = 10;
            this.rdoPageSizes.Location = new System.Drawing.Point(7, 20);
            this.rdoPageSizes.Name = "rdoPageSizes";
            this.rdoPageSizes.Size = new System.Drawing.Size(315, 49);
            this.rdoPageSizes.TabIndex = 0;
            // 
            // gbExtensions
            // 
            this.gbExtensions.Controls.Add(this.btnExtension);
            this.gbExtensions.Location = new System.Drawing.Point(6, 310);
            this.gbExtensions.Name = "gbExtensions";
            this.gbExtensions.Size = new System.Drawing.Size(329, 52);
            this.gbExtensions.TabIndex = 3;
            this.gbExtensions.Text = "Extensions";
            // 
            // btnExtension
            // 
            this.btnExtension.Location = new System.Drawing.Point(119, 19);
            this.btnExtension.Name = "btnExtension";
            this.btnExtension.Size = new System.Drawing.Size(90, 23);
            this.btnExtension.TabIndex = 0;
            this.btnExtension.Text = "Extensions...";
            // 
            // gbCommands
            // 
            this.gbCommands.Controls.Add(this.btnCancel);
            this.gbCommands.Controls.Add(this.btnOK);
            this.gbCommands.Location = new System.Drawing.Point(6, 369);
            this.gbCommands.Name = "gbCommands";
            this.gbCommands.Size = new System.Drawing.Size(329, 48);
            this.gbCommands.TabIndex = 4;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(166, 14);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(85, 14);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            // 
            // frmAdvancedSourceProperties
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(340, 423);
            this.Controls.Add(this.gbCommands);
            this.Controls.Add(this.gbExtensions);
            this.Controls.Add(this.gbPageSizes);
            this.Controls.Add(this.gbImageFormatting);
            this.Controls.Add(this.gbImageEnhancement);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAdvancedSourceProperties";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Advanced Source Properties";
            ((System.ComponentModel.ISupportInitialize)(this.gbImageEnhancement)).EndInit();
            this.gbImageEnhancement.ResumeLayout(false);
            this.gbImageEnhancement.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboEditor1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbImageFormatting)).EndInit();
            this.gbImageFormatting.ResumeLayout(false);
            this.gbImageFormatting.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtNumeric)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboEditor2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbPageSizes)).EndInit();
            this.gbPageSizes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rdoPageSizes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbExtensions)).EndInit();
            this.gbExtensions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gbCommands)).EndInit();
            this.gbCommands.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
