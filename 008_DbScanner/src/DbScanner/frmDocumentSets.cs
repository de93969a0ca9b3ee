/*
 * Keeps the set list box and m_DocumentSets in step, position for position. Every add, delete or
 * update goes through a helper call that returns the freshly loaded collection. BindDocumentSets
 * takes that collection in, refills the set list and then rebinds the documents of the selected
 * set, carrying the selection across by set id. Document edits run through frmDestinationDetails,
 * and its OnReloadDocument callback hands back the list to store and save. Imports come back the
 * same way, through frmImportDocumentSet's OnReloadDocumentSet.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Web;
using System.Windows.Forms;
using COA.Globalization;
using COA.Infrastructure.Common.MessageBoxEx;
using DbScanner.BusinessEntities;
using DbScanner.Helpers;

namespace DbScanner
{
    /// <summary>
    /// Lists the user's own (IsGlobal false) or the global document sets: add and delete sets, add,
    /// edit and delete the documents of the selected set (through frmDestinationDetails), and
    /// import global sets into the own list. Every change is saved at once.
    /// </summary>
    public class frmDocumentSets : BaseForm
    {
        /// <summary>
        /// Replaced whole on every rebind. Its order matches the lstSets item order, which
        /// SelectedSet depends on.
        /// </summary>
        private DocumentSets m_DocumentSets = new DocumentSets();

        private ListBox lstSets;
        private ListBox lstDocuments;
        private Button btnAddSet;
        private Button btnDeleteSet;
        private Button btnImport;
        private Button btnAddDocument;
        private Button btnEditDocument;
        private Button btnDeleteDocument;
        private Button btnClose;

        /// <summary>
        /// Read at load to pick which list is shown, and written onto a set before each helper call
        /// that saves or deletes it.
        /// </summary>
        public bool IsGlobal { get; set; }

        public frmDocumentSets()
        {
            InitializeComponent();
            UIFactory.Instance.AddForm(this);
        }

        private DocumentSet SelectedSet
        {
            // Items are added in collection order, so the list index is the collection index; no
            // selection (-1) gives null.
            get { return lstSets.SelectedIndex < 0 ? null : m_DocumentSets[lstSets.SelectedIndex]; }
        }

        private void frmDocumentSets_Load(object sender, EventArgs e)
        {
            // Import is offered only on the own list, since it brings global sets into it.
            btnImport.Visible = !IsGlobal;
            BindDocumentSets(DbScannerHelper.LoadDocumentSets(IsGlobal));
        }

        private void BindDocumentSets(DocumentSets docSets)
        {
            // A null result from a helper leaves the list and the selection as they were.
            if (docSets == null)
                return;
            // The id is read before m_DocumentSets is replaced, because SelectedSet indexes into
            // the current collection.
            string selectedId = SelectedSet == null ? null : SelectedSet.DocumentSetId;
            m_DocumentSets = docSets;
            lstSets.Items.Clear();
            foreach (DocumentSet docSet in m_DocumentSets)
                lstSets.Items.Add(HttpUtility.HtmlDecode(docSet.DocumentSetName));
            // Reselects by id, so the same set stays selected even if the reload moved it to
            // another position.
            lstSets.SelectedIndex = selectedId == null ? -1 : m_DocumentSets.GetDocumentSetIndex(selectedId);
            BindDocuments();
        }

        private void BindDocuments()
        {
            lstDocuments.Items.Clear();
            if (SelectedSet == null || SelectedSet.Documents == null)
                return;
            foreach (DocumentSetDetail document in SelectedSet.Documents)
            {
                // A page-count separation shows its count, such as 3; any other kind shows its
                // enum name.
                string separation = document.Separation == SeparationType.PageNum ? document.NumOfPage.ToString() : document.Separation.ToString();
                // Items follow SelectedSet.Documents order, so edit and delete can use the list
                // index as the document index.
                lstDocuments.Items.Add(HttpUtility.HtmlDecode(document.Name) + " - " + document.Destination + " (" + separation + ")");
            }
        }

        private void btnAddSet_Click(object sender, EventArgs e)
        {
            frmInputBox input = new frmInputBox(Text, MessageFactory.GetString("DocumentSet_Enter_Name", "Document set name"));
            // Cancel, or a name that is empty after trimming, does nothing.
            if (input.ShowDialog(this) != DialogResult.OK || input.UpdatedValue.Trim() == "")
                return;
            // The name is encoded before the duplicate check, so it is compared in the same form
            // the names are stored in.
            string name = HttpUtility.HtmlEncode(input.UpdatedValue.Trim());
            if (m_DocumentSets.GetByName(name) != null)
            {
                MessageBoxEx.ShowErrorMessage(MessageFactory.GetString("Msg_Err_Document_Exist"), Text);
                return;
            }
            DocumentSet docSet = new DocumentSet();
            // The current clock tick count serves as the id, and the new set is found again by it
            // after the rebind.
            docSet.DocumentSetId = DateTime.Now.Ticks.ToString();
            docSet.DocumentSetName = name;
            docSet.IsGlobal = IsGlobal;
            docSet.Documents = new List<DocumentSetDetail>();
            BindDocumentSets(DbScannerHelper.AddDocumentSet(docSet));
            // BindDocumentSets kept the previous selection; this moves it to the new set, which
            // also rebinds its documents.
            lstSets.SelectedIndex = m_DocumentSets.GetDocumentSetIndex(docSet.DocumentSetId);
        }

        private void btnDeleteSet_Click(object sender, EventArgs e)
        {
            DocumentSet docSet = SelectedSet;
            if (docSet == null || MessageBoxEx.ShowYesNoConfirmation(MessageFactory.GetString("Delete_Operation")) != DialogResult.Yes)
                return;
            docSet.IsGlobal = IsGlobal;
            // Clears the selection first, so BindDocumentSets carries no id over and nothing is
            // selected after the delete.
            lstSets.SelectedIndex = -1;
            BindDocumentSets(DbScannerHelper.DeleteDocumentSet(docSet));
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            frmImportDocumentSet import = new frmImportDocumentSet();
            import.OnReloadDocumentSet += BindDocumentSets;
            import.ShowDialog(this);
        }

        private void btnAddDocument_Click(object sender, EventArgs e)
        {
            EditDocument("Addnew", null);
        }

        private void btnEditDocument_Click(object sender, EventArgs e)
        {
            // Double-clicking the document list also arrives here; with no document selected
            // nothing happens.
            if (lstDocuments.SelectedIndex >= 0)
                EditDocument("Edit", SelectedSet.Documents[lstDocuments.SelectedIndex]);
        }

        private void EditDocument(string editMode, DocumentSetDetail document)
        {
            DocumentSet docSet = SelectedSet;
            if (docSet == null)
                return;
            if (docSet.Documents == null)
                docSet.Documents = new List<DocumentSetDetail>();
            // The document before the one edited (or the last one, for a new document) decides
            // whether page-count separation may be chosen.
            int index = document == null ? docSet.Documents.Count : docSet.Documents.IndexOf(document);
            frmDestinationDetails details = new frmDestinationDetails();
            details.EditMode = editMode;
            details.CurrentDocument = document;
            details.DocumentList = docSet.Documents;
            // A new document in a set of 2 gets index 2, so its previous document is Documents[1];
            // at index 0 there is none.
            details.PreviousDocument = index > 0 ? docSet.Documents[index - 1] : null;
            details.OnReloadDocument += delegate(List<DocumentSetDetail> documents)
            {
                // The list from the dialog replaces the set's list, and the set is saved and
                // rebound at once.
                docSet.Documents = documents;
                SaveSet(docSet);
            };
            details.ShowDialog(this);
        }

        private void btnDeleteDocument_Click(object sender, EventArgs e)
        {
            DocumentSet docSet = SelectedSet;
            if (docSet == null || lstDocuments.SelectedIndex < 0)
                return;
            if (MessageBoxEx.ShowYesNoConfirmation(MessageFactory.GetString("Document_Delete_Confirm")) != DialogResult.Yes)
                return;
            // The list index is valid here because lstDocuments mirrors SelectedSet.Documents in
            // order.
            docSet.Documents.RemoveAt(lstDocuments.SelectedIndex);
            SaveSet(docSet);
        }

        private void SaveSet(DocumentSet docSet)
        {
            docSet.IsGlobal = IsGlobal;
            BindDocumentSets(DbScannerHelper.UpdateDocumentSet(docSet));
        }

        /// <summary>
        /// Double-clicking a document opens it for editing, and changing the set rebinds the
        /// documents. Close has DialogResult Cancel, so it ends the dialog without a handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.lstSets = new ListBox();
            this.lstDocuments = new ListBox();
            this.btnAddSet = new Button();
            this.btnDeleteSet = new Button();
            this.btnImport = new Button();
            this.btnAddDocument = new Button();
            this.btnEditDocument = new Button();
            this.btnDeleteDocument = new Button();
            this.btnClose = new Button();
            this.SuspendLayout();
            this.lstSets.Location = new Point(12, 12);
            this.lstSets.Size = new Size(220, 250);
            this.lstSets.SelectedIndexChanged += delegate { BindDocuments(); };
            this.lstDocuments.Location = new Point(244, 12);
            this.lstDocuments.Size = new Size(340, 250);
            this.lstDocuments.DoubleClick += new EventHandler(this.btnEditDocument_Click);
            Button[] setButtons = { this.btnAddSet, this.btnDeleteSet, this.btnImport };
            string[] setCaptions = { "Add", "Delete", "Import" };
            EventHandler[] setHandlers = { this.btnAddSet_Click, this.btnDeleteSet_Click, this.btnImport_Click };
            for (int i = 0; i < setButtons.Length; i++)
            {
                setButtons[i].Text = setCaptions[i];
                setButtons[i].Location = new Point(12 + i * 75, 270);
                setButtons[i].Size = new Size(70, 23);
                setButtons[i].Click += setHandlers[i];
            }
            Button[] documentButtons = { this.btnAddDocument, this.btnEditDocument, this.btnDeleteDocument };
            string[] documentCaptions = { "Add", "Edit", "Delete" };
            EventHandler[] documentHandlers = { this.btnAddDocument_Click, this.btnEditDocument_Click, this.btnDeleteDocument_Click };
            for (int i = 0; i < documentButtons.Length; i++)
            {
                documentButtons[i].Text = documentCaptions[i];
                documentButtons[i].Location = new Point(244 + i * 75, 270);
                documentButtons[i].Size = new Size(70, 23);
                documentButtons[i].Click += documentHandlers[i];
            }
            this.btnClose.Text = "Close";
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(509, 306);
            this.CancelButton = this.btnClose;
            this.Controls.AddRange(new Control[] { this.lstSets, this.lstDocuments, this.btnAddSet, this.btnDeleteSet, this.btnImport,
                this.btnAddDocument, this.btnEditDocument, this.btnDeleteDocument, this.btnClose });
            this.ClientSize = new Size(596, 341);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "frmDocumentSets";
            this.Text = "Document Sets";
            this.Load += new EventHandler(this.frmDocumentSets_Load);
            this.ResumeLayout(false);
        }
    }
}
