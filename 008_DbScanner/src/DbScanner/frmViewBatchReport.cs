/*
 * Displays a checking report for a list of batches and lets the user save or print it. The
 * constructor keeps the batch list and restores the window's position and size from the registry.
 * When the form is first shown, DbScannerHelper fills the Batch, Document and Page tables and the
 * shared profileLog. The Batch and Document tables are then bound to a two-band grid. Save and
 * Print both write profileLog as text, and printing also relies on the fileToPrint and printFont
 * fields being set before printDocument.Print() raises PrintPage.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using DbScanner.BusinessEntities;
using DbScanner.Helpers;
using COA.Globalization;
using COA.Infrastructure.Common.MessageBoxEx;
using System.Data;
using Infragistics.Win.UltraWinGrid;
using System.Drawing.Printing;
using System.Drawing;
using DbScanner.Properties;

namespace DbScanner
{
	public partial class frmViewBatchReport : BaseForm
	{
		public frmViewBatchReport(List<string> invalidBatch)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			UIFactory.Instance.AddForm(this);
			// Kept until the Shown handler, where it is passed to GetBatchesCheckingData to build
			// the grid data and the log.
			lstInvalidBatch = invalidBatch;

			// Each default applies only when no value is stored under the key; FormClosing writes
			// Left, Top, Width and Height back under the same key.
			this.Left = SyriRia.RegEdit.GetSetting("HKEY_CURRENT_USER\\Software\\Northwind Imaging\\DbScanner\\ViewBatchReport", "Left", 200);
			this.Top = SyriRia.RegEdit.GetSetting("HKEY_CURRENT_USER\\Software\\Northwind Imaging\\DbScanner\\ViewBatchReport", "Top", 100);
			this.Width = SyriRia.RegEdit.GetSetting("HKEY_CURRENT_USER\\Software\\Northwind Imaging\\DbScanner\\ViewBatchReport", "Width", 861);
			this.Height = SyriRia.RegEdit.GetSetting("HKEY_CURRENT_USER\\Software\\Northwind Imaging\\DbScanner\\ViewBatchReport", "Height", 509);
			// The stored State is cast directly to FormWindowState, and its default of 0 is
			// FormWindowState.Normal.
			System.Windows.Forms.FormWindowState windowState = (System.Windows.Forms.FormWindowState)
				(SyriRia.RegEdit.GetSetting("HKEY_CURRENT_USER\\Software\\Northwind Imaging\\DbScanner\\ViewBatchReport", "State", 0));
			WindowState = windowState;
		}

		private void toolbarsManager_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
		{
			// The menu item and the toolbar button for each command share one action. Any other
			// key, such as the mnFile popup, is ignored.
			switch (e.Tool.Key)
			{
				case "mniSaveReport":
				case "tbiSave":
					SaveReport();
					break;
				case "tbiPrint":
				case "mniPrintReport":
					PrintTextFile();
					break;
				default:
					break;
			}
		}

		#region Event handles

		private void frmViewBatchReport_Load(object sender, EventArgs e)
		{
		}

		private void frmViewBatchReport_Shown(object sender, EventArgs e)
		{
			m_BatchesDataSet = new System.Data.DataSet();
			m_BatchesDataSet.Reset();
			m_BatchesDataSet.Relations.Clear();
			m_BatchesDataSet.Tables.Clear();

			m_BatchTable = DbScannerHelper.CreateBatchCheckingTable();
			m_DocumentTable = DbScannerHelper.CreateDocumentCheckingTable();
			m_PageTable = DbScannerHelper.CreatePageTable();

			// The tables and profileLog are passed by ref. This call is the only place in this
			// form where profileLog is assigned, so SaveReport and PrintTextFile write whatever it
			// holds at that point.
			DbScannerHelper.GetBatchesCheckingData(ref m_BatchTable, ref m_DocumentTable, ref m_PageTable, lstInvalidBatch, ref profileLog);

			m_BatchesDataSet.Tables.Add(m_BatchTable);
			m_BatchesDataSet.Tables.Add(m_DocumentTable);
			// The lookups by name need the helper's tables to be named "Batch" and "Document".
			// This relation is what creates grid band 1, so each batch row lists its documents as
			// child rows.
			m_BatchesDataSet.Relations.Add("Batch_Document", m_BatchesDataSet.Tables["Batch"].Columns["BatchId"], m_BatchesDataSet.Tables["Document"].Columns["BatchId"]);

			gridMain.DataSource = m_BatchesDataSet;
			// The first batch is selected only when the grid has rows and nothing is active yet.
			if (gridMain.Rows.Count > 0 && gridMain.ActiveRow == null)
			{
				gridMain.ActiveRow = gridMain.Rows[0];
				gridMain.Selected.Rows.Add(gridMain.ActiveRow);
			}


			// Sort
			gridMain.DisplayLayout.Bands[0].SortedColumns.Add("Status", false);

			// Columns
			gridMain.DisplayLayout.Bands[0].Columns["BatchId"].Hidden = true;
			gridMain.DisplayLayout.Bands[0].Columns["Name"].Header.Caption = MessageFactory.GetString("TreeView_Batch_Name");
			gridMain.DisplayLayout.Bands[0].Columns["Name"].MinWidth = 30;
			gridMain.DisplayLayout.Bands[0].Columns["Status"].Header.Caption = MessageFactory.GetString("Status");
			gridMain.DisplayLayout.Bands[0].Columns["Expected"].Header.Caption = MessageFactory.GetString("Expected");
			gridMain.DisplayLayout.Bands[0].Columns["Actual"].Header.Caption = MessageFactory.GetString("Actual");

			// Every band-0 column is set to NoEdit, so no batch cell can be edited.
			for (int i = 0; i < gridMain.DisplayLayout.Bands[0].Columns.Count; i++)
			{
				gridMain.DisplayLayout.Bands[0].Columns[i].CellActivation = Activation.NoEdit;
			}

			// The column is hidden after the sort is added, so rows stay ordered by Status
			// descending. InitializeRow still reads the hidden value to pick an icon.
			gridMain.DisplayLayout.Bands[0].Columns["Status"].Hidden = true;
			gridMain.DisplayLayout.Bands[0].Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
			gridMain.DisplayLayout.Bands[0].ColHeadersVisible = true;
			gridMain.DisplayLayout.Bands[0].Override.HeaderPlacement = Infragistics.Win.UltraWinGrid.HeaderPlacement.FixedOnTop;

			gridMain.DisplayLayout.Bands[1].SortedColumns.Add("Status", false);

			// Columns
			gridMain.DisplayLayout.Bands[1].Columns["DocumentId"].Hidden = true;
			gridMain.DisplayLayout.Bands[1].Columns["BatchId"].Hidden = true;
			gridMain.DisplayLayout.Bands[1].Columns["Name"].Header.Caption = MessageFactory.GetString("TreeView_DocumentName");
			gridMain.DisplayLayout.Bands[1].Columns["Name"].MinWidth = 30;
			gridMain.DisplayLayout.Bands[1].Columns["Name"].CellActivation = Activation.NoEdit;
			gridMain.DisplayLayout.Bands[1].Columns["Status"].CellActivation = Activation.NoEdit;
			gridMain.DisplayLayout.Bands[1].Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
			gridMain.DisplayLayout.Bands[1].ColHeadersVisible = false;
		}

		#endregion

		#region Commands
		private void gridMain_InitializeRow(object sender, InitializeRowEventArgs e)
		{
			try
			{
				// Status 0 shows the New icon, 4 shows Error and 3 shows OK; any other number
				// leaves Name without an image. If Status is empty or not numeric, int.Parse
				// throws and the empty catch skips the rest, so that row also keeps its default
				// height.
				if (int.Parse(e.Row.Cells["Status"].Text) == 0)
				{
					e.Row.Cells["Name"].Appearance.Image = Resources.New24;
				}
				else if (int.Parse(e.Row.Cells["Status"].Text) == 4)
				{

					e.Row.Cells["Name"].Appearance.Image = Resources.Error24;
				}
				else if (int.Parse(e.Row.Cells["Status"].Text) == 3)
				{

					e.Row.Cells["Name"].Appearance.Image = Resources.OK24;
				}

				// The 24-pixel height fits the 24-pixel icons set above.
				e.Row.Height = 24;
				e.Row.Appearance.TextVAlign = Infragistics.Win.VAlign.Middle;



			}
			catch
			{ }
		}
		/// <summary>
		///  "printDocument" event handler, assigned in InitializeComponent.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void printDocument_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			float linesPerPage = 0;
			float yPos = 0;
			int count = 0;
			float leftMargin = e.MarginBounds.Left;
			float topMargin = e.MarginBounds.Top;
			string line = null;

			// Calculate the number of lines per page.
			linesPerPage = e.MarginBounds.Height / printFont.GetHeight(e.Graphics);

			// Print each line of the file.
			for (count = 0; count < linesPerPage; count++)
			{
				// fileToPrint stays open across PrintPage calls, so each page continues from the
				// line where the previous page stopped.
				line = fileToPrint.ReadLine();
				if (line == null)
				{
					break;
				}
				// For example, a margin height of 900 with a font height of 16 gives linesPerPage
				// 56.25. The loop then draws counts 0 to 56, which is 57 lines, the last one at
				// topMargin + 896.
				yPos = topMargin + (count * printFont.GetHeight(e.Graphics));
				e.Graphics.DrawString(line, printFont, Brushes.Black, leftMargin, yPos, new StringFormat());
			}

			// If PrintPage sets HasMorePages to true, another PrintPage event is
			// raised.
			if (line != null)
				e.HasMorePages = true;
		}

		/// <summary>
		/// Print the report on the printer chosen in the print dialog.
		/// </summary>
		private void PrintTextFile()
		{
			try
			{
				if (printDialog.ShowDialog() == DialogResult.OK)
				{
					printDocument.PrinterSettings = printDialog.PrinterSettings;
					// StandardPrintController prints without the default status dialog.
					printDocument.PrintController = new StandardPrintController();

					string tmp = Path.GetTempPath();
					// The tick count makes the temporary file name unique.
					string fileName = tmp + "\\" + DateTime.Now.Ticks + ".txt";

					// The log is written to a file first and then read back line by line by
					// printDocument_PrintPage.
					DbScannerHelper.SaveLog(profileLog, fileName);
					// ...And print the file.
					fileToPrint = new System.IO.StreamReader(fileName);
					printFont = new Font("Arial", 10);
					// Print raises PrintPage until HasMorePages stays false, and only then is the
					// reader closed.
					printDocument.Print();
					// Close the file.
					fileToPrint.Close();
				}
			}
			catch
			{
				// Any exception in this block shows the printer message, including failures in
				// SaveLog or in opening the file.
				MessageBoxEx.ShowErrorMessage(COA.Globalization.MessageFactory.GetString("Invalid_Printer"), "DbScanner");
			}
		}

		private void SaveReport()
		{
			SaveFileDialog saveFileDialog1 = new SaveFileDialog();

			saveFileDialog1.Title = MessageFactory.GetString("Save_File_As");
			saveFileDialog1.DefaultExt = "txt";
			saveFileDialog1.FileName = "*.txt";
			saveFileDialog1.Filter = "Text Only (*.txt*)|*.txt| All Files (*.*)|*.*";
			// On Cancel nothing is written.
			if (saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				DbScannerHelper.SaveLog(profileLog, saveFileDialog1.FileName);
			}
		}
		#endregion

		private void frmViewBatchReport_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Bounds are saved only in the Normal state, so a maximized or minimized close keeps
			// the last normal size in the registry.
			if (WindowState == FormWindowState.Normal)
			{
				SyriRia.RegEdit.SaveSetting("HKEY_CURRENT_USER\\Software\\Northwind Imaging\\DbScanner\\ViewBatchReport", "Left", this.Left);
				SyriRia.RegEdit.SaveSetting("HKEY_CURRENT_USER\\Software\\Northwind Imaging\\DbScanner\\ViewBatchReport", "Top", this.Top);
				SyriRia.RegEdit.SaveSetting("HKEY_CURRENT_USER\\Software\\Northwind Imaging\\DbScanner\\ViewBatchReport", "Width", this.Width);
				SyriRia.RegEdit.SaveSetting("HKEY_CURRENT_USER\\Software\\Northwind Imaging\\DbScanner\\ViewBatchReport", "Height", this.Height);
			}
			// The dialog result is OK whichever way the form is closed.
			DialogResult = DialogResult.OK;
		}
	}
}
