/*
 * Edits the color mode, blank-page deletion and rotation settings for file import in a modal
 * dialog. The caller sets Rotation, ColorMode, DeletePage and DeletePageSize before showing it.
 * The Shown handler copies those fields into the controls, and OK copies the controls back into
 * the same fields through UpdateSettings. Cancel closes without touching the fields, so the
 * properties still return what the caller set. The OK button sets no DialogResult, so after the
 * dialog closes the caller reads OKClicked to tell whether the properties hold edited values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using KScanLib;

namespace DbAcquire
{
    /// <summary>
    /// Windows form that provides the ability to modify settings for File Import documents
    /// </summary>
    public class frmdbacKfxFileImportProps : Form
    {
        #region Private Data

        private System.ComponentModel.IContainer components;
        private Button btnCancel;
        private Button btnOK;
        private GroupBox gpColorMode;
        private ComboBox cbColorMode;
        private GroupBox gbFrontPageDelete;
        private Label lblFrontDeleteThreshold;
        private Label lblFrontBytes;
        private MaskedTextBox txtFrontDeleteThreshold;
        private CheckBox chkFrontDeleteEnabled;
        private GroupBox gpRotation;
        private RadioButton opt270;
        private RadioButton opt180;
        private RadioButton opt90;
        private RadioButton opt0;
        /// <summary>
        /// Set only by the OK handler; it stays false on Cancel or when the dialog is closed any
        /// other way.
        /// </summary>
        private bool m_okclicked = false;
        /// <summary>
        /// Holds the caller's value until OK, then the choice read back from the radio buttons.
        /// </summary>
        private KScanLib.enumKGRotate m_rotation = enumKGRotate.kgRotateNoRotation;
        /// <summary>
        /// Defaults to bitonal; it must equal an entry in m_colormodes to be shown as selected,
        /// otherwise the combo falls back to its first item.
        /// </summary>
        private KScanLib.enumContants m_colormode = enumContants.KSSCANCOLORMODEBITONAL;
        /// <summary>
        /// Parallel to the combo items: index i here is the color mode for combo item i, so both
        /// lists must be filled in the same order.
        /// </summary>
        private List<KScanLib.enumContants> m_colormodes = new List<enumContants>();
        private int m_deletepagesize = 0;
        private bool m_deletepage = false;
        /// <summary>
        /// True only while the Shown handler fills the controls, so the checkbox handler ignores
        /// the change events that this loading raises.
        /// </summary>
        private bool m_formshowing = false;

        #endregion

        #region Public Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public frmdbacKfxFileImportProps()
        {
            InitializeComponent();

            // Runs after InitializeComponent, so the form's controls already exist when it is
            // registered.
            COA.Globalization.UIFactory.Instance.AddForm(this);
        }
        #endregion

        #region Public Members

        /// <summary>
        /// Get/Set the Rotation property
        /// </summary>
        public KScanLib.enumKGRotate Rotation
        {
            get
            {
                return m_rotation;
            }
            set
            {
                m_rotation = value;
            }
        }


        /// <summary>
        /// Get/Set the Color mode property
        /// </summary>
        public KScanLib.enumContants ColorMode
        {
            get
            {
                return m_colormode;
            }
            set
            {
                m_colormode = value;
            }
        }

        /// <summary>
        /// Indicates that the user clicked OK to accept the property changes 
        /// </summary>
        public bool OKClicked
        {
            get
            {
                return m_okclicked;
            }
        }

        /// <summary>
        /// Get/Set the Delete Page Size
        /// Size in bytes that is used think if a page is blank.
        /// </summary>
        public int DeletePageSize
        {
            get
            {
                return m_deletepagesize;
            }
            set
            {
                m_deletepagesize = value;
            }
        }

        /// <summary>
        /// Get/Set the Delete Page 
        /// Whether or not a blank page should be deleted.
        /// </summary>
        public bool DeletePage
        {
            get
            {
                return m_deletepage;
            }
            set
            {
                m_deletepage = value;
            }
        }
        #endregion
        private void frmKfxFileImport_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Loads the delete blank page information
        /// </summary>
        private void LoadFrontDeleteBlankPage()
        {
            // Setting Checked raises CheckedChanged, which m_formshowing suppresses; the Shown
            // handler sets the threshold box state itself afterwards.
            chkFrontDeleteEnabled.Checked = m_deletepage;
            // The size is shown as a plain decimal string in a box masked to five digits.
            txtFrontDeleteThreshold.Text = m_deletepagesize.ToString();
        }

        /// <summary>
        /// Loads the rotation button
        /// </summary>
        private void LoadRotation()
        {
            // The 90 button maps to kgRotate90ToLeft and the 270 button to kgRotate90ToRight; any
            // other value, including no rotation, checks the 0 button.
            switch (m_rotation)
            {
                case KScanLib.enumKGRotate.kgRotate90ToLeft:
                    {
                        opt90.Checked = true;
                        break;
                    }
                case KScanLib.enumKGRotate.kgRotate180:
                    {
                        opt180.Checked = true;
                        break;
                    }
                case KScanLib.enumKGRotate.kgRotate90ToRight:
                    {
                        opt270.Checked = true;
                        break;
                    }
                default:
                    {
                        opt0.Checked = true;
                        break;
                    }
            }
        }

        /// <summary>
        /// Updates the rotation value
        /// </summary>
        private void UpdateRotation()
        {
            // Reverse of LoadRotation; the buttons share one group box so at most one is checked,
            // and if none is, the result is no rotation.
            if (opt90.Checked)
            {
                m_rotation = enumKGRotate.kgRotate90ToLeft;
            }
            else if (opt180.Checked)
            {
                m_rotation = enumKGRotate.kgRotate180;
            }
            else if (opt270.Checked)
            {
                m_rotation = enumKGRotate.kgRotate90ToRight;
            }
            else
            {
                m_rotation = enumKGRotate.kgRotateNoRotation;
            }
        }
        /// <summary>
        /// Loads the color mode combo
        /// </summary>
        private void LoadPixelType()
        {
            // Display strings come from the message factory with English fallbacks; their order
            // must match the m_colormodes entries added below.
            cbColorMode.Items.Add(COA.Globalization.MessageFactory.GetString("DbAcquire_Black_and_White", "Black and White"));
            cbColorMode.Items.Add(COA.Globalization.MessageFactory.GetString("DbAcquire_Color", "Color"));
            m_colormodes.Add(KScanLib.enumContants.KSSCANCOLORMODEBITONAL);
            m_colormodes.Add(KScanLib.enumContants.KSSCANCOLORMODE256COLOR);
            // Called only after both lists are filled, since it selects combo items by their
            // position in m_colormodes.
            SetPixelTypeDisplay();
        }
        /// <summary>
        /// Set's the Color mode combo to scanner value
        /// </summary>
        private void SetPixelTypeDisplay()
        {
            // Linear search for the current mode; for example 256-color matches index 1 and
            // selects the Color item.
            for (int i = 0; i < m_colormodes.Count; i++)
            {
                if (m_colormode == m_colormodes[i])
                {
                    cbColorMode.SelectedIndex = i;
                    return;
                }
            }
            // A mode not in the list shows as the first item, so pressing OK then stores bitonal.
            cbColorMode.SelectedIndex = 0;
        }

        private void frmdbacKfxFileImportProps_Shown(object sender, EventArgs e)
        {
            // Raised before loading so that CheckedChanged, fired by setting the checkbox, returns
            // early.
            m_formshowing = true;
            LoadPixelType();
            LoadFrontDeleteBlankPage();
            LoadRotation();
            // Done once here because the checkbox handler was suppressed during loading.
            txtFrontDeleteThreshold.Enabled = chkFrontDeleteEnabled.Checked;
            m_formshowing = false;
        }

        /// <summary>
        /// Handles change to the delete blank page checkbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkFrontDeleteEnabled_CheckedChanged(object sender, EventArgs e)
        {
            if (m_formshowing)
            {
                return;
            }
            // Keeps the threshold box editable only while blank-page deletion is checked.
            txtFrontDeleteThreshold.Enabled = chkFrontDeleteEnabled.Checked;
        }
        /// <summary>
        /// Handles the selected index changed event for the color mode
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbColorMode_SelectedIndexChanged(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Handles the OK click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // Set before the controls are copied into the fields; the caller reads it after the
            // dialog closes.
            m_okclicked = true;
            UpdateSettings();
            // Closing a dialog shown with ShowDialog keeps the instance alive, so the caller can read
            // the properties after the dialog returns.
            this.Close();
        }
        /// <summary>
        /// Orchestrates updates to settings for OK button
        /// </summary>
        private void UpdateSettings()
        {
            // Each update reads only its own controls, so the order of these three calls does not
            // change the result.
            UpdateFrontDeleteBlankPage();
            UpdatePixelType();
            UpdateRotation();
            
        }
        /// <summary>
        /// Updates the colormode value
        /// </summary>
        private void UpdatePixelType()
        {
            // SelectedIndex is always set during Shown and the combo is a drop-down list, so it
            // indexes one of the two entries.
            m_colormode = m_colormodes[cbColorMode.SelectedIndex];
        }
        /// <summary>
        /// Updates the deletepage variable and the deletepagethreshold given the state of the chkbox
        /// </summary>
        private void UpdateFrontDeleteBlankPage()
        {
            int threshsize = 0;

            m_deletepage = chkFrontDeleteEnabled.Checked;
            // Text that does not parse, such as an empty box, stores 0; "512" stores 512. The size
            // is saved even when the checkbox is cleared.
            if (!Int32.TryParse(txtFrontDeleteThreshold.Text, out threshsize))
            {
                m_deletepagesize= 0;
            }
            else
            {
                m_deletepagesize = threshsize;
            }
        }
        /// <summary>
        /// Handles the Cancel button click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // Leaves every field and OKClicked unchanged, so the properties keep the caller's
            // values.
            this.Close();
        }


        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.gpColorMode = new System.Windows.Forms.GroupBox();
            this.cbColorMode = new System.Windows.Forms.ComboBox();
            this.gbFrontPageDelete = new System.Windows.Forms.GroupBox();
            this.lblFrontDeleteThreshold = new System.Windows.Forms.Label();
            this.lblFrontBytes = new System.Windows.Forms.Label();
            this.txtFrontDeleteThreshold = new System.Windows.Forms.MaskedTextBox();
            this.chkFrontDeleteEnabled = new System.Windows.Forms.CheckBox();
            this.gpRotation = new System.Windows.Forms.GroupBox();
            this.opt270 = new System.Windows.Forms.RadioButton();
            this.opt180 = new System.Windows.Forms.RadioButton();
            this.opt90 = new System.Windows.Forms.RadioButton();
            this.opt0 = new System.Windows.Forms.RadioButton();
            this.gpColorMode.SuspendLayout();
            this.gbFrontPageDelete.SuspendLayout();
            this.gpRotation.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(205, 198);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 14;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(122, 198);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 13;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // gpColorMode
            // 
            this.gpColorMode.Controls.Add(this.cbColorMode);
            this.gpColorMode.Location = new System.Drawing.Point(12, 12);
            this.gpColorMode.Name = "gpColorMode";
            this.gpColorMode.Size = new System.Drawing.Size(368, 59);
            this.gpColorMode.TabIndex = 1;
            this.gpColorMode.TabStop = false;
            this.gpColorMode.Text = "Color Mode";
            // 
            // cbColorMode
            // 
            this.cbColorMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbColorMode.FormattingEnabled = true;
            this.cbColorMode.Location = new System.Drawing.Point(21, 19);
            this.cbColorMode.Name = "cbColorMode";
            this.cbColorMode.Size = new System.Drawing.Size(221, 21);
            this.cbColorMode.TabIndex = 2;
            this.cbColorMode.SelectedIndexChanged += new System.EventHandler(this.cbColorMode_SelectedIndexChanged);
            // 
            // gbFrontPageDelete
            // 
            this.gbFrontPageDelete.Controls.Add(this.lblFrontDeleteThreshold);
            this.gbFrontPageDelete.Controls.Add(this.lblFrontBytes);
            this.gbFrontPageDelete.Controls.Add(this.txtFrontDeleteThreshold);
            this.gbFrontPageDelete.Controls.Add(this.chkFrontDeleteEnabled);
            this.gbFrontPageDelete.Location = new System.Drawing.Point(12, 77);
            this.gbFrontPageDelete.Name = "gbFrontPageDelete";
            this.gbFrontPageDelete.Size = new System.Drawing.Size(368, 48);
            this.gbFrontPageDelete.TabIndex = 3;
            this.gbFrontPageDelete.TabStop = false;
            this.gbFrontPageDelete.Text = "Front Delete Blank Page Threshold";
            // 
            // lblFrontDeleteThreshold
            // 
            this.lblFrontDeleteThreshold.AutoSize = true;
            this.lblFrontDeleteThreshold.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblFrontDeleteThreshold.Location = new System.Drawing.Point(181, 21);
            this.lblFrontDeleteThreshold.Name = "lblFrontDeleteThreshold";
            this.lblFrontDeleteThreshold.Size = new System.Drawing.Size(27, 13);
            this.lblFrontDeleteThreshold.TabIndex = 6;
            this.lblFrontDeleteThreshold.Text = "Size";
            // 
            // lblFrontBytes
            // 
            this.lblFrontBytes.AutoSize = true;
            this.lblFrontBytes.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblFrontBytes.Location = new System.Drawing.Point(293, 21);
            this.lblFrontBytes.Name = "lblFrontBytes";
            this.lblFrontBytes.Size = new System.Drawing.Size(33, 13);
            this.lblFrontBytes.TabIndex = 7;
            this.lblFrontBytes.Text = "Bytes";
            // 
            // txtFrontDeleteThreshold
            // 
            this.txtFrontDeleteThreshold.Location = new System.Drawing.Point(249, 18);
            this.txtFrontDeleteThreshold.Mask = "00000";
            this.txtFrontDeleteThreshold.Name = "txtFrontDeleteThreshold";
            this.txtFrontDeleteThreshold.Size = new System.Drawing.Size(38, 20);
            this.txtFrontDeleteThreshold.TabIndex = 5;
            this.txtFrontDeleteThreshold.ValidatingType = typeof(int);
            // 
            // chkFrontDeleteEnabled
            // 
            this.chkFrontDeleteEnabled.AutoSize = true;
            this.chkFrontDeleteEnabled.Location = new System.Drawing.Point(21, 21);
            this.chkFrontDeleteEnabled.Name = "chkFrontDeleteEnabled";
            this.chkFrontDeleteEnabled.Size = new System.Drawing.Size(15, 14);
            this.chkFrontDeleteEnabled.TabIndex = 4;
            this.chkFrontDeleteEnabled.UseVisualStyleBackColor = true;
            this.chkFrontDeleteEnabled.CheckedChanged += new System.EventHandler(this.chkFrontDeleteEnabled_CheckedChanged);
            // 
            // gpRotation
            // 
            this.gpRotation.Controls.Add(this.opt270);
            this.gpRotation.Controls.Add(this.opt180);
            this.gpRotation.Controls.Add(this.opt90);
            this.gpRotation.Controls.Add(this.opt0);
            this.gpRotation.Location = new System.Drawing.Point(12, 131);
            this.gpRotation.Name = "gpRotation";
            this.gpRotation.Size = new System.Drawing.Size(368, 47);
            this.gpRotation.TabIndex = 8;
            this.gpRotation.TabStop = false;
            this.gpRotation.Text = "Rotation";
            // 
            // opt270
            // 
            this.opt270.AutoSize = true;
            this.opt270.Location = new System.Drawing.Point(271, 19);
            this.opt270.Name = "opt270";
            this.opt270.Size = new System.Drawing.Size(43, 17);
            this.opt270.TabIndex = 12;
            this.opt270.TabStop = true;
            this.opt270.Text = "270";
            this.opt270.UseVisualStyleBackColor = true;
            // 
            // opt180
            // 
            this.opt180.AutoSize = true;
            this.opt180.Location = new System.Drawing.Point(184, 19);
            this.opt180.Name = "opt180";
            this.opt180.Size = new System.Drawing.Size(43, 17);
            this.opt180.TabIndex = 11;
            this.opt180.TabStop = true;
            this.opt180.Text = "180";
            this.opt180.UseVisualStyleBackColor = true;
            // 
            // opt90
            // 
            this.opt90.AutoSize = true;
            this.opt90.Location = new System.Drawing.Point(99, 19);
            this.opt90.Name = "opt90";
            this.opt90.Size = new System.Drawing.Size(37, 17);
            this.opt90.TabIndex = 10;
            this.opt90.TabStop = true;
            this.opt90.Text = "90";
            this.opt90.UseVisualStyleBackColor = true;
            // 
            // opt0
            // 
            this.opt0.AutoSize = true;
            this.opt0.Location = new System.Drawing.Point(21, 19);
            this.opt0.Name = "opt0";
            this.opt0.Size = new System.Drawing.Size(31, 17);
            this.opt0.TabIndex = 9;
            this.opt0.TabStop = true;
            this.opt0.Text = "0";
            this.opt0.UseVisualStyleBackColor = true;
            // 
            // frmdbacKfxFileImportProps
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(393, 233);
            this.Controls.Add(this.gpRotation);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.gpColorMode);
            this.Controls.Add(this.gbFrontPageDelete);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmdbacKfxFileImportProps";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "File Import Properties";
            this.Load += new System.EventHandler(this.frmKfxFileImport_Load);
            this.Shown += new System.EventHandler(this.frmdbacKfxFileImportProps_Shown);
            this.gpColorMode.ResumeLayout(false);
            this.gbFrontPageDelete.ResumeLayout(false);
            this.gbFrontPageDelete.PerformLayout();
            this.gpRotation.ResumeLayout(false);
            this.gpRotation.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion Windows Form Designer generated code

    }
}
