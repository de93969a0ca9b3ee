/*
 * Shows the current server settings from DbScannerHelper and, on OK, checks that both ports are
 * integers before writing all four values back. FormClosing records in OKProcess whether the close
 * came from a successful OK, and the caller reads it after the dialog returns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using COA.Globalization;
using COA.Infrastructure.Common.MessageBoxEx;
using DbScanner.Helpers;

namespace DbScanner
{
    /// <summary>
    /// Edits the DbArchive and DbCapture server names and ports the scanner connects to. OK
    /// writes them to DbScannerHelper and sets OKProcess; any other close leaves OKProcess false.
    /// The caller may show the same dialog again after a failed connection.
    /// </summary>
    public class frmConfigureServerSetUp : BaseForm
    {
        private Label lblArchive;
        private TextBox txtArchiveServer;
        private TextBox txtArchivePort;
        private Label lblCapture;
        private TextBox txtCaptureServer;
        private TextBox txtCapturePort;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// Set only in FormClosing, so it reads false until the form has closed.
        /// </summary>
        public bool OKProcess { get; private set; }

        public string ArchiveServer
        {
            // Read from the text box on every call, trimmed, so after the close it returns what
            // was typed, even if OK failed or was never pressed.
            get { return txtArchiveServer.Text.Trim(); }
        }

        public string ArchivePort
        {
            get { return txtArchivePort.Text.Trim(); }
        }

        public frmConfigureServerSetUp()
        {
            InitializeComponent();
            UIFactory.Instance.AddForm(this);
            // Runs after InitializeComponent because the text boxes must already exist.
            txtArchiveServer.Text = DbScannerHelper.DbArchiveServer;
            txtArchivePort.Text = DbScannerHelper.DbArchivePort.ToString();
            txtCaptureServer.Text = DbScannerHelper.DbCaptureServer;
            txtCapturePort.Text = DbScannerHelper.DbCapturePort.ToString();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            int archivePort, capturePort;
            // Both ports must parse as int: "8080" passes, while "80a" or a blank box shows the
            // warning, writes nothing and keeps the dialog open.
            if (!int.TryParse(ArchivePort, out archivePort) || !int.TryParse(txtCapturePort.Text.Trim(), out capturePort))
            {
                MessageBoxEx.ShowWarningMessage(MessageFactory.GetString("ServerPort_Illegal"), Application.ProductName);
                return;
            }
            DbScannerHelper.DbArchiveServer = ArchiveServer;
            DbScannerHelper.DbArchivePort = archivePort;
            DbScannerHelper.DbCaptureServer = txtCaptureServer.Text.Trim();
            DbScannerHelper.DbCapturePort = capturePort;
            DialogResult = DialogResult.OK;
        }

        private void frmConfigureServerSetUp_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancel, Esc and the window's close box all end with a DialogResult other than OK, so
            // OKProcess stays false for them.
            OKProcess = DialogResult == DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.lblArchive = new Label();
            this.txtArchiveServer = new TextBox();
            this.txtArchivePort = new TextBox();
            this.lblCapture = new Label();
            this.txtCaptureServer = new TextBox();
            this.txtCapturePort = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblArchive.Text = "DbArchive server / port";
            this.lblArchive.Location = new Point(12, 12);
            this.lblArchive.Size = new Size(360, 20);
            this.txtArchiveServer.Location = new Point(12, 34);
            this.txtArchiveServer.Size = new Size(270, 20);
            this.txtArchivePort.Location = new Point(292, 34);
            this.txtArchivePort.Size = new Size(80, 20);
            this.lblCapture.Text = "DbCapture server / port";
            this.lblCapture.Location = new Point(12, 64);
            this.lblCapture.Size = new Size(360, 20);
            this.txtCaptureServer.Location = new Point(12, 86);
            this.txtCaptureServer.Size = new Size(270, 20);
            this.txtCapturePort.Location = new Point(292, 86);
            this.txtCapturePort.Size = new Size(80, 20);
            this.btnOK.Text = "OK";
            this.btnOK.Location = new Point(216, 122);
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(297, 122);
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(384, 158);
            this.Controls.AddRange(new Control[] { this.lblArchive, this.txtArchiveServer, this.txtArchivePort, this.lblCapture, this.txtCaptureServer, this.txtCapturePort, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "frmConfigureServerSetUp";
            this.Text = "Server Set Up";
            this.FormClosing += new FormClosingEventHandler(this.frmConfigureServerSetUp_FormClosing);
            this.ResumeLayout(false);
        }
    }
}
