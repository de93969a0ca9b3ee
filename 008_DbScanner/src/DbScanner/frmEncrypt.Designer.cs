using System;
using System.Windows.Forms;
using COA.Globalization;

using DbScanner.Helpers;

namespace DbScanner
{
    public class frmEncrypt : BaseForm
    {
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.Misc.UltraLabel lblPassPhrase;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtPassphrase;
        private Infragistics.Win.Misc.UltraLabel lblReenterPhrase;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtReenterphrase;
        private Infragistics.Win.Misc.UltraButton btnUsePrevious;
        private Infragistics.Win.Misc.UltraLabel lblNotes;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtNote;
        private Infragistics.Win.Misc.UltraButton btnSecure;
        private Infragistics.Win.Misc.UltraButton btnCancel;
        private Infragistics.Win.Misc.UltraButton btnDontSecure;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkUseForAll;
        private System.Windows.Forms.ErrorProvider errorProvider;

        public string PassNote { get; set; }
        public string PassPhrase { get; set; }
        public bool ApplyToAll { get; set; }

        public frmEncrypt(string title, int lEncLevel, bool visibleUseForAll)
        {
            InitializeComponent();
            UIFactory.Instance.AddForm(this);
            this.Text = title;
            if (lEncLevel == 2) 
                btnDontSecure.Enabled = false;
            chkUseForAll.Visible = visibleUseForAll;
        }
        private void frmSecureBatch_Load(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(DbScannerHelper.gbPassPhrase))
            {
                txtNote.Text = DbScannerHelper.gbPassNote;
                btnUsePrevious.Visible = true;
            }
            else btnUsePrevious.Visible = false;

            txtNote.Text = PassNote;
            txtPassphrase.Focus();
        }
        private void btnUsePrevious_Click(object sender, EventArgs e)
        {
            txtPassphrase.Text = DbScannerHelper.gbPassPhrase;
            txtReenterphrase.Text = DbScannerHelper.gbPassPhrase;
            txtNote.Text = DbScannerHelper.gbPassNote;

        }
        private void btnSecure_Click(object sender, EventArgs e)
        {
            errorProvider.Clear();

            txtPassphrase.Text = txtPassphrase.Text.Trim();
            if (string.IsNullOrEmpty(txtPassphrase.Text))
            {
                errorProvider.SetError(txtPassphrase, MessageFactory.GetString("Msg_Required_Field"));
                txtPassphrase.Focus();
                return;
            }
            txtReenterphrase.Text = txtReenterphrase.Text.Trim();
            if (string.IsNullOrEmpty(txtReenterphrase.Text))
            {
                errorProvider.SetError(txtReenterphrase, MessageFactory.GetString("Msg_Required_Field"));
                txtReenterphrase.Focus();
                return;
            }
            int iMinLen = int.Parse("0");
            if (txtPassphrase.Text.Length < iMinLen)
            {
                errorProvider.SetError(txtPassphrase, string.Format(MessageFactory.GetString("Pass_Phrase_Invalid"), iMinLen));
                txtPassphrase.Focus();
                return;
            }
            if (txtPassphrase.Text != txtReenterphrase.Text)
            {
                errorProvider.SetError(txtReenterphrase, MessageFactory.GetString("Pass_Phrase_NotMatch"));
                txtReenterphrase.Focus();
                return;
            }
            PassPhrase = txtPassphrase.Text;
            PassNote = txtNote.Text;
            ApplyToAll = chkUseForAll.Checked;
            DialogResult = DialogResult.OK;
            this.Hide();
        }

        private void btnDontSecure_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Abort;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        public void SetError(string msg)
        {
            errorProvider.SetError(this.txtPassphrase, msg);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            this.lblPassPhrase = new Infragistics.Win.Misc.UltraLabel();
            this.txtPassphrase = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblReenterPhrase = new Infragistics.Win.Misc.UltraLabel();
            this.txtReenterphrase = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnUsePrevious = new Infragistics.Win.Misc.UltraButton();
            this.lblNotes = new Infragistics.Win.Misc.UltraLabel();
            this.txtNote = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnSecure = new Infragistics.Win.Misc.UltraButton();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.btnDontSecure = new Infragistics.Win.Misc.UltraButton();
            this.chkUseForAll = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.txtPassphrase)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtReenterphrase)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNote)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // lblPassPhrase
            // 
            appearance1.TextVAlignAsString = "Middle";
            this.lblPassPhrase.Appearance = appearance1;
            this.lblPassPhrase.Location = new System.Drawing.Point(12, 12);
            this.lblPassPhrase.Name = "lblPassPhrase";
            this.lblPassPhrase.Size = new System.Drawing.Size(135, 23);
            this.lblPassPhrase.TabIndex = 65;
            this.lblPassPhrase.Text = "Pass-phrase";
            // 
            // txtPassphrase
            // 
            this.txtPassphrase.Location = new System.Drawing.Point(153, 12);
            this.txtPassphrase.Name = "txtPassphrase";
            this.txtPassphrase.PasswordChar = '*';
            this.txtPassphrase.Size = new System.Drawing.Size(213, 21);
            this.txtPassphrase.TabIndex = 1;
            // 
            // lblReenterPhrase
            // 
            appearance2.TextVAlignAsString = "Middle";
            this.lblReenterPhrase.Appearance = appearance2;
            this.lblReenterPhrase.Location = new System.Drawing.Point(13, 41);
            this.lblReenterPhrase.Name = "lblReenterPhrase";
            this.lblReenterPhrase.Size = new System.Drawing.Size(135, 23);
            this.lblReenterPhrase.TabIndex = 67;
            this.lblReenterPhrase.Text = "Reenter-phrase";
            // 
            // txtReenterphrase
            // 
            this.txtReenterphrase.Location = new System.Drawing.Point(153, 41);
            this.txtReenterphrase.Name = "txtReenterphrase";
            this.txtReenterphrase.PasswordChar = '*';
            this.txtReenterphrase.Size = new System.Drawing.Size(213, 21);
            this.txtReenterphrase.TabIndex = 2;
            // 
            // btnUsePrevious
            // 
            this.btnUsePrevious.Location = new System.Drawing.Point(381, 12);
            this.btnUsePrevious.Name = "btnUsePrevious";
            this.btnUsePrevious.Size = new System.Drawing.Size(105, 23);
            this.btnUsePrevious.TabIndex = 68;
            this.btnUsePrevious.Text = "Use Previous";
            this.btnUsePrevious.Click += new System.EventHandler(this.btnUsePrevious_Click);
            // 
            // lblNotes
            // 
            appearance3.TextVAlignAsString = "Middle";
            this.lblNotes.Appearance = appearance3;
            this.lblNotes.Location = new System.Drawing.Point(13, 70);
            this.lblNotes.Name = "lblNotes";
            this.lblNotes.Size = new System.Drawing.Size(135, 23);
            this.lblNotes.TabIndex = 70;
            this.lblNotes.Text = "Name/Note";
            // 
            // txtNote
            // 
            this.txtNote.Location = new System.Drawing.Point(153, 70);
            this.txtNote.Name = "txtNote";
            this.txtNote.Size = new System.Drawing.Size(213, 21);
            this.txtNote.TabIndex = 3;
            // 
            // btnSecure
            // 
            this.btnSecure.Location = new System.Drawing.Point(110, 123);
            this.btnSecure.Name = "btnSecure";
            this.btnSecure.Size = new System.Drawing.Size(89, 23);
            this.btnSecure.TabIndex = 5;
            this.btnSecure.Text = "Secure";
            this.btnSecure.Click += new System.EventHandler(this.btnSecure_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(300, 123);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(89, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnDontSecure
            // 
            this.btnDontSecure.Location = new System.Drawing.Point(205, 123);
            this.btnDontSecure.Name = "btnDontSecure";
            this.btnDontSecure.Size = new System.Drawing.Size(89, 23);
            this.btnDontSecure.TabIndex = 6;
            this.btnDontSecure.Text = "Don\'t Secure";
            this.btnDontSecure.Click += new System.EventHandler(this.btnDontSecure_Click);
            // 
            // chkUseForAll
            // 
            this.chkUseForAll.Location = new System.Drawing.Point(153, 97);
            this.chkUseForAll.Name = "chkUseForAll";
            this.chkUseForAll.Size = new System.Drawing.Size(172, 20);
            this.chkUseForAll.TabIndex = 4;
            this.chkUseForAll.Text = "Use Phrase for All Batches";
            // 
            // errorProvider
            // 
            this.errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProvider.ContainerControl = this;
            // 
            // frmEncrypt
            // 
            this.AcceptButton = this.btnSecure;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(498, 155);
            this.Controls.Add(this.chkUseForAll);
            this.Controls.Add(this.btnDontSecure);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSecure);
            this.Controls.Add(this.lblNotes);
            this.Controls.Add(this.txtNote);
            this.Controls.Add(this.btnUsePrevious);
            this.Controls.Add(this.lblReenterPhrase);
            this.Controls.Add(this.txtReenterphrase);
            this.Controls.Add(this.lblPassPhrase);
            this.Controls.Add(this.txtPassphrase);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmEncrypt";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Secure Batch";
            this.Load += new System.EventHandler(this.frmSecureBatch_Load);
            ((System.ComponentModel.ISupportInitialize)(this.txtPassphrase)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtReenterphrase)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNote)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }

}
