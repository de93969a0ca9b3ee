/*
 * Shows the user's current and default environments and fills a drop-down with the environments
 * whose user data, fetched as XML through DbLoginIf, lists the application named in the
 * parameters. On OK, the chosen environment becomes the session's current one. It also becomes the
 * user's default when the check box is ticked. The changeEnvironment callback runs, and the dialog
 * closes with OK, only after these calls succeed. Cancel closes the dialog through the button's
 * DialogResult without calling anything.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using SyriRia;

namespace DbLoginLib
{
    /// <summary>
    /// Lets the user switch to another environment in which the application is granted to them, and
    /// optionally make it their default.
    /// </summary>
    public class frmChangeEnvironment : Form
    {
        private UltraLabel lblCurrEnv;
        private UltraLabel lblDefaultEnv;
        private UltraLabel lblEnvironment;
        private UltraComboEditor cboEnvironment;
        private UltraCheckEditor chkSetDefault;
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
            this.lblCurrEnv = new Infragistics.Win.Misc.UltraLabel();
            this.lblDefaultEnv = new Infragistics.Win.Misc.UltraLabel();
            this.lblEnvironment = new Infragistics.Win.Misc.UltraLabel();
            this.cboEnvironment = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.chkSetDefault = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.btnOK = new Infragistics.Win.Misc.UltraButton();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            ((System.ComponentModel.ISupportInitialize)(this.cboEnvironment)).BeginInit();
            this.SuspendLayout();
            // 
            // lblCurrEnv
            // 
            this.lblCurrEnv.Location = new System.Drawing.Point(12, 12);
            this.lblCurrEnv.Name = "lblCurrEnv";
            this.lblCurrEnv.Size = new System.Drawing.Size(320, 23);
            this.lblCurrEnv.TabIndex = 0;
            this.lblCurrEnv.Text = "Your current environment is";
            // 
            // lblDefaultEnv
            // 
            this.lblDefaultEnv.Location = new System.Drawing.Point(12, 35);
            this.lblDefaultEnv.Name = "lblDefaultEnv";
            this.lblDefaultEnv.Size = new System.Drawing.Size(320, 23);
            this.lblDefaultEnv.TabIndex = 1;
            this.lblDefaultEnv.Text = "Your default environment is";
            // 
            // lblEnvironment
            // 
            this.lblEnvironment.Location = new System.Drawing.Point(12, 67);
            this.lblEnvironment.Name = "lblEnvironment";
            this.lblEnvironment.Size = new System.Drawing.Size(100, 23);
            this.lblEnvironment.TabIndex = 2;
            this.lblEnvironment.Text = "Environment";
            // 
            // cboEnvironment
            // 
            this.cboEnvironment.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cboEnvironment.Location = new System.Drawing.Point(118, 64);
            this.cboEnvironment.Name = "cboEnvironment";
            this.cboEnvironment.Size = new System.Drawing.Size(214, 21);
            this.cboEnvironment.TabIndex = 3;
            // 
            // chkSetDefault
            // 
            this.chkSetDefault.Location = new System.Drawing.Point(118, 93);
            this.chkSetDefault.Name = "chkSetDefault";
            this.chkSetDefault.Size = new System.Drawing.Size(214, 20);
            this.chkSetDefault.TabIndex = 4;
            this.chkSetDefault.Text = "Make this my default environment";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(176, 123);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(257, 123);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            // 
            // frmChangeEnvironment
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(344, 158);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.chkSetDefault);
            this.Controls.Add(this.cboEnvironment);
            this.Controls.Add(this.lblEnvironment);
            this.Controls.Add(this.lblDefaultEnv);
            this.Controls.Add(this.lblCurrEnv);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmChangeEnvironment";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Change Environment";
            ((System.ComponentModel.ISupportInitialize)(this.cboEnvironment)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Called with the chosen environment's name once the session has switched to it.
        /// </summary>
        public Util.ChangeEnvironment changeEnvironment;

        /// <summary>
        /// hasParam holds UserName, CurrEnv, DefaultEnv, AppName and CurrLanguage. The environments offered are
        /// those of the user's data that hold a node named AppName.
        /// </summary>
        public frmChangeEnvironment(Hashtable hasParam)
        {
            InitializeComponent();
            UIStrings.Instance.AddForm(this);
            // Every key read from hasParam must be present, because a missing key gives null and
            // ToString then throws.
            MessageStrings.Instance.ApplyCulture(new CultureInfo(hasParam["CurrLanguage"].ToString()));
            UIStrings.Instance.ApplyCulture(new CultureInfo(hasParam["CurrLanguage"].ToString()));
            lblCurrEnv.Text += " " + hasParam["CurrEnv"].ToString();
            lblDefaultEnv.Text += " " + hasParam["DefaultEnv"].ToString();

            // The call fills stringBuilder and writes a size back into capacity. When it returns
            // 13, the constructor retries once with a new buffer of that reported size.
            StringBuilder stringBuilder = new StringBuilder(32000);
            int capacity = stringBuilder.Capacity;
            int returnCode = DbLoginIf.DbCSGetUserXML(hasParam["UserName"].ToString(), stringBuilder, ref capacity);
            if (returnCode == 13)
            {
                stringBuilder = new StringBuilder(capacity);
                returnCode = DbLoginIf.DbCSGetUserXML(hasParam["UserName"].ToString(), stringBuilder, ref capacity);
            }
            // On any other non-zero code the dialog opens with an empty list, and OK then does
            // nothing because no environment can be chosen.
            if (returnCode != 0)
            {
                return;
            }
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(stringBuilder.ToString());
            string appName = hasParam["AppName"].ToString().ToLower();
            // Each child element of USERDATA is an environment. Its name is added once, at its
            // first child whose name matches AppName ignoring case; for example, AppName "Viewer"
            // matches a child named VIEWER.
            foreach (XmlNode envNode in xmlDocument.DocumentElement.SelectNodes("USERDATA/*"))
            {
                foreach (XmlNode appNode in envNode.ChildNodes)
                {
                    if (appNode.Name.ToLower() == appName)
                    {
                        cboEnvironment.Items.Add(envNode.Name, envNode.Name);
                        break;
                    }
                }
            }
            cboEnvironment.Value = hasParam["CurrEnv"].ToString();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string envName = cboEnvironment.Value as string;
            if (string.IsNullOrEmpty(envName))
            {
                return;
            }
            // The default is set only when the switch succeeded. A failure code from either call
            // is shown, and the dialog stays open without running the callback.
            int returnCode = DbLoginIf.DbCSSetCurEnvironment(envName);
            if (returnCode == 0 && chkSetDefault.Checked)
            {
                returnCode = DbLoginIf.DbCSSetCurUserDefaultEnvironment(envName);
            }
            if (returnCode != 0)
            {
                MessageBox.Show(DbLoginIf.ConvertErrorToString(returnCode), Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (changeEnvironment != null)
            {
                changeEnvironment(envName);
            }
            DialogResult = DialogResult.OK;
        }
    }
}
