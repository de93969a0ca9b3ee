/*
 * Runs the scanner executable in a child process against a fresh Station, then checks what the
 * archive store, the login store and the batch folders hold after it exits. Each test writes
 * batches into the scanning folder with Station.Batch. It then calls Run with the shared sign-in
 * prefix plus a password and, in one test, a -b folder, and reads the stores back as XML. The
 * cases are an export with one document refused, a wrong password, a batch folder given on the
 * command line, and a DbCapture session the licence refuses.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DbScanner.BusinessEntities;
using DbScanner.Helpers;
using Xunit;

namespace Security.Tests.Export
{
	/// <summary>DbScanner -s -o -u -p [-b]: signs in, exports every validated batch to the servers and ends without a window.</summary>
	public class SilentExportTests
	{
		/// <summary>
		/// The trailing space lets each test append its -p and -b arguments directly, and each flag
		/// carries its value with no space between them.
		/// </summary>
		private const string SignIn = "-slocalhost -o32000 -uadmin ";
		/// <summary>
		/// A non-deferred profile exporting to DbArchive into the INVOICES table, used by every
		/// test except the DbCapture one, which builds its own.
		/// </summary>
		private readonly ScanProfile invoices = Station.Profile("Invoices", DestinationType.DbArchive, "INVOICES", false);

		private static XElement Invoices(Station station)
		{
			// Loads the archive store from disk on each call, so it shows what the finished run
			// wrote; Single throws unless exactly one INVOICES document type exists.
			return station.Store("archive").Elements("DocumentType").Single(t => (string)t.Attribute("name") == "INVOICES");
		}

		[Fact]
		public void ASilentRunStoresEveryValidatedBatchInDbArchiveAndEnds()
		{
			using (Station station = new Station(invoices))
			{
				// Validated, two pages and every field present: the only document the test expects
				// to be stored.
				station.Batch("B1", invoices, BatchState.Validated, 2, "D1|INVOICE_DATE=2024-03-05|SUPPLIER=Delta Foods|BARCODE=INV-0100");
				// Only checked, so the run must leave this batch in the scanning folder.
				station.Batch("B2", invoices, BatchState.Checked, 1, "D1|INVOICE_DATE=2024-03-06|SUPPLIER=Echo Ltd");
				// Validated but without INVOICE_DATE, which the assertions below expect the
				// archive to refuse.
				station.Batch("B3", invoices, BatchState.Validated, 1, "D1|SUPPLIER=No date");

				// The captured process output is the failure message, so a nonzero exit shows what
				// the program printed.
				Assert.True(station.Run(SignIn + "-padmin", 60) == 0, station.Output.ToString());

				// The document is a row of its table with its field values and its two pages as one BLOB.
				XElement row = Invoices(station).Elements("Row").Single(r => (string)r.Attribute("SUPPLIER") == "Delta Foods");
				// The year-month-day value given to the batch is stored as day/month/year.
				Assert.Equal("05/03/2024", (string)row.Attribute("INVOICE_DATE"));
				// The row's BLOB attribute is the id of a Blob element in the same store.
				XElement blob = station.Store("archive").Elements("Blob").Single(b => (string)b.Attribute("id") == (string)row.Attribute("BLOB"));
				// Only pages whose files exist under the archive folder are counted, so two proves
				// both TIF pages arrived.
				Assert.Equal(2, blob.Elements("Page").Count(p => File.Exists(Path.Combine(station.Root, "archive", (string)p.Attribute("file")))));

				// Only validated batches left the scanning folder; the stored one went on to the exported folder whole.
				Assert.Equal(new[] { "B2" }, Directory.GetDirectories(station.Folder("BatchScanningFolder")).Select(Path.GetFileName).ToArray());
				// D1P2F.TIF is the second page's name as Station.Batch builds it, so its presence
				// shows the last page moved with the batch.
				Assert.True(File.Exists(Path.Combine(station.Folder("BatchExportedToDbArchiveFolder"), "B1", "D1P2F.TIF")));
				// No session is left in the login store, so the run ended the session it opened.
				Assert.Empty(station.Store("login").Elements("Session"));

				// The archive refused B3's document (a required date is missing): it waits in the export folder with its log.
				string export = station.Folder("BatchExportToDbArchiveFolder");
				Assert.Equal(new[] { "B3" }, Directory.GetDirectories(export).Select(Path.GetFileName).ToArray());
				// Each refused document gets its own log, named batch_document.LOG, inside its
				// batch folder.
				Assert.Contains("INVOICE_DATE: Value is required", File.ReadAllText(Path.Combine(export, "B3", "B3_D1.LOG")));
				// The export log beside the batches holds one line per document: batch/document,
				// then OK or FAILED with the reason.
				string[] log = File.ReadAllLines(Path.Combine(export, "DbArchiveExport.log"));
				Assert.Contains("B1/D1: OK", log);
				Assert.Contains("B3/D1: FAILED INVOICE_DATE: Value is required", log);
			}
		}

		[Fact]
		public void AWrongPasswordEndsTheRunWithoutADialogOrAnExport()
		{
			using (Station station = new Station(invoices))
			{
				station.Batch("B1", invoices, BatchState.Validated, 1, "D1|INVOICE_DATE=2024-03-05|SUPPLIER=Delta Foods");

				// The exit code is still 0 after a refused sign-in; the timeout in Run is what
				// catches a dialog waiting for an answer.
				Assert.Equal(0, station.Run(SignIn + "-pwrong", 30));

				// The batch file, named like its folder, is still in the scanning folder, so
				// nothing was moved.
				Assert.True(File.Exists(Path.Combine(station.Folder("BatchScanningFolder"), "B1", "B1")));
				Assert.Empty(Directory.GetFileSystemEntries(station.Folder("BatchExportToDbArchiveFolder")));
				// The login store's nextSid counter must still read 1000, showing no session id
				// was handed out.
				Assert.Equal(1000, (int)station.Store("login").Attribute("nextSid"));
			}
		}

		[Fact]
		public void BNamesTheFolderWhereTheBatchesAreSearched()
		{
			using (Station station = new Station(invoices))
			{
				// B1 is written and its scanning folder is moved to Other. A fresh scanning folder
				// then gets B2, so -b must make the run take B1 from Other and leave B2 alone.
				station.Batch("B1", invoices, BatchState.Validated, 1, "D1|INVOICE_DATE=2024-03-05|SUPPLIER=Delta Foods");
				string other = station.Folder("Other");
				Directory.Move(station.Folder("BatchScanningFolder"), other);
				Directory.CreateDirectory(station.Folder("BatchScanningFolder"));
				station.Batch("B2", invoices, BatchState.Validated, 1, "D1|INVOICE_DATE=2024-03-06|SUPPLIER=Echo Ltd");

				Assert.True(station.Run(SignIn + "-padmin -b" + other, 60) == 0, station.Output.ToString());

				// Skips the first five rows, which this test did not add, and expects only B1's
				// supplier after them.
				Assert.Equal(new[] { "Delta Foods" }, Invoices(station).Elements("Row").Skip(5).Select(r => (string)r.Attribute("SUPPLIER")));
				Assert.Empty(Directory.GetDirectories(other));
				// The program writes its own log into the folder named by -b.
				Assert.True(File.Exists(Path.Combine(other, "DbScanner.log")));
				Assert.True(Directory.Exists(Path.Combine(station.Folder("BatchScanningFolder"), "B2")));
			}
		}

		[Fact]
		public void ADbCaptureUserStaysBehindTheRefusedLicence()
		{
			// A DbCapture profile writing into the same INVOICES table.
			ScanProfile claims = Station.Profile("Claims", DestinationType.DbCapture, "INVOICES", false);
			using (Station station = new Station(claims))
			{
				XDocument login = XDocument.Load(Path.Combine(station.Root, "login", "DbLogin.xml"));
				// Adds a DbCapture element under admin's Live data in the copied login store
				// before the run.
				login.Root.Elements("Account").Single(a => (string)a.Attribute("name") == "admin").Descendants("Live").First().Add(new XElement("DbCapture"));
				login.Save(Path.Combine(station.Root, "login", "DbLogin.xml"));
				station.Batch("C1", claims, BatchState.Validated, 1, "D1|INVOICE_NO=7|SUPPLIER=Hotel");
				// A document exported while a session was granted, as Batch.Export leaves it.
				string exported = Directory.CreateDirectory(Path.Combine(station.Folder("BatchExportToDbCaptureFolder"), "C0")).FullName;
				File.WriteAllLines(Path.Combine(exported, "C0.bl"), new[] { "\"D1\"" });
				File.WriteAllLines(Path.Combine(exported, "D1.dl"), new[] { "\"D1\"", "\"D1F.TIF\",0,\"\",0" });
				File.WriteAllLines(Path.Combine(exported, "D1.tag"), new[] { "INVOICES", "INVOICE_NO:6" });
				// Host, port 31418 and DbCapture, the port Station.Batch gives DbCapture batches.
				File.WriteAllLines(Path.Combine(exported, "D1.sl"), new[] { "localhost", "31418", "DbCapture" });
				File.WriteAllLines(Path.Combine(exported, "D1.pl"), new[] { "Claims", "INVOICES" });
				// Reuses C1's first page as C0's exported image.
				File.Copy(Path.Combine(station.Folder("BatchScanningFolder"), "C1", "D1P1F.TIF"), Path.Combine(exported, "D1F.TIF"));

				Assert.True(station.Run(SignIn + "-padmin", 60) == 0, station.Output.ToString());

				// The licence refused the session: the batch keeps its place and nothing reached the server.
				Assert.True(File.Exists(Path.Combine(station.Folder("BatchScanningFolder"), "C1", "C1")));
				// No Upload folder appeared in the capture store, so nothing was sent.
				Assert.False(Directory.Exists(Path.Combine(station.Root, "capture", "Upload")));
				// The refusal is logged beside C0's files as C0_D1.LOG.
				Assert.Contains("not authorised to use DbCapture", File.ReadAllText(Path.Combine(exported, "C0_D1.LOG")));
				Assert.Empty(station.Store("login").Elements("Session"));
			}
		}
	}
}
