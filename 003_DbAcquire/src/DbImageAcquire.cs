/*
 * Turns configured acquisition sources into lists of Page objects by driving one of three paths:
 * the KScan and Kimgp ActiveX controls on a scanner or disk channel, a DbTWAIN form, or a direct
 * file import through ImageHandler. Each source is a subfolder of a sources root that holds a
 * ScanSource.xml, and sources are matched by Name without regard to case. The settings and
 * acquisition entry points check IsBusy, resolve the source with ConnectToSource and then dispatch
 * on AcquisitionType. Control events, the TWAIN PageEnd2 callback and the import loop all append
 * to the shared m_pages list, which ImageAcquire copies out, logs and clears.
 */
using System; 
using System.Collections; 
using System.ComponentModel; 
using System.Collections.Generic; 
using System.Text; 
using System.Windows.Forms; 
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using AxKScanLib;
using AxKimgpLib;
using KScanLib;
using KimgpLib;
using BlackIceBarcodes;
using DbAcqCommon;
using DbAcqCommon.Types;
using static DbAcquire.PrivateProfile;
 
namespace DbAcquire
{
	/// <summary>
	/// Holds state that lasts across calls: the KScan and Kimgp controls once loaded, a reserved
	/// device, cached property objects and the page list of the current run. Methods show modal
	/// dialogs and call Application.DoEvents, and no field is locked, so calls run one at a time on
	/// the UI thread. m_deviceprocessing and m_dialogisopen are the only flags that IsBusy and
	/// DeviceBusy test to refuse overlapping work.
	/// </summary>
	public class DbImageAcquire: System.ComponentModel.Component
	{
		#region Member variables

		/// <summary>
		/// Values stored in m_acquireerrorstatus. Zero is the reset value, which ImageAcquire
		/// replaces with the page count at the end of a run. ACQUIRED_ABORTED is set by user aborts
		/// and by KScan error 20028. ACQUIRED_ERROR is set by other KScan errors, by PageStart
		/// exceptions and by failed import copies. Both negative codes reach callers through the
		/// int-returning ImageAcquire overloads.
		/// </summary>
		private const int YET_TO_ACQUIRE = 0;
		private const int ACQUIRED_ABORTED = -1;
		private const int ACQUIRED_ERROR = -2;
 
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Reused by GetFileImportsCommonDialog, which resets its title, file name, filter, start
		/// folder and multiselect flag on every call.
		/// </summary>
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		/// <summary>
		/// Assigned only in kfxLoadControls, from the controls hosted by a frmKfxLic form, and the
		/// event handlers are attached there at the same time. Both fields stay null when the
		/// runtime is not registered. Most kfx methods read these fields without a null check, so
		/// they are reached only after KfxLoaded or kfxConnectToChannel has succeeded.
		/// </summary>
		private AxKScanLib.AxKScan axKScan1;
		private AxKimgpLib.AxKImgp axKImgp1;
 
		/// <summary>
		/// Sources root from the last ManageSources, DeviceSettings, Barcodes or ImageAcquire call,
		/// with a trailing separator. The one-argument overloads of NextDirectoryIndex,
		/// ConnectToSource, FindAcquisitionSource and GetAcquisitionSourceOccurences read this
		/// field, so they give results for that root only after one of those calls.
		/// </summary>
		private string m_sourcesfolder = "";
		/// <summary>
		/// Number used for the next PG output file on the KScan and TWAIN paths. It is reseeded
		/// from NextFileIndex(targetfolder) before each run, so numbering continues after files
		/// already in the folder. axKScan1_PageEnd advances it once per kept side and does not
		/// advance it for discarded sides.
		/// </summary>
		private int m_acquireoutfileidx = 1;
		/// <summary>
		/// Page created by the latest front-side event. Back-side events in axKScan1_PageEnd and
		/// ProcessPageEndEvent write into this same object, so a back event relies on a front event
		/// having come earlier in the same run.
		/// </summary>
		private Page m_acquiredpage;
		/// <summary>
		/// Target folder of the current internal ImageAcquire run, with a trailing separator;
		/// axKScan1_PageEnd puts it in front of every output file name.
		/// </summary>
		private string m_scantargetfolder = "";
		/// <summary>
		/// True only between the start and the end of the public ImageAcquire. IsBusy and
		/// DeviceBusy test it to refuse overlapping calls.
		/// </summary>
		private bool m_deviceprocessing;
		/// <summary>
		/// Files chosen for the current import, after sorting and after the single-page trim.
		/// axKScan1_PageStart walks this array with m_fimpfileindex, and BatchStart sizes the KScan
		/// progress bar from its length.
		/// </summary>
		private string[] m_fileimports;
		/// <summary>
		/// Count of m_fileimports entries already handed to KScan. It also serves as the index of
		/// the next file and as the 1-based FileIndex stored in each FimpRef.
		/// </summary>
		private int m_fimpfileindex;
		/// <summary>
		/// Pages already fed from the current import file. KScan pages are 1-based, so PSPage is
		/// set to this value plus one before the value is incremented.
		/// </summary>
		private short m_fimppaneidx;
		/// <summary>
		/// Number of PageEnd events in the current KScan run, reset in kfxImageAcquire. This value
		/// minus one indexes m_fimpflattenedrefs, which assumes exactly one PageStart ref for each
		/// PageEnd.
		/// </summary>
		private int m_pageendexecuted;
        /// <summary>
        /// Set by the progress form's intervention callback and polled by fimpImageFileImport after
        /// each output page and after each source file. It is cleared at the start of every import.
        /// </summary>
        private bool m_dbfimpabort;
		/// <summary>
		/// Source of the most recent public ImageAcquire. Event handlers and helpers that do not
		/// receive the source as an argument read PostImportSource, ProgressDisplay and
		/// BarcodeDefer from here.
		/// </summary>
		private DbAcqCommon.AcqSource m_acqsource;
		/// <summary>
		/// Cached property objects. ResetAcquisitionCache sets all four to null. Each acquisition
		/// path reloads its XML when cache mode is off or its object is null, and otherwise keeps
		/// any edits made in the configuration dialog.
		/// </summary>
		private DbAcqCommon.TWAINProps m_twainprops;
        private DbAcqCommon.FileImportProps m_fimpprops;
        private DbAcqCommon.AbFrBarcodeProps m_abfrbarcodeprops;
        private DbAcqCommon.BIBarcodeProps m_bibarcodeprops;
		/// <summary>
		/// Current TWAIN form. twnImageAcquire and every twn wrapper replace it with a new
		/// instance. twBIGetBarcodes reads barcode results from it, so it must be the form that
		/// produced the page being handled.
		/// </summary>
		private DbTWAIN.frmTWAIN m_frmTWAIN = new DbTWAIN.frmTWAIN();
		private bool m_dialogisopen = false;
        /// <summary>
        /// KScan progress form. axKScan1_BatchStart creates it when UseProgressDialog allows,
        /// PageEnd updates it for disk imports, and axKScan1_BatchEnd closes it. The separate
        /// barcode pass and the direct file import use their own local progress forms instead.
        /// </summary>
        private frmdbacProgress frmprog = null;
        /// <summary>
        /// Copied back from frmdbacScanSourceConfig after a configuration dialog shown during
        /// acquisition. The next settings or acquisition entry point sees it set and calls
        /// ResetAcquisitionCache, so the next run reloads its settings from disk.
        /// </summary>
        private bool m_devicesettingsdirty = false;
        /// <summary>
        /// One FimpRef for each page fed to KScan during a disk import, in feed order, holding the
        /// source file, the page number and the 1-based file number. It is cleared before each
        /// KScan import, and PageEnd reads it by event count.
        /// </summary>
        private List<FimpRef> m_fimpflattenedrefs = new List<FimpRef>();
        /// <summary>
        /// Colour mode used for disk-channel imports in place of the control's ScanColorMode, which
        /// kfxImageScan uses for scanners. It is read from and written to a Color key in
        /// KofaxSource.ini only when the source is a file import. ColorToString and ColorToValue
        /// round-trip only bitonal and 256-colour, so any other value is saved as bitonal.
        /// </summary>
        private KScanLib.enumContants m_kfxcolormode = KScanLib.enumContants.KSSCANCOLORMODEBITONAL;
        /// <summary>
        /// Cleared by kfxImageAcquire and set by axKScan1_ErrorEvent. kfxImageScan returns false if
        /// it is set after the start action.
        /// </summary>
        private bool m_kfxerrorreported = false;
        /// <summary>
        /// Holds zero, a page count or one of the negative constants; the int-returning
        /// ImageAcquire overloads return it. The message is read through LastErrorMessgage, and
        /// only the public ImageAcquire resets it.
        /// </summary>
        private int m_acquireerrorstatus = 0;
        private string m_acquireerrorstatusmsg = "";
        /// <summary>
        /// AbFr engine loaded by AbFrLoadIfSpecified. It is null when the module is not configured
        /// or failed to load, and Dispose unloads it.
        /// </summary>
        private DbAcqCommon.AbFrEngine m_abbyybarcodes = null;
        /// <summary>
        /// Barcodes flag of the current TWAIN run, read by ProcessPageEndEvent. The PageEnd2
        /// callback carries only the file name, the side and the deleted flag, so this field is how
        /// the handler learns whether barcodes were requested.
        /// </summary>
        private bool m_twbarcodes = false;
        /// <summary>
        /// Set to false at the start of each KScan run and set to true by the first PageEnd.
        /// axKScan1_ErrorEvent therefore ignores error 20025 only once at least one page has
        /// arrived.
        /// </summary>
        private bool m_ignorepaperout = false;
        /// <summary>
        /// Localized title for message boxes, looked up once per instance, with DbAcquire as the
        /// fallback text.
        /// </summary>
        private string errortitle = COA.Globalization.MessageFactory.GetString("DbAcquire_Title", "DbAcquire");
 
        private void backgroundWorker1_RunWorkerCompleted(
            object sender, RunWorkerCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Pages of the run in progress, filled by axKScan1_PageEnd, ProcessPageEndEvent and the
        /// direct file import loop. The internal ImageAcquire clears it before and after each run
        /// and gives callers copies, so it holds data only while a run is active.
        /// </summary>
        private List<Page> m_pages = new List<Page>();

		#endregion Member variables 

		#region Constructors

		public DbImageAcquire()
        {
            InitializeComponent();
        }

		/// <summary>
		/// Adds this component to the container before initialising it. Disposing the container
		/// therefore also calls Dispose here, which unreserves any reserved KScan device.
		/// </summary>
		public DbImageAcquire(System.ComponentModel.IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			InitializeComponent();
		}
		#endregion
 
		#region Dispose

		/// <summary>
		/// Runs its cleanup only when disposing is true, in this order: the designer container,
		/// then UnconnectCurrentDevice to release a reserved KScan device, then UnloadEngine when
		/// an AbFr engine is held. UnconnectCurrentDevice returns without doing anything when the
		/// controls were never loaded.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
            if (disposing)
            {
                UnconnectCurrentDevice();
                if (m_abbyybarcodes != null)
                {
                    m_abbyybarcodes.UnloadEngine();
                }
            }

			base.Dispose( disposing );
		}


        #endregion



		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.FileName = "openFileDialog1";

		}

		#endregion

		#region Member functions

        /// <summary>
        /// Uses the root stored by the last public entry point. Before any such call
        /// m_sourcesfolder is empty, the directory listing throws, and the result is 1.
        /// </summary>
        internal int NextDirectoryIndex()
        {
            return NextDirectoryIndex(m_sourcesfolder);

        }


        /// <summary>
        /// Finds the next free number for an ACQUIRE&lt;N&gt; subfolder: one more than the largest
        /// N among immediate subfolders whose name starts with ACQUIRE in any case and continues
        /// with an integer. For example, folders ACQUIRE3, acquire10 and ACQUIREtmp give 11, and no
        /// match gives 1. Any exception while listing, such as a missing root, also returns 1.
        /// </summary>
        internal int NextDirectoryIndex(string sourcesfolder)
        {
            int highestiindex = 0;
            string strfoldername = "";
            string strfix = "ACQUIRE";
            string[] dirs = null;
            int j = 0;
            int len = 0;
            string addname = "";
            int idxval = 0;

            try
            {
                dirs = System.IO.Directory.GetDirectories(sourcesfolder);

                foreach (string dir in dirs)
                {
                    // GetDirectories returns full paths, so the last separator marks where the
                    // folder name begins. A path that ends in a separator is skipped by the next
                    // check.
                    j = dir.LastIndexOf(Path.DirectorySeparatorChar);
                    if (j > -1)
                    {
                        if (j < dir.Length - 1)
                        {
                            strfoldername = dir.Substring(j + 1);
 
                            // Check if the current folder name starts with the prefix ACQUIRE

                            len = strfix.Length;
                            // The name must be strictly longer than the prefix, so a folder named
                            // just ACQUIRE is ignored rather than parsed as an empty number.
                            if (strfoldername.Length > len)
                            {
                                if (strfoldername.Substring(0, len).ToUpper() == strfix)
                                {
                                    addname = strfoldername.Substring(len);
                                    idxval = 0;
                                    // Int32.TryParse with default styles accepts a sign and
                                    // surrounding spaces. ACQUIRE-2 therefore parses, but it never
                                    // exceeds the starting value 0, so it never changes the
                                    // result.
                                    if (Int32.TryParse(addname, out idxval))
                                    {
                                        if (idxval > highestiindex)
                                        {
                                            highestiindex = idxval;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                return 1;
            }

            return highestiindex + 1;

        }

        internal string GetSourcesFolder()
        {
            return m_sourcesfolder;

        }

        /// <summary>
        /// Retrieve the names of the configured acquisition sources.
        /// </summary>
        /// <returns></returns>
        public List<String> GetSources(string sourcesfolder)
        {
            // Returns the Name from every immediate subfolder holding a ScanSource.xml that loads
            // and has a non-empty Name, in the order GetDirectories gives them. Duplicate names
            // are kept, and folders whose XML fails to load are skipped silently. A failure while
            // listing is logged and the names gathered so far are returned, so a missing root
            // gives an empty list.
            List<String> sources;
            string[] dirs = null;
            string strpathtoini = "";
            DbAcqCommon.AcqSource acqconfig;
            string errormessage = "";
            string strversion = "";

            strversion = GetDbAcquireVersion();
			DbAcqCommon.Globals.LogEventMessage("DbAcquire Version " + strversion);

            DbAcqCommon.Globals.LogEventMessage("Started GetSources");

            sources = new List<String>();
 
            // Retrieve a list of source directories from the source root folder, then check each 
            // directory for the XML file that will denote that the folder is an active folder.

            try
            {
                dirs = System.IO.Directory.GetDirectories(sourcesfolder);

                foreach (string dir in dirs)
                {
                    // Path.Combine is used because GetDirectories returns paths without a trailing
                    // separator, unlike the Folder values set elsewhere in this class.
                    strpathtoini = Path.Combine(dir, "ScanSource.xml");
                    if (File.Exists(strpathtoini))
                    {
                        acqconfig = new DbAcqCommon.AcqSource();
                        if (acqconfig.LoadXML(strpathtoini, ref errormessage))
                        {
                            if (!string.IsNullOrEmpty(acqconfig.Name))
                            {
                                sources.Add(acqconfig.Name);
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                DbAcqCommon.Globals.LogErrorMessage(
                    ex.ToString());
            }

			DbAcqCommon.Globals.LogEventMessage("Finished GetSources" + 
                ", count:" + sources.Count);

            return sources;

        }

        /// <summary>
        /// Same scan as GetSources, but returns the loaded AcqSource objects. Folder is overwritten
        /// with the directory where the XML was found plus a trailing separator, because later code
        /// builds paths as Folder + file name by plain concatenation.
        /// </summary>
        internal List<DbAcqCommon.AcqSource> GetSourcesProperties(string sourcesfolder)
        {
            List<DbAcqCommon.AcqSource> sources;
            string[] dirs = null;
            string strpathtoini = "";
            DbAcqCommon.AcqSource acqconfig;
            string errormessage = "";


            sources = new List<DbAcqCommon.AcqSource>();
 
            // Retrieve a list of source directories from the source root folder, then check each 
            // directory for the XML file that will denote that the folder is an active folder.

            try
            {
                dirs = System.IO.Directory.GetDirectories(sourcesfolder);

                foreach (string dir in dirs)
                {
                    strpathtoini = Path.Combine(dir, "ScanSource.xml");
                    if (File.Exists(strpathtoini))
                    {
                        acqconfig = new DbAcqCommon.AcqSource();
                        if (acqconfig.LoadXML(strpathtoini, ref errormessage))
                        {
                            if (!string.IsNullOrEmpty(acqconfig.Name))
                            {
                                string strfolder = dir;
                                DbAcqCommon.Globals.AppendTrailingDirSeparators(ref strfolder);
                                acqconfig.Folder = strfolder;
                                sources.Add(acqconfig);
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                DbAcqCommon.Globals.LogErrorMessage(ex.ToString());
            }

            return sources;

        }

		/// <summary>
		/// Reports busy without showing anything. It is true while the public ImageAcquire runs,
		/// while a settings or barcode dialog opened through this class is up, or while the loaded
		/// KScan control reports that it is busy. An exception from the control is logged and the
		/// result is false.
		/// </summary>
		public bool DeviceBusy
		{
			get
			{
				if (m_deviceprocessing == true) 
                {
					return true;
				}
				if (m_dialogisopen == true)
                {
					return true;
				}
                try
                {
                    if (axKScan1 != null)
                    {
                        if (axKScan1.DeviceBusy == true)
                        {
                            return true;
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    DbAcqCommon.Globals.LogErrorMessage(ex.ToString());
                }
                return false;
			}
		}

        /// <summary>
        /// Like DeviceBusy, but shows a message and ignores the KScan control's own busy state.
        /// Only the first matching reason is reported.
        /// </summary>
        private bool IsBusy()
        {
            if (m_deviceprocessing == true)
            {
                MessageBox.Show("Image acquisition process currently in operation.",
                    errortitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                return true;
            }
            if (m_dialogisopen == true)
            {
                MessageBox.Show("Image acquisition dialog is currently open,\r\nthis must be closed before attempting this operation.",
                    errortitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Forwards with an empty post-import folder.
        /// </summary>
        public void ManageSources(string sourcesfolder, string importfolder,
            bool colorpermitted)
        {
            ManageSources(sourcesfolder, importfolder, "", colorpermitted);
        }

        /// <summary>
        /// Opens the source list form on sourcesfolder. importfolder gets a trailing separator only
        /// when it is non-empty, so an empty value stays empty rather than turning into a root
        /// path; sourcesfolder always gets one. A pending dirty cache is reset first.
        /// m_sourcesfolder is stored before the form is built because the form is given this
        /// component, whose one-argument overloads read that field.
        /// </summary>
        public void ManageSources(string sourcesfolder, string importfolder,
            string postimportfolder, bool colorpermitted)
        {
			string strversion = "";

            if (this.IsBusy())
            {
                return;
            }

            if (!String.IsNullOrEmpty(importfolder))
            {
                DbAcqCommon.Globals.AppendTrailingDirSeparators(ref importfolder);
            }

            strversion = GetDbAcquireVersion();
            DbAcqCommon.Globals.LogEventMessage("DbAcquire Version " + strversion);
			
            DbAcqCommon.Globals.LogEventMessage(
				"Started ManageSources sourcesfolder:" + 
                sourcesfolder + " importfolder:" + importfolder);

            // Append any required trailing directory characters to the root directory 
            // that have not already been specified by the client.

            DbAcqCommon.Globals.AppendTrailingDirSeparators(ref sourcesfolder);

            if (m_devicesettingsdirty == true)
            {
                ResetAcquisitionCache();
            }

            m_sourcesfolder = sourcesfolder;
            frmdbacScanSourcesConfig frmSources = new 
                frmdbacScanSourcesConfig(sourcesfolder, this);

            // The caption template takes the assembly version as its single placeholder.
            frmSources.FormCaption = String.Format(
                COA.Globalization.MessageFactory.GetString(
                "DbAcquire_frmScanSources_Caption",
                "DbAquire ({0})"),
                GetDbAcquireVersion());
            frmSources.ColorPermitted = colorpermitted;
            frmSources.ImportFolder = importfolder;
            frmSources.PostImportFolder = postimportfolder;
            // The form is modal, so the method returns only after it closes; settings the form
            // saved are not reloaded here.
            frmSources.ShowDialog();

            DbAcqCommon.Globals.LogEventMessage("Finished ManageSources");
        }

        /// <summary>
        /// Drops all cached property objects so the next run reloads its XML. It also unreserves
        /// the KScan device, so the next connection resets, reserves and re-reads KofaxSource.ini.
        /// The dirty flag is cleared last, after both steps have run.
        /// </summary>
        private void ResetAcquisitionCache()
        {
            m_twainprops = null;
            m_bibarcodeprops = null;
            m_abfrbarcodeprops = null;
            m_fimpprops = null;
            // If a device has been connected reset it in order to load changed settings
            UnconnectCurrentDevice();
            m_devicesettingsdirty = false;
        }

        /// <summary>
        /// Chains through the three-argument overload, so both import folders end up empty.
        /// </summary>
        public void ManageSources(string sourcesfolder,
			bool colorpermitted)
        {
            ManageSources(sourcesfolder, "", colorpermitted);
        }

		/// <summary>
		/// Opens the device settings for one named source, then writes ScanSource.xml whether or
		/// not the dialog was confirmed. This saves any FileImport value that kfxConnectToChannel
		/// changed. m_dialogisopen is raised after the busy check and lowered at the end, so other
		/// entry points refuse to run in the meantime.
		/// </summary>
		public void DeviceSettings(string sourcesfolder, string sourcename, bool colorpermitted)
		{
			string strversion = "";
			string errormessage = "";

            if (IsBusy() == true)
            {
                return;
            }

            strversion = GetDbAcquireVersion();
            DbAcqCommon.Globals.LogEventMessage("DbAcquire Version " + strversion);

			DbAcqCommon.Globals.LogEventMessage("Started DeviceSettings");

            m_dialogisopen = true;
            if (m_devicesettingsdirty == true)
            {
                ResetAcquisitionCache();
            }

            // Append any missing trailing characters to the path name specified

            DbAcqCommon.Globals.AppendTrailingDirSeparators(ref sourcesfolder);

            m_sourcesfolder = sourcesfolder;
            DbAcqCommon.AcqSource acqsource = 
                ConnectToSource(sourcesfolder, sourcename);
            if (acqsource != null)
            {
                DeviceSettings(acqsource, colorpermitted, true, true);
                acqsource.SaveXML(acqsource.Folder + "ScanSource.xml", ref errormessage);
            }
            m_dialogisopen = false;
            DbAcqCommon.Globals.LogEventMessage("Finished DeviceSettings");
        }

        /// <summary>
        /// Dispatches on AcquisitionType. The Kofax path connects the channel first, stops quietly
        /// on failure because kfxConnectToChannel has already shown the reason, and honours
        /// loadsettings. The DbTWAIN path and the file import fallback always reload their XML into
        /// the cached object before showing their dialog. Any type other than Kofax and DbTWAIN is
        /// treated as a file import.
        /// </summary>
        internal void DeviceSettings(DbAcqCommon.AcqSource acqsource, bool colorpermitted, 
            bool loadsettings, bool savechanges)
        {
            string strerrmsg = "";
            int channelidx = 0;

            if (acqsource.AcquistionType == DbAcqCommon.Types.AcquisitionType.Kofax)
            {
                channelidx = kfxConnectToChannel(acqsource);

                // Zero means the controls or the channel are missing, and a negative value means a
                // device action failed; both have already been reported.
                if (channelidx <= 0)
                {
                    return;
                }

                kfxDeviceSettings(acqsource, colorpermitted,
                    loadsettings, savechanges);
                return;
            }

            if (acqsource.AcquistionType == DbAcqCommon.Types.AcquisitionType.DbTWAIN)
            {
                if (m_twainprops == null)
                {
                    m_twainprops = new DbAcqCommon.TWAINProps();
                }
                m_twainprops.LoadXML(acqsource.Folder + "DbTWAIN.xml", ref strerrmsg);
                twnDeviceSettings(acqsource, m_twainprops, colorpermitted, savechanges);
                return;
            }

            if (m_fimpprops == null)
            {
                m_fimpprops = new DbAcqCommon.FileImportProps();
            }
            m_fimpprops.LoadXML(acqsource.Folder + "DbFileImport.xml", ref strerrmsg);
            fimpDeviceSettings(acqsource, m_fimpprops, colorpermitted, savechanges);

        }

        /// <summary>
        /// Save XML configuration file for source
        /// </summary>
        /// <param name="acqsource"></param>
        /// <returns></returns>

        internal bool SaveProperties(DbAcqCommon.AcqSource acqsource)
        {
            // With no property objects passed, only the KScan ini for Kofax sources and
            // ScanSource.xml are written. The XML files of other types are left as they are.
            return SaveProperties(acqsource, null, null, null, null);
        }

        /// <summary>
        /// Save XML configuration file for source
        /// </summary>
        /// <param name="acqsource"></param>
        /// <param name="twainprops"></param>
        /// <param name="fimpprops"></param>
        /// <param name="bibarcodeprops"></param>
        /// <returns></returns>
        /// 

        internal bool SaveProperties(DbAcqCommon.AcqSource acqsource,
            DbAcqCommon.TWAINProps twainprops,
            DbAcqCommon.FileImportProps fimpprops,
            DbAcqCommon.BIBarcodeProps bibarcodeprops,
            DbAcqCommon.AbFrBarcodeProps abfrbarcodeprops)
        {
            // Writes the type-specific settings, clears the legacy import folders when FileImport
            // is false, writes the barcode file of whichever separate module is active (AbFr
            // before BI), and writes ScanSource.xml last. Each write overwrites isok, so the
            // return value is the result of the ScanSource.xml write. A null property argument
            // skips its file.
            string errmsg = "";
            bool isok = false;

            // Scan source - acqsource
            if (acqsource.AcquistionType == DbAcqCommon.Types.AcquisitionType.Kofax)
            {
                isok = kfxSaveSettings(acqsource);
            }
            else if (acqsource.AcquistionType == DbAcqCommon.Types.AcquisitionType.DbTWAIN)
            {
                if (twainprops != null)
                {
                    isok = twainprops.SaveXML(acqsource.Folder + "DbTWAIN.xml", ref errmsg);
                }
            }
            else
            {
                if (fimpprops != null)
                {
                    isok = fimpprops.SaveXML(acqsource.Folder + "DbFileImport.xml", ref errmsg);
                }
            }

            // If not file import ensure that source and target folders are blank
            // this is a legacy setting that needs clearing.
            if (!acqsource.FileImport)
            {
                acqsource.FileImportSource = "";
                acqsource.PostImportSource = "";
            }

            // Only one barcode file is written. When both modules are configured, BIBarcodes.xml
            // is left untouched.
            if (AbFrEnabled())
            {
                if (abfrbarcodeprops != null)
                {
                    isok = abfrbarcodeprops.SaveXML(acqsource.Folder + "AbFrBarcodes.xml", ref errmsg);
                }
            }
            else
            {
                if (BIEnabled())
                {
                    if (bibarcodeprops != null)
                    {
                        isok = bibarcodeprops.SaveXML(acqsource.Folder + "BIBarcodes.xml", ref errmsg);
                    }
                }
            }
            isok = acqsource.SaveXML(acqsource.Folder + "ScanSource.xml", ref errmsg);

            return isok;
        }

        /// <summary>
        /// If KFX then launch barcode dialog and then save settings.  Else if BI or
        /// abbyy then launch barcode dialog and save.
        /// </summary>
        /// <param name="sourcesfolder"></param>
        /// <param name="sourcename"></param>

        public void Barcodes(string sourcesfolder, string sourcename)
        {
            // Same guard and setup sequence as the public DeviceSettings. ScanSource.xml is
            // rewritten only when FileImport changed during the call, which happens when
            // kfxConnectToChannel finds the stored channel in the other KScan list.
            string strversion = "";
            string errormessage = "";
            bool bsavesettings;

            if (IsBusy() == true)
            {
                return;
            }

            strversion = GetDbAcquireVersion();
            DbAcqCommon.Globals.LogEventMessage("DbAcquire Version " + strversion);

			DbAcqCommon.Globals.LogEventMessage("Started Barcodes");

            m_dialogisopen = true;
            if (m_devicesettingsdirty == true)
            {
                ResetAcquisitionCache();
            }

            // Append any missing trailing characters to the path name specified

            DbAcqCommon.Globals.AppendTrailingDirSeparators(ref sourcesfolder);

            m_sourcesfolder = sourcesfolder;
            DbAcqCommon.AcqSource acqsource =
                ConnectToSource(sourcesfolder, sourcename);
            if (acqsource != null)
            {
                // Snapshot taken so that a FileImport change made during the dialog can be
                // detected afterwards.
                bsavesettings = acqsource.FileImport;

                Barcodes(acqsource, true, true);

                if (bsavesettings != acqsource.FileImport)
                {
                    acqsource.SaveXML(acqsource.Folder + "ScanSource.xml", ref errormessage);
                }
            }

            m_dialogisopen = false;

			DbAcqCommon.Globals.LogEventMessage("Finished Barcodes");
        }

        /// <summary>
        /// Passes the cached fields by reference, so a reload inside replaces them for later
        /// acquisitions.
        /// </summary>
        internal bool Barcodes(DbAcqCommon.AcqSource acqsource, bool loadsettings,
            bool savechanges)
        {
            bool bok = Barcodes(acqsource, ref m_bibarcodeprops, ref m_abfrbarcodeprops,
                loadsettings,
                savechanges);
            return bok;
        }

        /// <summary>
        /// Kofax sources whose Kimgp control reports barcode capability use the control's own
        /// barcode dialog. Every other case falls back to the separate module, AbFr before BI.
        /// Returns false when the channel cannot be connected or neither module is configured, and
        /// true otherwise, including when the user cancels a dialog.
        /// </summary>
        internal bool Barcodes(DbAcqCommon.AcqSource acqsource,
            ref DbAcqCommon.BIBarcodeProps bibarcodeprops, 
            ref DbAcqCommon.AbFrBarcodeProps abfrbarcodeprops,
            bool loadsettings,
            bool savechanges)
        {
            int nchannel = 0;

            if (acqsource.AcquistionType == AcquisitionType.Kofax)
            {
                nchannel = kfxConnectToChannel(acqsource);

                if (nchannel <= 0)
                {
                    return false;
                }

                // kfxBarcodeCapable gives a useful answer here because kfxConnectToChannel has
                // just loaded the controls.
                if (kfxBarcodeCapable() == true)
                {
                    kfxBarcodes(acqsource, loadsettings, savechanges);
                }
                else
                {
                    if ((BIEnabled() == false) && (AbFrEnabled() == false))
                    {
                        MessageBox.Show("Barcode recognition not available",
                            errortitle,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Exclamation);
                        return false;
                    }
                    SepModuleBarcodes(acqsource, ref bibarcodeprops, ref abfrbarcodeprops,
                        loadsettings,
                        savechanges);
                }
            }
            else
            {
                if ((BIEnabled() == false) && (AbFrEnabled() == false))
                {
                    MessageBox.Show("Barcode recognition not available",
                        errortitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                    return false;
                }
                SepModuleBarcodes(acqsource, ref bibarcodeprops, ref abfrbarcodeprops,
                    loadsettings,
                    savechanges);
            }
 
            return true;
        }

        /// <summary>
        /// Describes whichever module is active. The object for the other module is never read, so
        /// it may be null. Always returns true.
        /// </summary>
        internal bool SepModuleBarcodeData(DbAcqCommon.BIBarcodeProps bibarcodeprops, 
            DbAcqCommon.AbFrBarcodeProps abfrbarcodeprops, ref string description)
        {
            if (AbFrEnabled())
            {
                AbFrBarcodeData(abfrbarcodeprops, ref description);
            }
            else
            {
                BIBarcodeData(bibarcodeprops, ref description);
            }
            return true;
        }

        /// <summary>
        /// Uses the same wording as AbFrBarcodeData, so the description does not say which module
        /// it refers to.
        /// </summary>
        private bool BIBarcodeData(DbAcqCommon.BIBarcodeProps bibarcodeprops, ref string description)
        {
            if (bibarcodeprops.BarcodeModuleEnabled == true)
            {
                description = COA.Globalization.MessageFactory.GetString(
                    "DbAcquire_BarcodeModule_Enabled",
                    "Barcode module enabled");
            }
            else
            {
                description = COA.Globalization.MessageFactory.GetString(
                "DbAcquire_BarcodeModule_Disabled",
                "Barcode module disabled");
            }
            return true;
        }

        private bool AbFrBarcodeData(DbAcqCommon.AbFrBarcodeProps abfrbarcodeprops, ref string description)
        {
            if (abfrbarcodeprops.BarcodeModuleEnabled == true)
            {
                description = COA.Globalization.MessageFactory.GetString(
                    "DbAcquire_BarcodeModule_Enabled",
                    "Barcode module enabled");
            }
            else
            {
                description = COA.Globalization.MessageFactory.GetString(
                "DbAcquire_BarcodeModule_Disabled",
                "Barcode module disabled");
            }
            return true;
        }

        /// <summary>
        /// The ref arguments let a reload inside replace the caller's objects.
        /// </summary>
        internal void SepModuleBarcodes(DbAcqCommon.AcqSource acqsource,
            ref DbAcqCommon.BIBarcodeProps bibarcodeprops,
            ref DbAcqCommon.AbFrBarcodeProps abfrbarcodeprops,
            bool loadsettings, bool savechanges)
        {
            if (AbFrEnabled())
            {
                AbFrBarcodes(acqsource, ref abfrbarcodeprops,
                    loadsettings, savechanges);
            }
            else
            {
                BIBarcodes(acqsource, ref bibarcodeprops, loadsettings, savechanges);
            }
        }

        /// <summary>
        /// Builds a fresh object from BIBarcodes.xml when loadsettings is set or nothing is cached,
        /// and otherwise edits the object it was given. Because the object is passed by reference,
        /// the caller's variable sees the new object in both cases. The XML is written only when
        /// the dialog reports OK and savechanges is set.
        /// </summary>
        private void BIBarcodes(DbAcqCommon.AcqSource acqsource,
            ref DbAcqCommon.BIBarcodeProps bibarcodeprops,
            bool loadsettings, bool savechanges)
        {
            string errormessage = "";

            if ((loadsettings) || (bibarcodeprops == null))
            {
                bibarcodeprops = new DbAcqCommon.BIBarcodeProps();
                bibarcodeprops.LoadXML(acqsource.Folder + "BIBarcodes.xml", ref errormessage);
            }
            frmdbacBIBarcodeProps frmbibarcodeprops =
                new frmdbacBIBarcodeProps(acqsource, bibarcodeprops);
            frmbibarcodeprops.ShowDialog();
            if (frmbibarcodeprops.OKClicked)
            {
                if (savechanges)
                {
                    bibarcodeprops.SaveXML(acqsource.Folder + "BIBarcodes.xml", ref errormessage);
                }
            }
        }

        /// <summary>
        /// Same as BIBarcodes, but for the AbFr module and AbFrBarcodes.xml.
        /// </summary>
        private void AbFrBarcodes(DbAcqCommon.AcqSource acqsource,
            ref DbAcqCommon.AbFrBarcodeProps abfrbarcodeprops,
            bool loadsettings, bool savechanges)
        {
            string errormessage = "";

            if ((loadsettings) || (abfrbarcodeprops == null))
            {
                abfrbarcodeprops = new DbAcqCommon.AbFrBarcodeProps();
                abfrbarcodeprops.LoadXML(acqsource.Folder + "AbFrBarcodes.xml", ref errormessage);
            }
            frmdbacAbFrBarcodeProps frmabfrbarcodeprops =
                new frmdbacAbFrBarcodeProps(acqsource, abfrbarcodeprops);
            frmabfrbarcodeprops.ShowDialog();
            if (frmabfrbarcodeprops.OKClicked)
            {
                if (savechanges)
                {
                    abfrbarcodeprops.SaveXML(acqsource.Folder + "AbFrBarcodes.xml", ref errormessage);
                }
            }
        }

        /// <summary>
        /// Entry point for Kofax sources only. Other types get a message. The channel is then
        /// connected, with failures reported inside kfxConnectToChannel, and kfxDeskew opens the
        /// Kimgp deskew dialog.
        /// </summary>
        internal void Deskew(DbAcqCommon.AcqSource acqsource,
            bool loadsettings, bool savechanges)
        {
            int nchannel;

            // Check if the acquisition source supports the required operation

            if (acqsource.AcquistionType != AcquisitionType.Kofax)
            {
                MessageBox.Show(
                    COA.Globalization.MessageFactory.GetString(
                    "DbAcquire_Err_NotSupportedByAcquisitionType",
                    "Operation is not supported by selected acquisition type."),
                    errortitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                return;
            }

            // Connect to the Kofax hardware

            nchannel = kfxConnectToChannel(acqsource);

            if (nchannel <= 0)
            {
                return;
            }
           
            kfxDeskew(acqsource, loadsettings, savechanges);
        }

        /// <summary>
        /// Same type check and connection sequence as Deskew, ending in the Kimgp despeckle dialog.
        /// </summary>
        internal void Despeckle(DbAcqCommon.AcqSource acqsource,
            bool loadsettings, bool savechanges)
        {
            int nchannel;

            // Check if the acquisition source supports the required operation

            if (acqsource.AcquistionType != AcquisitionType.Kofax)
            {
                MessageBox.Show(
                    COA.Globalization.MessageFactory.GetString(
                    "DbAcquire_Err_NotSupportedByAcquisitionType",
                    "Operation is not supported by selected acquisition type."),
                    errortitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                return;
            }

            // Connect to the Kofax hardware
 
            nchannel = kfxConnectToChannel(acqsource);

            if (nchannel <= 0)
            {
                return;
            }

            kfxDespeckle(acqsource, loadsettings, savechanges);
        }

        /// <summary>
        /// Same type check and connection sequence as Deskew, ending in the Kimgp deshade dialog.
        /// </summary>
        internal void Deshade(DbAcqCommon.AcqSource acqsource, bool loadsettings, bool savechanges)
        {
            int nchannel;

            // Check if the acquisition source supports the required operation

            if (acqsource.AcquistionType != AcquisitionType.Kofax)
            {
                MessageBox.Show(
                    COA.Globalization.MessageFactory.GetString(
                    "DbAcquire_Err_NotSupportedByAcquisitionType",
                    "Operation is not supported by selected acquisition type."),
                    errortitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                return;
            }

            // Connect to the Kofax hardware

            nchannel = kfxConnectToChannel(acqsource);

            if (nchannel <= 0)
            {
                return;
            }

            kfxDeshade(acqsource, loadsettings, savechanges);
        }

        /// <summary>
        /// Same type check and connection sequence as Deskew, ending in the Kimgp black border
        /// dialog.
        /// </summary>
        internal void BlackBorderRemoval(DbAcqCommon.AcqSource acqsource, 
            bool loadsettings, bool savechanges)
        {
            int nchannel;

            // Check if the acquisition source supports the required operation

            if (acqsource.AcquistionType != AcquisitionType.Kofax)
            {
                MessageBox.Show(
                    COA.Globalization.MessageFactory.GetString(
                    "DbAcquire_Err_NotSupportedByAcquisitionType",
                    "Operation is not supported by selected acquisition type."),
                    errortitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                return;
            }

            // Connect to the Kofax hardware

            nchannel = kfxConnectToChannel(acqsource);

            if (nchannel <= 0)
            {
                return;
            }

            kfxBlackBorderRemoval(acqsource, loadsettings, savechanges);
        }

        /// <summary>
        /// Same type check and connection sequence as Deskew, ending in the Kimgp edge enhancement
        /// dialog.
        /// </summary>
        internal void EdgeEnhancement(DbAcqCommon.AcqSource acqsource,
            bool loadsettings, bool savechanges)
        {
            int nchannel;

            // Check if the acquisition source supports the required operation

            if (acqsource.AcquistionType != AcquisitionType.Kofax)
            {
                MessageBox.Show(
                    COA.Globalization.MessageFactory.GetString(
                    "DbAcquire_Err_NotSupportedByAcquisitionType",
                    "Operation is not supported by selected acquisition type."),
                    errortitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                return;
            }

            // Connect to the Kofax hardware

            nchannel = kfxConnectToChannel(acqsource);

            if (nchannel <= 0)
            {
                return;
            }

            kfxEdgeEnhancement(acqsource, loadsettings, savechanges);
        }

        /// <summary>
        /// Same type check and connection sequence as Deskew, ending in the Kimgp streak removal
        /// dialog.
        /// </summary>
        internal void StreakRemoval(DbAcqCommon.AcqSource acqsource,
            bool loadsettings, bool savechanges)
        {
            int nchannel;

            // Check if the acquisition source supports the required operation

            if (acqsource.AcquistionType != AcquisitionType.Kofax)
            {
                MessageBox.Show(
                    COA.Globalization.MessageFactory.GetString(
                    "DbAcquire_Err_NotSupportedByAcquisitionType",
                    "Operation is not supported by selected acquisition type."),
                    errortitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                return;
            }

            // Connect to the Kofax hardware

            nchannel = kfxConnectToChannel(acqsource);

            if (nchannel <= 0)
            {
                return;
            }

            kfxStreakRemoval(acqsource, loadsettings, savechanges);
        }

        /// <summary>
        /// Same type check and connection sequence as Deskew, ending in the Kimgp line removal
        /// dialog.
        /// </summary>
        internal void LineRemoval(DbAcqCommon.AcqSource acqsource,
            bool loadsettings, bool savechanges)
        {
            int nchannel;

            // Check if the acquisition source supports the required operation

            if (acqsource.AcquistionType != AcquisitionType.Kofax)
            {
                MessageBox.Show(
                    COA.Globalization.MessageFactory.GetString(
                    "DbAcquire_Err_NotSupportedByAcquisitionType",
                    "Operation is not supported by selected acquisition type."),
                    errortitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                return;
            }

            // Connect to the Kofax hardware

            nchannel = kfxConnectToChannel(acqsource);

            if (nchannel <= 0)
            {
                return;
            }

            kfxLineRemoval(acqsource, loadsettings, savechanges);
        }

        /// <summary>
        /// Reads the four-part version of the assembly that contains this class. Each public entry
        /// point logs it, and the sources form shows it in its caption.
        /// </summary>
        private string GetDbAcquireVersion()
        {
            System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
            string strversion = assembly.GetName().Version.ToString();
            return strversion;
        }

        /// <summary>
        /// Returns m_acquireerrorstatus after the run: the page count when no error code was set,
        /// or ACQUIRED_ABORTED (-1) or ACQUIRED_ERROR (-2). Zero therefore means no pages and no
        /// error code, as when the component was busy, the source was not found or a dialog was
        /// cancelled. configure is false.
        /// </summary>
        public int ImageAcquire(string sourcesfolder, string sourcename,
           bool duplex, bool barcodes, bool singlepage,
           string targetfolder,
           bool colorpermitted, out List<Page> pages)
        {
            pages = new List<Page>();
            pages = ImageAcquire(sourcesfolder, sourcename,
                duplex, barcodes, singlepage,
                targetfolder, colorpermitted, false);
            return m_acquireerrorstatus;
        }

        /// <summary>
        /// Same status contract as the overload above, with configure passed through.
        /// </summary>
        public int ImageAcquire(string sourcesfolder, string sourcename,
           bool duplex, bool barcodes, bool singlepage,
           string targetfolder,
           bool colorpermitted,
           bool configure, out List<Page> pages)
        {
            pages = new List<Page>();
            pages = ImageAcquire(sourcesfolder, sourcename,
                duplex, barcodes, singlepage,
                targetfolder, colorpermitted, configure);
            return m_acquireerrorstatus;
        }

        /// <summary>
        /// Returns only the list, with configure false. The status is still recorded in
        /// m_acquireerrorstatus, and the message is available from LastErrorMessgage.
        /// </summary>
        public List<Page> ImageAcquire(string sourcesfolder, string sourcename,
            bool duplex, bool barcodes, bool singlepage,
            string targetfolder,
            bool colorpermitted)
        {
            return ImageAcquire(sourcesfolder, sourcename,
                duplex, barcodes, singlepage,
                targetfolder, colorpermitted, false);

        }

        /// <summary>
        /// Resets the status, refuses when busy, marks processing, normalises both folders and
        /// resolves the source by name. With configure set, the cache is kept unless a different
        /// source name is requested, and the internal run uses cache mode and may show the
        /// configuration dialog. Without configure, a dirty cache is reset and the internal run
        /// reloads its settings. ScanSource.xml is saved afterwards if FileImport changed.
        /// </summary>
        public List<Page> ImageAcquire(string sourcesfolder, string sourcename,
            bool duplex, bool barcodes, bool singlepage,
            string targetfolder,
            bool colorpermitted,
            bool configure)
        {
            string errormessage = "";
			string strversion;
            List<Page> pages;

            pages = new List<Page>();

            // Reset before the busy check, so a refused call reports 0 and an empty message
            // through the overloads.
            m_acquireerrorstatus = 0;
            m_acquireerrorstatusmsg = "";

            if (IsBusy() == true)
            {
                return pages;
            }

            strversion = GetDbAcquireVersion();
			DbAcqCommon.Globals.LogEventMessage("DbAcquire Version " + strversion);

			DbAcqCommon.Globals.LogEventMessage("Started ImageAcquire on " + sourcename + " sources folder:" + 
                sourcesfolder + " target folder:" + targetfolder);

            // Mark device processing as in operation
 
            m_deviceprocessing = true;

            // Append any missing trailing characters to the path name specified

            DbAcqCommon.Globals.AppendTrailingDirSeparators(ref sourcesfolder);
            // The trailing separator matters because output names are built by appending PG and
            // the index directly to targetfolder.
            DbAcqCommon.Globals.AppendTrailingDirSeparators(ref targetfolder);

            // Identify the scanning source

            m_sourcesfolder = sourcesfolder;
            DbAcqCommon.AcqSource acqsource =
                ConnectToSource(sourcesfolder, sourcename);

            // If the configuration process has been requested, reset the source config in
            // the event the same source is being configured.  If cachemode is true then
            // the source will not be reloaded

            if (acqsource != null)
            {
                // Snapshot taken before the run, because the KScan, TWAIN and file import paths
                // can each rewrite FileImport.
                bool bsavesettings = acqsource.FileImport;

                if (configure == true)
                {
                    if (m_acqsource != null)
                    {
                        // Compared without regard to case. On the first configure call m_acqsource
                        // is still null, so any existing cache is kept.
                        if (m_acqsource.Name.ToUpper() != sourcename.ToUpper())
                        {
                            // If a device has been connected reset it in order to load changed settings
                            ResetAcquisitionCache();
                        }
                    }
                }
                else
                {
                    if (m_devicesettingsdirty == true)
                    {
                        // If a device has been connected reset it in order to load changed settings
                        ResetAcquisitionCache();
                    }
                }
                // Stored before the run because event handlers and the import loop read this field
                // rather than the argument.
                m_acqsource = acqsource;
                // configure is passed as cachemode and showdialog is always true, so the
                // configuration dialog can appear only when configure is set.
                pages = ImageAcquire(acqsource, duplex, barcodes, singlepage,
                    targetfolder, colorpermitted,
                    configure, true);

                // Save settings if the file import setting has changed.

                if (bsavesettings != acqsource.FileImport)
                {
                    // Saved because the run may have changed FileImport; the rest of the source is
                    // written as it was loaded.
                    acqsource.SaveXML(acqsource.Folder + "ScanSource.xml", ref errormessage);
                }
            }
 
            // If the error code has not been set then set it to reflect the number of
            // pages acquired

            if (m_acquireerrorstatus == 0)
            {
                // For example, two pages and no error give 2. An abort after two pages leaves -1,
                // even though those two pages are still returned.
                m_acquireerrorstatus = pages.Count;
            }

            // Clear device processing as complete

            m_deviceprocessing = false;

			DbAcqCommon.Globals.LogEventMessage("Finished ImageAcquire");

            return pages;
        }

        /// <summary>
        /// Second barcode pass over m_pages, run after acquisition when the separate module is
        /// enabled. It skips discarded sides, sides with no file name and sides already marked
        /// barcoded during acquisition, and reads back sides only when BarcodeReverseSide is set.
        /// The progress form is shown at the first side that needs work, so a run whose barcodes
        /// were all read inline shows nothing.
        /// </summary>
        private void SepModuleDetectBarcodes(DbAcqCommon.BIBarcodeProps bibarcodeprops,
            DbAcqCommon.AbFrBarcodeProps abfrbarcodeprops)
        {
            System.Windows.Forms.Application.DoEvents();
            System.Threading.Thread.Sleep(100);

            int idx = 0;
            // Local form, separate from the frmprog field used by the KScan batch events. Its
            // maximum is the number of pages, matching one UpdateProgress call per loop pass.
            frmdbacProgress frmprog =
                new frmdbacProgress(frmdbacProgress.ProgressMode.PROG_BARCODES);
            frmprog.Caption = COA.Globalization.MessageFactory.GetString(
                "DbAcquire_Progress_Barcode_Title",
                "Retrieving barcode data");
            frmprog.MinValue = 0;
            frmprog.MaxValue = m_pages.Count;
            frmprog.Value = 0;
            bool isvis = false;
            // Hosts the BI recognizer used by SepModuleGetBarcodeData; the AbFr path ignores it.
            frmBarcodes frmbibarcodes = new frmBarcodes();
            foreach (Page page in m_pages)
            {
                // Detect barcodes on the front side

                if (page.FrontDiscarded == false)
                {
                    if (string.IsNullOrEmpty(page.FrontFileName) == false)
                    {
                        if (page.FrontBarcoded == false)
                        {
                            if (isvis == false)
                            {
                                frmprog.Show();
                                Application.DoEvents();
                                isvis = true;
                                Application.DoEvents();
                            }
                            SepModuleGetBarcodeData(page.FrontFileName ,
                                bibarcodeprops, frmbibarcodes, abfrbarcodeprops, 
                                page.FrontBarcodes);
                        }
                    }
                }

                if (page.BackDiscarded == false)
                {
                    if (string.IsNullOrEmpty(page.BackFileName) == false)
                    {
                        if (page.BackBarcoded == false)
                        {
                            if (isvis == false)
                            {
                                frmprog.Show();
                                Application.DoEvents();
                                isvis = true;
                                Application.DoEvents();
                            }
                            if (SepModuleBarcodeReverseSide() == true)
                            {
                                SepModuleGetBarcodeData(page.BackFileName,
                                    bibarcodeprops, frmbibarcodes, abfrbarcodeprops,
                                    page.BackBarcodes);
                            }
                        }
                    }
                }

                idx++;
                // Progress moves once per page, including pages that needed no work, so it ends
                // exactly at the page count.
                frmprog.UpdateProgress(idx);
                Application.DoEvents();
            }

            if (isvis == true)
            {
                frmprog.Close();
            }
            frmbibarcodes = null;
        }

        /// <summary>
        /// Turns the TWAIN form's parallel BI result arrays into Barcode objects. Entry i of
        /// BIFoundBarValue is paired with entry i of the type, left and top arrays, so those arrays
        /// must be at least as long as the value list.
        /// </summary>
        private void twBIGetBarcodes(DbTWAIN.frmTWAIN frmbibarcodes, List<Barcode> barcodes)
        {
            int i = 0;
            Barcode barcode;
            foreach (string value in frmbibarcodes.BIFoundBarValue)
            {
                barcode = new Barcode();
                barcode.RecognitionSource = BarcodeDetectSource.BLACKICE;
                barcode.Value = value;
                barcode.Type = frmbibarcodes.BIFoundBarType[i];
                barcode.Left = frmbibarcodes.BIFoundBarLeft[i];
                barcode.Top = frmbibarcodes.BIFoundBarTop[i];
                barcodes.Add(barcode);
                i++;
            }
        }

        /// <summary>
        /// Same conversion for the frmBarcodes recognizer's BarValue, BarType, BarLeft and BarTop
        /// arrays.
        /// </summary>
        private void BIGetBarcodes(frmBarcodes frmbibarcodes,
            List<Barcode> barcodes)
        {
            int i = 0;
            Barcode barcode;
            foreach (string value in frmbibarcodes.BarValue)
            {
                barcode = new Barcode();
                barcode.RecognitionSource = BarcodeDetectSource.BLACKICE;
                barcode.Value = value;
                barcode.Type = frmbibarcodes.BarType[i];
                barcode.Left = frmbibarcodes.BarLeft[i];
                barcode.Top = frmbibarcodes.BarTop[i];
                barcodes.Add(barcode);
                i++;
            }
        }

        /// <summary>
        /// Appends Copy() of each page rather than the page itself, because the caller clears
        /// m_pages right afterwards. It also returns the same list it was given.
        /// </summary>
        private List<Page> AssemblePages(ref List<Page> objpages)
        {
            foreach (Page p in m_pages)
            {
                objpages.Add(p.Copy());
            }
            return objpages;
        }

        /// <summary>
        /// Loads only the active module's properties, with AbFr taking precedence, and in cache
        /// mode keeps an existing object. The inactive module's field is left as it was, possibly
        /// null, which is why readers test AbFrEnabled before touching either field.
        /// </summary>
        private void SepModuleLoadBarcodeProps(DbAcqCommon.AcqSource acqsource, bool cachemode)
        {
            string errmsg = "";

            if (AbFrEnabled())
            {
                if ((!cachemode) || (m_abfrbarcodeprops == null))
                {
                    m_abfrbarcodeprops = new DbAcqCommon.AbFrBarcodeProps();
                    m_abfrbarcodeprops.LoadXML(acqsource.Folder + "AbFrBarcodes.xml", ref errmsg);
                }
            }
            else
            {
                if ((!cachemode) || (m_bibarcodeprops == null))
                {
                    m_bibarcodeprops = new DbAcqCommon.BIBarcodeProps();
                    m_bibarcodeprops.LoadXML(acqsource.Folder + "BIBarcodes.xml", ref errmsg);
                }
            }

        }

        /// <summary>
        /// Core dispatcher. It clears m_pages, requires a target folder and creates it, then runs
        /// the path for the source's AcquisitionType. If the separate module is enabled and
        /// barcodes were requested, it then runs a second barcode pass over the pages. The pages
        /// are copied out, appended to Acquired.log in the target folder and cleared. A type other
        /// than the three handled here gives an empty list.
        /// </summary>
        internal List<Page> ImageAcquire(DbAcqCommon.AcqSource acqsource, bool duplex, 
            bool barcodes, bool singlepage,
	        string targetfolder, bool colorpermitted, 
            bool cachemode, bool showdialog)
        {
            // Cleared on entry as well as on exit, so the list starts empty even if a previous run
            // ended early.
            m_pages.Clear();

            List<Page> objpages = new List<Page>();
 
            // Check that a directory path has been provided

            if (string.IsNullOrEmpty(targetfolder) == true)
            {
                // An empty folder is reported with the source-properties message; no
                // folder-specific text is shown.
                MessageBox.Show(COA.Globalization.MessageFactory.GetString(
                    "DbAcquire_Err_ScanSourcePropertyAccess",
                    "Unable to access scan source properties"),
                    errortitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                return objpages;
            }

            // Create directory if it does not exist

            m_scantargetfolder = targetfolder;
            if (Directory.Exists(targetfolder) == false)
            {
                try
                {
                    Directory.CreateDirectory(targetfolder);
                }
                catch (System.Exception ex)
                {
                    DbAcqCommon.Globals.LogErrorMessage(
                        ex.ToString());
                    MessageBox.Show(COA.Globalization.MessageFactory.GetString(
                        "DbAcquire_Err_FailedToCreateTargetDir",
                        "Unable to create acquisition target folder"),
                        errortitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                    return objpages;
                }
            }

            // If the scanning source is set to Kofax request Kofax to procure the images.

            if (acqsource.AcquistionType == AcquisitionType.Kofax)
            {

                kfxImageAcquire(acqsource, duplex, barcodes, singlepage,
                    targetfolder, colorpermitted, cachemode, showdialog);
                // Dispatch to the module the relevant barcode detection configuration.

                if (kfxBarcodeCapable() == false)
                {
                    // When Kimgp can detect barcodes, they were read for each page in PageEnd, so
                    // the separate module is loaded and run only when it cannot. kfxImageAcquire
                    // has already loaded the AbFr engine for this case.
                    SepModuleLoadBarcodeProps(acqsource, cachemode);
                    if (SepModuleBarcodeEnabled())
                    {
                        if (barcodes)
                        {
                            SepModuleDetectBarcodes(
                                m_bibarcodeprops, m_abfrbarcodeprops);
                        }
                    }
                }
            }

            // if the scanning source is set to TWAIN then request TWAIN to acquire the images.

            else if (acqsource.AcquistionType == AcquisitionType.DbTWAIN)
            {

                // Loaded before the TWAIN run because twnImageAcquire hands these objects to the
                // configuration form and ProcessPageEndEvent reads the AbFr one.
                SepModuleLoadBarcodeProps(acqsource, cachemode);
                twnImageAcquire(acqsource, ref m_twainprops,
                    ref m_bibarcodeprops, ref m_abfrbarcodeprops,
                    duplex, barcodes, singlepage,
                    targetfolder, colorpermitted,
                    cachemode, showdialog);
                // Forced to false after a TWAIN run, so the public ImageAcquire saves
                // ScanSource.xml if the source was previously marked as a file import.
                acqsource.FileImport = false;
                if (SepModuleBarcodeEnabled())
                {
                    if (barcodes)
                    {
                        SepModuleDetectBarcodes(m_bibarcodeprops, m_abfrbarcodeprops);
                   }
                }
            }

            // if the scanning source is a file import then process the images as derived from the
            // import directory, to either acquired image or a barcode location

            else if (acqsource.AcquistionType == AcquisitionType.DbFileImport)
            {
                // Set before the import so that UseProgressDialog and later saves treat the source
                // as a file import.
                acqsource.FileImport = true;
                // Loaded first because the import loop detects barcodes inline unless BarcodeDefer
                // is set.
                SepModuleLoadBarcodeProps(acqsource, cachemode);

                fimpImageFileImport(acqsource, ref m_fimpprops, 
                    m_bibarcodeprops, m_abfrbarcodeprops, duplex, barcodes, singlepage,
                    targetfolder, colorpermitted, cachemode, showdialog);

                // If the barcode module is loaded then perform barcode detection for the
                // acquired pages.

                if (SepModuleBarcodeEnabled())
                {
                    if (barcodes)
                    {
                        SepModuleDetectBarcodes(m_bibarcodeprops, m_abfrbarcodeprops);
                    }
                }
            }

            // The returned list is built from copies; m_pages is emptied two lines later.
            AssemblePages(ref objpages);

            // Appends to Acquired.log in the target folder. LogAcquiredPages logs its own errors
            // and does not rethrow them.
            LogAcquiredPages(targetfolder + "Acquired.log");

             // Emptied once copied, so callers hold only the copies.
             m_pages.Clear();

            return objpages;
        }

        /// <summary>
        /// Entry point for Kofax sources only, with the same type check and connection sequence as
        /// Deskew, opening the KScan storage format dialog. colorpermitted is passed on to
        /// kfxStorageFormat.
        /// </summary>
        internal void StorageFormat(DbAcqCommon.AcqSource acqsource,
            bool colorpermitted, 
            bool loadsettings, bool savechanges)
        {
            int nchannel;

            // Check if the acquisition source supports the required operation

            if (acqsource.AcquistionType != AcquisitionType.Kofax)
            {
                MessageBox.Show(
                    COA.Globalization.MessageFactory.GetString(
                    "DbAcquire_Err_NotSupportedByAcquisitionType",
                    "Operation is not supported by selected acquisition type."),
                    errortitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                return;
            }

            // Connect to the Kofax hardware

            nchannel = kfxConnectToChannel(acqsource);

            if (nchannel <= 0)
            {
                return;
            }

            kfxStorageFormat(acqsource,
                colorpermitted,
                loadsettings, savechanges);
        }

        /// <summary>
        /// Uses the root stored by the last public entry point.
        /// </summary>
        internal AcqSource ConnectToSource(string sourcename)
        {
            return ConnectToSource(m_sourcesfolder, sourcename);
        }

		/// <summary>
		/// Only looks up and loads the source configuration; no device is opened here. A missing or
		/// unreadable source shows a message and returns null, and every caller tests for null.
		/// </summary>
		private AcqSource ConnectToSource(string sourcesfolder, string sourcename)
		{
			AcqSource acqsource;

			// Locate the selected source.

			acqsource = FindAcquisitionSource(sourcesfolder, sourcename);
			if (acqsource == null)
			{
				MessageBox.Show(COA.Globalization.MessageFactory.GetString(
                    "DbAcquire_Err_ScanSourcePropertyAccess",
                    "Unable to access scan source properties"),
					errortitle,
					MessageBoxButtons.OK,
					MessageBoxIcon.Exclamation);
				return null;
			}

			return acqsource;
		}

        /// <summary>
        /// Uses the root stored by the last public entry point.
        /// </summary>
        internal int GetAcquisitionSourceOccurences(string prefix)
        {
            return GetAcquisitionSourceOccurences(m_sourcesfolder, prefix);
        }
        
		/// <summary>
		/// Returns the highest N among source Names of the form prefix(N), with the prefix compared
		/// without regard to case, or 0 when nothing matches or listing fails. With prefix Scanner,
		/// the names Scanner(2), scanner(7), Scanner 2 and Scanner (3) give 7. The third name is
		/// too short, and the fourth has a space before the bracket.
		/// </summary>
		internal int GetAcquisitionSourceOccurences(string sourcesfolder, string prefix)
        {
            string[] dirs = null;
            string strpathtoini = "";
            AcqSource acqconfig;
            string errormessage = "";
            int highestiindex;
            int idxlength;
            int prelength;
            string suffix;

            highestiindex = 0;

            // Retrieve a list of source directories from the source root folder, then check each 
            // directory for the XML file that will denote that the folder is an active folder.

		    try
		    {
			    dirs = Directory.GetDirectories(sourcesfolder);

				foreach (string dir in dirs)
				{
					strpathtoini = Path.Combine(dir, "ScanSource.xml");
					if (File.Exists(strpathtoini))
					{
						acqconfig = new AcqSource();
						if (acqconfig.LoadXML(strpathtoini, ref errormessage))
						{
                            idxlength = acqconfig.Name.Length;
                            prelength = prefix.Length;

                            // The index length must exceed the prefix length by more than 2 characters
                            // the '(' and ')'

                            if (prelength <= idxlength - 3)

                            {
                            // Check for prefix match

                                if (prefix.Substring(0, prelength).ToUpper() != acqconfig.Name.Substring(0, prelength).ToUpper())
                                {
                                    continue;
                                }

                                // Check for characters beyond the name that can be parsed, ensure that they are
                                // brackets enclosing a numeral

                                suffix = acqconfig.Name.Substring(prelength);

                                // The length check above guarantees the suffix has at least three
                                // characters, so both bracket positions exist. Scanner(12) gives
                                // suffix (12) and inner text 12.
                                if (suffix[0] == '(' && suffix[suffix.Length-1] == ')')
                                {
                                    int idx = 0;
                                    string subtext = suffix.Substring(1, suffix.Length-2);

                                    // TryParse accepts a sign and surrounding spaces, so Scanner(
                                    // 4) also counts as 4. Negative numbers never raise the result
                                    // above 0.
                                    if (Int32.TryParse(subtext, out idx))
                                    {
                                        if (idx > highestiindex)
                                        {
                                            highestiindex = idx;
                                        }
                                    }
                                }
                            }
						}
					}
				}
		    }
			catch (System.Exception ex)
			{
				DbAcqCommon.Globals.LogErrorMessage(
                    ex.ToString());
				return 0;
			}

			return highestiindex;
        }

		internal AcqSource FindAcquisitionSource(string sourcename)
		{
			return FindAcquisitionSource(m_sourcesfolder, sourcename);
		}

		/// <summary>
		/// Returns the first immediate subfolder whose ScanSource.xml loads and whose Name matches
		/// sourcename without regard to case, with Folder set to that directory plus a trailing
		/// separator. Duplicate names resolve to whichever folder GetDirectories lists first.
		/// Returns null when nothing matches, and logged exceptions also give null.
		/// </summary>
		internal AcqSource FindAcquisitionSource(string sourcesfolder, string sourcename)
        {
            string[] dirs = null;
            string strpathtoini = "";
            AcqSource acqconfig;
            string errormessage = "";
		    string strfoldername;

            // Retrieve a list of source directories from the source root folder, then check each directory for the
            // XML file that will denote that the folder is an active folder.
 
		    try
		    {
			    dirs = Directory.GetDirectories(sourcesfolder);

		        foreach (string dir in dirs)
		        {
			        strpathtoini = Path.Combine(dir, "ScanSource.xml");
			        if (File.Exists (strpathtoini))
			        {
					    acqconfig = new AcqSource();
					    if (acqconfig.LoadXML(strpathtoini, ref errormessage))
					    {
						    if (acqconfig.Name.ToUpper() == sourcename.ToUpper())
						    {
							    strfoldername = dir;
							    DbAcqCommon.Globals.AppendTrailingDirSeparators(ref strfoldername);
							    acqconfig.Folder = strfoldername;
							    return acqconfig;
						    }
					    }
			        }
		        }
		    }
		    catch (System.Exception ex)
		    {
			    DbAcqCommon.Globals.LogErrorMessage(
                    ex.ToString());
		    }

		    return null;
	    }

        /// <summary>
        /// A ProgressDisplay of TRUE or 1 turns the progress form on, and FALSE or 0 turns it off;
        /// the words are compared in any case. Any other value, including an empty one, turns it on
        /// only for file import sources.
        /// </summary>
        private bool UseProgressDialog(DbAcqCommon.AcqSource acqsource)
        {
            if (acqsource.ProgressDisplay.ToUpper() == "TRUE")
            {
                return true;
            }

            if (acqsource.ProgressDisplay == "1")
            {
                return true;
            }

            if (acqsource.ProgressDisplay.ToUpper() == "FALSE")
            {
                return false;
            }

            if (acqsource.ProgressDisplay == "0")
            {
                return false;
            }

            if (acqsource.FileImport)
            {
                return true;
            }

            return false;
        }

		/// <summary>
		/// Returns one more than the highest N among files in folder named PG&lt;N&gt; with one of
		/// the listed image extensions, compared without case. PG0001.tif and pg0012.JPG give 13,
		/// while PG.tif, Page1.tif, PG0005.txt and PG0003.tmp.tif are ignored. An empty folder
		/// gives 1, and a listing failure is logged and also returns 1.
		/// </summary>
		private int NextFileIndex(string folder)
        {
		    int fileidx = 0;
		    string[] files;

		    try
		    {
			    files = Directory.GetFiles(folder, "*.*");
		    }
		    catch (System.Exception ex)
		    {
			    DbAcqCommon.Globals.LogErrorMessage(
                    ex.ToString());
			    return 1;
		    }

		    foreach (string filename in files)
		    {
			    int i;
			    string strfilename;
			    int idot;
			    string namepart;
			    string strextn;
			    string strdiff;
			    int diff;

			    i = filename.LastIndexOf(Path.DirectorySeparatorChar);
			    if (i <= 0)
			    {
				    continue;
			    }

			    if (i == filename.Length - 1)
			    {
				    continue;
			    }

			    strfilename = filename.Substring(i + 1);

			    // A dot at position 0 means a name such as .tif, which is skipped just like a name
			    // that ends in a dot.
			    idot = strfilename.LastIndexOf(".");
			    if (idot <= 0)
			    {
				    continue;
			    }

			    if (idot == strfilename.Length - 1)
			    {
				    continue;
			    }

			    strextn = strfilename.Substring(idot + 1);
			    namepart = strfilename.Substring(0, idot);

                if (strextn.ToUpper() == "TIF" || strextn.ToUpper() == "TIFF" ||
                    strextn.ToUpper() == "JPG" || strextn.ToUpper() == "PDF" ||
                    strextn.ToUpper() == "GIF" || strextn.ToUpper() == "BMP" ||
                    strextn.ToUpper() == "PCX" || strextn.ToUpper() == "PNG")
                {

				    if (namepart.Length <= 2)
				    {
					    continue;
				    }

				    if (namepart.Substring(0,2).ToUpper() != "PG")
				    {
					    continue;
				    }

				    strdiff = namepart.Substring(2);
				    diff = 0;

				    if (int.TryParse(strdiff, out diff) == false)
				    {
					    continue;
				    }

				    if (diff > fileidx)
				    {
					    fileidx = diff;
				    }
			    }
		    }

		    return fileidx + 1;
        }

        /// <summary>
        /// Builds a numeric sort key from the digit runs in a name. When a run ends, it is folded
        /// in as key * 10000 + run, and other characters only separate runs. scan12_3.tif gives
        /// runs 12 and 3, so the key is 12 * 10000 + 3 = 120003, while scan2.tif gives 2. Keys
        /// compare run by run only while every run stays below 10000.
        /// </summary>
        private long ConvertNameToValue(string name)
        {
            long lst1 = 0;
            long lst2 = 0;
            int ndigitcount = 0;

            foreach (char tchar in name)
            {
                if ((tchar < '0') || (tchar > '9'))
                {
                    if (ndigitcount > 0)
                    {
                        lst1 = (lst1 * (long)10000) + lst2;
                        ndigitcount = 0;
                        lst2 = 0;
                    }
                }
                else
                {
                    lst2 = (lst2 * 10) + (long)(tchar - '0');
                    ndigitcount++;
                }
            }

            if (ndigitcount > 0)
            {
                lst1 = (lst1 * (long)10000) + lst2;
            }

            return lst1;
        }

        /// <summary>
        /// Returns the input unchanged for fewer than two files or for UNSORTED. FILENAME orders by
        /// ConvertNameToValue of the file name only, FILEMODIFIED by last write time, and every
        /// other mode by creation time, both times in UTC. List.Sort is not stable, so files with
        /// equal keys may come back in either order. The result holds full paths.
        /// </summary>
        private string[] SortFileImports(string[] files, ImportSortMode sortMode)
        {

            if (files.Length < 2)
            {
                return files;
            }

            if (sortMode == ImportSortMode.UNSORTED)
            {
                return files;
            }

            List<FileInfo> fileinfos = new List<FileInfo>();
            for (int i = 0; i < files.Length; i++)
            {
                fileinfos.Add(new FileInfo(files[i]));
            }

            if (sortMode == ImportSortMode.FILENAME)
            {
                fileinfos.Sort((a, b) =>
                {
                    long alst = ConvertNameToValue(a.Name);
                    long blst = ConvertNameToValue(b.Name);
                    if (alst < blst)
                    {
                        return -1;
                    }
                    else if (alst > blst)
                    {
                        return 1;
                    }
                    return 0;
                });
            } 
            else if (sortMode == ImportSortMode.FILEMODIFIED)
            {
                fileinfos.Sort(delegate(FileInfo x, FileInfo y)
                {
                    return x.LastWriteTimeUtc.CompareTo(y.LastWriteTimeUtc);
                });
            }
            else
            {    
                fileinfos.Sort(delegate(FileInfo x, FileInfo y)
                { 
                        return x.CreationTimeUtc.CompareTo(y.CreationTimeUtc);
                });
            }

            List<string> sortedfiles = new List<string>();
            for (int i = 0; i < fileinfos.Count; i++)
            {
                sortedfiles.Add(fileinfos[i].FullName);
            }

            return sortedfiles.ToArray();

        }

        /// <summary>
        /// Collects files directly in batchsourcedir, not in its subfolders: .tif or .tiff for TIF
        /// and .jpg for JPG, in any case; any other format selects nothing. Shows a message and
        /// returns null when the folder is missing, nothing matches or listing fails. Otherwise
        /// returns the list sorted by sortMode.
        /// </summary>
        private string[] GetFileImportsFromSpecifiedFolder(string batchsourcedir, 
            bool bsingleselect,
            string title, ImageFormat format, ImportSortMode sortMode)
        {
            string[] selectedfiles = null;
            List<string> selectedfilelist = new List<string>();
            string strextn = "";

            if (Directory.Exists(batchsourcedir) == false)
            {
                MessageBox.Show(
                    COA.Globalization.MessageFactory.GetString(
                    "DbAcquire_Err_FileImportSourceDirDoesNotExist",
                    "File import source directory does not exist"),
                    title,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                return null;
            }

            // strextn only feeds the error message; the matching below tests the extensions
            // itself.
            if (format == ImageFormat.TIF)
            {
                strextn = ".TIF";
            }

            if (format == ImageFormat.JPG)
            {
                strextn = ".JPG";
            }

            try
            {
                foreach (string s in Directory.GetFiles(batchsourcedir))
                {
                    if (format == ImageFormat.TIF)
                    {
                        if ((s.EndsWith(".TIF", StringComparison.CurrentCultureIgnoreCase) == true) ||
                            (s.EndsWith(".TIFF", StringComparison.CurrentCultureIgnoreCase) == true))
                        {
                            selectedfilelist.Add(s);
                        }
                    }
                    else
                    {
                        if (format == ImageFormat.JPG)
                        {
                            if (s.EndsWith(".JPG", StringComparison.CurrentCultureIgnoreCase) == true)
                            {
                                selectedfilelist.Add(s);
                            }
                        }
                    }
                }
                selectedfiles = selectedfilelist.ToArray();

                if (selectedfiles.Length == 0)
                {
                    string seltarget = "";
                    if (format == ImageFormat.JPG)
                    {
                        seltarget = COA.Globalization.MessageFactory.GetString(
                            "DbAcquire_Err_NoJPGsAvailable",
                            "Currently unable to find any JPG images to acquire.");
                    }
                    else
                    {
                        seltarget = COA.Globalization.MessageFactory.GetString(
                            "DbAcquire_Err_NoTIFsAvailable",
                            "Currently unable to find any TIFF images to acquire.");
                    }
                    MessageBox.Show(
                        seltarget,
                        title,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                    return null;
                }
            }
            catch (System.Exception ex)
            {
                DbAcqCommon.Globals.LogErrorMessage(ex.ToString());
                MessageBox.Show(
                    String.Format(COA.Globalization.MessageFactory.GetString(
                    "DbAcquire_Err_FailedToRetrieveOnExtn",
                    "Failed to retrieve files for extension {0}"),
                    strextn),
                    title,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                return null;
            }

            return SortFileImports(selectedfiles, sortMode);
        }

        /// <summary>
        /// Lets the user pick files in the open dialog, filtered on TIF/TIFF or JPG and starting in
        /// the folder saved under the current-user fileimportdefaultdir registry value. Returns
        /// null on cancel, on an empty selection, or when any chosen file has the wrong extension
        /// for the format, since a typed name can get past the filter. On success it stores the
        /// folder of the first file and returns the sorted paths.
        /// </summary>
        private string[] GetFileImportsCommonDialog(bool bsingleselect,
            string title, ImageFormat format, ImportSortMode sortMode)
        {
            string strfilter;
            string initfilename;
            int i;
            string initdir;


            // Create filter and get files, TIF or JPG
            if (format == ImageFormat.TIF)
            {
                strfilter = "TIFF (*.tif)|*.tif;*.tiff";
            }
            else
            {
                strfilter = "JPEG (*.jpg)|*.jpg";
            }

            openFileDialog1.Title = title;

            openFileDialog1.FileName = "";
            openFileDialog1.Filter = strfilter;
            openFileDialog1.FilterIndex = 0;
            initdir = SyriRia.RegEdit.GetSetting(
                "HKEY_CURRENT_USER\\Software\\ElviRa\\DbAcquire\\Settings",
                    "fileimportdefaultdir", "");
            openFileDialog1.InitialDirectory = initdir;
            // Callers pass !singlepage, so multiple selection is allowed except in single-page
            // runs.
            openFileDialog1.Multiselect = bsingleselect;
            if (openFileDialog1.ShowDialog() == DialogResult.Cancel)
            {
                return null;
            }

            if (openFileDialog1.FileNames.Length == 0)
            {
                MessageBox.Show(
                    "No files have been selected",
                    title,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                return null;
            }

            if (IllegalFileFormatsFound(openFileDialog1.FileNames, format))
            {
                if (format == ImageFormat.JPG)
                {
                    MessageBox.Show(
                        COA.Globalization.MessageFactory.GetString(
                        "DbAcquire_Err_ColorRequiresJPG",
                        "Illegal file extension specified, colour format requires JPG compression"),
                        title,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                }
                else
                {
                    MessageBox.Show(
                        COA.Globalization.MessageFactory.GetString(
                        "DbAcquire_Err_ColorRequiresTIF",
                        "Illegal file extension specified, BW format requires TIF compression"),
                        title,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                }
                return null;
            }

            // Save the selected directory

            initfilename = openFileDialog1.FileNames[0];

            // The folder of the first selected file is remembered as the starting folder for the
            // next dialog.
            i = initfilename.LastIndexOf(Path.DirectorySeparatorChar);
            initdir = "";
            if (i > 0)
            {
                initdir = initfilename.Substring(0, i);
                SyriRia.RegEdit.SaveSetting(
                    "HKEY_CURRENT_USER\\Software\\ElviRa\\DbAcquire\\Settings",
                    "fileimportdefaultdir",
                    initdir);
            }

            return SortFileImports(openFileDialog1.FileNames, sortMode);

        }

        /// <summary>
        /// Validate the file formats that can be used.
        /// </summary>
        /// <param name="filenames"></param>
        /// <param name="expectedformat"></param>
        /// <returns></returns>

        private bool IllegalFileFormatsFound(string[] filenames, 
            DbAcqCommon.Types.ImageFormat expectedformat)
        {
            // Sends JPG to the colour rule and every other format to the TIF rule. Both rules
            // return true at the first file that fails.
            string strext = "";
            bool isbadext = false;

            if (expectedformat == ImageFormat.JPG)
            {
                isbadext = IllegalFileFormatsFoundColor(filenames, strext);
            }
            else
            {
                isbadext = IllegalFileFormatsFoundBW(filenames, strext);
            }
            return isbadext;
        }

        /// <summary>
        /// Valdiate the presence of formats in an array that do not comply with Kofax 
        /// black and white acquisition requirements
        /// </summary>
        /// <param name="filenames"></param>
        /// <returns></returns>

        private bool IllegalFileFormatsFoundBW(string[] filenames, string strextn)
        {
            // Allows only .tif and .tiff, compared in upper case; a file with no extension fails.
            foreach (string filename in filenames)
            {
                if (Path.GetExtension(filename).ToUpper() != ".TIF" &&
                    Path.GetExtension(filename).ToUpper() != ".TIFF")
                {
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// Vailidate the presence of formats in an array that do not comply with Kofax 
        /// colour acquisition requirements
        /// </summary>
        /// <param name="filenames"></param>
        /// <returns></returns>

        private bool IllegalFileFormatsFoundColor(string[] filenames, string strextn)
        {
            // Allows only .jpg, so a .jpeg file fails.
            foreach (string filename in filenames)
            {
                if (Path.GetExtension(filename).ToUpper() != ".JPG")
                {
                    return true;
                }
            }

            return false;
        }

		#endregion Member functions

        #region Helpers


        /// <summary>
        /// Checks that the Kofax dispatch object is loaded.  Return true if loaded, otherwise return false
        /// with a relevant error message.
        /// </summary>
        /// <returns></returns>

        internal bool KfxLoaded()
        {            
            // Loads the controls if needed, then reports the first missing one with a message and
            // returns false. The scan control is checked before the image processing control.
            kfxLoadControls();

            if (this.axKScan1 == null)
            {
                MessageBox.Show(
                    COA.Globalization.MessageFactory.GetString(
                    "DbAcquire_Err_Kofax_AcquisitionNotAvailable",
                    "Kofax image acquisition is not available"),
                    errortitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);

                return false;
            }

            if (this.axKImgp1 == null)
            {
                MessageBox.Show(
                    COA.Globalization.MessageFactory.GetString(
                    "DbAcquire_Err_Kofax_ProcessingNotAvailable",
                    "Kofax image processing is not available"),
                    errortitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// Check if the display controls are available on this device.  Create them if not.
        /// </summary>
        /// <returns></returns>

        internal bool KfxAvailable()
        {
            // Silent counterpart of KfxLoaded, for callers that only need to know whether both
            // controls exist.
            kfxLoadControls();

            // Check if the dispatch object for barcode processing is visible,
            // return false if not.

            if (this.axKImgp1 == null)
            {
                return false;
            }

            if (this.axKScan1 == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// True if KSCAN32 & KIMGP32 are available
        /// </summary>
        /// <returns></returns>

        private bool kfxRuntimeAvailable()
        {
            // Checks that both COM classes are registered with an InprocServer32 path that exists
            // on disk. A missing key reads as an empty string, for which File.Exists is false.
            string strfilename = "";
            string strclsidksan = "{84BCAF04-5BB5-11CF-96D7-00AA004A32FB}";
            string strclsidkimgp = "{FACE0300-0008-11CF-AFBE-00AA006B77CB}";

            strfilename = SyriRia.RegEdit.GetSetting(
                "HKEY_CLASSES_ROOT\\CLSID\\" + strclsidksan + "\\InprocServer32",
                "", "");
            if (!File.Exists(strfilename))
            {
                return false;
            }

            strfilename = SyriRia.RegEdit.GetSetting(
                "HKEY_CLASSES_ROOT\\CLSID\\" + strclsidkimgp + "\\InprocServer32",
                "", "");
            if (!File.Exists(strfilename))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Loads the KSCAN and KIMGP controls
        /// </summary>
        /// <returns> Returns true if successful, otherwise returns false</returns>
        /// 

        private bool kfxLoadControls()
        {
            // Returns at once when both controls exist. Otherwise it checks registration, builds a
            // frmKfxLic form and takes the two controls it hosts. Failure at any step leaves both
            // fields null, so later null checks agree. Event handlers are attached only on this
            // path, once per successful load.
            if (axKImgp1 != null && axKScan1 != null)
            {
                return true;
            }

            if (!kfxRuntimeAvailable())
            {
                this.axKImgp1 = null;
                this.axKScan1 = null;
                return false;
            }

            frmKfxLic frmlic = new frmKfxLic();

            // Check that the controls have been loaded,

            if (frmlic.axKScan1 == null)
            {
                this.axKImgp1 = null;
                this.axKScan1 = null;
                return false;
            }
            if (frmlic.axKImgp1 == null)
            {
                this.axKImgp1 = null;
                this.axKScan1 = null;
                return false;
            }

            // the controls have been loaded, set the controls and attach event handlers

            this.axKScan1 = frmlic.axKScan1;
            this.axKImgp1 = frmlic.axKImgp1;

            // PageStart, PageEnd, ErrorEvent, BatchStart, BatchEnd and Idle handle import feeding,
            // file naming, error status, progress and message pumping for the KScan runs.
            this.axKScan1.Idle += new System.EventHandler(this.axKScan1_Idle);
            this.axKScan1.PageEnd += new System.EventHandler(this.axKScan1_PageEnd);
            this.axKScan1.ErrorEvent += new AxKScanLib._DKScanEvents_ErrorEventHandler(this.axKScan1_ErrorEvent);
            this.axKScan1.BatchEnd += new System.EventHandler(this.axKScan1_BatchEnd);
            this.axKScan1.BatchStart += new System.EventHandler(this.axKScan1_BatchStart);
            this.axKScan1.PageStart += new System.EventHandler(this.axKScan1_PageStart);

            return true;

        }

        /// <summary>
        /// Handle the acquisition of image streaks and applies settings as derived from Kofax
        /// </summary>
        /// <param name="acqsource"></param>
        /// <param name="configure"></param>
        /// <param name="save"></param>

        private void kfxStreakRemoval(DbAcqCommon.AcqSource acqsource,
            bool bloadsettings, bool bsavechanges)

        {

            // Each kfx image processing helper follows the same order: optionally load
            // KofaxSource.ini, open one Kimgp dialog, stop if opening it throws, and save the ini
            // when asked. Saving writes both the Scan and Image sections, so settings changed in
            // other dialogs are stored too.
            bool bok;

            // Load kofax properties

            if (bloadsettings)
            {
                kfxLoadSettings(acqsource);
            }

            // Streak removal, open Kofax dialog for user to configure

            bok = kfxImageProcOpenDialog(
                KimgpLib.enumActiveDialog.KSTASK_STREAK);
            if (bok == false)
            {
                return;
            }

            // Save dialog properties if required and from source file import,
            // this ensures that all settings are retained

            if (bsavechanges)
            {
                kfxSaveSettings(acqsource);
            }

        }

        /// <summary>
        /// Handle the acquisition of line removal settings and applies settings as derived from Kofax
        /// </summary>
        /// <param name="acqsource"></param>
        /// <param name="configure"></param>
        /// <param name="save"></param>
        private void kfxLineRemoval(DbAcqCommon.AcqSource acqsource,
            bool bloadsettings, bool bsavechanges)

        {

            // Line removal variant of the sequence in kfxStreakRemoval.
            bool bok;

            // Load kofax properties

            if (bloadsettings)
            {
                kfxLoadSettings(acqsource);
            }

            // Line removal, open Kofax dialog for user to configure

            bok = kfxImageProcOpenDialog(
                KimgpLib.enumActiveDialog.KSTASK_LINE);
            if (bok == false)
            {
                return;
            }

            // Save dialog properties if required and from source file import,
            // this ensures that all settings are retained

            if (bsavechanges)
            {
                kfxSaveSettings(acqsource);
            }

        }

        /// <summary>
        /// Handle the acquisition of Edge Enhancement settings and apply
        /// </summary>
        /// <param name="acqsource"></param>
        /// <param name="bloadsettings"></param>

        private void kfxEdgeEnhancement(DbAcqCommon.AcqSource acqsource,
            bool bloadsettings, bool bsavechanges)
        {
            // Edge enhancement variant of the sequence in kfxStreakRemoval.
            bool bok;

            // Load kofax properties

            if (bloadsettings)
            {
                kfxLoadSettings(acqsource);
            }

            // Edge enhancement, open Kofax dialog for user to configure

            bok = kfxImageProcOpenDialog(
                KimgpLib.enumActiveDialog.KSTASK_EDGE);
            if (bok == false)
            {
                return;
            }

            // Save dialog properties if required and from source file import,
            // this ensures that all settings are retained

            if (bsavechanges)
            {
                kfxSaveSettings(acqsource); 
            }
        }

        /// <summary>
        /// Handle the acquisition of black border removalsettings and apply
        /// </summary>
        /// <param name="acqsource"></param>
        /// <param name="bloadsettings"></param>

        private void kfxBlackBorderRemoval(DbAcqCommon.AcqSource acqsource,
            bool bloadsettings, bool bsavechanges)
        {
            // Black border variant of the sequence in kfxStreakRemoval.
            bool bok;

            // Load kofax properties

            if (bloadsettings)
            {
                kfxLoadSettings(acqsource);
            }

            // Configure black border removal, open Kofax dialog for user to configure

            bok = kfxImageProcOpenDialog(
                KimgpLib.enumActiveDialog.KSTASK_BLACKBORDER);
            if (bok == false)
            {
                return;
            }

            // Save dialog properties if required and from source file import,
            // this ensures that all settings are retained

            if (bsavechanges)
            {
                kfxSaveSettings(acqsource);
            }
        }

        /// <summary>
        /// Handle the acquisition of despeckle settings and apply
        /// </summary>
        /// <param name="acqsource"></param>
        /// <param name="bloadsettings"></param>

        private void kfxDespeckle(DbAcqCommon.AcqSource acqsource,
            bool bloadsettings, bool bsavechanges)
        {
            // Despeckle variant of the sequence in kfxStreakRemoval.
            bool bok;

            // Load kofax properties

            if (bloadsettings)
            {
                kfxLoadSettings(acqsource);
            }

            // Configure despeckle, open Kofax dialog for user to configure

            bok = kfxImageProcOpenDialog(
                KimgpLib.enumActiveDialog.KSTASK_DESPECKLE);
            if (bok == false)
            {
                return;
            }

            // Save dialog properties if required and from source file import,
            // this ensures that all settings are retained

            if (bsavechanges)
            {
                kfxSaveSettings(acqsource);
            }
        }

        /// <summary>
        /// Handle the acquisition of Deshade settings, display dialog and save
        /// </summary>
        /// <param name="acqsource"></param>
        /// <param name="bloadsettings"></param>
        /// <param name="bsavechanges"></param>

        private void kfxDeshade(DbAcqCommon.AcqSource acqsource,
            bool bloadsettings, bool bsavechanges)
        {
            // Deshade variant of the sequence in kfxStreakRemoval.
            bool bok;

            // Load kofax properties

            if (bloadsettings)
            {
                kfxLoadSettings(acqsource);
            }

            // Configure deshade, open Kofax dialog for user to configure

            bok = kfxImageProcOpenDialog(
                KimgpLib.enumActiveDialog.KSTASK_DESHADE);
            if (bok == false)
            {
                return;
            }

            // Save dialog properties if required and from source file import,
            // this ensures that all settings are retained.

            if (bsavechanges)
            {
                kfxSaveSettings(acqsource);
            }

        }

        /// <summary>
        /// Handle the acquisition of Deskew settings, display dialog and save
        /// </summary>
        /// <param name="acqsource"></param>
        /// <param name="bloadsettings"></param>
        /// <param name="bsavechanges"></param>

        private void kfxDeskew(DbAcqCommon.AcqSource acqsource, 
            bool bloadsettings, bool bsavechanges)
        {
            // Deskew variant of the sequence in kfxStreakRemoval.
            bool bok;

            // Load kofax properties

            if (bloadsettings)
            {
                kfxLoadSettings(acqsource);
            }

            // Configure deskew, open Kofax dialog for user to configure

            bok = kfxImageProcOpenDialog(
                KimgpLib.enumActiveDialog.KSTASK_DESKEW);
            if (bok == false)
            {
                return;
            }

            // Save dialog properties if required and from source file import,
            // this ensures that all settings are retained.

            if (bsavechanges)
            {
                kfxSaveSettings(acqsource);
            }

        }

        /// <summary>
        /// Handle the acquisition of barcodes, display dialog and save
        /// </summary>
        /// <param name="acqsource"></param>
        /// <param name="bloadsettings"></param>
        /// <param name="bsavechanges"></param>

        private void kfxBarcodes(DbAcqCommon.AcqSource acqsource, 
            bool bloadsettings, bool bsavechanges)
        {
            // Barcode variant of the sequence in kfxStreakRemoval. The Kimgp barcode settings
            // saved here are the ones PageEnd uses when axKImgp1.Barcode is on.
            bool bok;

            // Load kofax properties

            if (bloadsettings)
            {
                kfxLoadSettings(acqsource);
            }

            // Configure barcodes, open Kofax dialog for user to configure

            bok = kfxImageProcOpenDialog(
                KimgpLib.enumActiveDialog.KSTASK_BARCODE);
            if (bok == false)
            {
                return;
            }

            // Save dialog properties if required and from source file import
            // this ensures that all settings are retained 

            if (bsavechanges)
            {
                kfxSaveSettings(acqsource);
            }

        }

        /// <summary>
        /// On the current acqsource select the appropriate channel
        /// </summary>
        /// <param name="acqsource"></param>
        /// <returns></returns>
        internal int kfxConnectToChannel(DbAcqCommon.AcqSource acqsource)
        {

            // Returns 0 when the controls are missing or the stored channel is in neither KScan
            // list, after showing a message. Returns -1 when unreserve, reset or reserve throws,
            // with kfxAction showing why, and 1 otherwise. Kimgp's dispatch object is handed to
            // KScan as ImageProcCtl on every call, before the channel check. If the same alias is
            // already reserved, nothing else is redone and the current device settings are kept.
            bool isfimp = false;

            // Load Kofax objects and check that the scanner hardware is available

            if (KfxLoaded() == false)
            {
                return 0;
            }

            // Tell Kofax which slot to operate with.

            axKScan1.ImageProcCtl = axKImgp1.Dispatch;

            // Connect to the slot that Kofax is to operate with

            if (kfxChannelValid(acqsource.KofaxChannelName, ref isfimp) == false)
            {
                MessageBox.Show(COA.Globalization.MessageFactory.GetString(
                    "DbAcquire_Err_Kofax_ChannelNotFoundReconfigure",
                    "Specified Kofax channel was not found, please re-configure source"),
                    errortitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                return 0;
            }

            // Recorded on the source so callers that save ScanSource.xml notice when the channel's
            // type differs from what was stored.
            acqsource.FileImport = isfimp;
			if (!axKScan1.DeviceReserved || 
                (acqsource.KofaxChannelName.ToUpper() != axKScan1.DeviceAlias.ToUpper()))
			{
				// A device reserved under another alias is released first.
				if (axKScan1.DeviceReserved)
				{
					if (kfxAction(KScanLib.enumAction.KSACTIONUNRESERVE) == false)
					{
						return -1;
					}
				}

				// The alias and active device are set while the device is unreserved, before the
				// reset and reserve actions that use them.
				axKScan1.DeviceAlias = acqsource.KofaxChannelName;

				// Later branches test this choice: kfxImageAcquire picks scanning or import,
				// kfxLoadSettings applies scan defaults only for scanners, and the event handlers
				// feed import files only for the disk device.
				if (isfimp == true)
				{
					axKScan1.ActiveDevice = KScanLib.enumActiveDevice.KSACTIVEDEVICE_DISK;
				}
				else
				{
					axKScan1.ActiveDevice = KScanLib.enumActiveDevice.KSACTIVEDEVICE_SCANNER;
				}

				// The order is unreserve, set alias and device, reset, reserve. A failure stops
				// the sequence and returns -1 with the device not reserved.
				if (kfxAction(KScanLib.enumAction.KSACTIONRESET) == false)
				{
					return -1;
				}

				if (kfxAction(KScanLib.enumAction.KSACTIONRESERVE) == false)
				{
					return -1;
				}

			}

            return 1;
        }

        /// <summary>
        /// Walks the 1-based list of storage filter names from get_IOStgFltCap until it reaches an
        /// empty name, returning true at the first JPG in any case. An exception, such as one
        /// raised past the end of the list, is logged and gives false.
        /// </summary>
        private bool kfxIOFilterCap(string extn)
        {
            short i;
            string strext;

            i = 1;
            try
            {
                // Retrieve the next extension supported by the device, and check it against the caller
                // specification

                strext = axKScan1.get_IOStgFltCap(i);
                do
                {
                    if (strext.ToUpper() == "JPG")
                    {
                        return true;
                    }
                    i++;
                    strext = axKScan1.get_IOStgFltCap(i);
                } while (strext != "");
            }
            catch (System.Exception ex)
            {
                DbAcqCommon.Globals.LogErrorMessage(ex.ToString());
                return false;
            }           
            return false;
        }
        
        /// <summary>
        /// This function is an interface into the Kofax library, and it used to acquire documents into list
        /// of image file names. 
        /// </summary>
        /// <param name="acqsource"></param>
        /// <param name="duplex"></param>
        /// <param name="barcodes"></param>
        /// <param name="singlepage"></param>
        /// <param name="targetfolder"></param>
        /// <param name="colorpermitted"></param>
        /// <param name="configure"></param>
        /// <returns></returns>
        /// 

        private bool kfxImageFileImport(DbAcqCommon.AcqSource acqsource, bool duplex,
            bool barcodes, bool singlepage,
            string targetfolder, bool colorpermitted, bool configure)
        {
			// Prepares the disk channel and starts it. It sets Kimgp barcode detection to the
			// caller's flag when detection is on, applies the colour policy to m_kfxcolormode, and
			// forces JPG for 256-colour or TIFF Group 4 for bitonal after asking. It then picks
			// files, unsorted, from FileImportSource or the open dialog. PageStart and PageEnd
			// feed and name the pages while the start action runs. Returns false on refusal or an
			// empty selection.
			DbAcqCommon.Globals.LogEventMessage("Executing Kofax file import");

            // Initialize the file import index to begin on the first file import reference.

			m_fimpfileindex = 0;

            ImageFormat imagetype;
            bool bbarchange;      // Barcode detection altered
            bool bbc;            // Barcode capable
            bool bcolormodetypechange;  // Color mode altered
			string strfimp;

            bbc = false;
            bbarchange = false;
            bcolormodetypechange = false;

			// Cleared so that error 20025 is reported until the first page of this run arrives.
			m_ignorepaperout = false;

			strfimp = acqsource.FileImportSource;

            // Configure barcodes

            if (axKImgp1.BarcodeCap == true)
            {
                // Only a detection that is currently on is changed to the caller's flag. The
                // original value is kept in bbc so it can be restored before a save.
                if (axKImgp1.Barcode)
                {
                    bbc = axKImgp1.Barcode;
                    axKImgp1.Barcode = barcodes;
                    bbarchange = true;
                }
            }

            // Request the device is configured for color, the device setting only determines what the device
            // will scan as due to TIFF limitations colour is scanned to JPG only

            if (colorpermitted == false)
            {
                if (m_kfxcolormode != KScanLib.enumContants.KSSCANCOLORMODEBITONAL)
                {
                    DialogResult dlgresult;

                    dlgresult = MessageBox.Show(COA.Globalization.MessageFactory.GetString(
                        "DbAcquire_Err_ColorScanNotPermitted",
                        "You are not permitted to scan in colour.\r\nDo you wish to continue to scan in black and white?"),
                        errortitle,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Asterisk);

                    if (dlgresult == DialogResult.No)
                    {
                        return false;
                    }

                    // Refusing to scan in colour switches the mode, filter and compression
                    // together, so the checks below find a consistent bitonal TIFF setup.
                    m_kfxcolormode = KScanLib.enumContants.KSSCANCOLORMODEBITONAL;
                    axKScan1.IOStgFlt = "TIFF";
                    axKScan1.IOCompression = (short)KScanLib.enumContants.KSSTORAGECOMPG4;
                    bcolormodetypechange = true;
                }
            }

            // If the mode is color then ensure that the storage format is JPG

            if (m_kfxcolormode == KScanLib.enumContants.KSSCANCOLORMODE256COLOR)
            {
                // Only 256-colour is tested here because ColorToValue gives only that value or
                // bitonal for disk imports.
                if (axKScan1.IOStgFlt != "JPG")
                {
                    // Refused only when the device lists no JPG filter and its compression mask
                    // lacks the JPEG bit; in every other case the user is asked.
                    if (kfxIOFilterCap("JPG") == false)
                    {
                        if ((axKScan1.IOCompressionCap & (short)KScanLib.enumContants.KSSTORAGECOMPJPEG) == 0)
                        {
                            MessageBox.Show(COA.Globalization.MessageFactory.GetString(
                                    "DbAcquire_Err_DeviceJPGUnsupportedForColor",
                                    "Color documents must be scanned to jpeg format.\r\nDevice does not support jpeg."),
                                    errortitle,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Asterisk);
                            return false;
                        }
                    }

                    DialogResult dlgresult;

                    dlgresult = MessageBox.Show(COA.Globalization.MessageFactory.GetString(
                        "DbAcquire_Err_ColorRequiresJPGFormat",
                        "Color documents must be scanned to jpeg format.\r\nDo you wish to continue?"),
                        errortitle,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Asterisk);

                    if (dlgresult == DialogResult.No)
                    {
                        return false;
                    }

                    axKScan1.IOStgFlt = "JPG";
                    axKScan1.IOCompression = (short)KScanLib.enumContants.KSSTORAGECOMPJPEG;

                    bcolormodetypechange = true;
                }
            }

            // If the mode is black and white the ensure that the storage format is TIFG 4

            if (m_kfxcolormode == KScanLib.enumContants.KSSCANCOLORMODEBITONAL)
            {
                if (axKScan1.IOStgFlt != "TIFF")
                {
                    DialogResult dlgresult;

                    dlgresult = MessageBox.Show(COA.Globalization.MessageFactory.GetString(
                        "DbAcquire_Err_BWRequiresTIFFormat",
                        "Black and white documents must be scanned to tiff format.\r\nDo you wish to continue?"),
                        errortitle,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Asterisk);

                    if (dlgresult == DialogResult.No)
                    {
                        return false;
                    }

                    axKScan1.IOStgFlt = "TIFF";
                    axKScan1.IOCompression = (short)KScanLib.enumContants.KSSTORAGECOMPG4;
                    bcolormodetypechange = true;
                }
            }

            // Configure single page if requested by caller

            if (singlepage == true)
            {
                axKScan1.DeviceMethod = KScanLib.enumDeviceMethod.KSDEVICE_SINGLE;
            }
            else
            {
                axKScan1.DeviceMethod = KScanLib.enumDeviceMethod.KSDEVICE_MULTIPLE;
            }

            // Chosen from the filter after enforcement, so the file picker matches what the device
            // will write.
            if (axKScan1.IOStgFlt == "JPG")
            {
                imagetype = ImageFormat.JPG;
            }
            else
            {
                imagetype = ImageFormat.TIF;
            }

            // Cleared before selecting files so that PageEnd's event count lines up with refs
            // added from index 0.
            m_fimpflattenedrefs.Clear();

            // An empty or missing FileImportSource falls back to the open dialog; an existing
            // folder is read without asking.
            if (!Directory.Exists(strfimp))
            {
                m_fileimports = GetFileImportsCommonDialog(!singlepage, 
					COA.Globalization.MessageFactory.GetString(
                    "DbAcquire_Kofax_FileImport_Source",
                    "Kofax File Import"),
                    imagetype,
                    ImportSortMode.UNSORTED);
            }
            else
            {
                m_fileimports = GetFileImportsFromSpecifiedFolder(strfimp, !singlepage,
					COA.Globalization.MessageFactory.GetString(
                    "DbAcquire_Kofax_FileImport_Source",
                    "Kofax File Import"),
                    imagetype,
                    ImportSortMode.UNSORTED);
            }

            // No selection ends the run before the start action. Format changes made above stay on
            // the control but are not saved.
            if (m_fileimports == null)
            {
                return false;
            }

            // Perform the file import on the selection outcome.

            axKScan1.IOWriteMode = KScanLib.enumKGIOWriteMode.KSWRITEMODEFLUSH;
            // Once the start action begins, PageStart feeds pages from m_fileimports.
            this.kfxAction(KScanLib.enumAction.KSACTIONSTART);
            ScanningDoEvents();
            // Outside cache mode, an enforced format change is saved. The original barcode flag is
            // restored first so the caller's per-run choice is not stored.
            if (configure == false)
            {
                if (bcolormodetypechange == true)
                {
                    if (bbarchange == true)
                    {
                        axKImgp1.Barcode = bbc;
                        bbarchange = false;
                    }

                    kfxSaveSettings(acqsource);
                }
            }
			
			return true;

        }

        /// <summary>
        /// This function is an interface into the Kofax library, and it used to acquire documents into list
        /// of image file names. 
        /// </summary>
        /// <param name="acqsource"></param>
        /// <param name="duplex"></param>
        /// <param name="barcodes"></param>
        /// <param name="singlepage"></param>
        /// <param name="targetfolder"></param>
        /// <param name="colorpermitted"></param>
        /// <param name="configure"></param>
        /// <returns></returns>
        /// 

        private bool kfxImageScan(DbAcqCommon.AcqSource acqsource, bool duplex,
            bool barcodes, bool singlepage,
            string targetfolder, bool colorpermitted, bool configure)
        {
			// Prepares the scanner and starts it. It applies the caller's barcode flag when
			// detection is on, enforces bitonal TIFF when colour is not allowed, and enforces JPG
			// for colour and grey modes. It sets duplex when supported, chooses single or multiple
			// feeding, checks device status, then starts. Returns true only when the start action
			// did not throw and no ErrorEvent was raised.
			DbAcqCommon.Globals.LogEventMessage("Executing Kofax image scanning");
			m_ignorepaperout = false;

            bool bbc;            // Barcode capable
            bool bdup;           // Duplex capable
            bool bbarchange;      // Barcode detection altered
            bool bcolormodetypechange;  // Color mode altered
            bool bduptypechange;  // Duplex detection altered

            bdup = false;
            bcolormodetypechange = false;
            bduptypechange = false;

            bbc = false;
            bbarchange = false;

			// Configure barcodes

			if (axKImgp1.BarcodeCap == true)
			{
				if (axKImgp1.Barcode)
				{
					bbc = axKImgp1.Barcode;
					axKImgp1.Barcode = barcodes;
					bbarchange = true;
				}
			}

			// If color is not permitted and the source is not black and white inform the operator
            // that the colour mode will be overridden.

            if (colorpermitted == false)
            {
                // Any mode other than bitonal counts as colour here, including greyscale.
                if (axKScan1.ScanColorMode != (short)KScanLib.enumContants.KSSCANCOLORMODEBITONAL)
                {

                    DialogResult dlgresult;

                    dlgresult = MessageBox.Show(COA.Globalization.MessageFactory.GetString(
                        "DbAcquire_Err_ColorScanNotPermitted",
                        "You are not permitted to scan in colour.\r\nDo you wish to continue to scan in black and white?"),
                        errortitle,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Asterisk);

                    if (dlgresult == DialogResult.No)
                    {
                        return false;
                    }

                    axKScan1.ScanColorMode = (short)KScanLib.enumContants.KSSCANCOLORMODEBITONAL;
                    axKScan1.IOStgFlt = "TIFF";
                    axKScan1.IOCompression = (short)KScanLib.enumContants.KSSTORAGECOMPG4;
                    bcolormodetypechange = true;
                }
            }

            // If the mode is color then ensure that the storage format is JPG

            if (axKScan1.ScanColorMode == (short)KScanLib.enumContants.KSSCANCOLORMODE256COLOR || 
                axKScan1.ScanColorMode == (short)KScanLib.enumContants.KSSCANCOLORMODE16COLOR ||
                axKScan1.ScanColorMode == (short)KScanLib.enumContants.KSSCANCOLORMODEGRAYSCALE ||
                axKScan1.ScanColorMode == (short)KScanLib.enumContants.KSSCANCOLORMODEGRAYSCALE16)
        	{
                if (axKScan1.IOStgFlt != "JPG")
                {
                    // This rejection applies only when the device lists no JPG storage filter and
                    // also reports no JPEG compression capability. In every other case it
                    // continues to the prompt.
                    if (kfxIOFilterCap("JPG") == false)
                    {
                        if ((axKScan1.IOCompressionCap & (short)KScanLib.enumContants.KSSTORAGECOMPJPEG) == 0)
                        {
                            MessageBox.Show(COA.Globalization.MessageFactory.GetString(
                                    "DbAcquire_Err_DeviceJPGUnsupportedForColor",
                                    "Color documents must be scanned to jpeg format.\r\nDevice does not support jpeg."),
                                    errortitle,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Asterisk);
                            return false;
                        }
                    }

                    DialogResult dlgresult;

                    dlgresult = MessageBox.Show(COA.Globalization.MessageFactory.GetString(
                        "DbAcquire_Err_ColorRequiresJPGFormat",
                        "Color documents must be scanned to jpeg format.\r\nDo you wish to continue?"),
                        errortitle,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Asterisk);

                    if (dlgresult == DialogResult.No)
                    {
                        return false;
                    }

                    axKScan1.IOStgFlt = "JPG";
                    axKScan1.IOCompression = (short)KScanLib.enumContants.KSSTORAGECOMPJPEG;

                    bcolormodetypechange = true;
                }
            }

            // If the mode is black and white the ensure that the storage format is TIFG 4

            if (axKScan1.ScanColorMode == (short)KScanLib.enumContants.KSSCANCOLORMODEBITONAL)
            {
                if (axKScan1.IOStgFlt != "TIFF")
                {
                    DialogResult dlgresult;

                    dlgresult = MessageBox.Show(COA.Globalization.MessageFactory.GetString(
                        "DbAcquire_Err_BWRequiresTIFFormat",
                        "Black and white documents must be scanned to tiff format.\r\nDo you wish to continue?"),
                        errortitle,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Asterisk);

                    if (dlgresult == DialogResult.No)
                    {
                        return false;
                    }

                    axKScan1.IOStgFlt = "TIFF";
                    axKScan1.IOCompression = (short)KScanLib.enumContants.KSSTORAGECOMPG4;
                    bcolormodetypechange = true;
                }

            }

            // If duplex is requested configure it unless the hardware indicates that it is
            // not available.  

            if (axKScan1.ScanDuplexCap == true)
            {
                // The device's previous duplex setting is kept so it can be put back before a
                // save; the caller's flag applies only to this run.
                bdup = axKScan1.ScanDuplex;
                bduptypechange = true;
                axKScan1.ScanDuplex = duplex;
            }

            // Configure single page if requested by caller

            if (singlepage == true)
            {
                axKScan1.DeviceMethod = KScanLib.enumDeviceMethod.KSDEVICE_SINGLE;
            }
            else
            {
                // Flatbed sources are forced to single mode even when several pages are requested.
                if (axKScan1.ScanSource == (short)KScanLib.enumScanSource.KSSCANSOURCE_FLATBED)
                {
                    axKScan1.DeviceMethod = KScanLib.enumDeviceMethod.KSDEVICE_SINGLE;
                }
                else
                {
                    axKScan1.DeviceMethod = KScanLib.enumDeviceMethod.KSDEVICE_MULTIPLE;
                }
            }

            // Perform the request, scanning action

            axKScan1.IOWriteMode = KScanLib.enumKGIOWriteMode.KSWRITEMODEFLUSH;
            // This polls the device status before starting. When the device reports online and
            // that status bit is clear, the loop ends. If the bit is set, a paper jam is
            // reported and the loop ends. If the device is not online, the loop ends at once and
            // scanning is still attempted.
            while (true)
            {
                // A failed status query ends the run with false, after kfxAction has shown the
                // error.
                if (kfxAction(KScanLib.enumAction.KSACTIONSTATUS) == false)
                {
                    return false;
                }
                if ((axKScan1.DeviceStatus & (short)KScanLib.enumKGDeviceStatus.KGDEVICESTATUSONLINE) > 0)
                {
                    if ((axKScan1.DeviceStatus & (short)KScanLib.enumKGDeviceStatus.KGDEVICESTATUSALIMMOVE) <= 0)
                    {
                        break;
                    }
                    MessageBox.Show(COA.Globalization.MessageFactory.GetString(
                        "DbAcquire_Err_PaperJam",
                        "Paper jam"), 
                        errortitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                }
                break;
            }

            var result1 = false;
            var result2 = false;

            // m_kfxerrorreported was cleared in kfxImageAcquire and is set by axKScan1_ErrorEvent,
            // so reading it right after the start picks up any error reported up to this point.
            result1 = kfxAction(KScanLib.enumAction.KSACTIONSTART);
            result2 = !m_kfxerrorreported;
            
			ScanningDoEvents();
            // Barcode and duplex are restored and the ini saved only when the format was changed
            // and cache mode is off. Otherwise the caller's per-run flags stay on the control
            // until KofaxSource.ini is read again.
            if (configure == false && bcolormodetypechange == true)
            {
                if (bbarchange == true)
                {
                    axKImgp1.Barcode = bbc;
                    bbarchange = false;
                }

                if (bduptypechange == true)
                {
                    axKScan1.ScanDuplex = bdup;
                    bduptypechange = false;
                }

                kfxSaveSettings(acqsource);
            }

            return result1 && result2;

        }

        /// <summary>
        /// Resets the PageEnd count and the error flag, then connects. In cache mode it reconnects
        /// and reloads KofaxSource.ini only when the controls are missing or the device is not
        /// reserved, which keeps settings edited earlier; it may also show the configuration dialog
        /// and stops on cancel. Outside cache mode it always connects and reloads. It then seeds
        /// the output index, chooses scanning or import by ActiveDevice, and loads the AbFr engine
        /// when Kimgp cannot read barcodes.
        /// </summary>
        private bool kfxImageAcquire(DbAcqCommon.AcqSource acqsource, bool duplex, 
            bool barcodes, bool singlepage,
            string targetfolder, bool colorpermitted,
            bool cachemode, bool showdialog)
        {
            bool bok = false;

            // PageEnd counts from zero again for this run, which keeps the FimpRef lookup aligned.
            m_pageendexecuted = 0;
            m_kfxerrorreported = false;

            if (cachemode)
            {
                bool bisloaded;
                bool bisreserved;

                bisloaded = (axKScan1 == null) ? false : true;
                bisreserved = false;
                if (bisloaded)
                {
                    bisreserved = axKScan1.DeviceReserved;
                }

                if (!bisloaded || !bisreserved)
                {
                    int nchannel = kfxConnectToChannel(acqsource);

                    if (nchannel <= 0)
                    {
                        return false;
                    }

                    // Settings are reloaded only right after a new connection, so a reserved
                    // device keeps values edited in a dialog earlier in the session.
                    kfxLoadSettings(acqsource);
                }

                // if required configure prior to image acquisition, notifying the caller if the source
                // dialog has been opened.

                if (showdialog)
                {
                    frmdbacScanSourceConfig frmconfig =
                        new frmdbacScanSourceConfig(this, 
                            acqsource,
                            frmdbacScanSourceConfig.OperationTypes.OP_ACQUIRE);
                    frmconfig.TargetFolder = targetfolder;
                    frmconfig.DeviceSettingsDirty = m_devicesettingsdirty;
                    frmconfig.ColorPermitted = colorpermitted;
                    frmconfig.AcqSource = acqsource;
                    frmconfig.ShowDialog();
                    ScanningDoEvents();

                    // Copied back even on cancel, so a later entry point resets the cache if the
                    // dialog changed device settings.
                    m_devicesettingsdirty = frmconfig.DeviceSettingsDirty;

                    bool bokclicked = frmconfig.OKClicked;

                    frmconfig.Close();

                    if (!bokclicked)
                    {
                        return false;
                    }
                }
            }
            else
            {
                // Connect to the slot that Kofax is to operate with

                int nchannel = kfxConnectToChannel(acqsource);

                if (nchannel <= 0)
                {
                    return false;
                }

                // Outside cache mode the ini is read on every run, which replaces any unsaved
                // edits on the control.
                kfxLoadSettings(acqsource);
            }

            // Get the current value of the output file index
 		    
			m_acquireoutfileidx = NextFileIndex(targetfolder);

			// ActiveDevice was set by kfxConnectToChannel from the list in which the channel name
			// was found.
			if (axKScan1.ActiveDevice == KScanLib.enumActiveDevice.KSACTIVEDEVICE_SCANNER)
			{
				bok = kfxImageScan(acqsource, duplex, barcodes, singlepage, 
					targetfolder, colorpermitted, cachemode);
			}
			else
			{
				bok = kfxImageFileImport(acqsource, duplex, barcodes, singlepage, 
					targetfolder, colorpermitted, cachemode);
			}

            if (kfxBarcodeCapable() == false)
            {
                AbFrLoadIfSpecified();
            }

            return bok;
        }

        /// <summary>
        /// Processes pending messages and then waits 100 ms; called after modal dialogs and start
        /// actions.
        /// </summary>
        private void ScanningDoEvents()
        {
            System.Windows.Forms.Application.DoEvents();
            System.Threading.Thread.Sleep(100);
        }

        /// <summary>
        /// Selects which Kimgp dialog to open and opens it by setting Action. Returns false only
        /// when that throws, after kfxImageProcActionError has logged and shown the error.
        /// </summary>
        private bool kfxImageProcOpenDialog(KimgpLib.enumActiveDialog dlg)
        {
            axKImgp1.ActiveDialog = dlg;
            return kfxImageProcAction(KimgpLib.enumAction.KSACTIONDIALOG);
        }

        private bool kfxImageProcAction(KimgpLib.enumAction action)
        {
            return kfxImageProcAction(action, true);
        }

        /// <summary>
        /// Any exception from setting Action becomes a false result. bdisplayerror decides whether
        /// the user sees it, and it is always logged.
        /// </summary>
        private bool kfxImageProcAction(KimgpLib.enumAction action, bool bdisplayerror)
        {
            try
            {
                axKImgp1.Action = action;
                return true;
            }
            catch (System.Exception ex)
            {
                kfxImageProcActionError(action, ex, bdisplayerror);
                return false;
            }
        }

        /// <summary>
        /// Chooses a title for dialog, read and write actions and the shared title for anything
        /// else. It shows the message only when asked and always logs the full exception.
        /// </summary>
        private void kfxImageProcActionError(KimgpLib.enumAction action, System.Exception ex,
            bool bdisplayerror)
        {
 			string title = "";

            if (action == KimgpLib.enumAction.KSACTIONDIALOG)
            {
                title = COA.Globalization.MessageFactory.GetString(
                    "DbAcquire_Kofax_ErrTitle_OpenDialog",
                    "Kofax Open Kofax Dialog");
            }
            else
                if (action == KimgpLib.enumAction.KSACTIONREAD)
                {
                    title = COA.Globalization.MessageFactory.GetString(
                        "DbAcquire_Kofax_ErrTitle_ReadSettings",
                        "Kofax Read Device Settings");
                }
                else
                    if (action == KimgpLib.enumAction.KSACTIONWRITE)
                    {
                        title = COA.Globalization.MessageFactory.GetString(
                            "DbAcquire_Kofax_ErrTitle_WriteSettings",
                            "Kofax Write Device Settings");
                    }
                    else
                    {
                        title = errortitle;
                    }

            if (bdisplayerror == true)
            {

                MessageBox.Show(ex.Message,
                    title,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
            }

            DbAcqCommon.Globals.LogErrorMessage(ex.ToString());
        }

        /// <summary>
        /// KScan counterpart of kfxImageProcOpenDialog.
        /// </summary>
        private bool kfxOpenDialog(KScanLib.enumActiveDialog dlg)
        {
            axKScan1.ActiveDialog = dlg;
            return kfxAction(KScanLib.enumAction.KSACTIONDIALOG);
        }

        private bool kfxAction(KScanLib.enumAction action)
        {
            return kfxAction(action, true);
        }

        /// <summary>
        /// KScan counterpart of kfxImageProcAction; kfxLoadSettings passes false to get a silent
        /// read.
        /// </summary>
        private bool kfxAction(KScanLib.enumAction action, bool bdisplayerror)
        {
            try
            {
                axKScan1.Action = action;
                return true;
            }
            catch (System.Exception ex)
            {
                kfxActionError(action, ex, bdisplayerror);
                return false;
            }
        }

        /// <summary>
        /// Maps each KScan action to its own message title, falling back to the shared title.
        /// </summary>
        private void kfxActionError(KScanLib.enumAction action, System.Exception ex,
            bool bdisplayerror)
        {
 			string title = "";
 
            if (action == KScanLib.enumAction.KSACTIONUNRESERVE)
            {
                title = COA.Globalization.MessageFactory.GetString(
                    "DbAcquire_Kofax_ErrTitle_UnreserveDevice",
                    "Kofax Unreserve Device");
            }
            else
                if (action == KScanLib.enumAction.KSACTIONRESERVE)
                {
                    title = COA.Globalization.MessageFactory.GetString(
                        "DbAcquire_Kofax_ErrTitle_ReserveDevice",
                        "Kofax Reserve Device");
                }
                else
                    if (action == KScanLib.enumAction.KSACTIONRESET)
                    {
                        title = COA.Globalization.MessageFactory.GetString(
                            "DbAcquire_Kofax_ErrTitle_ResetDevice",
                            "Kofax Reset Device");
                    }
                    else
                        if (action == KScanLib.enumAction.KSACTIONSTART)
                        {
                            title = COA.Globalization.MessageFactory.GetString(
                                "DbAcquire_Kofax_ErrTitle_ImagesStart",
                                "Kofax Acquire Images Start");
                        }
                        else
                            if (action == KScanLib.enumAction.KSACTIONSTATUS)
                            {
                                title = COA.Globalization.MessageFactory.GetString(
                                    "DbAcquire_Kofax_ErrTitle_PreScanStatus",
                                    "Kofax Pre scan status");
                            }
                            else
                                if (action == KScanLib.enumAction.KSACTIONDIALOG)
                                {
                                    title = COA.Globalization.MessageFactory.GetString(
                                        "DbAcquire_Kofax_ErrTitle_OpenDialog",
                                        "Kofax Open Dialog");
                                }
                                else
                                    if (action == KScanLib.enumAction.KSACTIONREAD)
                                    {
                                        title = COA.Globalization.MessageFactory.GetString(
                                            "DbAcquire_Kofax_ErrTitle_ReadSettings",
                                            "Kofax Read Device Settings");
                                    }
                                    else
                                        if (action == KScanLib.enumAction.KSACTIONWRITE)
                                        {
                                            title = COA.Globalization.MessageFactory.GetString(
                                                "DbAcquire_Kofax_ErrTitle_WriteSettings",
                                                "Kofax Write Device Settings");
                                        }
                                        else
                                        {
                                            title = errortitle;
                                        }

            if (bdisplayerror == true)
            {
                MessageBox.Show(ex.Message,
                    title,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
            }

            DbAcqCommon.Globals.LogErrorMessage(
                ex.ToString());
        }

        /// <summary>
        /// Checks the scan list first and then the disk list, so a name in both is treated as a
        /// scanner. bfimp is written only on a match and is left as passed otherwise.
        /// </summary>
        private bool kfxChannelValid(string kfxchannelname, ref bool bfimp)
        {
            List<string> kfxchannels;
            List<string> kfxfimps;

            kfxchannels = kfxGetChannels(false);
            kfxfimps = kfxGetChannels(true);

            foreach (string channel in kfxchannels)
            {
                if (channel.ToUpper() == kfxchannelname.ToUpper())
                {
                    bfimp = false;
                    return true;
                }
            }

            foreach (string fimp in kfxfimps)
            {
                if (fimp.ToUpper() == kfxchannelname.ToUpper())
                {
                    bfimp = true;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Number of disk channels the control lists.
        /// </summary>
        internal int kfxGetFileImportChannelCount()
        {
            List<string> kfxfimps;

            kfxfimps = kfxGetChannels(true);
            return kfxfimps.Count;
        }

        /// <summary>
        /// Get the first file import channel currently available
        /// </summary>
        /// <returns></returns>

        internal string kfxGetFirstFileImportChannel()
        {
            // Null when the control lists no disk channels.
            List<string> kfxfimps;

            kfxfimps = kfxGetChannels(true);

            if (kfxfimps.Count > 0)
            {
                return kfxfimps[0];
            }

            return null;
        }

        /// <summary>
        /// Get the first scan channel currently available
        /// </summary>
        /// <returns></returns>

        internal string kfxGetFirstScanChannel()
        {
            // Null when the control lists no scan channels.
            List<string> kfxchannels;

            kfxchannels = kfxGetChannels(false);

            if (kfxchannels.Count > 0)
            {
                return kfxchannels[0];
            }

            return null;
        }

        /// <summary>
        /// Enumerates channel names from index 1 until an empty name, using get_DeviceDiskCap for
        /// disk channels and get_DeviceScanCap for scanners. An exception is logged and treated as
        /// the end of the list, so a failure at index 1 gives an empty list.
        /// </summary>
        internal List<string> kfxGetChannels(bool bfimp)
        {
            string strchannel = "";
            short i;
            List<string> channels;


            // Get the lists of scan channels available on the machine, and load them into the
            // list object.
            
            i = 1;
            channels = new List<string>();
            do
            {
                try
                {
					if (bfimp == true)
					{
						strchannel = axKScan1.get_DeviceDiskCap((short)i);
					}
					else
					{
						strchannel = axKScan1.get_DeviceScanCap((short)i);
					}
                }
                catch (System.Exception ex)
                {
					DbAcqCommon.Globals.LogErrorMessage(
                        ex.ToString());
                    strchannel = "";
                }
                if (String.IsNullOrEmpty(strchannel))
                {
                    break;
                }
                channels.Add(strchannel);
                i++;
            } while (true);

            return channels;
        }

        /// <summary>
        /// Manual rotation is reported when the device cannot rotate, so the import form always
        /// receives a value.
        /// </summary>
        private void kfxGetDeviceRotationProps(ref KScanLib.enumKGRotate rotation)
        {
            if (axKScan1.DeviceRotateCap != true)
            {
                rotation = KScanLib.enumKGRotate.KSROTATEMANUAL;
                return;
            }
            rotation = axKScan1.DeviceRotate;
        }

        /// <summary>
        /// Does nothing when the device cannot rotate.
        /// </summary>
        private void kfxSetDeviceRotationProps(KScanLib.enumKGRotate rotation)
        {
            if (axKScan1.DeviceRotateCap != true)
            {
                return;
            }
            axKScan1.DeviceRotate = rotation;
        }

        /// <summary>
        /// Before reading, it sets ScanSideMode and enables deletion, so the size and flag read
        /// belong to that side mode. Reading therefore also changes the control's state.
        /// </summary>
        private void kfxGetDeviceDeleteProps(ref bool delete, ref int deletesize)
        {
            axKScan1.ScanSideMode = KScanLib.enumScanSideMode.KSSSMODEFRONTBACKSEP;
            axKScan1.DeviceDeleteEnabled = true;
            deletesize = axKScan1.DeviceDelete;
            delete = axKScan1.DeviceDeleteChecked;
        }

        /// <summary>
        /// Writes under the same side mode and enable flag used when reading.
        /// </summary>
        private void kfxSetDeviceDeleteProps(bool delete, int deletesize)
        {
            axKScan1.ScanSideMode = KScanLib.enumScanSideMode.KSSSMODEFRONTBACKSEP;
            axKScan1.DeviceDeleteEnabled = true;
            axKScan1.DeviceDelete = deletesize;
            axKScan1.DeviceDeleteChecked = delete;
        }

		/// <summary>
		/// For disk channels, shows the reduced import form with rotation, blank-page deletion and
		/// colour mode, and applies them to the control and m_kfxcolormode on OK. For scanners,
		/// opens the KScan device dialog. Saving follows only on success, and for disk channels
		/// kfxSaveSettings also writes the Color key.
		/// </summary>
		internal void kfxDeviceSettings(DbAcqCommon.AcqSource acqsource,
			bool colorpermitted, bool bloadsettings, bool bsavechanges)
		{
            bool bok = false;

			// Load kofax properties

			if (bloadsettings)
			{
				kfxLoadSettings(acqsource);
			}

            // Check if file import is in operation, if it is then produce a reduced dialog
            // a dialog for handling a full range of these properties not relevant for file 
            // import

            if (acqsource.FileImport)
            {
                KScanLib.enumKGRotate rotation =
                    KScanLib.enumKGRotate.KSROTATEMANUAL;
                this.kfxGetDeviceRotationProps(ref rotation);

                bool delete = false;
                int deletesize = 0;
                this.kfxGetDeviceDeleteProps(ref delete, ref deletesize);



                frmdbacKfxFileImportProps frmfimpprops =
                    new frmdbacKfxFileImportProps();
                frmfimpprops.Rotation = rotation;
                frmfimpprops.DeletePage = delete;
                frmfimpprops.DeletePageSize = deletesize;
                frmfimpprops.ColorMode = this.m_kfxcolormode;

                frmfimpprops.ShowDialog();

                if (frmfimpprops.OKClicked)
                {
                    this.kfxSetDeviceDeleteProps(
                        frmfimpprops.DeletePage,
                        frmfimpprops.DeletePageSize);

                    this.kfxSetDeviceRotationProps(
                        frmfimpprops.Rotation);

                    this.m_kfxcolormode = frmfimpprops.ColorMode;

                    bok = true;
                }
            }
            else
            {
                bok = (kfxOpenDialog(KScanLib.enumActiveDialog.KSTASK_DEVICE));
            }

			if (bok == false)
			{
				return;
			}

			// Save dialog properties if required and from source file import,
			// this ensures that all settings are retained.

			if (bsavechanges)
			{
				kfxSaveSettings(acqsource);
			}

		}

        /// <summary>
        /// Opens the KScan storage dialog and saves the ini when asked. The chosen format is
        /// checked against the colour mode only at acquisition time, in kfxImageScan and
        /// kfxImageFileImport.
        /// </summary>
        private void kfxStorageFormat(DbAcqCommon.AcqSource acqsource,
            bool colorpermitted, 
            bool bloadsettings, bool bsavechanges)
        {
            bool bok;

            // Load kofax properties

            if (bloadsettings)
            {
                kfxLoadSettings(acqsource);
            }

            // Open Kofax's dialog

            bok = (kfxOpenDialog(KScanLib.enumActiveDialog.KSTASK_STORAGE));
            if (bok == false)
            {
                return;
            }

			// Save dialog properties if required and from source file import,
			// this ensures that all settings are retained.

			if (bsavechanges)
			{
                kfxSaveSettings(acqsource);
			}

        }

        /// <summary>
        /// Reads KofaxSource.ini from the source folder: the Scan section into KScan, then the
        /// Color key for disk imports, then the Image section into Kimgp, but only if the Scan read
        /// worked. Without the file, it applies scanner defaults (scanners only) and barcode
        /// defaults and returns 0. Otherwise it returns 1 when both reads succeed and -1 when
        /// either fails, with defaults filling the failed part.
        /// </summary>
        internal int kfxLoadSettings(DbAcqCommon.AcqSource acqsource)
        { 
            int isok = 0;
            bool scanresult;
            bool imageprocresult = false;
            string inipath;

            inipath = acqsource.Folder + "KofaxSource.ini";

            if (!File.Exists(inipath))
            {
                // Scanner defaults apply only when the active device is the scanner; barcode
                // defaults apply to both kinds of device.
                if (axKScan1.ActiveDevice == KScanLib.enumActiveDevice.KSACTIVEDEVICE_SCANNER)
                {
                    kfxSetScanDefaults();
                }
                kfxSetBarcodeDefaults();
                return 0;
            }

            // Scan properties first

            axKScan1.IniFileName = inipath;
            // The Scan section is read silently; a failure falls back to the defaults below
            // instead of showing a message.
            axKScan1.IniSectionName = "Scan";
            scanresult = kfxAction(KScanLib.enumAction.KSACTIONREAD, false);

            // Retrieve the color setting

            if (scanresult && acqsource.FileImport)
            {
                // 255-character buffer. A missing key returns the empty default, which
                // ColorToValue maps to bitonal.
                StringBuilder retVal = new StringBuilder(255);
                string strkfxcolor = "";
                GetPrivateProfileString("ElviRa", "Color", "", retVal, 255, inipath);
                strkfxcolor = retVal.ToString();
                m_kfxcolormode = ColorToValue(strkfxcolor);
            }
 
            // Image properties

            if (scanresult)
            {
                axKImgp1.IniFileName = inipath;
                axKImgp1.IniSectionName = "Image";
                imageprocresult = kfxImageProcAction(KimgpLib.enumAction.KSACTIONREAD, false);
            }

            // Check the outcome if the device is a scanner, if no config for scanning was
            // derived build some defaults.

            if (scanresult == false)
            {
                if (axKScan1.ActiveDevice == KScanLib.enumActiveDevice.KSACTIVEDEVICE_SCANNER)
                {
                    kfxSetScanDefaults();
                }
            }

            // Check the outcome, if no barcode configuration was available
            // Build some basic defaults for barcode configuration

            if (imageprocresult == false)
            {
                kfxSetBarcodeDefaults();
            }

            // Derive the retult of the attempted configuration load operation

            if (scanresult && imageprocresult)
            {
                isok = 1;
            }
            else
            {
                isok = -1;
            }

            return isok;
        }

        /// <summary>
        /// Needs both controls and creates the source folder if it is missing. Writes the Scan
        /// section, then the Color key for disk imports, then the Image section. The return value
        /// is the result of the Image write.
        /// </summary>
        private bool kfxSaveSettings(DbAcqCommon.AcqSource acqsource)
        {
            string basepath;
            string ssfolder; 
            bool isok = false;

            if (axKScan1 == null)
            {
                return false;
            }

            if (axKImgp1 == null)
            {
                return false;
            }

            // Allow for the existence of the source folder            
            
            basepath = acqsource.Folder;

			if (!Directory.Exists(basepath))
			{
				try
				{
					Directory.CreateDirectory(basepath);
				}
				catch (System.Exception ex)
				{
					DbAcqCommon.Globals.LogErrorMessage(ex.ToString());
					MessageBox.Show(COA.Globalization.MessageFactory.GetString(
                        "DbAcquire_Err_Kofax_SaveFailed",
                        "Unable to save Kofax device settings"),
						errortitle,
						MessageBoxButtons.OK,
						MessageBoxIcon.Exclamation);
					return false;
				}
			}

            ssfolder = acqsource.Folder + "KofaxSource.ini";

            // Save Kofax scanning device settings

            axKScan1.IniFileName = ssfolder;
            axKScan1.IniSectionName = "Scan";
            isok = kfxAction(KScanLib.enumAction.KSACTIONWRITE);
            // The Color key goes into the same ini, and only after the Scan write succeeds for a
            // disk import.
            if (isok == true && acqsource.FileImport == true)
            {
                WritePrivateProfileString("ElviRa", "Color",
                    ColorToString(this.m_kfxcolormode), ssfolder);
            }


            // Save Kofax image processing device settings

            axKImgp1.IniFileName = ssfolder;
            axKImgp1.IniSectionName = "Image";
            isok = kfxImageProcAction(KimgpLib.enumAction.KSACTIONWRITE);

            return isok;
        }

        /// <summary>
        /// Only 256-colour has its own name; every other mode is written as bitonal.
        /// </summary>
        private string ColorToString(KScanLib.enumContants col)
        {
            string strret = "KSSCANCOLORMODEBITONAL";
            if (col == KScanLib.enumContants.KSSCANCOLORMODE256COLOR)
            {
                strret = "KSSCANCOLORMODE256COLOR";
            }
            return strret;
        }

        /// <summary>
        /// Inverse of ColorToString, ignoring case; unknown or empty text becomes bitonal.
        /// </summary>
        private KScanLib.enumContants ColorToValue(string strcol)
        {
            KScanLib.enumContants kfxret = KScanLib.enumContants.KSSCANCOLORMODEBITONAL;

            if (strcol.ToUpper() == "KSSCANCOLORMODE256COLOR")
            {
                kfxret = KScanLib.enumContants.KSSCANCOLORMODE256COLOR;
            }
            return kfxret;
        }

        /// <summary>
        /// Applied only when Kimgp reports barcode capability. It turns detection on for Code 39 in
        /// all four orientations at fast quality, with patch codes, learning and ratio checks off.
        /// Used when the ini is missing or its Image section fails to read.
        /// </summary>
        private void kfxSetBarcodeDefaults()
        {
            {
                // Kofax barcode probing defaults if no data in the ini file

                if (axKImgp1.BarcodeCap)
                {
                    axKImgp1.Barcode = true;
                    axKImgp1.BarWidth = (float)0.0;
                    axKImgp1.BarHeight = (float)0.5;
                    axKImgp1.BarType = (short)KimgpLib.enumBarCodeCapabilities.KSBARCODECAP_CODE39;
                    axKImgp1.BarMax = (short)11;
                    axKImgp1.BarOrientation = (short)(
                            (short)KimgpLib.enumBarOrientation.KSBARORIENT_TOP |
                            (short)KimgpLib.enumBarOrientation.KSBARORIENT_BOTTOM |
                            (short)KimgpLib.enumBarOrientation.KSBARORIENT_LEFT |
                            (short)KimgpLib.enumBarOrientation.KSBARORIENT_RIGHT);
                    axKImgp1.BarHorzMax = (short)5;
                    axKImgp1.BarQuality = (KimgpLib.enumBarQuality)KimgpLib.enumBarQuality.KSKQUALITYFAST;
                    axKImgp1.BarRatio = false;
                    axKImgp1.BarReturnsPatch = (short)KimgpLib.enumPatchTypes.KSPATCHTYPENONE;
                    axKImgp1.BarLearn = false;
                    axKImgp1.BarLength = (short)0;
                }
            }
        }

        /// <summary>
        /// Scanner defaults used when no usable ini exists: back and duplex scanning where
        /// supported, A4 and 300 dpi where the capability masks include those bits, blank-page
        /// deletion on and the picking rectangle cleared. When back scanning is on, the deletion
        /// and picking values are set again after switching ScanSideMode to reverse-back, so both
        /// side modes receive them.
        /// </summary>
        private void kfxSetScanDefaults()
        {
            if (axKScan1.ScanBackCap == true)
            {
                axKScan1.ScanBack = true;
            }
            if (axKScan1.ScanDuplexCap == true)
            {
                axKScan1.ScanDuplex = true;
            }

            axKScan1.ScanSideMode = KScanLib.enumScanSideMode.KSSSMODEFRONTBACKSEP;

            // If A4 is present use it

            if ((axKScan1.ScanSizeCap & (short)KScanLib.enumKGSize.KSSIZE_A4) > 0)
            {
                axKScan1.ScanSize = (short)KScanLib.enumKGSize.KSSIZE_A4;
            }
            if ((axKScan1.ScanDpiCap & (short)KScanLib.enumKGDpi.KSDPI_300) > 0)
            {
                axKScan1.ScanDpi = (short)KScanLib.enumKGDpi.KSDPI_300;
            }
            axKScan1.DeviceDeleteEnabled = true;
            axKScan1.DeviceDelete = 2500;
            axKScan1.DeviceDeleteChecked = true;
            axKScan1.DevicePickingHeight = 0;
            axKScan1.DevicePickingLeft = 0;
            axKScan1.DevicePickingPixels = false;
            axKScan1.DevicePickingRect = false;
            axKScan1.DevicePickingTop = 0;
            axKScan1.DevicePickingWidth = 0;

            if (axKScan1.ScanBack == true)
            {
                axKScan1.ScanSideMode = KScanLib.enumScanSideMode.KSSSMODEREVBACK;

                axKScan1.DeviceDeleteEnabled = true;
                axKScan1.DeviceDelete = 2500;
                axKScan1.DeviceDeleteChecked = true;
                axKScan1.DevicePickingHeight = 0;
                axKScan1.DevicePickingLeft = 0;
                axKScan1.DevicePickingPixels = false;
                axKScan1.DevicePickingRect = false;
                axKScan1.DevicePickingTop = 0;
                axKScan1.DevicePickingWidth = 0;
            }
        }

        // If there has been a paper jam then abort the scanning process.

        private void kfxAbortScanning()
        {
            if (axKScan1.DeviceMethod == KScanLib.enumDeviceMethod.KSDEVICE_MULTIPLE)
            {
				m_acquireerrorstatus = ACQUIRED_ABORTED;
                m_acquireerrorstatusmsg = "Kofax file import process has been aborted";
                if (axKScan1.DeviceBusy)
                {
                    kfxAction(KScanLib.enumAction.KSACTIONABORT);
                }
            }
        }

        /// <summary>
        /// One entry for each page fed; PageEnd finds it again by event count.
        /// </summary>
        private void kfxAddFimpRef(string filename, int pageidx, int fileidx)
        {
            FimpRef fref;
            fref = new FimpRef();
            fref.FileName = filename;
            fref.PageIndex = pageidx;
            fref.FileIndex = fileidx;
            m_fimpflattenedrefs.Add(fref);
        }

        /// <summary>
        /// Reads the barcodes Kimgp found on the page just finished, through its 1-based PE arrays;
        /// these values are read only from PageEnd.
        /// </summary>
        private void kfxGetDetectedBarcodes(List<Barcode> barcodes)
        {
            for (short i = 1; i <= this.axKImgp1.PEBarCodeCount; i++)
            {
                Barcode barcode = new Barcode();
                barcode.Left = this.axKImgp1.get_PEBarCodeLeft(i);
                barcode.Top = this.axKImgp1.get_PEBarCodeTop(i);
                barcode.Value = this.axKImgp1.get_PEBarCodeString(i);
                barcode.Type = kfxenumBarcodeType(
                    this.axKImgp1.get_PEBarCodeType(i));
                barcode.RecognitionSource = BarcodeDetectSource.KOFAX;
                barcodes.Add(barcode);
            }
        }

        /// <summary>
        /// Maps single-bit type values to names. Any other value, including a combination of bits,
        /// is returned as its decimal text, so a value of 3 comes back as the text 3.
        /// </summary>
        private string kfxenumBarcodeType(short ntype)
        {
            string strbcType = "";

            if (ntype == 1)
                strbcType = "Code39";
            else if (ntype == 4)
                strbcType = "Code128";
            else if (ntype == 2)
                strbcType = "Interleaved 2 of 5";
            else if (ntype == 512)
                strbcType = "Linear 2 of 5";
            else if (ntype == 1024)
                strbcType = "AZ";
            else if (ntype == 64)
                strbcType = "Codabar";
            else if (ntype == 128)
                strbcType = "Code93";
            else if (ntype == 4096)
                strbcType = "DM";
            else if (ntype == 8)
                strbcType = "EAN";
            else if (ntype == 8192)
                strbcType = "MC";
            else if (ntype == 2048)
                strbcType = "PDF417";
            else if (ntype == 256)
                strbcType = "PostNet";
            else if (ntype == 16384)
                strbcType = "QR";
            else if (ntype == 16)
                strbcType = "UPCA";
            else if (ntype == 32)
                strbcType = "UPCE";
            else
                strbcType = ntype.ToString();

            return strbcType;
        }

        /// <summary>
        /// Each test overwrites the text, so the last matching constant wins, and an unknown code
        /// keeps the localized unknown text.
        /// </summary>
        private string kfxGetCompression()
        {
            string strret;

            strret = COA.Globalization.MessageFactory.GetString("DbAcquire_Unknown", "unknown");

            if (this.axKScan1.IOCompression == (short)KScanLib.enumContants.KSSTORAGECOMPG31D)
            {
                strret = COA.Globalization.MessageFactory.GetString("DbAcquire_Kofax_GCOMPG31D", "Group3/1D");
            }

            if (this.axKScan1.IOCompression == (short)KScanLib.enumContants.KSSTORAGECOMPG32D)
            {
                strret = COA.Globalization.MessageFactory.GetString("DbAcquire_Kofax_GCOMPG32D", "Group3/2D");
            }

            if (this.axKScan1.IOCompression == (short)KScanLib.enumContants.KSSTORAGECOMPG4)
            {
                strret = COA.Globalization.MessageFactory.GetString("DbAcquire_Kofax_GCOMPG4", "Group4");
            }

            if (this.axKScan1.IOCompression == (short)KScanLib.enumContants.KSSTORAGECOMPG4RAW)
            {
                strret = COA.Globalization.MessageFactory.GetString("DbAcquire_Kofax_GCOMPG4RAW", "Group4Raw");
            }

            if (this.axKScan1.IOCompression == (short)KScanLib.enumContants.KSSTORAGECOMPIBMMMR)
            {
                strret = COA.Globalization.MessageFactory.GetString("DbAcquire_Kofax_GCOMPIBMMMR", "IBMMMR");
            }

            if (this.axKScan1.IOCompression == (short)KScanLib.enumContants.KSSTORAGECOMPJPEG)
            {
                strret = COA.Globalization.MessageFactory.GetString("DbAcquire_Kofax_GCOMPJPEG", "JPG");
            }

            if (this.axKScan1.IOCompression == (short)KScanLib.enumContants.KSSTORAGECOMPLZW)
            {
                strret = COA.Globalization.MessageFactory.GetString("DbAcquire_Kofax_GCOMPLZW", "LZW");
            }

            if (this.axKScan1.IOCompression == (short)KScanLib.enumContants.KSSTORAGECOMPPACKBITS)
            {
                strret = COA.Globalization.MessageFactory.GetString("DbAcquire_Kofax_GCOMPPACKBITS", "PackBits");
            }

            if (this.axKScan1.IOCompression == (short)KScanLib.enumContants.KSSTORAGECOMPPACKBYTES)
            {
                strret = COA.Globalization.MessageFactory.GetString("DbAcquire_Kofax_GCOMPPACKBYTES", "PackBytes");
            }

            if (this.axKScan1.IOCompression == (short)KScanLib.enumContants.KSSTORAGECOMPPACKDIB)
            {
                strret = COA.Globalization.MessageFactory.GetString("DbAcquire_Kofax_GCOMPPACKDIB", "PackDIB");
            }

            if (this.axKScan1.IOCompression == (short)KScanLib.enumContants.KSSTORAGECOMPRAW)
            {
                strret = COA.Globalization.MessageFactory.GetString("DbAcquire_Kofax_GCOMPRAW", "Raw");
            }

            if (this.axKScan1.IOCompression == (short)KScanLib.enumContants.KSSTORAGECOMPREE)
            {
                strret = COA.Globalization.MessageFactory.GetString("DbAcquire_Kofax_GCOMPREE", "REE");
            }

            if (this.axKScan1.IOCompression == (short)KScanLib.enumContants.KSSTORAGECOMPRLE4)
            {
                strret = COA.Globalization.MessageFactory.GetString("DbAcquire_Kofax_GCOMPRLE4", "RLE4");
            }

            if (this.axKScan1.IOCompression == (short)KScanLib.enumContants.KSSTORAGECOMPRLE8)
            {
                strret = COA.Globalization.MessageFactory.GetString("DbAcquire_Kofax_GCOMPRLE8", "RLE8");
            }

            if (this.axKScan1.IOCompression == (short)KScanLib.enumContants.KSSTORAGECOMPTIFF2)
            {
                strret = COA.Globalization.MessageFactory.GetString("DbAcquire_Kofax_GCOMPTIFF2", "TIFF2");
            }

            return strret;
        }

        /// <summary>
        /// Both greyscale modes are shown as Grayscale and both colour modes as Color; modes not
        /// listed show the unknown text.
        /// </summary>
        private string kfxGetScanColor()
        {
            string strret;

            strret = COA.Globalization.MessageFactory.GetString("DbAcquire_Unknown", "unknown");

            if (this.axKScan1.ScanColorMode == (short)KScanLib.enumContants.KSSCANCOLORMODEGRAYSCALE16)
            {
                strret = COA.Globalization.MessageFactory.GetString("DbAcquire_Grayscale", "Grayscale");
            }

            if (this.axKScan1.ScanColorMode == (short)KScanLib.enumContants.KSSCANCOLORMODE16COLOR)
            {
                strret = COA.Globalization.MessageFactory.GetString("DbAcquire_Color", "Color");
            }

            if (this.axKScan1.ScanColorMode == (short)KScanLib.enumContants.KSSCANCOLORMODEGRAYSCALE)
            {
                strret = COA.Globalization.MessageFactory.GetString("DbAcquire_Grayscale", "Grayscale");
            }

            if (this.axKScan1.ScanColorMode == (short)KScanLib.enumContants.KSSCANCOLORMODE256COLOR)
            {
                strret = COA.Globalization.MessageFactory.GetString("DbAcquire_Color", "Color");
            }

            if (this.axKScan1.ScanColorMode == (short)KScanLib.enumContants.KSSCANCOLORMODEALL)
            {
                strret = COA.Globalization.MessageFactory.GetString("DbAcquire_All", "All");
            }

            if (this.axKScan1.ScanColorMode == (short)KScanLib.enumContants.KSSCANCOLORMODEBITONAL)
            {
                strret = COA.Globalization.MessageFactory.GetString("DbAcquire_Black_and_White", "Black and white");
            }

            return strret;
        }

        /// <summary>
        /// Maps the DPI constant to its number. The custom setting appends ScanCustomRes to the
        /// Custom prompt, and values not listed show the unknown text.
        /// </summary>
        private string kfxGetScanDPI()
        {
            string strret;

            strret = COA.Globalization.MessageFactory.GetString("DbAcquire_Unknown", "unknown");

            if (this.axKScan1.ScanDpi == (short)KScanLib.enumKGDpi.KSDPI_75)
            {
                strret = "75";
            }

            if (this.axKScan1.ScanDpi == (short)KScanLib.enumKGDpi.KSDPI_100)
            {
                strret = "100";
            }

            if (this.axKScan1.ScanDpi == (short)KScanLib.enumKGDpi.KSDPI_150)
            {
                strret = "150";
            }

            if (this.axKScan1.ScanDpi == (short)KScanLib.enumKGDpi.KSDPI_180)
            {
                strret = "180";
            }

            if (this.axKScan1.ScanDpi == (short)KScanLib.enumKGDpi.KSDPI_200)
            {
                strret = "200";
            }

            if (this.axKScan1.ScanDpi == (short)KScanLib.enumKGDpi.KSDPI_240)
            {
                strret = "240";
            }

            if (this.axKScan1.ScanDpi == (short)KScanLib.enumKGDpi.KSDPI_300)
            {
                strret = "300";
            }

            if (this.axKScan1.ScanDpi == (short)KScanLib.enumKGDpi.KSDPI_360)
            {
                strret = "360";
            }

            if (this.axKScan1.ScanDpi == (short)KScanLib.enumKGDpi.KSDPI_400)
            {
                strret = "400";
            }

            if (this.axKScan1.ScanDpi == (short)KScanLib.enumKGDpi.KSDPI_600)
            {
                strret = "600";
            }

            if (this.axKScan1.ScanDpi == (short)KScanLib.enumKGDpi.KSDPI_720)
            {
                strret = "720";
            }

            if (this.axKScan1.ScanDpi == (short)KScanLib.enumKGDpi.KSDPI_CUSTOM)
            {
                strret = COA.Globalization.MessageFactory.GetString("DbAcquire_Custom_Prompt", "Custom:") + this.axKScan1.ScanCustomRes.ToString();
            }

            if (this.axKScan1.ScanDpi == (short)KScanLib.enumKGDpi.KSDPI_PANEL)
            {
                strret = COA.Globalization.MessageFactory.GetString("DbAcquire_Panel", "Panel");
            }

            return strret;
        }

        /// <summary>
        /// Maps the page size constant to its localized name, with the unknown text for anything
        /// not listed.
        /// </summary>
        private string kfxGetScanSize()
        {
            string strret;

            strret = COA.Globalization.MessageFactory.GetString("DbAcquire_Unknown", "unknown");

            if (this.axKScan1.ScanSize == (short)KScanLib.enumKGSize.KSSIZE_A0)
            {
                strret = COA.Globalization.MessageFactory.GetString("DbAcquire_Kofax_Size_A0", "A0");
            }

            if (this.axKScan1.ScanSize == (short)KScanLib.enumKGSize.KSSIZE_A1)
            {
                strret = COA.Globalization.MessageFactory.GetString("DbAcquire_Kofax_Size_A1", "A1");
            }

            if (this.axKScan1.ScanSize == (short)KScanLib.enumKGSize.KSSIZE_A2)
            {
                strret = COA.Globalization.MessageFactory.GetString("DbAcquire_Kofax_Size_A2", "A2");
            }

            if (this.axKScan1.ScanSize == (short)KScanLib.enumKGSize.KSSIZE_A3)
            {
                strret = COA.Globalization.MessageFactory.GetString("DbAcquire_Kofax_Size_A3", "A3");
            }

            if (this.axKScan1.ScanSize == (short)KScanLib.enumKGSize.KSSIZE_A4)
            {
                strret = COA.Globalization.MessageFactory.GetString("DbAcquire_Kofax_Size_A4", "A4");
            }

            if (this.axKScan1.ScanSize == (short)KScanLib.enumKGSize.KSSIZE_A5)
            {
                strret = COA.Globalization.MessageFactory.GetString("DbAcquire_Kofax_Size_A5", "A5");
            }

            if (this.axKScan1.ScanSize == (short)KScanLib.enumKGSize.KSSIZE_B)
            {
                strret = COA.Globalization.MessageFactory.GetString("DbAcquire_Kofax_Size_B", "B");
            }

            if (this.axKScan1.ScanSize == (short)KScanLib.enumKGSize.KSSIZE_B0)
            {
                strret = COA.Globalization.MessageFactory.GetString("DbAcquire_Kofax_Size_B0", "B0");
            }

            if (this.axKScan1.ScanSize == (short)KScanLib.enumKGSize.KSSIZE_B1)
            {
                strret = COA.Globalization.MessageFactory.GetString("DbAcquire_Kofax_Size_B1", "B1");
            }

            if (this.axKScan1.ScanSize == (short)KScanLib.enumKGSize.KSSIZE_B2)
            {
                strret = COA.Globalization.MessageFactory.GetString("DbAcquire_Kofax_Size_B2", "B2");
            }

            if (this.axKScan1.ScanSize == (short)KScanLib.enumKGSize.KSSIZE_B3)
            {
                strret = COA.Globalization.MessageFactory.GetString("DbAcquire_Kofax_Size_B3", "B3");
            }

            if (this.axKScan1.ScanSize == (short)KScanLib.enumKGSize.KSSIZE_B4)
            {
                strret = COA.Globalization.MessageFactory.GetString("DbAcquire_Kofax_Size_B4", "B4");
            }

            if (this.axKScan1.ScanSize == (short)KScanLib.enumKGSize.KSSIZE_B5)
            {
                strret = COA.Globalization.MessageFactory.GetString("DbAcquire_Kofax_Size_B5", "B5");
            }

            if (this.axKScan1.ScanSize == (short)KScanLib.enumKGSize.KSSIZE_B6)
            {
                strret = COA.Globalization.MessageFactory.GetString("DbAcquire_Kofax_Size_B6", "B6");
            }

            if (this.axKScan1.ScanSize == (short)KScanLib.enumKGSize.KSSIZE_BUSINESS)
            {
                strret = COA.Globalization.MessageFactory.GetString("DbAcquire_Kofax_Size_Business", "Business");
            }

            if (this.axKScan1.ScanSize == (short)KScanLib.enumKGSize.KSSIZE_COUPON)
            {
                strret = COA.Globalization.MessageFactory.GetString("DbAcquire_Kofax_Size_Coupon", "Coupon");
            }

            if (this.axKScan1.ScanSize == (short)KScanLib.enumKGSize.KSSIZE_LEGAL)
            {
                strret = COA.Globalization.MessageFactory.GetString("DbAcquire_Kofax_Size_Legal", "Legal");
            }

            if (this.axKScan1.ScanSize == (short)KScanLib.enumKGSize.KSSIZE_LETTER)
            {
                strret = COA.Globalization.MessageFactory.GetString("DbAcquire_Kofax_Size_Letter", "Letter");
            }

            if (this.axKScan1.ScanSize == (short)KScanLib.enumKGSize.KSSIZE_MAXIMUM)
            {
                strret = COA.Globalization.MessageFactory.GetString("DbAcquire_Kofax_Size_Maximum", "Maximum");
            }

            if (this.axKScan1.ScanSize == (short)KScanLib.enumKGSize.KSSIZE_MININUM)
            {
                strret = COA.Globalization.MessageFactory.GetString("DbAcquire_Kofax_Size_Mininum", "Minimum");
            }

            if (this.axKScan1.ScanSize == (short)KScanLib.enumKGSize.KSSIZE_PANEL)
            {
                strret = COA.Globalization.MessageFactory.GetString("DbAcquire_Panel", "Panel");
            }

            if (this.axKScan1.ScanSize == (short)KScanLib.enumKGSize.KSSIZE_PERSONAL)
            {
                strret = COA.Globalization.MessageFactory.GetString("DbAcquire_Kofax_Size_Personal", "Personal");
            }

            return strret;
        }

        /// <summary>
        /// With the default texts, builds Format: followed by IOStgFltExt, then Compression:
        /// followed by the kfxGetCompression name, such as Group4. Returns false after logging when
        /// the control throws.
        /// </summary>
        internal bool kfxGetStorageFormatData(ref string description)
        {
            try
            {
                description = COA.Globalization.MessageFactory.GetString(
                    "DbAcquire_Format_Prompt", "Format:") + this.axKScan1.IOStgFltExt +
                    ", " + COA.Globalization.MessageFactory.GetString(
                    "DbAcquire_Compression_Prompt", "Compression:") + kfxGetCompression();
            }
            catch (System.Exception ex)
            {
                DbAcqCommon.Globals.LogErrorMessage(
                    ex.ToString());
                return false;
            }

            return true;

        }

        /// <summary>
        /// Only 256-colour is described as Color; every other mode reads Black and white, matching
        /// ColorToString.
        /// </summary>
        internal void kfxFimpDeviceData(ref string description)
        {
            if (this.m_kfxcolormode == KScanLib.enumContants.KSSCANCOLORMODE256COLOR)
            {
                description = COA.Globalization.MessageFactory.GetString(
                    "DbAcquire_Color", "Color");
                return;
            }
            else
            {
                description = COA.Globalization.MessageFactory.GetString(
                    "DbAcquire_Black_and_White", "Black and white");
                return;
            }

        }
 
        /// <summary>
        /// Example with the default texts: Page size:A4, Resolution:300, Black and white. Returns
        /// false after logging when the control throws, leaving description unchanged.
        /// </summary>
        internal bool kfxDeviceData(ref string description)
        {
            try
            {
                description = COA.Globalization.MessageFactory.GetString(
                    "DbAcquire_PageSize_Prompt", "Page size:") + kfxGetScanSize() +
                    ", " + COA.Globalization.MessageFactory.GetString(
                    "DbAcquire_Resolution_Prompt", "Resolution:") + kfxGetScanDPI() +
                    ", " + kfxGetScanColor();
            }
            catch (System.Exception ex)
            {
                DbAcqCommon.Globals.LogErrorMessage(
                    ex.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// False when Kimgp is not loaded or reading BarcodeCap throws. The answer decides between
        /// Kimgp detection during scanning and the separate module afterwards.
        /// </summary>
        internal bool kfxBarcodeCapable()
        {
            if (axKImgp1 == null)
            {
                return false;
            }

            try
            {
                bool isok = axKImgp1.BarcodeCap;
                return isok;
            }
            catch (System.Exception ex)
            {
                DbAcqCommon.Globals.LogErrorMessage(
                    ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Returns false when Kimgp is missing or the device is not reserved; in the second case
        /// capable has already been set but description is untouched. Otherwise it describes
        /// detection as on, off or not available.
        /// </summary>
        internal bool kfxBarcodeData(ref bool capable, ref string description)
        {
            if (axKImgp1 == null)
            {
                return false;
            }

            // Check whether the hardware is available

            capable = kfxBarcodeCapable();
            if (axKScan1.DeviceReserved == false)
            {
                return false;
            }

            if (capable)
            {
                if (axKImgp1.Barcode)
                {
                    description = COA.Globalization.MessageFactory.GetString(
                        "DbAcquire_Kofax_BarcodesOn", "Kofax Barcode detection on");
                }
                else
                {
                    description = COA.Globalization.MessageFactory.GetString(
                        "DbAcquire_Kofax_BarcodesOff", "Kofax Barcode detection off");
                }
            }
            else
            {
                description = COA.Globalization.MessageFactory.GetString(
                    "DbAcquire_Kofax_BarcodesNotAvailable", "Kofax Barcode detection not available");

            }

            return true;
        }

        /// <summary>
        /// Writes description only when the feature is available, so callers keep their earlier
        /// text otherwise. When detection and correction are both on, it shows On: followed by the
        /// minimum and maximum angle. Returns false only when the control throws.
        /// </summary>
        internal bool kfxDeskewData(ref bool capable, ref string description)
        {
            capable = false;

            try
            {
                capable = axKImgp1.SkewCorrectCap;

                if (capable == true)
                {
                    if (axKImgp1.SkewDetect == true && axKImgp1.SkewCorrect == true)
                    {
                        description = COA.Globalization.MessageFactory.GetString(
                            "DbAcquire_KofaxFunction_On", "On")
                            + ":"
                            + axKImgp1.SkewMinAngle
                            + " - "
                            + axKImgp1.SkewMaxAngle;
                    }
                    else
                    {
                        description = COA.Globalization.MessageFactory.GetString(
                            "DbAcquire_KofaxFunction_Off", "Off");
                    }
                }
            }
            catch (System.Exception ex)
            {
                DbAcqCommon.Globals.LogErrorMessage(
                    ex.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same pattern as kfxDeskewData. On requires both removal and cropping, and the text shows
        /// the white-noise gap.
        /// </summary>
        internal bool kfxBlackBorderRemovalData(ref bool capable, ref string description)
        {
            capable = false;

            try
            {
                capable = axKImgp1.BlackBorderCap;

                if (capable)
                {
                    if (axKImgp1.BlackBorder == true
                            && axKImgp1.BlackBorderCropImage == true)
                    {
                        description = COA.Globalization.MessageFactory.GetString(
                            "DbAcquire_KofaxFunction_On", "On") + ":" +
                            COA.Globalization.MessageFactory.GetString(
                            "DbAcquire_Kofax_WhitenoiseGapIs", "Whitenoise gap is") + " " +
                            axKImgp1.BlackBorderWhiteNoiseGap;

                    }
                    else
                    {
                        description = COA.Globalization.MessageFactory.GetString(
                            "DbAcquire_KofaxFunction_Off", "Off");
                    }
                }
            }
            catch (System.Exception ex)
            {
                DbAcqCommon.Globals.LogErrorMessage(
                    ex.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Shows On only when deshade detection and correction are both enabled.
        /// </summary>
        internal bool kfxDeshadeData(ref bool capable, ref string description)
        {
            capable = false;

            try
            {
                capable = axKImgp1.DeshadeCap;

                if (capable)
                {
                    if (axKImgp1.DeshadeDetect == true
                            && axKImgp1.DeshadeCorrect == true)
                    {
                        description = COA.Globalization.MessageFactory.GetString(
                            "DbAcquire_KofaxFunction_On", "On");
                    }
                    else
                    {
                        description = COA.Globalization.MessageFactory.GetString(
                            "DbAcquire_KofaxFunction_Off", "Off");
                    }
                }
            }
            catch (System.Exception ex)
            {
                DbAcqCommon.Globals.LogErrorMessage(
                    ex.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// On shows the despeckle width and height.
        /// </summary>
        internal bool kfxDespeckleData(ref bool capable, ref string description)
        {
            capable = false;

            try
            {
                capable = axKImgp1.DespeckleCap;

                if (capable)
                {
                    if (axKImgp1.Despeckle == true)
                    {
                        description = COA.Globalization.MessageFactory.GetString(
                            "DbAcquire_KofaxFunction_On", "On")
                            + ":"
                            + COA.Globalization.MessageFactory.GetString("DbAcquire_Width", "Width")
                            + " "
                            + axKImgp1.DespeckleWidth
                            + ", "
                            + COA.Globalization.MessageFactory.GetString("DbAcquire_Height", "Height")
                            + " "
                            + axKImgp1.DespeckleHeight;
                    }
                    else
                    {
                        description = COA.Globalization.MessageFactory.GetString(
                            "DbAcquire_KofaxFunction_Off", "Off");
                    }
                }

            }
            catch (System.Exception ex)
            {
                DbAcqCommon.Globals.LogErrorMessage(
                    ex.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Plain on or off when the feature is available.
        /// </summary>
        internal bool kfxEdgeEnhancementData(ref bool capable, ref string description)
        {
            capable = false;

            try
            {
                capable = axKImgp1.EdgeEnhancementCap;

                if (capable)
                {
                    if (axKImgp1.EdgeEnhancement == true)
                    {
                        description = COA.Globalization.MessageFactory.GetString(
                            "DbAcquire_KofaxFunction_On", "On");
                    }
                    else
                    {
                        description = COA.Globalization.MessageFactory.GetString(
                            "DbAcquire_KofaxFunction_Off", "Off");
                    }
                }
            }
            catch (System.Exception ex)
            {
                DbAcqCommon.Globals.LogErrorMessage(
                    ex.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// capable requires both directions, and On is shown when either direction is enabled.
        /// </summary>
        internal bool kfxLineRemovalData(ref bool capable, ref string description)
        {
            
            // Vertical and horizontal functions must both be avaialbe
            
            capable = false;

            try
            {
                capable = axKImgp1.HorzLineRemovalCap && axKImgp1.VertLineRemovalCap;

                if (capable)
                {
                    if (axKImgp1.HorzLineRemoval == true || axKImgp1.VertLineRemoval == true)
                    {
                        description = COA.Globalization.MessageFactory.GetString(
                            "DbAcquire_KofaxFunction_On", "On");
                    }
                    else
                    {
                        description = COA.Globalization.MessageFactory.GetString(
                            "DbAcquire_KofaxFunction_Off", "Off");
                    }
                }
            }
            catch (System.Exception ex)
            {
                DbAcqCommon.Globals.LogErrorMessage(
                    ex.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// On shows the streak width.
        /// </summary>
        internal bool kfxStreakRemovalData(ref bool capable, ref string description)
        {
            capable = false;

            try
            {
                capable = axKImgp1.StreakRemovalCap;
                if (capable)
                {
                    if (axKImgp1.StreakRemoval == true)
                    {
                        description = COA.Globalization.MessageFactory.GetString(
                            "DbAcquire_KofaxFunction_On", "On")
                            + ":"
                            + COA.Globalization.MessageFactory.GetString("DbAcquire_Width", "Width") 
                            + " "
                            + axKImgp1.StreakWidth;
                    }
                    else
                    {
                        description = COA.Globalization.MessageFactory.GetString(
                            "DbAcquire_KofaxFunction_Off", "Off");
                    }
                }

            }
            catch (System.Exception ex)
            {
                DbAcqCommon.Globals.LogErrorMessage(
                            ex.ToString());
                return false;
            }

            return true;
        }

        #endregion Helpers

        #region Event handlers

        /// <summary>
        /// Runs once per finished side, with PEFront telling front from back. A front side creates
        /// and stores a new Page, and a back side fills in the Page from the last front. For the
        /// disk device, the event count picks the FimpRef that supplies the source file name and
        /// the progress value. A kept side is named m_scantargetfolder + PG +
        /// PaddedFileIndexTo4(index) + . + IOStgFltExt and handed to KScan through PEFileName; a
        /// deleted side gets an empty PEFileName and is marked discarded.
        /// </summary>
        private void axKScan1_PageEnd(object sender, System.EventArgs e)
        {
			string filename = "";
			FimpRef fimpref = null;

            // Set on the first page of a run so that axKScan1_ErrorEvent ignores a later 20025
            // error.
            m_ignorepaperout = true;

            m_pageendexecuted++;
 
			// The flattened ref is looked up before the side is handled because its source file
			// name goes onto the new Page.
			if (axKScan1.ActiveDevice == KScanLib.enumActiveDevice.KSACTIVEDEVICE_DISK)
			{
				// When closing a page & using the file import device the PSFilename property is only
				// meaningful when accessed immediately after PageEnd is called.

				int fimpidx;
				fimpidx = m_pageendexecuted - 1;
				if (fimpidx >= 0)
				{
					if (fimpidx < m_fimpflattenedrefs.Count)
					{
						fimpref = m_fimpflattenedrefs[fimpidx];
						filename = fimpref.FileName;
					}
				}
                if (frmprog != null)
                {
                    if (fimpref != null)
                    {
                        frmprog.UpdateProgress(fimpref.FileIndex);
                    }
                }

			}

            // Acquire from front

            if (axKScan1.PEFront == true)
            {
                m_acquiredpage = new Page();
                m_pages.Add(m_acquiredpage);

                m_acquiredpage.SourceFileName = filename;

                // Kimgp barcodes are read before the name is assigned, while the page's PE values
                // are current.
                if (axKScan1.PEDelete == false)
                {
                    if (kfxBarcodeCapable() == true)
                    {
                        if (axKImgp1.Barcode == true)
                        {
                            kfxGetDetectedBarcodes(m_acquiredpage.FrontBarcodes);
                        }
                    }
                    m_acquiredpage.FrontFileName =
                        this.m_scantargetfolder +
                            "PG" +
                            DbAcqCommon.Globals.PaddedFileIndexTo4(this.m_acquireoutfileidx) +
                            "." +
                            axKScan1.IOStgFltExt;
                    axKScan1.PEFileName = m_acquiredpage.FrontFileName;
                    DbAcqCommon.Globals.LogEventMessage("Page end front file name=" + m_acquiredpage.FrontFileName);
                    // Advanced only for kept sides, so discarded sides leave no gaps in the file
                    // numbers.
                    m_acquireoutfileidx++;
                }
                else
                {
					DbAcqCommon.Globals.LogEventMessage("Page end front page discarded");

                    m_acquiredpage.FrontDiscarded = true;
                    axKScan1.PEFileName = "";
                }
            }

            // Acquire from back

            if (axKScan1.PEFront == false)
            {
                if (axKScan1.PEDelete == false)
                {
                    if (kfxBarcodeCapable() == true)
                    {
                        if (axKImgp1.Barcode == true)
                        {
                            kfxGetDetectedBarcodes(m_acquiredpage.BackBarcodes);
                        }
                    }
                    m_acquiredpage.BackFileName =
                        this.m_scantargetfolder
                            + "PG"
                            + DbAcqCommon.Globals.PaddedFileIndexTo4(this.m_acquireoutfileidx)
                            + "." + axKScan1.IOStgFltExt;
                    DbAcqCommon.Globals.LogEventMessage("Page end back file name=" + m_acquiredpage.BackFileName);
                    axKScan1.PEFileName = m_acquiredpage.BackFileName;
                    m_acquireoutfileidx++;
                }
                else
                {
 					DbAcqCommon.Globals.LogEventMessage("Page end back page discarded");
                    m_acquiredpage.BackDiscarded = true;
                    axKScan1.PEFileName = "";
                }
            }

            if (axKScan1.ActiveDevice == KScanLib.enumActiveDevice.KSACTIVEDEVICE_DISK)
			{
                // Perform post import file processing, this enables the client to 
                // implement a further process, which is move the file given that the entire
                // auto import process has completed.

				int curfimpidx;
				int lastfimpidx;
                string strcurfimpname = "";
                string strlastfimpname = "";

                // Same index as above. Refs are added one per PageStart, so this assumes PageEnd
                // never runs without a matching PageStart.
                curfimpidx = m_pageendexecuted-1;
                strcurfimpname = m_fimpflattenedrefs[curfimpidx].FileName;
                strlastfimpname = "";

				// For post-import moves, this runs only when PostImportSource is set. When this
				// page's source file differs from the previous page's, the previous file is moved.
				// When this page's ref is the last one recorded at the time of the event, the
				// current file is moved as well.
				if (string.IsNullOrEmpty(m_acqsource.PostImportSource) == false)
				{
					// Commit the previous import file in the event it has changed 

					if (curfimpidx > 0)
					{
						lastfimpidx = curfimpidx-1;
						strlastfimpname = m_fimpflattenedrefs[lastfimpidx].FileName;
						if (string.IsNullOrEmpty(strlastfimpname) == false)
						{
							if (strcurfimpname != strlastfimpname)
							{
                                CopyImportedFileToTarget(strlastfimpname, 
                                    m_acqsource.PostImportSource);
							}
						}
					}

					if (curfimpidx == m_fimpflattenedrefs.Count - 1)
					{
						CopyImportedFileToTarget(strcurfimpname, 
                            m_acqsource.PostImportSource);
					}
				}
			}
            // Processes pending messages so the progress form repaints between pages.
            System.Windows.Forms.Application.DoEvents();

        }

        /// <summary>
        /// Moves a file by copying it into folderto, overwriting any file of the same name, and
        /// then deleting the original; folderto is created first when needed. Any failing step is
        /// logged and gives false. If only the delete fails, both copies remain.
        /// </summary>
        private bool CopyImportedFileToTarget(string filename, 
            string folderto)
        {
            if (!Directory.Exists(folderto))
            {
                try
                {
                    Directory.CreateDirectory(folderto);
                }
                catch (System.Exception ex)
                {
                    DbAcqCommon.Globals.LogErrorMessage(
                        ex.ToString());
                    return false;
                }
            }

            string strfilename;
            try
            {
                strfilename = Path.GetFileName(filename);
                System.IO.File.Copy(filename, Path.Combine(folderto, strfilename), true);
            }
            catch (System.Exception ex)
            {
                DbAcqCommon.Globals.LogErrorMessage(
                    ex.ToString());
                return false;

            }
            try
            {
                System.IO.File.Delete(filename);
            }
            catch (System.Exception ex)
            {
                DbAcqCommon.Globals.LogErrorMessage(
                    ex.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// For the disk device, tells KScan which file and page to read next. With no current file,
        /// it opens the first remaining file at page 1. While the current file has pages left, it
        /// moves to the next page. After the last page it opens the next file, and when the list is
        /// used up it clears PSFileName. Files a (2 pages) and b (1 page) produce refs a/1/1, a/2/1
        /// and b/1/2, then an empty name.
        /// </summary>
        private void axKScan1_PageStart(object sender, System.EventArgs e)
		{
            try
            {
                if (axKScan1.ActiveDevice == KScanLib.enumActiveDevice.KSACTIVEDEVICE_DISK)
                {
                    // Deal with image import, change the tracking file if required moving through the flattened
                    // file and page list

                    if (string.IsNullOrEmpty(axKScan1.PSFileName))
                    {
                        if (m_fimpfileindex < m_fileimports.Length)
                        {
                            axKScan1.PSFileName = m_fileimports[m_fimpfileindex];
                            m_fimppaneidx = 0;
                            axKScan1.PSPage = (short)(m_fimppaneidx + 1);
                            m_fimppaneidx++;
                            m_fimpfileindex++;
                            kfxAddFimpRef(axKScan1.PSFileName, axKScan1.PSPage, m_fimpfileindex);
                        }
                    }
                    else
                    {
                        if (m_fimppaneidx < axKScan1.PSPageCount)
                        {
                            axKScan1.PSPage = (short)(m_fimppaneidx + 1);
                            m_fimppaneidx++;
                            kfxAddFimpRef(axKScan1.PSFileName, axKScan1.PSPage, m_fimpfileindex);
                        }
                        // All pages of the current file have been read, move to the next file
                        else
                        {
                            if (m_fimpfileindex < m_fileimports.Length)
                            {
                                m_fimppaneidx = 0;
                                axKScan1.PSFileName = m_fileimports[m_fimpfileindex];
                                axKScan1.PSPage = (short)(m_fimppaneidx + 1);
                                m_fimppaneidx++;
                                m_fimpfileindex++;
                                kfxAddFimpRef(axKScan1.PSFileName, axKScan1.PSPage, m_fimpfileindex);
                            }
                            else
                            {
                                axKScan1.PSFileName = "";
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Any failure ends the feed by clearing the file name and records the error for
                // the caller.
                m_acquireerrorstatus = ACQUIRED_ERROR;
                m_acquireerrorstatusmsg = ex.Message;
                axKScan1.PSFileName = "";
                DbAcqCommon.Globals.LogErrorMessage(
                    ex.ToString());
                MessageBox.Show(ex.Message,
                    COA.Globalization.MessageFactory.GetString(
                    "DbAcquire_Kofax_ErrTitle_AcquirePage",
                    "Kofax Acquire Page"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
            }
		}

        /// <summary>
        /// Ignores code 0, and ignores 20025 once a page has arrived. Code 20028 marks the run
        /// aborted and any other code marks it failed. The code and text are stored as the message,
        /// written to the control's Err property and shown, and m_kfxerrorreported tells
        /// kfxImageScan that the run did not succeed.
        /// </summary>
        private void axKScan1_ErrorEvent(object sender, AxKScanLib._DKScanEvents_ErrorEvent e)
		{
            if (e.nError == 0)
            {
                return;
            }

            // No more paper once pages have been acquired

			if (e.nError == 20025 && m_ignorepaperout == true)
			{
				return;
			}

            // Stopped by the user

			if (e.nError == 20028)
            {
                m_acquireerrorstatus = ACQUIRED_ABORTED;
            }
            else
            {
                m_acquireerrorstatus = ACQUIRED_ERROR;
            }
			m_acquireerrorstatusmsg = e.nError + " " + e.strError;

            axKScan1.Err = (int)e.nError;
            m_kfxerrorreported = true;

            MessageBox.Show(e.nError + " " + e.strError,
                COA.Globalization.MessageFactory.GetString(
                "DbAcquire_Kofax_ErrTitle_AcquireImages",
                "Kofax Acquire Images"),
                MessageBoxButtons.OK,
                MessageBoxIcon.Exclamation);
            
		}

        /// <summary>
        /// If the acquisition process generated no pages with errors to report then interrogate the object 
        /// to determine the reason for the failure.
        /// </summary>
        /// <returns></returns>

        public string LastErrorMessgage()
        {
            // Message from the last acquisition's failure or abort, or empty when none was
            // recorded; only the public ImageAcquire resets it.
            return m_acquireerrorstatusmsg;
        }

        private void axKScan1_Idle(object sender, System.EventArgs e)
		{
            // this is the message pump
            System.Windows.Forms.Application.DoEvents();

        }

        /// <summary>
        /// Closes the KScan progress form after a multiple-feed batch. BatchStart creates that form
        /// only in multiple-feed mode, so single-page runs have none to close.
        /// </summary>
        private void axKScan1_BatchEnd(object sender, System.EventArgs e)
		{
			if (axKScan1.DeviceMethod == KScanLib.enumDeviceMethod.KSDEVICE_MULTIPLE)
            {
                if (frmprog != null)
                {
                    frmprog.Hide();
                    frmprog.Close();
                    frmprog = null;
                }
            }
        }

        /// <summary>
        /// In multiple-feed mode, shows a progress form with an intervention callback when
        /// UseProgressDialog allows. Scanning gets a form without a range; disk imports get one
        /// sized below.
        /// </summary>
        private void axKScan1_BatchStart(object sender, System.EventArgs e)
		{
            if (axKScan1.DeviceMethod == KScanLib.enumDeviceMethod.KSDEVICE_MULTIPLE)
			{
				if (axKScan1.ActiveDevice == KScanLib.enumActiveDevice.KSACTIVEDEVICE_SCANNER)
				{
                    // If the settings source file is available and progress display is switched on
                    // then show the display, and enable the provision for intervention.  Otherwise
                    // do not show the progress display or provide intervention facility

                    if (m_acqsource != null)
                    {
                        if (UseProgressDialog(m_acqsource))
                        {
                            frmprog = new frmdbacProgress(frmdbacProgress.ProgressMode.PROG_SCANNING);
                            frmprog.Caption = COA.Globalization.MessageFactory.GetString(
                                "DbAcquire_Progress_Importing_Title",
                                "Import");
                            frmprog.InterventionAction += new InterventionAction(kfxProgressIntervention_Click);
                            frmprog.Show();
                        }
                    }

                    ScanningDoEvents();
				}
				else
					if (axKScan1.ActiveDevice == KScanLib.enumActiveDevice.KSACTIVEDEVICE_DISK)
					{
                        // If the settings source file is available and progress display is switched on
                        // then show the display, and enable the provision for intervention.  Otherwise
                        // do not show the progress display or provide intervention facility

                        if (m_acqsource != null)
                        {
                            if (UseProgressDialog(m_acqsource))
                            {
                                frmprog = new frmdbacProgress(frmdbacProgress.ProgressMode.PROG_FILEIMPORT);
                                frmprog.Caption = COA.Globalization.MessageFactory.GetString(
                                    "DbAcquire_Progress_Importing_Title",
                                    "Import");
                                frmprog.InterventionAction += new InterventionAction(kfxProgressIntervention_Click);
                                frmprog.MinValue = 0;
                                // Sized by files rather than pages, because PageEnd reports each
                                // FimpRef's 1-based file number.
                                frmprog.MaxValue = m_fileimports.Length;
                                frmprog.Value = 0;
                                frmprog.Show();
                            }
                        }

						ScanningDoEvents();
					}
			}
        }

        /// <summary>
        /// Progress form intervention for KScan runs: aborts a multiple-feed batch and records the
        /// aborted status.
        /// </summary>
        private void kfxProgressIntervention_Click()
        {
            System.Windows.Forms.Application.DoEvents();
            kfxAbortScanning();
            ScanningDoEvents();

        }

        /// <summary>
        /// Progress form intervention for the direct import; the import loop checks the flag after
        /// each page and each file.
        /// </summary>
        private void DbFimpProgressIntervention_Click()
        {
            m_dbfimpabort = true;
            ScanningDoEvents();
        }

        /// <summary>
        /// Direct file import with configuration handling. It reads DbFileImport.xml into
        /// m_fimpprops when cache mode is off or nothing is cached, and in cache mode shows the
        /// configuration dialog when asked. It then enforces bitonal output if colour is not
        /// allowed and the user agrees, loads the AbFr engine and runs the import. Outside cache
        /// mode it saves the properties when the pixel type was forced.
        /// </summary>
        private bool fimpImageFileImport(DbAcqCommon.AcqSource acqsource,
            ref DbAcqCommon.FileImportProps fimpprops,
            DbAcqCommon.BIBarcodeProps bibarcodeprops, 
            DbAcqCommon.AbFrBarcodeProps abfrbarcodeprops,
            bool duplex, bool barcodes, bool singlepage,
            string targetfolder, bool colorpermitted, 
            bool cachemode, bool showdialog)
        {
			DbAcqCommon.Globals.LogEventMessage("Executing DbFileImport");
			string errormessage = "";
            string strpathtoini = acqsource.Folder + "DbFileImport.xml";
            bool bok;
            bool ischange = false;

            if (!cachemode || (fimpprops == null))
            {
                m_fimpprops = new DbAcqCommon.FileImportProps();
                m_fimpprops.LoadXML(strpathtoini, ref errormessage);
            }

            // The dialog receives the cached objects, so edits made there are the ones this run
            // uses.
            if (cachemode)
            {
                if (showdialog)
                {
                    frmdbacScanSourceConfig frmconfig =
                        new frmdbacScanSourceConfig(this, 
                            acqsource,
                            frmdbacScanSourceConfig.OperationTypes.OP_ACQUIRE);
                    frmconfig.DeviceSettingsDirty = m_devicesettingsdirty;
                    frmconfig.TargetFolder = targetfolder;
                    frmconfig.ColorPermitted = colorpermitted;
                    frmconfig.AcqSource = acqsource;
                    frmconfig.FimpProps = fimpprops;
                    frmconfig.BiBarcodeProps = bibarcodeprops;
                    frmconfig.AbFrBarcodeProps = abfrbarcodeprops;
                    frmconfig.ShowDialog();
                    ScanningDoEvents();

                    m_devicesettingsdirty = frmconfig.DeviceSettingsDirty;

                    bool bokclicked = frmconfig.OKClicked;

                    frmconfig.Close();

                    if (!bokclicked)
                    {
                        return false;
                    }
                }
            }

            if (colorpermitted == false)
            {
                if (fimpprops.PixelType != DbAcqCommon.Types.twnPixelType.BITONAL)
                {
                    DialogResult dlgresult;

                    dlgresult = MessageBox.Show(
                        COA.Globalization.MessageFactory.GetString(
                        "DbAcquire_Err_ColorScanNotPermitted",
                        "You are not permitted to scan in colour.\r\nDo you wish to continue to scan in black and white?"),
                        errortitle,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Asterisk);

                    if (dlgresult == DialogResult.No)
                    {
                        return false;
                    }

                    fimpprops.PixelType = DbAcqCommon.Types.twnPixelType.BITONAL;
                    ischange = true;

                }
            }

            // Load Abbyy if specified

            this.AbFrLoadIfSpecified();

            bok = this.fimpImageFileImport(acqsource,
                fimpprops, bibarcodeprops, abfrbarcodeprops, 
                duplex, barcodes, singlepage,
                targetfolder, colorpermitted);

            // In cache mode the forced bitonal setting exists only in the object until something
            // else saves it.
            if (!cachemode)
            {
                if (ischange)
                {
                    this.SaveProperties(acqsource, null, fimpprops,
                        bibarcodeprops, abfrbarcodeprops);
                }
            }
            return bok;
        }


        /// <summary>
        /// This function is an interface into the File Import CS Library, and it used to acquire documents into list
        /// of image filenames. 
        /// </summary>
        /// <param name="acqsource"></param>
        /// <param name="barcodes"></param>
        /// <param name="singlepage"></param>
        /// <param name="targetfolder"></param>
        /// <param name="colorpermitted"></param>
        /// <returns></returns>

        private bool fimpImageFileImport(DbAcqCommon.AcqSource acqsource,
            DbAcqCommon.FileImportProps fimppros, 
            DbAcqCommon.BIBarcodeProps bibarcodeprops, 
            DbAcqCommon.AbFrBarcodeProps abfrbarcodeprops,
            bool duplex, bool barcodes, bool singlepage,
            string targetfolder, bool colorpermitted)
        {
            // Copies each selected file into targetfolder through ImageHandler.CopyImage with
            // prefix PG and creates one Page per output file, so a multi-page source gives several
            // Pages with the same SourceFileName. Each page gets the front delete-threshold check
            // and, unless BarcodeDefer is set, inline barcode detection. The abort flag is checked
            // after every page and file, and a finished source is moved to PostImportSource when
            // one is set.
            int fileindex = -1;
            frmdbacProgress frmfimpprog = null;

            m_dbfimpabort = false;

            if (singlepage)
            {
                // fileindex is 1 for single-page runs and -1 otherwise, and is passed to CopyImage
                // unchanged.
                fileindex = 1;
            }

            frmBarcodes frmbibarcodes;
            frmbibarcodes = new frmBarcodes();

            // Initialize the file import index to begin on the first file import
            // reference.

            m_fimpfileindex = 0;

            // Commence file import process

            DbAcqCommon.Types.ImageFormat imagetype;

            int fimpcount = 0;
            // Any pixel type other than bitonal imports JPG files.
            if (fimppros.PixelType == DbAcqCommon.Types.twnPixelType.BITONAL)
            {
                imagetype = ImageFormat.TIF;
            }
            else
            {
                imagetype = ImageFormat.JPG;
            }

            // Select files from either a fixed location or via a file selection dialog

            string strfimp = acqsource.FileImportSource;

            if (!Directory.Exists(strfimp))
            {
                m_fileimports = GetFileImportsCommonDialog(!singlepage,
                    COA.Globalization.MessageFactory.GetString(
                    "DbAcquire_DbFileImport_Source",
                    "File Import"),
                    imagetype,
                    fimppros.SortMode);
            }
            else
            {
                m_fileimports = GetFileImportsFromSpecifiedFolder(strfimp, !singlepage,
                    COA.Globalization.MessageFactory.GetString(
                    "DbAcquire_DbFileImport_Source",
                    "File Import"),
                    imagetype,
                    fimppros.SortMode);
            }
            if (m_fileimports == null)
            {
                return false;
            }
            if (m_fileimports.Length == 0)
            {
                return false;
            }
            // Single-page runs keep only the first file, even when a folder supplied many.
            if (singlepage == true)
            {
                // File list was derived from common dialog filename selection,
                // multiselect files off

                string tfile = m_fileimports[0];
                m_fileimports = null;
                m_fileimports = new string[1];
                m_fileimports[0] = tfile;
            }


            // Reads m_acqsource, which the public ImageAcquire set to this same source.
            if (m_acqsource != null)
            {
                if (UseProgressDialog(m_acqsource))
                {
                    frmfimpprog = new frmdbacProgress(frmdbacProgress.ProgressMode.PROG_FILEIMPORT);
                    frmfimpprog.Caption = COA.Globalization.MessageFactory.GetString(
                        "DbAcquire_Progress_Importing_Title",
                        "Import");
                    frmfimpprog.MinValue = 0;
                    frmfimpprog.MaxValue = m_fileimports.Length;
                    frmfimpprog.Value = 0;
                    frmfimpprog.InterventionAction += new InterventionAction(DbFimpProgressIntervention_Click);
                    frmfimpprog.Show();
                }
            }
            ScanningDoEvents();

            DbAcqCommon.ImageHandler imghandler;

            foreach (string strfilename in m_fileimports)
            {
                int fidx;
                int fiind;

                imghandler = new ImageHandler();
                // Recomputed for every source file from what is on disk, so outputs written by
                // earlier iterations move the number on.
                fidx = NextFileIndex(targetfolder);

				DbAcqCommon.Globals.LogEventMessage(
					"fimpImageFileImport processing source file:" + 
                    strfilename);

                // A failed copy stops the whole import with ACQUIRED_ERROR. Pages added for
                // earlier files stay in m_pages and are still returned by ImageAcquire.
                if (imghandler.CopyImage(strfilename, targetfolder,
                    "PG", fidx, fileindex) == false)
                {
                    if (frmfimpprog != null)
                    {
                        frmfimpprog.Hide();
                        frmfimpprog.Close();
                    }

					m_acquireerrorstatus = ACQUIRED_ERROR;
                    m_acquireerrorstatusmsg = "File import failed to process an image";
                    return false;
                }

                fiind = 0;

                // One Page is created for each name CopyImage reported.
                foreach (string outfilename in imghandler.FileNames)
                {
                    Page page = new Page();

                    page.FrontFileName = outfilename;
                    page.SourceFileName = strfilename;

                    // If the delete page on threshold has been enabled and the current docoument
                    // size is less than the threshold setting then delete the whole document.

                    page.FrontDiscarded = DbAcqCommon.Globals.DeleteFileOnThresholdBreach(
                        fimppros.DeleteFrontPageEnabled,
                        fimppros.FrontDeleteThreshold,
                        outfilename);
                    // A discarded side keeps no file name, and the barcode pass and the log both
                    // test FrontDiscarded.
                    if (page.FrontDiscarded)
                    {
                        page.FrontFileName = "";
                    }

					DbAcqCommon.Globals.LogEventMessage(
						"fimpImageFileImport generated file:" + 
						outfilename + 
                        " discarded:" + page.FrontDiscarded);

                    // Report progress through the pages of a multi-page image

                    if (frmfimpprog != null && fiind > 0)
                    {
                        // Shown only from the second output of a multi-page source. The percentage
                        // is files done over files total: 3 of 10 gives 300 / 10 = 30.
                        int percent = Convert.ToInt32(frmfimpprog.Value * 100 / frmfimpprog.MaxValue);
                        string strpercent = String.Format(
                            COA.Globalization.MessageFactory.GetString(
                            "DbAcquire_Progress_Percent_Complete",
                            "{0}% complete"),
                            percent.ToString());
                        string strmultipage = String.Format(
                            COA.Globalization.MessageFactory.GetString(
                            "DbAcquire_Progress_Multipage",
                            "mult-page image index {0} of {1}"),
                            (fiind + 1).ToString(),
                            imghandler.FileNames.Count.ToString());
                        frmfimpprog.UpdateProgress(fimpcount, strpercent + " - " + strmultipage);
                    }

                    // Detect barcodes now unless detection has been deferred

                    if (barcodes && !acqsource.BarcodeDefer && SepModuleBarcodeEnabled())
                    {
                        // Pages marked barcoded here are skipped by the later
                        // SepModuleDetectBarcodes pass, so each side is read only once.
                        SepModuleGetBarcodeData(page.FrontFileName, bibarcodeprops,
                            frmbibarcodes, abfrbarcodeprops, page.FrontBarcodes);
                        page.FrontBarcoded = true;
                    }

                    m_pages.Add(page);

                    System.Windows.Forms.Application.DoEvents();
                    // Checked after DoEvents, so a click on the progress form during this page
                    // takes effect before the next page.
                    if (m_dbfimpabort)
                    {
                        if (frmfimpprog != null)
                        {
                            frmfimpprog.Hide();
                            frmfimpprog.Close();
                        }
                        m_acquireerrorstatus = ACQUIRED_ABORTED;
                        m_acquireerrorstatusmsg = "File import process has been aborted";
                        return false;
                    }
                    fiind++;
                }

                // Update progress information
                fimpcount++;
                if (frmfimpprog != null)
                {
                    frmfimpprog.UpdateProgress(fimpcount);
                }

                Application.DoEvents();
                if (m_dbfimpabort)
                {
                    if (frmfimpprog != null)
                    {
                        frmfimpprog.Hide();
                        frmfimpprog.Close();
                    }
                    m_acquireerrorstatus = ACQUIRED_ABORTED;
                    m_acquireerrorstatusmsg = "File import process has been aborted";
                    return false;
                }
                // The source is moved only after all of its pages were processed and the abort
                // check passed.
                if (string.IsNullOrEmpty(m_acqsource.PostImportSource) == false)
                {
                    CopyImportedFileToTarget(strfilename, m_acqsource.PostImportSource);
                }


                System.Windows.Forms.Application.DoEvents();
            }
            if (frmfimpprog != null)
            {
                frmfimpprog.Hide();
                frmfimpprog.Close();
            }
            return true;
        }

        /// <summary>
        /// True when the active module, AbFr before BI, has its barcode switch on. It reads the
        /// cached property field of that module, so SepModuleLoadBarcodeProps must have run in this
        /// acquisition first.
        /// </summary>
        private bool SepModuleBarcodeEnabled()
        {
            if ((BIEnabled() == false) && (AbFrEnabled() == false))
            {
                return false;
            }
            if (AbFrEnabled())
            {
                return this.m_abfrbarcodeprops.BarcodeModuleEnabled;
            }
            return this.m_bibarcodeprops.BarcodeModuleEnabled;
        }

        /// <summary>
        /// Same selection rule as SepModuleBarcodeEnabled, applied to the back-side switch.
        /// </summary>
        private bool SepModuleBarcodeReverseSide()
        {
            if ((BIEnabled() == false) && (AbFrEnabled() == false))
            {
                return false;
            }
            if (AbFrEnabled())
            {
                return this.m_abfrbarcodeprops.BarcodeReverseSide;
            }
            return this.m_bibarcodeprops.BarcodeReverseSide;
        }

        /// <summary>
        /// The AbFr module counts as configured when the engine folder value under the
        /// local-machine settings key is non-empty. The registry is read on every call.
        /// </summary>
        internal bool AbFrEnabled()
        {
            string spath;
            spath = SyriRia.RegEdit.GetSetting(
                "HKEY_LOCAL_MACHINE\\SOFTWARE\\ElviRa\\DbAcquire\\Settings",
                "ABBYYDir",
                "");
            if (string.IsNullOrEmpty(spath) == false)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// BI counts as configured when the BlackIce1D value is 1 or true in any case; a missing
        /// value reads as 0.
        /// </summary>
        internal bool BIEnabled()
        {
            string strpresent;
            strpresent = SyriRia.RegEdit.GetSetting(
                "HKEY_LOCAL_MACHINE\\SOFTWARE\\ElviRa\\DbAcquire\\Settings",
                "BlackIce1D",
                "0");
            if (strpresent == "1" || strpresent.ToUpper() == "TRUE")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// retrieve barcodes from third party mechanism used in the file import
        /// process.  If the create instance process fails then all barcode recognition
        /// will fail for all further documents.
        /// </summary>
        /// <param name="barcodetypes"></param>
        /// <param name="frmbarcodes"></param>

        private void SepModuleGetBarcodeData(string filename,
            DbAcqCommon.BIBarcodeProps bibarcodeprops, 
            frmBarcodes frmbibarcodes, 
            DbAcqCommon.AbFrBarcodeProps abfrbarcodeprops,
            List<Barcode> barcodes)
        {
            // With AbFr active, extracts through the loaded engine, or logs and adds nothing when
            // the engine failed to load. Otherwise runs the frmBarcodes recognizer with the BI
            // properties and copies its results. Results are appended to the given list, which is
            // not cleared first.
            if (AbFrEnabled())
            {
                if (this.m_abbyybarcodes != null)
                {
                    AbFrGetBarcodes(filename, this.m_abbyybarcodes, abfrbarcodeprops, barcodes);
                }
                else
                {
                    DbAcqCommon.Globals.LogErrorMessage(
                        "Barcode extraction failed, Abbyy Finereader enabled, however has failed to load.");
                }
            }
            else
            {
                frmbibarcodes.GetBarcodes(filename, bibarcodeprops.BarcodeType,
                    bibarcodeprops.DilationSize, bibarcodeprops.MinimalBarNumber,
                    bibarcodeprops.MinimalSideLengthRatio, bibarcodeprops.MaxDistanceRatio,
                    bibarcodeprops.EnlargePercent, bibarcodeprops.MaxAngleDifference);
                BIGetBarcodes(frmbibarcodes, barcodes);
            }
        }

        /// <summary>
        /// If abbyy barcode expected then load a copy.  If it is unsuccessful then clear the
        /// engine so that barcode extraction is skipped for affected documents.
        /// </summary>

        private void AbFrLoadIfSpecified()
        {
            // Each call creates and loads a new engine from the configured folder. When loading
            // fails the field is set to null, so SepModuleGetBarcodeData logs instead of
            // extracting.
            if (AbFrEnabled())
            {

                string strfolder;
                strfolder = SyriRia.RegEdit.GetSetting(
                    "HKEY_LOCAL_MACHINE\\SOFTWARE\\ElviRa\\DbAcquire\\Settings",
                    "ABBYYDir",
                    "");
                DbAcqCommon.Globals.AppendTrailingDirSeparators(ref strfolder);

                this.m_abbyybarcodes = new DbAcqCommon.AbFrEngine();
                this.m_abbyybarcodes.EngineDir = strfolder;

                if (this.m_abbyybarcodes.LoadEngine() == false)
                {
                    this.m_abbyybarcodes = null;
                }
            }
        }

        /// <summary>
        /// If the mechanism is Abbyy Finereader perform the retrieval of barcodes.  This 
        /// is a modularised function, and should be recognised as a member of a LoadEngine
        /// and UnloadEngine.
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="barcodes"></param>

        private void AbFrGetBarcodes(string filename, DbAcqCommon.AbFrEngine abbyybarcodes, 
            DbAcqCommon.AbFrBarcodeProps abfrbarcodeprops,
            List<Barcode> barcodes)
        {
            // Sets the barcode type on the engine, extracts into four parallel lists, and turns
            // entry i of each list into one Barcode tagged with the AbFr recognition source.
            int i = 0;

            List<string> strbarval = new List<string>();
            List<string> strbartype = new List<string>();
            List<int> left = new List<int>();
            List<int> top = new List<int>();

            Barcode barcode;

            abbyybarcodes.BarcodeType = abfrbarcodeprops.BarcodeType;
            abbyybarcodes.ExtractBarcodes(filename,
                ref strbarval, ref strbartype, ref left, ref top);


            // Marshal Abbyy output into array for use by DbAcquire

            foreach (string value in strbarval)
            {
                barcode = new Barcode();
                barcode.RecognitionSource = BarcodeDetectSource.ABBYY;
                barcode.Value = value;
                barcode.Type = strbartype[i];
                barcode.Left = left[i];
                barcode.Top = top[i];
                barcodes.Add(barcode);
                i++;
            }
        }

        /// <summary>
        /// Shows the file import property form and writes DbFileImport.xml only on OK with
        /// savechanges.
        /// </summary>
        internal void fimpDeviceSettings(DbAcqCommon.AcqSource acqsource, 
            DbAcqCommon.FileImportProps fimpprops, 
			bool colorpermitted, bool savechanges)
        {
            string strerrmsg = "";

            frmdbacFileImportProps frmfimpprops =
                new frmdbacFileImportProps(acqsource, fimpprops);
            frmfimpprops.ShowDialog();
            if (frmfimpprops.OKClicked == true)
            {
                if (savechanges == true)
                {
                    fimpprops.SaveXML(acqsource.Folder + "DbFileImport.xml", ref strerrmsg);
                }
            }
        }

        /// <summary>
        /// RGB reads Color, GRAY reads Grayscale, and every other pixel type reads Black and white.
        /// </summary>
        internal void fimpDeviceData(DbAcqCommon.FileImportProps fimpprops, ref string description)
        {
            string strtext = "";

            if (fimpprops.PixelType == DbAcqCommon.Types.twnPixelType.RGB)
            {
                strtext = COA.Globalization.MessageFactory.GetString("DbAcquire_Color", "Color");
            }
            else
            {
                if (fimpprops.PixelType == DbAcqCommon.Types.twnPixelType.GRAY)
                {
                    strtext = COA.Globalization.MessageFactory.GetString("DbAcquire_Grayscale", "Grayscale");
                }
                else
                {
                    strtext = COA.Globalization.MessageFactory.GetString("DbAcquire_Black_and_White", "Black and white");
                }
            }

            description = strtext;
        }

        /// <summary>
        /// Appends a count line and then five lines per barcode, numbered from 1. Each line opens
        /// and closes the file, and exceptions reach the catch in LogAcquiredPages.
        /// </summary>
        private void LogBarcodes(string filename, 
            List<Barcode> barcodes)
        {
            int i = 1;

            System.IO.File.AppendAllText(filename, "Barcode Count:" + barcodes.Count + "\r\n");
            foreach (Barcode barcode in barcodes)
            {
                System.IO.File.AppendAllText(filename, "Barcode" + i + " Value:" + barcode.Value
                    + "\r\n");
                System.IO.File.AppendAllText(filename, "Barcode" + i + " Recognition source:" +
                    barcode.RecognitionSource
                    + "\r\n");
                System.IO.File.AppendAllText(filename, "Barcode" + i + " Type:" + barcode.Type
                    + "\r\n");
                System.IO.File.AppendAllText(filename, "Barcode" + i + " Left:" + barcode.Left
                    + "\r\n");
                System.IO.File.AppendAllText(filename, "Barcode" + i + " Top:" + barcode.Top
                    + "\r\n");
                i++;
            }
        }

        /// <summary>
        /// Appends one block per acquisition to the log. The block starts with a line holding an
        /// en-GB timestamp, falling back to another culture if that one cannot be created. Then,
        /// for each page, it writes the source file, the front name with its barcodes or a
        /// discarded note, and the back likewise when present, followed by an end line. A write
        /// error is logged and the rest of the block is not written.
        /// </summary>
        private void LogAcquiredPages(string filename)
        {
            int i = 1;
            DateTime dt = System.DateTime.Now;
            System.Globalization.CultureInfo culconfig = null;
            try
            {
                // .NET 2 US does not suggest the UK date format
                culconfig = System.Globalization.CultureInfo.CreateSpecificCulture("en-GB");
            }
            catch
            {
                culconfig = System.Globalization.CultureInfo.CreateSpecificCulture("");
            }
            string timestringuk = dt.ToString("dd/MM/yyyy hh:mm:ss", culconfig);

            try
            {
                System.IO.File.AppendAllText(filename, "##### Start of Acquisition Results " +
                    timestringuk + " #####\r\n");

                foreach (Page page in m_pages)
                {
                    System.IO.File.AppendAllText(filename, "## Page " + i + " ##\r\n");
                    if (string.IsNullOrEmpty(page.SourceFileName) == false)
                    {
                        System.IO.File.AppendAllText(filename, "Source file import name:" +
                            page.SourceFileName +
                            "\r\n");
                    }
                    if (page.FrontDiscarded)
                    {
                        System.IO.File.AppendAllText(filename, "Front has been discarded\r\n");
                    }

                    else
                    {
                        System.IO.File.AppendAllText(filename, "Front file name:" + page.FrontFileName
                            + "\r\n");
                        LogBarcodes(filename, page.FrontBarcodes);
                    }
                    if (!string.IsNullOrEmpty(page.BackFileName))
                    {
                        System.IO.File.AppendAllText(filename, "Back file name:" + page.BackFileName
                            + "\r\n");
                        LogBarcodes(filename, page.BackBarcodes);
                    }
                    else
                    {
                        if (page.BackDiscarded)
                        {
                            System.IO.File.AppendAllText(filename, "Back has been discarded" + "\r\n");
                        }
                    }
                    i++;
                }

                System.IO.File.AppendAllText(filename, "##### End of Acquisition Results #####\r\n");
            }
            catch (System.Exception ex)
            {
                DbAcqCommon.Globals.LogErrorMessage(
                    ex.ToString());
                return;
            }
        }
 
        #endregion Event Handlers

        #region TWAIN event handlers

        /// <summary>
        /// Checks TWAIN with a temporary form, not the one in m_frmTWAIN, and shows a message when
        /// TWAIN cannot load.
        /// </summary>
        internal bool twnLoad()
        {
            bool isok = false;

            // Setup the object for communication with TWAIN

            DbTWAIN.frmTWAIN frmTWAIN = new DbTWAIN.frmTWAIN();
            isok = frmTWAIN.LoadTWAIN();

            if (isok == false)
            {
                MessageBox.Show(COA.Globalization.MessageFactory.GetString(
                    "DbAcquire_Err_TWAIN_NotAvailable",
                    "TWAIN image acquisition is not available"),
                    errortitle, 
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Exclamation);
            }
            return isok;
        }

        /// <summary>
        /// Example with the default texts: Page size:default, Resolution:default, Default color
        /// mode. A non-default pixel type reads Color for RGB, Grayscale for GRAY and Black and
        /// white otherwise.
        /// </summary>
        internal void twnDeviceData(DbAcqCommon.TWAINProps twainprops, ref string description)
        {
            string strpagesize ="";
            string strres = "";
            string strpixeltype = "";

            if (twainprops.DefaultPageSize == true)
            {
                strpagesize = COA.Globalization.MessageFactory.GetString("DbAcquire_PageSize_Prompt", "Page size:")
                                + COA.Globalization.MessageFactory.GetString("DbAcquire_Default", "default");
            }
            else
            {
                strpagesize = COA.Globalization.MessageFactory.GetString("DbAcquire_PageSize_Prompt", "Page size:")
                            + twainprops.PageSize.ToString();
            }

            if (twainprops.DefaultResolution == true)
            {
                strres = COA.Globalization.MessageFactory.GetString("DbAcquire_Resolution_Prompt", "Resolution:")
                            + COA.Globalization.MessageFactory.GetString("DbAcquire_Default", "default");
            }
            else
            {
                strres = COA.Globalization.MessageFactory.GetString("DbAcquire_Resolution_Prompt", "Resolution:")
                            + twainprops.Resolution.ToString();
            }

            if (twainprops.DefaultPixelType == true)
            {
                strpixeltype = COA.Globalization.MessageFactory.GetString("DbAcquire_Default_Color_Mode", "Default color mode");
            }
            else
            {
                if (twainprops.PixelType == DbAcqCommon.Types.twnPixelType.RGB)
                {
                    strpixeltype = COA.Globalization.MessageFactory.GetString("DbAcquire_Color", "Color");
                }
                else
                    if (twainprops.PixelType == DbAcqCommon.Types.twnPixelType.GRAY)
                    {
                        strpixeltype = COA.Globalization.MessageFactory.GetString("DbAcquire_Grayscale", "Grayscale");
                    }
                    else
                    {
                        strpixeltype = COA.Globalization.MessageFactory.GetString("DbAcquire_Black_and_White", "Black and white");
                    }
            }

            description = strpagesize + ", " + strres + ", " + strpixeltype;
        }

        /// <summary>
        /// Shows the TWAIN property form on the stored m_frmTWAIN and writes DbTWAIN.xml only on OK
        /// with bsavechanges.
        /// </summary>
        internal void twnDeviceSettings(DbAcqCommon.AcqSource acqsource,
                                DbAcqCommon.TWAINProps twainprops,
								bool colorpermitted,
                                bool bsavechanges)
        {
			string strerrmsg = "";

			// TWAIN will report a write_error if data has changed in the TWAIN or Windows threads.
			// In order that the settings display is correct and will accept changes without report
			// write error, the logic must explicitly disconnect the current device.

			UnconnectCurrentDevice();

			frmdbacTWAINProps twaindlg =
					new frmdbacTWAINProps(m_frmTWAIN, acqsource, twainprops);
				twaindlg.ShowDialog();
				if (twaindlg.OKClicked == true)
				{
					if (bsavechanges == true)
					{
						twainprops.SaveXML(acqsource.Folder + "DbTWAIN.xml", ref strerrmsg);
					}
				}
        }

        /// <summary>
        /// Runs a TWAIN acquisition through a new frmTWAIN shown modally. It loads DbTWAIN.xml
        /// outside cache mode or when nothing is cached, and may show the configuration dialog in
        /// cache mode. It then loads AbFr, seeds the PG index and hands the form its settings.
        /// Pages arrive through PageEnd2 while the form is open. Outside cache mode, edits made in
        /// the form are saved afterwards. Returns true whenever the form ran.
        /// </summary>
        private bool twnImageAcquire(DbAcqCommon.AcqSource acqsource, 
            ref DbAcqCommon.TWAINProps twainprops,
            ref DbAcqCommon.BIBarcodeProps bibarcodeprops,
            ref DbAcqCommon.AbFrBarcodeProps abfrbarcodeprops,
            bool duplex, bool barcodes, bool singlepage,
            string targetfolder, bool colorpermitted,
            bool cachemode, bool showdialog)
        {
            string errormessage = "";
			DbAcqCommon.Globals.LogEventMessage("Executing DbTWAIN");

			// TWAIN will report a write_error if data has changed in the TWAIN or Windows threads.
			// In order that the settings display is correct and will accept changes without report
			// write error, the logic must explicitly disconnect the current device.

			UnconnectCurrentDevice();

            if (!cachemode || (m_twainprops == null))
            {
                twainprops = new DbAcqCommon.TWAINProps();
                twainprops.LoadXML(acqsource.Folder + "DbTWAIN.xml", ref errormessage);
            }

            if (cachemode)
            {
                if (showdialog)
                {
                    frmdbacScanSourceConfig frmconfig =
                        new frmdbacScanSourceConfig(this, 
                            acqsource,
                            frmdbacScanSourceConfig.OperationTypes.OP_ACQUIRE);
                    frmconfig.DeviceSettingsDirty = m_devicesettingsdirty;
                    frmconfig.TargetFolder = targetfolder;
                    frmconfig.ColorPermitted = colorpermitted;
                    frmconfig.AcqSource = acqsource;
                    frmconfig.TwainProps = twainprops;
                    frmconfig.BiBarcodeProps = bibarcodeprops;
                    frmconfig.AbFrBarcodeProps = abfrbarcodeprops;
                    frmconfig.ShowDialog();
                    ScanningDoEvents();

                    m_devicesettingsdirty = frmconfig.DeviceSettingsDirty;

                    bool bok = frmconfig.OKClicked;

                    frmconfig.Close();

                    if (!bok)
                    {
                        return false;
                    }
                }
            }

            this.m_twbarcodes = barcodes;

            // Load Abbyy if specified

            this.AbFrLoadIfSpecified();

            m_acquireoutfileidx = NextFileIndex(targetfolder);

            // Any earlier form is dropped and a fresh one is built, so only this run's PageEnd2
            // handler is attached.
            if (this.m_frmTWAIN != null)
            {
                this.m_frmTWAIN = null;
            }

            this.m_frmTWAIN = new DbTWAIN.frmTWAIN();
            this.m_frmTWAIN.PageEnd2 += new DbTWAIN.PageEnd2(frmTWAIN_PageEnd2);

            m_frmTWAIN.Enabled = true;
            // Placed far to the left and minimized so the form stays out of view while it runs.
            m_frmTWAIN.Left = 10000;
            m_frmTWAIN.WindowState = FormWindowState.Minimized;

            m_frmTWAIN.AcqSource = acqsource;
            // True only when barcodes are requested and a separate module is configured. && binds
            // tighter than ||, so the condition reads: not barcodes, or neither module.
            m_frmTWAIN.BarcodeSearch = (barcodes == false || (BIEnabled() == false) && (AbFrEnabled() == false)) ? false : true;
            m_frmTWAIN.BIBarcodeProps = bibarcodeprops;
            m_frmTWAIN.TWAINProps = twainprops;

            m_frmTWAIN.Duplex = duplex;
            m_frmTWAIN.SinglePage = singlepage;
            m_frmTWAIN.TargetFolder = targetfolder;
            m_frmTWAIN.ColorPermitted = colorpermitted;
            m_frmTWAIN.IndexStart = m_acquireoutfileidx;
            m_frmTWAIN.AutoExecute = DbTWAIN.frmTWAIN.AutoExecuteType.IMAGEACQUIRE;

            m_frmTWAIN.ShowDialog();
            // Outside cache mode, settings edited in the form are written to disk; in cache mode
            // they stay only in the objects.
            if ((cachemode == false) && (m_frmTWAIN.PropsEdited))
            {
                this.SaveProperties(acqsource,
                    twainprops,
                    null,
                    bibarcodeprops,
                    abfrbarcodeprops);
            }
            return true;
        }

        #endregion

        #region TWAIN Wrappers

        /// <summary>
        /// Verify the presence and status of the TWAIN interface.
        /// </summary>
        /// <returns></returns>

        internal bool twnAvailable()
        {
            // Replaces m_frmTWAIN with a fresh form and reports whether TWAIN loads on it.
            m_frmTWAIN = new DbTWAIN.frmTWAIN() ;
            return m_frmTWAIN.LoadTWAIN();
        }

        internal bool twnSelectSource()
        {
            // Replaces m_frmTWAIN and shows source selection on the new form.
            m_frmTWAIN = new DbTWAIN.frmTWAIN();
            return m_frmTWAIN.SelectSource();
        }

        internal bool twnSelectSource(string name)
        {
            // Replaces m_frmTWAIN and selects the named source on the new form.
            m_frmTWAIN = new DbTWAIN.frmTWAIN();
            return m_frmTWAIN.SelectSource(name);
        }

        internal bool twnGetSources(System.Collections.ArrayList sources)
        {
            // Replaces m_frmTWAIN and fills sources from the new form.
            m_frmTWAIN = new DbTWAIN.frmTWAIN();
            return m_frmTWAIN.GetSources(sources);
        }

        internal bool twnGetDefaultSource(ref string name)
        {
            // Replaces m_frmTWAIN and reads the default source name from the new form.
            m_frmTWAIN = new DbTWAIN.frmTWAIN();
            return m_frmTWAIN.GetDefaultSource(ref name);
        }


        #endregion TWAIN Wrappers

        #region TWAIN Event handlers

        /// <summary>
        /// TWAIN form callback, carrying the file, the side and the deleted flag for each finished
        /// side.
        /// </summary>
        private void frmTWAIN_PageEnd2(string filename, bool back, bool deleted)
        {
            ProcessPageEndEvent(filename, back, deleted);
        }

        /// <summary>
        /// A front side creates and stores a new Page, and a back side fills in the one from the
        /// last front. With barcodes requested, AbFr reads the file unless detection is deferred or
        /// switched off, and reads back sides only with reverse side on; otherwise the TWAIN form's
        /// BI results are copied. The side is marked barcoded in every case, so the
        /// SepModuleDetectBarcodes pass after the run does not revisit TWAIN pages.
        /// </summary>
        private void ProcessPageEndEvent(string filename, bool back, bool deleted)
        {
            // Acquire front

            if (back == false)
            {
                m_acquiredpage = new Page();
                m_pages.Add(m_acquiredpage);

                if (deleted)
                {
                    m_acquiredpage.FrontDiscarded = true;
                }
                else
                {
                    m_acquiredpage.FrontFileName = filename;
                }

                if (this.m_twbarcodes == true)
                {
                        if (this.AbFrEnabled() == true)
                        {
                            if (!this.m_acqsource.BarcodeDefer &&
                                this.m_abfrbarcodeprops.BarcodeModuleEnabled == true)
                            {
                                this.SepModuleGetBarcodeData(filename,
                                    null, null, this.m_abfrbarcodeprops, m_acquiredpage.FrontBarcodes);
                            }
                        }
                        else
                        {
                            twBIGetBarcodes(m_frmTWAIN, m_acquiredpage.FrontBarcodes);
                        }

                }
                m_acquiredpage.FrontBarcoded = true;

                return;
            }

            // Acquire from back

            if (deleted)
            {
                m_acquiredpage.BackDiscarded = true;

            }
            else
            {
                m_acquiredpage.BackFileName = filename;
            }

            if (this.m_twbarcodes == true)
            {
                        if (this.AbFrEnabled() == true)
                        {
                            if (!this.m_acqsource.BarcodeDefer &&
                                this.m_abfrbarcodeprops.BarcodeModuleEnabled == true &&
                                this.m_abfrbarcodeprops.BarcodeReverseSide == true)
                            {
                                this.SepModuleGetBarcodeData(filename,
                                    null, null, this.m_abfrbarcodeprops, m_acquiredpage.BackBarcodes);
                            }
                        }
                        else
                        {
                            twBIGetBarcodes(m_frmTWAIN, m_acquiredpage.BackBarcodes);
                        }
            }
            m_acquiredpage.BackBarcoded = true;
        }

        #endregion TWAIN Event handlers

		#region Standard connections

		/// <summary>
		/// Disconnect the currently connected device if necessary.
		/// </summary>
		/// <returns>
		/// The result of the unreserve action or true in the event that the action was not performed.
		/// </returns>

		internal bool UnconnectCurrentDevice()
		{
			// Unreserves the KScan device only when the control is loaded and reports a
			// reservation; otherwise it returns true. Called before TWAIN work, on cache reset and
			// on dispose.
			bool success = true;

			DbAcqCommon.Globals.LogEventMessage("Calling UnconnectCurrentDevice.");

			if ((axKScan1 != null) && axKScan1.DeviceReserved)
			{
				DbAcqCommon.Globals.LogEventMessage("About to unreserve any connected device.");
				success = kfxAction(KScanLib.enumAction.KSACTIONUNRESERVE);
				DbAcqCommon.Globals.LogEventMessage("Unreserve operation returned " + success);
			}

			return (success);
		}

		#endregion Standard connections
	}
} // namespace DbAcquire
