/*
 * Creates a new scan source as a copy of an existing one under a user-chosen name. When shown, the
 * dialog displays the original's name read-only and proposes a numbered default such as Front(2).
 * OK validates the new name against the acquisition object, then copies the source object and its
 * folder to a fresh numbered folder and writes ScanSource.xml there. The caller reads OKClicked
 * afterwards, since the OK button sets no DialogResult.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DbAcqCommon;

namespace DbAcquire
{
    /// <summary>
    /// Form for copying scan sources
    /// </summary>
    internal class frmdbacScanSourceCopy : System.Windows.Forms.Form
    {
        #region Private Members
        private System.ComponentModel.IContainer components;
        private TextBox txtSourceNameFrom;
        private Button btnOK;
        private Button btnCancel;
        private Label lblSourceNameFrom;
        private TextBox txtName;
        private Label lblName;
        private AcqSource m_acqsource = null;
        /// <summary>
        /// Caption for the warning boxes, read from the message factory when the form is created.
        /// </summary>
        private string errortitle = COA.Globalization.MessageFactory.GetString("DbAcquire_Title", "DbAcquire");
        private DbImageAcquire m_acquire = null;
        private bool m_okclicked = false;
        private ErrorProvider errorProvider1;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.txtSourceNameFrom = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblSourceNameFrom = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblName = new System.Windows.Forms.Label();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // txtSourceNameFrom
            // 
            this.txtSourceNameFrom.Location = new System.Drawing.Point(206, 28);
            this.txtSourceNameFrom.Name = "txtSourceNameFrom";
            this.txtSourceNameFrom.Size = new System.Drawing.Size(248, 20);
            this.txtSourceNameFrom.TabIndex = 2;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(174, 128);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(264, 128);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblSourceNameFrom
            // 
            this.lblSourceNameFrom.AutoSize = true;
            this.lblSourceNameFrom.Location = new System.Drawing.Point(12, 31);
            this.lblSourceNameFrom.Name = "lblSourceNameFrom";
            this.lblSourceNameFrom.Size = new System.Drawing.Size(64, 13);
            this.lblSourceNameFrom.TabIndex = 3;
            this.lblSourceNameFrom.Text = "Source from";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(206, 66);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(248, 20);
            this.txtName.TabIndex = 3;
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(12, 69);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(97, 13);
            this.lblName.TabIndex = 5;
            this.lblName.Text = "New Source Name";
            // 
            // errorProvider1
            // 
            this.errorProvider1.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProvider1.ContainerControl = this;
            // 
            // frmdbacScanSourceCopy
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(479, 163);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblSourceNameFrom);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtSourceNameFrom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmdbacScanSourceCopy";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Copy Scan Source";
            this.Shown += new System.EventHandler(this.frmdbacScanSourceCopy_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion Private Members
        #region Public Members
        /// <summary>
        /// Get/Set whether or not user clicked OK
        /// </summary>
        public bool OKClicked
        {
            get
            {
                return m_okclicked;
            }
            set
            {
                m_okclicked = value;
            }
        }
        #endregion Public Members
        #region Constructors
        public frmdbacScanSourceCopy(DbImageAcquire acquire, AcqSource acqsource)
        {
            InitializeComponent();

            COA.Globalization.UIFactory.Instance.AddForm(this);

            m_acqsource = acqsource;
            m_acquire = acquire;
            // The from-name box is display only; the copy always uses the source passed in, not
            // that text.
            txtSourceNameFrom.ReadOnly = true;
        }

        #endregion Constructors
        #region Private Event Handlers
        /// <summary>
        /// Handles the user clicking Ok
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // On failure the error provider marks the name box and focus returns to it, leaving
            // the dialog open.
            if (!ValidateSourceName())
            {
                return;
            }
            m_okclicked = true;
            SaveSource();            
            this.Close();
        }
        void SelectControl(Control ctl)
        {
            // Any exception from moving focus is swallowed, so callers continue regardless.
            try
            {
                this.ActiveControl = ctl;
            }
            catch
            { }
        }

        /// <summary>
        /// Ensures that the source name isnt blank and is a unique name
        /// </summary>
        /// <returns></returns>
        private bool ValidateSourceName()
        {
            // Trims only space characters, not tabs, and writes the trimmed name back so the saved
            // name matches what is shown.
            string sourcename = txtName.Text.Trim(new char[] { ' ' });
            txtName.Text = sourcename;
            if (string.IsNullOrEmpty(txtName.Text))
            {
                errorProvider1.SetError(txtName, COA.Globalization.MessageFactory.GetString("DbAcquire_Err_InvalidSource", "You must enter a valid source name."));
                SelectControl(txtName);
                return false;
            }

            // Any non-null match rejects the name; uniqueness is exactly what
            // FindAcquisitionSource reports.
            AcqSource acqsource = m_acquire.FindAcquisitionSource(txtName.Text);
            if (acqsource !=null)
            {
                errorProvider1.SetError(txtName, COA.Globalization.MessageFactory.GetString("DbAcquire_Err_SourceExists", "Source already exists with this name."));
                SelectControl(txtName);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Saves the newly copied source
        /// </summary>
        private void SaveSource()
        {
            string errorstring = "";
            // The copy receives its own folder and name below; the original object keeps its own.
            AcqSource acqsource = m_acqsource.Copy();
            int n = m_acquire.NextDirectoryIndex();
            // The index is appended straight to the sources folder path with no separator inserted
            // before "Acquire", and a trailing separator is added so file names can be
            // concatenated; index 5 gives a folder ending in Acquire5 plus the separator.
            acqsource.Folder = m_acquire.GetSourcesFolder() + "Acquire" + n.ToString() + System.IO.Path.DirectorySeparatorChar;
            acqsource.Name = txtName.Text;
            // The original's files are copied first; if that fails the method returns before
            // ScanSource.xml is written.
            if (!Globals.CopyFolder(m_acqsource.Folder, acqsource.Folder))
            {
                MessageBox.Show(COA.Globalization.MessageFactory.GetString("DbAcquire_Err_UnableToCreateSourceFolder", "Unable to provide source storage."), errortitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }          

            // Writes the copy's settings into the new folder; on failure the new folder is purged.
            if (!acqsource.SaveXML(acqsource.Folder + "ScanSource.xml", ref errorstring))
            {
                MessageBox.Show(errorstring, errortitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Globals.PurgeFolder(acqsource.Folder);
                return;
            }
        }

        private void frmdbacScanSourceCopy_Shown(object sender, EventArgs e)
        {
            // The default name is proposed before focus moves to the name box.
            txtSourceNameFrom.Text = m_acqsource.Name;
            ApplyDefaultName();
            SelectControl(txtName);
        }
        /// <summary>
        /// Applies the Default name from copying sources
        /// </summary>
        private void ApplyDefaultName()
        {
            string sourcename = m_acqsource.Name;
            string defaultname = "";
            string defaultnameWithIndex = "";
            // An empty source name leaves the new-name box blank, which validation then rejects.
            if (string.IsNullOrEmpty(sourcename))
            {
                return;
            }
            // For "Front(2)", '(' is at 5 and ')' at 7, the last character, so "2" parses and the
            // base is "Front"; "Front(a)" or "Front(2) x" keep the whole name as the base.
            int openparan = sourcename.LastIndexOf('(');
            int closeparan = sourcename.LastIndexOf(')');
            string nextindex = "";
            int nextcount = 0;
            if ( (openparan >=0) && (closeparan >=0) &&
                (openparan < closeparan) &&
                (closeparan == (sourcename.Length -1) ))
            {
                nextindex = sourcename.Substring(openparan + 1, closeparan - openparan -1);
                if (int.TryParse(nextindex, out nextcount))
                {
                    defaultname = sourcename.Substring(0, openparan);                  
                }
                else
                {
                    defaultname = sourcename;
                }
            }
            else
            {
                defaultname = sourcename;
            }

            // With base "Front" and 3 reported occurrences the proposal is "Front(4)"; it is
            // checked for uniqueness only on OK.
            int occurences = m_acquire.GetAcquisitionSourceOccurences(defaultname);
            defaultnameWithIndex = defaultname + "(" + (occurences + 1) + ")";
            txtName.Text = defaultnameWithIndex;
        }
        /// <summary>
        /// Handles the user cancelling
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes without saving.
            this.Close();
        }
        #endregion Private Event Handlers
    }
}
