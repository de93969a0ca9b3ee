/*
 * Shows a list of document export entries in a grid and drives an export run over them. When the
 * form is first shown, LoadSession filters the caller-supplied list down to entries flagged for
 * export, binds it to the grid and passes it to DbScannerHelper.ProcessExport with the form's
 * DocExportManager and log. The export button then arms a 250 ms timer that rebinds and repaints
 * the grid once per entry, and a final tick calls ClienUpLast unless flagFailed is set. The
 * toolbar handler, LoadGrid and the timer share the running flag and the index counter. Window
 * bounds are restored from and saved to the registry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;

using COA.Globalization;
using DbAuditDLL;
using DbAcquire;
using DbScanner.Helpers;
using Infragistics.Win;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using DBQuery.BusinessLogic;
using DbArchiveExport;
namespace DbScanner
{
  public class frmExportForm : BaseForm
    {
      string batchName = string.Empty;
      private DbArchiveExport.DocExportManager listDoc;
      /// <summary>
      /// Assigned after construction and read on Shown; LoadGrid removes entries from this same
      /// list object, so anyone holding the reference sees the filtered list.
      /// </summary>
      public List<DocExportInfo> list;
      DbArchiveExport.Log log;
      private Hashtable m_hasParam = new Hashtable();
      /// <summary>
      /// When true, LoadGrid skips the message box shown when no entries remain to export.
      /// </summary>
      bool unattendedMode;
      /// <summary>
      /// True while a run is in progress: the timer counts entries while it is set and finishes the
      /// run on the first tick after it is cleared, and the cancel button asks for confirmation
      /// only while it is set.
      /// </summary>
      bool running;
      /// <summary>
      /// Number of timer ticks taken in the current run; reaching list.Count ends the counting
      /// phase.
      /// </summary>
      int index;
      /// <summary>
      /// When set, the finishing tick skips ClienUpLast; btnExport clears it at the start of each
      /// run.
      /// </summary>
      bool flagFailed;
      private System.ComponentModel.IContainer components;
      private Infragistics.Win.UltraWinStatusBar.UltraStatusBar sbrDescription;
      private System.Windows.Forms.Panel MainForm_Fill_Panel;
      private System.Windows.Forms.BindingSource docExportInfoBindingSource;
      private Infragistics.Win.UltraWinGrid.UltraGrid gvExportList;
      private System.Windows.Forms.Timer timerCancelExport;
        public frmExportForm()
        {
            InitializeComponent();
            UIFactory.Instance.AddForm(this);
            // Bounds and window state come from the registry, with 200, 100, 739, 487 and Normal
            // passed as the default values.
            Left = SyriRia.RegEdit.GetSetting("HKEY_CURRENT_USER\\Software\\Example Vendor\\DbScanner\\ExportForm", "Left", 200);
            Top = SyriRia.RegEdit.GetSetting("HKEY_CURRENT_USER\\Software\\Example Vendor\\DbScanner\\ExportForm", "Top", 100);
            Width = SyriRia.RegEdit.GetSetting("HKEY_CURRENT_USER\\Software\\Example Vendor\\DbScanner\\ExportForm", "Width", 739);
            Height = SyriRia.RegEdit.GetSetting("HKEY_CURRENT_USER\\Software\\Example Vendor\\DbScanner\\ExportForm", "Height", 487);
            FormWindowState state = (FormWindowState)SyriRia.RegEdit.GetSetting("HKEY_CURRENT_USER\\Software\\Example Vendor\\DbScanner\\ExportForm", "State", (int)FormWindowState.Normal);
            this.WindowState = state;
        }
        private void tmrMain_ToolClick(object sender, ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "btnExport":
                    // An absent or empty list leaves the form idle; batchName is taken from the
                    // first entry only.
                    if (list == null || list.Count==0)
                        break;
                    batchName = list[0].Batch;
                    flagFailed = false;
                    index = 0;
                    // This only arms the timer; per-entry progress is counted in
                    // timerCancelExport_Tick.
                    ExportToDbArchive(index);
                    break;
                case "btnNotExport":
                    if (running)
                    {
                        // The timer is paused while the confirmation box is open so ticks cannot
                        // advance index or finish the run behind the dialog; it is re-armed if the
                        // user cancels.
                        timerCancelExport.Enabled = false;
                        if (MessageBox.Show(MessageFactory.GetString("InfoCancelExport"), Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == System.Windows.Forms.DialogResult.OK)
                        {
                            Close();
                            return;
                        }
                        timerCancelExport.Enabled = true;
                    }
                    else
                    {
                        Close();
                    }
                    break;
                default:
                    break;
            }
        }
        private void MainForm_Shown(object sender, EventArgs e)
        {
            // Runs on Shown, so list, which can only be assigned after construction, is read once
            // the form is displayed; the wait cursor covers the whole load.
            WaitCursorEnabled(true);
            UpdateStatus("");
            LoadSession();
            WaitCursorEnabled(false);
        }

        private void LoadSession()
        {
            // LoadGrid resets running to false and may empty the list, so the flag is set and the
            // count is rechecked afterwards.
            LoadGrid();
            running = true;
            sbrDescription.Text = MessageFactory.GetString("InfoRunningExport");
            // Repaints the status text before the ProcessExport call.
            this.Refresh();
            if ((list != null) && (list.Count > 0))
            {
                DbScannerHelper.ProcessExport(list, listDoc, this.gvExportList, log);
            }
        }


        /// <summary>
        /// Removes, in place, every entry whose Export flag is false. After each removal i becomes
        /// -1, so the loop increment restarts the scan at 0; for [true, false, false] it removes
        /// index 1, restarts, then removes the new index 1, leaving [true].
        /// </summary>
        private void ShowExportDoc()
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (!list[i].Export)
                {
                    list.RemoveAt(i);
                    i = -1;
                }
            }
        }
        private void LoadGrid()
        {
            // Resets the run state, so each grid load starts with the timer stopped and no run
            // marked as running.
            index = 0;
            timerCancelExport.Enabled = false;
            running = false;
            if ((list != null) && (list.Count>0))
            {
                listDoc = new DocExportManager();
                if (list != null)
                {
                    ShowExportDoc();
                    // Columns are hidden by name after binding, so each name below must match a
                    // column of the bound band.
                    this.gvExportList.DataSource = list;
                    this.gvExportList.DisplayLayout.Bands[0].Columns["Deleted"].Hidden = true;
                    this.gvExportList.DisplayLayout.Bands[0].Columns["DbcDeposited"].Hidden = true;
                    this.gvExportList.DisplayLayout.Bands[0].Columns["Tags"].Hidden = true;
                    this.gvExportList.DisplayLayout.Bands[0].Columns["DbcFilesTransferred"].Hidden = true;
                    this.gvExportList.DisplayLayout.Bands[0].Columns["Folder"].Hidden = true;
                    this.gvExportList.DisplayLayout.Bands[0].Columns["DbcProfile"].Hidden = true;
                    this.gvExportList.DisplayLayout.Bands[0].Columns["Export"].Hidden = true;
                    this.gvExportList.DisplayLayout.Bands[0].Columns["ServerType"].Hidden = true;
                    this.gvExportList.DisplayLayout.Bands[0].Columns["Batch"].Hidden = true;
                    this.gvExportList.DisplayLayout.Bands[0].Columns["DocumentName"].Hidden = true;
                    this.gvExportList.DisplayLayout.Bands[0].Columns["PathDocName_DL"].Hidden = true;
                    // Server stays visible while Port is hidden, because InitializeRow shows the
                    // port inside the Server cell.
                    this.gvExportList.DisplayLayout.Bands[0].Columns["Server"].Hidden = false;
                    this.gvExportList.DisplayLayout.Bands[0].Columns["Port"].Hidden = true;
                    this.gvExportList.DisplayLayout.Bands[0].Columns["DocType"].Hidden = true;
                    sbrDescription.Text = MessageFactory.GetString("Status");
                    // Reached when filtering removed every entry; the message is suppressed in
                    // unattended mode.
                    if (list == null || list.Count == 0)
                    {
                        sbrDescription.Text = string.Empty;
                        this.Refresh();
                        if (!unattendedMode)
                        {
                            MessageBox.Show(MessageFactory.GetString("InfoNoDocExport"), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        return;
                    }
                }
                else
                {
                    sbrDescription.Text = string.Empty;
                    this.Refresh();
                }
            }
        }
        private void ExportToDbArchive(int index)
        {
            // Puts the Export column into edit-on-click mode, shows the running status and arms
            // the timer.
            this.gvExportList.DisplayLayout.Bands[0].Columns["Export"].CellClickAction = CellClickAction.EditAndSelectText;
            sbrDescription.Text = MessageFactory.GetString("InfoRunningExport");
            this.Refresh();
            running = true;
            timerCancelExport.Enabled = true;
        }

        /// <summary>
        /// Each tick while running counts one entry. With three entries, ticks one to three set
        /// index to 1, 2 and 3, and the third tick clears running; the fourth tick takes the else
        /// branch, calls ClienUpLast unless flagFailed is set, shows the finished status and stops
        /// the timer.
        /// </summary>
        private void timerCancelExport_Tick(object sender, EventArgs e)
        {
            if (running)
            {
                this.gvExportList.DataBind();
                this.gvExportList.Refresh();
                // Lets repaints and clicks, such as the cancel button, be handled between ticks.
                Application.DoEvents();
                index++;
                if (list.Count.Equals(index))
                {
                    running = false;
                    return;
                }
            }
            else
            {
                if (!flagFailed)
                    listDoc.ClienUpLast(list);
                sbrDescription.Text = MessageFactory.GetString("InfoFinishedExport");
                timerCancelExport.Enabled=false;
            }
        }

        /// <summary>
        /// UseWaitCursor covers child controls such as the grid, while Cursor sets the form's own
        /// pointer; both are switched together.
        /// </summary>
        private void WaitCursorEnabled(bool enabled)
        {
            if (enabled)
            {
                this.UseWaitCursor = true;
                this.Cursor = Cursors.WaitCursor;
            }
            else
            {
                this.UseWaitCursor = false;
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Takes the title first and the message second, the reverse of the argument order of
        /// MessageBox.Show.
        /// </summary>
        public static void ErrorAlert(string title, string msg1)
        {
            MessageBox.Show(msg1, title,
              MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void UpdateStatus(string msg)
        {
            sbrDescription.Text = msg;
        }
        /// <summary>
        /// Shows the port inside the Server cell, so host with port 8080 becomes host:8080. The
        /// suffix check keeps the text from growing when a row is initialized again, for example
        /// after DataBind in the timer.
        /// </summary>
        private void gvExportList_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            string portSuffix = ":" + e.Row.Cells["Port"].Text;
            if (!e.Row.Cells["Server"].Text.EndsWith(portSuffix))
                e.Row.Cells["Server"].Value = e.Row.Cells["Server"].Text + portSuffix;
        }

        private void frmExportForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Bounds are saved only in the Normal state, so closing while maximized or minimized
            // keeps the last normal size and position.
            if (this.WindowState == FormWindowState.Normal)
            {
                SyriRia.RegEdit.SaveSetting("HKEY_CURRENT_USER\\Software\\Example Vendor\\DbScanner\\ExportForm", "Left", this.Left);
                SyriRia.RegEdit.SaveSetting("HKEY_CURRENT_USER\\Software\\Example Vendor\\DbScanner\\ExportForm", "Top", this.Top);
                SyriRia.RegEdit.SaveSetting("HKEY_CURRENT_USER\\Software\\Example Vendor\\DbScanner\\ExportForm", "Width", this.Width);
                SyriRia.RegEdit.SaveSetting("HKEY_CURRENT_USER\\Software\\Example Vendor\\DbScanner\\ExportForm", "Height", this.Height);
            }
        }
        /// <summary>
        /// Opens the log in Notepad only for rows whose Status is exactly FAILED. The log sits in
        /// the folder of PathDocName_DL and is named after DocumentName with slashes turned into
        /// underscores, so docs\a.tif with the name B1/D7 gives docs\B1_D7.LOG. The path is quoted
        /// so that spaces survive.
        /// </summary>
        private void gvExportList_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            if (e.Row.Cells["Status"].Text.Equals("FAILED"))
            {
                string logName = Path.Combine(Path.GetDirectoryName(e.Row.Cells["PathDocName_DL"].Value.ToString()), e.Row.Cells["DocumentName"].Value.ToString().Replace('/', '_') + ".LOG");
                Process.Start("notepad.exe", "\"" + logName + "\"");
            }

        }

        /// <summary>
        /// Disposes the components container, which owns the binding source and the timer, before
        /// the base form disposes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code
        /// <summary>
        ///If you modify the contents of the procedure with the code editor, it may be possible to overwrite it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("DocExportInfo", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Deleted");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("DbcDeposited");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Tags");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("DbcFilesTransferred");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Folder");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("DbcProfile");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ScanProfile");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Server");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Port");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn10 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ServerType");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn11 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("DocType");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn12 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("PathDocName_DL");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn13 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Batch_DocumentName");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn14 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Batch");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn15 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("DocumentName");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn16 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Export");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn17 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Pages");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn18 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Sides");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn19 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Status");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn20 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ImageName");
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("ImageName", 0);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn22 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Value");
            Infragistics.Win.UltraWinGrid.ColScrollRegion colScrollRegion1 = new Infragistics.Win.UltraWinGrid.ColScrollRegion(721);
            Infragistics.Win.UltraWinGrid.ColScrollRegion colScrollRegion2 = new Infragistics.Win.UltraWinGrid.ColScrollRegion(598);
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            this.docExportInfoBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.sbrDescription = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
            this.MainForm_Fill_Panel = new System.Windows.Forms.Panel();
            this.gvExportList = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.timerCancelExport = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.docExportInfoBindingSource)).BeginInit();
            this.MainForm_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvExportList)).BeginInit();
            this.SuspendLayout();
            // 
            // docExportInfoBindingSource
            // 
            this.docExportInfoBindingSource.DataSource = typeof(DbArchiveExport.DocExportInfo);
            // 
            // sbrDescription
            // 
            this.sbrDescription.Location = new System.Drawing.Point(0, 428);
            this.sbrDescription.Name = "sbrDescription";
            this.sbrDescription.Size = new System.Drawing.Size(723, 23);
            this.sbrDescription.TabIndex = 2;
            // 
            // MainForm_Fill_Panel
            // 
            this.MainForm_Fill_Panel.Controls.Add(this.gvExportList);
            this.MainForm_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.MainForm_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainForm_Fill_Panel.Location = new System.Drawing.Point(0, 0);
            this.MainForm_Fill_Panel.Name = "MainForm_Fill_Panel";
            this.MainForm_Fill_Panel.Size = new System.Drawing.Size(723, 428);
            this.MainForm_Fill_Panel.TabIndex = 3;
            // 
            // gvExportList
            // 
            this.gvExportList.DataSource = this.docExportInfoBindingSource;
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.gvExportList.DisplayLayout.Appearance = appearance1;
            this.gvExportList.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn1.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Width = 22;
            ultraGridColumn2.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Width = 22;
            ultraGridColumn3.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn3.Header.VisiblePosition = 3;
            ultraGridColumn3.Width = 36;
            ultraGridColumn4.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn4.Header.VisiblePosition = 5;
            ultraGridColumn4.Width = 97;
            ultraGridColumn5.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn5.Header.VisiblePosition = 7;
            ultraGridColumn5.Width = 55;
            ultraGridColumn6.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn6.Header.VisiblePosition = 9;
            ultraGridColumn6.Width = 59;
            ultraGridColumn7.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn7.CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
            ultraGridColumn7.Header.VisiblePosition = 17;
            ultraGridColumn7.Width = 53;
            ultraGridColumn8.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn8.CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
            ultraGridColumn8.Header.VisiblePosition = 16;
            ultraGridColumn8.Hidden = true;
            ultraGridColumn8.Width = 51;
            ultraGridColumn9.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn9.Header.VisiblePosition = 2;
            ultraGridColumn9.Hidden = true;
            ultraGridColumn9.Width = 69;
            ultraGridColumn10.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn10.Header.VisiblePosition = 14;
            ultraGridColumn10.Width = 52;
            ultraGridColumn11.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn11.Header.VisiblePosition = 4;
            ultraGridColumn11.Hidden = true;
            ultraGridColumn11.Width = 57;
            ultraGridColumn12.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn12.Header.VisiblePosition = 6;
            ultraGridColumn12.Hidden = true;
            ultraGridColumn12.Width = 101;
            ultraGridColumn13.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn13.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            ultraGridColumn13.Header.VisiblePosition = 8;
            ultraGridColumn13.Width = 63;
            ultraGridColumn14.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn14.Header.VisiblePosition = 10;
            ultraGridColumn14.Hidden = true;
            ultraGridColumn14.Width = 97;
            ultraGridColumn15.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn15.Header.VisiblePosition = 11;
            ultraGridColumn15.Hidden = true;
            ultraGridColumn15.Width = 126;
            ultraGridColumn16.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn16.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.Edit;
            ultraGridColumn16.Header.VisiblePosition = 12;
            ultraGridColumn16.Width = 120;
            ultraGridColumn17.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn17.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            ultraGridColumn17.Header.VisiblePosition = 13;
            ultraGridColumn17.Width = 40;
            ultraGridColumn18.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn18.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            ultraGridColumn18.Header.VisiblePosition = 15;
            ultraGridColumn18.Width = 39;
            ultraGridColumn19.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn19.CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
            ultraGridColumn19.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            ultraGridColumn19.Header.VisiblePosition = 18;
            ultraGridColumn19.Width = 63;
            ultraGridColumn20.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn20.Header.VisiblePosition = 19;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4,
            ultraGridColumn5,
            ultraGridColumn6,
            ultraGridColumn7,
            ultraGridColumn8,
            ultraGridColumn9,
            ultraGridColumn10,
            ultraGridColumn11,
            ultraGridColumn12,
            ultraGridColumn13,
            ultraGridColumn14,
            ultraGridColumn15,
            ultraGridColumn16,
            ultraGridColumn17,
            ultraGridColumn18,
            ultraGridColumn19,
            ultraGridColumn20});
            ultraGridColumn22.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ultraGridColumn22.Header.VisiblePosition = 0;
            ultraGridColumn22.Width = 560;
            ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn22});
            this.gvExportList.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.gvExportList.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            this.gvExportList.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gvExportList.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.gvExportList.DisplayLayout.ColScrollRegions.Add(colScrollRegion1);
            this.gvExportList.DisplayLayout.ColScrollRegions.Add(colScrollRegion2);
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.gvExportList.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gvExportList.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.gvExportList.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gvExportList.DisplayLayout.GroupByBox.Hidden = true;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gvExportList.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.gvExportList.DisplayLayout.MaxColScrollRegions = 1;
            this.gvExportList.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gvExportList.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.gvExportList.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.gvExportList.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gvExportList.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            this.gvExportList.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gvExportList.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.gvExportList.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.gvExportList.DisplayLayout.Override.CellAppearance = appearance8;
            this.gvExportList.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.CellSelect;
            this.gvExportList.DisplayLayout.Override.CellPadding = 0;
            this.gvExportList.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.FilterRow;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.gvExportList.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlignAsString = "Left";
            this.gvExportList.DisplayLayout.Override.HeaderAppearance = appearance10;
            this.gvExportList.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gvExportList.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            this.gvExportList.DisplayLayout.Override.RowAppearance = appearance11;
            this.gvExportList.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gvExportList.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            this.gvExportList.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gvExportList.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gvExportList.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.gvExportList.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.gvExportList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gvExportList.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gvExportList.Location = new System.Drawing.Point(0, 0);
            this.gvExportList.Name = "gvExportList";
            this.gvExportList.Size = new System.Drawing.Size(723, 428);
            this.gvExportList.TabIndex = 0;
            this.gvExportList.Text = "ultraGrid1";
            this.gvExportList.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(gvExportList_DoubleClickRow);
            this.gvExportList.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.gvExportList_InitializeRow);
            // 
            // timerCancelExport
            // 
            this.timerCancelExport.Interval = 250;
            this.timerCancelExport.Tick += new System.EventHandler(this.timerCancelExport_Tick);
            // 
            // frmExportForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(723, 451);
            this.Controls.Add(this.MainForm_Fill_Panel);
            this.Controls.Add(this.sbrDescription);
            this.Name = "frmExportForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "DbArchive/DbCapture Export";
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmExportForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.docExportInfoBindingSource)).EndInit();
            this.MainForm_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gvExportList)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

    }
}
