/*
 * Shows the document sets from the global list whose names do not already appear in the local
 * list, each with a Select checkbox, and imports the checked ones. Loading fills the three lists
 * and binds a DataTable whose columns match the designer's grid columns. OK imports the checked
 * sets, raises OnReloadDocumentSet with the local list that the import returns, and closes the
 * form.
 */
using System;
using System.Data;
using System.Windows.Forms;
using COA.Globalization;
using COA.Infrastructure.Common.MessageBoxEx;
using DbScanner.BusinessEntities;
using DbScanner.Helpers;

namespace DbScanner
{
    public partial class frmImportDocumentSet : BaseForm
	{
		#region Member variables

	    /// <summary>
	    /// The import candidates; selected rows are looked up here by ID.
	    /// </summary>
	    private DocumentSets m_DocumentSetsList;
        /// <summary>
        /// Replaced by the result of the import and then passed to OnReloadDocumentSet.
        /// </summary>
        private DocumentSets m_LocalList;
        private DocumentSets m_GlobalList;

		#endregion

        public event ReloadDocumentSets OnReloadDocumentSet;

		#region Construction and Destruction
		 public frmImportDocumentSet()
	    {
	        InitializeComponent();
	        UIFactory.Instance.AddForm(this);
	    }

	    
		#endregion

		#region Private methods
        private void frmImportScanProfiles_Load(Object sender, System.EventArgs e)
        {
            BuildGlobalDocumentSet();
            
        }
         private void BuildGlobalDocumentSet()
	    {
            m_GlobalList = DbScannerHelper.LoadDocumentSets(true);
            m_LocalList = DbScannerHelper.LoadDocumentSets(false);
            
            m_DocumentSetsList = new DocumentSets();
            // Matching is by name, not ID: a global set whose name already exists locally is left
            // out even if its ID differs.
            foreach (DocumentSet doc in m_GlobalList)
            {
                if (m_LocalList.GetByName(doc.DocumentSetName) == null)
                {
                    m_DocumentSetsList.Add(doc);
                }
            }
            BindDocumentSetData(m_DocumentSetsList);
	      
	    }
        private void BindDocumentSetData(DocumentSets docSetList)
        {
            DataTable dataTable = new DataTable("DocumentSet");
            dataTable.Columns.Add("DocSetName", typeof(string));
            dataTable.Columns.Add("Select", typeof(bool));
            dataTable.Columns.Add("DocumentSetId", typeof(string));
            DataRow newRow;
            foreach (DocumentSet docSet in docSetList)
            {
                 newRow = dataTable.NewRow();
                newRow["DocSetName"] = docSet.DocumentSetName;
                // Every row starts unchecked, so the Boolean casts in the OK and import code
                // always find a value.
                newRow["Select"] = false;
                newRow["DocumentSetId"] = docSet.DocumentSetId;
                dataTable.Rows.Add(newRow);
            }
            gvDocumentSet.DataSource = dataTable;
            // Clicking a name selects the row rather than editing it, so only the Select column
            // can be changed.
            gvDocumentSet.DisplayLayout.Bands[0].Columns["DocSetName"].CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
         
        }
		#endregion

		#region Event handler
	    private void btnOK_Click(object sender, System.EventArgs e)
	    {
			bool isSelected=false;
			foreach (Infragistics.Win.UltraWinGrid.UltraGridRow row in gvDocumentSet.Rows)
			{
				if ((Boolean)row.Cells["Select"].Value == true)
				{
					isSelected = true;
				}
			}
			// With nothing checked the dialog stays open and shows no message.
			if(!isSelected)
			{
				return;
			}
	        if(MessageBoxEx.ShowYesNoConfirmation(MessageFactory.GetString("Msg_Confirm_Import_DocumentSet")) == DialogResult.Yes)
            {
                ImportDocumentSets();
                
                if(m_LocalList != null)
                {
                    OnReloadDocumentSet(m_LocalList);
                }
                this.Close();
            }
	    }
        

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

	    private void ImportDocumentSets()
	    {
            DocumentSets selectedDocList = new DocumentSets();
            // Checked IDs not found in the candidate list are skipped.
            foreach (Infragistics.Win.UltraWinGrid.UltraGridRow row in gvDocumentSet.Rows)
            {
                if ((Boolean)row.Cells["Select"].Value == true)
                {
                    string docSetId = row.Cells["DocumentSetId"].Value.ToString();
                    DocumentSet docSet = m_DocumentSetsList.GetByID(docSetId);
                    if(docSet != null)
                    {
                        selectedDocList.Add(docSet);
                    }
                    
                }
                
            }

            m_LocalList = DbScannerHelper.ImportDocumentSets(selectedDocList);
        }
		#endregion

		
	}
}
