/*
 * Exercises BLOB operations against a fresh temp copy of the sample store: reading one page of a
 * container BLOB, converting a BLOB to JPEG, adding an annotation and finding it through the
 * annotation system table, and mailing BLOBs to the outbox. Each test logs on first and passes the
 * returned server handle to the DocumentBC, AnnotationDAC and ServerDAC calls that follow. The
 * store copy is disposed at the end of each test, which deletes its files.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using DbImageViewer;
using DBQuery.BusinessEntity;
using DBQuery.BusinessLogic;
using DBQuery.Common;
using DBQuery.DataAccess;
using Xunit;

namespace Security.Tests.Archive
{
	/// <summary>
	/// ArchiveStoreCopy changes the static ConstantData.ApplicationName and a process environment
	/// variable, so tests in this collection must not run at the same time.
	/// </summary>
	[Collection("DBQuery statics")]
	public class ArchiveBlobTests
	{
		[Fact]
		public void DownloadsAPageOfABlob()
		{
			using (ArchiveStoreCopy store = new ArchiveStoreCopy())
			{
				int server = store.LogOn();
				DocumentBC documentBC = new DocumentBC(server);
				string page = Path.Combine(store.Folder, "page2.tif");

				// BLOB 102 is a container holding two entries.
				Assert.Equal(2, documentBC.GetContainerEntryCount(server, 102));
				// Entry indexes start at zero: index 1 is compared with the file 102-2.tif, and
				// index 2, one past the end, returns -1.
				Assert.True(documentBC.GetContainerEntry(server, 102, page, 1) > 0);
				Assert.Equal(File.ReadAllBytes(Path.Combine(store.Folder, "Blobs", "102-2.tif")), File.ReadAllBytes(page));
				Assert.Equal(-1, documentBC.GetContainerEntry(server, 102, page, 2));

				// The same page as a JPEG file.
				string jpeg = Path.Combine(store.Folder, "page2.jpg");
				// Returns 1 and writes the page as a real JPEG. This is checked through the
				// image's RawFormat GUID rather than the file extension.
				Assert.Equal(1, documentBC.GetConvertedBlobPage(server, 102, jpeg, 1, ConstantData.BT_JPG));
				// Image.FromFile keeps the file open until the image is disposed, so the using
				// block releases it before Dispose deletes the folder.
				using (Image image = Image.FromFile(jpeg))
				{
					Assert.Equal(ImageFormat.Jpeg.Guid, image.RawFormat.Guid);
					Assert.Equal(new Size(320, 240), image.Size);
				}
			}
		}

		[Fact]
		public void AConvertedBlobIsReadTurnedAndInItsNewType()
		{
			using (ArchiveStoreCopy store = new ArchiveStoreCopy())
			{
				int server = store.LogOn();
				DocumentBC documentBC = new DocumentBC(server);
				string file = Path.Combine(store.Folder, "101.jpg");

				// On success the call returns the handle of the BLOB it converted, 101. Afterwards
				// the BLOB's recorded type is JPEG, and GetBlob returns 1 when it writes the BLOB
				// to the file.
				Assert.Equal(101, documentBC.ConvertBlob(server, 101, ConstantData.BT_JPG, 90));
				Assert.Equal(ConstantData.BT_JPG, documentBC.GetBlobType(101));
				Assert.Equal(1, documentBC.GetBlob(server, 101, file));
				using (Image image = Image.FromFile(file))
				{
					// The width and height come back as 240 by 320.
					Assert.Equal(new Size(240, 320), image.Size);
				}
				// A text BLOB is no image.
				Assert.Equal(-1, documentBC.ConvertBlob(server, 104, ConstantData.BT_TIF, 0));
			}
		}

		[Fact]
		public void AddsAnAnnotationAndFindsItAgain()
		{
			using (ArchiveStoreCopy store = new ArchiveStoreCopy())
			{
				int server = store.LogOn();
				// The AnnotationDAC is bound to BLOB 102, so AddAnnotation attaches the note to
				// that BLOB.
				AnnotationDAC annotationDac = new AnnotationDAC(server, 102);
				DocumentAnnotation note = new DocumentAnnotation
				{
					PageIdx = 1,
					GraphicalData = new Annotation
					{
						Type = ConstantData.TEXT_ANNOT, UserData = "administrator", Date = "05/03/2024 14:30:15", Text = "Paid",
						Left = 10, Top = 20, Width = 100, Height = 30, BackColor = Color.Yellow, ForeColor = Color.Black, FontName = "Arial", FontSize = 12
					}
				};
				Assert.Equal(1, annotationDac.AddAnnotation(note));

				// The annotations of a BLOB are rows of the _ANNOTATIONS system table.
				Session session;
				// The annotation table is built and searched like any other document type, named
				// by ST_ANNOTATION.
				DocumentType annotations = store.BuildType(server, ConstantData.ST_ANNOTATION, out session);
				DocumentTypeBC typeBC = new DocumentTypeBC();
				int hDocType = typeBC.GetDocumentTypeHandle(server, annotations.Position);
				// The handle from FindAnnotationForBlob is stored as the type's SearchHandle, so
				// RetrieveDocument fills DocumentsQuery with the annotation rows.
				annotations.SearchHandle = annotationDac.FindAnnotationForBlob(102);
				new DocumentBC(server).RetrieveDocument(hDocType, ref annotations);

				Document found = annotations.DocumentsQuery.Single();
				string[] values = found.FieldValues.Select(value => value.FieldName + "=" + value.Value).ToArray();
				Assert.Equal(102, found.HBlob);
				Assert.Contains("VALUE=Paid", values);
				// The annotation's single Date string comes back split into two fields, ARCH_DATE
				// for the date part and TIME for the time part.
				Assert.Contains("ARCH_DATE=05/03/2024", values);
				Assert.Contains("TIME=14:30:15", values);
				Assert.Contains("PG_NO=1", values);
				// Colours are kept as their ARGB integer value.
				Assert.Contains("BACK_COLOUR=" + Color.Yellow.ToArgb(), values);
				// BLOB 101 has no annotations, so its search finds zero rows.
				Assert.Equal(0, new DocumentBC(server).GetNumSearchRow(annotationDac.FindAnnotationForBlob(101)));

				// Kept in the store.
				Assert.Contains(XDocument.Load(Path.Combine(store.Folder, "Archive.xml")).Descendants("Row"), row => (string)row.Attribute("VALUE") == "Paid");
			}
		}

		[Fact]
		public void EmailsABlobThroughTheOutbox()
		{
			using (ArchiveStoreCopy store = new ArchiveStoreCopy())
			{
				int server = store.LogOn();
				ServerDAC serverDac = new ServerDAC();
				string outbox = Path.Combine(store.Folder, "Outbox");

				// Returns 1 and writes exactly one .eml file into the store's Outbox folder;
				// Single fails if there are none or several.
				Assert.Equal(1, serverDac.MailBlob(server, 102, "accounts@example.com", "Invoice INV-0002", "Please find the invoice attached."));
				string mail = File.ReadAllText(Directory.GetFiles(outbox, "*.eml").Single());
				Assert.Contains("To: accounts@example.com", mail);
				Assert.Contains("Subject: Invoice INV-0002", mail);
				// Each page of the container BLOB is attached.
				Assert.Contains("filename=102-1.tif", mail);
				Assert.Contains("filename=102-2.tif", mail);

				// A refused address sends nothing and says why.
				StringBuilder error = new StringBuilder(256);
				// The array is cleared first so that EMailMultipleBlob sends only BLOB 101.
				serverDac.ClearBlobArray();
				serverDac.AddBlobToArray(101);
				// The call returns -1 and writes the reason into the error builder. Its capacity
				// of 256 is the buffer size handed to the call.
				Assert.Equal(-1, serverDac.EMailMultipleBlob(server, "not an address", "Invoice", "Attached.", error));
				Assert.Contains("not an address", error.ToString());
				// Only the first mail is still in the outbox.
				Assert.Single(Directory.GetFiles(outbox));
			}
		}
	}
}
