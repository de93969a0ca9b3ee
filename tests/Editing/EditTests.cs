/*
 * Exercises the Edit commands of the main window through the MainWindow harness. Each test scans
 * batches, refreshes the tree, selects a batch, document or page, and runs a command with its
 * dialog answers supplied in order. The outcome is then checked on the batch as reread by name.
 * Scan's numbers are page counts of successive documents, as the assertions show: Scan("B1",
 * false, 1, 2) gives pg1F in D1 and pg2F, pg3F in D2.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DbScanner.BusinessEntities;
using DbScanner.Helpers;
using Xunit;
using static Security.Tests.Editing.MainWindow;

namespace Security.Tests.Editing
{
	/// <summary>
	/// The Edit commands of the main window's menus and tree context menus, on batches a scan left, as the batch files
	/// read afterwards.
	/// </summary>
	[Collection("DbScanner statics")]
	public class EditTests
	{
		/// <summary>
		/// The front image name of each page in order, the form most checks compare.
		/// </summary>
		private static string[] Pages(Document document)
		{
			return document.Pages.Select(p => p.ScanImage.FrontFileName).ToArray();
		}

		[Fact]
		public void RenameBatchAndDocumentRefuseATakenName()
		{
			using (MainWindow w = new MainWindow())
			{
				w.Scan("B1", false, 1, 1);
				w.Scan("B2", false, 1);
				w.Refresh();

				w.Select(w.Batch("B1"));
				// "b2" clashes with the existing B2 despite the case, so a second name, B9, is
				// asked for and taken.
				w.Run("cmiRenameBatch", Type("b2"), Type("B9"));
				Assert.False(Directory.Exists(Path.Combine(w.Scanning, "B1")));
				Assert.Equal(2, w.Read("B9").Documents.Count);
				// The renamed batch stays locked by the current user.
				Assert.True(DbScannerHelper.BatchLockedByCurrentUser("B9"));

				w.Select(w.Batch("B9").Documents[0]);
				w.Run("cmiRenameDocument", Type("d2"), Type("INVOICE"));
				Assert.Equal(new[] { "INVOICE", "D2" }, w.Read("B9").Documents.Select(d => d.Name));
				// Four answered dialogs in all: two for each rename.
				Assert.Equal(4, w.Dialogs.Count);
			}
		}

		[Fact]
		public void DeleteBatchKeepsItsFilesInTheDeletedFolderAndLogsTheReason()
		{
			using (MainWindow w = new MainWindow())
			{
				w.Scan("B1", false, 2);
				w.Refresh();

				w.Select(w.Batch("B1"));
				// The typed reason ends up in the scanning log after the user name and DELETED.
				w.Run("cmiDeleteBatch", Type("scanned twice"));

				Assert.False(Directory.Exists(Path.Combine(w.Scanning, "B1")));
				Assert.Null(w.Batch("B1"));
				// The batch file and images are kept under the deleted folder, and the lock file
				// goes.
				Assert.True(File.Exists(Path.Combine(w.Deleted, "B1", "B1")));
				Assert.True(File.Exists(Path.Combine(w.Deleted, "B1", "pg2F.tif")));
				string log = File.ReadAllText(Path.Combine(w.Scanning, "DbScanner.log"));
				Assert.Contains("," + User + ",DELETED,scanned twice", log);
				Assert.False(File.Exists(Path.Combine(w.Scanning, "B1.lck")));
			}
		}

		[Fact]
		public void DeletePageDocumentAndSideAskFirstAndMoveTheImagesToTheDeletedFolder()
		{
			using (MainWindow w = new MainWindow())
			{
				w.Scan("B1", true, 2, 1, 1);
				w.Refresh();
				Batch batch = w.Batch("B1");

				w.Select(batch.Documents[0].Pages[1]);
				// Answering No leaves the page; Yes removes pg2 and moves its back image too.
				w.Run("cmiDeletePage", Press(DialogResult.No));
				Assert.Equal(2, w.Read("B1").Documents[0].Pages.Count);
				w.Run("cmiDeletePage", Press(DialogResult.Yes));
				Assert.Equal(new[] { "pg1F.tif" }, Pages(w.Read("B1").Documents[0]));
				Assert.True(File.Exists(Path.Combine(w.Deleted, "B1", "pg2B.tif")));
				Assert.False(File.Exists(Path.Combine(w.Scanning, "B1", "pg2F.tif")));

				w.Select(batch.Documents[1]);
				// D2 held pg3, which moves to the deleted folder.
				w.Run("cmiDeleteDocument", Press(DialogResult.Yes));
				Assert.Equal(new[] { "D1", "D3" }, w.Read("B1").Documents.Select(d => d.Name));
				Assert.True(File.Exists(Path.Combine(w.Deleted, "B1", "pg3F.tif")));

				w.Select(batch.Documents[0].Pages[0]);
				// Deleting a side removes the back image and keeps the front, so the back name is
				// empty.
				w.Run("cmiDeleteSide", Press(DialogResult.Yes));
				ScanImage sides = w.Read("B1").Documents[0].Pages[0].ScanImage;
				Assert.Equal("pg1F.tif|", sides.FrontFileName + "|" + sides.BackFileName);
			}
		}

		[Fact]
		public void RelegateMovesTheDocumentsPagesIntoThePreviousDocument()
		{
			using (MainWindow w = new MainWindow())
			{
				// D1 has one page and D2 two; relegating D2 merges its pages after D1's, renamed
				// with an A_ prefix.
				w.Scan("B1", false, 1, 2);
				w.Refresh();

				w.Select(w.Batch("B1").Documents[1]);
				w.Run("cmiRelegateToPreviousDocument");

				Document only = Assert.Single(w.Read("B1").Documents);
				Assert.Equal(new[] { "Pg1", "A_Pg1", "A_Pg2" }, only.Pages.Select(p => p.Name));
				Assert.Equal(new[] { "pg1F.tif", "pg2F.tif", "pg3F.tif" }, Pages(only));
			}
		}

		[Fact]
		public void PromoteAPageToANewDocumentAndToANewBatch()
		{
			using (MainWindow w = new MainWindow())
			{
				w.Scan("B1", false, 3);
				w.Refresh();
				Document d1 = w.Batch("B1").Documents[0];

				w.Select(d1.Pages[0]);
				// The harness answers with OK when the first page is promoted, and the batch still
				// has one document.
				w.Run("cmiConvertToDocument", Press(DialogResult.OK));
				Assert.Single(w.Read("B1").Documents);

				w.Select(d1.Pages[1]);
				// Promoting the second page under the name SPLIT moves it and the pages after it
				// into the new document.
				w.Run("cmiConvertToDocument", Type("SPLIT"));
				Assert.Equal(new[] { "pg2F.tif", "pg3F.tif" }, Pages(w.Read("B1").Documents[1]));

				w.Select(w.Batch("B1").Documents[1].Pages[1]);
				// Making pg3 a batch header moves its page and image into a new batch, B7.
				w.Run("cmiConvertToBatchHeader", Type("B7"));
				Assert.Equal(new[] { "pg2F.tif" }, Pages(w.Read("B1").Documents[1]));
				Assert.Equal(new[] { "pg3F.tif" }, Pages(w.Read("B7").Documents.Single()));
				Assert.True(File.Exists(Path.Combine(w.Scanning, "B7", "pg3F.tif")));
				Assert.False(File.Exists(Path.Combine(w.Scanning, "B1", "pg3F.tif")));
				Assert.NotNull(w.Batch("B7"));
			}
		}

		[Fact]
		public void InvalidateAndAdjustNumberOfPagesOfADocument()
		{
			using (MainWindow w = new MainWindow())
			{
				// The batch is marked validated and its document verified on disk before the tree
				// loads it.
				Batch scanned = w.Scan("B1", false, 2);
				scanned.State = BatchState.Validated;
				scanned.Documents[0].lDocVerified = (int)StatusCode.VERIFIED_SUCCESS;
				DbScannerHelper.WriteBatch(scanned);
				w.Refresh();

				w.Select(w.Batch("B1").Documents[0]);
				// Invalidating clears the document's verification, and the batch stops being
				// validated.
				w.Run("cmiInvalidateDocument");
				Batch read = w.Read("B1");
				Assert.Equal((int)StatusCode.NOT_VERIFIED, read.Documents[0].lDocVerified);
				Assert.NotEqual(BatchState.Validated, read.State);

				// Two answers are supplied; the stored page count ends as 3, and the tree shows
				// the document invalid.
				w.Run("cmiAdjustNumberOfPage", Type("300"), Type("3"));
				Assert.Equal(3, w.Read("B1").Documents[0].PagesToExpect);
				Assert.Equal((int)BatchState.Invalid, w.Batch("B1").Documents[0].Status);
			}
		}

		[Fact]
		public void CutAPageAndPasteItIntoADocumentOfAnotherBatch()
		{
			using (MainWindow w = new MainWindow())
			{
				w.Scan("B1", false, 2);
				w.Scan("B2", false, 1);
				w.Refresh();

				w.Select(w.Batch("B1").Documents[0].Pages[0]);
				w.Run("cmiCutPage");
				Assert.Equal(new[] { "pg2F.tif" }, Pages(w.Read("B1").Documents[0]));

				w.Select(w.Batch("B2").Documents[0]);
				// B2 already holds a pg1F.tif, so the pasted image is renamed pg1F_1.tif.
				w.Run("cmiPastePage");
				// The image moves to the other batch's folder, renamed beside the image of the same name there.
				Assert.Equal(new[] { "pg1F.tif", "pg1F_1.tif" }, Pages(w.Read("B2").Documents[0]));
				Assert.True(File.Exists(Path.Combine(w.Scanning, "B2", "pg1F_1.tif")));
				Assert.False(File.Exists(Path.Combine(w.Scanning, "B1", "pg1F.tif")));
			}
		}

		[Fact]
		public void ChangeDestinationGivesTheDocumentTheChosenDocumentTypesFields()
		{
			using (MainWindow w = new MainWindow())
			{
				Batch scanned = w.Scan("B1", false, 1);
				// The document carries a SUBJECT value before the change, and the LETTERS type has
				// SUBJECT and SENDER.
				scanned.Documents[0].DestinationFields.Add(new DestinationField { FieldName = "SUBJECT", DefaultValue = "Offer" });
				DbScannerHelper.WriteBatch(scanned);
				w.Archive("LETTERS", "SUBJECT", "SENDER");
				w.Refresh();

				w.Select(w.Batch("B1").Documents[0]);
				w.Run("cmiChangeDestination", Pick("LETTERS"));

				Document read = w.Read("B1").Documents[0];
				Assert.Equal("DbArchive:LETTERS", read.DestinationId);
				// The existing SUBJECT value survives, SENDER starts empty, and the id is prefixed
				// "DbArchive:".
				Assert.Equal(new[] { "SUBJECT:Offer", "SENDER:" }, read.DestinationFields.Select(f => f.FieldName + ":" + f.DefaultValue));
			}
		}

		[Fact]
		public void DragDocumentsAndPagesToAnotherBatch()
		{
			using (MainWindow w = new MainWindow())
			{
				w.Scan("B1", false, 1, 1);
				w.Scan("B2", false, 1);
				w.Refresh();
				Batch b1 = w.Batch("B1"), b2 = w.Batch("B2");

				// Moving a document to a batch names it NEW DOC1 and renames its image to avoid
				// B2's pg1F.tif.
				w.Call("DragAndDrop", new List<object> { b1.Documents[0] }, b2, "");
				Assert.Equal(new[] { "D2" }, w.Read("B1").Documents.Select(d => d.Name));
				Document moved = w.Read("B2").Documents[1];
				Assert.Equal("NEW DOC1", moved.Name);
				Assert.Equal(new[] { "pg1F_1.tif" }, Pages(moved));
				Assert.True(File.Exists(Path.Combine(w.Scanning, "B2", "pg1F_1.tif")));

				// Dragging every page of a document away deletes it, once confirmed.
				w.Expect(Press(DialogResult.Yes));
				// Expect supplies the answer up front, since DragAndDrop is called directly and
				// not through Run.
				w.Call("DragAndDrop", new List<object> { b1.Documents[0].Pages[0] }, b2.Documents[0], "");
				Assert.Equal(new[] { "pg1F.tif", "pg2F.tif" }, Pages(w.Read("B2").Documents[0]));
				Assert.Empty(w.Read("B1").Documents);
				Assert.True(File.Exists(Path.Combine(w.Scanning, "B2", "pg2F.tif")));
			}
		}

		[Fact]
		public void DragPagesOntoAPageInsertsThemBeforeItAndTakesThemFromTheirDocuments()
		{
			using (MainWindow w = new MainWindow())
			{
				w.Scan("B1", false, 2, 3);
				w.Refresh();
				Batch b1 = w.Batch("B1");
				Document d1 = b1.Documents[0], d2 = b1.Documents[1];

				// Pages dropped on pg5 go before it in the order dragged, leaving D1 with only
				// pg2.
				w.Call("DragAndDrop", new List<object> { d2.Pages[0], d2.Pages[1], d1.Pages[0] }, d2.Pages[2], "");
				Batch read = w.Read("B1");
				Assert.Equal(new[] { "pg2F.tif" }, Pages(read.Documents[0]));
				Assert.Equal(new[] { "pg3F.tif", "pg4F.tif", "pg1F.tif", "pg5F.tif" }, Pages(read.Documents[1]));
			}
		}
	}
}
