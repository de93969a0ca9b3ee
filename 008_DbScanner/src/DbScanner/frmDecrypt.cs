/*
 * A modal dialog that asks for the pass-phrase of a secured batch, putting the batch name in the
 * title and showing a caller-supplied note read-only. Open copies the typed text into PassPhrase
 * and hides the form with an OK result, while Cancel closes it. SetError can then mark the
 * pass-phrase box.
 */
using COA.Globalization;
using DbScanner.BusinessEntities;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
namespace DbScanner {
    public class frmDecrypt : BaseForm {
        private IContainer components;
        private UltraLabel lblName;
        private UltraLabel lblPassPhrase;
        private UltraTextEditor txtName;
        private UltraTextEditor txtPassPhrase;
        private UltraButton btnOpen;
        private UltraButton btnCancel;
        private ErrorProvider errorProvider;
        private UltraLabel lblMsg;
        /// <summary>
        /// Must be set before the form loads, because Load copies it into the read-only name box.
        /// </summary>
        public string Note { get; set; }
        public string PassPhrase { get; set; }
        public frmDecrypt(Batch batch) {
            InitializeComponent();
            UIFactory.Instance.AddForm(this);
            // The localized template receives batch.Name as its first argument, so batch must not
            // be null.
            this.Text = string.Format(MessageFactory.GetString("Access_Secured_Batch"), batch.Name);
        }
        private void frmDecrypt_Load(object sender, EventArgs e) {
            txtPassPhrase.Focus();
            txtName.Text = Note;
        }
        private void btnOpen_Click(object sender, EventArgs e) {
            // Setting DialogResult ends a ShowDialog call. The text is stored before hiding so
            // PassPhrase is readable afterwards.
            this.DialogResult = DialogResult.OK;
            PassPhrase = txtPassPhrase.Text;
            this.Hide();
        }
        private void btnCancel_Click(object sender, EventArgs e) {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        public void SetError(string msg) {
            // Shows the message beside the pass-phrase box, and an empty string clears it.
            errorProvider.SetError(txtPassPhrase, msg);
        }
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent() {
            this.components = new Container();
            this.lblName = new UltraLabel();
            this.lblPassPhrase = new UltraLabel();
            this.txtName = new UltraTextEditor();
            this.txtPassPhrase = new UltraTextEditor();
            this.lblMsg = new UltraLabel();
            this.btnOpen = new UltraButton();
            this.btnCancel = new UltraButton();
            this.errorProvider = new ErrorProvider(this.components);
            ((ISupportInitialize)this.txtName).BeginInit();
            ((ISupportInitialize)this.txtPassPhrase).BeginInit();
            ((ISupportInitialize)this.errorProvider).BeginInit();
            this.SuspendLayout();
            // lblName
            this.lblName.Location = new Point(11, 70);
            this.lblName.Name = "lblName";
            this.lblName.Size = new Size(100, 23);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "Name/Note";
            // lblPassPhrase
            this.lblPassPhrase.Location = new Point(11, 100);
            this.lblPassPhrase.Name = "lblPassPhrase";
            this.lblPassPhrase.Size = new Size(100, 23);
            this.lblPassPhrase.TabIndex = 1;
            this.lblPassPhrase.Text = "Pass-phrase";
            // txtName
            this.txtName.Location = new Point(117, 70);
            this.txtName.Name = "txtName";
            this.txtName.ReadOnly = true;
            this.txtName.Size = new Size(245, 21);
            this.txtName.TabIndex = 2;
            // txtPassPhrase
            this.txtPassPhrase.Location = new Point(118, 100);
            this.txtPassPhrase.Name = "txtPassPhrase";
            this.txtPassPhrase.PasswordChar = '*';
            this.txtPassPhrase.Size = new Size(244, 21);
            this.txtPassPhrase.TabIndex = 3;
            // lblMsg
            this.lblMsg.Location = new Point(13, 13);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new Size(349, 37);
            this.lblMsg.TabIndex = 4;
            this.lblMsg.Text = "You must enter the correct pass-phrase before you can work on specified batch.";
            // btnOpen
            this.btnOpen.Location = new Point(117, 127);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new Size(75, 23);
            this.btnOpen.TabIndex = 5;
            this.btnOpen.Text = "Open";
            this.btnOpen.Click += new EventHandler(this.btnOpen_Click);
            // btnCancel
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(198, 127);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // errorProvider
            this.errorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            this.errorProvider.ContainerControl = this;
            // frmDecrypt
            this.AcceptButton = this.btnOpen;
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(385, 157);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOpen);
            this.Controls.Add(this.lblMsg);
            this.Controls.Add(this.txtPassPhrase);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblPassPhrase);
            this.Controls.Add(this.lblName);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDecrypt";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Access Batch";
            this.Load += new EventHandler(this.frmDecrypt_Load);
            ((ISupportInitialize)this.txtName).EndInit();
            ((ISupportInitialize)this.txtPassPhrase).EndInit();
            ((ISupportInitialize)this.errorProvider).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
