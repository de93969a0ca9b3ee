/*
 * Lets the user create, edit, view or copy a scan profile, which holds scanner defaults,
 * processing options and per-field settings for one destination, and then saves it and passes the
 * updated profile list to subscribers. When the form is shown it fills the option lists, then
 * either copies a stored profile into the controls, with the change handlers muted by
 * m_loadingEdit, or starts a blank profile. Picking a destination type fills the destination
 * combo, and picking a combo entry rebuilds a DataSet-bound grid. In that grid a hidden DestField
 * column carries the DestinationField object that each row edits, and document sets appear as a
 * two-band parent/child grid. Grid edits are copied into those objects as cells update and again
 * on OK. OK then checks the date defaults, copies every control into m_ScanProfile, checks
 * required values and name uniqueness, and saves.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTabControl;

using DbScanner.Helpers;
using DbScanner.BusinessEntities;
using SyriRia;
using COA.Infrastructure.Common.MessageBoxEx;
using COA.Globalization;
using DBQuery.BusinessEntity;
using Infragistics.Win.UltraWinSchedule;

namespace DbScanner
{
    public partial class frmScanProfileDetails : BaseForm
    {        
        
        /// <summary>
        /// Value list for the grid's InputType column. The data values are "text", "date",
        /// "DropdownCombo" and "DropdownList", and the display texts come from MessageFactory; the
        /// grid handlers compare a cell's displayed text, not its data value.
        /// </summary>
        private ValueList m_InputTypeList;
        /// <summary>
        /// Index of the grid band that holds field rows: 0 when fields form a flat list, and 1 for
        /// document sets, where band 0 lists the documents and band 1 their fields. It must be set
        /// before the grid is rebound, because InitializeLayout, AfterRowActivate and
        /// FormatGridView all index Bands with it.
        /// </summary>
        private int band = 0;
        /// <summary>
        /// Working list of destination tables whose DestinationField objects the grid rows point to
        /// through DestField. The builders replace it, grid edits are written into its fields, and
        /// ParseScanProfileDestination hands it to the profile as Tables on save.
        /// </summary>
        private List<DestinationTable> temp_tables;
        /// <summary>
        /// Profile shown by the form. A new instance replaces it for new profiles, and
        /// FormatGridView and ParseScanProfileData write into it.
        /// </summary>
        private ScanProfile m_ScanProfile;
        /// <summary>
        /// Field belonging to the active grid row. AfterRowActivate sets it, AfterCellUpdate and
        /// btnBrowse_Click read it, and FillFieldsFromGrid overwrites it while walking the rows.
        /// </summary>
        private DestinationField m_selectedField;
        private DestinationTable m_selectedTable;

        /// <summary>
        /// True while LoadEditMode pushes saved values into controls. Assigning optDestination and
        /// cboDetination there raises their change events, and without this flag those handlers
        /// would rebuild the grid from fresh defaults and discard the profile's saved field
        /// settings.
        /// </summary>
        private bool m_loadingEdit = false;

        /// <summary>
        /// Document sets loaded by LoadDocumentSet; BuildDocumentSet(string) looks the chosen id up
        /// here, and with no list loaded it builds nothing.
        /// </summary>
        private DocumentSets m_DocSetList;
        public ScanProfile Profile
        {
            set { m_ScanProfile = value; }
            get { return m_ScanProfile; }
        }

        /// <summary>
        /// Mode string compared against "Edit", "View", "Copy" and "Addnew". The Shown handler
        /// treats any other value like a new profile, and ParseScanProfileData turns "Copy" into
        /// "Addnew".
        /// </summary>
        public string EditMode
        {
            get;
            set;
        }

        /// <summary>
        /// Chooses the scope used to load profiles and document sets, and is copied onto a new
        /// profile in ParseScanProfileData.
        /// </summary>
        public bool IsGlobal
        {
            get; set;
        }

        /// <summary>
        /// Raised by btnOK_Click with the collection returned by the save call.
        /// </summary>
        public event ReloadScanProfiles OnReloadScanProfiles;

        /// <summary>
        /// Field table currently bound to the grid. Each Build...Table method replaces it, so a
        /// builder must create it before adding rows.
        /// </summary>
        private DataTable dt = new DataTable();
 
        /// <summary>
        /// Parent table of document rows, used only in the document-set layout.
        /// </summary>
        private DataTable dtDocumentSet = new DataTable();

        /// <summary>
        /// DataSet bound to the grid; every builder replaces it.
        /// </summary>
        private DataSet ds = new DataSet();

        public frmScanProfileDetails()
        {
            // The designer code must run first so the controls exist when the form is passed to
            // UIFactory on the next line.
            InitializeComponent();
            COA.Globalization.UIFactory.Instance.AddForm(this);
        }

        /// <summary>
        /// Same setup sequence as the Shown handler, except that here only "Edit" and "View" load
        /// the stored profile.
        /// </summary>
        private void frmScanProfileDetails_Load(object sender, EventArgs e)
        {
            WaitCursorEnabled(true);
            InitScanSourceList();
            InitTagValidationType();
            InitInputType();
            // Index 1 is the DbCapture item in the designer's order, so this drops DbCapture when
            // it is not connected or not accessible. Later code finds items by DataValue because
            // positions shift after this removal.
            if (!DbScannerHelper.isConnectDbCapture || !DbScannerHelper.m_CanAccessDbCapture)
                optDestination.Items.RemoveAt(1);

            if (EditMode == "Edit" || EditMode == "View")
            {
                LoadEditMode();

                if (EditMode == "View")
                    btnOK.Enabled = false;
                else
                    btnOK.Enabled = true;
            }
            else
            {
                // A new profile starts with the first rotation item ("0"), the first tag
                // validation entry and the first destination checked. Checking the destination
                // raises ValueChanged, which loads that destination's list.
                m_ScanProfile = new ScanProfile();
                optScanRotation.CheckedItem = optScanRotation.Items[0];
                cboTagValidation.SelectedIndex = 0;
                optDestination.CheckedItem = optDestination.Items[0];
            }

            // The three barcode-dependent options are usable only while barcode lookup is on.
            // Unlike chkLookBarcode_CheckedChanged, this leaves their checked state alone, so
            // loaded values survive.
            if (chkLookBarcode.Checked == true)
            {
                chkDiscardBatchHeader.Enabled = true;
                chkDiscardDocumentHeader.Enabled = true;
                chkDetectUnknownBarcode.Enabled = true;
            }

            else
            {
                chkDiscardBatchHeader.Enabled = false;
                chkDiscardDocumentHeader.Enabled = false;
                chkDetectUnknownBarcode.Enabled = false;
            }
            WaitCursorEnabled(false);
        }
        
        /// <summary>
        /// Steps run in a fixed order. Date errors in the grid are checked first, then
        /// FillFieldsFromGrid copies every row into its DestinationField and ParseScanProfileData
        /// copies the controls into m_ScanProfile. Only then does ValidateData check the profile,
        /// because it compares m_ScanProfile's parsed name and id against stored profiles. Any
        /// failure shows a message or marks a control and leaves the form open.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            //if Ampersand present, raise the error message
            if (txtProfileName.Text.Contains('&'))
            {
                MessageBoxEx.ShowErrorMessage(MessageFactory.GetString("Msg_Err_Ampersand_not_allowed"), Application.ProductName);
                return;
            }

            // ValidateAllCell returns "" when no row carries a DefaultValue column error;
            // otherwise it returns a multi-line message naming each bad field.
            string temp = ValidateAllCell();
            if (temp != "")
            {
                MessageBoxEx.ShowErrorMessage(temp, Application.ProductName);
                return;
            }

            FillFieldsFromGrid();
            if (ParseScanProfileData() == false)
            {
                MessageBoxEx.ShowErrorMessage(MessageFactory.GetString("Msg_Err_Parse_ScanProfile"), Application.ProductName);
                return;
            }

            if (ValidateData() == false)
                return;

            // "Edit" updates the stored profile; every other mode, including a copy already
            // switched to "Addnew", adds one.
            ScanProfiles profiles = SaveScanProfile(m_ScanProfile);

            // Hands the saved collection to subscribers before closing.
            OnReloadScanProfiles(profiles);
            this.Close();
        }
     
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Handler for the "..." button placed in DefaultValue cells of dropdown fields. It opens
        /// frmComboList on the selected field's items and stores the edited list back on the field.
        /// It then writes the dialog's default value, or "" when none was chosen, into the active
        /// cell so the row shows it.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            frmComboList f = new frmComboList();
            if (m_selectedField != null)
            {
                if (m_selectedField.ItemList != null)
                {
                    f.ItemList = m_selectedField.ItemList;
                }
                else
                    f.ItemList = new List<DropdownItem>();
            }
            f.ShowDialog(this);
            m_selectedField.ItemList = f.ItemList;

            if (gvwTableDetail.ActiveCell != null)
            {
                if (f.DefaultValue == null)
                    gvwTableDetail.ActiveCell.Editor.Value = "";
                else
                    gvwTableDetail.ActiveCell.Editor.Value = f.DefaultValue.Value;
            }
        }

        /// <summary>
        /// Wired to both Click and ValueChanged of the destination option set. It clears the grid
        /// and sets band before loading. Indeterminate builds its fixed field grid at once; for the
        /// other types only the combo is filled, and the grid waits for a combo selection.
        /// </summary>
        private void optDestination_ValueChanged(object sender, EventArgs e)
        {
            if (m_loadingEdit == true)
                return;

            gvwTableDetail.DataSource = null;

            switch (optDestination.Value.ToString())
            {
                case "DbArchive":
                    band = 0;
                    LoadDestinationTable(DestinationType.DbArchive);
                    break;
                case "DbCapture":
                    band = 0;
                    LoadDestinationTable(DestinationType.DbCapture);
                    break;
                case "Indeterminate":
                    band = 0;
                    LoadDestinationTable(DestinationType.Indeterminate);
                    break;
                case "DocumentSet":
                    band = 1;
                    LoadDestinationTable(DestinationType.DocumentSet);
                    break;
            }
        }

        /// <summary>
        /// Runs while an InputType cell is edited and swaps the DefaultValue cell's editor to suit
        /// the new type. Text gets a combo listing the ## placeholder tokens, Date only re-runs the
        /// date check, and the two dropdown types get a text box with a "..." button wired to
        /// btnBrowse_Click. Each Text change creates a new hidden UltraDropDown and adds it to the
        /// form's Controls.
        /// </summary>
        private void gvwTableDetail_CellChange(object sender, CellEventArgs e)
        {
            DataRow dr = (e.Cell.Row.ListObject as DataRowView).Row;
            if ("InputType".Equals(e.Cell.Column.Key))
            {
                if (e.Cell.Row.Cells["InputType"].Text == "Text")
                {
                    DefaultEditorOwnerSettings ownSettings = new DefaultEditorOwnerSettings();
                    UltraDropDown cb = new UltraDropDown();
                    cb.Visible = false;
                    cb.DataSource = new string[] { "##DATE##", "##DATEEXT1##", "##TIME##", "##USER##", "##BATCHNAME##", "##ENV##", "##FILENAME##","##FULLFILENAME##" };
                    this.Controls.Add(cb);
                    ownSettings.ValueList = cb;
                    ownSettings.DataType = typeof(Int32);
                    EditorWithCombo ownEditor = new EditorWithCombo(new DefaultEditorOwner(ownSettings));
                    e.Cell.Row.Cells["DefaultValue"].Editor = ownEditor;                    
                }
                else if (e.Cell.Row.Cells["InputType"].Text == "Date")
                {
                    CheckValidateCell(gvwTableDetail.ActiveRow);
                    
                }
                else if (e.Cell.Row.Cells["InputType"].Text == MessageFactory.GetString("DropdownList") ||
                    e.Cell.Row.Cells["InputType"].Text == MessageFactory.GetString("DropdownCombo"))
                {
                    DefaultEditorOwnerSettings ownSettings = new DefaultEditorOwnerSettings();                   
                    ownSettings.DataType = typeof(string);

                    EditorWithText ownEditor = new EditorWithText(new DefaultEditorOwner(ownSettings));
                    EditorButton btn = new EditorButton() { Text = "..." };
                    btn.Click += new EditorButtonEventHandler(this.btnBrowse_Click);
                    ownEditor.ButtonsRight.Add(btn);
                    // The text box is disabled, so the value is changed only through the dialog
                    // opened by the button.
                    ownEditor.TextBox.Enabled = false;

                    e.Cell.Row.Cells["DefaultValue"].Editor = ownEditor;

                    // With no field resolved for the active row nothing more is done; a field with
                    // no item list yet shows "(Collection)" as its default value.
                    if (m_selectedField == null)
                        return;
                    if (m_selectedField.ItemList == null)
                    {
                        e.Cell.Row.Cells["DefaultValue"].Value = "(Collection)";
                    }
                }
            }
            
        }

        /// <summary>
        /// Runs for each grid row as it is bound and gives its DefaultValue cell the editor that
        /// matches its InputType. The choices are those of CellChange, except that Date rows here
        /// also get the token combo. It then flags invalid date defaults.
        /// </summary>
        private void gvwTableDetail_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            // Document-set parent rows have only the TableName cell, so rows with fewer than three
            // cells have no field settings to format or check.
            if (e.Row.Cells.Count < 3)
                return;

            if (e.Row.Cells["InputType"].Text == "Text" || e.Row.Cells["InputType"].Text == "Date")
            {
                DefaultEditorOwnerSettings ownSettings = new DefaultEditorOwnerSettings();
                UltraDropDown cb = new UltraDropDown();
                cb.Visible = false;
                cb.DataSource = new string[] { "##DATE##", "##DATEEXT1##", "##TIME##", "##USER##", "##BATCHNAME##", "##ENV##", "##FILENAME##","##FULLFILENAME##" };
                this.Controls.Add(cb);
                ownSettings.ValueList = cb;
                ownSettings.DataType = typeof(Int32);
                EditorWithCombo ownEditor = new EditorWithCombo(new DefaultEditorOwner(ownSettings));
                e.Row.Cells["DefaultValue"].Editor = ownEditor;                
            }
            else if (e.Row.Cells["InputType"].Text == MessageFactory.GetString("DropdownList") ||
                    e.Row.Cells["InputType"].Text == MessageFactory.GetString("DropdownCombo"))
            {
                DefaultEditorOwnerSettings ownSettings = new DefaultEditorOwnerSettings();                
                ownSettings.DataType = typeof(string);
                
                EditorWithText ownEditor = new EditorWithText(new DefaultEditorOwner(ownSettings));
                ownEditor.TextBox.ReadOnly = true;
                EditorButton btn = new EditorButton() { Text = "..." };
                btn.Click += new EditorButtonEventHandler(this.btnBrowse_Click);
                ownEditor.ButtonsRight.Add(btn);
                ownEditor.TextBox.Enabled = false;

                e.Row.Cells["DefaultValue"].Editor = ownEditor;
            }

            CheckValidateCell(e.Row);
        }

        /// <summary>
        /// Rebuilds the field grid for the chosen combo entry. Depending on the destination, the
        /// entry's DataValue is a document type name, a capture profile name or a document set id.
        /// Indeterminate has no case because its combo is hidden, and nothing runs while
        /// LoadEditMode is filling the controls.
        /// </summary>
        private void cboDetination_SelectionChanged(object sender, EventArgs e)
        {
            if (m_loadingEdit == true)
                return;
            if (optDestination.CheckedItem == null)
                return;

            string tableName = cboDetination.SelectedItem.DataValue.ToString();
            
            switch (optDestination.Value.ToString())
            {
                case "DbArchive":
                    band = 0;
                    BuildDbArchive(tableName);
                    break;
                case "DbCapture":
                    band = 0;
                    BuildDbCapture(tableName);
                    break;
                case "DocumentSet":
                    band = 1;
                    BuildDocumentSet(tableName);
                    break;
            }
        }

        /// <summary>
        /// Only picks an INI path; ValidateData checks that the file exists when OK is pressed.
        /// </summary>
        private void btnLoadScanProperties_Click(object sender, EventArgs e)
        {
            OpenFileDialog fd = new OpenFileDialog();
            fd.Filter = "INI files (*.ini)|*.ini";
            DialogResult r = fd.ShowDialog();
            if (r == System.Windows.Forms.DialogResult.OK)
            {
                txtScanProfileProperties.Text = fd.FileName;
            }
        }

        /// <summary>
        /// Only rows in the field band resolve to a field; activating a document row in band 0 of
        /// the document-set layout leaves m_selectedField unchanged.
        /// </summary>
        private void gvwTableDetail_AfterRowActivate(object sender, EventArgs e)
        {
            if (gvwTableDetail.ActiveRow != null && gvwTableDetail.ActiveRow.Band.Index == band)
            {
                DataRow row = (gvwTableDetail.ActiveRow.ListObject as DataRowView).Row;
                m_selectedField = GetSelectedField(row);
            }
        }

        /// <summary>
        /// Copies the whole edited row, not only the updated cell, back into the field chosen when
        /// the row was activated. InputType's display text is mapped back to FieldInputType through
        /// the same MessageFactory strings used by the value list, and an unmatched text leaves
        /// InputType as it was. Boolean cells are unboxed directly.
        /// </summary>
        private void gvwTableDetail_AfterCellUpdate(object sender, CellEventArgs e)
        {            
            if (m_selectedField != null)
            {
                string inputType = e.Cell.Row.Cells["InputType"].Text.ToString();
                if (inputType == MessageFactory.GetString("Text"))
                    m_selectedField.InputType = FieldInputType.Text;
                else if (inputType == MessageFactory.GetString("Date"))
                    m_selectedField.InputType = FieldInputType.Date;
                else if (inputType == MessageFactory.GetString("DropdownCombo"))
                    m_selectedField.InputType = FieldInputType.DropdownCombo;
                else if (inputType == MessageFactory.GetString("DropdownList"))
                    m_selectedField.InputType = FieldInputType.DropdownList;

                m_selectedField.DefaultValue = e.Cell.Row.Cells["DefaultValue"].Text;
                m_selectedField.BatchHeader = (bool)e.Cell.Row.Cells["BatchHeader"].Value;
                m_selectedField.DocumentHeader = (bool)e.Cell.Row.Cells["DocumentHeader"].Value;
                m_selectedField.DisableOnViewScreen = (bool)e.Cell.Row.Cells["DisableOnViewScreen"].Value;
                m_selectedField.DataPropagation = (bool)e.Cell.Row.Cells["DataPropagation"].Value;
                m_selectedField.Hide = (bool)e.Cell.Row.Cells["Hide"].Value;
                // DbCapture tables have no PassedServerForLookup column, so that value is read
                // only for the other destinations.
                if ((optDestination.Value.ToString() == "DbArchive") || (optDestination.Value.ToString() == "Indeterminate") || (optDestination.Value.ToString() == "DocumentSet"))
                    m_selectedField.PassedServerLookup = (bool)e.Cell.Row.Cells["PassedServerForLookup"].Value;
            }            
        }

        /// <summary>
        /// Finds the field for a grid row from its TableName and Name cells. Any failure, such as a
        /// missing cell or no matching table, is swallowed and gives null.
        /// </summary>
        private DestinationField GetSelectedField(UltraGridRow row)
        {
            try
            {
                String tableName = row.Cells["TableName"].Text;
                m_selectedTable = temp_tables.Find(item => item.TableName == tableName);

                return m_selectedTable.Fields.Find(item => item.DisplayName == row.Cells["Name"].Text);
            }
            catch
            {                
            }
            return null;
        }

        /// <summary>
        /// Same row-to-field copy as AfterCellUpdate, but for any row and field passed in. The
        /// parameter hides the m_selectedField member, so only the passed field changes. It returns
        /// false and writes nothing when the field is null.
        /// </summary>
        private bool UpdateField(UltraGridRow ugr, DestinationField m_selectedField)
        {
            if (m_selectedField != null)
            {
                string inputType = ugr.Cells["InputType"].Text.ToString();
                if (inputType == MessageFactory.GetString("Text"))
                    m_selectedField.InputType = FieldInputType.Text;
                else if (inputType == MessageFactory.GetString("Date"))
                    m_selectedField.InputType = FieldInputType.Date;
                else if (inputType == MessageFactory.GetString("DropdownCombo"))
                    m_selectedField.InputType = FieldInputType.DropdownCombo;
                else if (inputType == MessageFactory.GetString("DropdownList"))
                    m_selectedField.InputType = FieldInputType.DropdownList;

                m_selectedField.DefaultValue = ugr.Cells["DefaultValue"].Text;
                m_selectedField.BatchHeader = (bool)ugr.Cells["BatchHeader"].Value;
                m_selectedField.DocumentHeader = (bool)ugr.Cells["DocumentHeader"].Value;
                m_selectedField.DisableOnViewScreen = (bool)ugr.Cells["DisableOnViewScreen"].Value;
                m_selectedField.DataPropagation = (bool)ugr.Cells["DataPropagation"].Value;
                m_selectedField.Hide = (bool)ugr.Cells["Hide"].Value;
                if ((optDestination.Value.ToString() == "DbArchive") || (optDestination.Value.ToString() == "Indeterminate") || (optDestination.Value.ToString() == "DocumentSet"))
                    m_selectedField.PassedServerLookup = (bool)ugr.Cells["PassedServerForLookup"].Value;
                
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes every grid row into its DestinationField before parsing, so the saved tables hold
        /// the grid's final values. Flat rows have more than two cells and carry their own
        /// DestField; rows with two or fewer are document-set parents, so their child-band rows are
        /// updated instead. It always returns true.
        /// </summary>
        private bool FillFieldsFromGrid()
        {           
            for (int i = 0; i < gvwTableDetail.Rows.Count; i++)
            {
                UltraGridRow ugr = gvwTableDetail.Rows[i];
                if (ugr.IsDataRow)
                {                    
                    if (ugr.Cells.Count > 2)
                    {                        
                        // DestField holds the object the row was built with, which is also in
                        // temp_tables, so the update reaches the list that is saved.
                        m_selectedField = (DestinationField)ugr.Cells["DestField"].Value;
                        UpdateField(ugr, m_selectedField);
                    }
                    else
                    {
                        foreach (UltraGridChildBand child in ugr.ChildBands)
                        {
                            foreach (UltraGridRow childRow in child.Rows)
                            {
                                UpdateField(childRow, (DestinationField)childRow.Cells["DestField"].Value);
                            }
                        }
                    }
                }
            }
            return true;
        }
        
        /// <summary>
        /// Turning barcode lookup off also unchecks the dependent options, so they can't be saved
        /// checked while disabled.
        /// </summary>
        private void chkLookBarcode_CheckedChanged(object sender, EventArgs e)
        {
            if (chkLookBarcode.Checked == true)
            {
                chkDiscardBatchHeader.Enabled = true;
                chkDiscardDocumentHeader.Enabled = true;
                chkDetectUnknownBarcode.Enabled = true;
            }

            else
            {
                chkDiscardBatchHeader.Checked = false;
                chkDiscardBatchHeader.Enabled = false;
                chkDiscardDocumentHeader.Checked = false;
                chkDiscardDocumentHeader.Enabled = false;
                chkDetectUnknownBarcode.Checked = false;
                chkDetectUnknownBarcode.Enabled = false;
            }
        }

        /// <summary>
        /// Rebuilds the two-level document-set grid from saved tables when a profile is loaded.
        /// Each table becomes a parent row named by its DisplayName, and each of its fields becomes
        /// a child row pointing at the same DestinationField, so edits reach the saved objects.
        /// </summary>
        private void BuildDocumentSet(List<DestinationTable> tableList)
        {
            BuildDocumentSetTable();

            ds = new DataSet();

            dtDocumentSet = new DataTable("DocumentSet");
            dtDocumentSet.Columns.Add("TableName", System.Type.GetType("System.String"));
            DataRow newRow;
            foreach (DestinationTable table in tableList)
            {                
                dtDocumentSet.Rows.Add(new object[] { table.DisplayName });

                foreach (DestinationField field in table.Fields)
                {
                    newRow = dt.NewRow();
                    newRow["DestField"] = field;
                    newRow["TableName"] = table.DisplayName;
                    // Display names are stored HTML-encoded; decoding here shows a stored "A &amp;
                    // B" as "A & B".
                    newRow["Name"] = HttpUtility.HtmlDecode(field.DisplayName);
                    newRow["InputType"] = field.InputType;
                    newRow["DefaultValue"] = field.DefaultValue;
                    newRow["BatchHeader"] = field.BatchHeader;
                    newRow["DocumentHeader"] = field.DocumentHeader;
                    newRow["PassedServerForLookup"] = field.PassedServerLookup;
                    newRow["DisableOnViewScreen"] = field.DisableOnViewScreen;
                    newRow["DataPropagation"] = field.DataPropagation;
                    newRow["Hide"] = field.Hide;
                    
                    dt.Rows.Add(newRow);             
                }              
            }

            ds.Tables.Add(dtDocumentSet);
            ds.Tables.Add(dt);
            // Links parent and child rows by TableName without creating constraints.
            // SetDataBinding with an empty member then shows DocumentSet as band 0 and the related
            // Document rows as band 1.
            ds.Relations.Add("DocumentSet_Document", ds.Tables["DocumentSet"].Columns["TableName"], ds.Tables["Document"].Columns["TableName"], false);

            gvwTableDetail.SetDataBinding(ds, "");
            // Band 0 shows only the document name, with no headers, and a click selects the whole
            // row. In band 1 TableName and DestField are hidden because the parent row already
            // names the document.
            gvwTableDetail.DisplayLayout.Bands[0].ColHeadersVisible = false;
            gvwTableDetail.DisplayLayout.Bands[0].Columns["TableName"].Hidden = false;
            gvwTableDetail.DisplayLayout.Bands[0].Columns["TableName"].PerformAutoResize();
            gvwTableDetail.DisplayLayout.Bands[0].Override.CellClickAction = CellClickAction.RowSelect;
            gvwTableDetail.DisplayLayout.Bands[band].Columns["TableName"].Hidden = true;
            gvwTableDetail.DisplayLayout.Bands[band].Columns["DestField"].Hidden = true;
            FormatGridView(DestinationType.DocumentSet);
        }

        /// <summary>
        /// Builds the document-set grid for a newly chosen set from current definitions. Each
        /// document gets a parent row, and each of its fields that is not hidden gets a child row
        /// with default settings and a new DestinationField; field type 10 becomes Date and every
        /// other type Text. temp_tables is replaced with one table per document.
        /// </summary>
        private void BuildDocumentSet(string docSetID)
        {
            BuildDocumentSetTable();

            ds = new DataSet();
            temp_tables = new List<DestinationTable>();
            dtDocumentSet = new DataTable("DocumentSet");            
            dtDocumentSet.Columns.Add("TableName", System.Type.GetType("System.String"));

            DocumentSet docSet = null;
            if (m_DocSetList != null)
            {
                docSet = m_DocSetList.GetByID(docSetID);
            }

            // An unknown id, or no loaded list, stops before binding, so the grid is not rebound.
            if (docSet == null)
                return;

            foreach (DocumentSetDetail doc in docSet.Documents)
            {
                dtDocumentSet.Rows.Add(new object[] { doc.Name });
                String docType = doc.Destination;
                DocumentType docDef = DbScannerHelper.BuildDocumentTypeField(docType);
                // A document whose type can't be built ends the whole method before the data set
                // is bound.
                if (docDef == null)
                    return;

                m_selectedTable = new DestinationTable();
                m_selectedTable.TableName = doc.Id;
                m_selectedTable.DisplayName = doc.Name;
                m_selectedTable.Fields = new List<DestinationField>();

                foreach (DBQuery.BusinessEntity.Field f in docDef.Fields)
                {
                    if (!f.IsHidden)
                    {
                        DataRow row = dt.NewRow();
                        row["TableName"] = doc.Name;
                        row["Name"] = f.FieldDisplayName;
                        if (f.FieldType == 10)
                        {
                            row["InputType"] = "Date";
                        }
                        else
                        {
                            row["InputType"] = "Text";
                        }

                        
                        row["DefaultValue"] = "";
                        row["BatchHeader"] = false;
                        row["DocumentHeader"] = false;
                        row["PassedServerForLookup"] = false;
                        row["DisableOnViewScreen"] = false;
                        row["DataPropagation"] = false;
                        row["Hide"] = false;

                        DestinationField field = new DestinationField();
                        field.FieldName = f.FieldName;
                        // The field keeps an HTML-encoded display name, while the grid row keeps
                        // the plain text.
                        field.DisplayName = HttpUtility.HtmlEncode(f.FieldDisplayName);
                        if (f.FieldType == 10)
                        {
                            field.InputType = FieldInputType.Date;
                        }
                        else
                        {
                            field.InputType = FieldInputType.Text;
                        }
                        
                        field.DefaultValue = "";
                        field.BatchHeader = false;
                        field.DocumentHeader = false;
                        field.PassedServerLookup = false;
                        field.DisableOnViewScreen = false;
                        field.DataPropagation = false;
                        field.Hide = false;

                        row["DestField"] = field;
                        
                        dt.Rows.Add(row);
                        m_selectedTable.Fields.Add(field);
                    }
                }
                temp_tables.Add(m_selectedTable);
            }

            ds.Tables.Add(dtDocumentSet);
            ds.Tables.Add(dt);
            ds.Relations.Add("DocumentSet_Document", ds.Tables["DocumentSet"].Columns["TableName"], ds.Tables["Document"].Columns["TableName"], false);

            gvwTableDetail.SetDataBinding(ds, "");
            gvwTableDetail.DisplayLayout.Bands[0].ColHeadersVisible = false;
            gvwTableDetail.DisplayLayout.Bands[0].Columns["TableName"].Hidden = false;
            gvwTableDetail.DisplayLayout.Bands[0].Columns["TableName"].PerformAutoResize();
            gvwTableDetail.DisplayLayout.Bands[0].Override.CellClickAction = CellClickAction.RowSelect;
            gvwTableDetail.DisplayLayout.Bands[band].Columns["TableName"].Hidden = true;
            FormatGridView(DestinationType.DocumentSet);
        }

        /// <summary>
        /// Creates the child table with the field columns plus TableName. The relation in the
        /// BuildDocumentSet methods looks it up by the name "Document". This method also replaces
        /// ds.
        /// </summary>
        private DataTable BuildDocumentSetTable()
        {
            ds = new DataSet();
            dt = new DataTable("Document");
            dt.Columns.Add("DestField", typeof(DestinationField));
            dt.Columns.Add("TableName", System.Type.GetType("System.String"));
            dt.Columns.Add("Name", System.Type.GetType("System.String"));
            dt.Columns.Add("InputType", System.Type.GetType("System.String"));
            dt.Columns.Add("DefaultValue", System.Type.GetType("System.String"));
            dt.Columns.Add("BatchHeader", System.Type.GetType("System.Boolean"));
            dt.Columns.Add("DocumentHeader", System.Type.GetType("System.Boolean"));
            dt.Columns.Add("PassedServerForLookup", System.Type.GetType("System.Boolean"));
            dt.Columns.Add("DisableOnViewScreen", System.Type.GetType("System.Boolean"));
            dt.Columns.Add("Hide", System.Type.GetType("System.Boolean"));
            dt.Columns.Add("DataPropagation", System.Type.GetType("System.Boolean"));

            return dt;
        }

        /// <summary>
        /// Lists document sets for the current IsGlobal scope, with the set id as each item's value
        /// and the decoded set name as its text.
        /// </summary>
        private void LoadDocumentSet()
        {
            cboDetination.Items.Clear();
            m_DocSetList = DbScannerHelper.LoadDocumentSets(IsGlobal);
            foreach (DocumentSet docSet in m_DocSetList)
            {
                cboDetination.Items.Add(docSet.DocumentSetId, HttpUtility.HtmlDecode(docSet.DocumentSetName));
            }
            this.cboDetination.DropDownStyle = DropDownStyle.DropDownList;
        }

        /// <summary>
        /// Finds the option item for a destination by DataValue rather than by fixed position,
        /// since the DbCapture item may have been removed; it returns -1 when no item matches.
        /// Every enum value other than the first three maps to "DocumentSet".
        /// </summary>
        private int GetDestinationUIIndex(DestinationType dt)
        {
            String destType = "";
            switch (dt)
            {
                case DestinationType.DbArchive:
                    destType = "DbArchive"; break;
                case DestinationType.DbCapture:
                    destType = "DbCapture"; break;
                case DestinationType.Indeterminate:
                    destType = "Indeterminate"; break;
                default:
                    destType = "DocumentSet"; break;
            }

            for (int i = 0; i < optDestination.Items.Count; i++)
            {
                if (optDestination.Items[i].DataValue.ToString() == destType)
                    return i;
            }

            return -1;
        }

        /// <summary>
        /// Loads a stored profile into the controls and rebuilds the grid from the profile's own
        /// Tables rather than from current definitions, so saved per-field settings appear.
        /// m_loadingEdit stays true throughout so the change handlers fired by these assignments
        /// don't rebuild the grid. Any exception ends the loading silently, and the flag is still
        /// reset afterwards.
        /// </summary>
        private void LoadEditMode()
        {
            if (m_ScanProfile == null)
                return;
            try
            {
                m_loadingEdit = true;
                txtProfileName.Text = m_ScanProfile.ProfileName;
                chkToolbarOneClick.Checked = m_ScanProfile.ToolbarOneClick;
                chkOnePagePerDoc.Checked = m_ScanProfile.OnePagePerDocument;
                if (!string.IsNullOrEmpty(m_ScanProfile.DefaultScanSource))
                    cboScanSource.Value = m_ScanProfile.DefaultScanSource;
                chkDuplexByDefault.Checked = m_ScanProfile.DuplexByDefault;
                chkDuplexInSingle.Checked = m_ScanProfile.DuplexSinglePage;
                // The rotation enum's numeric value serves as the option index, so value 2 checks
                // the "180" item.
                optScanRotation.CheckedItem = optScanRotation.Items[(Int32)m_ScanProfile.Rotation];
                txtScanProfileProperties.Text = m_ScanProfile.LoadIniFile;
                chkLookBarcode.Checked = m_ScanProfile.LookForBarcode;
                chkDiscardBatchHeader.Checked = m_ScanProfile.DiscardBatchHeader;
                chkDiscardDocumentHeader.Checked = m_ScanProfile.DiscardDocumentHeader;
                chkDetectUnknownBarcode.Checked = m_ScanProfile.DetectUnknowBarcode;
                chkReviewTags.Checked = m_ScanProfile.ReviewTagBeforeScan;
                chkPageCountChecking.Checked = m_ScanProfile.PageCountChecking;
                chkImageReview.Checked = m_ScanProfile.ImageReviewRequired;
                // The enum value serves as the index, so it must match the order in which
                // InitTagValidationType adds the items.
                cboTagValidation.SelectedIndex = (Int32)m_ScanProfile.TagValidation;
                chkDeferExport.Checked = m_ScanProfile.DeferredExport;
                chkAutoExport.Checked = m_ScanProfile.AutoExport;
                chkAutoLookup.Checked = m_ScanProfile.AutoLookup;
                chkSeparationOnBarcode.Checked = m_ScanProfile.SeparationBarcodeChange;
                // This assignment raises ValueChanged, which returns at once because m_loadingEdit
                // is set.
                optDestination.CheckedItem = optDestination.Items[GetDestinationUIIndex(m_ScanProfile.Destination)];

                String tableName = m_ScanProfile.SelectedTable;

                switch (m_ScanProfile.Destination)
                {
                    case DestinationType.DbArchive:
                        band = 0;
                        lblTable.Text = "Table";
                        lblTable.Visible = true;
                        cboDetination.Visible = true;
                        LoadDbArchiveTable();
                        // Selecting by value works only because the combo was just refilled with
                        // items whose DataValue can match SelectedTable.
                        cboDetination.Value = tableName;
                        temp_tables = m_ScanProfile.Tables;
                        // Only the first stored table is shown for flat destinations.
                        m_selectedTable = m_ScanProfile.Tables[0];
                        BuildDbArchive(m_ScanProfile.Tables[0]);
                        break;

                    case DestinationType.DbCapture:
                        band = 0;
                        lblTable.Text = "Profile";
                        lblTable.Visible = true;
                        cboDetination.Visible = true;
                        LoadDbCaptureProfile();
                        tableName = m_ScanProfile.SelectedTable;
                        cboDetination.Value = tableName;
                        temp_tables = m_ScanProfile.Tables;
                        m_selectedTable = m_ScanProfile.Tables[0];
                        BuildDbCapture(m_ScanProfile.Tables[0]);
                        break;

                    case DestinationType.Indeterminate:
                        band = 0;
                        lblTable.Visible = false;
                        cboDetination.Visible = false;
                        temp_tables = m_ScanProfile.Tables;
                        m_selectedTable = m_ScanProfile.Tables[0];
                        BuildIndeterminate(m_selectedTable);
                        break;
                    case DestinationType.DocumentSet:
                        band = 1;
                        lblTable.Text = "Document Set";
                        lblTable.Visible = true;
                        cboDetination.Visible = true;
                        LoadDocumentSet();
                        tableName = m_ScanProfile.SelectedTable;
                        cboDetination.Value = tableName;
                        temp_tables = m_ScanProfile.Tables;
                        m_selectedTable = temp_tables[0];
                        BuildDocumentSet(temp_tables);
                        break;
                }
            }
            catch
            {
            }
            m_loadingEdit = false;
        }

        /// <summary>
        /// Shows the combo labelled for the destination and fills it; Indeterminate hides the combo
        /// and builds its fixed grid directly.
        /// </summary>
        private void LoadDestinationTable(DestinationType destination)
        {
            switch (destination)
            {
                case DestinationType.DbArchive:
                    lblTable.Text = "Table";
                    lblTable.Visible = true;
                    cboDetination.Visible = true;
                    LoadDbArchiveTable();
                    break;
                case DestinationType.DbCapture:
                    lblTable.Text = "Profile";
                    lblTable.Visible = true;
                    cboDetination.Visible = true;
                    LoadDbCaptureProfile();
                    break;
                case DestinationType.Indeterminate:
                    lblTable.Visible = false;
                    cboDetination.Visible = false;
                    BuildIndeterminate();
                    break;
                case DestinationType.DocumentSet:
                    lblTable.Text = "Document Set";
                    lblTable.Visible = true;
                    cboDetination.Visible = true;
                    LoadDocumentSet();
                    break;
            }
        }

        /// <summary>
        /// Column layout shared by the DbArchive and Indeterminate grids; this replaces dt but not
        /// ds.
        /// </summary>
        private DataTable BuildDbArchiveTable()
        {
            dt = new DataTable("Destination");
            dt.Columns.Add("DestField", typeof(DestinationField));            
            dt.Columns.Add("Name", System.Type.GetType("System.String"));
            dt.Columns.Add("InputType", System.Type.GetType("System.String"));
            dt.Columns.Add("DefaultValue", System.Type.GetType("System.String"));
            dt.Columns.Add("BatchHeader", System.Type.GetType("System.Boolean"));
            dt.Columns.Add("DocumentHeader", System.Type.GetType("System.Boolean"));
            dt.Columns.Add("PassedServerForLookup", System.Type.GetType("System.Boolean"));
            dt.Columns.Add("DisableOnViewScreen", System.Type.GetType("System.Boolean"));
            dt.Columns.Add("Hide", System.Type.GetType("System.Boolean"));
            dt.Columns.Add("DataPropagation", System.Type.GetType("System.Boolean"));
              
            return dt;
        }

        /// <summary>
        /// Rebuilds a DbArchive grid from a saved table and is also used for Indeterminate. Each
        /// row holds the saved DestinationField, so edits update it.
        /// </summary>
        private void BuildDbArchive(DestinationTable table)
        {
            BuildDbArchiveTable();

            dt.TableName = table.TableName;

            foreach (DestinationField f in table.Fields)
            {
                DataRow row = dt.NewRow();
                row["DestField"] = f;
                row["Name"] = f.DisplayName;
                row["InputType"] = f.InputType;
                row["DefaultValue"] = f.DefaultValue;
                row["BatchHeader"] = f.BatchHeader;
                row["DocumentHeader"] = f.DocumentHeader;
                row["PassedServerForLookup"] = f.PassedServerLookup;
                row["DisableOnViewScreen"] = f.DisableOnViewScreen;
                row["DataPropagation"] = f.DataPropagation;
                row["Hide"] = f.Hide;
                dt.Rows.Add(row);
            }

            ds = new DataSet();
            ds.Tables.Add(dt);
            gvwTableDetail.DataSource = ds;

            FormatGridView(DestinationType.DbArchive);
        }

        /// <summary>
        /// Builds a DbArchive grid for a document type name from the session's definitions. Fields
        /// of type 12 are left out, type 10 becomes Date and the rest become Text. temp_tables is
        /// replaced by a single table, which stays nameless and empty when the document type is not
        /// found.
        /// </summary>
        private void BuildDbArchive(String doctype)
        {
            temp_tables = new List<DestinationTable>();
            DestinationTable exTable = new DestinationTable();
            exTable.Fields = new List<DestinationField>();
            temp_tables.Add(exTable);
            BuildDbArchiveTable();            

            DocumentType docType = DbScannerHelper.BuildDocumentTypeField(doctype);
            if (docType != null)
            {
                exTable.TableName = docType.DocumentTypeName;
                exTable.DisplayName = docType.DocumentTypeDisplay;
                foreach (DBQuery.BusinessEntity.Field f in docType.Fields)
                {
                    if (f.FieldType != 12)
                    {
                        DataRow row = dt.NewRow();
                        row["Name"] = f.FieldDisplayName;
                        if (f.FieldType == 10)
                        {
                            row["InputType"] = "Date";
                        }
                        else
                        {
                            row["InputType"] = "Text";
                        }
                        
                        row["DefaultValue"] = "";
                        row["BatchHeader"] = false;
                        row["DocumentHeader"] = false;
                        row["PassedServerForLookup"] = false;
                        row["DisableOnViewScreen"] = false;
                        row["DataPropagation"] = false;
                        row["Hide"] = false;
                        dt.Rows.Add(row);

                        DestinationField field = new DestinationField();
                        field.FieldName = f.FieldName;
                        field.DisplayName = f.FieldDisplayName;
                        if (f.FieldType == 10)
                        {
                            field.InputType = FieldInputType.Date;
                        }
                        else
                        {
                            field.InputType = FieldInputType.Text;
                        }

                        field.DefaultValue = "";
                        field.BatchHeader = false;
                        field.DocumentHeader = false;
                        field.PassedServerLookup = false;
                        field.DisableOnViewScreen = false;
                        field.DataPropagation = false;
                        field.Hide = false;

                        // The row was already added, but it is the same DataRow object, so the
                        // grid row still receives the field.
                        row["DestField"] = field;
                        temp_tables[0].Fields.Add(field);

                    }
                }
            }
            m_selectedTable = temp_tables[0];

            ds = new DataSet();
            ds.Tables.Add(dt);
            gvwTableDetail.DataSource = ds;

            FormatGridView(DestinationType.DbArchive);
        }

        /// <summary>
        /// Applies localized headers, hides DestField in the field band and adds header check boxes
        /// for DisableOnViewScreen and Hide. It then records the destination on m_ScanProfile;
        /// ValidateAllCell reads that value before ParseScanProfileData sets it from the option
        /// set.
        /// </summary>
        private void FormatGridView(DestinationType destination)
        {
            gvwTableDetail.DisplayLayout.Bands[band].ColHeadersVisible = true;
            gvwTableDetail.DisplayLayout.Bands[band].Columns["DestField"].Hidden = true;
            gvwTableDetail.DisplayLayout.Bands[band].Columns["Name"].Header.Caption = MessageFactory.GetString("GridDestination_Name_Header");
            gvwTableDetail.DisplayLayout.Bands[band].Columns["Name"].CellClickAction = CellClickAction.CellSelect;
            gvwTableDetail.DisplayLayout.Bands[band].Columns["InputType"].Header.Caption = MessageFactory.GetString("GridDestination_InputType_Header");
            gvwTableDetail.DisplayLayout.Bands[band].Columns["DefaultValue"].Header.Caption = MessageFactory.GetString("GridDestination_DefaultValue_Header");
            gvwTableDetail.DisplayLayout.Bands[band].Columns["BatchHeader"].Header.Caption = MessageFactory.GetString("GridDestination_Batch_Header");
            gvwTableDetail.DisplayLayout.Bands[band].Columns["DocumentHeader"].Header.Caption = MessageFactory.GetString("GridDestination_Document_Header");
            gvwTableDetail.DisplayLayout.Bands[band].Columns["DisableOnViewScreen"].Header.Caption = MessageFactory.GetString("GridDestination_DisableOnView_Header");
            gvwTableDetail.DisplayLayout.Bands[band].Columns["DefaultValue"].SupportDataErrorInfo = DefaultableBoolean.True;
            gvwTableDetail.DisplayLayout.Bands[band].Columns["Hide"].Header.Caption=MessageFactory.GetString("GridDestination_Hide_Header","Hide");
            gvwTableDetail.DisplayLayout.Bands[band].Columns["DataPropagation"].Header.Caption = MessageFactory.GetString("GridDestination_DataPropagation_Header");
            gvwTableDetail.DisplayLayout.Bands[band].Columns["DisableOnViewScreen"].Header.CheckBoxVisibility = Infragistics.Win.UltraWinGrid.HeaderCheckBoxVisibility.WhenUsingCheckEditor;
            gvwTableDetail.DisplayLayout.Bands[band].Columns["Hide"].Header.CheckBoxVisibility = Infragistics.Win.UltraWinGrid.HeaderCheckBoxVisibility.WhenUsingCheckEditor;
            switch (destination)
            {
                case DestinationType.DbArchive:
                case DestinationType.Indeterminate:
                // Only these layouts contain PassedServerForLookup; the DbCapture table lacks the
                // column, so captioning it there would fail.
                case DestinationType.DocumentSet:
                    gvwTableDetail.DisplayLayout.Bands[band].Columns["PassedServerForLookup"].Header.Caption = MessageFactory.GetString("GridDestination_PassedForServer_Header");
                    break;
            }
            
            m_ScanProfile.Destination = destination;
        }

        /// <summary>
        /// Lists the session's document types, with the type name as each item's value and its
        /// display name as the text. With no session or no document types the combo stays empty.
        /// </summary>
        private void LoadDbArchiveTable()
        {
            cboDetination.Items.Clear();
            if (DbScannerHelper._session != null && DbScannerHelper._session.DocumentTypes!=null)
                foreach (DBQuery.BusinessEntity.DocumentType docType in DbScannerHelper._session.DocumentTypes.DocumentTypeList)
                {
                    cboDetination.Items.Add(docType.DocumentTypeName, docType.DocumentTypeDisplay);
                }
            
            this.cboDetination.DropDownStyle = DropDownStyle.DropDownList;
        }

        /// <summary>
        /// Lists the capture profiles, with the profile name as each item's value and its display
        /// name as the text.
        /// </summary>
        private void LoadDbCaptureProfile()
        {
            cboDetination.Items.Clear();
            if (DbScannerHelper.m_profiles != null)
                for(int i=0;i<DbScannerHelper.m_profiles.Count;i++)
                {
                    cboDetination.Items.Add(DbScannerHelper.m_profiles.GetProfileName(i), DbScannerHelper.m_profiles.GetProfileDisplayName(i));
                }
            this.cboDetination.DropDownStyle = DropDownStyle.DropDownList;
        }

        /// <summary>
        /// Builds a DbCapture grid for a capture profile name. Data types 3, 100, 101 and 102
        /// become Date and all others Text. No lookup flag is set because this layout has no
        /// PassedServerForLookup column, and display names are stored HTML-encoded on each field.
        /// </summary>
        private void BuildDbCapture(string profileName)
        {
            temp_tables = new List<DestinationTable>();
            DestinationTable exTable = new DestinationTable();
            exTable.Fields = new List<DestinationField>();            
            temp_tables.Add(exTable);
            BuildDbCaptureTable();

            DbCapAdmin.ProfileData profile = DbScannerHelper.SelectProfileByName(profileName);
            if (profile != null)
            {
                exTable.TableName = profile.Name;
                exTable.DisplayName = profile.DisplayName;
                foreach (DbCapAdmin.FieldData f in profile.Fields)
                {
                    DataRow row = dt.NewRow();
                    row["Name"] = f.DisplayName;

                    if (f.DataType == 3 || f.DataType == 100 || f.DataType == 101 || f.DataType == 102)
                    {
                        row["InputType"] = "Date";
                    }
                    else 
                    {
                        row["InputType"] = "Text";
                    }                    

                    row["DefaultValue"] = "";
                    row["BatchHeader"] = false;
                    row["DocumentHeader"] = false;
                    row["DisableOnViewScreen"] = false;
                    row["DataPropagation"] = false;
                    row["Hide"] = false;
                    dt.Rows.Add(row);


                    DestinationField field = new DestinationField();
                    field.FieldName = f.Name;
                    field.DisplayName = HttpUtility.HtmlEncode(f.DisplayName);

                    if (f.DataType == 3 || f.DataType == 100 || f.DataType == 101 || f.DataType == 102)
                    {
                        field.InputType = FieldInputType.Date;
                    }
                    else
                    {
                        field.InputType = FieldInputType.Text;
                    }
                    field.DefaultValue = "";
                    field.BatchHeader = false;
                    field.DocumentHeader = false;
                    field.DisableOnViewScreen = false;
                    field.DataPropagation = false;
                    field.Hide = false;
                    row["DestField"] = field;
                    temp_tables[0].Fields.Add(field);
                }
            }
            
            ds = new DataSet();
            ds.Tables.Add(dt);
            gvwTableDetail.DataSource = ds;

            FormatGridView(DestinationType.DbCapture);
        }

        /// <summary>
        /// Rebuilds a DbCapture grid from a saved table, decoding the stored display names for the
        /// grid.
        /// </summary>
        private void BuildDbCapture(DestinationTable table)
        {
            BuildDbCaptureTable();

            dt.TableName = table.TableName;
            foreach (DestinationField f in table.Fields)
            {
                DataRow row = dt.NewRow();
                row["Name"] = HttpUtility.HtmlDecode(f.DisplayName);
                row["InputType"] = f.InputType;
                row["DefaultValue"] = f.DefaultValue;
                row["BatchHeader"] = f.BatchHeader;
                row["DocumentHeader"] = f.DocumentHeader;
                row["DisableOnViewScreen"] = f.DisableOnViewScreen;
                row["DataPropagation"] = f.DataPropagation;
                row["Hide"] = f.Hide;
                row["DestField"] = f;
                dt.Rows.Add(row);
            }

            ds = new DataSet();
            ds.Tables.Add(dt);
            gvwTableDetail.DataSource = ds;

            FormatGridView(DestinationType.DbCapture);
        }

        /// <summary>
        /// Capture layout: the DbArchive columns without PassedServerForLookup.
        /// </summary>
        private DataTable BuildDbCaptureTable()
        {
            dt = new DataTable("Destination");
            dt.Columns.Add("DestField", typeof(DestinationField));
            dt.Columns.Add("Name", System.Type.GetType("System.String"));
            dt.Columns.Add("InputType", System.Type.GetType("System.String"));
            dt.Columns.Add("DefaultValue", System.Type.GetType("System.String"));
            dt.Columns.Add("BatchHeader", System.Type.GetType("System.Boolean"));
            dt.Columns.Add("DocumentHeader", System.Type.GetType("System.Boolean"));
            dt.Columns.Add("DisableOnViewScreen", System.Type.GetType("System.Boolean"));
            dt.Columns.Add("hide", System.Type.GetType("System.Boolean"));
            dt.Columns.Add("DataPropagation", System.Type.GetType("System.Boolean"));
            return dt;
        }
        
        /// <summary>
        /// The Indeterminate destination has two fixed fields in one table named "Indeterminate":
        /// ARCH_USER, shown as "Deposited by" (Text), and ARCH_DATE, shown as "Archive date"
        /// (Date). Formatting passes DbArchive because the layout is the same, which also leaves
        /// m_ScanProfile.Destination at DbArchive until the profile is parsed.
        /// </summary>
        private void BuildIndeterminate()
        {
            temp_tables = new List<DestinationTable>();
            DestinationTable exTable = new DestinationTable();
            exTable.Fields = new List<DestinationField>();
            temp_tables.Add(exTable);
            BuildDbArchiveTable();

            exTable.TableName = "Indeterminate";
            exTable.DisplayName = "Indeterminate";
            DataRow row = dt.NewRow();
            row["Name"] = "Deposited by";
            row["InputType"] = "Text";
            row["DefaultValue"] = "";
            row["BatchHeader"] = false;
            row["DocumentHeader"] = false;
            row["PassedServerForLookup"] = false;
            row["DisableOnViewScreen"] = false;
            row["DataPropagation"] = false;
            row["Hide"] = false;
            dt.Rows.Add(row);

            DataRow row2 = dt.NewRow();
            row2["Name"] = "Archive date";
            row2["InputType"] = "Date";
            row2["DefaultValue"] = "";
            row2["BatchHeader"] = false;
            row2["DocumentHeader"] = false;
            row2["PassedServerForLookup"] = false;
            row2["DisableOnViewScreen"] = false;
            row2["DataPropagation"] = false;
            row2["Hide"] = false;
            dt.Rows.Add(row2);

            DestinationField field = new DestinationField();
            field.FieldName = "ARCH_USER";
            field.DisplayName = "Deposited by";
            field.InputType = FieldInputType.Text;
            field.DefaultValue = "";
            field.BatchHeader = false;
            field.DocumentHeader = false;
            field.PassedServerLookup = false;
            field.DisableOnViewScreen = false;
            field.DataPropagation = false;
            field.Hide = false;
            row["DestField"] = field;
            temp_tables[0].Fields.Add(field);

            DestinationField field2 = new DestinationField();
            field2.FieldName = "ARCH_DATE";
            field2.DisplayName = "Archive date";
            field2.InputType = FieldInputType.Date;
            field2.DefaultValue = "";
            field2.BatchHeader = false;
            field2.DocumentHeader = false;
            field2.PassedServerLookup = false;
            field2.DisableOnViewScreen = false;
            field2.DataPropagation = false;
            field2.Hide = false;
            row2["DestField"] = field2;
            temp_tables[0].Fields.Add(field2);

            m_selectedTable = temp_tables[0];

            ds = new DataSet();
            ds.Tables.Add(dt);
            gvwTableDetail.DataSource = ds;

            FormatGridView(DestinationType.DbArchive);
        }

        /// <summary>
        /// Saved Indeterminate tables use the DbArchive layout, so they are rebuilt the same way.
        /// </summary>
        private void BuildIndeterminate(DestinationTable table)
        {
            BuildDbArchive(table);
        }

        private DataTable BuildIndeterminateTable()
        {
            dt = new DataTable("Indeterminate");
            dt.Columns.Add("DestField", typeof(DestinationField));
            dt.Columns.Add("TableName", System.Type.GetType("System.String"));
            dt.Columns.Add("Name", System.Type.GetType("System.String"));
            dt.Columns.Add("InputType", System.Type.GetType("System.String"));
            dt.Columns.Add("DefaultValue", System.Type.GetType("System.String"));
            dt.Columns.Add("BatchHeader", System.Type.GetType("System.Boolean"));
            dt.Columns.Add("DocumentHeader", System.Type.GetType("System.Boolean"));
            dt.Columns.Add("PassedServerForLookup", System.Type.GetType("System.Boolean"));
            dt.Columns.Add("DisableOnViewScreen", System.Type.GetType("System.Boolean"));
            dt.Columns.Add("Hide", System.Type.GetType("System.Boolean"));
            dt.Columns.Add("DataPropagation", System.Type.GetType("System.Boolean"));

            return dt;
        }

        /// <summary>
        /// Item order matters: the selected index is cast to TagValidationType on save, and the
        /// enum value is used as the index on load.
        /// </summary>
        private void InitTagValidationType()
        {
            cboTagValidation.Items.Clear();
            cboTagValidation.DropDownStyle = DropDownStyle.DropDownList;

            cboTagValidation.Items.Add(TagValidationType.Manual, MessageFactory.GetString("Manual", "Manual"));
            cboTagValidation.Items.Add(TagValidationType.Auto, MessageFactory.GetString("Auto", "Auto"));
            cboTagValidation.Items.Add(TagValidationType.Both, MessageFactory.GetString("Both", "Both"));
            cboTagValidation.Items.Add(TagValidationType.None, MessageFactory.GetString("None", "None"));
        }

        private void InitInputType()
        {
            m_InputTypeList = new ValueList();
            m_InputTypeList.ValueListItems.Add("text", MessageFactory.GetString("Text"));
            m_InputTypeList.ValueListItems.Add("date", MessageFactory.GetString("Date"));
            m_InputTypeList.ValueListItems.Add("DropdownCombo", MessageFactory.GetString("DropdownCombo"));
            m_InputTypeList.ValueListItems.Add("DropdownList", MessageFactory.GetString("DropdownList"));
        }

        /// <summary>
        /// Runs when the grid is bound and attaches the input-type list to the field band. band
        /// must therefore hold the right index before DataSource or SetDataBinding is assigned.
        /// </summary>
        private void gvwTableDetail_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            e.Layout.Bands[band].Columns["InputType"].ValueList = m_InputTypeList;
            e.Layout.Bands[band].Columns["InputType"].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
        }

        private void WaitCursorEnabled(bool enabled)
        {
            if (enabled == true)
                this.Cursor = Cursors.WaitCursor;
            else
                this.Cursor = Cursors.Default;
        }
        
        private ScanProfiles SaveScanProfile(ScanProfile profile)
        {
            if (EditMode == "Edit")
                return DbScannerHelper.UpdateScanProfile(profile);
            else
                return DbScannerHelper.AddScanProfile(profile);
        }

        /// <summary>
        /// Checks, in order: a non-blank name, an existing INI file when one is given, a checked
        /// destination, a chosen combo entry for every type but Indeterminate, and then a unique
        /// name. Each failure marks the control through errorProvider1 and returns false. For
        /// controls on other tabs it first switches to their tab: 0 is Default Parameters and 2 is
        /// Destination Details.
        /// </summary>
        private bool ValidateData()
        {
            errorProvider1.Clear();
            if (string.IsNullOrEmpty(txtProfileName.Text.Trim()))
            {
                errorProvider1.SetError(txtProfileName, MessageFactory.GetString("Msg_Required_Field"));
                txtProfileName.Focus();
                return false;
            }
            if (!string.IsNullOrEmpty(txtScanProfileProperties.Text.Trim()))
            {
                if (!System.IO.File.Exists(txtScanProfileProperties.Text.Trim()))
                {
                    errorProvider1.SetError(txtScanProfileProperties,MessageFactory.GetString("Msg_Err_File_Not_Exist"));
                    tabDetail.SelectedTab = tabDetail.Tabs[0];
                    txtScanProfileProperties.Focus();
                    return false;
                }
            }
            if (optDestination.CheckedItem == null)
            {
                errorProvider1.SetError(optDestination, MessageFactory.GetString("Msg_Required_Field"));
                tabDetail.SelectedTab = tabDetail.Tabs[2];
                return false;
            }

            if (optDestination.Value.ToString() == "DbArchive" ||
                    optDestination.Value.ToString() == "DbCapture" ||
                    optDestination.Value.ToString() == "DocumentSet")
            {
                if (cboDetination.SelectedItem == null)
                {
                    errorProvider1.SetError(cboDetination, MessageFactory.GetString("Msg_Required_Field"));
                    tabDetail.SelectedTab = tabDetail.Tabs[2];
                    return false;
                }
            }

            // Names are compared case-insensitively, so "Invoices" and "INVOICES" clash. A new
            // profile clashes with any profile of the same name; an edited one clashes only with a
            // same-named profile under another ProfileId, so keeping or recasing its own name
            // passes.
            ScanProfiles profiles = DbScannerHelper.LoadScanProfiles(IsGlobal);
            if (profiles != null)
            {
                foreach (ScanProfile item in profiles)
                {
                    if (item.ProfileName.ToUpper() == m_ScanProfile.ProfileName.ToUpper())
                    {
                        if (EditMode == "Addnew")
                        {
                            errorProvider1.SetError(txtProfileName, MessageFactory.GetString("Msg_Err_ScanProfile_Exist"));
                            txtProfileName.Focus();
                            return false;
                        }
                        else if (item.ProfileId != m_ScanProfile.ProfileId)
                        {
                            errorProvider1.SetError(txtProfileName, MessageFactory.GetString("Msg_Err_ScanProfile_Exist"));
                            txtProfileName.Focus();
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Every value other than the first three maps to DocumentSet. CheckedItem is read without
        /// a check here, and a failure inside ParseScanProfileData lands in its catch.
        /// </summary>
        private DestinationType GetDestinationFromUI()
        {
            if (optDestination.CheckedItem.DataValue.ToString() == "DbArchive")
                return DestinationType.DbArchive;
            else if (optDestination.CheckedItem.DataValue.ToString() == "DbCapture")
                return DestinationType.DbCapture;
            else if (optDestination.CheckedItem.DataValue.ToString() == "Indeterminate")
                return DestinationType.Indeterminate;
            else
                return DestinationType.DocumentSet;
        }

        /// <summary>
        /// Copies all controls into m_ScanProfile and returns false if any step throws. For
        /// "Addnew" a new profile object replaces the current one and takes its ProfileId from the
        /// current tick count as a string of digits. "Copy" keeps the loaded object, gives it a
        /// fresh id and switches the mode to "Addnew", so ValidateData and SaveScanProfile treat it
        /// as new.
        /// </summary>
        private bool ParseScanProfileData()
        {
            if (EditMode == "Addnew")
            {
                m_ScanProfile = new ScanProfile();
                m_ScanProfile.ProfileId = DateTime.Now.Ticks.ToString();
                if (IsGlobal)
                    m_ScanProfile.IsGlobal = true;
                else
                    m_ScanProfile.IsGlobal = false;
            }
            else if (EditMode == "Copy")
            {
                m_ScanProfile.ProfileId = DateTime.Now.Ticks.ToString();
                EditMode = "Addnew";
            }
                       
            try
            {
                m_ScanProfile.ProfileName = txtProfileName.Text;
                m_ScanProfile.ToolbarOneClick = chkToolbarOneClick.Checked;
                // With nothing selected the source is stored as "", the same value as the combo's
                // empty first entry.
                if (cboScanSource.SelectedItem != null)
                    m_ScanProfile.DefaultScanSource = cboScanSource.SelectedItem.DataValue.ToString();
                else
                    m_ScanProfile.DefaultScanSource = "";
                m_ScanProfile.DuplexByDefault = chkDuplexByDefault.Checked;
                m_ScanProfile.DuplexSinglePage = chkDuplexInSingle.Checked;
                // CheckedIndex 3, the "270" item, is stored as ScanRotation value 3; LoadEditMode
                // reverses this.
                m_ScanProfile.Rotation = (ScanRotation)optScanRotation.CheckedIndex;
                m_ScanProfile.LoadIniFile = txtScanProfileProperties.Text;
                m_ScanProfile.LookForBarcode = chkLookBarcode.Checked;
                m_ScanProfile.DiscardBatchHeader = chkDiscardBatchHeader.Checked;
                m_ScanProfile.DiscardDocumentHeader = chkDiscardDocumentHeader.Checked;
                m_ScanProfile.DetectUnknowBarcode = chkDetectUnknownBarcode.Checked;
                m_ScanProfile.ReviewTagBeforeScan = chkReviewTags.Checked;
                m_ScanProfile.PageCountChecking = chkPageCountChecking.Checked;
                m_ScanProfile.ImageReviewRequired = chkImageReview.Checked;
                m_ScanProfile.TagValidation = (TagValidationType)cboTagValidation.SelectedIndex;
                m_ScanProfile.AutoExport = chkAutoExport.Checked;
                m_ScanProfile.DeferredExport = chkDeferExport.Checked;
                m_ScanProfile.AutoLookup = chkAutoLookup.Checked;
                m_ScanProfile.SeparationBarcodeChange = chkSeparationOnBarcode.Checked;
                // The destination is taken from the option set here, replacing whatever
                // FormatGridView last stored.
                m_ScanProfile.Destination = GetDestinationFromUI();
                m_ScanProfile.OnePagePerDocument = chkOnePagePerDoc.Checked;

                ParseScanProfileDestination();
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Stores which table, profile or set was chosen and attaches temp_tables, whose fields
        /// FillFieldsFromGrid has just updated. With no destination checked, nothing is stored.
        /// </summary>
        private void ParseScanProfileDestination()
        {
            if (optDestination.CheckedItem == null)
                return;

            switch (optDestination.Value.ToString())
            {
                case "DbArchive":                    
                case "DbCapture":
                case "DocumentSet":
                    if (cboDetination.SelectedItem != null)
                        m_ScanProfile.SelectedTable = cboDetination.SelectedItem.DataValue.ToString();
                    break;
                case "Indeterminate":
                    m_ScanProfile.SelectedTable = "Indeterminate";
                    break;
            }
            // When no grid has been built, the profile keeps its existing Tables.
            if (temp_tables != null)
                m_ScanProfile.Tables = temp_tables;
        }

        /// <summary>
        /// Resolves the field for an activated grid row. In the document-set layout the row's
        /// TableName picks the table from temp_tables, and flat layouts use the first table. The
        /// object in DestField is returned whenever the indexer gives non-null; otherwise the
        /// chosen table is searched by display name.
        /// </summary>
        private DestinationField GetSelectedField(DataRow row)
        {
            if (row.Table.Columns.Contains("TableName"))
            {
                if (temp_tables != null)
                {
                    foreach (DestinationTable table in temp_tables)
                    {
                        if (table.TableName == row["TableName"].ToString())
                        {
                            m_selectedTable = table;
                            break;
                        }
                    }
                }
            }
            else
            {
                if (temp_tables != null && temp_tables.Count > 0)
                {
                    m_selectedTable = temp_tables[0];
                }
            }
            if (row["DestField"] != null)
            {
                return row["DestField"] as DestinationField;
            }
            if (m_selectedTable != null)
            {
                foreach (DestinationField field in m_selectedTable.Fields)
                {
                    if (field.DisplayName == row["Name"].ToString())
                        return field;
                }
            }
            return null;
        }

        /// <summary>
        /// The first entry is an empty value and text, so a profile can have no default source; the
        /// rest are the sources the acquire component lists for SourceFolder.
        /// </summary>
        private void InitScanSourceList()
        {
            cboScanSource.Items.Clear();
            List<string> result = dbImageAcquire1.GetSources(DbScannerHelper.SourceFolder);

            cboScanSource.Items.Add("", "");
            foreach (string item in result)
            {
                cboScanSource.Items.Add(item, item);
            }
        }

        /// <summary>
        /// For Date rows this sets or clears a column error on the DefaultValue of the underlying
        /// DataRow, which ValidateAllCell reads later. A failed TryParse leaves DateTime.MinValue
        /// (1 January of year 1), which is how a bad value is detected. For example, "abc" gets the
        /// InvalidDate error, while "", "##DATE##" and "2020-05-03" clear it. Exceptions are
        /// swallowed.
        /// </summary>
        private void CheckValidateCell(UltraGridRow row)
        {
            try
            {
                if (row.Cells["InputType"].Text == "Date")
                {
                    DataRowView dr = (DataRowView)(row.ListObject);
                    String defaultValue = row.Cells["DefaultValue"].Text;
                    String error = "";
                    defaultValue = row.Cells["DefaultValue"].Text;
                    DateTime lResult;

                    DateTime.TryParse(defaultValue, out lResult);

                    if (defaultValue != "" && defaultValue != "##DATE##" && lResult.Day == 1 && lResult.Month == 1 && lResult.Year == 1)
                        error = MessageFactory.GetString("InvalidDate");

                    if (error != "")
                        dr.Row.SetColumnError("DefaultValue", error);
                    else
                        dr.Row.SetColumnError("DefaultValue", string.Empty);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Collects the DefaultValue column errors set by CheckValidateCell into one message,
        /// returning "" when there are none. For DbCapture it first rejects the Auto and Both
        /// validation modes. The destination is read from m_ScanProfile as set by FormatGridView,
        /// because the controls have not been parsed yet.
        /// </summary>
        private string ValidateAllCell()
        {
            string returnValue = string.Empty;
            String sTempReturn = string.Empty;
            bool bError = false;
            String sFirstTableName = "";

            TagValidationType tagValidationtype;
            if (m_ScanProfile.Destination == DestinationType.DbCapture)
            {
                tagValidationtype = (TagValidationType)cboTagValidation.SelectedIndex;
                if ((tagValidationtype == TagValidationType.Auto) || (tagValidationtype == TagValidationType.Both))
                    return MessageFactory.GetString("ERR_INVALID_CAPTURE_VALIDATION_MODE", "Only validation modes 'none' or 'manual' may be used with DbCapture");
            }

            if (m_ScanProfile.Destination == DestinationType.DocumentSet)
            {
                // For document sets, each parent row with errors adds its name line and then
                // indented "Name: error" lines, for example "Doc A: " followed by "      Date: "
                // and the InvalidDate text. Every line ends with "\n\r".
                foreach(UltraGridRow parentRow in gvwTableDetail.Rows)
                {
                    sFirstTableName = "";
                    sTempReturn = "";
                    foreach (UltraGridChildBand child in parentRow.ChildBands)
                    {
                        foreach (UltraGridRow childRow in child.Rows)
                        {
                            DataRowView dr = (DataRowView)(childRow.ListObject);
                            if (dr.Row.GetColumnError("DefaultValue") != "")
                            {
                                bError = true;
                                sTempReturn = sTempReturn + "      " + dr["Name"].ToString() + ": " + dr.Row.GetColumnError("DefaultValue") + "\n\r";
                                sFirstTableName = parentRow.Cells["TableName"].Value.ToString() + ": " + "\n\r";
                            }
                        }
                    }
                    if (sFirstTableName!="")
                        returnValue += sFirstTableName + sTempReturn + "\n\r";
                }
            }
            else if (m_ScanProfile.Destination == DestinationType.DbArchive ||
                     m_ScanProfile.Destination == DestinationType.Indeterminate ||
                     m_ScanProfile.Destination == DestinationType.DbCapture)
            {
                // Flat layouts add one "Name: error" line per bad row; rows that can't be read are
                // skipped.
                foreach (UltraGridRow childRow in gvwTableDetail.Rows)
                {
                    DataRowView dr = (DataRowView)(childRow.ListObject);
                    try
                    {
                        if (dr.Row.GetColumnError("DefaultValue") != "")
                        {
                            bError = true;
                            returnValue = returnValue + dr["Name"].ToString() + ": " + dr.Row.GetColumnError("DefaultValue") + "\n\r";
                        }
                    }
                    catch
                    {
                    }
                }
            }

            if (!bError)
                returnValue = "";

            return returnValue;
        }

        /// <summary>
        /// Suppresses the grid's own prompt for a value that doesn't fit the cell and keeps the
        /// cell in edit mode, so the entry must be corrected or cancelled.
        /// </summary>
        private void gvwTableDetail_CellDataError(object sender, CellDataErrorEventArgs e)
        {
            e.RaiseErrorEvent = false;
            e.StayInEditMode = true;
        }

        /// <summary>
        /// Fills the lists each time the form is shown, then loads the stored profile for Edit,
        /// View and Copy; View disables OK, so the profile can't be saved through it. It also sets
        /// the barcode-dependent options the same way as the Load method.
        /// </summary>
        private void frmScanProfileDetails_Shown(object sender, EventArgs e)
        {
            WaitCursorEnabled(true);
            InitScanSourceList();
            InitTagValidationType();
            InitInputType();
     
            if (!DbScannerHelper.isConnectDbCapture || !DbScannerHelper.m_CanAccessDbCapture)
                optDestination.Items.RemoveAt(1);

            if (EditMode == "Edit" || EditMode == "View" || EditMode == "Copy")
            {
                LoadEditMode();

                if (EditMode == "View")
                    btnOK.Enabled = false;
                else
                    btnOK.Enabled = true;
            }
            else
            {
                m_ScanProfile = new ScanProfile();
                optScanRotation.CheckedItem = optScanRotation.Items[0];
                cboTagValidation.SelectedIndex = 0;
                optDestination.CheckedItem = optDestination.Items[0];
            }

            if (chkLookBarcode.Checked == true)
            {
                chkDiscardBatchHeader.Enabled = true;
                chkDiscardDocumentHeader.Enabled = true;
                chkDetectUnknownBarcode.Enabled = true;
            }

            else
            {
                chkDiscardBatchHeader.Enabled = false;
                chkDiscardDocumentHeader.Enabled = false;
                chkDetectUnknownBarcode.Enabled = false;
            }
            WaitCursorEnabled(false);
        }

        /// <summary>
        /// KeyPreview is on, so F1 reaches the form from any control; the key is marked handled
        /// after help is opened.
        /// </summary>
        private void frmScanProfileDetails_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                SyriRia.HelpFile.GetHelp(this, "1", "", "mniHelp");
                e.Handled = true;
            }
        }

        private void gvwTableDetail_DoubleClickHeader(object sender, DoubleClickHeaderEventArgs e)
        {

        }        
        
    }

}
