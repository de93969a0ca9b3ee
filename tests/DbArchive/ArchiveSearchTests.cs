/*
 * Runs searches against the sample store. A date condition is built into a request buffer and
 * turned into a search handle, RetrieveDocument fills the first page of results, and the range
 * calls move between pages. A full-text search finds a letter through its BLOB text. The display
 * settings saved here set the page size that RetrieveDocument and the range calls use.
 */
using System.Collections.Generic;
using System.Linq;
using DBQuery.BusinessEntity;
using DBQuery.BusinessLogic;
using DBQuery.Common;
using Xunit;

namespace Security.Tests.Archive
{
	/// <summary>
	/// Shares the statics collection because ArchiveStoreCopy changes static settings.
	/// </summary>
	[Collection("DBQuery statics")]
	public class ArchiveSearchTests
	{
		/// <summary>
		/// Maps each document to its BARCODE value and keeps null documents as null, so the
		/// position of a deleted row stays visible. Single throws if a document has no BARCODE
		/// field or has more than one.
		/// </summary>
		private static string[] Barcodes(IEnumerable<Document> documents)
		{
			return documents.Select(document => document == null ? null : document.FieldValues.Single(value => value.FieldName == "BARCODE").Value).ToArray();
		}

		[Fact]
		public void SearchesADocumentTypeAndPagesThroughTheResults()
		{
			using (ArchiveStoreCopy store = new ArchiveStoreCopy())
			{
				int server = store.LogOn();
				Session session;
				DocumentType invoices = store.BuildType(server, "INVOICES", out session);
				// Pages of two rows.
				SystemUtil.SaveSetting(ConstantData.DISPLAY_SESSION, ConstantData.PERMIT_EXTENDED_RESULT_KEY, "True");
				// With four matches and at most 2 rows per page, the results fall into exactly two
				// pages.
				SystemUtil.SaveSetting(ConstantData.DISPLAY_SESSION, ConstantData.MAXIMUM_ROW_RETURN_KEY, "2");

				DocumentTypeBC typeBC = new DocumentTypeBC();
				DocumentBC documentBC = new DocumentBC(server);
				int hDocType = typeBC.GetDocumentTypeHandle(server, invoices.Position);
				Field date = invoices.Fields["INVOICE_DATE"];
				date.QueryType = ConstantData.SO_GE;
				date.Query = "15/01/2024";
				// The 16-byte buffer must be initialised before a condition is added. It is passed
				// by ref, so the add call may replace it.
				byte[] request = new byte[16];
				documentBC.DbCSInitSearchRequestOperation(request);
				Assert.Equal(1, documentBC.DbCSAddStringSearchRequestOperation(hDocType, ref request, date.FieldNum, date));
				// CreateSearch turns the request into a handle. RetrieveDocument and the range
				// calls read that handle from the type.
				invoices.SearchHandle = typeBC.CreateSearch(server, invoices.DocumentTypeName, request);

				documentBC.RetrieveDocument(hDocType, ref invoices);
				// DocumentMatched counts the deleted entry as well, which makes four.
				Assert.Equal(4, invoices.DocumentsQuery.DocumentMatched);
				// The deleted entry INV-0003 keeps its place as null.
				Assert.Equal(new[] { "INV-0002", null }, Barcodes(invoices.DocumentsQuery));
				// Next moves to the second page; First and Last then jump back to the first page
				// and on to the last one.
				documentBC.NextRangeSearch(ref invoices);
				Assert.Equal(new[] { "INV-0004", "INV-0005" }, Barcodes(invoices.DocumentsQuery));
				documentBC.FirstRangeSearch(ref invoices);
				Assert.Equal(new[] { "INV-0002", null }, Barcodes(invoices.DocumentsQuery));
				documentBC.LastRangeSearch(ref invoices);
				Assert.Equal(new[] { "INV-0004", "INV-0005" }, Barcodes(invoices.DocumentsQuery));

				// The first rows at once, as many as asked for or as were found.
				Assert.Equal(new[] { "INV-0002", null, "INV-0004" }, Barcodes(documentBC.GetDocuments(invoices, hDocType, invoices.SearchHandle, 3)));
				Assert.Equal(4, documentBC.GetDocuments(invoices, hDocType, invoices.SearchHandle, 50).Count);

				// Once the search handle is freed, it reports no rows.
				typeBC.FreeSearchHandle(server, invoices);
				typeBC.ReleaseDocumentTypeHandle(hDocType);
				Assert.Equal(0, documentBC.GetNumSearchRow(invoices.SearchHandle));
			}
		}

		[Fact]
		public void ReadsTheFieldValuesOfAFoundDocument()
		{
			using (ArchiveStoreCopy store = new ArchiveStoreCopy())
			{
				int server = store.LogOn();
				Session session;
				DocumentType letters = store.BuildType(server, "LETTERS", out session);
				DocumentTypeBC typeBC = new DocumentTypeBC();
				int hDocType = typeBC.GetDocumentTypeHandle(server, letters.Position);

				// The order number is only in the text of the letter's BLOB.
				letters.FTSField = new Field { Query = "order 2211" };
				letters.SearchHandle = typeBC.CreateFTSSearch(server, letters, null);
				new DocumentBC(server).RetrieveDocument(hDocType, ref letters);

				Document letter = letters.DocumentsQuery.Single();
				Assert.Equal(202, letter.HBlob);
				Assert.Equal(new[] { "LETTER_DATE", "SENDER", "SUBJECT", "BARCODE", "BLOB" }, letter.FieldValues.Select(value => value.FieldName));
				// The sender is a UTF-8 text field.
				Assert.Equal(new[] { "20/02/2024", "Ærø Trading", "Delivery delay", "LET-0002", "202" }, letter.FieldValues.Select(value => value.Value));
				// Positions start at zero and follow the field order listed above.
				Assert.Equal(new[] { 0, 1, 2, 3, 4 }, letter.FieldValues.Select(value => value.Position));
			}
		}
	}
}
