/*
 * Shows the current and default languages and offers a drop-down holding a Windows-default entry,
 * the languages from LanguageList, and the current and default languages when that list lacks
 * them. On OK, the choice is stored for the user in the environment given as EnvName, but only
 * when the check box is ticked. The changeLanguage callback then runs and the dialog closes with
 * OK.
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
    /// Lets the user pick the language the application is shown in, and optionally keep it as their
    /// language in the current environment.
    /// </summary>
    public class frmChangeLanguage : Form
    {
        private UltraLabel lblCurrLanguage;
        private UltraLabel lblDefaultLanguage;
        private UltraLabel lblLanguage;
        private UltraComboEditor cboLanguage;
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
            this.lblCurrLanguage = new Infragistics.Win.Misc.UltraLabel();
            this.lblDefaultLanguage = new Infragistics.Win.Misc.UltraLabel();
            this.lblLanguage = new Infragistics.Win.Misc.UltraLabel();
            this.cboLanguage = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.chkSetDefault = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.btnOK = new Infragistics.Win.Misc.UltraButton();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            ((System.ComponentModel.ISupportInitialize)(this.cboLanguage)).BeginInit();
            this.SuspendLayout();
            // 
            // lblCurrLanguage
            // 
            this.lblCurrLanguage.Location = new System.Drawing.Point(12, 12);
            this.lblCurrLanguage.Name = "lblCurrLanguage";
            this.lblCurrLanguage.Size = new System.Drawing.Size(320, 23);
            this.lblCurrLanguage.TabIndex = 0;
            this.lblCurrLanguage.Text = "Your current language is";
            // 
            // lblDefaultLanguage
            // 
            this.lblDefaultLanguage.Location = new System.Drawing.Point(12, 35);
            this.lblDefaultLanguage.Name = "lblDefaultLanguage";
            this.lblDefaultLanguage.Size = new System.Drawing.Size(320, 23);
            this.lblDefaultLanguage.TabIndex = 1;
            this.lblDefaultLanguage.Text = "Your default language is";
            // 
            // lblLanguage
            // 
            this.lblLanguage.Location = new System.Drawing.Point(12, 67);
            this.lblLanguage.Name = "lblLanguage";
            this.lblLanguage.Size = new System.Drawing.Size(100, 23);
            this.lblLanguage.TabIndex = 2;
            this.lblLanguage.Text = "Language";
            // 
            // cboLanguage
            // 
            this.cboLanguage.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cboLanguage.Location = new System.Drawing.Point(118, 64);
            this.cboLanguage.Name = "cboLanguage";
            this.cboLanguage.Size = new System.Drawing.Size(214, 21);
            this.cboLanguage.TabIndex = 3;
            // 
            // chkSetDefault
            // 
            this.chkSetDefault.Location = new System.Drawing.Point(118, 93);
            this.chkSetDefault.Name = "chkSetDefault";
            this.chkSetDefault.Size = new System.Drawing.Size(214, 20);
            this.chkSetDefault.TabIndex = 4;
            this.chkSetDefault.Text = "Make this my default language";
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
            // frmChangeLanguage
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(344, 158);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.chkSetDefault);
            this.Controls.Add(this.cboLanguage);
            this.Controls.Add(this.lblLanguage);
            this.Controls.Add(this.lblDefaultLanguage);
            this.Controls.Add(this.lblCurrLanguage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmChangeLanguage";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Change Language";
            ((System.ComponentModel.ISupportInitialize)(this.cboLanguage)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Called with the chosen language code (empty for the Windows default).
        /// </summary>
        public Util.ChangeLanguage changeLanguage;

        /// <summary>
        /// Kept from the parameters because btnOK_Click needs it for DbCSSetCurUserLanguage.
        /// </summary>
        private string m_envName;

        /// <summary>
        /// hasParam holds UserName, EnvName, CurrLanguage, DefaultLanguage and LanguageList, the languages
        /// offered as "code^name" entries separated by commas (may be null).
        /// </summary>
        public frmChangeLanguage(Hashtable hasParam)
        {
            InitializeComponent();
            UIStrings.Instance.AddForm(this);
            MessageStrings.Instance.ApplyCulture(new CultureInfo(hasParam["CurrLanguage"].ToString()));
            UIStrings.Instance.ApplyCulture(new CultureInfo(hasParam["CurrLanguage"].ToString()));
            m_envName = hasParam["EnvName"].ToString();
            string currLanguage = hasParam["CurrLanguage"].ToString();
            string defaultLanguage = hasParam["DefaultLanguage"].ToString();
            lblCurrLanguage.Text += " " + LanguageName(currLanguage);
            lblDefaultLanguage.Text += " " + LanguageName(defaultLanguage);

            // The empty code stands for the Windows default and is always the first item, whatever
            // LanguageList holds.
            cboLanguage.Items.Add("", MessageStrings.GetString("UseWindowsDefault"));
            string languageList = hasParam["LanguageList"] as string;
            if (!string.IsNullOrEmpty(languageList))
            {
                // Entries are split on commas and then on the caret, and parts are trimmed. An
                // entry without a caret takes its shown name from LanguageName: "fr^French, de"
                // gives fr shown as French and de shown as the MessageStrings text for de.
                foreach (string entry in languageList.Split(','))
                {
                    string[] parts = entry.Split('^');
                    cboLanguage.Items.Add(parts[0].Trim(), parts.Length > 1 ? parts[1].Trim() : LanguageName(parts[0].Trim()));
                }
            }
            // After setting Value, the code takes a negative SelectedIndex to mean the code is not
            // among the items and adds it. The last line then reselects the current language, so
            // the loop's selection of the default does not stay.
            foreach (string language in new string[] { currLanguage, defaultLanguage })
            {
                cboLanguage.Value = language;
                if (cboLanguage.SelectedIndex < 0)
                {
                    cboLanguage.Items.Add(language, LanguageName(language));
                }
            }
            cboLanguage.Value = currLanguage;
        }

        /// <summary>
        /// The empty code maps to the Windows-default text, and any other code is used as a
        /// MessageStrings key.
        /// </summary>
        private static string LanguageName(string language)
        {
            return language == "" ? MessageStrings.GetString("UseWindowsDefault") : MessageStrings.GetString(language);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string language = cboLanguage.Value as string;
            // A null value means nothing is selected. The empty code for the Windows default
            // passes this check.
            if (language == null)
            {
                return;
            }
            // Without the check box nothing is saved, yet the callback still gets the language. A
            // failed save shows the error and keeps the dialog open with no callback.
            if (chkSetDefault.Checked)
            {
                int returnCode = DbLoginIf.DbCSSetCurUserLanguage(m_envName, language);
                if (returnCode != 0)
                {
                    MessageBox.Show(DbLoginIf.ConvertErrorToString(returnCode), Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            }
            if (changeLanguage != null)
            {
                changeLanguage(language);
            }
            DialogResult = DialogResult.OK;
        }
    }
}
