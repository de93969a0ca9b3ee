using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DbScanner.BusinessEntities;
using DbScanner.Helpers;
using Xunit;

namespace Security.Tests.Scanning
{
    /// <summary>The rules scanning rests on: the batch file, the names of new batches, documents and pages, the barcode grammar.</summary>
    [Collection("DbScanner statics")]
    public class BatchRulesTests
    {
        private static Page NewPage(Document document, string name, string front, string back, int rotation)
        {
            Page page = new Page(document) { Name = name };
            page.ScanImage.FrontFileName = front;
            page.ScanImage.BackFileName = back;
            page.ScanImage.FrontRotation = rotation;
            page.ScanImage.FrontImageOk = true;
            document.Pages.Add(page);
            return page;
        }

        /// <summary>
        /// Everything kept in a batch file reads back as written: the batch's header, its documents' tag data
        /// (double quotes are the file's delimiters, so a value loses its own), verification, destination and
        /// expected pages, and their pages' images and rotations.
        /// </summary>
        [Fact]
        public void ABatchFileReadsBackAsItWasWritten()
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "batchfile-" + Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                Batch batch = new Batch { Name = "B1", ServerName = "localhost", ServerPort = 31417, ScanUser = "admin", ScanDate = "05/03/2024",
                    ScanTime = "14:07:09", ProfileName = "Invoices", State = BatchState.Invalid, Expanded = true };
                Document invoice = new Document(batch) { Name = "Doc1", DestinationType = DestinationType.DbArchive, DestinationName = "INVOICES", PagesToExpect = 2, lDocVerified = 1 };
                invoice.DestinationFields.Add(new DestinationField { FieldName = "SUPPLIER", DefaultValue = "Acme, \"the\" best", FieldlStatus = 2, FieldLogMsg = "checked" });
                NewPage(invoice, "1", "pg1F.TIF", "pg1B.TIF", 1);
                NewPage(invoice, "2", "pg2F.TIF", "", 3);
                Document letter = new Document(batch) { Name = "Doc2", DestinationType = DestinationType.DocumentSet, DestinationName = "LETTERS" };
                NewPage(letter, "3", "pg3F.JPG", "", 0);
                batch.Documents.AddRange(new[] { invoice, letter });
                string error = "";
                Assert.True(batch.Write(Path.Combine(dir, "B1"), ref error), error);

                Batch read = new Batch();
                Assert.True(read.Get(Path.Combine(dir, "B1"), false, ref error), error);

                Assert.Equal("localhost:31417 admin 05/03/2024 14:07:09 Invoices Invalid True", string.Join(" ", read.ServerName + ":" + read.ServerPort,
                    read.ScanUser, read.ScanDate, read.ScanTime, read.ProfileName, read.State, read.Expanded));
                Assert.Equal(new DateTime(2024, 3, 5, 14, 7, 9), read.ScanDateTime);
                Assert.Equal(new[] { "Doc1 DbArchive:INVOICES 1 2 SUPPLIER=Acme, the best/2/checked", "Doc2 DocumentSet:LETTERS 0 0 " },
                    read.Documents.Select(d => string.Join(" ", d.Name, d.DestinationId, d.lDocVerified, d.PagesToExpect,
                        string.Concat(d.DestinationFields.Select(f => f.FieldName + "=" + f.DefaultValue + "/" + f.FieldlStatus + "/" + f.FieldLogMsg)))));
                Assert.Equal(new[] { "1 pg1F.TIF pg1B.TIF 1 True", "2 pg2F.TIF  3 True", "3 pg3F.JPG  0 True" }, read.Documents.SelectMany(d => d.Pages).Select(p =>
                    string.Join(" ", p.Name, p.ScanImage.FrontFileName, p.ScanImage.BackFileName, p.ScanImage.FrontRotation, p.ScanImage.FrontImageOk)));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// A new batch or document takes the name asked for, or that name with the first free "_n"; a page scanned
        /// into a batch is numbered after the highest page ("pgNF.") among its front images.
        /// </summary>
        [Fact]
        public void NewBatchAndDocumentNamesAreMadeUniqueAndPagesNumberedOn()
        {
            List<Batch> old = DbScannerHelper.Batches;
            try
            {
                Batch batch = new Batch { Name = "B" };
                DbScannerHelper.Batches = new List<Batch> { batch, new Batch { Name = "B_1" } };
                Document document = new Document(batch) { Name = "Doc1" };
                batch.Documents.Add(document);
                NewPage(document, "1", "pg2F.TIF", "", 0);
                NewPage(document, "2", "pg10F.TIF", "pg10B.TIF", 0);

                Assert.Equal(new[] { "B_2", "C" }, new[] { DbScannerHelper.GetUniqueBatchName("B"), DbScannerHelper.GetUniqueBatchName("C") });
                Assert.Equal(new[] { "Doc1_1", "Doc2" }, new[] { "Doc1", "Doc2" }.Select(n => DbScannerHelper.GetUniqueDocumentName(batch, n, "Doc", ScanMode.AppendToBatch)));
                Assert.Equal(11, DbScannerHelper.GetNextPageName(batch));
                Assert.Equal(1, DbScannerHelper.GetNextPageName(new Batch()));
            }
            finally
            {
                DbScannerHelper.Batches = old;
            }
        }

        /// <summary>
        /// The barcode grammar: "ZZ name" starts a batch, "XX name" a document ("YY ..." one without a name), any
        /// other barcode a document named after it when unknown barcodes are detected, "$a$b" carries field values
        /// and "DISCARD%n" a discard count; control characters are dropped first.
        /// </summary>
        [Theory]
        [InlineData("ZZ FIRST", true, "ZZ|FIRST||||-1")]
        [InlineData("XX\u0009 DOC-A", true, "||DOC-A|XX||-1")]
        [InlineData("YY X", false, "|||YY||-1")]
        [InlineData("INV-0004", true, "||INV-0004|INV-0004||-1")]
        [InlineData("INV-0004", false, "|||||-1")]
        [InlineData("$INV-0004$14/02/2024", true, "||||INV-0004,14/02/2024|-1")]
        [InlineData("DISCARD%2", true, "|||||2")]
        public void BarcodesAreReadAsSeparatorsNamesAndFieldValues(string value, bool detectUnknown, string expected)
        {
            string batchSeparator = "", batchName = "", docName = "", docSeparator = "";
            string[] fields = null;
            int discard = -1;

            DbScannerHelper.ProcessBarcode(new List<global::DbAcquire.Barcode> { new global::DbAcquire.Barcode { Value = value } },
                ref batchSeparator, ref batchName, ref docName, ref docSeparator, ref fields, ref discard, detectUnknown);

            Assert.Equal(expected, string.Join("|", batchSeparator, batchName, docName, docSeparator, fields == null ? "" : string.Join(",", fields), discard));
        }
    }
}
