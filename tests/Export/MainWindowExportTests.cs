/*
 * Drives Export, Export Deferred and start-up clean-up in the main window. A Station provides the
 * stores and batch folders, and a Desk provides the environment, settings key and scan source. The
 * tests then check the files left in those folders and the rows in the archive store. The window
 * work runs inside AcquireUi.Run, which is also given a step for each window that work is expected
 * to open. ExportWindow records each document's status from an export window and closes it, and
 * Answer presses a message-box button and collects into a list.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DbArchiveExport;
using DbScanner;
using DbScanner.BusinessEntities;
using DbScanner.Helpers;
using Xunit;
using static Security.Tests.DbAcquire.AcquireUi;

namespace Security.Tests.Export
{
	/// <summary>Export and Export Deferred run from the main window on the selected validated batches.</summary>
	[Collection("DbScanner statics")]
	public class MainWindowExportTests
	{
		/// <summary>The export window, once its run has given every document a status: its statuses, then closed.</summary>
		private static Step ExportWindow(List<string> statuses)
		{
			// Each status reads document name then status, for example "B1/D1 OK".
			return On("frmExportForm", f => { statuses.AddRange(((frmExportForm)f).list.Select(i => i.DocumentName + " " + i.Status)); f.Close(); },
				f => ((frmExportForm)f).list.All(i => i.Status != ""));
		}

		[Fact]
		public void ExportSendsTheSelectedBatchesToTheirExportFoldersAndTheServer()
		{
			ScanProfile invoices = Station.Profile("Invoices", DestinationType.DbArchive, "INVOICES", false);
			// The two profiles differ only in their last argument; only B2, built on the second,
			// is expected in the deferred folder.
			ScanProfile later = Station.Profile("Later", DestinationType.DbArchive, "INVOICES", true);
			using (Station station = new Station(invoices, later))
			using (Desk desk = new Desk(station))
			{
				station.Batch("B1", invoices, BatchState.Validated, 2, "D1|INVOICE_DATE=2024-03-05|SUPPLIER=Delta Foods|BARCODE=INV-0100");
				station.Batch("B2", later, BatchState.Validated, 1, "D1|INVOICE_DATE=2024-03-06|SUPPLIER=Echo Ltd");
				string deferred = Path.Combine(station.Folder("DeferredExportFolder"), "B2");
				List<string> statuses = new List<string>();

				Run(() =>
				{
					desk.Start();
					// Exec selects every listed batch before running the export command.
					desk.Exec("tbiExport", DbScannerHelper.Batches.ToArray<object>());

					// Both batches left the list; the deferred one waits in the deferred folder as Batch.Export wrote it.
					Assert.Empty(DbScannerHelper.Batches);
					// The deferred folder holds the .bl list of documents, the .dl list of each
					// document with its page image, the .tag tags with the date in day/month/year
					// form, the .sl server details and the .pl profile and document type.
					Assert.Equal(new[] { "\"D1\"" }, File.ReadAllLines(Path.Combine(deferred, "B2.bl")));
					Assert.Equal(new[] { "\"D1\"", "\"D1P1F.TIF\",0,\"\",0" }, File.ReadAllLines(Path.Combine(deferred, "D1.dl")));
					Assert.Equal(new[] { "INVOICES", "INVOICE_DATE:06/03/2024", "SUPPLIER:Echo Ltd" }, File.ReadAllLines(Path.Combine(deferred, "D1.tag")));
					Assert.Equal(new[] { "localhost", "31417", "DbArchive" }, File.ReadAllLines(Path.Combine(deferred, "D1.sl")));
					Assert.Equal(new[] { "Later", "INVOICES" }, File.ReadAllLines(Path.Combine(deferred, "D1.pl")));
					Assert.True(File.Exists(Path.Combine(deferred, "D1P1F.TIF")));

					// This opens the second export window, so ExportWindow is passed twice.
					desk.Exec("tbiExportDeferred");
					desk.Form.Close();
				}, ExportWindow(statuses), ExportWindow(statuses));

				// B1 comes from the first export and B2 from the deferred one, in that order.
				Assert.Equal(new[] { "B1/D1 OK", "B2/D1 OK" }, statuses);
				// The last two INVOICES rows in the archive store carry the two batches'
				// suppliers, in export order.
				Assert.Equal(new[] { "Delta Foods", "Echo Ltd" }, station.Store("archive").Elements("DocumentType").Single(t => (string)t.Attribute("name") == "INVOICES")
					.Elements("Row").Skip(5).Select(r => (string)r.Attribute("SUPPLIER")));
				Assert.Empty(Directory.GetDirectories(station.Folder("BatchScanningFolder")));
				Assert.Empty(Directory.GetDirectories(station.Folder("DeferredExportFolder")));
				// The deferred batch ends up in the exported-to-archive folder, tag file included.
				Assert.True(File.Exists(Path.Combine(station.Folder("BatchExportedToDbArchiveFolder"), "B2", "D1.tag")));
			}
		}

		[Fact]
		public void ABatchLockedElsewhereIsNotExportedAndStaysInTheList()
		{
			ScanProfile invoices = Station.Profile("Invoices", DestinationType.DbArchive, "INVOICES", false);
			using (Station station = new Station(invoices))
			using (Desk desk = new Desk(station))
			{
				station.Batch("B1", invoices, BatchState.Validated, 1, "D1|INVOICE_DATE=2024-03-05|SUPPLIER=Delta Foods");
				List<string> messages = new List<string>();

				Run(() =>
				{
					desk.Start();
					// Another station locks the batch after this one listed it: the export says so and leaves the batch.
					File.WriteAllText(Path.Combine(station.Folder("BatchScanningFolder"), "B1.lck"), "jdoe,elsewhere,42,Edit");
					desk.Exec("tbiExport", DbScannerHelper.Batches.ToArray<object>());
					// The locked batch stays in the list.
					Assert.Equal(new[] { "B1" }, DbScannerHelper.Batches.Select(b => b.Name));
					desk.Form.Close();
				}, Answer(DialogResult.OK, messages));

				// Exactly one message box appears, and it is answered OK.
				Assert.Equal(new[] { "DbScanner" }, messages);
				Assert.True(File.Exists(Path.Combine(station.Folder("BatchScanningFolder"), "B1", "B1")));
				// Nothing reaches the export-to-archive folder.
				Assert.Empty(Directory.GetDirectories(station.Folder("BatchExportToDbArchiveFolder")));
			}
		}

		[Fact]
		public void StartingRemovesExportedBatchesKeptLongerThanTheDaysToKeep()
		{
			ScanProfile invoices = Station.Profile("Invoices", DestinationType.DbArchive, "INVOICES", false);
			using (Station station = new Station(invoices))
			using (Desk desk = new Desk(station, "DaysRemoveExportedBatch", 7))
			{
				string[] old = { Path.Combine(station.Folder("BatchExportedToDbArchiveFolder"), "B1"), Path.Combine(station.Folder("BatchExportedToDbCaptureFolder"), "C1") };
				string recent = Directory.CreateDirectory(Path.Combine(station.Folder("BatchExportedToDbArchiveFolder"), "B2")).FullName;
				// The two old folders, one in each exported folder, are dated 8 days back, beyond
				// the 7 kept; B2 keeps today's time.
				foreach (string folder in old)
					Directory.SetLastWriteTime(Directory.CreateDirectory(folder).FullName, System.DateTime.Now.AddDays(-8));

				// No steps are given, since starting and closing are expected to open no dialog.
				Run(() =>
				{
					desk.Start();
					desk.Form.Close();
				});

				Assert.False(old.Any(Directory.Exists));
				Assert.True(Directory.Exists(recent));
			}
		}
	}
}
