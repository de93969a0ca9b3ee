/*
 * Shows the user name and takes the old password and the new one twice. On OK, a mismatch between
 * the two new entries is reported before anything is sent. Otherwise DbLoginIf.DbCSChangePassword
 * gets the user name and the old and new passwords. A non-zero code is shown with its error text
 * and keeps the dialog open, while success closes it with OK.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using SyriRia;

namespace DbLoginLib
{
    /// <summary>
    /// Changes the user's DbLogin password, given the old one and the new one twice.
    /// </summary>
    public class frmChangePassword : Form
    {
        private UltraLabel lblUserName;
        private UltraLabel lblOldPassword;
        private UltraTextEditor txtOldPassword;
        private UltraLabel lblNewPassword;
        private UltraTextEditor txtNewPassword;
        private UltraLabel lblConfirmPassword;
        private UltraTextEditor txtConfirmPassword;
        private UltraButton btnOK;
        private UltraButton btnCancel;

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.lblUserName = new Infragistics.Win.Misc.UltraLabel();
            this.lblOldPassword = new Infragistics.Win.Misc.UltraLabel();
            this.txtOldPassword = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblNewPassword = new Infragistics.Win.Misc.UltraLabel();
            this.txtNewPassword = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblConfirmPassword = new Infragistics.Win.Misc.UltraLabel();
            this.txtConfirmPassword = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnOK = new Infragistics.Win.Misc.UltraButton();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.SuspendLayout();
            // 
            // lblUserName
            // 
            this.lblUserName.Location = new System.Drawing.Point(12, 12);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(296, 23);
            this.lblUserName.TabIndex = 0;
            this.lblUserName.Text = "User name";
            // 
            // lblOldPassword
            // 
            this.lblOldPassword.Location = new System.Drawing.Point(12, 44);
            this.lblOldPassword.Name = "lblOldPassword";
            this.lblOldPassword.Size = new System.Drawing.Size(110, 23);
            this.lblOldPassword.TabIndex = 1;
            this.lblOldPassword.Text = "Old password";
            // 
            // txtOldPassword
            // 
            this.txtOldPassword.Location = new System.Drawing.Point(128, 41);
            this.txtOldPassword.Name = "txtOldPassword";
            this.txtOldPassword.PasswordChar = '*';
            this.txtOldPassword.Size = new System.Drawing.Size(180, 21);
            this.txtOldPassword.TabIndex = 2;
            // 
            // lblNewPassword
            // 
            this.lblNewPassword.Location = new System.Drawing.Point(12, 73);
            this.lblNewPassword.Name = "lblNewPassword";
            this.lblNewPassword.Size = new System.Drawing.Size(110, 23);
            this.lblNewPassword.TabIndex = 3;
            this.lblNewPassword.Text = "New password";
            // 
            // txtNewPassword
            // 
            this.txtNewPassword.Location = new System.Drawing.Point(128, 70);
            this.txtNewPassword.Name = "txtNewPassword";
            this.txtNewPassword.PasswordChar = '*';
            this.txtNewPassword.Size = new System.Drawing.Size(180, 21);
            this.txtNewPassword.TabIndex = 4;
            // 
            // lblConfirmPassword
            // 
            this.lblConfirmPassword.Location = new System.Drawing.Point(12, 102);
            this.lblConfirmPassword.Name = "lblConfirmPassword";
            this.lblConfirmPassword.Size = new System.Drawing.Size(110, 23);
            this.lblConfirmPassword.TabIndex = 5;
            this.lblConfirmPassword.Text = "Confirm password";
            // 
            // txtConfirmPassword
            // 
            this.txtConfirmPassword.Location = new System.Drawing.Point(128, 99);
            this.txtConfirmPassword.Name = "txtConfirmPassword";
            this.txtConfirmPassword.PasswordChar = '*';
            this.txtConfirmPassword.Size = new System.Drawing.Size(180, 21);
            this.txtConfirmPassword.TabIndex = 6;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(152, 132);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 7;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(233, 132);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Cancel";
            // 
            // frmChangePassword
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(320, 167);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtConfirmPassword);
            this.Controls.Add(this.lblConfirmPassword);
            this.Controls.Add(this.txtNewPassword);
            this.Controls.Add(this.lblNewPassword);
            this.Controls.Add(this.txtOldPassword);
            this.Controls.Add(this.lblOldPassword);
            this.Controls.Add(this.lblUserName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmChangePassword";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Change Password";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Kept from UserName because the change call needs it, while the label only displays it.
        /// </summary>
        private string m_userName;

        /// <summary>
        /// hasParam holds UserName and CurrLanguage.
        /// </summary>
        public frmChangePassword(Hashtable hasParam)
        {
            InitializeComponent();
            UIStrings.Instance.AddForm(this);
            MessageStrings.Instance.ApplyCulture(new CultureInfo(hasParam["CurrLanguage"].ToString()));
            UIStrings.Instance.ApplyCulture(new CultureInfo(hasParam["CurrLanguage"].ToString()));
            m_userName = hasParam["UserName"].ToString();
            lblUserName.Text += " " + m_userName;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Each message is fetched by key with an English default text passed alongside.
            string title = MessageStrings.GetString("LoginLib_ChangePassword_Title", "Change Password");
            // The comparison is ordinal, so case and spaces count when matching the confirmation.
            if (txtNewPassword.Text != txtConfirmPassword.Text)
            {
                MessageBox.Show(MessageStrings.GetString("PasswordsDoNotMatch", "The new password and its confirmation do not match"), title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            int returnCode = DbLoginIf.DbCSChangePassword(m_userName, txtOldPassword.Text, txtNewPassword.Text);
            if (returnCode != 0)
            {
                // The error text of the returned code fills the {0} of the failure message.
                MessageBox.Show(MessageStrings.GetString("PasswordChangeFailed", "The password could not be changed: {0}", new string[1] { DbLoginIf.ConvertErrorToString(returnCode) }), title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
