/*
 * Runs the export of scanned batches to DbCapture end to end against a temp capture store. The
 * constructor points DBCAPTURE_STORE and DbScannerHelper's static folders at a fresh temp tree
 * holding one INVOICES profile, and Dispose puts the saved values back. Each test lays out batch
 * folders under Export, has DocExportManager collect them, and calls DbScannerHelper.ProcessExport
 * to deliver them over a WCF connection to localhost port 31450. The class is in the DbScanner
 * statics collection because it changes process-wide statics and the environment.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DbArchiveExport;
using DbCapCommon;
using DbScanner.BusinessEntities;
using DbScanner.Helpers;
using Xunit;

namespace Security.Tests.Scanner
{
	[Collection("DbScanner statics")]
	public class ExportTests : IDisposable
	{
		private readonly string root = Path.Combine(Path.GetTempPath(), "DbScannerExport_" + Guid.NewGuid().ToString("N"));
		private readonly string exportFolder, exportedFolder, store;
		/// <summary>
		/// Field initializers run before the constructor body, so these hold the values from before
		/// the test changes them.
		/// </summary>
		private readonly string oldStore = Environment.GetEnvironmentVariable("DBCAPTURE_STORE");
		private readonly string oldScanning = DbScannerHelper.BatchScanningFolder, oldExported = DbScannerHelper.BatchExportedToDbCaptureFolder;
		private readonly object oldTransfer = DbScannerHelper.m_filetransfer;

		public ExportTests()
		{
			exportFolder = Directory.CreateDirectory(Path.Combine(root, "Export")).FullName;
			exportedFolder = Directory.CreateDirectory(Path.Combine(root, "Exported")).FullName;
			store = Directory.CreateDirectory(Path.Combine(root, "Capture")).FullName;
			// A store with a single profile, INVOICES, with fields INVOICE_NO and SUPPLIER; any
			// other profile name has nothing to match.
			File.WriteAllText(Path.Combine(store, "Profiles.xml"),
				"<CaptureStore version=\"103\" permissions=\"1\"><Profile name=\"INVOICES\" display=\"Invoices\">" +
				"<Field name=\"INVOICE_NO\" display=\"Invoice\" location=\"0\" type=\"0\" hidden=\"0\" />" +
				"<Field name=\"SUPPLIER\" display=\"Supplier\" location=\"1\" type=\"0\" hidden=\"0\" /></Profile></CaptureStore>");
			Environment.SetEnvironmentVariable("DBCAPTURE_STORE", store);
			DbScannerHelper.BatchScanningFolder = Directory.CreateDirectory(Path.Combine(root, "Scanning")).FullName;
			DbScannerHelper.BatchExportedToDbCaptureFolder = exportedFolder;
			DbScannerHelper.isSilentMode = true;
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("DBCAPTURE_STORE", oldStore);
			DbScannerHelper.BatchScanningFolder = oldScanning;
			DbScannerHelper.BatchExportedToDbCaptureFolder = oldExported;
			DbScannerHelper.m_filetransfer = oldTransfer;
			DbScannerHelper.isSilentMode = false;
			Directory.Delete(root, true);
		}

		// Writes a batch folder as Batch.Export leaves it for a DbCapture document.
		private void ExportedBatch(string batch, params string[] documents)
		{
			string dir = Directory.CreateDirectory(Path.Combine(exportFolder, batch)).FullName;
			List<string> names = new List<string>();
			foreach (string doc in documents)
			{
				// "D1@INVOICES" splits into the document name D1 and the profile INVOICES. The
				// document gets an image, a .dl naming it, a .tag with the profile then field
				// values, a .sl with host, port and name, and a .pl.
				string[] parts = doc.Split('@');	// document@capture profile
				names.Add("\"" + parts[0] + "\"");
				File.WriteAllText(Path.Combine(dir, parts[0] + "F.tif"), "image");
				File.WriteAllLines(Path.Combine(dir, parts[0] + ".dl"), new[] { "\"" + parts[0] + "\"", "\"" + parts[0] + "F.tif\",0,\"\",0" });
				File.WriteAllLines(Path.Combine(dir, parts[0] + ".tag"), new[] { parts[1], "INVOICE_NO:42", "SUPPLIER:ACME" });
				File.WriteAllLines(Path.Combine(dir, parts[0] + ".sl"), new[] { "localhost", "31450", "DbCapture" });
				File.WriteAllLines(Path.Combine(dir, parts[0] + ".pl"), new[] { "Invoices", parts[1] });
			}
			// The batch list holds each document name in quotes, e.g. B1.bl containing "D1".
			File.WriteAllLines(Path.Combine(dir, batch + ".bl"), names.ToArray());
		}

		private List<DocExportInfo> Export(DocExportManager manager)
		{
			object client = null, transfer = null;
			int version = 0;
			string msg = "";
			// The connection must succeed, and its message becomes the assertion text. The
			// transfer object goes into DbScannerHelper's static before ProcessExport runs, and
			// Dispose restores the old one.
			Assert.True(new wcfClientService().ConnectWcf("localhost", ref client, ref transfer, 31450, ref version, ref msg), msg);
			DbScannerHelper.m_filetransfer = transfer;
			Log log = new Log(Path.Combine(root, "DbCaptureExport.log"));
			// Given an empty batch list, the first test expects B1's document to be collected.
			List<DocExportInfo> list = manager.ScanExportDirectory(new List<DocExportInfo>(), new List<Batch>(), exportFolder, log, false);
			DbScannerHelper.ProcessExport(list, manager, null, log);
			return list;
		}

		[Fact]
		public void ExportToDbCaptureDeliversTheDocumentAndMovesTheBatchToExported()
		{
			ExportedBatch("B1", "D1@INVOICES");

			List<DocExportInfo> list = Export(new DocExportManager());

			Assert.Equal("OK", Assert.Single(list).Status);
			// The upload folder and tag file are named batch_document, here B1_D1.
			string uploaded = Path.Combine(store, "Upload", "INVOICES", "B1_D1");
			Assert.True(File.Exists(Path.Combine(uploaded, "D1F.tif")));
			Assert.Equal(new[] { "INVOICE_NO:42", "SUPPLIER:ACME" }, File.ReadAllLines(Path.Combine(uploaded, "B1_D1.tag")));
			// A fully delivered batch leaves Export and appears whole under Exported.
			Assert.False(Directory.Exists(Path.Combine(exportFolder, "B1")));
			Assert.True(File.Exists(Path.Combine(exportedFolder, "B1", "B1.bl")));
		}

		[Fact]
		public void AFailedDocumentStaysInTheExportFolderWithItsLog()
		{
			ExportedBatch("B1", "D1@INVOICES", "D2@NOSUCHPROFILE");

			List<DocExportInfo> list = Export(new DocExportManager());

			// Statuses come back in document order.
			Assert.Equal(new[] { "OK", "FAILED" }, list.ConvertAll(info => info.Status).ToArray());
			string dir = Path.Combine(exportFolder, "B1");
			// Only the failed D2 stays listed and keeps its files. Its log is named B1_D2.LOG, and
			// the batch is not moved.
			Assert.Equal(new[] { "\"D2\"" }, File.ReadAllLines(Path.Combine(dir, "B1.bl")));
			Assert.False(File.Exists(Path.Combine(dir, "D1.dl")));
			Assert.True(File.Exists(Path.Combine(dir, "D2.dl")));
			Assert.Contains("NOSUCHPROFILE", File.ReadAllText(Path.Combine(dir, "B1_D2.LOG")));
			Assert.False(Directory.Exists(Path.Combine(exportedFolder, "B1")));
		}

		[Fact]
		public void OnlyTheBatchesAskedForAreCollected()
		{
			ExportedBatch("B1", "D1@INVOICES");
			ExportedBatch("B2", "D1@INVOICES", "D2@INVOICES");
			Log log = new Log(Path.Combine(root, "DbCaptureExport.log"));

			// Given a list naming only B2, only B2's documents are collected, named
			// "batch/document".
			List<DocExportInfo> list = new DocExportManager().ScanExportDirectory(null, new List<Batch> { new Batch { Name = "B2" } }, exportFolder, log, false);

			Assert.Equal(new[] { "B2/D1", "B2/D2" }, list.ConvertAll(info => info.DocumentName).ToArray());
			Assert.Equal("INVOICES", list[0].DbcProfile);
			// Each document was written with only a front image.
			Assert.Equal(1, list[0].Sides);
		}
	}
}
