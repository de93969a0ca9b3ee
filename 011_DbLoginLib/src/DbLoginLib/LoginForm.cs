/*
 * Collects sign-in details in a modal dialog that a caller may show repeatedly; properties expose
 * the text boxes, and OKProcess records how the last showing ended. Signing in as the current
 * Windows user is offered only after AllowCurrentWindowsUser(true), and ticking that box disables
 * both text boxes. CurrLanguage switches both string tables to another culture.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;

namespace DbLoginLib
{
    /// <summary>
    /// Asks for a user name and password, or for signing in as the current Windows user. Session shows the
    /// same form again after a failed attempt and reads OKProcess, UserName, Password and UseCurrentWindowsUser.
    /// </summary>
    public class LoginForm : Form
    {
        private UltraLabel lblUserName;
        private UltraTextEditor txtUserName;
        private UltraLabel lblPassword;
        private UltraTextEditor txtPassword;
        private UltraCheckEditor chkCurrentWindowsUser;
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
            this.txtUserName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblPassword = new Infragistics.Win.Misc.UltraLabel();
            this.txtPassword = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.chkCurrentWindowsUser = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.btnOK = new Infragistics.Win.Misc.UltraButton();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.SuspendLayout();
            // 
            // lblUserName
            // 
            this.lblUserName.Location = new System.Drawing.Point(12, 15);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(90, 23);
            this.lblUserName.TabIndex = 0;
            this.lblUserName.Text = "User name";
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new System.Drawing.Point(108, 12);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(200, 21);
            this.txtUserName.TabIndex = 1;
            // 
            // lblPassword
            // 
            this.lblPassword.Location = new System.Drawing.Point(12, 44);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(90, 23);
            this.lblPassword.TabIndex = 2;
            this.lblPassword.Text = "Password";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(108, 41);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(200, 21);
            this.txtPassword.TabIndex = 3;
            // 
            // chkCurrentWindowsUser
            // 
            this.chkCurrentWindowsUser.Location = new System.Drawing.Point(108, 70);
            this.chkCurrentWindowsUser.Name = "chkCurrentWindowsUser";
            this.chkCurrentWindowsUser.Size = new System.Drawing.Size(200, 20);
            this.chkCurrentWindowsUser.TabIndex = 4;
            this.chkCurrentWindowsUser.Text = "Sign in as the current Windows user";
            this.chkCurrentWindowsUser.CheckedChanged += new System.EventHandler(this.chkCurrentWindowsUser_CheckedChanged);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(152, 100);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(233, 100);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // LoginForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(320, 135);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.chkCurrentWindowsUser);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.txtUserName);
            this.Controls.Add(this.lblUserName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoginForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DbLogin Authenticate";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// True after OK, false after Cancel or closing; Session clears it after a failed attempt.
        /// </summary>
        public bool OKProcess;

        /// <summary>
        /// The domain Session puts before a Windows user name typed without one.
        /// </summary>
        public string DefaultDomain = "";

        /// <summary>
        /// False by default, so UseCurrentWindowsUser stays false even if the box is ticked before
        /// AllowCurrentWindowsUser is called.
        /// </summary>
        private bool allowWindowsUser;

        public LoginForm()
        {
            InitializeComponent();
            UIStrings.Instance.AddForm(this);
        }

        public string UserName
        {
            get { return txtUserName.Text; }
            set { txtUserName.Text = value; }
        }

        public string Password
        {
            get { return txtPassword.Text; }
            set { txtPassword.Text = value; }
        }

        public bool UseCurrentWindowsUser
        {
            get { return allowWindowsUser && chkCurrentWindowsUser.Checked; }
        }

        /// <summary>
        /// The language the form's texts and messages are shown in; empty for the Windows default.
        /// </summary>
        public string CurrLanguage
        {
            set
            {
                // An empty value yields the invariant culture, whose empty Name MessageStrings
                // treats as the Windows default, falling back to en-GB when that culture has no
                // table; an unknown name makes the CultureInfo constructor throw.
                MessageStrings.Instance.ApplyCulture(new CultureInfo(value));
                UIStrings.Instance.ApplyCulture(new CultureInfo(value));
            }
        }

        /// <summary>
        /// Offers signing in as the current Windows user only when the server allows it.
        /// </summary>
        public void AllowCurrentWindowsUser(bool allow)
        {
            allowWindowsUser = allow;
            chkCurrentWindowsUser.Visible = allow;
            if (!allow)
            {
                // Unchecking raises CheckedChanged, which re-enables the user name and password
                // boxes.
                chkCurrentWindowsUser.Checked = false;
            }
        }

        /// <summary>
        /// Puts the cursor where the next attempt starts: the user name when empty, else the password.
        /// </summary>
        public void TrySetActiveControl()
        {
            // Any exception while moving focus is ignored.
            try
            {
                ActiveControl = txtUserName.Text == "" ? (Control)txtUserName : txtPassword;
                // Selecting the old password lets the next keystroke replace it.
                txtPassword.SelectAll();
            }
            catch
            {
            }
        }

        private void chkCurrentWindowsUser_CheckedChanged(object sender, EventArgs e)
        {
            txtUserName.Enabled = !chkCurrentWindowsUser.Checked;
            txtPassword.Enabled = !chkCurrentWindowsUser.Checked;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            OKProcess = true;
            // Setting DialogResult closes a modally shown form.
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            OKProcess = false;
            DialogResult = DialogResult.Cancel;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Covers closing by the title bar or Alt+F4: anything but OK leaves OKProcess false,
            // so the value from an earlier OK cannot survive.
            if (DialogResult != DialogResult.OK)
            {
                OKProcess = false;
            }
            base.OnFormClosing(e);
        }
    }
}
