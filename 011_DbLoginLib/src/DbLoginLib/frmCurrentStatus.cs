/*
 * Shows a fixed dialog with the logged-in user, the current and default environment, and the
 * current and default language, all read from a hashtable given to the constructor. That
 * constructor registers the form with UIStrings and applies the culture named by CurrLanguage to
 * both string tables before it appends the values to the designer label texts. The Close button is
 * both AcceptButton and CancelButton, so Enter and Escape also close the dialog.
 */
using System;
using System.Globalization;
using System.Collections;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Infragistics.Win.Misc;


namespace DbLoginLib
{
    /// <summary>
    /// Shows the current login status.
    /// </summary>
    public class frmCurrentStatus : Form
	{
        private UltraLabel lblLoggedIn;
        private UltraLabel lblCurrEnv;
        private UltraGroupBox grEnvironment;
        private UltraLabel lblDefaultEnv;
        private UltraGroupBox grLanguage;
        private UltraLabel lblDefaultLanguage;
        private UltraLabel lblCurrLanguage;
        private UltraButton ultraButton1;

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCurrentStatus));
            this.lblLoggedIn = new Infragistics.Win.Misc.UltraLabel();
            this.lblCurrEnv = new Infragistics.Win.Misc.UltraLabel();
            this.grEnvironment = new Infragistics.Win.Misc.UltraGroupBox();
            this.lblDefaultEnv = new Infragistics.Win.Misc.UltraLabel();
            this.grLanguage = new Infragistics.Win.Misc.UltraGroupBox();
            this.lblDefaultLanguage = new Infragistics.Win.Misc.UltraLabel();
            this.lblCurrLanguage = new Infragistics.Win.Misc.UltraLabel();
            this.ultraButton1 = new Infragistics.Win.Misc.UltraButton();
            ((System.ComponentModel.ISupportInitialize)(this.grEnvironment)).BeginInit();
            this.grEnvironment.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grLanguage)).BeginInit();
            this.grLanguage.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblLoggedIn
            // 
            this.lblLoggedIn.Location = new System.Drawing.Point(12, 12);
            this.lblLoggedIn.Name = "lblLoggedIn";
            this.lblLoggedIn.Size = new System.Drawing.Size(341, 23);
            this.lblLoggedIn.TabIndex = 0;
            this.lblLoggedIn.Text = "You are logged in as";
            // 
            // lblCurrEnv
            // 
            this.lblCurrEnv.Location = new System.Drawing.Point(6, 30);
            this.lblCurrEnv.Name = "lblCurrEnv";
            this.lblCurrEnv.Size = new System.Drawing.Size(329, 23);
            this.lblCurrEnv.TabIndex = 1;
            this.lblCurrEnv.Text = "Your current environment is";
            // 
            // grEnvironment
            // 
            this.grEnvironment.Controls.Add(this.lblDefaultEnv);
            this.grEnvironment.Controls.Add(this.lblCurrEnv);
            this.grEnvironment.Location = new System.Drawing.Point(12, 41);
            this.grEnvironment.Name = "grEnvironment";
            this.grEnvironment.Size = new System.Drawing.Size(341, 84);
            this.grEnvironment.TabIndex = 2;
            this.grEnvironment.Text = "Environment";
            // 
            // lblDefaultEnv
            // 
            this.lblDefaultEnv.Location = new System.Drawing.Point(6, 59);
            this.lblDefaultEnv.Name = "lblDefaultEnv";
            this.lblDefaultEnv.Size = new System.Drawing.Size(329, 23);
            this.lblDefaultEnv.TabIndex = 2;
            this.lblDefaultEnv.Text = "Your default environment is";
            // 
            // grLanguage
            // 
            this.grLanguage.Controls.Add(this.lblDefaultLanguage);
            this.grLanguage.Controls.Add(this.lblCurrLanguage);
            this.grLanguage.Location = new System.Drawing.Point(12, 131);
            this.grLanguage.Name = "grLanguage";
            this.grLanguage.Size = new System.Drawing.Size(341, 84);
            this.grLanguage.TabIndex = 3;
            this.grLanguage.Text = "Language";
            // 
            // lblDefaultLanguage
            // 
            this.lblDefaultLanguage.Location = new System.Drawing.Point(6, 59);
            this.lblDefaultLanguage.Name = "lblDefaultLanguage";
            this.lblDefaultLanguage.Size = new System.Drawing.Size(329, 23);
            this.lblDefaultLanguage.TabIndex = 2;
            this.lblDefaultLanguage.Text = "Your default language is";
            // 
            // lblCurrLanguage
            // 
            this.lblCurrLanguage.Location = new System.Drawing.Point(6, 30);
            this.lblCurrLanguage.Name = "lblCurrLanguage";
            this.lblCurrLanguage.Size = new System.Drawing.Size(329, 23);
            this.lblCurrLanguage.TabIndex = 1;
            this.lblCurrLanguage.Text = "Your current language is";
            // 
            // ultraButton1
            // 
            this.ultraButton1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ultraButton1.Location = new System.Drawing.Point(145, 227);
            this.ultraButton1.Name = "ultraButton1";
            this.ultraButton1.Size = new System.Drawing.Size(75, 23);
            this.ultraButton1.TabIndex = 4;
            this.ultraButton1.Text = "Close";
            this.ultraButton1.Click += new System.EventHandler(this.ultraButton1_Click);
            // 
            // frmCurrentStatus
            // 
            this.AcceptButton = this.ultraButton1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ultraButton1;
            this.ClientSize = new System.Drawing.Size(365, 262);
            this.Controls.Add(this.ultraButton1);
            this.Controls.Add(this.grLanguage);
            this.Controls.Add(this.grEnvironment);
            this.Controls.Add(this.lblLoggedIn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCurrentStatus";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Current Status";
            ((System.ComponentModel.ISupportInitialize)(this.grEnvironment)).EndInit();
            this.grEnvironment.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grLanguage)).EndInit();
            this.grLanguage.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		Hashtable m_hasParam = new Hashtable();
		/// <summary>
		/// Leaves every label with its designer text; no values are appended and no culture is
		/// applied.
		/// </summary>
		public frmCurrentStatus()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// The hashtable must hold UserName, CurEnvName, DefaultEnvName, CurrLanguage and
		/// DefaultLanguage, since a missing key returns null and ToString then throws.
		/// </summary>
		public frmCurrentStatus(System.Collections.Hashtable hasParam)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            DbLoginLib.UIStrings.Instance.AddForm(this);
            DbLoginLib.MessageStrings.Instance.ApplyCulture(new CultureInfo(hasParam["CurrLanguage"].ToString()));
            DbLoginLib.UIStrings.Instance.ApplyCulture(new CultureInfo(hasParam["CurrLanguage"].ToString()));
            var appAssembly = System.Reflection.Assembly.GetEntryAssembly();
            // GetEntryAssembly can be null, for example when the process was started from
            // unmanaged code; the form then keeps its default icon.
            if (appAssembly != null)
            {
                System.Drawing.Icon ico = System.Drawing.Icon.ExtractAssociatedIcon(appAssembly.Location);
                this.Icon = ico;
            }
			// Store the parameters in a member variable
			m_hasParam = hasParam;
			// Display user name, current and default environment, current and default language
			lblLoggedIn.Text += " " + hasParam["UserName"].ToString();
			lblCurrEnv.Text += " " + hasParam["CurEnvName"].ToString();
			lblDefaultEnv.Text += " " + hasParam["DefaultEnvName"].ToString();
            // An empty code shows the UseWindowsDefault message; otherwise the code itself is the
            // message key, so "de" shows the string stored under "de".
            lblCurrLanguage.Text += " " + (hasParam["CurrLanguage"].ToString() == "" ? DbLoginLib.MessageStrings.GetString("UseWindowsDefault") : DbLoginLib.MessageStrings.GetString(hasParam["CurrLanguage"].ToString()));
            lblDefaultLanguage.Text += " " + (hasParam["DefaultLanguage"].ToString() == "" ? DbLoginLib.MessageStrings.GetString("UseWindowsDefault") : DbLoginLib.MessageStrings.GetString(hasParam["DefaultLanguage"].ToString()));
		}

	
		private void ultraButton1_Click(object sender, EventArgs e)
		{
			Close();
	}
}
}
