/*
 * A modal dialog that edits a TWAIN settings object the caller passes in. When the form is first
 * shown, each control is filled from that object; OK writes every control back into the same
 * object and sets OKClicked, while Cancel closes without writing. Source, resolution, color mode
 * and page size lists each begin with a "default" entry, so list index N maps to entry N-1 of a
 * parallel value list. The defaults button runs a scanner form in setup mode against the same
 * settings object and acquisition source.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DbAcqCommon;

namespace DbAcquire
{
    class frmdbacTWAINProps : Form
    {
        #region Form Code

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Releases the designer component container when disposing; the child controls are
        /// released by the base Form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region System Generated Code

        /// <summary>
        /// Builds the layout. The threshold boxes use the mask "00000", so at most five digits can
        /// be typed. AcceptButton and CancelButton let Enter and Esc act as OK and Cancel. Shown is
        /// wired here, and that handler does the loading.
        /// </summary>
        private void InitializeComponent()
        {
            this.cbColorMode = new System.Windows.Forms.ComboBox();
            this.chkShowUI = new System.Windows.Forms.CheckBox();
            this.btnDefaults = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.gbFrontPageDelete = new System.Windows.Forms.GroupBox();
            this.lblFrontDeleteThreshold = new System.Windows.Forms.Label();
            this.lblFrontBytes = new System.Windows.Forms.Label();
            this.txtFrontDeleteThreshold = new System.Windows.Forms.MaskedTextBox();
            this.chkFrontDeleteEnabled = new System.Windows.Forms.CheckBox();
            this.gbBackPageDelete = new System.Windows.Forms.GroupBox();
            this.lblBackDeleteThreshold = new System.Windows.Forms.Label();
            this.lblBackBytes = new System.Windows.Forms.Label();
            this.txtBackDeleteThreshold = new System.Windows.Forms.MaskedTextBox();
            this.chkBackDeleteEnabled = new System.Windows.Forms.CheckBox();
            this.gbGeneral = new System.Windows.Forms.GroupBox();
            this.lblPageSize = new System.Windows.Forms.Label();
            this.cbPageSize = new System.Windows.Forms.ComboBox();
            this.lblResolution = new System.Windows.Forms.Label();
            this.cbResolution = new System.Windows.Forms.ComboBox();
            this.lblSource = new System.Windows.Forms.Label();
            this.cbSource = new System.Windows.Forms.ComboBox();
            this.gpColorMode = new System.Windows.Forms.GroupBox();
            this.gbFrontPageDelete.SuspendLayout();
            this.gbBackPageDelete.SuspendLayout();
            this.gbGeneral.SuspendLayout();
            this.gpColorMode.SuspendLayout();
            this.SuspendLayout();
            //
            // cbColorMode
            //
            this.cbColorMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbColorMode.FormattingEnabled = true;
            this.cbColorMode.Location = new System.Drawing.Point(12, 19);
            this.cbColorMode.Name = "cbColorMode";
            this.cbColorMode.Size = new System.Drawing.Size(226, 21);
            this.cbColorMode.TabIndex = 10;
            //
            // chkShowUI
            //
            this.chkShowUI.AutoSize = true;
            this.chkShowUI.Location = new System.Drawing.Point(415, 199);
            this.chkShowUI.Name = "chkShowUI";
            this.chkShowUI.Size = new System.Drawing.Size(123, 17);
            this.chkShowUI.TabIndex = 21;
            this.chkShowUI.Text = "Show User Interface";
            this.chkShowUI.UseVisualStyleBackColor = true;
            //
            // btnDefaults
            //
            this.btnDefaults.Location = new System.Drawing.Point(19, 243);
            this.btnDefaults.Name = "btnDefaults";
            this.btnDefaults.Size = new System.Drawing.Size(100, 23);
            this.btnDefaults.TabIndex = 24;
            this.btnDefaults.Text = "TWAIN Defaults";
            this.btnDefaults.UseVisualStyleBackColor = true;
            this.btnDefaults.Click += new System.EventHandler(this.btnDefaults_Click);
            //
            // btnOK
            //
            this.btnOK.Location = new System.Drawing.Point(615, 243);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 22;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            //
            // btnCancel
            //
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(696, 243);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 23;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            //
            // gbFrontPageDelete
            //
            this.gbFrontPageDelete.Controls.Add(this.lblFrontDeleteThreshold);
            this.gbFrontPageDelete.Controls.Add(this.lblFrontBytes);
            this.gbFrontPageDelete.Controls.Add(this.txtFrontDeleteThreshold);
            this.gbFrontPageDelete.Controls.Add(this.chkFrontDeleteEnabled);
            this.gbFrontPageDelete.Location = new System.Drawing.Point(403, 77);
            this.gbFrontPageDelete.Name = "gbFrontPageDelete";
            this.gbFrontPageDelete.Size = new System.Drawing.Size(368, 48);
            this.gbFrontPageDelete.TabIndex = 11;
            this.gbFrontPageDelete.TabStop = false;
            this.gbFrontPageDelete.Text = "Front Delete Blank Page Threshold";
            //
            // lblFrontDeleteThreshold
            //
            this.lblFrontDeleteThreshold.AutoSize = true;
            this.lblFrontDeleteThreshold.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblFrontDeleteThreshold.Location = new System.Drawing.Point(186, 22);
            this.lblFrontDeleteThreshold.Name = "lblFrontDeleteThreshold";
            this.lblFrontDeleteThreshold.Size = new System.Drawing.Size(27, 13);
            this.lblFrontDeleteThreshold.TabIndex = 14;
            this.lblFrontDeleteThreshold.Text = "Size";
            //
            // lblFrontBytes
            //
            this.lblFrontBytes.AutoSize = true;
            this.lblFrontBytes.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblFrontBytes.Location = new System.Drawing.Point(291, 22);
            this.lblFrontBytes.Name = "lblFrontBytes";
            this.lblFrontBytes.Size = new System.Drawing.Size(33, 13);
            this.lblFrontBytes.TabIndex = 15;
            this.lblFrontBytes.Text = "Bytes";
            //
            // txtFrontDeleteThreshold
            //
            this.txtFrontDeleteThreshold.Location = new System.Drawing.Point(247, 20);
            this.txtFrontDeleteThreshold.Mask = "00000";
            this.txtFrontDeleteThreshold.Name = "txtFrontDeleteThreshold";
            this.txtFrontDeleteThreshold.Size = new System.Drawing.Size(38, 20);
            this.txtFrontDeleteThreshold.TabIndex = 13;
            this.txtFrontDeleteThreshold.ValidatingType = typeof(int);
            //
            // chkFrontDeleteEnabled
            //
            this.chkFrontDeleteEnabled.AutoSize = true;
            this.chkFrontDeleteEnabled.Location = new System.Drawing.Point(11, 21);
            this.chkFrontDeleteEnabled.Name = "chkFrontDeleteEnabled";
            this.chkFrontDeleteEnabled.Size = new System.Drawing.Size(15, 14);
            this.chkFrontDeleteEnabled.TabIndex = 12;
            this.chkFrontDeleteEnabled.UseVisualStyleBackColor = true;
            this.chkFrontDeleteEnabled.CheckedChanged += new System.EventHandler(this.chkFrontDeleteEnabled_CheckedChanged);
            //
            // gbBackPageDelete
            //
            this.gbBackPageDelete.Controls.Add(this.lblBackDeleteThreshold);
            this.gbBackPageDelete.Controls.Add(this.lblBackBytes);
            this.gbBackPageDelete.Controls.Add(this.txtBackDeleteThreshold);
            this.gbBackPageDelete.Controls.Add(this.chkBackDeleteEnabled);
            this.gbBackPageDelete.Location = new System.Drawing.Point(403, 131);
            this.gbBackPageDelete.Name = "gbBackPageDelete";
            this.gbBackPageDelete.Size = new System.Drawing.Size(368, 48);
            this.gbBackPageDelete.TabIndex = 16;
            this.gbBackPageDelete.TabStop = false;
            this.gbBackPageDelete.Text = "Back Delete Blank Page Threshold";
            //
            // lblBackDeleteThreshold
            //
            this.lblBackDeleteThreshold.AutoSize = true;
            this.lblBackDeleteThreshold.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblBackDeleteThreshold.Location = new System.Drawing.Point(186, 21);
            this.lblBackDeleteThreshold.Name = "lblBackDeleteThreshold";
            this.lblBackDeleteThreshold.Size = new System.Drawing.Size(27, 13);
            this.lblBackDeleteThreshold.TabIndex = 19;
            this.lblBackDeleteThreshold.Text = "Size";
            //
            // lblBackBytes
            //
            this.lblBackBytes.AutoSize = true;
            this.lblBackBytes.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblBackBytes.Location = new System.Drawing.Point(291, 21);
            this.lblBackBytes.Name = "lblBackBytes";
            this.lblBackBytes.Size = new System.Drawing.Size(33, 13);
            this.lblBackBytes.TabIndex = 20;
            this.lblBackBytes.Text = "Bytes";
            //
            // txtBackDeleteThreshold
            //
            this.txtBackDeleteThreshold.Location = new System.Drawing.Point(247, 18);
            this.txtBackDeleteThreshold.Mask = "00000";
            this.txtBackDeleteThreshold.Name = "txtBackDeleteThreshold";
            this.txtBackDeleteThreshold.Size = new System.Drawing.Size(38, 20);
            this.txtBackDeleteThreshold.TabIndex = 18;
            this.txtBackDeleteThreshold.ValidatingType = typeof(int);
            //
            // chkBackDeleteEnabled
            //
            this.chkBackDeleteEnabled.AutoSize = true;
            this.chkBackDeleteEnabled.Location = new System.Drawing.Point(11, 21);
            this.chkBackDeleteEnabled.Name = "chkBackDeleteEnabled";
            this.chkBackDeleteEnabled.Size = new System.Drawing.Size(15, 14);
            this.chkBackDeleteEnabled.TabIndex = 17;
            this.chkBackDeleteEnabled.UseVisualStyleBackColor = true;
            this.chkBackDeleteEnabled.CheckedChanged += new System.EventHandler(this.chkBackDeleteEnabled_CheckedChanged);
            //
            // gbGeneral
            //
            this.gbGeneral.Controls.Add(this.lblPageSize);
            this.gbGeneral.Controls.Add(this.cbPageSize);
            this.gbGeneral.Controls.Add(this.lblResolution);
            this.gbGeneral.Controls.Add(this.cbResolution);
            this.gbGeneral.Controls.Add(this.lblSource);
            this.gbGeneral.Controls.Add(this.cbSource);
            this.gbGeneral.Location = new System.Drawing.Point(19, 12);
            this.gbGeneral.Name = "gbGeneral";
            this.gbGeneral.Size = new System.Drawing.Size(378, 167);
            this.gbGeneral.TabIndex = 2;
            this.gbGeneral.TabStop = false;
            this.gbGeneral.Text = "General";
            //
            // lblPageSize
            //
            this.lblPageSize.AutoSize = true;
            this.lblPageSize.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblPageSize.Location = new System.Drawing.Point(6, 86);
            this.lblPageSize.Name = "lblPageSize";
            this.lblPageSize.Size = new System.Drawing.Size(55, 13);
            this.lblPageSize.TabIndex = 7;
            this.lblPageSize.Text = "Page Size";
            //
            // cbPageSize
            //
            this.cbPageSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPageSize.FormattingEnabled = true;
            this.cbPageSize.Location = new System.Drawing.Point(162, 81);
            this.cbPageSize.MaxDropDownItems = 10;
            this.cbPageSize.Name = "cbPageSize";
            this.cbPageSize.Size = new System.Drawing.Size(193, 21);
            this.cbPageSize.TabIndex = 8;
            //
            // lblResolution
            //
            this.lblResolution.AutoSize = true;
            this.lblResolution.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblResolution.Location = new System.Drawing.Point(6, 57);
            this.lblResolution.Name = "lblResolution";
            this.lblResolution.Size = new System.Drawing.Size(84, 13);
            this.lblResolution.TabIndex = 5;
            this.lblResolution.Text = "Resolution (DPI)";
            //
            // cbResolution
            //
            this.cbResolution.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbResolution.FormattingEnabled = true;
            this.cbResolution.Location = new System.Drawing.Point(162, 54);
            this.cbResolution.Name = "cbResolution";
            this.cbResolution.Size = new System.Drawing.Size(193, 21);
            this.cbResolution.TabIndex = 6;
            //
            // lblSource
            //
            this.lblSource.AutoSize = true;
            this.lblSource.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblSource.Location = new System.Drawing.Point(6, 30);
            this.lblSource.Name = "lblSource";
            this.lblSource.Size = new System.Drawing.Size(41, 13);
            this.lblSource.TabIndex = 3;
            this.lblSource.Text = "Source";
            //
            // cbSource
            //
            this.cbSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSource.FormattingEnabled = true;
            this.cbSource.Location = new System.Drawing.Point(162, 27);
            this.cbSource.Name = "cbSource";
            this.cbSource.Size = new System.Drawing.Size(193, 21);
            this.cbSource.TabIndex = 4;
            //
            // gpColorMode
            //
            this.gpColorMode.Controls.Add(this.cbColorMode);
            this.gpColorMode.Location = new System.Drawing.Point(403, 12);
            this.gpColorMode.Name = "gpColorMode";
            this.gpColorMode.Size = new System.Drawing.Size(368, 59);
            this.gpColorMode.TabIndex = 9;
            this.gpColorMode.TabStop = false;
            this.gpColorMode.Text = "Color Mode";
            //
            // frmdbacTWAINProps
            //
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(792, 278);
            this.Controls.Add(this.gpColorMode);
            this.Controls.Add(this.gbGeneral);
            this.Controls.Add(this.gbBackPageDelete);
            this.Controls.Add(this.gbFrontPageDelete);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnDefaults);
            this.Controls.Add(this.chkShowUI);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmdbacTWAINProps";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Device Properties";
            this.Shown += new System.EventHandler(this.frmdbacTWAINProps_Shown);
            this.gbFrontPageDelete.ResumeLayout(false);
            this.gbFrontPageDelete.PerformLayout();
            this.gbBackPageDelete.ResumeLayout(false);
            this.gbBackPageDelete.PerformLayout();
            this.gbGeneral.ResumeLayout(false);
            this.gbGeneral.PerformLayout();
            this.gpColorMode.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        private System.Windows.Forms.ComboBox cbColorMode;

        #endregion

        private System.Windows.Forms.CheckBox chkShowUI;
        private System.Windows.Forms.Button btnDefaults;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox gbFrontPageDelete;
        private System.Windows.Forms.CheckBox chkFrontDeleteEnabled;
        private System.Windows.Forms.MaskedTextBox txtFrontDeleteThreshold;
        private System.Windows.Forms.Label lblFrontBytes;
        private System.Windows.Forms.GroupBox gbBackPageDelete;
        private System.Windows.Forms.Label lblBackBytes;
        private System.Windows.Forms.MaskedTextBox txtBackDeleteThreshold;
        private System.Windows.Forms.CheckBox chkBackDeleteEnabled;
        private System.Windows.Forms.GroupBox gbGeneral;
        private System.Windows.Forms.Label lblPageSize;
        private System.Windows.Forms.ComboBox cbPageSize;
        private System.Windows.Forms.Label lblResolution;
        private System.Windows.Forms.ComboBox cbResolution;
        private System.Windows.Forms.Label lblSource;
        private System.Windows.Forms.ComboBox cbSource;
        private System.Windows.Forms.GroupBox gpColorMode;
        private System.Windows.Forms.Label lblBackDeleteThreshold;
        private System.Windows.Forms.Label lblFrontDeleteThreshold;

        #endregion

        #region Form Members & Properties

        /// <summary>
        /// Page-size values in the same order as the combo items after the leading default entry,
        /// so combo index i+1 maps to m_pagesizes[i].
        /// </summary>
        List<DbAcqCommon.Types.twnPageSize> m_pagesizes = new List<DbAcqCommon.Types.twnPageSize>();
        /// <summary>
        /// Pixel types parallel to the color-mode combo items after its default entry: bitonal,
        /// gray, RGB.
        /// </summary>
        List<DbAcqCommon.Types.twnPixelType> m_colormodes = new List<DbAcqCommon.Types.twnPixelType>();
        /// <summary>
        /// Resolutions in DPI parallel to the resolution combo items after its default entry: 200,
        /// 300, 400, 600.
        /// </summary>
        List<int> m_resolutions = new List<int>();
        /// <summary>
        /// Replaced by a new instance whenever the defaults button is clicked.
        /// </summary>
        DbTWAIN.frmTWAIN m_frmtwain;

        /// <summary>
        /// Becomes true only in btnOK_Click, after the settings have been written back.
        /// </summary>
        bool m_okclicked = false;
        /// <summary>
        /// True only while the Shown handler loads controls, so the CheckedChanged handlers skip
        /// their work during that time.
        /// </summary>
        bool m_formshowing = false;

        AcqSource m_acqsource;

        /// <summary>
        /// The settings object edited in place: Load methods read from it and Update methods write
        /// into it.
        /// </summary>
        DbAcqCommon.TWAINProps m_twainprops;
        public DbAcqCommon.TWAINProps TWAINProps
        {
            get
            {
                return m_twainprops;
            }
            set
            {
                m_twainprops = value;
            }
        }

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

        #endregion

        #region Form Constructor

        /// <summary>
        /// The references are stored before InitializeComponent. No settings are read here;
        /// controls are filled later in the Shown handler.
        /// </summary>
        public frmdbacTWAINProps(DbTWAIN.frmTWAIN objfrmtwain, AcqSource acqsource, DbAcqCommon.TWAINProps objtwainprops)
        {
            m_frmtwain = objfrmtwain;
            m_twainprops = objtwainprops;
            m_acqsource = acqsource;

            this.InitializeComponent();

            //add this form to the ui factory
            COA.Globalization.UIFactory.Instance.AddForm(this);
        }

        #endregion

        /// <summary>
        /// Closing a dialog does not dispose it, so the caller can still read OKClicked and
        /// TWAINProps afterwards.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            UpdateSettings();
            
            // Set after UpdateSettings, so a true OKClicked means the settings object has already
            // been updated.
            m_okclicked = true;
            this.Close();
         }

        /// <summary>
        /// Each Update method writes its own separate fields, so the order of these calls does not
        /// change the result.
        /// </summary>
        private void UpdateSettings()
        {
            UpdateBackDeleteBlankPage();
            UpdateFrontDeleteBlankPage();
            UpdateFeedSource();
            UpdatePixelType();
            UpdateResolution();
            UpdateShowUI();
            UpdatePageSize();
        }

        /// <summary>
        /// OKClicked stays false on this path, and no control values are copied into the settings
        /// object.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Setting the checkboxes raises CheckedChanged, which returns early while m_formshowing is
        /// true. That is why both threshold boxes are enabled or disabled explicitly after loading.
        /// </summary>
        private void frmdbacTWAINProps_Shown(object sender, EventArgs e)
        {
            m_formshowing = true;

            LoadShowUI();
            LoadBackDeleteBlankPage();
            LoadFrontDeleteBlankPage();
            LoadFeedSource();
            LoadResolution();
            LoadPixelType();
            LoadPageSize();

            txtBackDeleteThreshold.Enabled = chkBackDeleteEnabled.Checked;
            txtFrontDeleteThreshold.Enabled = chkFrontDeleteEnabled.Checked;

            m_formshowing = false;
        }

        private void LoadShowUI()
        {
            this.chkShowUI.Checked = m_twainprops.ShowUI;
        }

        private void UpdateShowUI()
        {
            m_twainprops.ShowUI = chkShowUI.Checked;
        }

        private void LoadBackDeleteBlankPage()
        {
            chkBackDeleteEnabled.Checked = m_twainprops.DeleteBackPageEnabled;
            txtBackDeleteThreshold.Text = m_twainprops.BackDeleteThreshold.ToString();
        }

        /// <summary>
        /// The enabled flag is always saved. A threshold text that does not parse, such as an empty
        /// box, is stored as 0, while "512" is stored as 512.
        /// </summary>
        private void UpdateBackDeleteBlankPage()
        {
            int checkthreshold = 0;
            m_twainprops.DeleteBackPageEnabled = chkBackDeleteEnabled.Checked;
            
            if (!int.TryParse(txtBackDeleteThreshold.Text, out checkthreshold))
            {
                this.m_twainprops.BackDeleteThreshold = 0;
                return;
            }

            this.m_twainprops.BackDeleteThreshold = (int)checkthreshold;
        }

        private void LoadFrontDeleteBlankPage()
        {
            chkFrontDeleteEnabled.Checked = m_twainprops.DeleteFrontPageEnabled;
            txtFrontDeleteThreshold.Text = m_twainprops.FrontDeleteThreshold.ToString();
        }

        /// <summary>
        /// Uses the same rule as the back threshold: the enabled flag is always saved, and text
        /// that fails to parse gives a threshold of 0.
        /// </summary>
        private void UpdateFrontDeleteBlankPage()
        {
            int checkthreshold = 0;
            m_twainprops.DeleteFrontPageEnabled = chkFrontDeleteEnabled.Checked;
            
            if (!int.TryParse(txtFrontDeleteThreshold.Text, out checkthreshold))
            {
                this.m_twainprops.FrontDeleteThreshold = 0;
                return;
            }

            this.m_twainprops.FrontDeleteThreshold = (int)checkthreshold;
        }

        /// <summary>
        /// Item 0 means the default feeder. Items 1 and 2 map to FeederEnabled true and false.
        /// DefaultFeederEnabled takes priority over FeederEnabled.
        /// </summary>
        private void LoadFeedSource()
        {
            cbSource.Items.Add("<default>");
            cbSource.Items.Add("ADF");
            cbSource.Items.Add("Flatbed");

            if (m_twainprops.DefaultFeederEnabled)
            {
                cbSource.SelectedIndex = 0;
                return;
            }

            if (m_twainprops.FeederEnabled) cbSource.SelectedIndex = 1;
            else cbSource.SelectedIndex = 2;
        }

        /// <summary>
        /// When index 0 is selected, only DefaultFeederEnabled is set, and FeederEnabled keeps its
        /// previous value.
        /// </summary>
        private void UpdateFeedSource()
        {
            if (cbSource.SelectedIndex == 0)
            {
                m_twainprops.DefaultFeederEnabled = true;
                return;
            }

            m_twainprops.DefaultFeederEnabled = false;
            if (cbSource.SelectedIndex == 1) m_twainprops.FeederEnabled = true;
            else m_twainprops.FeederEnabled = false;
        }

        private void LoadResolution()
        {
            cbResolution.Items.Add(COA.Globalization.MessageFactory.GetString("DbAcquire_Default_List_Selection", "<default>"));
            cbResolution.Items.Add("200");
            cbResolution.Items.Add("300");
            cbResolution.Items.Add("400");
            cbResolution.Items.Add("600");
            m_resolutions.Add(200);
            m_resolutions.Add(300);
            m_resolutions.Add(400);
            m_resolutions.Add(600);

            SetResolution();
        }


        /// <summary>
        /// Selects the combo item whose DPI matches the settings. For example, a resolution of 300
        /// is found at i = 1, which selects index 2. A value not in the list, such as 250, falls
        /// back to index 0. If the user then presses OK, DefaultResolution is set to true.
        /// </summary>
        private void SetResolution()
        {
            if (m_twainprops.DefaultResolution)
            {
                cbResolution.SelectedIndex = 0;
                return;
            }

            for (int i = 0; i < m_resolutions.Count; i++)
            {
                if (m_twainprops.Resolution == m_resolutions[i])
                {
                    cbResolution.SelectedIndex = i + 1;
                    return;
                }
            }
            cbResolution.SelectedIndex = 0;
        }

        /// <summary>
        /// SelectedIndex - 1 maps past the default entry. For example, index 4 gives
        /// m_resolutions[3], which is 600. For index 0, Resolution is left unchanged.
        /// </summary>
        private void UpdateResolution()
        {
            if (cbResolution.SelectedIndex == 0)
            {
                m_twainprops.DefaultResolution = true;
                return;
            }

            m_twainprops.DefaultResolution = false;
            m_twainprops.Resolution = (int)m_resolutions[cbResolution.SelectedIndex - 1];
        }

        private void LoadPixelType()
        {
            cbColorMode.Items.Add(COA.Globalization.MessageFactory.GetString("DbAcquire_Default_List_Selection", "<default>"));
            cbColorMode.Items.Add(COA.Globalization.MessageFactory.GetString("DbAcquire_Black_and_White", "Black and White"));
            cbColorMode.Items.Add(COA.Globalization.MessageFactory.GetString("DbAcquire_Grayscale", "Grayscale"));
            cbColorMode.Items.Add(COA.Globalization.MessageFactory.GetString("DbAcquire_Color", "Color"));

            m_colormodes.Add(DbAcqCommon.Types.twnPixelType.BITONAL);
            m_colormodes.Add(DbAcqCommon.Types.twnPixelType.GRAY);
            m_colormodes.Add(DbAcqCommon.Types.twnPixelType.RGB);

            SetPixelTypeDisplay();
        }

        /// <summary>
        /// Uses the same mapping as SetResolution. A pixel type outside the three listed types
        /// shows as default and is saved as default on OK.
        /// </summary>
        private void SetPixelTypeDisplay()
        {
            if (m_twainprops.DefaultPixelType)
            {
                cbColorMode.SelectedIndex = 0;
                return;
            }

            for (int i = 0; i < m_colormodes.Count; i++)
            {
                if (m_twainprops.PixelType == m_colormodes[i])
                {
                    cbColorMode.SelectedIndex = i + 1;
                    return;
                }
            }
            cbColorMode.SelectedIndex = 0;
        }

        /// <summary>
        /// For index 0, only the default flag is set, and PixelType keeps its previous value.
        /// </summary>
        private void UpdatePixelType()
        {
            if (cbColorMode.SelectedIndex == 0)
            {
                m_twainprops.DefaultPixelType = true;
                return;
            }

            m_twainprops.DefaultPixelType = false;
            m_twainprops.PixelType = m_colormodes[cbColorMode.SelectedIndex - 1];
        }

        /// <summary>
        /// There are eight page sizes after the default entry, and the last one, "None", maps to
        /// twnpsNone rather than to the default.
        /// </summary>
        private void LoadPageSize()
        {
            cbPageSize.Items.Add(COA.Globalization.MessageFactory.GetString("DbAcquire_Default_List_Selection", "<default>"));
            cbPageSize.Items.Add(COA.Globalization.MessageFactory.GetString("DbAcquire_Scansize_A0", "A0 - 841 x 1189"));
            cbPageSize.Items.Add(COA.Globalization.MessageFactory.GetString("DbAcquire_Scansize_A1", "A1 - 594 x 841"));
            cbPageSize.Items.Add(COA.Globalization.MessageFactory.GetString("DbAcquire_Scansize_A2", "A2 - 420 x 594"));
            cbPageSize.Items.Add(COA.Globalization.MessageFactory.GetString("DbAcquire_Scansize_A3", "A3 - 297 x 420"));
            cbPageSize.Items.Add(COA.Globalization.MessageFactory.GetString("DbAcquire_Scansize_A4", "A4 - 210 x 297"));
            cbPageSize.Items.Add(COA.Globalization.MessageFactory.GetString("DbAcquire_Scansize_A5", "A5 - 148 x 210"));
            cbPageSize.Items.Add(COA.Globalization.MessageFactory.GetString("DbAcquire_Scansize_B5", "B5(ISO) - 176 x 250"));
            cbPageSize.Items.Add(COA.Globalization.MessageFactory.GetString("DbAcquire_None", "None"));

            m_pagesizes.Add(DbAcqCommon.Types.twnPageSize.twnpsA0);
            m_pagesizes.Add(DbAcqCommon.Types.twnPageSize.twnpsA1);
            m_pagesizes.Add(DbAcqCommon.Types.twnPageSize.twnpsA2);
            m_pagesizes.Add(DbAcqCommon.Types.twnPageSize.twnpsA3);
            m_pagesizes.Add(DbAcqCommon.Types.twnPageSize.twnpsA4);
            m_pagesizes.Add(DbAcqCommon.Types.twnPageSize.twnpsA5);
            m_pagesizes.Add(DbAcqCommon.Types.twnPageSize.twnpsISOB5);
            m_pagesizes.Add(DbAcqCommon.Types.twnPageSize.twnpsNone);

            SetPageSizeDisplay();
        }

        /// <summary>
        /// Finds the matching page size and selects the item one past its position. For example, A4
        /// at i = 4 selects index 5. Unlisted sizes show as default.
        /// </summary>
        private void SetPageSizeDisplay()
        {
            if (m_twainprops.DefaultPageSize)
            {
                cbPageSize.SelectedIndex = 0;
                return;
            }

            for (int i = 0; i < m_pagesizes.Count; i++)
            {
                if (m_twainprops.PageSize == m_pagesizes[i])
                {
                    cbPageSize.SelectedIndex = i + 1;
                    return;
                }
            }
            cbPageSize.SelectedIndex = 0;
        }

        /// <summary>
        /// Index 8 ("None") maps to m_pagesizes[7], which is twnpsNone. Index 0 leaves PageSize
        /// unchanged and sets only the default flag.
        /// </summary>
        private void UpdatePageSize()
        {
            if (cbPageSize.SelectedIndex == 0)
            {
                m_twainprops.DefaultPageSize = true;
                return;
            }

            m_twainprops.DefaultPageSize = false;
            m_twainprops.PageSize = (DbAcqCommon.Types.twnPageSize)m_pagesizes[cbPageSize.SelectedIndex - 1];
        }

        /// <summary>
        /// Enables the threshold box only while its checkbox is checked.
        /// </summary>
        private void chkBackDeleteEnabled_CheckedChanged(object sender, EventArgs e)
        {
            if (m_formshowing) return;

            this.txtBackDeleteThreshold.Enabled = this.chkBackDeleteEnabled.Checked;
        }

        private void chkFrontDeleteEnabled_CheckedChanged(object sender, EventArgs e)
        {
            if (m_formshowing) return;

            this.txtFrontDeleteThreshold.Enabled = this.chkFrontDeleteEnabled.Checked;
        }

        /// <summary>
        /// Hands the current settings object and acquisition source to the new scanner form.
        /// ShowDialog blocks until that form closes, and the controls on this dialog are not
        /// reloaded afterwards.
        /// </summary>
        private void btnDefaults_Click(object sender, EventArgs e)
        {
            m_frmtwain = new DbTWAIN.frmTWAIN();
            m_frmtwain.AcqSource = m_acqsource;
            m_frmtwain.TWAINProps = m_twainprops;

            m_frmtwain.Enabled = true;
            // The form is minimized and moved to x = 10000 so its window stays out of sight while
            // it runs the driver setup.
            m_frmtwain.WindowState = FormWindowState.Minimized;
            m_frmtwain.Left = 10000;
            m_frmtwain.AutoExecute = DbTWAIN.frmTWAIN.AutoExecuteType.SETUP;

            m_frmtwain.ShowDialog();
        }
    }
}
