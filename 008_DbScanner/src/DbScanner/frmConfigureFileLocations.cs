/*
 * Loads eight folder paths and two flags from DbScannerHelper into generated rows, each made of a
 * caption, a text box and a browse button. Index i names the same folder in Captions, txtFolders,
 * the Load array and the assignments in btnOK_Click, so all four must keep the same order. OK
 * first makes sure every non-blank path exists. Only when all of them succeed does it copy the
 * values back and save the current user's registry settings.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using COA.Globalization;
using DbScanner.Helpers;

namespace DbScanner
{
    /// <summary>
    /// Edits the scanner's folders (scanning, deleted, export and exported per server, deferred
    /// export, file import) and the validation-station and move-deleted-images options. OK creates
    /// any folder that does not exist yet, stores the values in DbScannerHelper and saves them.
    /// The caller passes its admin level in m_adminLevel; the menus already limit who opens it.
    /// </summary>
    public class frmConfigureFileLocations : BaseForm
    {
        public int m_adminLevel;

        private static readonly string[] Captions =
        {
            "Batch scanning folder", "Deleted batches folder", "Export to DbArchive folder", "Export to DbCapture folder",
            "Exported to DbArchive folder", "Exported to DbCapture folder", "Deferred export folder", "Default file import folder"
        };
        /// <summary>
        /// Sized from Captions, and InitializeComponent creates one text box per caption.
        /// </summary>
        private TextBox[] txtFolders = new TextBox[Captions.Length];
        private CheckBox chkValidationStation;
        private CheckBox chkMoveDeletedImages;
        private Button btnOK;
        private Button btnCancel;

        public frmConfigureFileLocations()
        {
            InitializeComponent();
            UIFactory.Instance.AddForm(this);
        }

        private void frmConfigureFileLocations_Load(object sender, EventArgs e)
        {
            string[] folders =
            {
                DbScannerHelper.BatchScanningFolder, DbScannerHelper.BatchDeletedFolder,
                DbScannerHelper.BatchExportToDbArchiveFolder, DbScannerHelper.BatchExportToDbCaptureFolder,
                DbScannerHelper.BatchExportedToDbArchiveFolder, DbScannerHelper.BatchExportedToDbCaptureFolder,
                DbScannerHelper.DeferredExportFolder, DbScannerHelper.DefaultFileImportFolder
            };
            for (int i = 0; i < folders.Length; i++)
                txtFolders[i].Text = folders[i];
            chkValidationStation.Checked = DbScannerHelper.ValidationStation;
            chkMoveDeletedImages.Checked = DbScannerHelper.MoveDeletedImages;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // Each browse button carries its row's text box in Tag, set in InitializeComponent, so
            // one handler serves every row.
            TextBox target = (TextBox)((Button)sender).Tag;
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                // The dialog opens at the current path, and Cancel leaves the text unchanged.
                dialog.SelectedPath = target.Text;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    target.Text = dialog.SelectedPath;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string[] folders = new string[txtFolders.Length];
            try
            {
                for (int i = 0; i < folders.Length; i++)
                {
                    folders[i] = txtFolders[i].Text.Trim();
                    // Blank entries stay blank and are not created.
                    if (folders[i] != "" && !Directory.Exists(folders[i]))
                        Directory.CreateDirectory(folders[i]);
                }
            }
            catch (Exception ex)
            {
                // On any failure nothing is stored and the dialog stays open, although folders
                // created earlier in the loop remain on disk.
                MessageBox.Show(MessageFactory.GetString("InvalidFolder") + " " + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            DbScannerHelper.BatchScanningFolder = folders[0];
            DbScannerHelper.BatchDeletedFolder = folders[1];
            DbScannerHelper.BatchExportToDbArchiveFolder = folders[2];
            DbScannerHelper.BatchExportToDbCaptureFolder = folders[3];
            DbScannerHelper.BatchExportedToDbArchiveFolder = folders[4];
            DbScannerHelper.BatchExportedToDbCaptureFolder = folders[5];
            DbScannerHelper.DeferredExportFolder = folders[6];
            DbScannerHelper.DefaultFileImportFolder = folders[7];
            DbScannerHelper.ValidationStation = chkValidationStation.Checked;
            DbScannerHelper.MoveDeletedImages = chkMoveDeletedImages.Checked;
            // All values go to DbScannerHelper first and are then persisted in a single call.
            DbScannerHelper.SaveCurUserRegistrySettings();
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Rows are 30 pixels apart. With eight captions, top is 255, so the check boxes sit at 255
        /// and 279, the buttons at 311, and the client height is 345.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            for (int i = 0; i < Captions.Length; i++)
            {
                Label label = new Label();
                label.Text = Captions[i];
                label.Location = new Point(12, 15 + i * 30);
                label.Size = new Size(170, 20);
                this.txtFolders[i] = new TextBox();
                this.txtFolders[i].Location = new Point(186, 12 + i * 30);
                this.txtFolders[i].Size = new Size(300, 20);
                Button browse = new Button();
                browse.Text = "...";
                browse.Tag = this.txtFolders[i];
                browse.Location = new Point(492, 11 + i * 30);
                browse.Size = new Size(30, 22);
                browse.Click += new EventHandler(this.btnBrowse_Click);
                this.Controls.AddRange(new Control[] { label, this.txtFolders[i], browse });
            }
            int top = 15 + Captions.Length * 30;
            this.chkValidationStation = new CheckBox();
            this.chkValidationStation.Text = "Validation station";
            this.chkValidationStation.Location = new Point(186, top);
            this.chkValidationStation.Size = new Size(300, 20);
            this.chkMoveDeletedImages = new CheckBox();
            this.chkMoveDeletedImages.Text = "Move deleted images to the deleted batches folder";
            this.chkMoveDeletedImages.Location = new Point(186, top + 24);
            this.chkMoveDeletedImages.Size = new Size(336, 20);
            this.btnOK = new Button();
            this.btnOK.Text = "OK";
            this.btnOK.Location = new Point(366, top + 56);
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel = new Button();
            this.btnCancel.Text = "Cancel";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(447, top + 56);
            this.CancelButton = this.btnCancel;
            this.Controls.AddRange(new Control[] { this.chkValidationStation, this.chkMoveDeletedImages, this.btnOK, this.btnCancel });
            this.ClientSize = new Size(534, top + 90);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "frmConfigureFileLocations";
            this.Text = "File Locations";
            this.Load += new EventHandler(this.frmConfigureFileLocations_Load);
            this.ResumeLayout(false);
        }
    }
}
