using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace DbAcquire
{
    /// <summary>
    /// Displays and allows for creation/deletion of sources.
    /// </summary>
    partial class frmdbacScanSourcesConfig : System.Windows.Forms.Form
    {
        #region Constructor

        /// <summary>
        /// sourcesfolder is the home of all source containers and must end with a separator.
        /// acquire must not be null, since it loads the sources when the form is shown.
        /// </summary>
        public frmdbacScanSourcesConfig(string sourcesfolder, DbImageAcquire acquire)
        {
            InitializeComponent();

            // Instantiate common controls UI language factory and add this form
            COA.Globalization.UIFactory.Instance.AddForm(this);

            // Title for every message box this form raises.
            errortitle = COA.Globalization.MessageFactory.GetString("DbAcquire_Title", "DbAcquire");

            // Store properties
            m_sourcesfolder = sourcesfolder;
            m_acquire = acquire;
        }

        #endregion // Constructor

        #region Private Attributes

        private string m_sourcesfolder = "";
        /// <summary>
        /// Kept in the same order as the rows of lvSources, because the row index is used to look
        /// up a source.
        /// </summary>
        private System.Collections.Generic.List<DbAcqCommon.AcqSource> m_sources = new List<DbAcqCommon.AcqSource>();

        /// <summary>
        /// Title text for messageboxes
        /// </summary>
        private string errortitle = "DbAcquire";
        private string m_importfolder = "";
        private string m_postimportfolder = "";
        private string m_formcaption = "";

        // Scanner connectivity
        private DbImageAcquire m_acquire;

        // Enable/disable colour scanning for this user/system
        private bool m_colorpermitted;

        #endregion // Private Attributes

        #region Public Attributes

        /// <summary>
        /// Gets/sets the import folder value.  On form close set to user selected value.
        /// </summary>
        public string ImportFolder
        {
            get
            {
                return m_importfolder;
            }

            set
            {
                m_importfolder = value;
            }
        }
        /// <summary>
        /// Gets/sets the post import folder value.  On form close set to user selected value.
        /// </summary>
        public string PostImportFolder
        {
            get
            {
                return m_postimportfolder;
            }

            set
            {
                m_postimportfolder = value;
            }
        }

        /// <summary>
        /// Form caption - set by callee to context sensitive text.
        /// </summary>
        public string FormCaption
        {
            get
            {
                return m_formcaption;
            }

            set
            {
                m_formcaption = value;
            }
        }

        /// <summary>
        /// Enables/disables colour scanning for the sources configured from this form.
        /// </summary>
        public bool ColorPermitted
        {
            get
            {
                return m_colorpermitted;
            }

            set
            {
                m_colorpermitted = value;
            }
        }

        #endregion // Public Attributes

        #region Private Methods: See Also Events

        /// <summary>
        /// Loads sources list view columns
        /// </summary>
        private void LoadSourceListViewColumns()
        {
            // Initializes specifics of the ListView control.
            lvSources.Columns.Clear();
            // Widths 350 + 200 = 550 pixels fit within the 557 pixel wide list view.
            lvSources.Columns.Add(COA.Globalization.MessageFactory.GetString("DbAcquire_frmScanSources_SourceCol", "Source"),
                350, HorizontalAlignment.Left);
            lvSources.Columns.Add(COA.Globalization.MessageFactory.GetString("DbAcquire_frmScanSources_TypeCol", "Type"),
                200, HorizontalAlignment.Left);
        }

        /// <summary>
        /// Updates source list with refreshed view
        /// </summary>
        private void UpdateSources()
        {
            // Replaces the whole collection from disk. Row i of the list view stands for
            // m_sources[i], so every reload must be followed by UpdateSourcesDisplay before a row
            // index is used again.
            m_sources = m_acquire.GetSourcesProperties(m_sourcesfolder);
        }

        /// <summary>
        /// Updates source display with current entries in source collection
        /// </summary>
        private void UpdateSourcesDisplay()
        {
            // Get current index i.e. last selected     
            int selectedindex;
            // Read the selection before clearing, since Items.Clear drops it.
            if (lvSources.SelectedItems.Count > 0)
            {
                selectedindex = lvSources.SelectedItems[0].Index;
            }
            else
            {
                selectedindex = 0;
            }

            // Clear all entries
            lvSources.Items.Clear();

            // Build one list view item per source
            List<ListViewItem> lvitems = new List<ListViewItem>();

            lvitems.Clear();
            string stype;

            foreach (DbAcqCommon.AcqSource src in m_sources)
            {
                // Reset per source so each row gets its own type text.
                stype = "";
                ListViewItem lvitem = new ListViewItem();
                lvitems.Add(lvitem);

                // Text is source name
                lvitem.Text = src.Name;

                // Second col is the acquisition type
                if (src.AcquistionType == DbAcqCommon.Types.AcquisitionType.Kofax)
                {
                    if (src.FileImport)
                    {
                        stype = COA.Globalization.MessageFactory.GetString("DbAcquire_Kofax_FileImport_Source", "Kofax File Import");
                    }
                    else
                    {
                        stype = COA.Globalization.MessageFactory.GetString("DbAcquire_Kofax_Scan_Source", "Kofax Scanner");
                    }
                }
                else if (src.AcquistionType == DbAcqCommon.Types.AcquisitionType.DbTWAIN)
                {
                    stype = COA.Globalization.MessageFactory.GetString("DbAcquire_TWAIN_Scan_Source", "TWAIN Scanner");
                }
                else
                {
                    stype = COA.Globalization.MessageFactory.GetString("DbAcquire_DbFileImport_Source", "File Import");
                }

                // This second column must stay in step with the Type column added in
                // LoadSourceListViewColumns.
                lvitem.SubItems.Add(stype);
            }

            // Add the list to the view
            lvSources.Items.AddRange(lvitems.ToArray());

            // Reselect the previous item, or the first one if it no longer exists
            if (lvSources.Items.Count > 0)
            {
                // A stale index falls back to the first row. For example, deleting the third of
                // three sources leaves index 2 with a count of 2, so row 0 is selected.
                if (selectedindex < lvSources.Items.Count)
                {
                    lvSources.Items[selectedindex].Selected = true;
                }
                else
                {
                    lvSources.Items[0].Selected = true;
                }
            }
        }

        /// <summary>
        /// Create a new source - see also event
        /// </summary>
        private void CreateSource()
        {
            // Stop before any disk write when the home folder is not known.
            if (string.IsNullOrEmpty(m_sourcesfolder))
            {
                MessageBox.Show(COA.Globalization.MessageFactory.GetString("DbAcquire_Err_InvalidSourceRef", "Sources home directory reference is not valid."),
                   errortitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Check the base sources folder exists
            try
            {
                // Create if not there
                Directory.CreateDirectory(m_sourcesfolder);
            }
            catch (Exception ex)
            {
                DbAcqCommon.Globals.LogErrorMessage(ex.ToString());
                MessageBox.Show(COA.Globalization.MessageFactory.GetString("DbAcquire_Err_FailedToCreateSourceDir", "Failed to create sources home directory, check sources folder availability/permissions."),
                    errortitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Create a new out of the box acqusition
            int nextsubdir = m_acquire.NextDirectoryIndex();

            // Set up the default source container and properties file
            DbAcqCommon.AcqSource acqsource = new DbAcqCommon.AcqSource();
            // The sources folder must already end with a directory separator, because the name is
            // appended directly. For example "C:\Sources\" with index 3 gives
            // "C:\Sources\Acquire3\".
            acqsource.Folder = m_sourcesfolder + "Acquire" + nextsubdir + Path.DirectorySeparatorChar;
            // New sources are saved as file import before the dialog opens.
            acqsource.AcquistionType = DbAcqCommon.Types.AcquisitionType.DbFileImport;

            // The folder and its properties file are written before the dialog opens, so the
            // dialog edits a source that already exists on disk. A cancel must remove it again
            // below.
            if (!CreateSourceContainer(acqsource))
            {
                MessageBox.Show(COA.Globalization.MessageFactory.GetString("DbAcquire_Err_UnableToCreateSourceFolder", "Unable to provide source storage."),
                    errortitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Call the properties dialog
            frmdbacScanSourceConfig frm = new frmdbacScanSourceConfig(m_acquire, acqsource, frmdbacScanSourceConfig.OperationTypes.OP_PROPERTIES);

            // Mark source as new and therefore we may delete if not confirmed
            frm.CreateNew = true;
            // Import folders are handed to the dialog only when creating a source, not when
            // configuring one.
            frm.ImportFolder = m_importfolder;
            frm.PostImportFolder = m_postimportfolder;

            // Update with the common sources folder aquisition defaults before user updates
            frm.SetAquisitionDefaults();

            // Enable / disable colour scanning
            frm.ColorPermitted = m_colorpermitted;

            frm.AcqSource = acqsource;

            // Present modal dialog
            frm.ShowDialog();

            // If the user not wants this then delete the container
            if (!frm.OKClicked)
            {
                // Removes the container created above, so a cancelled create leaves no folder
                // behind.
                DbAcqCommon.Globals.PurgeFolder(acqsource.Folder);
            }

            frm.Close();

            // Update sources.
            UpdateSources();

            // Update the display
            UpdateSourcesDisplay();
        }

        /// <summary>
        /// Creates a new source container
        /// </summary>
        /// <param name="acqsource"></param>
        /// <returns></returns>
        private bool CreateSourceContainer(DbAcqCommon.AcqSource acqsource)
        {
            try
            {
                System.IO.Directory.CreateDirectory(acqsource.Folder);
            }
            catch (Exception ex)
            {
                DbAcqCommon.Globals.LogErrorMessage(ex.ToString());
                return false;
            }

            // A source counts as created only when both the folder and its properties file were
            // written.
            if (!m_acquire.SaveProperties(acqsource))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Deletes a source container
        /// </summary>
        /// <param name="acqsource"></param>
        private void DeleteSourceContainer(DbAcqCommon.AcqSource acqsource)
        {
            DbAcqCommon.Globals.PurgeFolder(acqsource.Folder);
        }

        /// <summary>
        /// Configure selected source
        /// </summary>
        private void ConfigureSource()
        {
            int index = 0;
            if (lvSources.SelectedItems.Count == 0)
            {
                MessageBox.Show("You have not selected a source.",
                errortitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            index = lvSources.SelectedItems[0].Index;
            // Guards against a list view that still holds more rows than the reloaded collection.
            if (index < 0 || index >= m_sources.Count)
            {
                MessageBox.Show("Source display is out of date.", errortitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Get the selected source
            DbAcqCommon.AcqSource acqsource = m_sources[index];

            // Create the dialog
            frmdbacScanSourceConfig frm = new frmdbacScanSourceConfig(m_acquire, acqsource, frmdbacScanSourceConfig.OperationTypes.OP_PROPERTIES);

            // Enable / disable colour scanning
            frm.ColorPermitted = m_colorpermitted;

            frm.AcqSource = acqsource;

            frm.ShowDialog();

            frm.Close();

            // Update
            UpdateSources();

            UpdateSourcesDisplay();
        }

        /// <summary>
        /// Delete source file/container immediately
        /// </summary>
        private void DeleteSource()
        {
            int index = 0;
            if (lvSources.SelectedItems.Count == 0)
            {
                MessageBox.Show("You have not selected a source.",
                errortitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            index = lvSources.SelectedItems[0].Index;
            if (index < 0 || index >= m_sources.Count)
            {
                MessageBox.Show("Source display is out of date.", errortitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Get the selected source
            DbAcqCommon.AcqSource acqsource = m_sources[index];

            // Purges the folder on disk at once. Nothing can be restored after the confirmation in
            // btnDelete_Click.
            DeleteSourceContainer(acqsource);

            // Update sources.
            UpdateSources();

            // Update the display after config changes.
            UpdateSourcesDisplay();
        }

        /// <summary>
        /// Initialise controls appropriately 
        /// </summary>
        private void ControlsStatus()
        {
            // If no items display are disable the config, clear and delete buttons
            if (lvSources.Items.Count == 0)
            {
                // With no rows only Create stays usable, and focus moves to it.
                btnConfig.Enabled = false;
                btnDelete.Enabled = false;
                btnCopy.Enabled = false;

                // Focus for Button click
                TrySelectControl(btnCreateNew);
                return;
            }

            // If nothing is selected then also disable config, clear and delete buttons
            if (lvSources.SelectedItems.Count == 0)
            {
                // Rows exist but none is selected, so only Create and Close remain usable.
                btnConfig.Enabled = false;
                btnDelete.Enabled = false;
                btnCopy.Enabled = false;
                return;
            }

            // Focus for Button click
            TrySelectControl(btnConfig);

            // Otherwise all buttons available
            btnConfig.Enabled = true;
            btnDelete.Enabled = true;
            btnCopy.Enabled = true;
        }

        /// <summary>
        /// Try catch wrapper on active control set
        /// </summary>
        /// <param name="objctl"></param>
        private void TrySelectControl(Control objctl)
        {
            // Focus is cosmetic, so a failure to set ActiveControl is ignored rather than stopping
            // the button update.
            try
            {
                // Focus for Button click
                ActiveControl = objctl;
            }

            // Bury any exceptions e.g. if control disabled.
            catch
            {
            }
        }

        /// <summary>
        /// Copy settings from an existing source.
        /// </summary>
        private void CopySource()
        {
            int index = 0;
            if (lvSources.SelectedItems.Count == 0)
            {
                MessageBox.Show("You have not selected a source.",
                errortitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            index = lvSources.SelectedItems[0].Index;
            if (index < 0 || index >= m_sources.Count)
            {
                MessageBox.Show("Source display is out of date.", errortitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Get the selected source
            DbAcqCommon.AcqSource acqsource = m_sources[index];

            // Create the dialog
            frmdbacScanSourceCopy frm = new frmdbacScanSourceCopy(m_acquire, acqsource);

            frm.ShowDialog();

            frm.Close();

            // Update
            UpdateSources();

            UpdateSourcesDisplay();
        }
        #endregion // Private Methods:  See Also Events

        #region Event Handlers

        /// <summary>
        /// Load event handler.
        /// </summary>
        private void frmdbacScanSourcesConfig_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Displays the form and initialises state
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmdbacScanSourcesConfig_Shown(object sender, EventArgs e)
        {
            // Only a non-empty caption replaces the designer text, and it must be set before the
            // form is shown.
            if (!string.IsNullOrEmpty(m_formcaption))
            {
                this.Text = m_formcaption;
            }

            // Set up columns
            LoadSourceListViewColumns();

            // Update the source Collection
            UpdateSources();

            // From the collection
            UpdateSourcesDisplay();

            // Initialise controls
            ControlsStatus();

            // If no scan sources then add a new one, avoiding toogle glitch
            if (lvSources.SelectedItems.Count == 0)
            {
                // UpdateSourcesDisplay selects a row whenever any exist, so no selection here
                // means the list is empty. If the user cancels the new source, the list stays
                // empty and only Create is enabled.
                CreateSource();
                // Run again after the create so the buttons match the refreshed list.
                ControlsStatus();
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // A form shown with ShowDialog is not disposed when closed, so its properties stay
            // readable by the caller.
            this.Close();
        }

        private void btnConfig_Click(object sender, EventArgs e)
        {
            ConfigureSource();
            ControlsStatus();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show(COA.Globalization.MessageFactory.GetString("DbAcquire_DeleteSourceConfirm", "Are you sure you want to delete scan source?"),
                errortitle, MessageBoxButtons.YesNo, MessageBoxIcon.Information);
            // Any answer other than Yes leaves the source and the list untouched.
            if (result == DialogResult.Yes)
            {
                DeleteSource();
                ControlsStatus();
            }
        }

        private void lvSources_DoubleClick(object sender, EventArgs e)
        {
            ConfigureSource();
        }

        private void btnCreateNew_Click(object sender, EventArgs e)
        {
            CreateSource();
            ControlsStatus();
        }

        private void btnCopy_Click(object sender, EventArgs e)
        {
            CopySource();
        }
        #endregion // Event Handlers

    }//End of Form
}
