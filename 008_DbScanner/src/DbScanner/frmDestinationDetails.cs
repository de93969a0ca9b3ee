/*
 * Dialog for adding, editing or viewing one document-set entry: a name, a destination chosen from
 * the session's document types, and how documents are separated (header barcode or a fixed page
 * count). The caller sets EditMode, DocumentList, CurrentDocument and PreviousDocument before
 * showing it. Load fills the destination list and, in Edit or View mode, copies the current
 * document into the controls. OK copies the controls back into the document, validates it against
 * the list, stores it in the list, raises OnReloadDocument with that list and closes with IsEdited
 * true. Cancel closes with IsEdited false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using COA.Globalization;
using Infragistics.Win.UltraWinEditors;
using DbScanner.BusinessEntities;
using DbScanner.Helpers;
using DBQuery.BusinessEntity;
using DBQuery.BusinessLogic;
using System.Web;

namespace DbScanner
{
    public class frmDestinationDetails : BaseForm
    {
        public string EditMode { get; set; } // Edit Mode ("Addnew"/"Edit"/"View")
        private DocumentSetDetail m_Document;
        public DocumentSetDetail CurrentDocument
        {
            get
            {
                return m_Document;
            }
            set
            {
                m_Document = value;
            }
        }
        private List<DocumentSetDetail> m_DocumentList;
        public List<DocumentSetDetail> DocumentList
        {
            get { return m_DocumentList; }
            set { m_DocumentList = value; }
        }
        public bool IsEdited { get; set; }
        /// <summary>
        /// Entry before the one being edited; when its Separation is None, load forces the first
        /// option and locks the option set.
        /// </summary>
        public DocumentSetDetail PreviousDocument { get; set; }

        private System.ComponentModel.IContainer components;
        private UltraLabel lblDestination;
        private UltraComboEditor cboDestination;
        private UltraGroupBox grpPartitioning;
        private UltraOptionSet optSeparation;
        private UltraTextEditor txtPageNum;
        private UltraButton btnCancel;
        private UltraButton btnOK;
        private UltraTextEditor txtDocumentName;
        private UltraLabel lblDocumentName;
        private UltraLabel lblSeparation;
        private ErrorProvider errorProvider1;

        #region Events and Delegates and Public methods
        /// <summary>
        /// Raised with the updated list after a successful save; it is invoked directly, so a
        /// handler must be attached before OK is pressed.
        /// </summary>
        public event ReloadDocuments OnReloadDocument;
        #endregion

        public frmDestinationDetails()
        {
            InitializeComponent();
            UIFactory.Instance.AddForm(this);
        }

        #region Button actions

        #region btnOK_Click
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Controls are copied into m_Document before validation, so in Edit mode the caller's
            // CurrentDocument already holds the typed values even when validation fails and
            // nothing is saved.
            GetDocumentData();
            if (!ValidateData())
            {
                return;
            }
            SaveDocument();
            // SaveDocument creates the list when it was null, so handlers never receive null here.
            OnReloadDocument(m_DocumentList);
            IsEdited = true;
            this.Close();
        }
        #endregion

        private void btnCancel_Click(object sender, EventArgs e)
        {
            IsEdited = false;
            this.Close();
        }
        /// <summary>
        /// Barcode separation needs no page count, so the box is cleared and locked; PageNum
        /// unlocks it; any other value leaves it unchanged.
        /// </summary>
        private void optSeparation_ValueChanged(object sender, EventArgs e)
        {
            var value = optSeparation.Value.ToString();
            if (value == "Barcode")
            {
                txtPageNum.Text = "";
                txtPageNum.Enabled = false;
            }
            else if (value == "PageNum")
                txtPageNum.Enabled = true;
        }

        private void frmDestinationDetails_Load(object sender, EventArgs e)
        {
            // Runs first so the destination items exist before LoadEditMode selects one by value.
            LoadDbArchiveTable();

            if (EditMode == "Edit")
            {
                LoadEditMode();
            }
            else if (EditMode == "View")
            {
                LoadEditMode();
                btnOK.Enabled = false;
            }
            else
            {
                // Modes other than Edit and View preselect the first option, Barcode.
                optSeparation.CheckedIndex = 0;
            }

            // Runs after the mode branches, so it overrides a PageNum value loaded for editing.
            if (PreviousDocument != null && PreviousDocument.Separation == SeparationType.None)
            {
                optSeparation.CheckedIndex = 0;
                optSeparation.Enabled = false;
            }
        }

        private void txtPageNum_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only digits and backspace (char 8) are typed through; pasted text bypasses this
            // handler, and GetDocumentData turns non-numeric text into 0.
            if (Char.IsDigit(e.KeyChar) || e.KeyChar == 8)
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }
        #endregion

        #region Load object
        private void LoadEditMode()
        {
            if (m_Document != null)
            {
                // Names are stored HTML-encoded by GetDocumentData and decoded here for display;
                // e.g. stored "A &amp; B" shows as "A & B".
                txtDocumentName.Text = HttpUtility.HtmlDecode(m_Document.Name);
                cboDestination.Value = m_Document.Destination;
                // The enum's integer value is used as the option index, so SeparationType must
                // number its members in the option order; setting it also fires
                // optSeparation_ValueChanged.
                optSeparation.CheckedIndex = (int)m_Document.Separation;
                if (m_Document.Separation == SeparationType.PageNum)
                {
                    txtPageNum.Text = m_Document.NumOfPage.ToString();
                    txtPageNum.Enabled = true;
                }
            }
        }
        #endregion

        #region Functions

        #region Get Data
        private void GetDocumentData()
        {
            // A new entry gets a fresh object whose Id is the current tick count; other modes
            // change the existing CurrentDocument in place, so it must be set before OK.
            if (EditMode == "Addnew")
            {
                m_Document = new DocumentSetDetail();
                m_Document.Id = DateTime.Now.Ticks.ToString();
            }
            // Pairs with HtmlDecode in LoadEditMode; the duplicate-name check in ValidateData
            // compares these encoded strings.
            m_Document.Name = HttpUtility.HtmlEncode(txtDocumentName.Text);
            // No selection stores an empty string, which ValidateData rejects.
            if (cboDestination.SelectedItem != null)
            {
                m_Document.Destination = cboDestination.Value.ToString();
            }
            else
            {
                m_Document.Destination = string.Empty;
            }
            // Reverse of the cast in LoadEditMode: the option index becomes the enum value.
            m_Document.Separation = (SeparationType)optSeparation.CheckedIndex;
            // An empty box leaves NumOfPage unchanged: 0 on a new document, which ValidateData
            // rejects, or the old value on an edit. MaxLength 3 keeps the number short enough
            // not to overflow. Text that is not a number gives 0, which ValidateData rejects.
            if (m_Document.Separation == SeparationType.PageNum && !string.IsNullOrEmpty(txtPageNum.Text.Trim()))
            {
                int pageNum;
                m_Document.NumOfPage = Int32.TryParse(txtPageNum.Text, out pageNum) ? pageNum : 0;
            }
        }
        #endregion

        #region Validate Data
        private bool ValidateData()
        {
            // Clears earlier marks; checks stop at the first failure, so only one field is flagged
            // at a time. Whitespace-only names fail the first check.
            errorProvider1.Clear();
            if (String.IsNullOrEmpty(m_Document.Name.Trim()))
            {
                errorProvider1.SetError(txtDocumentName, MessageFactory.GetString("Msg_Required_Field"));
                return false;
            }
            if (String.IsNullOrEmpty(m_Document.Destination))
            {
                errorProvider1.SetError(cboDestination, MessageFactory.GetString("Msg_Required_Field"));
                return false;
            }
            if (m_Document.Separation == SeparationType.PageNum && m_Document.NumOfPage == 0)
            {
                errorProvider1.SetError(txtPageNum, MessageFactory.GetString("Msg_Err_Document_Page_Zero"));
                return false;
            }
            // Without a list there is no name to clash with.
            if (m_DocumentList == null)
            {
                return true;
            }
            // Names must be unique in the list, compared exactly. A new entry fails on any match;
            // an edited one fails only when the match has another Id, so keeping its own name
            // passes. E.g. editing Id 5 named "Inv" passes against itself but fails if Id 7 is
            // also "Inv".
            foreach (DocumentSetDetail item in m_DocumentList)
            {
                if (m_Document.Name == item.Name)
                {
                    if (EditMode == "Addnew")
                    {
                        errorProvider1.SetError(cboDestination, MessageFactory.GetString("Msg_Err_Document_Exist"));
                        return false;
                    }
                    else
                    {
                        if (m_Document.Id != item.Id)
                        {
                            errorProvider1.SetError(cboDestination, MessageFactory.GetString("Msg_Err_Document_Exist"));
                            return false;
                        }
                    }
                }
            }
            return true;
        }
        #endregion

        #region Save data
        private void SaveDocument()
        {
            if (m_DocumentList == null)
            {
                m_DocumentList = new List<DocumentSetDetail>();
            }
            // Edit mode replaces the list entry with the same Id; if no Id matches, nothing is
            // stored.
            if (EditMode == "Addnew")
            {
                m_DocumentList.Add(this.m_Document);
            }
            else
            {
                for (int i = 0; i < m_DocumentList.Count; i++)
                {
                    if (m_DocumentList[i].Id == m_Document.Id)
                    {
                        m_DocumentList[i] = m_Document;
                        // Setting an entry to None switches every later entry to Barcode; e.g.
                        // editing index 1 of 4 sets indexes 2 and 3.
                        if (m_Document.Separation == SeparationType.None)
                        {
                            for (int j = i + 1; j < m_DocumentList.Count; j++)
                            {
                                m_DocumentList[j].Separation = SeparationType.Barcode;
                            }
                        }
                        break;
                    }
                }
            }
        }
        #endregion
        #endregion

        #region LoadDbArchiveTable
        /// <summary>
        /// Description: This function is used to get all document types
        /// </summary>
        private void LoadDbArchiveTable()
        {
            // Design-time items are replaced by the session's document types, each name serving as
            // value and display text; without a session or types the list stays empty and
            // ValidateData rejects the form.
            cboDestination.Items.Clear();
            if (DbScannerHelper._session != null && DbScannerHelper._session.DocumentTypes != null)
            {
                foreach (DocumentType doctype in DbScannerHelper._session.DocumentTypes.DocumentTypeList)
                {
                    cboDestination.Items.Add(doctype.DocumentTypeName, doctype.DocumentTypeName);
                }
            }
            // DropDownList allows only listed items, so the stored destination is always one of
            // the names added above.
            cboDestination.DropDownStyle = DropDownStyle.DropDownList;
        }
        #endregion

        #region Designer
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; the option DataValues "Barcode" and "PageNum" are the strings
        /// optSeparation_ValueChanged compares against, and MaxLength 3 caps the page count at 999.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearanceDestination = new Infragistics.Win.Appearance();
            ValueListItem destinationItem0 = new ValueListItem();
            ValueListItem destinationItem1 = new ValueListItem();
            Infragistics.Win.Appearance appearanceSeparation = new Infragistics.Win.Appearance();
            ValueListItem separationBarcode = new ValueListItem();
            ValueListItem separationPageNum = new ValueListItem();
            Infragistics.Win.Appearance appearanceDocumentName = new Infragistics.Win.Appearance();
            this.lblDestination = new UltraLabel();
            this.cboDestination = new UltraComboEditor();
            this.grpPartitioning = new UltraGroupBox();
            this.lblSeparation = new UltraLabel();
            this.optSeparation = new UltraOptionSet();
            this.txtPageNum = new UltraTextEditor();
            this.btnCancel = new UltraButton();
            this.btnOK = new UltraButton();
            this.txtDocumentName = new UltraTextEditor();
            this.lblDocumentName = new UltraLabel();
            this.errorProvider1 = new ErrorProvider(this.components);
            ((ISupportInitialize)this.cboDestination).BeginInit();
            ((ISupportInitialize)this.grpPartitioning).BeginInit();
            this.grpPartitioning.SuspendLayout();
            ((ISupportInitialize)this.optSeparation).BeginInit();
            ((ISupportInitialize)this.txtPageNum).BeginInit();
            ((ISupportInitialize)this.txtDocumentName).BeginInit();
            ((ISupportInitialize)this.errorProvider1).BeginInit();
            this.SuspendLayout();
            //
            // lblDestination
            //
            appearanceDestination.TextVAlignAsString = "Middle";
            this.lblDestination.Appearance = appearanceDestination;
            this.lblDestination.Location = new Point(12, 51);
            this.lblDestination.Name = "lblDestination";
            this.lblDestination.Size = new Size(129, 23);
            this.lblDestination.TabIndex = 58;
            this.lblDestination.Text = "Destination";
            //
            // cboDestination
            //
            destinationItem0.DataValue = "ValueListItem0";
            destinationItem0.DisplayText = "PurchaseInvoices";
            destinationItem1.DataValue = "ValueListItem1";
            destinationItem1.DisplayText = "PurchaseOrder";
            this.cboDestination.Items.AddRange(new ValueListItem[] { destinationItem0, destinationItem1 });
            this.cboDestination.Location = new Point(147, 51);
            this.cboDestination.Name = "cboDestination";
            this.cboDestination.Size = new Size(200, 21);
            this.cboDestination.TabIndex = 2;
            //
            // grpPartitioning
            //
            this.grpPartitioning.Controls.Add(this.lblSeparation);
            this.grpPartitioning.Controls.Add(this.optSeparation);
            this.grpPartitioning.Controls.Add(this.txtPageNum);
            this.grpPartitioning.Location = new Point(7, 3);
            this.grpPartitioning.Name = "grpPartitioning";
            this.grpPartitioning.Size = new Size(356, 156);
            this.grpPartitioning.TabIndex = 57;
            this.grpPartitioning.Text = "Partitioning";
            //
            // lblSeparation
            //
            appearanceSeparation.TextVAlignAsString = "Middle";
            this.lblSeparation.Appearance = appearanceSeparation;
            this.lblSeparation.Location = new Point(6, 74);
            this.lblSeparation.Name = "lblSeparation";
            this.lblSeparation.Size = new Size(128, 23);
            this.lblSeparation.TabIndex = 64;
            this.lblSeparation.Text = "Separation";
            //
            // optSeparation
            //
            this.optSeparation.BorderStyle = UIElementBorderStyle.None;
            separationBarcode.CheckState = CheckState.Checked;
            separationBarcode.DataValue = "Barcode";
            separationBarcode.DisplayText = "Document Header barcode ";
            separationPageNum.DataValue = "PageNum";
            separationPageNum.DisplayText = "Fixed number of pages";
            this.optSeparation.Items.AddRange(new ValueListItem[] { separationBarcode, separationPageNum });
            this.optSeparation.ItemSpacingVertical = 10;
            this.optSeparation.Location = new Point(6, 96);
            this.optSeparation.Name = "optSeparation";
            this.optSeparation.RightToLeft = RightToLeft.No;
            this.optSeparation.Size = new Size(193, 48);
            this.optSeparation.TabIndex = 3;
            this.optSeparation.Tag = "";
            this.optSeparation.ValueChanged += new EventHandler(this.optSeparation_ValueChanged);
            //
            // txtPageNum
            //
            this.txtPageNum.Location = new Point(205, 121);
            this.txtPageNum.MaxLength = 3;
            this.txtPageNum.Name = "txtPageNum";
            this.txtPageNum.Size = new Size(135, 21);
            this.txtPageNum.TabIndex = 4;
            this.txtPageNum.KeyPress += new KeyPressEventHandler(this.txtPageNum_KeyPress);
            //
            // btnCancel
            //
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(165, 165);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            //
            // btnOK
            //
            this.btnOK.Location = new Point(84, 165);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            //
            // txtDocumentName
            //
            this.txtDocumentName.Location = new Point(147, 23);
            this.txtDocumentName.Name = "txtDocumentName";
            this.txtDocumentName.Size = new Size(200, 21);
            this.txtDocumentName.TabIndex = 1;
            //
            // lblDocumentName
            //
            appearanceDocumentName.TextVAlignAsString = "Middle";
            this.lblDocumentName.Appearance = appearanceDocumentName;
            this.lblDocumentName.Location = new Point(12, 21);
            this.lblDocumentName.Name = "lblDocumentName";
            this.lblDocumentName.Size = new Size(129, 23);
            this.lblDocumentName.TabIndex = 63;
            this.lblDocumentName.Text = "Document name";
            //
            // errorProvider1
            //
            this.errorProvider1.ContainerControl = this;
            //
            // frmDestinationDetails
            //
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.ClientSize = new Size(371, 194);
            this.Controls.Add(this.lblDocumentName);
            this.Controls.Add(this.txtDocumentName);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblDestination);
            this.Controls.Add(this.cboDestination);
            this.Controls.Add(this.grpPartitioning);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDestinationDetails";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Destination Details";
            this.Load += new EventHandler(this.frmDestinationDetails_Load);
            ((ISupportInitialize)this.cboDestination).EndInit();
            ((ISupportInitialize)this.grpPartitioning).EndInit();
            this.grpPartitioning.ResumeLayout(false);
            this.grpPartitioning.PerformLayout();
            ((ISupportInitialize)this.optSeparation).EndInit();
            ((ISupportInitialize)this.txtPageNum).EndInit();
            ((ISupportInitialize)this.txtDocumentName).EndInit();
            ((ISupportInitialize)this.errorProvider1).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
