/*
 * Edits a file import source's pixel type, import order and front blank-page deletion. The
 * constructor fills both combo boxes together with parallel lists of enum values, so a selected
 * index maps directly to its value. On OK, those indexes are looked up, the threshold text is
 * parsed, and all four values are written to the FileImportProps object. The threshold box is
 * enabled only while the delete check box is ticked.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DbAcqCommon;
using DbAcqCommon.Types;

namespace DbAcquire
{
    /// <summary>
    /// Edits the settings of a file import source: the pixel type (which decides whether TIFF or
    /// JPEG files are taken), the order files are imported in, and the front blank-page threshold.
    /// Values are written back only when OK is clicked; a closed dialog is not disposed, so
    /// OKClicked stays readable.
    /// </summary>
    internal class frmdbacFileImportProps : Form
    {
        private ComboBox cbColorMode;
        private ComboBox cbSortMode;
        private CheckBox chkFrontDeleteEnabled;
        private MaskedTextBox txtFrontDeleteThreshold;
        private Button btnOK;
        private Button btnCancel;
        private AcqSource m_acqsource;
        private FileImportProps m_fimpprops;
        private bool m_okclicked = false;
        /// <summary>Parallel to the combo items.</summary>
        private List<twnPixelType> m_colormodes = new List<twnPixelType>();
        private List<ImportSortMode> m_sortmodes = new List<ImportSortMode>();

        public bool OKClicked
        {
            get { return m_okclicked; }
            set { m_okclicked = value; }
        }

        public frmdbacFileImportProps(AcqSource acqsource, FileImportProps fimpprops)
        {
            m_acqsource = acqsource;
            m_fimpprops = fimpprops;
            InitializeComponent();
            COA.Globalization.UIFactory.Instance.AddForm(this);

            // Items and m_colormodes are added in the same order; adding to one without the other
            // breaks the index lookup in btnOK_Click.
            cbColorMode.Items.Add(COA.Globalization.MessageFactory.GetString("DbAcquire_Black_and_White", "Black and White"));
            cbColorMode.Items.Add(COA.Globalization.MessageFactory.GetString("DbAcquire_Grayscale", "Grayscale"));
            cbColorMode.Items.Add(COA.Globalization.MessageFactory.GetString("DbAcquire_Color", "Color"));
            m_colormodes.AddRange(new twnPixelType[] { twnPixelType.BITONAL, twnPixelType.GRAY, twnPixelType.RGB });
            cbSortMode.Items.Add(COA.Globalization.MessageFactory.GetString("DbAcquire_Sort_Unsorted", "Unsorted"));
            cbSortMode.Items.Add(COA.Globalization.MessageFactory.GetString("DbAcquire_Sort_FileName", "File name"));
            cbSortMode.Items.Add(COA.Globalization.MessageFactory.GetString("DbAcquire_Sort_FileModified", "Date modified"));
            cbSortMode.Items.Add(COA.Globalization.MessageFactory.GetString("DbAcquire_Sort_FileCreated", "Date created"));
            // Same order as the four sort items above, for the same index lookup.
            m_sortmodes.AddRange(new ImportSortMode[] { ImportSortMode.UNSORTED, ImportSortMode.FILENAME,
                ImportSortMode.FILEMODIFIED, ImportSortMode.FILECREATED });

            // A stored value that is not in the list gives IndexOf -1, which Math.Max turns into
            // the first entry. For example, an unlisted pixel type shows as Black and White and is
            // saved as BITONAL if OK is clicked.
            cbColorMode.SelectedIndex = Math.Max(0, m_colormodes.IndexOf(fimpprops.PixelType));
            cbSortMode.SelectedIndex = Math.Max(0, m_sortmodes.IndexOf(fimpprops.SortMode));
            chkFrontDeleteEnabled.Checked = fimpprops.DeleteFrontPageEnabled;
            // The 00000 mask limits the box to five digits, so a threshold above 99999 cannot be
            // entered.
            txtFrontDeleteThreshold.Text = fimpprops.FrontDeleteThreshold.ToString();
            // Set here as well as in the handler, because CheckedChanged fires only when Checked
            // actually changes; a value that stays false never fires it.
            txtFrontDeleteThreshold.Enabled = chkFrontDeleteEnabled.Checked;
        }

        private void InitializeComponent()
        {
            Label lblColorMode = new Label();
            Label lblSortMode = new Label();
            Label lblBytes = new Label();
            this.cbColorMode = new ComboBox();
            this.cbSortMode = new ComboBox();
            this.chkFrontDeleteEnabled = new CheckBox();
            this.txtFrontDeleteThreshold = new MaskedTextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            lblColorMode.Text = "Color Mode";
            lblColorMode.SetBounds(12, 15, 100, 20);
            this.cbColorMode.Name = "cbColorMode";
            this.cbColorMode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbColorMode.SetBounds(120, 12, 200, 21);
            lblSortMode.Text = "Import Order";
            lblSortMode.SetBounds(12, 45, 100, 20);
            this.cbSortMode.Name = "cbSortMode";
            this.cbSortMode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbSortMode.SetBounds(120, 42, 200, 21);
            this.chkFrontDeleteEnabled.Name = "chkFrontDeleteEnabled";
            this.chkFrontDeleteEnabled.Text = "Delete blank pages under";
            this.chkFrontDeleteEnabled.SetBounds(12, 74, 180, 20);
            this.chkFrontDeleteEnabled.CheckedChanged += new EventHandler(this.chkFrontDeleteEnabled_CheckedChanged);
            this.txtFrontDeleteThreshold.Name = "txtFrontDeleteThreshold";
            this.txtFrontDeleteThreshold.Mask = "00000";
            this.txtFrontDeleteThreshold.SetBounds(200, 72, 60, 20);
            lblBytes.Text = "bytes";
            lblBytes.SetBounds(266, 75, 50, 20);
            this.btnOK.Name = "btnOK";
            this.btnOK.Text = "OK";
            this.btnOK.SetBounds(164, 110, 75, 23);
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Text = "Cancel";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.SetBounds(245, 110, 75, 23);
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.Controls.AddRange(new Control[] { lblColorMode, cbColorMode, lblSortMode, cbSortMode,
                chkFrontDeleteEnabled, txtFrontDeleteThreshold, lblBytes, btnOK, btnCancel });
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(332, 145);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmdbacFileImportProps";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "File Import Properties";
        }

        private void chkFrontDeleteEnabled_CheckedChanged(object sender, EventArgs e)
        {
            txtFrontDeleteThreshold.Enabled = chkFrontDeleteEnabled.Checked;
        }

        /// <summary>A blank threshold is stored as 0.</summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            int threshold;
            // SelectedIndex is never -1 here, since the constructor always selects an entry and
            // both lists are drop-down only.
            m_fimpprops.PixelType = m_colormodes[cbColorMode.SelectedIndex];
            m_fimpprops.SortMode = m_sortmodes[cbSortMode.SelectedIndex];
            m_fimpprops.DeleteFrontPageEnabled = chkFrontDeleteEnabled.Checked;
            // The text is trimmed and then parsed; text that does not parse, such as an empty box,
            // stores 0, while "00250" stores 250.
            m_fimpprops.FrontDeleteThreshold = int.TryParse(txtFrontDeleteThreshold.Text.Trim(), out threshold) ? threshold : 0;
            // Only the OK path sets this, after all four values have been written.
            m_okclicked = true;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes without changing m_fimpprops.
            this.Close();
        }
    }
}
