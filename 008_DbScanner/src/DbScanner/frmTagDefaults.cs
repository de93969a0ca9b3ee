/*
 * Shows the fields of a scan profile's destination tables in a grid so the user can review and set
 * each field's default value, then writes the values back into the profile. Load connects to the
 * archive or capture server according to the profile's Destination, and Shown calls LoadEditMode,
 * which builds a DataSet (a flat field table, or for DocumentSet a table list with child field
 * rows), binds it and opens the first DefaultValue cell for editing. While rows bind,
 * InitializeRow chooses each row's editor, and every cell change runs CheckValidateCell, which
 * stores errors on the underlying DataRow. OK copies the grid values into the matching
 * DestinationFields and raises UpdateScanProfileValue; closing saves the window bounds and, unless
 * Tag is "CloseFromMain", raises setScanWizardToolbarStatus. The builders and grid handlers share
 * the fields dt, ds, band, temp_tables and m_selectedTable.
 */
using System;
using System.Windows.Forms;

using COA.Globalization;
using DBQuery.BusinessEntity;
using DbScanner.BusinessEntities;
using DbScanner.Helpers;
using DbScanner.Properties;

using SyriRia;


using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinMaskedEdit;

using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Web;

namespace DbScanner 
{

    public class frmTagDefaults : BaseForm
    {

        /// <summary>
        /// InitializeRow looks up the saved profile in this list for every bound row to decide
        /// whether to hide it, so the caller must assign it before the form is shown.
        /// </summary>
        public ScanProfiles m_ProfileList { get; set; }
        public ScanMode scanMode { get; set; }
        /// <summary>
        /// Index of the grid band that holds field rows: 0 for the flat destinations and 1 for
        /// DocumentSet, where band 0 lists the tables. FormatGridView and the builders index
        /// DisplayLayout.Bands with it, so it must be set before a builder runs.
        /// </summary>
        private int band;
        /// <summary>
        /// Field-row table. Each Build*Table method replaces it with a new schema, so a builder
        /// must call its table method before it adds rows.
        /// </summary>
        private DataTable dt = new DataTable();
        /// <summary>
        /// Parent table in DocumentSet mode, with one row per destination table; its TableName
        /// column is the key of the parent/child relation.
        /// </summary>
        private DataTable dtDocumentSet = new DataTable();
        private DataSet ds = new DataSet();
        /// <summary>
        /// Working list of destination tables filled by the builders; the DocumentSet and capture
        /// builders replace it with tables they create themselves.
        /// </summary>
        private List<DestinationTable> temp_tables;
        /// <summary>
        /// Payload for the toolbar-status event; SetScanWizardToolbarStatus rebuilds it on each
        /// call.
        /// </summary>
        private Hashtable hasParam = new Hashtable();
        /// <summary>
        /// Set of document sets read by BuildDocumentSet(string); while it is null that builder
        /// finds no set and returns before binding.
        /// </summary>
        private DocumentSets m_DocSetList;
        private ScanProfile m_ScanProfile;
        private DestinationTable m_selectedTable;
        /// <summary>
        /// Destination name whose document type is cached in m_docType, so InitializeRow calls
        /// BuildDocumentTypeField only when consecutive rows belong to a different destination.
        /// </summary>
        private string desName = "";
        /// <summary>
        /// True after the user clicks a cell; KeyDown then reopens the editor in the cell it moves
        /// to. Enter and the top-left-cell rule in BeforePerformAction clear it.
        /// </summary>
        private bool _IsInEdit = false;
        private DBQuery.BusinessEntity.DocumentType m_docType;
        /// <summary>
        /// Loaded in Load only for archive-type destinations; GetDestinationNameFromDocSet needs
        /// it.
        /// </summary>
        private DocumentSets m_DocumentSets;
        /// <summary>
        /// Capture profile named by the scan profile's SelectedTable. InitializeRow uses it to
        /// query each field's capture data type.
        /// </summary>
        private DbCapAdmin.ProfileData profileCapture;
        /// <summary>
        /// Sent back unchanged under the "ToolbarName" key when the toolbar-status event is raised.
        /// </summary>
        public string ToolbarName;


        //setScanWizardToolbarStatus
        private DbScanner.Helpers.Ultils.SetScanWizardToolbarStatus dm;
        /// <summary>
        /// Custom accessors combine handlers into dm. SetScanWizardToolbarStatus invokes dm
        /// directly, so at least one handler must be attached before the form closes, or the call
        /// on a null delegate throws.
        /// </summary>
        public event DbScanner.Helpers.Ultils.SetScanWizardToolbarStatus setScanWizardToolbarStatus
        {
            add { dm = (DbScanner.Helpers.Ultils.SetScanWizardToolbarStatus)System.Delegate.Combine(dm, value); }
            remove { dm = (DbScanner.Helpers.Ultils.SetScanWizardToolbarStatus)System.Delegate.Remove(dm, value); }
        }


        //UpdateScanProfileValue
        private Ultils.UpdateScanProfileValue dp;
        /// <summary>
        /// Handlers are combined into dp, which btnOK_Click invokes directly; a subscriber must be
        /// attached before OK is pressed.
        /// </summary>
        public event Ultils.UpdateScanProfileValue UpdateScanProfileValue
        {
            add { dp = (Ultils.UpdateScanProfileValue)System.Delegate.Combine(dp, value); }
            remove { dp = (Ultils.UpdateScanProfileValue)System.Delegate.Remove(dp, value); }
        }


        #region constructors
        /// <summary>
        /// Restores the last saved position, size and window state, falling back to 200, 100,
        /// 370x504 and Normal when nothing is stored. The scan profile stays null here and must be
        /// assigned through ScanProfile before Load, which dereferences it.
        /// </summary>
        public frmTagDefaults()
        {
            InitializeComponent();
            UIFactory.Instance.AddForm(this);
            //update size before showing the form
            this.Left = RegEdit.GetSetting("HKEY_CURRENT_USER\\Software\\Northwind Imaging\\DbScanner\\TagDefaults", "Left", 200);
            this.Top = RegEdit.GetSetting("HKEY_CURRENT_USER\\Software\\Northwind Imaging\\DbScanner\\TagDefaults", "Top", 100);
            this.Width = RegEdit.GetSetting("HKEY_CURRENT_USER\\Software\\Northwind Imaging\\DbScanner\\TagDefaults", "Width", 370);
            this.Height = RegEdit.GetSetting("HKEY_CURRENT_USER\\Software\\Northwind Imaging\\DbScanner\\TagDefaults", "Height", 504);
            // The state is stored as its integer value and cast back to the enum.
            FormWindowState _state = (FormWindowState)RegEdit.GetSetting("HKEY_CURRENT_USER\\Software\\Northwind Imaging\\DbScanner\\TagDefaults", "State", (int)FormWindowState.Normal);
            this.WindowState = _state;
        }

        /// <summary>
        /// Same restore as the parameterless constructor, but the profile is stored first so Load
        /// and Shown can use it.
        /// </summary>
        public frmTagDefaults(ScanProfile scanProfile)
        {
            InitializeComponent();
            UIFactory.Instance.AddForm(this);
            m_ScanProfile = scanProfile;
            //update size before showing the form 
            this.Left = RegEdit.GetSetting("HKEY_CURRENT_USER\\Software\\Northwind Imaging\\DbScanner\\TagDefaults", "Left", 200);
            this.Top = RegEdit.GetSetting("HKEY_CURRENT_USER\\Software\\Northwind Imaging\\DbScanner\\TagDefaults", "Top", 100);
            this.Width = RegEdit.GetSetting("HKEY_CURRENT_USER\\Software\\Northwind Imaging\\DbScanner\\TagDefaults", "Width", 370);
            this.Height = RegEdit.GetSetting("HKEY_CURRENT_USER\\Software\\Northwind Imaging\\DbScanner\\TagDefaults", "Height", 504);
            FormWindowState _state = (FormWindowState)RegEdit.GetSetting("HKEY_CURRENT_USER\\Software\\Northwind Imaging\\DbScanner\\TagDefaults", "State", (int)FormWindowState.Normal);
            this.WindowState = _state;
        }

        #endregion

        #region public properties

        /// <summary>
        /// The profile this form edits in place; btnOK_Click changes the DefaultValue of its fields
        /// and passes this same object to UpdateScanProfileValue.
        /// </summary>
        public ScanProfile ScanProfile
        {
            get { return m_ScanProfile; }
            set { m_ScanProfile = value; }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Picks a builder by the profile's Destination and sets band before building, because
        /// FormatGridView indexes Bands[band]. Every case takes Tables[0] as the selected table, so
        /// an empty Tables list throws, and the message box reports the exception. A destination
        /// outside the four cases leaves the grid unbound.
        /// </summary>
        private void LoadEditMode()
        {
            // Without a profile the grid is left as InitializeComponent made it.
            if (m_ScanProfile == null)
            {
                return;
            }
            try
            {
                switch (m_ScanProfile.Destination)
                {
                    case DestinationType.DbArchive:
                        band = 0;
                        temp_tables = m_ScanProfile.Tables;
                        this.m_selectedTable = m_ScanProfile.Tables[0];
                        BuildDbArchive(m_ScanProfile.Tables[0]);
                        break;
                    case DestinationType.DbCapture:
                        band = 0;
                        // Resolves the capture profile named by SelectedTable before building, so
                        // InitializeRow can look up each field's data type while the rows bind.
                        profileCapture = DbScannerHelper.SelectProfileByName(m_ScanProfile.SelectedTable);
                        temp_tables = m_ScanProfile.Tables;
                        this.m_selectedTable = (DestinationTable)m_ScanProfile.Tables[0];
                        BuildDbCapture(m_ScanProfile.Tables[0]);
                        break;
                    case DestinationType.Indeterminate:
                        band = 0;
                        temp_tables = m_ScanProfile.Tables;
                        this.m_selectedTable = m_ScanProfile.Tables[0];
                        BuildIndeterminate(m_selectedTable);
                        break;
                    case DestinationType.DocumentSet:
                        // DocumentSet binding puts the field rows in the child band, so formatting
                        // must target band 1.
                        band = 1;
                        temp_tables = m_ScanProfile.Tables;
                        this.m_selectedTable = temp_tables[0];
                        BuildDocumentSet(temp_tables);
                        break;
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Rebuilds dt with the six-column schema, adds one row per field of the table, and binds a
        /// new DataSet to the grid. DestinationName holds the table name so that InitializeRow and
        /// CheckValidateCell can load that destination's field types. Example: a DropdownList field
        /// with items A and B and a null default becomes a row with ItemList ["A","B"] and
        /// DefaultValue "".
        /// </summary>
        private void BuildDbArchive(DestinationTable table)
        {
            BuildDbArchiveTable();
            // Renames dt from "Destination" to the destination's own table name.
            dt.TableName = table.TableName;
            foreach (DestinationField f in table.Fields)
            {
                DataRow row = dt.NewRow();
                row["Name"] = f.FieldName;

                row["DisplayName"] = (f.DisplayName);
                // The enum goes into a string column as its name, which is the text InitializeRow
                // compares against "Text", "Date", "DropdownList" and "DropdownCombo".
                row["InputType"] = f.InputType;

                if (f.InputType == FieldInputType.DropdownCombo || f.InputType == FieldInputType.DropdownList)
                {
                    List<string> itemList = new List<string>();
                    foreach (DropdownItem i in f.ItemList)
                    {
                        itemList.Add(i.Value);
                    }
                    // The whole list is stored in the object-typed ItemList column; InitializeRow
                    // casts it back to List<string> to fill the dropdown.
                    row["ItemList"] = itemList;

                }
                // A null default is shown as an empty cell.
                if (f.DefaultValue == null)
                {
                    row["DefaultValue"] = "";
                }
                else
                {
                    row["DefaultValue"] = f.DefaultValue;
                }
                row["DestinationName"] = dt.TableName;

                dt.Rows.Add(row);
            }
            // A new DataSet is created so that only this table is bound.
            ds = new DataSet();
            ds.Tables.Add(dt);
            gvwTableDetail.DataSource = ds;

            // Formatting runs after binding because it looks up the bound band's columns by key.
            FormatGridView(DestinationType.DbArchive);
        }

        /// <summary>
        /// Replaces dt with an empty "Destination" table. Callers use the dt field rather than the
        /// returned value.
        /// </summary>
        private DataTable BuildDbArchiveTable()
        {
            dt = new DataTable("Destination");
            dt.Columns.Add("Name", typeof(string));
            dt.Columns.Add("DisplayName", typeof(string));
            dt.Columns.Add("InputType", typeof(string));
            dt.Columns.Add("DefaultValue", typeof(string));
            dt.Columns.Add("ItemList", typeof(System.Object));
            dt.Columns.Add("DestinationName", typeof(string));
            return dt;
        }

        /// <summary>
        /// Builds the grid straight from the capture profile named profileName, along with a new
        /// temp_tables that holds one DestinationTable whose DestinationFields mirror the visible
        /// rows. If no profile by that name is found, an empty table is bound.
        /// </summary>
        private void BuildDbCapture(string profileName)
        {
            temp_tables = new List<DestinationTable>();
            DestinationTable destinationTable = new DestinationTable();
            destinationTable.Fields = new List<DestinationField>();
            temp_tables.Add(destinationTable);
            BuildDbCaptureTable();
            DbCapAdmin.ProfileData profile = DbScannerHelper.SelectProfileByName(profileName);
            if (profile != null)
            {
                destinationTable.TableName = profile.Name;
                destinationTable.DisplayName = profile.DisplayName;

                foreach (DbCapAdmin.FieldData f in profile.Fields)
                {
                    // Only fields whose Hidden value is 0 get a grid row and a DestinationField.
                    if (f.Hidden == 0)
                    {
                        DataRow row = dt.NewRow();
                        row["Name"] = f.Name;
                        row["DisplayName"] = (f.DisplayName);

                        // Data types 3, 100, 101 and 102 map to a Date input and every other type
                        // maps to Text; the same test is repeated below for the DestinationField.
                        if (f.DataType == 3 || f.DataType == 100 || f.DataType == 101 || f.DataType == 102)
                        {
                            row["InputType"] = "Date";
                        }
                        else
                        {
                            row["InputType"] = "Text";
                        }
                        row["DefaultValue"] = "";
                        dt.Rows.Add(row);

                        // Each visible field also gets a DestinationField with an empty default
                        // and every flag false, so the table built here matches the rows shown.
                        DestinationField df = new DestinationField();
                        df.FieldName = f.Name;
                        if (f.DataType == 3 || f.DataType == 100 || f.DataType == 101 || f.DataType == 102)
                        {
                            df.InputType = FieldInputType.Date;
                        }
                        else
                        {
                            df.InputType = FieldInputType.Text;
                        }
                        df.DefaultValue = "";
                        df.BatchHeader = false;
                        df.DocumentHeader = false;
                        df.DisableOnViewScreen = false;
                        df.DataPropagation = false;
                        temp_tables[0].Fields.Add(df);
                    }
                }


            }

            ds = new DataSet();
            ds.Tables.Add(dt);
            gvwTableDetail.DataSource = ds;
            FormatGridView(DestinationType.DbCapture);


        }

        /// <summary>
        /// Lays out the rows like BuildDbArchive, but HTML-decodes display names and copies
        /// DefaultValue as given. Example: a stored display name "A &amp;amp; B" is shown as "A
        /// &amp; B".
        /// </summary>
        private void BuildDbCapture(DestinationTable table)
        {
            BuildDbCaptureTable();
            dt.TableName = table.TableName;
            foreach (DestinationField f in table.Fields)
            {
                DataRow row = dt.NewRow();
                row["Name"] = f.FieldName;

                row["DisplayName"] = HttpUtility.HtmlDecode(f.DisplayName);
                row["InputType"] = f.InputType;

                if (f.InputType == FieldInputType.DropdownCombo || f.InputType == FieldInputType.DropdownList)
                {
                    List<string> itemList = new List<string>();
                    foreach (DropdownItem i in f.ItemList)
                    {
                        itemList.Add(i.Value);
                    }
                    row["ItemList"] = itemList;

                }
                row["DefaultValue"] = f.DefaultValue;
                row["DestinationName"] = table.TableName;
                dt.Rows.Add(row);

            }
            ds = new DataSet();
            ds.Tables.Add(dt);
            gvwTableDetail.DataSource = ds;
            FormatGridView(DestinationType.DbCapture);
        }

        /// <summary>
        /// Uses the same six-column schema as BuildDbArchiveTable, so FormatGridView can handle
        /// either layout.
        /// </summary>
        private DataTable BuildDbCaptureTable()
        {
            dt = new DataTable("Destination");
            dt.Columns.Add("Name", typeof(string));
            dt.Columns.Add("DisplayName", typeof(string));
            dt.Columns.Add("InputType", typeof(string));
            dt.Columns.Add("DefaultValue", typeof(string));
            dt.Columns.Add("ItemList", typeof(System.Object));
            dt.Columns.Add("DestinationName", typeof(string));
            return dt;
        }

        /// <summary>
        /// Resets dt to the empty archive schema and formats the grid band, showing the wait cursor
        /// while it does so.
        /// </summary>
        private void BuildIndeterminate()
        {
            WaitCursorEnabled(true);
            BuildDbArchiveTable();
            FormatGridView(DestinationType.DbArchive);
            WaitCursorEnabled(false);
        }

        /// <summary>
        /// An Indeterminate table with fields is built exactly like a DbArchive table, so editor
        /// choice and validation treat its rows the same way.
        /// </summary>
        private void BuildIndeterminate(DestinationTable table)
        {
            BuildDbArchive(table);
        }

        /// <summary>
        /// An "Indeterminate" schema that keeps the per-field flags (BatchHeader, DocumentHeader,
        /// PassedServerForLookup, DisableOnViewScreen, DataPropagation) as boolean columns next to
        /// the name, input type and default.
        /// </summary>
        private DataTable BuildIndeterminateTable()
        {
            dt = new DataTable("Indeterminate");
            dt.Columns.Add("TableName", typeof(string));
            dt.Columns.Add("Name", typeof(string));
            dt.Columns.Add("DisplayName", typeof(string));
            dt.Columns.Add("InputType", typeof(string));
            dt.Columns.Add("DefaultValue", typeof(string));
            dt.Columns.Add("BatchHeader", typeof(bool));
            dt.Columns.Add("DocumentHeader", typeof(bool));
            dt.Columns.Add("PassedServerForLookup", typeof(bool));
            dt.Columns.Add("DisableOnViewScreen", typeof(bool));
            dt.Columns.Add("DataPropagation", typeof(bool));
            return dt;
        }

        /// <summary>
        /// Styles the field band chosen by band: headers on, localized captions for DisplayName and
        /// DefaultValue, and Name, InputType, ItemList and DestinationName hidden. Columns are
        /// looked up by key, so the bound table must contain all six columns used here.
        /// </summary>
        private void FormatGridView(DestinationType destination)
        {
            gvwTableDetail.DisplayLayout.Bands[band].ColHeadersVisible = true;
            gvwTableDetail.DisplayLayout.Bands[band].Columns["DisplayName"].Header.Caption = MessageFactory.GetString("GridDestination_Name_Header");
            // Clicking a display name selects the cell without opening an editor, so only
            // DefaultValue is edited.
            gvwTableDetail.DisplayLayout.Bands[band].Columns["DisplayName"].CellClickAction = CellClickAction.CellSelect;
            gvwTableDetail.DisplayLayout.Bands[band].Columns["DisplayName"].Width = 150;
            gvwTableDetail.DisplayLayout.Bands[band].Columns["Name"].Hidden = true;
            gvwTableDetail.DisplayLayout.Bands[band].Columns["InputType"].Header.Caption = "Input Type";
            gvwTableDetail.DisplayLayout.Bands[band].Columns["InputType"].Hidden = true;


            gvwTableDetail.DisplayLayout.Bands[band].Columns["DefaultValue"].Header.Caption = MessageFactory.GetString("DefaultValue");
            gvwTableDetail.DisplayLayout.Bands[band].Columns["ItemList"].Hidden = true;
            gvwTableDetail.DisplayLayout.Bands[band].Columns["DestinationName"].Hidden = true;
        }

        /// <summary>
        /// Builds the parent/child rows for the document set with id docSetID taken from
        /// m_DocSetList. Each document becomes a parent row keyed by its Name, plus a new
        /// DestinationTable in temp_tables whose Text or Date fields come from the document type of
        /// its destination. The method returns before binding when the set is not found or when any
        /// document type cannot be loaded.
        /// </summary>
        private void BuildDocumentSet(string docSetID)
        {

            BuildDocumentSetTable();
            ds = new DataSet();
            temp_tables = new List<DestinationTable>();
            dtDocumentSet = new DataTable("DocumentSet");
            dtDocumentSet.Columns.Add("TableName", typeof(string));

            DocumentSet docSet = null;
            if (this.m_DocSetList != null)
            {
                docSet = m_DocSetList.GetByID(docSetID);
            }

            if (docSet == null)
            {
                return;
            }
            foreach (DocumentSetDetail tableDetail in docSet.Documents)
            {
                dtDocumentSet.Rows.Add(new object[] { tableDetail.Name });

                string destinationName = tableDetail.Destination;
                // Field definitions come from the document's destination, not from the saved
                // profile, so every default starts empty.
                DBQuery.BusinessEntity.DocumentType docType = DbScannerHelper.BuildDocumentTypeField(destinationName);
                if (docType == null)
                {
                    return;
                }
                this.m_selectedTable = new DestinationTable();
                // TableName holds the detail's Id and DisplayName its Name; UpdateDefaultValue
                // later matches tables on DisplayName.
                this.m_selectedTable.TableName = tableDetail.Id;
                this.m_selectedTable.DisplayName = tableDetail.Name;
                this.m_selectedTable.Fields = new List<DestinationField>();

                foreach (DBQuery.BusinessEntity.Field f in docType.Fields)
                {
                    DataRow row = dt.NewRow();
                    row["TableName"] = tableDetail.Name;
                    row["Name"] = f.FieldName;
                    row["DisplayName"] = f.FieldDisplayName;
                    if (f.FieldType == (int)FieldType.FTDATE)
                    {
                        row["InputType"] = "Date";
                    }
                    else
                    {
                        row["InputType"] = "Text";
                    }
                    row["DefaultValue"] = "";
                    dt.Rows.Add(row);

                    DestinationField df = new DestinationField();
                    df.FieldName = f.FieldName;
                    if (f.FieldType == (int)FieldType.FTDATE)
                    {
                        df.InputType = FieldInputType.Date;
                    }
                    else
                    {
                        df.InputType = FieldInputType.Text;
                    }
                    df.DefaultValue = "";
                    df.BatchHeader = false;
                    df.DocumentHeader = false;
                    df.PassedServerLookup = false;
                    df.DisableOnViewScreen = false;
                    df.DataPropagation = false;
                    this.m_selectedTable.Fields.Add(df);
                }
                temp_tables.Add(this.m_selectedTable);
            }

            // The parent table is added first, and the relation ties DocumentSet.TableName to
            // Document.TableName with createConstraints false, so no uniqueness is required of
            // parent names. Example: two documents both named "Invoice" give two parent rows, each
            // showing the field rows of both.
            ds.Tables.Add(dtDocumentSet);
            ds.Tables.Add(dt);

            ds.Relations.Add(@"DocumentSet_Document",
                ds.Tables["DocumentSet"].Columns["TableName"],
                ds.Tables["Document"].Columns["TableName"], false);

            // With an empty data member the grid binds the DataSet's first table as band 0 and
            // reaches the Document rows through the relation as band 1.
            gvwTableDetail.SetDataBinding(ds, "");

            // The parent band shows only the table name, with no headers, and a click there
            // selects the whole row.
            gvwTableDetail.DisplayLayout.Bands[0].ColHeadersVisible = false;
            gvwTableDetail.DisplayLayout.Bands[0].Columns["TableName"].Hidden = false;
            gvwTableDetail.DisplayLayout.Bands[0].Override.CellClickAction = CellClickAction.RowSelect;
            // band is 1 here, so this hides the child copy of TableName, which only repeats the
            // parent's name.
            gvwTableDetail.DisplayLayout.Bands[band].Columns["TableName"].Hidden = true;



            FormatGridView(DestinationType.DocumentSet);
        }

        /// <summary>
        /// Also resets ds. The table is named "Document" because the relation added by both
        /// DocumentSet builders looks it up by that name.
        /// </summary>
        private DataTable BuildDocumentSetTable()
        {
            ds = new DataSet();
            dt = new DataTable("Document");
            dt.Columns.Add("TableName", typeof(string));
            dt.Columns.Add("Name", typeof(string));
            dt.Columns.Add("DisplayName", typeof(string));
            dt.Columns.Add("InputType", typeof(string));
            dt.Columns.Add("DefaultValue", typeof(string));
            dt.Columns.Add("ItemList", typeof(System.Object));
            dt.Columns.Add("DestinationName", typeof(string));
            return dt;
        }

        /// <summary>
        /// Rebuilds the document-set view from the profile's saved tables. Each table's DisplayName
        /// is both its parent key and the TableName of its field rows, which is how the relation
        /// groups them. DestinationName is looked up from the table's TableName, a document id, so
        /// InitializeRow and CheckValidateCell can load that destination's field types.
        /// </summary>
        private void BuildDocumentSet(List<DestinationTable> tableList)
        {
            BuildDocumentSetTable();
            ds = new DataSet();
            dtDocumentSet = new DataTable("DocumentSet");
            dtDocumentSet.Columns.Add("TableName", typeof(string));

            foreach (DestinationTable table in tableList)
            {

                dtDocumentSet.Rows.Add(new object[] { table.DisplayName });

                // Resolves the document's destination inside the set selected in the profile; an
                // id with no match gives "".
                string destinationName = GetDestinationNameFromDocSet(table.TableName);

                foreach (DestinationField f in table.Fields)
                {
                    DataRow row = dt.NewRow();
                    row["TableName"] = table.DisplayName;
                    row["Name"] = f.FieldName;
                    row["DisplayName"] = (f.DisplayName);
                    row["InputType"] = f.InputType;
                    row["DefaultValue"] = f.DefaultValue;

                    if (f.InputType == FieldInputType.DropdownCombo || f.InputType == FieldInputType.DropdownList)
                    {
                        List<string> itemList = new List<string>();
                        foreach (DropdownItem i in f.ItemList)
                        {
                            itemList.Add(i.Value);
                        }
                        row["ItemList"] = itemList;
                    }

                    row["DestinationName"] = destinationName;
                    dt.Rows.Add(row);
                }
            }
            ds.Tables.Add(dtDocumentSet);
            ds.Tables.Add(dt);

            ds.Relations.Add(@"DocumentSet_Document",
                ds.Tables["DocumentSet"].Columns["TableName"],
                ds.Tables["Document"].Columns["TableName"], false);

            gvwTableDetail.SetDataBinding(ds, "");

            gvwTableDetail.DisplayLayout.Bands[0].ColHeadersVisible = false;
            gvwTableDetail.DisplayLayout.Bands[0].Columns["TableName"].Hidden = false;
            gvwTableDetail.DisplayLayout.Bands[0].Override.CellClickAction = CellClickAction.RowSelect;
            gvwTableDetail.DisplayLayout.Bands[band].Columns["TableName"].Hidden = true;
            FormatGridView(DestinationType.DocumentSet);
        }

        /// <summary>
        /// Finds the document set named by the profile's SelectedTable in m_DocumentSets and
        /// returns the Destination of its document whose Id equals id, or "" when none matches. It
        /// depends on m_DocumentSets, which Load fills only for archive-type destinations. Example:
        /// documents D1→Arch1 and D2→Arch2 with id "D2" give "Arch2".
        /// </summary>
        public string GetDestinationNameFromDocSet(string id)
        {
            DocumentSetDetail docSetDetail = new DocumentSetDetail();

            DocumentSet docSet = m_DocumentSets.GetByID(m_ScanProfile.SelectedTable);
            foreach (DocumentSetDetail docItem in docSet.Documents)
            {
                if (id == docItem.Id)
                {
                    return docItem.Destination;
                }
            }

            return "";
        }

        /// <summary>
        /// Runs for each row the grid binds. It chooses the DefaultValue editor from the row's
        /// input type, using archive rules when IsDbArchive is true and capture rules otherwise,
        /// then hides the row if the saved profile marks the field Hide. Dropdown rows get their
        /// own value list built from ItemList.
        /// </summary>
        private void gvwTableDetail_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            // DocumentSet parent rows have only a TableName cell, so they skip editor setup.
            if (e.Row.Cells.Count < 3)
            {
                return;
            }
            EditorWithMask btnEdit = new EditorWithMask();
            int dbCaptureFieldType = 0;

            if (IsDbArchive())
            {
                dbCaptureFieldType = 9;
                // Caches the document type per destination. Example: rows for tables A, A and B
                // trigger two loads, not three.
                if (desName != e.Row.Cells["DestinationName"].Text)
                {
                    desName = e.Row.Cells["DestinationName"].Text;
                    m_docType = DbScannerHelper.BuildDocumentTypeField(this.desName);
                }

                // A Text row's editor follows the numeric code in dbCaptureFieldType, tested
                // against the FieldType values in order: date, time, currency, float, then the
                // integer kinds, with a plain text editor as the fallback.
                if (e.Row.Cells["InputType"].Text == "Text")
                {
                    if (dbCaptureFieldType.Equals((int)FieldType.FTDATE))
                    {
                        // Setting the editor through Column applies it to every row of the band,
                        // while the Date and dropdown branches below set it on the single cell.
                        e.Row.Cells["DefaultValue"].Column.EditorControl = cboDate;
                    }
                    else if (dbCaptureFieldType.Equals((int)FieldType.FTTIME))
                    {
                        e.Row.Cells["DefaultValue"].Column.EditorControl = cboTime;
                    }
                    else if (dbCaptureFieldType.Equals((int)FieldType.FTCURRENCY))
                    {
                        e.Row.Cells["DefaultValue"].Column.EditorControl = txtCurrency;
                        e.Row.Cells["DefaultValue"].Column.MaskDisplayMode = MaskMode.IncludeLiterals;
                        // The currency editor carries the mask, and the EditorWithMask expects a
                        // decimal value.
                        btnEdit.ExpectedType = typeof(decimal);
                        e.Row.Cells["DefaultValue"].Column.Editor = btnEdit;
                    }
                    else if (dbCaptureFieldType.Equals((int)FieldType.FTFLOAT))
                    {
                        e.Row.Cells["DefaultValue"].Column.EditorControl = txtFloatingPoint;
                        e.Row.Cells["DefaultValue"].Style = ColumnStyle.Double;
                        e.Row.Cells["DefaultValue"].Column.MaskDisplayMode = MaskMode.IncludeLiterals;
                    }
                    else if (dbCaptureFieldType.Equals((int)FieldType.FTINTEGER) ||
                        dbCaptureFieldType.Equals((int)FieldType.FTLONG) ||
                        dbCaptureFieldType.Equals((int)FieldType.FTSHORT) ||
                        dbCaptureFieldType.Equals((int)FieldType.FTCHAR))
                    {
                        e.Row.Cells["DefaultValue"].Column.EditorControl = txtFloatingPoint;
                        e.Row.Cells["DefaultValue"].Style = ColumnStyle.Integer;
                        e.Row.Cells["DefaultValue"].Column.MaskDisplayMode = MaskMode.IncludeLiterals;
                    }
                    else
                    {
                        e.Row.Cells["DefaultValue"].Column.EditorControl = txtString;
                        e.Row.Cells["DefaultValue"].Style = ColumnStyle.Edit;
                    }

                }
                else
                    if (e.Row.Cells["InputType"].Text == "Date")
                {
                    // A Date row gets the calendar combo on its own cell only.
                    e.Row.Cells["DefaultValue"].EditorControl = cboDate;
                }
                else
                {
                    if (e.Row.Cells["InputType"].Text == "DropdownList" || e.Row.Cells["InputType"].Text == "DropdownCombo")
                    {
                        // Each dropdown row gets its own ValueList filled from the stored item
                        // strings, so rows with different item sets never share choices.
                        ValueList objValue = gvwTableDetail.DisplayLayout.ValueLists.Add();
                        List<string> itemList = (List<string>)e.Row.Cells["ItemList"].Value;

                        foreach (string str in itemList)
                        {
                            objValue.ValueListItems.Add(str);
                        }
                        e.Row.Cells["DefaultValue"].ValueList = objValue;
                        // DropDownList accepts only listed items; DropDown also allows free text.
                        if (e.Row.Cells["InputType"].Text == "DropdownList")
                        {
                            e.Row.Cells["DefaultValue"].Style = ColumnStyle.DropDownList;
                        }
                        else
                        {
                            e.Row.Cells["DefaultValue"].Style = ColumnStyle.DropDown;

                        }
                    }
                }

            }
            else
            {
                // For capture destinations the field's data type is read from the capture profile
                // when one was resolved; otherwise the code stays 0.
                if (profileCapture != null)
                {
                    dbCaptureFieldType = DbScannerHelper.GetDbCaptureDataType(e.Row.Cells["Name"].Text, profileCapture);
                }

                // Text rows choose an editor by capture data-type code: 3 gives the date combo, 4
                // the currency mask, 2 an integer editor, and any other code plain text.
                if (e.Row.Cells["InputType"].Text == "Text")
                {
                    dbCaptureFieldType = 1;
                    if (dbCaptureFieldType.Equals(3))
                    {
                        e.Row.Cells["DefaultValue"].Column.EditorControl = cboDate;
                    }
                    else if (dbCaptureFieldType.Equals(4))
                    {
                        e.Row.Cells["DefaultValue"].Column.EditorControl = txtCurrency;
                        e.Row.Cells["DefaultValue"].Column.MaskDisplayMode = MaskMode.IncludeLiterals;
                        btnEdit.ExpectedType = typeof(decimal);
                        e.Row.Cells["DefaultValue"].Column.Editor = btnEdit;
                    }
                    else if (dbCaptureFieldType.Equals(2))
                    {
                        e.Row.Cells["DefaultValue"].Column.EditorControl = txtFloatingPoint;
                        e.Row.Cells["DefaultValue"].Style = ColumnStyle.Integer;
                        e.Row.Cells["DefaultValue"].Column.MaskDisplayMode = MaskMode.IncludeLiterals;
                    }
                    else
                    {
                        e.Row.Cells["DefaultValue"].Column.EditorControl = txtString;
                        e.Row.Cells["DefaultValue"].Style = ColumnStyle.Edit;
                    }

                }
                else
                    if (e.Row.Cells["InputType"].Text == "Date")
                {
                    e.Row.Cells["DefaultValue"].EditorControl = cboDate;
                }
                else
                {
                    if (e.Row.Cells["InputType"].Text == "DropdownList" || e.Row.Cells["InputType"].Text == "DropdownCombo")
                    {
                        ValueList objValue = gvwTableDetail.DisplayLayout.ValueLists.Add();
                        List<string> itemList = (List<string>)e.Row.Cells["ItemList"].Value;

                        foreach (string str in itemList)
                        {
                            objValue.ValueListItems.Add(str);
                        }
                        e.Row.Cells["DefaultValue"].ValueList = objValue;
                        if (e.Row.Cells["InputType"].Text == "DropdownList")
                        {
                            e.Row.Cells["DefaultValue"].Style = ColumnStyle.DropDownList;
                        }
                        else
                        {
                            e.Row.Cells["DefaultValue"].Style = ColumnStyle.DropDown;
                        }
                    }
                }
            }
            // A space as prompt character leaves unfilled mask positions blank.
            e.Row.Cells["DefaultValue"].Column.PromptChar = (char)32;

            {
                {
                    // Looks up the saved copy of this profile by ProfileId, finds the table whose
                    // TableName equals the row's DestinationName and the field whose FieldName
                    // equals the row's Name, and hides the row when that field's Hide is set. Any
                    // exception is shown in a message box.
                    try
                    {
                        ScanProfile scanProfileEdit = m_ProfileList.GetProfileById(m_ScanProfile.ProfileId);
                        List<DestinationTable> scanTable = scanProfileEdit.Tables;
                        DestinationTable table = scanTable.Find(item => item.TableName == e.Row.Cells["DestinationName"].Text);
                        if (table != null)
                        {
                            List<DestinationField> destinationField = table.Fields;
                            if ((destinationField.Find(item => item.FieldName == e.Row.Cells["Name"].Text)).Hide)
                            {
                                e.Row.Hidden = true;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }
            }

        }

        /// <summary>
        /// Validates a row's DefaultValue text and records the result as a column error on the
        /// underlying DataRow, where the grid shows it (SupportDataErrorInfo is RowsAndCells) and
        /// ValidateAllCell collects it. The check depends on DestinationName: "Indeterminate"
        /// checks only ARCH_DATE, "DbCapture" checks Date rows, and any other name is treated as an
        /// archive destination whose field type drives validation. An exception is swallowed and
        /// leaves the previous error in place.
        /// </summary>
        private void CheckValidateCell(UltraGridRow row)
        {
            try
            {
                DataRowView sel = (DataRowView)row.ListObject;
                string defaultValue = row.Cells["DefaultValue"].Text;
                string msgError = "";

                if (sel["DestinationName"].ToString() == "Indeterminate")
                {
                    if (sel["Name"].ToString() == "ARCH_DATE")
                    {
                        defaultValue = row.Cells["DefaultValue"].Text;
                        DateTime valueDate;
                        // TryParse leaves DateTime.MinValue (1/1/0001) when it fails, so the
                        // day/month/year test catches text that cannot be parsed; empty text and
                        // the "##DATE##" placeholder are accepted. Example: "45/13/2020" fails to
                        // parse and gives InvalidDate.
                        DateTime.TryParse(defaultValue, out valueDate);
                        string stepDate = "##DATE##";
                        if (defaultValue != "" && defaultValue != stepDate && valueDate.Day == 1 && valueDate.Month == 1 && valueDate.Year == 1)
                        {
                            msgError = MessageFactory.GetString("InvalidDate");
                        }
                    }
                }
                else if (sel["DestinationName"].ToString() == "DbCapture")
                {
                    if (sel["InputType"].ToString() == "Date")
                    {
                        defaultValue = row.Cells["DefaultValue"].Text;
                        DateTime valueDate;
                        DateTime.TryParse(defaultValue, out valueDate);
                        string stepDate = "##DATE##";
                        if (defaultValue != "" && defaultValue != stepDate && valueDate.Day == 1 && valueDate.Month == 1 && valueDate.Year == 1)
                        {
                            msgError = MessageFactory.GetString("InvalidDate");
                        }
                    }
                }
                else
                {
                    // Reloads the document type on every call rather than using InitializeRow's
                    // cache, then finds the field by the row's Name.
                    m_docType = DbScannerHelper.BuildDocumentTypeField(sel["DestinationName"].ToString());
                    DBQuery.BusinessEntity.Field dbField = m_docType.Fields[sel["Name"].ToString()];
                    if (dbField.FieldType == (int)DBQuery.BusinessEntity.FieldType.FTDATE)
                    {
                        defaultValue = row.Cells["DefaultValue"].Text;
                        // A date default is normalized with GetCorrectValue("date"), validated
                        // against the field number and destination, and the message is passed to
                        // FormatError with the field's name.
                        msgError = DbScannerHelper.ValidateCurrentCell(UIFactory.GetCorrectValue("date", defaultValue),
                              Convert.ToInt32(dbField.FieldNum), sel["DestinationName"].ToString());
                        msgError = DbScannerHelper.FormatError(msgError, row.Cells["Name"].Value + string.Empty);
                    }
                    else
                    {
                        // Other types are normalized by their lowercased GetFieldType name; for
                        // example, a currency field uses "currency". The "##DATE##" placeholder
                        // skips validation.
                        defaultValue = UIFactory.GetCorrectValue(GetFieldType(dbField.FieldType).ToLower(), row.Cells["DefaultValue"].Text);
                        string dateValue = "##DATE##";
                        if (defaultValue != dateValue)
                        {
                            msgError = DbScannerHelper.ValidateCurrentCell(defaultValue, Convert.ToInt32(dbField.FieldNum), sel["DestinationName"].ToString());
                            msgError = DbScannerHelper.FormatError(msgError, row.Cells["Name"].Value + string.Empty);
                        }
                    }
                }

                // Writing an empty string clears any error left from an earlier edit.
                if (msgError != "")
                {
                    sel.Row.SetColumnError("DefaultValue", msgError);
                }
                else
                {
                    sel.Row.SetColumnError("DefaultValue", string.Empty);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Collects the stored DefaultValue errors into one message and returns "" when there are
        /// none. In DocumentSet mode it walks each parent's child rows and, for each table with
        /// errors, appends "Table: \n\r" and then its "      DisplayName: error" entries. For flat
        /// destinations it writes one entry per row, separated by "\n\r" only for DbCapture.
        /// Example: table Invoice with errors e1 on Date and e2 on Amount gives "Invoice: \n\r
        /// Date: e1      Amount: e2".
        /// </summary>
        private string ValidateAllCell()
        {
            string errorMsg = string.Empty;
            string tempMsg = string.Empty;
            bool isError = false;
            string invalidTable = "";
            if (m_ScanProfile.Destination == DestinationType.DocumentSet)
            {
                foreach (UltraGridRow UGrid in this.gvwTableDetail.Rows)
                {
                    invalidTable = "";
                    tempMsg = "";
                    foreach (UltraGridChildBand g in UGrid.ChildBands)
                    {
                        foreach (UltraGridRow row1 in g.Rows)
                        {
                            DataRowView sel = (DataRowView)row1.ListObject;
                            if (sel.Row.GetColumnError("DefaultValue") != "")
                            {
                                isError = true;
                                tempMsg = tempMsg + "      " + sel["DisplayName"].ToString() + ": " + sel.Row.GetColumnError("DefaultValue");
                                // The table header is set each time an error is found, but it
                                // stays the same for a given parent, and it is appended once after
                                // the loop.
                                invalidTable = UGrid.Cells["TableName"].Value + ": \n\r";
                            }
                        }
                    }
                    if (invalidTable != "")
                    {
                        errorMsg = errorMsg + invalidTable + tempMsg;
                    }
                }
            }
            else if (m_ScanProfile.Destination == DestinationType.DbArchive ||
                    m_ScanProfile.Destination == DestinationType.Indeterminate ||
                    m_ScanProfile.Destination == DestinationType.DbCapture)
            {
                foreach (UltraGridRow UGrid in this.gvwTableDetail.Rows)
                {
                    DataRowView sel = (DataRowView)UGrid.ListObject;
                    try
                    {
                        if (sel.Row.GetColumnError("DefaultValue") != "")
                        {
                            isError = true;
                            errorMsg = errorMsg + sel["DisplayName"].ToString() + ": " + sel.Row.GetColumnError("DefaultValue") + (m_ScanProfile.Destination == DestinationType.DbCapture ? "\n\r" : "");
                        }
                    }
                    catch
                    {
                    }
                }
            }
            if (!isError)
            {
                errorMsg = "";
            }
            return errorMsg;
        }

        /// <summary>
        /// True for DbArchive, Indeterminate and DocumentSet, and false for DbCapture and any value
        /// not listed. InitializeRow uses it to choose between archive and capture editor rules.
        /// </summary>
        public bool IsDbArchive()
        {
            bool isDBArch = false;
            switch (m_ScanProfile.Destination)
            {
                case DestinationType.DbArchive:
                case DestinationType.Indeterminate:
                case DestinationType.DocumentSet:
                    isDBArch = true;
                    break;
                case DestinationType.DbCapture:
                    isDBArch = false;
                    break;
            }
            return isDBArch;
        }

        /// <summary>
        /// Maps a FieldType code to an uppercase type name and returns "" for any code not listed.
        /// Equals on the boxed argument matches only a boxed int of the same value. Example: FTLONG
        /// gives "INT32", which CheckValidateCell lowercases to "int32" for GetCorrectValue.
        /// </summary>
        public string GetFieldType(object objValue)
        {
            if (objValue.Equals((int)FieldType.FTUNKNOWN))
            {
                return "UNKNOWN";
            }
            else if (objValue.Equals((int)FieldType.FTINTEGER))
            {
                return "INTEGER";
            }
            else if (objValue.Equals((int)FieldType.FTLONG))
            {
                return "INT32";
            }
            else if (objValue.Equals((int)FieldType.FTSHORT))
            {
                return "INT16";
            }
            else if (objValue.Equals((int)FieldType.FTCHAR))
            {
                return "INT8";
            }
            else if (objValue.Equals((int)FieldType.FTBYTE))
            {
                return "BYTE";
            }
            else if (objValue.Equals((int)FieldType.FTWORD))
            {
                return "WORD";
            }
            else if (objValue.Equals((int)FieldType.FTDWORD))
            {
                return "DWORD";
            }
            else if (objValue.Equals((int)FieldType.FTFLOAT))
            {
                return "FLOATING_POINT";
            }
            else if (objValue.Equals((int)FieldType.FTSTRING))
            {
                return "STRING";
            }
            else if (objValue.Equals((int)FieldType.FTDATE))
            {
                return "DATE";
            }
            else if (objValue.Equals((int)FieldType.FTTIME))
            {
                return "TIME";
            }
            else if (objValue.Equals((int)FieldType.FTBLOB))
            {
                return "BLOB";
            }
            else if (objValue.Equals((int)FieldType.FTCURRENCY))
            {
                return "CURRENCY";
            }
            return "";
        }

        /// <summary>
        /// Copies each grid DefaultValue into the profile through UpdateDefaultValue, raises
        /// UpdateScanProfileValue with the profile, and closes. When there is a child band
        /// (DocumentSet), each parent row enumerates every band-1 row and applies only those under
        /// that parent; flat rows are applied with an empty table name. Failures on single rows are
        /// swallowed so the other rows are still copied.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            string defValue = "";
            string tableName = "";
            foreach (UltraGridRow g in gvwTableDetail.Rows)
            {
                try
                {
                    if (gvwTableDetail.DisplayLayout.Bands.Count > 1)
                    {
                        tableName = g.Cells["TableName"].Value + string.Empty;

                        GridRowType childRow = GridRowType.DataRow;

                        UltraGridBand one = gvwTableDetail.DisplayLayout.Bands[1];

                        // The enumerator yields every data row of band 1 across all parents, which
                        // is why the parent's TableName is compared below. Example: 2 parents with
                        // 3 fields each give 12 visits and 6 updates.
                        System.Collections.IEnumerable rowEnumerator = one.GetRowEnumerator(childRow);

                        foreach (UltraGridRow gg in rowEnumerator)
                        {
                            try
                            {
                                defValue = gg.Cells["DefaultValue"].Value + string.Empty;
                                if (tableName == gg.ParentRow.Cells["TableName"].Value + string.Empty)
                                {
                                    UpdateDefaultValue(tableName, gg.Cells["Name"].Value + string.Empty, defValue);
                                }
                            }
                            catch { }
                        }

                    }
                    else
                    {
                        // tableName stays "" in flat mode, so UpdateDefaultValue matches the field
                        // name in any table.
                        defValue = g.Cells["DefaultValue"].Value + string.Empty;
                        UpdateDefaultValue(tableName, g.Cells["Name"].Value + string.Empty, defValue);
                    }
                }
                catch { }

            }

            // Subscribers receive the same profile object whose fields were just changed; the
            // button's DialogResult is OK.
            dp(m_ScanProfile);
            Close();
        }

        /// <summary>
        /// Packs ToolbarName, the form's DialogResult and its Tag under the keys "ToolbarName",
        /// "dlgResult" and "Close" into a new Hashtable and passes it to the toolbar-status
        /// handlers.
        /// </summary>
        private void SetScanWizardToolbarStatus()
        {
            hasParam = new Hashtable();
            hasParam.Add("ToolbarName", this.ToolbarName);
            hasParam.Add("dlgResult", this.DialogResult);
            hasParam.Add("Close", this.Tag);

            dm(hasParam);
        }

        /// <summary>
        /// Sets the default of the first field named fieldName, searching tables whose DisplayName
        /// equals tableName (any table when tableName is ""), and stops at the first match.
        /// Example: with tableName "" and tables T1 and T2 both holding field F, only T1's F
        /// changes. Names that match nothing leave the profile unchanged.
        /// </summary>
        protected void UpdateDefaultValue(string tableName, string fieldName, string defaultValue)
        {
            foreach (DestinationTable table in this.m_ScanProfile.Tables)
            {
                if ((tableName != "" && table.DisplayName == tableName) || tableName == "")
                {
                    foreach (DestinationField field in table.Fields)
                    {
                        if (field.FieldName == fieldName)
                        {
                            field.DefaultValue = defaultValue;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Switches the form cursor between the wait cursor and the default cursor.
        /// </summary>
        private void WaitCursorEnabled(bool enabled)
        {
            if (enabled == true)
            {
                this.Cursor = Cursors.WaitCursor;
            }
            else
            {
                this.Cursor = Cursors.Default;
            }
        }

        #region Events for UltraGrid

        private void gvwTableDetail_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
        }

        /// <summary>
        /// Closes without copying anything, so the profile keeps its earlier defaults; FormClosing
        /// still saves the bounds and raises the toolbar event.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Bounds are saved only in the Normal state, so a maximized or minimized size is never
        /// stored as the size to restore.
        /// </summary>
        private void frmTagDefaults_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (WindowState == FormWindowState.Normal)
            {
                RegEdit.SaveSetting("HKEY_CURRENT_USER\\Software\\Northwind Imaging\\DbScanner\\TagDefaults", "Left", this.Left);
                RegEdit.SaveSetting("HKEY_CURRENT_USER\\Software\\Northwind Imaging\\DbScanner\\TagDefaults", "Top", this.Top);
                RegEdit.SaveSetting("HKEY_CURRENT_USER\\Software\\Northwind Imaging\\DbScanner\\TagDefaults", "Width", this.Width);
                RegEdit.SaveSetting("HKEY_CURRENT_USER\\Software\\Northwind Imaging\\DbScanner\\TagDefaults", "Height", this.Height);
            }
            //set ToolbarStatus when closing normally
            if ((string)this.Tag != "CloseFromMain")
            {
                SetScanWizardToolbarStatus();
            }
        }

        /// <summary>
        /// Ctrl+Tab and Up move to the cell above, and Tab and Down to the cell below. Each move
        /// reopens the editor when _IsInEdit is set, so typing continues in the new cell. Right is
        /// consumed with no action, other keys go to the grid, and errors from grid actions are
        /// ignored.
        /// </summary>
        private void gvwTableDetail_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Tab && e.Control)
            {
                try
                {
                    this.gvwTableDetail.PerformAction(UltraGridAction.AboveCell, false, false);
                    e.Handled = true;
                    if (_IsInEdit)
                    {
                        this.gvwTableDetail.PerformAction(UltraGridAction.EnterEditMode, false, false);
                    }
                }
                catch
                {
                }
            }
            else
            {
                switch (e.KeyCode)
                {
                    case (Keys.Up):

                        try
                        {
                            this.gvwTableDetail.PerformAction(UltraGridAction.AboveCell, false, false);
                            e.Handled = true;
                            if (_IsInEdit)
                            {
                                this.gvwTableDetail.PerformAction(UltraGridAction.EnterEditMode, false, false);
                            }
                        }
                        catch
                        {
                        }
                        break;
                    case (Keys.Tab):
                    case (Keys.Down):
                        try
                        {
                            this.gvwTableDetail.PerformAction(UltraGridAction.BelowCell, false, false);
                            e.Handled = true;
                            if (_IsInEdit)
                            {
                                this.gvwTableDetail.PerformAction(UltraGridAction.EnterEditMode, false, false);
                            }
                        }
                        catch
                        {
                        }
                        break;
                    case (Keys.Right):
                        break;
                }
            }
        }

        /// <summary>
        /// Enter while editing closes the editor and clears _IsInEdit, so arrow keys then move
        /// between cells without reopening one.
        /// </summary>
        private void gvwTableDetail_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (this.gvwTableDetail.ActiveCell != null && this.gvwTableDetail.ActiveCell.IsInEditMode)
            {
                if (e.KeyChar == (char)Keys.Enter)
                {
                    this.gvwTableDetail.PerformAction(UltraGridAction.ExitEditMode);
                    this._IsInEdit = false;
                }
            }
        }

        private void gvwTableDetail_KeyUp(object sender, KeyEventArgs e)
        {

        }

        /// <summary>
        /// A click marks edit mode as active for KeyDown's navigation.
        /// </summary>
        private void gvwTableDetail_ClickCell(object sender, ClickCellEventArgs e)
        {
            this._IsInEdit = true;
        }

        /// <summary>
        /// When the active cell is the first column of the first row, any grid action first leaves
        /// edit mode and clears _IsInEdit. The nested PerformAction raises this event again, and
        /// the ExitEditMode check stops it from recursing.
        /// </summary>
        private void gvwTableDetail_BeforePerformAction(object sender, BeforeUltraGridPerformActionEventArgs e)
        {
            if (this.gvwTableDetail.ActiveCell != null
                && this.gvwTableDetail.Rows.Count > 0)
            {
                if (this.gvwTableDetail.ActiveCell.Row.Index == 0 &&
                    this.gvwTableDetail.ActiveCell.Column.Index == 0)
                {
                    if (e.UltraGridAction != UltraGridAction.ExitEditMode)
                    {
                        this.gvwTableDetail.PerformAction(UltraGridAction.ExitEditMode);
                    }
                    this._IsInEdit = false;
                }
            }
        }

        #endregion

        /// <summary>
        /// Needs ScanProfile set. Archive-type destinations connect to the archive server and load
        /// document sets; DbCapture connects to the capture server. The time editor then takes its
        /// prompt from the culture's time separator and its mask from the culture's long time
        /// pattern in lowercase; for example, "HH:mm:ss" becomes "{LOC}hh:mm:ss".
        /// </summary>
        private void frmTagDefaults_Load(object sender, EventArgs e)
        {
            //Connect dbArchive server and dbCapture server
            if (m_ScanProfile.Destination == DestinationType.DbArchive ||
                m_ScanProfile.Destination == DestinationType.Indeterminate ||
                m_ScanProfile.Destination == DestinationType.DocumentSet)
            {
                ConnectDbArchive();
                m_DocumentSets = DbScannerHelper.LoadDocumentSets(false);
            }
            else
            {
                ConnectDbCapture();
            }

            cboTime.PromptChar = Convert.ToChar(Thread.CurrentThread.CurrentCulture.DateTimeFormat.TimeSeparator);
            cboTime.MaskInput = "{LOC}" + Thread.CurrentThread.CurrentCulture.DateTimeFormat.LongTimePattern.ToLower();

            txtCurrency.MaskInput = UIFactory.GetCurrencyMask();
        }

        /// <summary>
        /// Builds and binds the grid, then opens the first row, clears the layout's value lists,
        /// moves to the first field row and starts editing its DefaultValue. It assumes at least
        /// one row, because Rows[0] is read directly.
        /// </summary>
        private void frmTagDefaults_Shown(object sender, EventArgs e)
        {
            LoadEditMode();

            gvwTableDetail.Rows[0].Expanded = true;
            gvwTableDetail.ActiveRow = gvwTableDetail.Rows[0];

            gvwTableDetail.DisplayLayout.ValueLists.Clear();

            UltraGridRow row = (UltraGridRow)gvwTableDetail.ActiveRow;
            if (row.HasChild())
            {
                // In DocumentSet mode the first row is a table, so this steps into its first field
                // row, which has a DefaultValue cell.
                row = row.GetChild(ChildRow.First);
            }
            gvwTableDetail.ActiveRow = row;
            this.gvwTableDetail.ActiveCell = gvwTableDetail.ActiveRow.Cells["DefaultValue"];
            this.gvwTableDetail.PerformAction(UltraGridAction.EnterEditMode);
        }

        /// <summary>
        /// Connect DBArchive server
        /// </summary>
        private void ConnectDbArchive()
        {
            // Connects only when not already connected, and a failed connection is ignored so the
            // form still opens.
            try
            {
                if (!DbScannerHelper.isConnectDbArchive)
                {
                    DbScannerHelper.ConnectDbArchiveServer();
                }
            }
            catch { }
        }

        /// <summary>
        /// Connect dbcapture server
        /// </summary>
        private void ConnectDbCapture()
        {
            // Connects only when not already connected, and a failed connection is ignored so the
            // form still opens.
            try
            {
                if (!DbScannerHelper.isConnectDbCapture)
                {
                    DbScannerHelper.ConnectDbCaptureServer();
                }
            }
            catch { }
        }

        /// <summary>
        /// A value the cell cannot convert neither raises an error dialog nor keeps the editor
        /// open; CheckValidateCell reports problems through column errors instead.
        /// </summary>
        private void gvwTableDetail_CellDataError(object sender, CellDataErrorEventArgs e)
        {
            e.RaiseErrorEvent = false;
            e.StayInEditMode = false;
        }

        /// <summary>
        /// CellChange fires as the cell text changes, so the active row is validated on each edit
        /// rather than only when the user leaves the cell.
        /// </summary>
        private void gvwTableDetail_CellChange(object sender, CellEventArgs e)
        {
            CheckValidateCell(gvwTableDetail.ActiveRow);
        }

        #endregion

        #region UI Components
        /// <summary>
        /// Container for designer components, released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.Misc.UltraPanel ultraPanel2;
        private Infragistics.Win.Misc.UltraButton btnCancel;
        private System.Windows.Forms.BindingSource userInfoBindingSource;
        private Infragistics.Win.Misc.UltraButton btnOK;
        private UltraGrid gvwTableDetail;
        /// <summary>
        /// The date, time, currency, numeric and text editors below are hidden controls;
        /// InitializeRow attaches them to DefaultValue cells and columns.
        /// </summary>
        private Infragistics.Win.UltraWinSchedule.UltraCalendarCombo cboDate;
        private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor cboTime;
        private Infragistics.Win.UltraWinEditors.UltraCurrencyEditor txtCurrency;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtFloatingPoint;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtString;

        #endregion

        /// <summary>
        /// Releases the designer container when disposing, then lets the base form dispose.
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
        /// Creates and lays out the grid, the OK/Cancel panel and the five hidden editors, and
        /// wires the grid and form events handled above. The grid allows no adding, deleting or
        /// moving of columns and shows data errors on rows and cells, which makes
        /// CheckValidateCell's column errors visible.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FieldName");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FieldValue", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Descending, false);
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton1 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
            this.ultraPanel2 = new Infragistics.Win.Misc.UltraPanel();
            this.btnOK = new Infragistics.Win.Misc.UltraButton();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.userInfoBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.gvwTableDetail = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.cboDate = new Infragistics.Win.UltraWinSchedule.UltraCalendarCombo();
            this.cboTime = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.txtCurrency = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
            this.txtFloatingPoint = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.txtString = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraPanel2.ClientArea.SuspendLayout();
            this.ultraPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.userInfoBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvwTableDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCurrency)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFloatingPoint)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtString)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraPanel2
            // 
            this.ultraPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // ultraPanel2.ClientArea
            // 
            this.ultraPanel2.ClientArea.Controls.Add(this.btnOK);
            this.ultraPanel2.ClientArea.Controls.Add(this.btnCancel);
            this.ultraPanel2.Location = new System.Drawing.Point(12, 412);
            this.ultraPanel2.Margin = new System.Windows.Forms.Padding(2);
            this.ultraPanel2.Name = "ultraPanel2";
            this.ultraPanel2.Size = new System.Drawing.Size(330, 51);
            this.ultraPanel2.TabIndex = 18;
            this.ultraPanel2.Text = "ultraPanel2";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(171, 12);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 12;
            this.btnOK.Tag = "";
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(252, 12);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // gvwTableDetail
            // 
            this.gvwTableDetail.AllowDrop = true;
            this.gvwTableDetail.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.gvwTableDetail.DisplayLayout.Appearance = appearance1;
            this.gvwTableDetail.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridColumn1.CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
            ultraGridColumn1.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            ultraGridColumn1.Header.Caption = "Field Name";
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Width = 133;
            ultraGridColumn2.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            ultraGridColumn2.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            ultraGridColumn2.Header.Caption = "Field Value";
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Width = 345;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2});
            this.gvwTableDetail.DisplayLayout.BandsSerializer.AddRange(new Infragistics.Win.UltraWinGrid.UltraGridBand[] {
            ultraGridBand1});
            this.gvwTableDetail.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gvwTableDetail.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance3.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance3.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance3.BorderColor = System.Drawing.SystemColors.Window;
            this.gvwTableDetail.DisplayLayout.GroupByBox.Appearance = appearance3;
            appearance5.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gvwTableDetail.DisplayLayout.GroupByBox.BandLabelAppearance = appearance5;
            this.gvwTableDetail.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gvwTableDetail.DisplayLayout.GroupByBox.Hidden = true;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gvwTableDetail.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.gvwTableDetail.DisplayLayout.MaxColScrollRegions = 1;
            this.gvwTableDetail.DisplayLayout.MaxRowScrollRegions = 1;
            appearance9.BackColor = System.Drawing.SystemColors.Window;
            appearance9.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gvwTableDetail.DisplayLayout.Override.ActiveCellAppearance = appearance9;
            appearance10.BackColor = System.Drawing.SystemColors.Highlight;
            appearance10.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.gvwTableDetail.DisplayLayout.Override.ActiveRowAppearance = appearance10;
            this.gvwTableDetail.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.gvwTableDetail.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.gvwTableDetail.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.gvwTableDetail.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gvwTableDetail.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gvwTableDetail.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            this.gvwTableDetail.DisplayLayout.Override.CardAreaAppearance = appearance11;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.gvwTableDetail.DisplayLayout.Override.CellAppearance = appearance8;
            this.gvwTableDetail.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.gvwTableDetail.DisplayLayout.Override.CellPadding = 0;
            appearance14.BackColor = System.Drawing.SystemColors.Control;
            appearance14.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance14.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance14.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance14.BorderColor = System.Drawing.SystemColors.Window;
            this.gvwTableDetail.DisplayLayout.Override.GroupByRowAppearance = appearance14;
            appearance2.TextHAlignAsString = "Left";
            this.gvwTableDetail.DisplayLayout.Override.HeaderAppearance = appearance2;
            this.gvwTableDetail.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.Select;
            this.gvwTableDetail.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance15.BackColor = System.Drawing.SystemColors.Window;
            appearance15.BorderColor = System.Drawing.Color.Silver;
            this.gvwTableDetail.DisplayLayout.Override.RowAppearance = appearance15;
            this.gvwTableDetail.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.gvwTableDetail.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.gvwTableDetail.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.gvwTableDetail.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.gvwTableDetail.DisplayLayout.Override.SupportDataErrorInfo = Infragistics.Win.UltraWinGrid.SupportDataErrorInfo.RowsAndCells;
            appearance13.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gvwTableDetail.DisplayLayout.Override.TemplateAddRowAppearance = appearance13;
            this.gvwTableDetail.DisplayLayout.Override.WrapHeaderText = Infragistics.Win.DefaultableBoolean.True;
            this.gvwTableDetail.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gvwTableDetail.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gvwTableDetail.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.gvwTableDetail.Location = new System.Drawing.Point(12, 12);
            this.gvwTableDetail.Name = "gvwTableDetail";
            this.gvwTableDetail.Size = new System.Drawing.Size(330, 395);
            this.gvwTableDetail.TabIndex = 13;
            this.gvwTableDetail.ClickCell += new Infragistics.Win.UltraWinGrid.ClickCellEventHandler(this.gvwTableDetail_ClickCell);
            this.gvwTableDetail.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gvwTableDetail_KeyDown);
            this.gvwTableDetail.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.gvwTableDetail_InitializeRow);
            this.gvwTableDetail.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.gvwTableDetail_KeyPress);
            this.gvwTableDetail.CellDataError += new Infragistics.Win.UltraWinGrid.CellDataErrorEventHandler(this.gvwTableDetail_CellDataError);
            this.gvwTableDetail.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.gvwTableDetail_InitializeLayout);
            this.gvwTableDetail.CellChange += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.gvwTableDetail_CellChange);
            this.gvwTableDetail.KeyUp += new System.Windows.Forms.KeyEventHandler(this.gvwTableDetail_KeyUp);
            this.gvwTableDetail.BeforePerformAction += new Infragistics.Win.UltraWinGrid.BeforeUltraGridPerformActionEventHandler(this.gvwTableDetail_BeforePerformAction);
            // 
            // cboDate
            // 
            this.cboDate.AllowMonthPopup = false;
            this.cboDate.AutoSelect = false;
            this.cboDate.BackColor = System.Drawing.SystemColors.Window;
            this.cboDate.DateButtons.Add(dateButton1);
            this.cboDate.Location = new System.Drawing.Point(24, 155);
            this.cboDate.Name = "cboDate";
            this.cboDate.NonAutoSizeHeight = 21;
            this.cboDate.NullDateLabel = "";
            this.cboDate.Size = new System.Drawing.Size(121, 21);
            this.cboDate.TabIndex = 19;
            this.cboDate.Value = new System.DateTime(2011, 10, 10, 0, 0, 0, 0);
            this.cboDate.Visible = false;
            // 
            // cboTime
            // 
            this.cboTime.CausesValidation = false;
            this.cboTime.DateTime = new System.DateTime(0L);
            this.cboTime.DropDownButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Never;
            this.cboTime.Location = new System.Drawing.Point(24, 182);
            this.cboTime.MaskInput = "";
            this.cboTime.Name = "cboTime";
            this.cboTime.PromptChar = ' ';
            this.cboTime.Size = new System.Drawing.Size(83, 21);
            this.cboTime.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this.cboTime.SpinWrap = true;
            this.cboTime.TabIndex = 20;
            this.cboTime.Value = null;
            this.cboTime.Visible = false;
            // 
            // txtCurrency
            // 
            this.txtCurrency.AlwaysInEditMode = true;
            this.txtCurrency.Location = new System.Drawing.Point(24, 209);
            this.txtCurrency.MaskInput = "";
            this.txtCurrency.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.txtCurrency.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
            this.txtCurrency.Name = "txtCurrency";
            this.txtCurrency.Size = new System.Drawing.Size(100, 21);
            this.txtCurrency.TabIndex = 21;
            this.txtCurrency.Visible = false;
            // 
            // txtFloatingPoint
            // 
            this.txtFloatingPoint.Location = new System.Drawing.Point(24, 236);
            this.txtFloatingPoint.Name = "txtFloatingPoint";
            this.txtFloatingPoint.Size = new System.Drawing.Size(100, 21);
            this.txtFloatingPoint.TabIndex = 22;
            this.txtFloatingPoint.Visible = false;
            // 
            // txtString
            // 
            this.txtString.Location = new System.Drawing.Point(24, 263);
            this.txtString.Name = "txtString";
            this.txtString.Size = new System.Drawing.Size(100, 21);
            this.txtString.TabIndex = 23;
            this.txtString.Text = "ultraTextEditor1";
            this.txtString.Visible = false;
            // 
            // frmTagDefaults
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(354, 468);
            this.Controls.Add(this.txtString);
            this.Controls.Add(this.txtFloatingPoint);
            this.Controls.Add(this.txtCurrency);
            this.Controls.Add(this.cboTime);
            this.Controls.Add(this.cboDate);
            this.Controls.Add(this.gvwTableDetail);
            this.Controls.Add(this.ultraPanel2);
            this.Name = "frmTagDefaults";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Tag Default Entry/Review";
            this.Load += new System.EventHandler(this.frmTagDefaults_Load);
            this.Shown += new System.EventHandler(this.frmTagDefaults_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmTagDefaults_FormClosing);
            this.ultraPanel2.ClientArea.ResumeLayout(false);
            this.ultraPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.userInfoBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvwTableDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCurrency)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFloatingPoint)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtString)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
