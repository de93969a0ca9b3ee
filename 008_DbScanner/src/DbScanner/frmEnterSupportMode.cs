/*
 * The masked code box's OK handler keeps AdminSupport false and reports an incorrect password.
 * Because btnOK sets no DialogResult, the dialog stays open for another try until Cancel closes
 * it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using COA.Globalization;

namespace DbScanner
{
    /// <summary>
    /// The support-mode prompt. No support code is known to this build, so every code is refused
    /// and AdminSupport stays false; the command is hidden in the menus as well.
    /// </summary>
    public class frmEnterSupportMode : BaseForm
    {
        private Label lblCode;
        private TextBox txtCode;
        private Button btnOK;
        private Button btnCancel;

        public bool AdminSupport { get; private set; }

        public frmEnterSupportMode()
        {
            InitializeComponent();
            UIFactory.Instance.AddForm(this);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            AdminSupport = false;
            MessageBox.Show(MessageFactory.GetString("Incorrect_Password"), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Enter triggers OK and Esc triggers Cancel, through AcceptButton and CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblCode = new Label();
            this.txtCode = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblCode.Text = "Support code";
            this.lblCode.Location = new Point(12, 12);
            this.lblCode.Size = new Size(300, 20);
            this.txtCode.UseSystemPasswordChar = true;
            this.txtCode.Location = new Point(12, 36);
            this.txtCode.Size = new Size(300, 20);
            this.btnOK.Text = "OK";
            this.btnOK.Location = new Point(156, 70);
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(237, 70);
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(324, 105);
            this.Controls.AddRange(new Control[] { this.lblCode, this.txtCode, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "frmEnterSupportMode";
            this.Text = "Enter Support Mode";
            this.ResumeLayout(false);
        }
    }
}
