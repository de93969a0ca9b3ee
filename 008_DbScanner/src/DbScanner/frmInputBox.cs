/*
 * Shows a prompt, a text box, a red error label and OK/Cancel buttons whose DialogResult ends
 * ShowDialog. UpdatedValue reads and writes the text box directly, so a value set before
 * ShowDialog appears as the starting text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using COA.Globalization;

namespace DbScanner
{
    /// <summary>
    /// Asks for one text value. The caller may show the dialog again after SetError to let the
    /// user correct a refused value; the text typed so far is kept.
    /// </summary>
    public class frmInputBox : BaseForm
    {
        private Label lblPrompt;
        private TextBox txtValue;
        private Label lblError;
        private Button btnOK;
        private Button btnCancel;

        public frmInputBox(string title, string prompt)
        {
            InitializeComponent();
            UIFactory.Instance.AddForm(this);
            Text = title;
            lblPrompt.Text = prompt;
        }

        public string UpdatedValue
        {
            get { return txtValue.Text; }
            set { txtValue.Text = value; }
        }

        /// <summary>
        /// Shows why the last value was refused.
        /// </summary>
        public void SetError(string message)
        {
            // The message stays shown until it is set again; an empty string clears it.
            lblError.Text = message;
        }

        private void InitializeComponent()
        {
            this.lblPrompt = new Label();
            this.txtValue = new TextBox();
            this.lblError = new Label();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblPrompt.Location = new Point(12, 12);
            this.lblPrompt.Size = new Size(360, 20);
            this.txtValue.Location = new Point(12, 36);
            this.txtValue.Size = new Size(360, 20);
            this.lblError.ForeColor = Color.Red;
            this.lblError.Location = new Point(12, 62);
            this.lblError.Size = new Size(360, 32);
            this.btnOK.Text = "OK";
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(216, 100);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(297, 100);
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(384, 136);
            this.Controls.AddRange(new Control[] { this.lblPrompt, this.txtValue, this.lblError, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "frmInputBox";
            this.ResumeLayout(false);
        }
    }
}
