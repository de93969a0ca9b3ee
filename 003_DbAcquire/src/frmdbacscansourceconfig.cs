/*
 * Runs a modal WinForms dialog that edits one acquisition source: its name, its acquisition type
 * (Kofax, TWAIN or file import), the channel or device, the import folders, and the device and
 * image-processing settings dialogs that DbImageAcquire opens. The constructor only prepares
 * controls. The Shown event arms timer1, so the slow work runs on the first tick once the form is
 * on screen. That work loads types, channels and TWAIN sources, connects to the source and reads
 * device status. Later combo changes reuse the same timer through m_timermode. Every control reads
 * from or writes into the shared m_acqsource. OK validates the name, records the controls into
 * that source, stores registry defaults for new sources, and saves properties only in
 * OP_PROPERTIES mode; callers then read OKClicked and the props properties.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.IO;

using DbAcqCommon;

namespace DbAcquire
{
    internal partial class frmdbacScanSourceConfig : Form
    {
        /// <summary>
        /// OP_PROPERTIES edits a source, reloads its saved settings and saves on OK. OP_ACQUIRE
        /// makes the name and import folder read-only, relabels OK as Scan, shows Save and Preview,
        /// and both LoadSettingsRequired and SaveChangesRequired return false.
        /// </summary>
        public enum OperationTypes
        {
            OP_PROPERTIES,
            OP_ACQUIRE
        }

        /// <summary>
        /// Placeholder item shown in the channel or TWAIN combo when no saved name exists.
        /// RecordTWAINDriverName compares against it without regard to case, so it is not copied
        /// into the driver name.
        /// </summary>
        private const string unspecified_const = "<unspecified>";
        private DbImageAcquire m_acquire;
        private AcqSource m_acqsource;
        /// <summary>
        /// Snapshot of the source taken in the constructor, before any control value is written
        /// into m_acqsource. cmdOK_Click compares a typed name against its Name, and
        /// SelectKofaxChannel checks its type.
        /// </summary>
        private AcqSource m_acqsourceorig;
        /// <summary>
        /// Passed unchanged to the device settings, storage format and preview calls on m_acquire.
        /// </summary>
        private bool m_colorpermitted;
        /// <summary>
        /// True only while OnFormShown runs inside the first tick. The combo and name handlers
        /// return early then, so filling the controls neither queues another tick nor marks the
        /// name as typed by the user.
        /// </summary>
        private bool m_formshowing = false;
        /// <summary>
        /// Set while OnAcquireTypeSelectedIndexChanged runs. It makes
        /// OnKofaxChannelSelectedIndexChanged do nothing, and it stops ApplyNewName's write to
        /// txtName from counting as a user edit.
        /// </summary>
        private bool m_cbacquiretypeindexchangedon = false;
        /// <summary>
        /// Set while OnKofaxChannelSelectedIndexChanged runs, so ApplyNewName's write to txtName is
        /// not taken as a user edit.
        /// </summary>
        private bool m_cbkofaxindexchangeddon = false;
        private bool m_createnew = false;
        /// <summary>
        /// Set by any txtName change made outside the guarded windows. Nothing resets it, so from
        /// then on ApplyNewName keeps the typed name.
        /// </summary>
        private bool m_sourcenameisdirty = false;
        /// <summary>
        /// Toggled by btnAdvanced_Click. It is consulted only for the Kofax type, because the other
        /// types always hide the advanced rows.
        /// </summary>
        private bool m_advexpanded = false;
        /// <summary>
        /// False until the first tick finishes. Until then ControlsVisibility hides every control
        /// and ControlsLayout does nothing, so the unpositioned designer layout is never shown.
        /// </summary>
        private bool m_loaded = false;
        /// <summary>
        /// Applies only to new sources: when it is non-empty, OnFormShown shows it in place of the
        /// source's own file-import folder.
        /// </summary>
        private string m_importfolder = "";
        /// <summary>
        /// Applies only to new sources: when it is non-empty, OnFormShown shows it in place of the
        /// source's own post-import folder.
        /// </summary>
        private string m_postimportfolder = "";
        /// <summary>
        /// Re-entry guard for the handlers that open modal dialogs; a second click that arrives
        /// while one runs returns at once.
        /// </summary>
        private bool m_deviceprocessing = false;
        /// <summary>
        /// Filled by LoadFimpProps, passed to the file-import dialogs and saved by SaveProperties.
        /// In OP_ACQUIRE a value supplied beforehand is kept rather than reloaded.
        /// </summary>
        private FileImportProps m_fimpprops;
        /// <summary>
        /// Created by LoadTwainProps when null. DisplayTWAINSources and SelectTWAINSource read
        /// DeviceDriverName from it, so it must exist before they run.
        /// </summary>
        private TWAINProps m_twainprops;
        private BIBarcodeProps m_bibarcodeprops;
        private AbFrBarcodeProps m_abfrbarcodeprops;
        private string errortitle = COA.Globalization.MessageFactory.GetString("DbAcquire_Title", "DbAcquire");
        /// <summary>
        /// Set after any settings dialog, including Cancel inside it, and cleared by cmdSave_Click.
        /// ActionButtonsEnabled enables Save only while it is true.
        /// </summary>
        private bool m_devicesettingsdirty = false;
        /// <summary>
        /// Output folder passed to ImageAcquire when previewing.
        /// </summary>
        private string m_targetfolder = "";
        private string m_sourcename = "";

        /// <summary>
        /// Selects the deferred work for the next timer1 tick. A single field holds it, so if two
        /// events arrive before one tick, only the later mode runs.
        /// </summary>
        enum TimerMode
        {
            TIMER_ONSHOWN,
            TIMER_ONACQUIRETYPESELECTEDINDEXCHANGED,
            TIMER_ONKOFAXCHANNELSELECTEDINDEXCHANGED
        }

        /// <summary>
        /// Written by the Shown and combo handlers just before they enable timer1, and read once by
        /// timer1_Tick.
        /// </summary>
        private TimerMode m_timermode;
        /// <summary>
        /// Once true, DisplayKofaxChannels returns at once, so switching the type away and back
        /// does not add the channels a second time.
        /// </summary>
        private bool m_kofaxchannelsloaded = false;
        /// <summary>
        /// Once true, DisplayTWAINSources returns at once, so switching the type away and back does
        /// not add the devices a second time.
        /// </summary>
        private bool m_twainsourcesloaded = false;
        /// <summary>
        /// Set around code-driven changes to cbKofaxChannel, so its SelectedIndexChanged handler
        /// does not queue a reconnect.
        /// </summary>
        private bool m_oncbkofaxchannelchange = false;
        private OperationTypes m_operationmode;
        /// <summary>
        /// Set only in cmdOK_Click, just before Close. Cancel, Escape and the close box leave it
        /// false.
        /// </summary>
        private bool m_okclicked = false;

        /// <summary>
        /// Folder that Preview passes to ImageAcquire; set it before the dialog is shown.
        /// </summary>
        public string TargetFolder
        {
            get
            {
                return m_targetfolder;
            }
            set
            {
                m_targetfolder = value;
            }
        }

        /// <summary>
        /// Lets the caller see after closing whether any settings dialog was opened and not
        /// followed by Save.
        /// </summary>
        public bool DeviceSettingsDirty
        {
            get
            {
                return m_devicesettingsdirty;
            }
            set
            {
                m_devicesettingsdirty = value;
            }
        }

        /// <summary>
        /// Set this before showing to reuse existing settings. In OP_ACQUIRE a non-null value skips
        /// the reload from DbFileImport.xml, while OP_PROPERTIES reloads into the same object.
        /// </summary>
        public FileImportProps FimpProps
        {
            get
            {
                return m_fimpprops;
            }
            set
            {
                m_fimpprops = value;
            }
        }

        /// <summary>
        /// Same reuse rule as FimpProps, with DbTWAIN.xml. After OK it holds the driver name chosen
        /// in cbTWAINSource.
        /// </summary>
        public TWAINProps TwainProps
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

        /// <summary>
        /// Same reuse rule, with BIBarcodes.xml. The Barcodes dialog receives the field by ref, so
        /// this property may return a different object afterwards.
        /// </summary>
        public BIBarcodeProps BiBarcodeProps
        {
            get
            {
                return m_bibarcodeprops;
            }
            set
            {
               m_bibarcodeprops = value;
            }
        }

        /// <summary>
        /// Same reuse rule, with AbFrBarcodes.xml. The Barcodes dialog receives the field by ref,
        /// so this property may return a different object afterwards.
        /// </summary>
        public AbFrBarcodeProps AbFrBarcodeProps
        {
            get
            {
                return m_abfrbarcodeprops;
            }
            set
            {
                m_abfrbarcodeprops = value;
            }
        }

        /// <summary>
        /// Default file-import folder for a new source; it is ignored when CreateNew is false or
        /// when it is empty.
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
        /// Default post-import folder for a new source; it is ignored when CreateNew is false or
        /// when it is empty.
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
        /// Set this before SetAquisitionDefaults and before showing. It turns on registry defaults,
        /// proposed names and the unconditional duplicate-name check, and it changes how missing
        /// channels and devices are handled.
        /// </summary>
        public bool CreateNew
        {
            get
            {
                return m_createnew;
            }
            set
            {
                m_createnew = value;
            }
        }

        /// <summary>
        /// Forwarded to the device, storage format and preview calls.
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

        /// <summary>
        /// Read this after the dialog closes to tell OK apart from Cancel; both close the form.
        /// </summary>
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

        public string SourceName
        {
            get
            {
                return m_sourcename;
            }
            set
            {
                m_sourcename = value;
            }
        }

        /// <summary>
        /// The object the dialog edits in place. RecordScanSource and ConnectToSource write into
        /// this instance, which is also what cmdOK_Click and the settings dialogs pass to
        /// m_acquire.
        /// </summary>
        public AcqSource AcqSource
        {
            get
            {
                return m_acqsource;
            }
            set
            {
                m_acqsource = value;
            }
        }

        /// <summary>
        /// The helpers called before m_acquire and m_acqsource are assigned touch only controls and
        /// m_operationmode. ControlsVisibility and ControlsLayout stop early because m_loaded is
        /// still false. Any new call that reads the source must come after the assignments.
        /// </summary>
        public frmdbacScanSourceConfig(DbImageAcquire acquire, AcqSource acqsource, OperationTypes operationmode)
        {
            InitializeComponent();

            // Registers the form with the globalization UI factory right after the designer
            // controls exist.
            COA.Globalization.UIFactory.Instance.AddForm(this);

            m_operationmode = operationmode;
            GeneralControlsEnabled(true);
            OperationModeControlsStatus();
            ControlsVisibility();
            ControlsLayout();

            m_acquire = acquire;

            m_acqsource = acqsource;

            // Snapshot used later for the rename check in cmdOK_Click and the channel rule in
            // SelectKofaxChannel.
            m_acqsourceorig = m_acqsource.Copy();
        }

        /// <summary>
        /// Maps the text shown in cbAcquireType to an upper-case internal key. TWAIN and File
        /// Import match their looked-up labels without regard to case, and any other text,
        /// including an empty one, maps to KOFAX. For example, "file import" gives "DBFILEIMPORT".
        /// Callers compare the result with "Kofax".ToUpper() and similar.
        /// </summary>
        private string AquireSourceNameFromSourceDisplayName(string strdisplayname)
        {
            if (strdisplayname.ToUpper() == COA.Globalization.MessageFactory.GetString("DbAcquire_AcquireType_TWAIN", "TWAIN").ToUpper())
            {
                return "DbTWAIN".ToUpper();
            }

            if (strdisplayname.ToUpper() == COA.Globalization.MessageFactory.GetString("DbAcquire_AcquireType_FileImport", "File Import").ToUpper())
            {
                return "DbFileImport".ToUpper();
            }

            return "Kofax".ToUpper();
        }

        /// <summary>
        /// Reverse of the method above, returning the label in upper case; any name other than
        /// DbTWAIN or DbFileImport yields the Kofax label. SelectAcquireType assigns the result to
        /// cbAcquireType.Text, leaving the match against the mixed-case item to the ComboBox.
        /// </summary>
        private string AquireSourceDisplayNameFromSourceName(string strname)
        {
            if (strname.ToUpper() == "DbTWAIN".ToUpper())
            {
                return COA.Globalization.MessageFactory.GetString("DbAcquire_AcquireType_TWAIN", "TWAIN").ToUpper();
            }

            if (strname.ToUpper() == "DbFileImport".ToUpper())
            {
                return COA.Globalization.MessageFactory.GetString("DbAcquire_AcquireType_FileImport", "File Import").ToUpper();
            }

            return COA.Globalization.MessageFactory.GetString("DbAcquire_AcquireType_Kofax", "Kofax").ToUpper();
        }

        /// <summary>
        /// For new sources only, applies the last-used mode and Kofax channel that
        /// SaveConnectionDetails wrote to the registry. It affects the dialog only if called before
        /// the first tick, because OnFormShown reads the type from m_acqsource then.
        /// </summary>
        public void SetAquisitionDefaults()
        {
            string strmode = "";
            string strchannel = "";

            if (!m_createnew)
            {
                return;
            }

            strmode = SyriRia.RegEdit.GetSetting("HKEY_CURRENT_USER\\Software\\Version One\\DbAcquire\\Settings", "AquireMode", "");

            // Kofax and TWAIN are applied only when m_acquire reports them available, and file
            // import is applied without a check. An empty or unknown mode leaves the source's type
            // as it was.
            if(strmode.ToUpper() == "Kofax".ToUpper())
            {
                if(m_acquire.KfxAvailable())
                {
                    m_acqsource.AcquistionType = DbAcqCommon.Types.AcquisitionType.Kofax;
                }
            }
            else if(strmode.ToUpper() == "DbTWAIN".ToUpper())
            {
                if (m_acquire.twnAvailable())
                {
                    m_acqsource.AcquistionType = DbAcqCommon.Types.AcquisitionType.DbTWAIN;
                }
            }
            else if(strmode.ToUpper() == "DbFileImport".ToUpper())
            {
                m_acqsource.AcquistionType = DbAcqCommon.Types.AcquisitionType.DbFileImport;
            }
           
            // The saved channel is applied whatever the mode; an empty value keeps the source's
            // own channel name.
            strchannel = SyriRia.RegEdit.GetSetting("HKEY_CURRENT_USER\\Software\\Version One\\DbAcquire\\Settings", "KofaxChannel", "");

            if(!string.IsNullOrEmpty(strchannel))
            {
                m_acqsource.KofaxChannelName = strchannel;
            }
        }

        /// <summary>
        /// For new sources only, writes the chosen mode using the same strings that
        /// SetAquisitionDefaults compares against, plus the Kofax channel or TWAIN driver name.
        /// This way the next new source starts from these choices.
        /// </summary>
        private void SaveConnectionDetails()
        {
            if (!m_createnew)
            {
                return;
            }

            if (m_acqsource.AcquistionType == DbAcqCommon.Types.AcquisitionType.Kofax)
            {
                SyriRia.RegEdit.SaveSetting("HKEY_CURRENT_USER\\Software\\Version One\\DbAcquire\\Settings", "AquireMode", "Kofax");
                SyriRia.RegEdit.SaveSetting("HKEY_CURRENT_USER\\Software\\Version One\\DbAcquire\\Settings", "KofaxChannel", m_acqsource.KofaxChannelName);
            }

            if (m_acqsource.AcquistionType == DbAcqCommon.Types.AcquisitionType.DbTWAIN)
            {
                SyriRia.RegEdit.SaveSetting("HKEY_CURRENT_USER\\Software\\Version One\\DbAcquire\\Settings", "AquireMode", "DbTWAIN");
                // Reads the driver from m_twainprops, so RecordTWAINDriverName must run first, as
                // it does in cmdOK_Click.
                SyriRia.RegEdit.SaveSetting("HKEY_CURRENT_USER\\Software\\Version One\\DbAcquire\\Settings", "TWAINSource", m_twainprops.DeviceDriverName);
            }

            if (m_acqsource.AcquistionType == DbAcqCommon.Types.AcquisitionType.DbFileImport)
            {
                SyriRia.RegEdit.SaveSetting("HKEY_CURRENT_USER\\Software\\Version One\\DbAcquire\\Settings", "AquireMode", "DbFileImport");
            }
        }

        /// <summary>
        /// Defers the load to a timer tick, so the form paints and is visible before the channel
        /// and device queries run. The designer leaves the timer's Interval at its default.
        /// </summary>
        private void frmdbacScanSourceConfig_Shown(object sender, EventArgs e)
        {
            m_timermode = TimerMode.TIMER_ONSHOWN;
            timer1.Enabled = true;
        }

        /// <summary>
        /// Disabling the timer first makes each arming yield exactly one tick, even when the work
        /// that follows shows message boxes.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            timer1.Enabled = false;

            if (m_timermode == TimerMode.TIMER_ONSHOWN)
            {
                // Suppresses the combo and name handlers while the controls are filled
                // programmatically.
                m_formshowing = true;

                WaitCursorEnabled(true);
                OnFormShown(sender, e);
                WaitCursorEnabled(false);

                m_formshowing = false;
                // m_loaded is set before ControlsVisibility and ControlsLayout, so they place the
                // controls instead of hiding them.
                m_loaded = true;
                ControlsVisibility();
                ControlsLayout();
            }
            else if (m_timermode == TimerMode.TIMER_ONACQUIRETYPESELECTEDINDEXCHANGED)
            {
                WaitCursorEnabled(true);
                OnAcquireTypeSelectedIndexChanged();
                ControlsVisibility();
                ControlsLayout();
                WaitCursorEnabled(false);
            }
            else if (m_timermode == TimerMode.TIMER_ONKOFAXCHANNELSELECTEDINDEXCHANGED)
            {
                WaitCursorEnabled(true);
                OnKofaxChannelSelectedIndexChanged();
                ControlsVisibility();
                ControlsLayout();
                WaitCursorEnabled(false);
            }
        }

        /// <summary>
        /// Proposes a default name for a new source until the user types one. The base text follows
        /// the current type, and for Kofax also m_acqsource.FileImport; it is then followed by
        /// occurrences plus one in parentheses.
        /// </summary>
        private void ApplyNewName()
        {
            int occurences = 0;
            string strproposedname = "";

            if (!m_createnew)
            {
                return;
            }

            if (m_sourcenameisdirty)
            {
                return;
            }

            if (AquireSourceNameFromSourceDisplayName(this.cbAcquireType.Text).ToUpper() == "Kofax".ToUpper())
            {
                if (m_acqsource.FileImport)
                {
                    strproposedname = COA.Globalization.MessageFactory.GetString("DbAcquire_Kofax_FileImport_Source_Default", "Kofax File Import Source");
                }
                else
                {
                    strproposedname = COA.Globalization.MessageFactory.GetString("DbAcquire_Kofax_Scan_Source_Default", "Kofax Scanning Source");
                }
            }
            else if(AquireSourceNameFromSourceDisplayName(this.cbAcquireType.Text).ToUpper() == "DbTWAIN".ToUpper())
            {
                strproposedname = COA.Globalization.MessageFactory.GetString("DbAcquire_TWAIN_Source_Default", "Twain Scanning Source");
            }
            else
            {
                strproposedname = COA.Globalization.MessageFactory.GetString("DbAcquire_FileImport_Source_Default", "File Import Source");
            }

            // If GetAcquisitionSourceOccurences returns 2 for "Twain Scanning Source", the field
            // becomes "Twain Scanning Source(3)", with no space before the parenthesis.
            occurences = m_acquire.GetAcquisitionSourceOccurences(strproposedname);
            // Writing txtName fires TextChanged. Every caller runs with m_formshowing or one of
            // the index-changed flags set, so this write does not set m_sourcenameisdirty.
            txtName.Text = strproposedname + "(" + (occurences + 1) + ")";
            TrySelectActiveControl(txtName);
        }
        /// <summary>
        /// Moves focus on a best-effort basis; any exception from setting ActiveControl is
        /// swallowed.
        /// </summary>
        private void TrySelectActiveControl(Control ctl)
        {
            try
            {
                ActiveControl = ctl;
            }
            catch
            {
            }
        }
        /// <summary>
        /// Runs on the first tick. The order matters: the channel, connection and TWAIN steps all
        /// branch on cbAcquireType.Text, so the types must be loaded and selected first.
        /// </summary>
        private void OnFormShown(object sender, EventArgs e)
        {
            if (m_acqsource == null)
            {
                MessageBox.Show(COA.Globalization.MessageFactory.GetString("DbAcquire_Err_NoSource", "No acquisition source provided."), errortitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                Close();
            }

            // The text boxes are filled before RecordScanSource runs below, which copies them
            // straight back into the source.
            txtName.Text = AcqSource.Name;
            this.txtFileImport.Text = AcqSource.FileImportSource;

            // For a new source, caller-supplied folders override the source's own values.
            if (m_createnew)
            {
                if (!string.IsNullOrEmpty(m_importfolder))
                {
                    this.txtFileImport.Text = m_importfolder;
                }
            }

            this.txtPostImport.Text = AcqSource.PostImportSource;

            if (m_createnew)
            {
                if (!string.IsNullOrEmpty(m_postimportfolder))
                {
                    this.txtPostImport.Text = m_postimportfolder;
                }
            }

            LoadAcquireTypes();
            SelectAcquireType();
            // Copies the selection into the read-only text box that OP_ACQUIRE shows instead of
            // the combo.
            SetControlText(txtAcquireType, this.cbAcquireType.Text);

            DisplayKofaxChannels();
            SetControlText(txtKofaxChannel, this.cbKofaxChannel.Text);
            // Shows "Waiting ..." on the device rows while ConnectToSource runs.
            DeviceControlsStatus(false);
            // Records the selected type and channel into the source before connecting, so
            // ConnectToSource and the props loaders see the combo values.
            RecordScanSource(AcqSource);
            ConnectToSource();

            // Must follow ConnectToSource: its fallback and SelectTWAINSource read m_twainprops,
            // which LoadTwainProps creates there.
            DisplayTWAINSources();
            SetControlText(txtTWAINSource, this.cbTWAINSource.Text);
            DeviceControlsStatus(true);

            ActionButtonsEnabled(true);
            // Runs last, so the proposal sees the final type and the FileImport flag set by
            // ConnectToSource.
            ApplyNewName();
        }

        /// <summary>
        /// Leaves the control unchanged when the text is null or empty, and swallows any exception
        /// from the assignment.
        /// </summary>
        private void SetControlText(Control ctl, string text)
        {
            try
            {
                if (!string.IsNullOrEmpty(text))
                {
                    ctl.Text = text;   
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Fills the channel combo once, and only while the type is Kofax. When the type is
        /// something else the loaded flag stays false, so a later switch to Kofax still fills it.
        /// </summary>
        private void DisplayKofaxChannels()
        {
            string strchannel = "";

            if (m_kofaxchannelsloaded)
            {
                return;
            }

            if (AquireSourceNameFromSourceDisplayName(this.cbAcquireType.Text).ToUpper() == "Kofax".ToUpper())
            {
                if (m_acquire.KfxLoaded())
                {
                    LoadKofaxChannels();
                    SelectKofaxChannel();
                }
                else
                {
                    m_oncbkofaxchannelchange = true;
                    
                    strchannel = m_acqsource.KofaxChannelName;

                    if(string.IsNullOrEmpty(strchannel))
                    {
                        strchannel = unspecified_const;
                    }

                    this.cbKofaxChannel.Items.Add(strchannel);
                    this.cbKofaxChannel.SelectedIndex = 0;
                    m_oncbkofaxchannelchange = false;
                }

                m_kofaxchannelsloaded = true;
            }
        }

        /// <summary>
        /// Fills cbTWAINSource once, and only while the type is TWAIN. Its fallback reads
        /// m_twainprops, so it must run after ConnectToSource has created that object.
        /// </summary>
        private void DisplayTWAINSources()
        {
            string strdevicedriver = "";

            if (m_twainsourcesloaded)
            {
                return;
            }

            if (AquireSourceNameFromSourceDisplayName(this.cbAcquireType.Text).ToUpper() == "DbTWAIN".ToUpper())
            {
                if (m_acquire.twnLoad())
                {
                    LoadTWAINSources();
                    SelectTWAINSource();
                }
                else
                {
                    strdevicedriver = m_twainprops.DeviceDriverName;

                    if(string.IsNullOrEmpty(strdevicedriver))
                    {
                        strdevicedriver = unspecified_const;
                    }

                    this.cbTWAINSource.Items.Add(strdevicedriver);
                    this.cbTWAINSource.SelectedIndex = 0;
                }

                m_twainsourcesloaded = true;
            }
        }

        /// <summary>
        /// Puts scan channels (argument false) first and file-import channels (argument true) after
        /// them in one list, then preselects index 0. It does nothing when Kofax is not available.
        /// </summary>
        private void LoadKofaxChannels()
        {
            List<string> sc;
            List<string> fi;

            if (!m_acquire.KfxAvailable())
            {
                return;
            }

            sc = m_acquire.kfxGetChannels(false);
            fi = m_acquire.kfxGetChannels(true);

            foreach (string channelname in sc)
            {
                this.cbKofaxChannel.Items.Add(channelname);
            }

            foreach (string channelname in fi)
            {
                this.cbKofaxChannel.Items.Add(channelname);
            }

            if (this.cbKofaxChannel.Items.Count > 0)
            {
                this.cbKofaxChannel.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Picks a channel in this order. First, the source's saved name if the list has it,
        /// ignoring case. Next, for an existing channel-type source, the saved name is added as an extra item.
        /// Last, for a new source, the first scan channel, else the first file-import channel. Each
        /// programmatic Text change is wrapped in m_oncbkofaxchannelchange so it does not queue a
        /// reconnect.
        /// </summary>
        private void SelectKofaxChannel()
        {
            int i = 0;
            bool matchfound = false;
            string defaultchannel = "";
            string reguitxt = "";

            if (AquireSourceNameFromSourceDisplayName(this.cbAcquireType.Text).ToUpper() != "Kofax".ToUpper())
            {
                return;
            }

            // With no channels at all, the user is warned and the saved channel (or the
            // placeholder) is offered as the only choice, so RecordScanSource still has text to
            // record.
            if (cbKofaxChannel.Items.Count == 0)
            {
                MessageBox.Show(COA.Globalization.MessageFactory.GetString("DbAcquire_Err_NoKofaxChannels", "No Kofax channels could be found."), errortitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                reguitxt = m_acqsource.KofaxChannelName;

                if(string.IsNullOrEmpty(reguitxt))
                {
                    reguitxt = unspecified_const;
                }

                m_oncbkofaxchannelchange = true;
                this.cbKofaxChannel.Items.Add(reguitxt);

                try
                {
                    this.cbKofaxChannel.Text = reguitxt;
                }
                catch
                {
                }

                m_oncbkofaxchannelchange = false;
                return;
            }

            // Compares in upper case, so a saved name that differs from a listed channel only by
            // case still counts as found.
            for (i = 0; i < cbKofaxChannel.Items.Count; i++)
            {
                if (m_acqsource.KofaxChannelName.ToUpper() == cbKofaxChannel.Items[i].ToString().ToUpper())
                {
                    matchfound = true;
                    defaultchannel = cbKofaxChannel.Items[i].ToString();
                    break;
                }
            }

            if (matchfound)
            {
                m_oncbkofaxchannelchange = true;

                try
                {
                    cbKofaxChannel.Text = m_acqsource.KofaxChannelName;
                }
                catch
                {
                }

                m_oncbkofaxchannelchange = false;
                return;
            }

            // An existing channel-type source whose channel is not listed keeps its saved name as
            // an extra item instead of being moved to another channel. An empty saved name shows
            // as the placeholder.
            if (!m_createnew && m_acqsourceorig.AcquistionType == DbAcqCommon.Types.AcquisitionType.Kofax)
            {
                string strchannel = "";
                if (!string.IsNullOrEmpty(m_acqsource.KofaxChannelName))
                {
                    strchannel = m_acqsource.KofaxChannelName;
                }
                else
                {
                    strchannel = unspecified_const;
                }

                m_oncbkofaxchannelchange = true;
                this.cbKofaxChannel.Items.Add(strchannel);

                try
                {
                    this.cbKofaxChannel.Text = strchannel;
                }
                catch
                {
                }

                m_oncbkofaxchannelchange = false;
                return;
            }

            defaultchannel = m_acquire.kfxGetFirstScanChannel();

            if (string.IsNullOrEmpty(defaultchannel))
            {
                defaultchannel = m_acquire.kfxGetFirstFileImportChannel();
            }

            // If the component reports neither a scan nor a file-import channel, the selection
            // stays at index 0 as set by LoadKofaxChannels.
            if (!string.IsNullOrEmpty(defaultchannel))
            {
                m_oncbkofaxchannelchange = true;

                try
                {
                    cbKofaxChannel.Text = defaultchannel;
                }
                catch
                {
                }

                m_oncbkofaxchannelchange = false;
            }
        }

        /// <summary>
        /// Searches the channel combo items without regard to case; it returns false when the combo
        /// is empty.
        /// </summary>
        private bool isKofaxChannelAvailable(string name)
        {
            for (int i = 0; i < cbKofaxChannel.Items.Count; i++)
            {
                if (cbKofaxChannel.Items[i].ToString().ToUpper() == name.ToUpper())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Searches the TWAIN combo items without regard to case; it returns false when the combo
        /// is empty.
        /// </summary>
        private bool isTWAINSourceAvailable(string name)
        {
            for(int i = 0; i < cbTWAINSource.Items.Count; i++)
            {
                if(cbTWAINSource.Items[i].ToString().ToUpper() == name.ToUpper())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Fills cbTWAINSource from twnGetSources. On a load failure, a failed query or zero
        /// devices, the combo is left empty, and SelectTWAINSource then treats that count as "no
        /// drivers".
        /// </summary>
        private void LoadTWAINSources()
        {
            ArrayList devices = new ArrayList();
            bool success = false;

            if (!m_acquire.twnLoad())
            {
                return;
            }

            success = m_acquire.twnGetSources(devices);

            if (!success)
            {
                return;
            }

            if(devices.Count == 0)
            {
                return;
            }

            // The foreach casts each ArrayList entry to string, so a non-string entry would throw
            // here.
            foreach(string device in devices)
            {
                this.cbTWAINSource.Items.Add(device);
            }
        }

        /// <summary>
        /// Chooses the TWAIN device to show, and only for the TWAIN type. The saved driver is
        /// matched exactly and with case, unlike the Kofax channel search. A missing driver on an
        /// existing source is warned about and kept as an extra item. A new source with no match
        /// takes the driver's default source.
        /// </summary>
        private void SelectTWAINSource()
        {
            int i = 0;
            bool matchfound = false;
            string userselection = "";
            string reguitxt = "";
            string defaultsource = "";

            if (AquireSourceNameFromSourceDisplayName(this.cbAcquireType.Text).ToUpper() != "DbTWAIN".ToUpper())
            {
                return;
            }

            if (cbTWAINSource.Items.Count == 0)
            {
                MessageBox.Show(COA.Globalization.MessageFactory.GetString("DbAcquire_Err_NoTWAINDrivers", "No TWAIN drivers could be found on system."), errortitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                // A new source with no drivers gets the registry or saved driver (or the
                // placeholder) and stops. An existing source with no drivers falls through to the
                // loop, finds nothing and is handled by the branch for existing sources.
                if (m_createnew)
                {
                    reguitxt = m_twainprops.DeviceDriverName;
                    if (string.IsNullOrEmpty(reguitxt))
                    {
                        reguitxt = unspecified_const;
                    }

                    this.cbTWAINSource.Items.Add(reguitxt);

                    try
                    {
                        this.cbTWAINSource.Text = reguitxt;
                    }
                    catch
                    {
                    }

					return;
                }
            }

            for (i = 0; i < cbTWAINSource.Items.Count; i++)
            {
                userselection = cbTWAINSource.Items[i].ToString();
                // Exact, case-sensitive comparison: "Scanner A" does not match "scanner a".
                if (userselection == m_twainprops.DeviceDriverName)
                {
                    matchfound = true;
                    break;
                }
            }

            if (matchfound)
            {
                try
                {
                    cbTWAINSource.Text = m_twainprops.DeviceDriverName;
                }
                catch
                {
                }
            }
            else if(!m_createnew)
            {
                if (!string.IsNullOrEmpty(m_twainprops.DeviceDriverName))
                {
                    MessageBox.Show(COA.Globalization.MessageFactory.GetString("DbAcquire_Err_TWAINSourceNotFound", "TWAIN source not available on system."), errortitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    reguitxt = m_twainprops.DeviceDriverName;
                }
                else
                {
                    MessageBox.Show(COA.Globalization.MessageFactory.GetString("DbAcquire_Err_TWAINSourceUnspecified", "TWAIN source is unspecified."), errortitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                    reguitxt = unspecified_const;
                }

                if (!string.IsNullOrEmpty(reguitxt))
                {
                    this.cbTWAINSource.Items.Add(reguitxt);

                    try
                    {
                        this.cbTWAINSource.Text = reguitxt;
                    }
                    catch
                    {
                    }
                }
            }
            else
            {
                // For a new source with no saved match, twnGetDefaultSource supplies the name; an
                // empty result leaves the combo unselected.
                m_acquire.twnGetDefaultSource(ref defaultsource);
                if (!string.IsNullOrEmpty(defaultsource))
                {
                    try
                    {
                        this.cbTWAINSource.Text = defaultsource;
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// File Import is always listed first; Kofax and TWAIN are listed only when m_acquire
        /// reports them available. A source whose saved type is not available still gets its label
        /// appended, so an existing Kofax source on a machine without Kofax shows File Import and
        /// Kofax.
        /// </summary>
        private void LoadAcquireTypes()
        {
            this.cbAcquireType.Items.Add(COA.Globalization.MessageFactory.GetString("DbAcquire_AcquireType_FileImport", "File Import"));

            if (m_acquire.KfxAvailable())
            {
                this.cbAcquireType.Items.Add(COA.Globalization.MessageFactory.GetString("DbAcquire_AcquireType_Kofax", "Kofax"));
            }

            if (m_acquire.twnAvailable())
            {
                this.cbAcquireType.Items.Add(COA.Globalization.MessageFactory.GetString("DbAcquire_AcquireType_TWAIN", "TWAIN"));
            }

            if (!IsAcquisitionAvailable(m_acqsource.AcquistionType))
            {
                if (m_acqsource.AcquistionType == DbAcqCommon.Types.AcquisitionType.Kofax)
                {
                    this.cbAcquireType.Items.Add(COA.Globalization.MessageFactory.GetString("DbAcquire_AcquireType_Kofax", "Kofax"));
                }

                if (m_acqsource.AcquistionType == DbAcqCommon.Types.AcquisitionType.DbTWAIN)
                {
                    this.cbAcquireType.Items.Add(COA.Globalization.MessageFactory.GetString("DbAcquire_AcquireType_TWAIN", "TWAIN"));
                }

                if (m_acqsource.AcquistionType == DbAcqCommon.Types.AcquisitionType.DbFileImport)
                {
                    this.cbAcquireType.Items.Add(COA.Globalization.MessageFactory.GetString("DbAcquire_AcquireType_FileImport", "File Import"));
                }
            }

            // Preselects File Import. During the first tick m_formshowing swallows the resulting
            // change event, and SelectAcquireType then picks the source's real type.
            this.cbAcquireType.SelectedIndex = 0;
        }

        /// <summary>
        /// Maps each combo label back through AquireSourceNameFromSourceDisplayName and reports
        /// whether one matches the given type; it returns false when the combo is empty.
        /// </summary>
        private bool IsAcquisitionAvailable(DbAcqCommon.Types.AcquisitionType acqtype)
        {
            for(int i = 0; i < this.cbAcquireType.Items.Count; i++)
            {
                if (acqtype == DbAcqCommon.Types.AcquisitionType.Kofax)
                {
                    if (AquireSourceNameFromSourceDisplayName(cbAcquireType.Items[i].ToString()).ToUpper() == "Kofax".ToUpper())
                    {
                        return true;
                    }
                }

                if (acqtype == DbAcqCommon.Types.AcquisitionType.DbTWAIN)
                {
                    if (AquireSourceNameFromSourceDisplayName(cbAcquireType.Items[i].ToString()).ToUpper() == "DbTWAIN".ToUpper())
                    {
                        return true;
                    }
                }

                if (acqtype == DbAcqCommon.Types.AcquisitionType.DbFileImport)
                {
                    if (AquireSourceNameFromSourceDisplayName(cbAcquireType.Items[i].ToString()).ToUpper() == "DbFileImport".ToUpper())
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Compares the upper-cased key with each mapped label, so "DbTWAIN" matches the item
        /// "TWAIN".
        /// </summary>
        private bool IsAcquisitionAvailable(string acqtype)
        {
            for(int i = 0; i < this.cbAcquireType.Items.Count; i++)
            {
                if(acqtype.ToUpper() == AquireSourceNameFromSourceDisplayName(cbAcquireType.Items[i].ToString()).ToUpper())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Converts the source's type into its internal key, then into a label, and selects it. Any
        /// type other than Kofax or DbTWAIN selects File Import, and a failure is logged rather
        /// than shown.
        /// </summary>
        private void SelectAcquireType()
        {
            string strdefaultname = "";

            if (m_acqsource.AcquistionType == DbAcqCommon.Types.AcquisitionType.Kofax)
            {
                strdefaultname = "Kofax";
            }
            else if(m_acqsource.AcquistionType == DbAcqCommon.Types.AcquisitionType.DbTWAIN)
            {
                strdefaultname = "DbTWAIN";
            }
            else
            {
                strdefaultname = "DbFileImport";
            }

            try
            {
                cbAcquireType.Text = AquireSourceDisplayNameFromSourceName(strdefaultname);
            }
            catch(Exception ex)
            {
                DbAcqCommon.Globals.LogErrorMessage(ex.ToString());
            }
        }

        /// <summary>
        /// Same best-effort focus move as TrySelectActiveControl, used by the OK validation paths.
        /// </summary>
        private void SelectControl(Control ctl)
        {
            try
            {
                ActiveControl = ctl;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Validates and commits. The name is trimmed of spaces only (not tabs) and written back.
        /// An empty name, or one already used by another source, sets the error marker and keeps
        /// the dialog open.
        /// </summary>
        private void cmdOK_Click(object sender, EventArgs e)
        {
            string strname = "";

            strname = txtName.Text.Trim(' ');
            txtName.Text = strname;

            if (string.IsNullOrEmpty(strname))
            {
                errorProvider1.SetError(this.txtName, COA.Globalization.MessageFactory.GetString("DbAcquire_Err_InvalidSource", "You must enter a valid source name."));
                SelectControl(this.txtName);
                return;
            }

            // A new source is always checked for duplicates. An existing source is checked only
            // when the name changed other than by case, so renaming "Scan" to "SCAN" skips the
            // lookup.
            if (m_createnew)
            {
                if (m_acquire.FindAcquisitionSource(strname) != null)
                {
                    errorProvider1.SetError(this.txtName, COA.Globalization.MessageFactory.GetString("DbAcquire_Err_SourceExists", "Source already exists with this name."));
                    SelectControl(this.txtName);
                    return;
                }
            }
            else
            {
                if (strname.ToUpper() != m_acqsourceorig.Name.ToUpper())
                {
                    if (m_acquire.FindAcquisitionSource(strname) != null)
                    {
                        errorProvider1.SetError(this.txtName, COA.Globalization.MessageFactory.GetString("DbAcquire_Err_SourceExists", "Source already exists with this name."));
                        SelectControl(this.txtName);
                        return;
                    }
                }
            }

            // The order matters: RecordScanSource fixes the type and channel,
            // RecordTWAINDriverName fills m_twainprops, and SaveConnectionDetails reads both.
            RecordScanSource(AcqSource);

            RecordTWAINDriverName(this.AcqSource);

            SaveConnectionDetails();

            // Saves only in OP_PROPERTIES. A failed save shows a message, but the dialog still
            // closes with OKClicked set.
            if (SaveChangesRequired())
            {
                if (!m_acquire.SaveProperties(m_acqsource, m_twainprops, m_fimpprops, m_bibarcodeprops, m_abfrbarcodeprops))
                {
                    MessageBox.Show(COA.Globalization.MessageFactory.GetString("DbAcquire_Err_FailedToSaveSource", "Failed to save source properties, check sources folder availability/permissions."), errortitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }

            m_okclicked = true;

            // Close ends the modal dialog without disposing the form. OK and Cancel both close, and
            // OKClicked is what tells them apart.
            Close();
        }

        /// <summary>
        /// True in OP_PROPERTIES and false in OP_ACQUIRE; forwarded to the Kofax device, storage
        /// format, barcode and image-processing dialogs.
        /// </summary>
        private bool LoadSettingsRequired()
        {
            bool bload = true; //means uses will have their previously acquired settings displayed

            if (m_operationmode == OperationTypes.OP_ACQUIRE)
            {
                bload = false;
            }

            return bload;
        }

        /// <summary>
        /// True in OP_PROPERTIES and false in OP_ACQUIRE. It gates SaveProperties on OK and is
        /// forwarded to every settings dialog.
        /// </summary>
        private bool SaveChangesRequired()
        {
            bool bsave = true; //means the operation will lead to changes being made to an existing source

            if (m_operationmode == OperationTypes.OP_ACQUIRE)
            {
                bsave = false;
            }

            return bsave;
        }

        /// <summary>
        /// Loads the props for the type shown in cbAcquireType. Barcode props are loaded first for
        /// every type.
        /// </summary>
        private void ConnectToSource()
        {
            LoadSepModuleBarcodeProps();

            if (AquireSourceNameFromSourceDisplayName(this.cbAcquireType.Text).ToUpper() == "Kofax".ToUpper())
            {
                // For Kofax, nothing further happens unless Kofax is available and
                // kfxConnectToChannel returns a positive value. FileImport is not changed on this
                // path.
                if (m_acquire.KfxAvailable())
                {
                    if (m_acquire.kfxConnectToChannel(AcqSource) <= 0)
                    {
                        return;
                    }
                    LoadKofaxProps();
                }
            }
            else if (AquireSourceNameFromSourceDisplayName(this.cbAcquireType.Text).ToUpper() == "DbTWAIN".ToUpper())
            {
                // TWAIN and file import set FileImport explicitly. ControlsVisibility,
                // ControlsLayout and ApplyNewName read that flag.
                LoadTwainProps();
                m_acqsource.FileImport = false;
            }
            else
            {
                LoadFimpProps();
                m_acqsource.FileImport = true;
            }
        }

        /// <summary>
        /// In OP_ACQUIRE no Kofax settings are reloaded, so whatever m_acqsource already holds is
        /// used.
        /// </summary>
        private void LoadKofaxProps()
        {
            //we only execute on loaded settings
            if (m_operationmode == OperationTypes.OP_PROPERTIES)
            {
                m_acquire.kfxLoadSettings(m_acqsource);
            }
        }

        /// <summary>
        /// Only one barcode props object is loaded, chosen by AbFrEnabled; the other stays as it
        /// was.
        /// </summary>
        private void LoadSepModuleBarcodeProps()
        {
            if (m_acquire.AbFrEnabled())
            {
                LoadAbFrBarcodeProps();
            }
            else
            {
                LoadBiBarcodeProps();
            }
        }

        /// <summary>
        /// The file name is m_acqsource.Folder followed directly by the file name, so Folder must
        /// end with a path separator. For example, "C:\\Sources\\A\\" gives
        /// "C:\\Sources\\A\\AbFrBarcodes.xml".
        /// </summary>
        private void LoadAbFrBarcodeProps()
        {
            string strerror = "";
            string filename = m_acqsource.Folder + "AbFrBarcodes.xml";

            // OP_PROPERTIES always reloads, into the existing object if there is one. OP_ACQUIRE
            // loads only when no object was supplied.
            if (m_operationmode == OperationTypes.OP_PROPERTIES
                || m_abfrbarcodeprops == null)
            {
                if (m_abfrbarcodeprops == null)
                {
                    m_abfrbarcodeprops = new AbFrBarcodeProps();
                }

                m_abfrbarcodeprops.LoadXML(filename, ref strerror);
            }
        }

        /// <summary>
        /// Same pattern as LoadAbFrBarcodeProps, reading BIBarcodes.xml from the source folder.
        /// </summary>
        private void LoadBiBarcodeProps()
        {
            string strerror = "";
            string filename = m_acqsource.Folder + "BIBarcodes.xml";

            if (m_operationmode == OperationTypes.OP_PROPERTIES
                || m_bibarcodeprops == null)
            {
                if (m_bibarcodeprops == null)
                {
                    m_bibarcodeprops = new BIBarcodeProps();
                }

                m_bibarcodeprops.LoadXML(filename, ref strerror);
            }
        }

        /// <summary>
        /// Same pattern, reading DbFileImport.xml from the source folder.
        /// </summary>
        private void LoadFimpProps()
        {
            string strerror = "";
            string filename = m_acqsource.Folder + "DbFileImport.xml";

            if(m_operationmode == OperationTypes.OP_PROPERTIES
                || m_fimpprops == null)
            {
                if (m_fimpprops == null)
                {
                    m_fimpprops = new FileImportProps();
                }

                m_fimpprops.LoadXML(filename, ref strerror);
            }
        }

        /// <summary>
        /// Same pattern, reading DbTWAIN.xml. A freshly created object for a new source first takes
        /// the last-used driver from the registry; LoadXML then runs on top of it.
        /// </summary>
        private void LoadTwainProps()
        {
            string strerror = "";
            string filename = m_acqsource.Folder + "DbTWAIN.xml";
            string devicedrivername = "";

            if(m_operationmode == OperationTypes.OP_PROPERTIES
                || m_twainprops == null)
            {
                if (m_twainprops == null)
                {
                    m_twainprops = new TWAINProps();

                    if (m_createnew)
                    {
                        devicedrivername = SyriRia.RegEdit.GetSetting("HKEY_CURRENT_USER\\Software\\Version One\\DbAcquire\\Settings", "TWAINSource", "");
                        if (!string.IsNullOrEmpty(devicedrivername))
                        {
                            m_twainprops.DeviceDriverName = devicedrivername;
                        }
                    }
                }

                m_twainprops.LoadXML(filename, ref strerror);
            }
        }

        /// <summary>
        /// Copies the combo choice into m_twainprops, and only for the TWAIN type. An empty
        /// selection or the placeholder leaves the existing driver name in place.
        /// </summary>
        private void RecordTWAINDriverName(AcqSource acqsource)
        {
            if (AquireSourceNameFromSourceDisplayName(this.cbAcquireType.Text).ToUpper() == "DbTWAIN".ToUpper())
            {
                if (!string.IsNullOrEmpty(this.cbTWAINSource.Text))
                {
                    if (this.cbTWAINSource.Text.ToUpper() != unspecified_const.ToUpper())
                    {
                        m_twainprops.DeviceDriverName = this.cbTWAINSource.Text;
                    }
                }
            }
        }

        /// <summary>
        /// Copies the name, both folders, the type and the channel from the controls into the
        /// source. The channel is cleared first, so a non-Kofax type always stores an empty channel
        /// name. FileImport is not touched here.
        /// </summary>
        private void RecordScanSource(AcqSource acqsource)
        {
            acqsource.Name = txtName.Text;

            acqsource.FileImportSource = txtFileImport.Text;

            acqsource.PostImportSource = txtPostImport.Text;

            acqsource.KofaxChannelName = "";

            if (AquireSourceNameFromSourceDisplayName(this.cbAcquireType.Text).ToUpper() == "Kofax".ToUpper())
            {
                acqsource.AcquistionType = DbAcqCommon.Types.AcquisitionType.Kofax;
                acqsource.KofaxChannelName = cbKofaxChannel.Text;
            }
            else if (AquireSourceNameFromSourceDisplayName(this.cbAcquireType.Text).ToUpper() == "DbTWAIN".ToUpper())
            {
                acqsource.AcquistionType = DbAcqCommon.Types.AcquisitionType.DbTWAIN;
            }
            else
            {
                acqsource.AcquistionType = DbAcqCommon.Types.AcquisitionType.DbFileImport;
            }
        }

        /// <summary>
        /// Closes without recording anything; OKClicked stays false and the designer gives this
        /// button DialogResult Cancel.
        /// </summary>
        private void cmdCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// This guard, disable, dialog, mark dirty and restore pattern repeats for each settings
        /// button. Dirty is set even if the user cancels inside the dialog. PostModalActionControls
        /// re-reads the status, so the labels reflect the new settings.
        /// </summary>
        private void btnDeviceProperties_Click(object sender, EventArgs e)
        {
            if (m_deviceprocessing)
            {
                return;
            }

            m_deviceprocessing = true;

            PreModalActionControls();

            DeviceProperties();
            m_devicesettingsdirty = true;

            PostModalActionControls();

            m_deviceprocessing = false;
        }

        /// <summary>
        /// Records the controls first, so the dialog gets the current type, channel and driver.
        /// Kofax reconnects each time and gives up when kfxConnectToChannel returns zero or less.
        /// </summary>
        private void DeviceProperties()
        {
            int connectionstatus = 0;

            RecordScanSource(m_acqsource);
            RecordTWAINDriverName(m_acqsource);

            if (m_acqsource.AcquistionType == DbAcqCommon.Types.AcquisitionType.Kofax)
            {
                connectionstatus = m_acquire.kfxConnectToChannel(m_acqsource);

                if (connectionstatus <= 0)
                {
                    return;
                }

                m_acquire.kfxDeviceSettings(m_acqsource, m_colorpermitted, LoadSettingsRequired(), SaveChangesRequired());
            }
            else if (m_acqsource.AcquistionType == DbAcqCommon.Types.AcquisitionType.DbTWAIN)
            {
                m_acquire.twnDeviceSettings(m_acqsource, m_twainprops, m_colorpermitted, SaveChangesRequired());
            }
            else // file import
            {
                m_acquire.fimpDeviceSettings(m_acqsource, m_fimpprops, m_colorpermitted, SaveChangesRequired());
            }
        }

        /// <summary>
        /// Before m_loaded everything is hidden. Afterwards the rows follow
        /// m_acqsource.AcquistionType rather than the combo, so RecordScanSource must have run
        /// first. OP_ACQUIRE swaps the type and channel combos for their read-only text boxes and
        /// adds Save and Preview.
        /// </summary>
        private void ControlsVisibility()
        {
            if (!m_loaded)
            {
                cmdOK.Visible = false;
                cmdCancel.Visible = false;
                cmdSave.Visible = false;
                cmdPreview.Visible = false;
                lblSourceName.Visible = false;
                txtName.Visible = false;
                lblAcquireType.Visible = false;
                cbAcquireType.Visible = false;
                btnDeviceProperties.Visible = false;
                lblDeviceProperties.Visible = false;
                btnBarcodes.Visible = false;
                lblBarcodes.Visible = false;
                btnStorageFormat.Visible = false;
                lblStorageFormat.Visible = false;
                btnAdvanced.Visible = false;
                lblFileImport.Visible = false;
                txtFileImport.Visible = false;
                btnBrowse.Visible = false;
                lblPostImport.Visible = false;
                txtPostImport.Visible = false;
                btnPostImportBrowse.Visible = false;
                AdvancedControlVisisible(false);
                cbKofaxChannel.Visible = false;
                lblKofaxChannel.Visible = false;
                cbTWAINSource.Visible = false;
                lblTWAINSource.Visible = false;
                txtAcquireType.Visible = false;
                txtKofaxChannel.Visible = false;
                txtTWAINSource.Visible = false;

                return;
            }

            cmdOK.Visible = true;
            cmdCancel.Visible = true;

            if (m_operationmode == OperationTypes.OP_ACQUIRE)
            {
                cmdSave.Visible = true;
                cmdPreview.Visible = true;
            }

            lblSourceName.Visible = true;
            txtName.Visible = true;
            lblAcquireType.Visible = true;

            cbAcquireType.Visible = true;
            if (m_operationmode == OperationTypes.OP_ACQUIRE)
            {
                cbAcquireType.Visible = false;
            }

            txtAcquireType.Visible = false;
            if (m_operationmode == OperationTypes.OP_ACQUIRE)
            {
                txtAcquireType.Visible = true;
            }

            btnDeviceProperties.Visible = true;
            lblDeviceProperties.Visible = true;
            btnBarcodes.Visible = true;
            lblBarcodes.Visible = true;
            

            // For Kofax the folder rows and browse buttons appear only in OP_PROPERTIES, and only
            // when the connected channel is a file-import channel.
            if (m_acqsource.AcquistionType == DbAcqCommon.Types.AcquisitionType.Kofax)
            {
                btnAdvanced.Visible = true;
                AdvancedControlVisisible(m_advexpanded);
                if (m_operationmode == OperationTypes.OP_PROPERTIES)
                {
                    lblFileImport.Visible = m_acqsource.FileImport;
                    txtFileImport.Visible = m_acqsource.FileImport;
                    lblPostImport.Visible = m_acqsource.FileImport;
                    txtPostImport.Visible = m_acqsource.FileImport;
                }

                //only props operation has labels present for file import directory control
                //post import directory, only in the props operation mode will there be controls to change these values
                if (m_operationmode == OperationTypes.OP_PROPERTIES)
                {
                    btnBrowse.Visible = m_acqsource.FileImport;
                }

                //only props operation has labels present for post import directory control
                if (m_operationmode == OperationTypes.OP_PROPERTIES)
                {
                    btnPostImportBrowse.Visible = m_acqsource.FileImport;
                }

                cbKofaxChannel.Visible = m_operationmode == OperationTypes.OP_PROPERTIES;
                txtKofaxChannel.Visible = m_operationmode == OperationTypes.OP_ACQUIRE;
                lblKofaxChannel.Visible = true;
                cbTWAINSource.Visible = false;
                lblTWAINSource.Visible = false;
            }
            else if (m_acqsource.AcquistionType == DbAcqCommon.Types.AcquisitionType.DbTWAIN)
            {
                //dont show exotic options for twain
                AdvancedControlVisisible(false);
                btnAdvanced.Visible = false;
                lblFileImport.Visible = false;
                txtFileImport.Visible = false;
                btnBrowse.Visible = false;
                lblPostImport.Visible = false;
                txtPostImport.Visible = false;
                btnPostImportBrowse.Visible = false;

                cbKofaxChannel.Visible = false;
                lblKofaxChannel.Visible = false;
                cbTWAINSource.Visible = m_operationmode == OperationTypes.OP_PROPERTIES;
                txtTWAINSource.Visible = m_operationmode == OperationTypes.OP_ACQUIRE;
                lblTWAINSource.Visible = true;
            }
            else 
            {
                AdvancedControlVisisible(false);
                btnAdvanced.Visible = false;

                //file import directory and post import should be displayed only in props operation mode
                if (m_operationmode == OperationTypes.OP_PROPERTIES)
                {
                    lblFileImport.Visible = true;
                    txtFileImport.Visible = true;
                    lblPostImport.Visible = true;
                    txtPostImport.Visible = true;
                }

                //only props operation will display buttons for editting file import directory and post import directory
                if (m_operationmode == OperationTypes.OP_PROPERTIES)
                {
                    btnBrowse.Visible = true;
                }

                //only props operation will display buttons for editting the post import directory
                if (m_operationmode == OperationTypes.OP_PROPERTIES)
                {
                    btnPostImportBrowse.Visible = true;
                }

                //never show the kofax and twain description and combobox for file import only option in both operation modes
                cbKofaxChannel.Visible = false;
                lblKofaxChannel.Visible = false;
                cbTWAINSource.Visible = false;
                lblTWAINSource.Visible = false;
            }
        }

        /// <summary>
        /// Save needs both the enabled argument and m_devicesettingsdirty. After a Deskew dialog,
        /// for example, dirty is true and Save becomes enabled; after Save it is false again.
        /// </summary>
        private void ActionButtonsEnabled(bool enabled)
        {
            cmdSave.Enabled = enabled && m_devicesettingsdirty;
            cmdOK.Enabled = enabled;
            cmdCancel.Enabled = enabled;
            cmdPreview.Enabled = enabled;
        }

        /// <summary>
        /// The read-only text boxes copy their combo's Enabled state. The post-import field and its
        /// browse button are not included here.
        /// </summary>
        private void GeneralControlsEnabled(bool enabled)
        {
            txtName.Enabled = enabled;
            btnBrowse.Enabled = enabled;
            txtFileImport.Enabled = enabled;
            btnAdvanced.Enabled = enabled;
            cbAcquireType.Enabled = enabled;
            cbKofaxChannel.Enabled = enabled;
            cbTWAINSource.Enabled = enabled;
            txtAcquireType.Enabled = cbAcquireType.Enabled;
            txtKofaxChannel.Enabled = cbKofaxChannel.Enabled;
            txtTWAINSource.Enabled = cbTWAINSource.Enabled;
        }

        /// <summary>
        /// Changes the title, makes the name and import folder read-only and relabels OK, in
        /// OP_ACQUIRE only; OP_PROPERTIES keeps the designer text.
        /// </summary>
        private void OperationModeControlsStatus()
        {
            if (m_operationmode == OperationTypes.OP_ACQUIRE)
            {
                this.Text = "Acquire Images";

                txtName.ReadOnly = true;
                txtFileImport.ReadOnly = true;
                cmdOK.Text = "Scan";
            }
        }

        /// <summary>
        /// Stacks the visible rows in one column from (27, 21) and sizes the form to fit, after
        /// ControlsVisibility, because it reads Visible. With designer sizes (text box 20 high,
        /// combo 21, buttons 23) and a TWAIN source, the type combo sits at Top 51, the selector at
        /// 102, Device Properties at 153 and Barcodes at 184.
        /// </summary>
        private void ControlsLayout()
        {
            int anchorx = 27;
            int anchory = 21;
            int dtop = 0;

            if (!m_loaded)
            {
                return;
            }

            //name
            txtName.Left = anchorx;
            txtName.Top = anchory;
            lblSourceName.Left = txtName.Left - 4;
            lblSourceName.Top = txtName.Top - lblSourceName.Height - 4;

            //acquisition type
            cbAcquireType.Left = txtName.Left + txtName.Width - cbAcquireType.Width;
            cbAcquireType.Top = txtName.Top + 30;
            txtAcquireType.Left = cbAcquireType.Left;
            txtAcquireType.Top = cbAcquireType.Top;
            txtAcquireType.Width = cbAcquireType.Width;
            txtAcquireType.Height = cbAcquireType.Height;
            lblAcquireType.Left = cbAcquireType.Left - lblAcquireType.Width - 30;
            lblAcquireType.Top = cbAcquireType.Top + (cbAcquireType.Height / 2) - (lblAcquireType.Height / 2);
            btnAdvanced.Top = cbAcquireType.Top + (cbAcquireType.Height / 2) - (btnAdvanced.Height / 2);
            btnAdvanced.Left = txtName.Left;

            //file import directory
            txtFileImport.Left = txtName.Left;
            txtFileImport.Top = cbAcquireType.Top + cbAcquireType.Height + 35;
            lblFileImport.Left = txtFileImport.Left - 4;
            lblFileImport.Top = txtFileImport.Top - lblFileImport.Height - 4;
            btnBrowse.Top = txtFileImport.Top + (txtFileImport.Height / 2) - (btnBrowse.Height / 2);
            btnBrowse.Left = txtFileImport.Left + txtFileImport.Width + 4;
            dtop = txtFileImport.Top + txtFileImport.Height;

            //post import directory
            if (txtPostImport.Visible)
            {
                txtPostImport.Width = txtFileImport.Width;
                txtPostImport.Left = txtName.Left;
                txtPostImport.Top = txtFileImport.Top + txtFileImport.Height + 25;
                lblPostImport.Left = txtPostImport.Left - 4;
                lblPostImport.Top = txtPostImport.Top - lblPostImport.Height - 4;
                btnPostImportBrowse.Top = txtPostImport.Top + (txtPostImport.Height / 2) - (btnPostImportBrowse.Height / 2);
                btnPostImportBrowse.Left = txtPostImport.Left + txtPostImport.Width + 4;

                dtop = txtPostImport.Top + txtPostImport.Height;
            }

            // A Kofax file-import channel in OP_PROPERTIES is placed below the folder rows; every
            // other case puts the channel and TWAIN row 30 below the type combo.
            if (m_acqsource.FileImport && m_operationmode == OperationTypes.OP_PROPERTIES)
            {
                cbKofaxChannel.Top = dtop + 30;
            }
            else
            {
                cbKofaxChannel.Top = cbAcquireType.Top + cbAcquireType.Height + 30;
            }

            cbKofaxChannel.Left = txtName.Left;
            txtKofaxChannel.Left = cbKofaxChannel.Left;
            txtKofaxChannel.Top = cbKofaxChannel.Top;
            txtKofaxChannel.Width = cbKofaxChannel.Width;
            txtKofaxChannel.Height = cbKofaxChannel.Height;
            lblKofaxChannel.Left = cbKofaxChannel.Left - 4;
            lblKofaxChannel.Top = cbKofaxChannel.Top - lblKofaxChannel.Height - 4;

            cbTWAINSource.Left = cbKofaxChannel.Left;
            cbTWAINSource.Top = cbKofaxChannel.Top;
            txtTWAINSource.Left = cbTWAINSource.Left;
            txtTWAINSource.Top = cbTWAINSource.Top;
            txtTWAINSource.Width = cbTWAINSource.Width;
            txtTWAINSource.Height = cbTWAINSource.Height;
            lblTWAINSource.Left = cbTWAINSource.Left - 4;
            lblTWAINSource.Top = cbTWAINSource.Top - lblTWAINSource.Height - 4;

            //device properties
            if (m_acqsource.AcquistionType == DbAcqCommon.Types.AcquisitionType.Kofax)
            {
                dtop = cbKofaxChannel.Top + cbKofaxChannel.Height + 30;
            }
            else if (m_acqsource.AcquistionType == DbAcqCommon.Types.AcquisitionType.DbTWAIN)
            {
                dtop = cbTWAINSource.Top + cbTWAINSource.Height + 30;
            }
            else if (m_operationmode == OperationTypes.OP_ACQUIRE)
            {
                dtop = cbAcquireType.Top + cbAcquireType.Height + 30;
            }
            else
            {
                dtop = dtop + 30;
            }

            btnDeviceProperties.Top = dtop;
            lblDeviceProperties.Top = btnDeviceProperties.Top + (btnDeviceProperties.Height / 2) - (lblDeviceProperties.Height / 2);
            btnDeviceProperties.Left = txtName.Left;
            lblDeviceProperties.Left = btnDeviceProperties.Left + btnDeviceProperties.Width + 4;

            //barcodes
            btnBarcodes.Top = btnDeviceProperties.Top + btnDeviceProperties.Height + 8;
            lblBarcodes.Top = btnBarcodes.Top + (btnBarcodes.Height / 2) - (lblBarcodes.Height / 2);
            btnBarcodes.Left = txtName.Left;
            lblBarcodes.Left = btnBarcodes.Left + btnBarcodes.Width + 4;

            //storage format
            btnStorageFormat.Top = btnBarcodes.Top + btnBarcodes.Height + 8;
            lblStorageFormat.Top = btnStorageFormat.Top + (btnStorageFormat.Height / 2) - (lblStorageFormat.Height / 2);
            btnStorageFormat.Left = txtName.Left;
            lblStorageFormat.Left = btnStorageFormat.Left + btnStorageFormat.Width + 4;

            //deskew
            btnDeskew.Top = btnStorageFormat.Top + btnStorageFormat.Height + 8;
            lblDeskew.Top = btnDeskew.Top + (btnDeskew.Height / 2) - (lblDeskew.Height / 2);
            btnDeskew.Left = txtName.Left;
            lblDeskew.Left = btnDeskew.Left + btnDeskew.Width + 4;

            //black border removal
            btnBBRemoval.Top = btnDeskew.Top + btnDeskew.Height + 8;
            lblBBRemoval.Top = btnBBRemoval.Top + (btnBBRemoval.Height / 2) - (lblBBRemoval.Height / 2);
            btnBBRemoval.Left = txtName.Left;
            lblBBRemoval.Left = btnBBRemoval.Left + btnBBRemoval.Width + 4;

            //deshade
            btnDeshade.Top = btnBBRemoval.Top + btnBBRemoval.Height + 8;
            lblDeshade.Top = btnDeshade.Top + (btnDeshade.Height / 2) - (lblDeshade.Height / 2);
            btnDeshade.Left = txtName.Left;
            lblDeshade.Left = btnDeshade.Left + btnDeshade.Width + 4;

            //despeckle
            btnDespeckle.Top = btnDeshade.Top + btnDeshade.Height + 8;
            lblDespeckle.Top = btnDespeckle.Top + (btnDespeckle.Height / 2) - (lblDespeckle.Height / 2);
            btnDespeckle.Left = txtName.Left;
            lblDespeckle.Left = btnDespeckle.Left + btnDespeckle.Width + 4;

            //edge enhance
            btnEdgeEnhance.Top = btnDespeckle.Top + btnDespeckle.Height + 8;
            lblEdgeEnhance.Top = btnEdgeEnhance.Top + (btnEdgeEnhance.Height / 2) - (lblEdgeEnhance.Height / 2);
            btnEdgeEnhance.Left = txtName.Left;
            lblEdgeEnhance.Left = btnEdgeEnhance.Left + btnEdgeEnhance.Width + 4;

            //line removal
            btnLineRemoval.Top = btnEdgeEnhance.Top + btnEdgeEnhance.Height + 8;
            lblLineRemoval.Top = btnLineRemoval.Top + (btnLineRemoval.Height / 2) - (lblLineRemoval.Height / 2);
            btnLineRemoval.Left = txtName.Left;
            lblLineRemoval.Left = btnLineRemoval.Left + btnLineRemoval.Width + 4;

            //streak removal
            btnStreakRemoval.Top = btnLineRemoval.Top + btnLineRemoval.Height + 8;
            lblStreakRemoval.Top = btnStreakRemoval.Top + (btnStreakRemoval.Height / 2) - (lblStreakRemoval.Height / 2);
            btnStreakRemoval.Left = txtName.Left;
            lblStreakRemoval.Left = btnStreakRemoval.Left + btnStreakRemoval.Width + 4;

            //ok and cancel buttons
            if (!btnStreakRemoval.Visible)
            {
                cmdOK.Top = btnBarcodes.Top + btnBarcodes.Height + 40;
            }
            else
            {
                cmdOK.Top = btnStreakRemoval.Top + btnStreakRemoval.Height + 40;
            }

            this.Height = cmdOK.Top + cmdOK.Height + 50;

            // Cancel is right-aligned with a 27 margin, and OK sits 10 to its left.
            cmdCancel.Left = ClientRectangle.Width - cmdCancel.Width - anchorx;
            cmdOK.Left = cmdCancel.Left - cmdOK.Width - 10;

            //only for acquire operation mode will the save and preview controls exist
            if (m_operationmode == OperationTypes.OP_ACQUIRE)
            {
                cmdSave.Left = ClientRectangle.Left + anchorx;
                cmdPreview.Left = cmdSave.Left + cmdSave.Width + 10;
            }

            cmdCancel.Top = cmdOK.Top;
            cmdSave.Top = cmdOK.Top;
            cmdPreview.Top = cmdOK.Top;
        }

        /// <summary>
        /// Also covers Storage Format, so that row is visible only while the advanced section is
        /// expanded.
        /// </summary>
        private void AdvancedControlVisisible(bool bvisible)
        {
            btnDeshade.Visible = bvisible;
            btnDeskew.Visible = bvisible;
            btnDespeckle.Visible = bvisible;
            btnBBRemoval.Visible = bvisible;
            btnEdgeEnhance.Visible = bvisible;
            btnLineRemoval.Visible = bvisible;
            btnStreakRemoval.Visible = bvisible;
            lblDeshade.Visible = bvisible;
            lblDeskew.Visible = bvisible;
            lblDespeckle.Visible = bvisible;
            lblBBRemoval.Visible = bvisible;
            lblEdgeEnhance.Visible = bvisible;
            lblLineRemoval.Visible = bvisible;
            lblStreakRemoval.Visible = bvisible;
            btnStorageFormat.Visible = bvisible;
            lblStorageFormat.Visible = bvisible;
        }

        /// <summary>
        /// Same guarded modal pattern as btnDeviceProperties_Click.
        /// </summary>
        private void btnStorageFormat_Click(object sender, EventArgs e)
        {
            if (m_deviceprocessing)
            {
                return;
            }

            m_deviceprocessing = true;

            PreModalActionControls();

            StorageFormat();
            m_devicesettingsdirty = true;

            PostModalActionControls();

            m_deviceprocessing = false;
        }

        /// <summary>
        /// Records the controls, then opens the storage format dialog with the mode flags.
        /// </summary>
        private void StorageFormat()
        {
            RecordScanSource(m_acqsource);
            RecordTWAINDriverName(m_acqsource);

            m_acquire.StorageFormat(m_acqsource, m_colorpermitted, LoadSettingsRequired(), SaveChangesRequired());
        }

        /// <summary>
        /// Same guarded modal pattern as btnDeviceProperties_Click.
        /// </summary>
        private void btnBarcodes_Click(object sender, EventArgs e)
        {
            if (m_deviceprocessing)
            {
                return;
            }

            m_deviceprocessing = true;

            PreModalActionControls();

            Barcodes();
            m_devicesettingsdirty = true;

            PostModalActionControls();

            m_deviceprocessing = false;
        }

        /// <summary>
        /// The barcode props are passed by ref, so the call may replace m_bibarcodeprops or
        /// m_abfrbarcodeprops. No control values are recorded first.
        /// </summary>
        private void Barcodes()
        {
           m_acquire.Barcodes(m_acqsource, ref m_bibarcodeprops, ref m_abfrbarcodeprops, LoadSettingsRequired(), SaveChangesRequired());
        }

        /// <summary>
        /// Any edit outside the first load and the two index-changed handlers marks the name as the
        /// user's own.
        /// </summary>
        private void txtName_TextChanged(object sender, EventArgs e)
        {
            if (m_formshowing)
            {
                return;
            }

            if (m_cbacquiretypeindexchangedon)
            {
                return;
            }

            if (m_cbkofaxindexchangeddon)
            {
                return;
            }

            m_sourcenameisdirty = true;
        }

        /// <summary>
        /// Same guarded modal pattern as btnDeviceProperties_Click.
        /// </summary>
        private void btnDeskew_Click(object sender, EventArgs e)
        {
            if (m_deviceprocessing)
            {
                return;
            }

            m_deviceprocessing = true;

            PreModalActionControls();

            Deskew();
            m_devicesettingsdirty = true;

            PostModalActionControls();

            m_deviceprocessing = false;
        }

        /// <summary>
        /// Records the controls, then opens the deskew dialog with the mode flags.
        /// </summary>
        private void Deskew()
        {
            RecordScanSource(m_acqsource);
            RecordTWAINDriverName(m_acqsource);

            m_acquire.Deskew(m_acqsource, LoadSettingsRequired(), SaveChangesRequired());
        }

        /// <summary>
        /// Same guarded modal pattern as btnDeviceProperties_Click.
        /// </summary>
        private void btnBBRemoval_Click(object sender, EventArgs e)
        {
            if (m_deviceprocessing)
            {
                return;
            }

            m_deviceprocessing = true;

            PreModalActionControls();

            BlackBorderRemoval();
            m_devicesettingsdirty = true;

            PostModalActionControls();

            m_deviceprocessing = false;
        }

        /// <summary>
        /// Records the controls, then opens the black border removal dialog with the mode flags.
        /// </summary>
        private void BlackBorderRemoval()
        {
            RecordScanSource(m_acqsource);
            RecordTWAINDriverName(m_acqsource);

            m_acquire.BlackBorderRemoval(m_acqsource, LoadSettingsRequired(), SaveChangesRequired());
        }

        /// <summary>
        /// Same guarded modal pattern as btnDeviceProperties_Click.
        /// </summary>
        private void btnDeshade_Click(object sender, EventArgs e)
        {
            if (m_deviceprocessing)
            {
                return;
            }

            m_deviceprocessing = true;

            PreModalActionControls();

            Deshade();
            m_devicesettingsdirty = true;

            PostModalActionControls();

            m_deviceprocessing = false;
        }

        /// <summary>
        /// Records the controls, then opens the deshade dialog.
        /// </summary>
        private void Deshade()
        {
            RecordScanSource(m_acqsource);
            RecordTWAINDriverName(m_acqsource);

            m_acquire.Deshade(m_acqsource, LoadSettingsRequired(), SaveChangesRequired());
        }

        /// <summary>
        /// Same guarded modal pattern as btnDeviceProperties_Click.
        /// </summary>
        private void btnDespeckle_Click(object sender, EventArgs e)
        {
            if (m_deviceprocessing)
            {
                return;
            }

            m_deviceprocessing = true;

            PreModalActionControls();

            Despeckle();
            m_devicesettingsdirty = true;

            PostModalActionControls();

            m_deviceprocessing = false;
        }

        /// <summary>
        /// Records the controls, then opens the despeckle dialog.
        /// </summary>
        private void Despeckle()
        {
            RecordScanSource(m_acqsource);
            RecordTWAINDriverName(m_acqsource);

            m_acquire.Despeckle(m_acqsource, LoadSettingsRequired(), SaveChangesRequired());
        }

        /// <summary>
        /// Same guarded modal pattern as btnDeviceProperties_Click.
        /// </summary>
        private void btnEdgeEnhance_Click(object sender, EventArgs e)
        {
            if (m_deviceprocessing)
            {
                return;
            }

            m_deviceprocessing = true;

            PreModalActionControls();

            EdgeEnhancement();
            m_devicesettingsdirty = true;

            PostModalActionControls();

            m_deviceprocessing = false;
        }

        /// <summary>
        /// Records the controls, then opens the edge enhancement dialog.
        /// </summary>
        private void EdgeEnhancement()
        {
            RecordScanSource(m_acqsource);
            RecordTWAINDriverName(m_acqsource);

            m_acquire.EdgeEnhancement(m_acqsource, LoadSettingsRequired(), SaveChangesRequired());
        }

        /// <summary>
        /// Same guarded modal pattern as btnDeviceProperties_Click.
        /// </summary>
        private void btnLineRemoval_Click(object sender, EventArgs e)
        {
            if (m_deviceprocessing)
            {
                return;
            }

            m_deviceprocessing = true;

            PreModalActionControls();

            LineRemoval();
            m_devicesettingsdirty = true;

            PostModalActionControls();

            m_deviceprocessing = false;
        }

        /// <summary>
        /// Records the controls, then opens the line removal dialog.
        /// </summary>
        private void LineRemoval()
        {
            RecordScanSource(m_acqsource);
            RecordTWAINDriverName(m_acqsource);

            m_acquire.LineRemoval(m_acqsource, LoadSettingsRequired(), SaveChangesRequired());
        }

        /// <summary>
        /// Same guarded modal pattern as btnDeviceProperties_Click.
        /// </summary>
        private void btnStreakRemoval_Click(object sender, EventArgs e)
        {
            if (m_deviceprocessing)
            {
                return;
            }

            m_deviceprocessing = true;

            PreModalActionControls();

            StreakRemoval();
            m_devicesettingsdirty = true;

            PostModalActionControls();

            m_deviceprocessing = false;
        }

        /// <summary>
        /// Records the controls, then opens the streak removal dialog.
        /// </summary>
        private void StreakRemoval()
        {
            RecordScanSource(m_acqsource);
            RecordTWAINDriverName(m_acqsource);

            m_acquire.StreakRemoval(m_acqsource, LoadSettingsRequired(), SaveChangesRequired());
        }

        /// <summary>
        /// Reacts only to user changes: the first load and code-driven selections are filtered out.
        /// The reconnect is deferred to a timer tick so the combo finishes its own event first.
        /// </summary>
        private void cbKofaxChannel_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_formshowing)
            {
                return;
            }

            if (m_oncbkofaxchannelchange)
            {
                return;
            }

            m_timermode = TimerMode.TIMER_ONKOFAXCHANNELSELECTEDINDEXCHANGED;
            timer1.Enabled = true;
        }

        /// <summary>
        /// Does nothing while an acquire-type change is in progress, since that path connects
        /// anyway. The new channel is recorded before ConnectToSource, so the connection uses it.
        /// The name is proposed again because scan and file-import channels have different default
        /// names.
        /// </summary>
        private void OnKofaxChannelSelectedIndexChanged()
        {
            if (m_cbacquiretypeindexchangedon)
            {
                return;
            }

            m_cbkofaxindexchangeddon = true;

            RecordScanSource(m_acqsource);
            DeviceControlsStatus(false);
            ConnectToSource();
            DeviceControlsStatus(true);

            ApplyNewName();
            m_cbkofaxindexchangeddon = false;
        }

        /// <summary>
        /// Sets the form's cursor; callers pair each true with a false around the slow work.
        /// </summary>
        private void WaitCursorEnabled(bool enabled)
        {
            if (enabled)
            {
                Cursor = Cursors.WaitCursor;
            }
            else
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Ignored during the first load, when LoadAcquireTypes and SelectAcquireType set the
        /// index. Otherwise the heavy work is deferred to the next tick.
        /// </summary>
        private void cbAcquireType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_formshowing)
            {
                return;
            }

            m_timermode = TimerMode.TIMER_ONACQUIRETYPESELECTEDINDEXCHANGED;
            timer1.Enabled = true;
        }

        /// <summary>
        /// DisplayKofaxChannels runs before RecordScanSource, so a newly chosen Kofax type has a
        /// channel to record. ConnectToSource runs before DisplayTWAINSources because the TWAIN
        /// fallback reads m_twainprops. The flag keeps the channel handler and the name tracking
        /// quiet meanwhile.
        /// </summary>
        private void OnAcquireTypeSelectedIndexChanged()
        {
            m_cbacquiretypeindexchangedon = true;

            DisplayKofaxChannels();
            RecordScanSource(m_acqsource);
            DeviceControlsStatus(false);
            ConnectToSource();
            DisplayTWAINSources();
            DeviceControlsStatus(true);
            ApplyNewName();

            m_cbacquiretypeindexchangedon = false;
        }

        /// <summary>
        /// Remembers the focused control and restores it after the buttons change state. The
        /// restore is best effort, because the control may now be disabled.
        /// </summary>
        private void DeviceControlsEnabled(bool enabled)
        {
            Control ctl = null;

            ctl = ActiveControl;

            btnBarcodes.Enabled = enabled;
            btnDeviceProperties.Enabled = enabled;
            btnStorageFormat.Enabled = enabled;
            btnDeshade.Enabled = enabled;
            btnDeskew.Enabled = enabled;
            btnDespeckle.Enabled = enabled;
            btnLineRemoval.Enabled = enabled;
            btnEdgeEnhance.Enabled = enabled;
            btnStreakRemoval.Enabled = enabled;
            btnBBRemoval.Enabled = enabled;

            if (ctl != null)
            {
                TrySelectActiveControl(ctl);
            }

            lblBarcodes.Enabled = enabled;
            lblBBRemoval.Enabled = enabled;
            lblDeshade.Enabled = enabled;
            lblDeskew.Enabled = enabled;
            lblDespeckle.Enabled = enabled;
            lblDeviceProperties.Enabled = enabled;
            lblEdgeEnhance.Enabled = enabled;
            lblStorageFormat.Enabled = enabled;
            lblLineRemoval.Enabled = enabled;
            lblStreakRemoval.Enabled = enabled;
        }

        /// <summary>
        /// With false, every device row is disabled and shows "Waiting ...". With true, each row's
        /// text and Enabled state come from m_acquire for the type currently in cbAcquireType.
        /// </summary>
        private void DeviceControlsStatus(bool bconnected)
        {
            bool bavailable = false;
            string strdata = "";
            string strstatus = COA.Globalization.MessageFactory.GetString("DbAcquire_FailedToAttainDeviceStatus", "Failed to attain status");

            if (!bconnected)
            {
                DeviceControlsEnabled(false);

                lblBarcodes.Text = COA.Globalization.MessageFactory.GetString("DbAcquire_Device_Waiting", "Waiting ...");
                lblBBRemoval.Text = COA.Globalization.MessageFactory.GetString("DbAcquire_Device_Waiting", "Waiting ...");
                lblDeshade.Text = COA.Globalization.MessageFactory.GetString("DbAcquire_Device_Waiting", "Waiting ...");
                lblDeskew.Text = COA.Globalization.MessageFactory.GetString("DbAcquire_Device_Waiting", "Waiting ...");
                lblDespeckle.Text = COA.Globalization.MessageFactory.GetString("DbAcquire_Device_Waiting", "Waiting ...");
                lblDeviceProperties.Text = COA.Globalization.MessageFactory.GetString("DbAcquire_Device_Waiting", "Waiting ...");
                lblEdgeEnhance.Text = COA.Globalization.MessageFactory.GetString("DbAcquire_Device_Waiting", "Waiting ...");
                lblStorageFormat.Text = COA.Globalization.MessageFactory.GetString("DbAcquire_Device_Waiting", "Waiting ...");
                lblLineRemoval.Text = COA.Globalization.MessageFactory.GetString("DbAcquire_Device_Waiting", "Waiting ...");
                lblStreakRemoval.Text = COA.Globalization.MessageFactory.GetString("DbAcquire_Device_Waiting", "Waiting ...");

                return;
            }

            // Device Properties is enabled for every type. For Kofax the text comes from the
            // file-import or scan query, and a failed scan query shows the failure text.
            if (AquireSourceNameFromSourceDisplayName(this.cbAcquireType.Text).ToUpper() == "Kofax".ToUpper())
            {
                btnDeviceProperties.Enabled = true;
                lblDeviceProperties.Enabled = true;
                if (m_acqsource.FileImport)
                {
                    m_acquire.kfxFimpDeviceData(ref strdata);
                    lblDeviceProperties.Text = strdata;
                }
                else if (!m_acquire.kfxDeviceData(ref strdata))
                {
                    lblDeviceProperties.Text = strstatus;
                }
                else
                {
                    lblDeviceProperties.Text = strdata;
                }
            }
            else if (AquireSourceNameFromSourceDisplayName(this.cbAcquireType.Text).ToUpper() == "DbTWAIN".ToUpper())
            {
                btnDeviceProperties.Enabled = true;
                lblDeviceProperties.Enabled = true;
                m_acquire.twnDeviceData(m_twainprops, ref strdata);
                lblDeviceProperties.Text = strdata;
            }
            else
            {
                btnDeviceProperties.Enabled = true;
                lblDeviceProperties.Enabled = true;
                m_acquire.fimpDeviceData(m_fimpprops, ref strdata);
                lblDeviceProperties.Text = strdata;
            }

            // Only Kofax offers a storage format dialog. TWAIN shows fixed text, and file import
            // keeps whatever text the label already had.
            if (AquireSourceNameFromSourceDisplayName(this.cbAcquireType.Text).ToUpper() == "Kofax".ToUpper())
            {
                lblStorageFormat.Enabled = true;
                btnStorageFormat.Enabled = true;

                if (!m_acquire.kfxGetStorageFormatData(ref strdata))
                {
                    lblStorageFormat.Text = strstatus;
                }
                else
                {
                    lblStorageFormat.Text = strdata;
                }
            }
            else if (AquireSourceNameFromSourceDisplayName(this.cbAcquireType.Text).ToUpper() == "DbTWAIN".ToUpper())
            {
                lblStorageFormat.Enabled = false;
                btnStorageFormat.Enabled = false;
                lblStorageFormat.Text = "Tif Group 4 hard coded";
            }
            else
            {
                lblStorageFormat.Enabled = false;
                btnStorageFormat.Enabled = false;
            }

            // When the Kofax barcode query fails, the button stays enabled with the failure text.
            // When Kofax reports no native barcode support, the separate barcode module is used if
            // one is enabled.
            if (AquireSourceNameFromSourceDisplayName(this.cbAcquireType.Text).ToUpper() == "Kofax".ToUpper())
            {
                if (!m_acquire.kfxBarcodeData(ref bavailable, ref strdata))
                {
                    btnBarcodes.Enabled = true;
                    lblBarcodes.Enabled = true;
                    lblBarcodes.Text = strstatus;
                }
                else if (!bavailable)
                {
                    m_acquire.SepModuleBarcodeData(m_bibarcodeprops, m_abfrbarcodeprops, ref strdata);
                    if (m_acquire.AbFrEnabled() || m_acquire.BIEnabled())
                    {
                        btnBarcodes.Enabled = true;
                        lblBarcodes.Enabled = true;
                        lblBarcodes.Text = strdata;
                    }
                    else
                    {
                        btnBarcodes.Enabled = false;
                        lblBarcodes.Enabled = false;
                        lblBarcodes.Text = "Not Available";
                    }
                }
                else
                {
                    btnBarcodes.Enabled = true;
                    lblBarcodes.Enabled = true;
                    lblBarcodes.Text = strdata;
                }
            }
            else 
            {
                if (m_acquire.AbFrEnabled() || m_acquire.BIEnabled())
                {
                    m_acquire.SepModuleBarcodeData(m_bibarcodeprops, m_abfrbarcodeprops, ref strdata);
                    btnBarcodes.Enabled = true;
                    lblBarcodes.Enabled = true;
                    lblBarcodes.Text = strdata;
                }
                else
                {
                    btnBarcodes.Enabled = false;
                    lblBarcodes.Enabled = false;
                    lblBarcodes.Text = "Not Available";
                }
            }

        

            // Deskew and the five rows after it share one rule for Kofax: a failed query leaves
            // the button enabled with the failure text, and "not available" disables it with "No
            // capability". Other types always disable the row.
            if (AquireSourceNameFromSourceDisplayName(this.cbAcquireType.Text).ToUpper() == "Kofax".ToUpper())
            {
                if (!m_acquire.kfxDeskewData(ref bavailable, ref strdata))
                {
                    btnDeskew.Enabled = true;
                    lblDeskew.Enabled = true;
                    lblDeskew.Text = strstatus;
                }
                else
                {

                    btnDeskew.Enabled = bavailable;
                    lblDeskew.Enabled = bavailable;
                    if (!bavailable)
                    {
                        lblDeskew.Text = COA.Globalization.MessageFactory.GetString("DbAcquire_NoCapability", "No capability");
                    }
                    else
                    {
                        lblDeskew.Text = strdata;
                    }
                }
            }
            else
            {
                btnDeskew.Enabled = false;
                lblDeskew.Enabled = false;
                lblDeskew.Text = COA.Globalization.MessageFactory.GetString("DbAcquire_NoCapability", "No capability");
            }

            // Black border removal follows the same Kofax-only rule as deskew.
            if (AquireSourceNameFromSourceDisplayName(this.cbAcquireType.Text).ToUpper() == "Kofax".ToUpper())
            {
                if (!m_acquire.kfxBlackBorderRemovalData(ref bavailable, ref strdata))
                {
                    btnBBRemoval.Enabled = true;
                    lblBBRemoval.Enabled = true;
                    lblBBRemoval.Text = strstatus;
                }
                else
                {

                    btnBBRemoval.Enabled = bavailable;
                    lblBBRemoval.Enabled = bavailable;
                    if (!bavailable)
                    {
                        lblBBRemoval.Text = COA.Globalization.MessageFactory.GetString("DbAcquire_NoCapability", "No capability");
                    }
                    else
                    {
                        lblBBRemoval.Text = strdata;
                    }
                }
            }
            else
            {
                btnBBRemoval.Enabled = false;
                lblBBRemoval.Enabled = false;
                lblBBRemoval.Text = COA.Globalization.MessageFactory.GetString("DbAcquire_NoCapability", "No capability");
            }

            // Deshade follows the same Kofax-only rule as deskew.
            if (AquireSourceNameFromSourceDisplayName(this.cbAcquireType.Text).ToUpper() == "Kofax".ToUpper())
            {
                if (!m_acquire.kfxDeshadeData(ref bavailable, ref strdata))
                {
                    btnDeshade.Enabled = true;
                    lblDeshade.Enabled = true;
                    lblDeshade.Text = strstatus;
                }
                else
                {

                    btnDeshade.Enabled = bavailable;
                    lblDeshade.Enabled = bavailable;
                    if (!bavailable)
                    {
                        lblDeshade.Text = COA.Globalization.MessageFactory.GetString("DbAcquire_NoCapability", "No capability");
                    }
                    else
                    {
                        lblDeshade.Text = strdata;
                    }
                }
            }
            else
            {
                btnDeshade.Enabled = false;
                lblDeshade.Enabled = false;
                lblDeshade.Text = COA.Globalization.MessageFactory.GetString("DbAcquire_NoCapability", "No capability");
            }

            // Despeckle follows the same Kofax-only rule as deskew.
            if (AquireSourceNameFromSourceDisplayName(this.cbAcquireType.Text).ToUpper() == "Kofax".ToUpper())
            {
                if (!m_acquire.kfxDespeckleData(ref bavailable, ref strdata))
                {
                    btnDespeckle.Enabled = true;
                    lblDespeckle.Enabled = true;
                    lblDespeckle.Text = strstatus;
                }
                else
                {

                    btnDespeckle.Enabled = bavailable;
                    lblDespeckle.Enabled = bavailable;
                    if (!bavailable)
                    {
                        lblDespeckle.Text = COA.Globalization.MessageFactory.GetString("DbAcquire_NoCapability", "No capability");
                    }
                    else
                    {
                        lblDespeckle.Text = strdata;
                    }
                }
            }
            else
            {
                btnDespeckle.Enabled = false;
                lblDespeckle.Enabled = false;
                lblDespeckle.Text = COA.Globalization.MessageFactory.GetString("DbAcquire_NoCapability", "No capability");
            }

            // Edge enhancement follows the same Kofax-only rule as deskew.
            if (AquireSourceNameFromSourceDisplayName(this.cbAcquireType.Text).ToUpper() == "Kofax".ToUpper())
            {
                if (!m_acquire.kfxEdgeEnhancementData(ref bavailable, ref strdata))
                {
                    btnEdgeEnhance.Enabled = true;
                    lblEdgeEnhance.Enabled = true;
                    lblEdgeEnhance.Text = strstatus;
                }
                else
                {

                    btnEdgeEnhance.Enabled = bavailable;
                    lblEdgeEnhance.Enabled = bavailable;
                    if (!bavailable)
                    {
                        lblEdgeEnhance.Text = COA.Globalization.MessageFactory.GetString("DbAcquire_NoCapability", "No capability");
                    }
                    else
                    {
                        lblEdgeEnhance.Text = strdata;
                    }
                }
            }
            else
            {
                btnEdgeEnhance.Enabled = false;
                lblEdgeEnhance.Enabled = false;
                lblEdgeEnhance.Text = COA.Globalization.MessageFactory.GetString("DbAcquire_NoCapability", "No capability");
            }

            // Line removal follows the same Kofax-only rule as deskew.
            if (AquireSourceNameFromSourceDisplayName(this.cbAcquireType.Text).ToUpper() == "Kofax".ToUpper())
            {
                if (!m_acquire.kfxLineRemovalData(ref bavailable, ref strdata))
                {
                    btnLineRemoval.Enabled = true;
                    lblLineRemoval.Enabled = true;
                    lblLineRemoval.Text = strstatus;
                }
                else
                {

                    btnLineRemoval.Enabled = bavailable;
                    lblLineRemoval.Enabled = bavailable;
                    if (!bavailable)
                    {
                        lblLineRemoval.Text = COA.Globalization.MessageFactory.GetString("DbAcquire_NoCapability", "No capability");
                    }
                    else
                    {
                        lblLineRemoval.Text = strdata;
                    }
                }
            }
            else
            {
                btnLineRemoval.Enabled = false;
                lblLineRemoval.Enabled = false;
                lblLineRemoval.Text = COA.Globalization.MessageFactory.GetString("DbAcquire_NoCapability", "No capability");
            }

            // Streak removal follows the same Kofax-only rule as deskew.
            if (AquireSourceNameFromSourceDisplayName(this.cbAcquireType.Text).ToUpper() == "Kofax".ToUpper())
            {
                if (!m_acquire.kfxStreakRemovalData(ref bavailable, ref strdata))
                {
                    btnStreakRemoval.Enabled = true;
                    lblStreakRemoval.Enabled = true;
                    lblStreakRemoval.Text = strstatus;
                }
                else
                {

                    btnStreakRemoval.Enabled = bavailable;
                    lblStreakRemoval.Enabled = bavailable;
                    if (!bavailable)
                    {
                        lblStreakRemoval.Text = COA.Globalization.MessageFactory.GetString("DbAcquire_NoCapability", "No capability");
                    }
                    else
                    {
                        lblStreakRemoval.Text = strdata;
                    }
                }
            }
            else
            {
                btnStreakRemoval.Enabled = false;
                lblStreakRemoval.Enabled = false;
                lblStreakRemoval.Text = COA.Globalization.MessageFactory.GetString("DbAcquire_NoCapability", "No capability");
            }
        }

        /// <summary>
        /// The dialog component is shared with the post-import browse button, so its root and
        /// button options are set again on each use. Only OK changes the text box.
        /// </summary>
        private void btnFolder_Click(object sender, EventArgs e)
        {
            folderBrowserDialog1.RootFolder = Environment.SpecialFolder.Desktop;
            folderBrowserDialog1.ShowNewFolderButton = true;
            DialogResult dr;

            dr = folderBrowserDialog1.ShowDialog();
            if (dr == DialogResult.OK)
            {
                txtFileImport.Text = folderBrowserDialog1.SelectedPath;
            }
        }

        /// <summary>
        /// Toggles the advanced rows and the button caption, then redoes visibility and layout,
        /// because the OK position and the form height depend on which rows are shown.
        /// </summary>
        private void btnAdvanced_Click(object sender, EventArgs e)
        {
            m_advexpanded = !m_advexpanded;

            if (m_advexpanded)
            {
                btnAdvanced.Text = COA.Globalization.MessageFactory.GetString("DbAcquire_Advanced_Collapse", "Advanced <<");
            }
            else
            {
                btnAdvanced.Text = COA.Globalization.MessageFactory.GetString("DbAcquire_Advanced_Expand", "Advanced >>");
            }

            ControlsVisibility();
            ControlsLayout();
        }

        /// <summary>
        /// Left empty: choosing a device does not reconnect. The choice is read only by
        /// RecordTWAINDriverName, on OK or before a settings dialog.
        /// </summary>
        private void cbTWAINSource_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Wired to the label's Click event in the designer; it does nothing.
        /// </summary>
        private void lblTWAINSource_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Save in OP_ACQUIRE writes the current objects as they stand, without recording the
        /// controls. It then clears the dirty flag, so Save stays disabled until the next settings
        /// dialog.
        /// </summary>
        private void cmdSave_Click(object sender, EventArgs e)
        {
            m_acquire.SaveProperties(m_acqsource, m_twainprops, m_fimpprops, m_bibarcodeprops, m_abfrbarcodeprops);
            m_devicesettingsdirty = false;
            ActionButtonsEnabled(true);
        }

        /// <summary>
        /// Disables the action buttons, the editable fields and the device rows while a modal
        /// dialog or preview runs.
        /// </summary>
        private void PreModalActionControls()
        {
            ActionButtonsEnabled(false);
            GeneralControlsEnabled(false);
            DeviceControlsEnabled(false);
        }

        /// <summary>
        /// Re-reads the device status instead of just re-enabling the rows, so each button again
        /// matches the source's capabilities.
        /// </summary>
        private void PostModalActionControls()
        {
            DeviceControlsStatus(true);
            GeneralControlsEnabled(true);
            ActionButtonsEnabled(true);
        }

        /// <summary>
        /// Same guard as the settings buttons, but a preview does not mark the settings dirty.
        /// </summary>
        private void cmdPreview_Click(object sender, EventArgs e)
        {
            if (m_deviceprocessing)
            {
                return;
            }

            m_deviceprocessing = true;

            PreModalActionControls();

            Preview();
            
            PostModalActionControls();

            m_deviceprocessing = false;
        }

        /// <summary>
        /// Acquires with the current source and shows only the first page. An empty result returns
        /// silently, and a discarded front or missing file name shows a message instead.
        /// </summary>
        private void Preview()
        {
            int barcode_count = 1;
            List<Page> images = null;

            images = m_acquire.ImageAcquire(m_acqsource, false, true, true, m_targetfolder, m_colorpermitted, true, false);

            if (images.Count == 0)
            {
                return;
            }

            if (images[0].FrontDiscarded || string.IsNullOrEmpty(images[0].FrontFileName))
            {
                MessageBox.Show(COA.Globalization.MessageFactory.GetString("DbAcquire_Err_NoDataAcquired", "No data was acquired, check discard level"), errortitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            frmPreview fpreview = new frmPreview();

            fpreview.LoadFile(images[0].FrontFileName);

            fpreview.AppendText("Filename:" + images[0].FrontFileName + "\r\n");

            if (images[0].FrontBarcodes.Count == 0)
            {
                fpreview.AppendText("No barcodes detected" + "\r\n");
            }
            else
            {
                fpreview.AppendText("Barcodes detected:" + images[0].FrontBarcodes.Count + "\r\n");

                // Each barcode gets five numbered lines starting at 1, so two barcodes produce
                // "Barcode1 ..." lines followed by "Barcode2 ..." lines.
                foreach (Barcode barcode in images[0].FrontBarcodes)
                {
                    fpreview.AppendText("Barcode"+ barcode_count+" value:" + barcode.Value + "\r\n");
                    fpreview.AppendText("Barcode" + barcode_count + " type:" + barcode.Type + "\r\n");
                    fpreview.AppendText("Barcode" + barcode_count + " type:" + barcode.RecognitionSource + "\r\n");
                    fpreview.AppendText("Barcode" + barcode_count + " left:" + barcode.Left + "\r\n");
                    fpreview.AppendText("Barcode" + barcode_count + " top:" + barcode.Top + "\r\n");
                    barcode_count += 1;
                }
            }

            fpreview.ShowDialog();
        }

        /// <summary>
        /// Same shared folder dialog as btnFolder_Click, writing into the post-import field; Cancel
        /// leaves the field unchanged.
        /// </summary>
        private void btnPostImportBrowse_Click(object sender, EventArgs e)
        {
            folderBrowserDialog1.RootFolder = Environment.SpecialFolder.Desktop;
            folderBrowserDialog1.ShowNewFolderButton = true;
            DialogResult dr;

            dr = folderBrowserDialog1.ShowDialog();
            if (dr == DialogResult.OK)
            {
                txtPostImport.Text = folderBrowserDialog1.SelectedPath;
            }
        }

        /// <summary>
        /// Wired to Load in the designer, but does nothing; the loading happens on the first timer
        /// tick.
        /// </summary>
        private void frmdbacScanSourceConfig_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Wired to the label's Click event in the designer; it does nothing.
        /// </summary>
        private void lblAcquireType_Click(object sender, EventArgs e)
        {

        }
    }
}
