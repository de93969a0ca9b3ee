/*
 * Models one scanned document in a batch: its pages, a document-level scan image, customer field
 * values, verification state and destination. Read and Write turn the document into and out of a
 * flat list of text lines. Both handle the same sequence of lines, and page and image lines go to
 * Page and ScanImage through a shared index. Status, DocumentOk and DocumentPagesAsExpected are
 * recomputed on every access from the pages and flags. The export writers each create one file
 * named after the document in a given directory. RelegateDoc, GetPreviousDocument and Delete edit
 * the parent batch's document list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DbScanner.Helpers;
using DbScanner.BusinessEntities;
using System.Drawing;
using System.Drawing.Imaging;
using DBQuery.BusinessLogic;
using COA.Globalization;

namespace DbScanner.BusinessEntities
{
    /// <summary>
    /// ParentBatch is dereferenced by Write, Delete, GetPreviousDocument, RelegateDoc and the
    /// server and profile target-ID writers, so it must be set before any of them runs.
    /// </summary>
    [Serializable()]
    public class Document
    {
        /// <summary>
        /// The DestinationFields setter replaces this list wholesale, and Read appends to whichever
        /// list is current at the time.
        /// </summary>
        private List<DestinationField> _destinationFields = new List<DestinationField>();
        /// <summary>
        /// Exposed read-only through Pages, so callers can add and remove entries but cannot swap
        /// the list; Read appends, so reading into a document that already has pages keeps them.
        /// </summary>
        private List<Page> _pages = new List<Page>();

        public string DisplayName
        {
            get
            {
                // Sums Sides over all pages. Example: name Doc1, two pages with 2 and 1 sides and
                // destination Invoices gives "Doc1: 2 <Pages text>: 3 <Sides text>: Invoices".
                int totalSides=0;
                foreach (Page page in Pages)
                {
                    totalSides += page.Sides;
                }
                return Name + ": " + Pages.Count + " " + MessageFactory.GetString("TreeView_Pages") + ": " + totalSides + " " + MessageFactory.GetString("Sides") + ": " + DestinationName;
            }
        }



        public DestinationType DestinationType {get; set;}
        public string DestinationName { get; set; }
        public string DestinationId
        {
            // Joins the enum member name and the destination name, e.g. DbCapture and Invoices
            // give DbCapture:Invoices; Write stores this after the document name and Read splits
            // it again at the first colon.
            get { return this.DestinationType + ":" + this.DestinationName; }
        }

        public int Status
        {
            get
            {
                // Starts at 0, which is BatchState.Unchecked. It stays 0 for a document whose
                // pages pass both checks but whose lDocVerified is not 1.
                int iRv = 0;

                if (Pages.Count == 0)
                {
                    iRv = (int)BatchState.Invalid; // invalid
                }
                else if (DocumentOk == false || DocumentPagesAsExpected == false)
                {
                    iRv = (int)BatchState.Invalid;
                }
                else if (lDocVerified == 1) // Verify Doc
                {
                    iRv = (int)BatchState.Validated;
                }
                return iRv;
            }
        }

        /// <summary>
        /// Must have at least one front scan image
        /// </summary>
        public bool DocumentOk
        {
            get
            {
                // A document-level front file that is not discarded settles the check at once.
                // Otherwise, including when the front page is discarded, every page needs its own
                // front file. With no pages and no such image this returns true, and Status then
                // rejects the document through its page count.
                if (DiscardFrontPage == false && !string.IsNullOrEmpty(ScanImage.FrontFileName))
                {
                    return true;
                }                

                foreach( Page page in this.Pages )
                {
                    if (string.IsNullOrEmpty(page.ScanImage.FrontFileName))
                        return false;
                }
                return true;
            }
        }
        /// <summary>
        /// Check pages to expect to actual pages
        /// </summary>
        public bool DocumentPagesAsExpected
        {
            get
            {
                // A PagesToExpect of 0 turns the check off; with 3 expected and 2 pages present
                // the result is false.
                if(PagesToExpect!=0 && (Pages.Count != PagesToExpect))
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// If szScanFilename is "", value was manually scanned
        /// </summary>
        public string ImportFileName { get; set; }

        /// <summary>
        /// Default name doc index
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Is expanded in the tree
        /// </summary>
        public bool Expanded { get; set; }

        /// <summary>
        /// // 0: must be verified, 1 verified, 2 verified invalid
        /// </summary>
        public int lDocVerified { get; set; }

        /// <summary>
        /// message on doc verification fail
        /// </summary>
        public string DocVerifiedMsg { get; set; }

        /// <summary>
        /// Num of pages
        /// </summary>
        public int NumPages { get; set; }

        /// <summary>
        /// Number of pages to expect
        /// </summary>
        public int PagesToExpect { get; set; }

        /// <summary>
        /// Object to scan image
        /// </summary>
        public ScanImage ScanImage { get; set; }

        /// <summary>
        /// OCR Front Image Enabled? This value is define in Batch.OCREnabled
        /// </summary>
        public bool OCRFrontEnabled { get; set; }

        /// <summary>
        /// OCR Back Image Enabled? This value is define in Batch.OCREnabled
        /// </summary>
        public bool OCRBackEnabled { get; set; }

        /// <summary>
        /// Front Image Processed OCR?
        /// </summary>
        public bool OCRFrontProcessed { get; set; }

        /// <summary>
        /// Back Image Processed OCR?
        /// </summary>
        public bool OCRBackProcessed { get; set; }

        /// <summary>
        /// A separated doc may discard first page and keep last page, equiv to pages
        /// </summary>
        public bool DiscardFrontPage { get; set; }

        /// <summary>
        /// To adjust num of page to export
        /// </summary>
        public int AdjustNumOfPage { get; set; }

        /// <summary>
        /// list of customer defined fields
        /// </summary>
        public List<DestinationField> DestinationFields
        {
            get { return this._destinationFields; }
            set { this._destinationFields = value; }
        }

        /// <summary>
        /// List of pages in this doc
        /// </summary>
        public List<Page> Pages { get { return this._pages; } }

        /// <summary>
        /// Set parent batch
        /// </summary>
        public Batch ParentBatch { get; set; }

        /// <summary>
        /// Starts with an empty scan image and an Indeterminate destination named by the enum text,
        /// so DestinationId reads Indeterminate:Indeterminate until Read or a caller sets it.
        /// </summary>
        public Document(Batch batch)
        {
            this.ParentBatch = batch;
            this.ScanImage = new ScanImage();
            this.DestinationType = DestinationType.Indeterminate;
            this.DestinationName = DestinationType.Indeterminate.ToString();
        }

        public bool Read(string[] lines, ref int fhandle)
        {
            int nTemp=0, temp;
            // On entry fhandle points at the entry just before this document's record, and every
            // value is read after advancing the index. On exit fhandle therefore points at the
            // last entry consumed. Numbers that fail to parse become 0. Example: with fhandle 10,
            // the field count comes from entry 11, lDocVerified from 12 and the message from 13.
            fhandle++;
            int.TryParse(lines[fhandle], out nTemp);

            fhandle++;
            int.TryParse(lines[fhandle], out temp);
            this.lDocVerified = temp;

            fhandle++;
            this.DocVerifiedMsg = lines[fhandle];

            DestinationField field = null;

            // Each destination field takes four entries: name, default value, status number and
            // log message. A count of 0 reads none.
            for (int i = 0; i < nTemp; i++)
            {
                field = new DestinationField();
                fhandle++;
                field.FieldName = lines[fhandle];

                fhandle++;
                field.DefaultValue = lines[fhandle];

                fhandle++;
                int.TryParse(lines[fhandle], out temp);
                field.FieldlStatus = temp;

                fhandle++;
                field.FieldLogMsg = lines[fhandle];

                this._destinationFields.Add(field);
            }

            fhandle++;
            // The OCR flags are true only for exactly "1", while DiscardFrontPage and Expanded are
            // true for "#TRUE#" in any letter case.
            this.OCRFrontProcessed = (lines[fhandle] == "1");

            fhandle++;
            this.OCRBackProcessed = (lines[fhandle] == "1");

            fhandle++;
            this.DiscardFrontPage = (lines[fhandle].ToUpper() == "#TRUE#");

            fhandle++;
            string szRead = lines[fhandle];
            // The entry must split on commas into exactly two parts, so a document name holding a
            // comma makes Read return false. A false return leaves earlier values in place and
            // fhandle partway through the record. Example: Doc1,DbArchive:Invoices sets Name to
            // Doc1, has GetDestinationType resolve DbArchive, and sets DestinationName to
            // Invoices. Only the first colon splits, so any later colons stay in the name.
            string[] sztemp = szRead.Split(new char[] { ',' });
            if (sztemp.Length != 2)
                return false;

            this.Name = sztemp[0];

            szRead = sztemp[1];
            int nDelimiter = szRead.IndexOf(":");
            if (nDelimiter < 0)
                return false;
            this.DestinationType = DbScannerHelper.GetDestinationType(szRead.Substring(0, nDelimiter));
            this.DestinationName = szRead.Substring(nDelimiter + 1);

            fhandle++;
            this.Expanded = (lines[fhandle].ToUpper() == "#TRUE#");

            // ReadFile advances fhandle past the image's own entries and returns the image to
            // keep; the discard flag is copied onto it afterwards.
            this.ScanImage = this.ScanImage.ReadFile(lines, ref fhandle);
            this.ScanImage.Discard = this.DiscardFrontPage;

            fhandle++;
            int.TryParse(lines[fhandle], out temp);
            this.PagesToExpect = temp;

            fhandle++;
            int.TryParse(lines[fhandle], out temp);
            this.NumPages = temp;
            // NumPages comes from the file, and each new Page reads its own entries through the
            // same shared index.
            Page p = null;
            for (int i = 0; i < this.NumPages; i++)
            {
                p = new Page(this);
                p.Read(lines, ref fhandle);
                this._pages.Add(p);
            }

            return true;
        }

        public void Write(ref StringBuilder sb)
        {
            // Emits entries in exactly the order Read consumes them, so a change to either method
            // must be mirrored in the other.
            sb.AppendLine(this.DestinationFields.Count.ToString());
            sb.AppendLine(this.lDocVerified.ToString());
            sb.AppendLine(Ultils.BuildStringValue(this.DocVerifiedMsg));

            //Get profile
            if (ParentBatch.Profile != null && ParentBatch.Profile.Destination == DestinationType.DbCapture)
            {
                DbCapAdmin.ProfileData data = DbScannerHelper.SelectProfileByName(this.ParentBatch.Profile.SelectedTable);
                // Each field is written as four lines matching Read: name, default value, status
                // number and log message. The other two branches write the same four lines.
                foreach (DestinationField field in DestinationFields)
                {
                    if (data != null) DbScannerHelper.GetDbCaptureDataType(field.FieldName, data);
                    sb.AppendLine(Ultils.BuildStringValue(field.FieldName));
                    sb.AppendLine(Ultils.BuildStringValue(field.DefaultValue));
                    sb.AppendLine(field.FieldlStatus.ToString());
                    sb.AppendLine(Ultils.BuildStringValue(field.FieldLogMsg));
                }
            }
            else if (ParentBatch.Profile == null || ParentBatch.Profile.Destination == DestinationType.Indeterminate)
            {
                //Indeterminate
                foreach (DestinationField field in DestinationFields)
                {
                    sb.AppendLine(Ultils.BuildStringValue(field.FieldName));
                    sb.AppendLine(Ultils.BuildStringValue(field.DefaultValue));
                    sb.AppendLine(field.FieldlStatus.ToString());
                    sb.AppendLine(Ultils.BuildStringValue(field.FieldLogMsg));
                }
            }
            else
            {
                //Insert by order
                DBQuery.BusinessEntity.DocumentType model =  DbScannerHelper.BuildDocumentTypeField(this.DestinationName);
                foreach (DestinationField field in DestinationFields)
                {
                    if (model != null) model.Fields.Find(item => item.FieldName == field.FieldName);                        
                    sb.AppendLine(Ultils.BuildStringValue(field.FieldName));
                    sb.AppendLine(Ultils.BuildStringValue(field.DefaultValue));
                    sb.AppendLine(field.FieldlStatus.ToString());
                    sb.AppendLine(Ultils.BuildStringValue(field.FieldLogMsg));
                }
            }

            sb.AppendLine(this.OCRFrontProcessed ? "1" : "0");
            sb.AppendLine(this.OCRBackProcessed ? "1" : "0");
            sb.AppendLine(this.DiscardFrontPage ? "#TRUE#" : "#FALSE#");
            // Name and DestinationId are joined with a comma into the single entry that Read
            // splits again.
            sb.AppendLine(Ultils.BuildStringValue(this.Name + "," + this.DestinationId));
            sb.AppendLine(this.Expanded ? "#TRUE#" : "#FALSE#");
            this.ScanImage.WriteFile(ref sb);
            sb.AppendLine(this.PagesToExpect.ToString());
            // The live page count is written rather than NumPages, so Read recreates exactly the
            // pages present at write time.
            sb.AppendLine(this.Pages.Count.ToString());
            foreach (Page item in this.Pages)
            {
                item.Write(ref sb);
            }
        }

        public void Delete(bool removeFiles, bool moveFiles)
        {
            // Walks from the last index down, so a page that drops out of Pages during the loop
            // does not cause the next page to be skipped.
            for (int pi = this.Pages.Count - 1; pi >= 0; pi--)
                this.Pages[pi].Delete(removeFiles, moveFiles);

            // The document leaves the batch only when deletion of its own image reports success.
            // Otherwise it stays listed, even though its pages were already processed.
            if (this.ScanImage.Delete(removeFiles, moveFiles, this.ParentBatch, "Document"))
                this.ParentBatch.Documents.Remove(this);
        }

        /// <summary>
        /// get message of doc verification
        /// </summary>
        /// <returns></returns>
        public string GetDocVerificationCode()
        {
            string szMsg = string.Empty;
            // Values 1, 0 and 3 map to fixed resource texts. Any other value, such as 2, returns
            // the stored failure message, or a default failure text when none is stored.
            if (this.lDocVerified == 1)
            {
                szMsg = MessageFactory.GetString("VERIFIED_SUCCESS");
            }
            else if (this.lDocVerified == 0)
            {
                szMsg = MessageFactory.GetString("NOT_VERIFIED");
            }
            else if (this.lDocVerified == 3)
            {
                szMsg = MessageFactory.GetString("VERIFIED_AUTO");
            }
            else if (string.IsNullOrEmpty(this.DocVerifiedMsg))
            {
                szMsg = MessageFactory.GetString("VERIFIED_FAIL_DEFAULT_MSG");
            }
            else
            {
                szMsg = this.DocVerifiedMsg;
            }

            return szMsg;
        }

        /// <summary>
        /// Previous document of this
        /// </summary>
        /// <returns></returns>
        public Document GetPreviousDocument()
        {
            Document pDoc = null;
            // Finds this document by Equals and returns the entry before it. Returns null when
            // this document is first or absent from the batch.
            for (int docIdx = 0; docIdx < this.ParentBatch.Documents.Count; docIdx++)
            {
                if (this.ParentBatch.Documents[docIdx].Equals(this))
                {
                    if (docIdx <= 0)
                        break;

                    pDoc = this.ParentBatch.Documents[docIdx - 1];
                    break;
                }
            }
            return pDoc;
        }

        /// <summary>
        /// Move all pages from this document to a new doc in the front of list
        /// </summary>
        public void RelegateDoc(Document prevDoc)
        {
            // Each page's image moves to a new page of prevDoc named with an A_ prefix and is set
            // to null on the old page. The image-OK and OCR flags are reset to false. The loop
            // changes only page properties, so iterating Pages is unaffected; this document is
            // then removed from the batch.
            foreach (Page page in this.Pages)
            {
                Page p = new Page(prevDoc);
                p.Name = "A_" + page.Name;
                p.ScanImage = page.ScanImage;
                page.ScanImage = null;
                p.ScanImage.FrontImageOk = false;
                p.ScanImage.BackImageOk = false;
                p.OCRFrontProcessed = false;
                p.OCRBackProcessed = false;

                prevDoc.Pages.Add(p);
            }
            this.ParentBatch.Documents.Remove(this);
        }

        /// <summary>
        /// Create daline file
        /// </summary>
        /// <param name="ExportDir"></param>
        /// <returns></returns>
        public bool WriteExportFile(string ExportDir)
        {
            try
            {
                // Writes to ExportDir\<safe name>.dl. An empty text is appended first, then the
                // document name, then one line per page: front file, front rotation, back file and
                // back rotation, comma-separated. Any exception returns false and leaves whatever
                // was already written.
                string filePath = ExportDir + "\\" + DbScannerHelper.GetSafeFileName(Name) + ".dl";
                string strConvert = "";

                DbScannerHelper.AppendText(filePath, "");

                DbScannerHelper.AppendText(filePath, Ultils.BuildStringValue(Name));

                foreach (Page page in Pages)
                {
                    strConvert = Ultils.BuildStringValue(page.ScanImage.FrontFileName) + "," + page.ScanImage.FrontRotation + "," +
                                Ultils.BuildStringValue(page.ScanImage.BackFileName) + "," + page.ScanImage.BackRotation;
                    DbScannerHelper.AppendText(filePath, strConvert);
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool WriteTagFile(string ExportDir)
        {            
            bool bRv = true;
            int nDataType;
            string filePath;

            // This first AppendText runs outside the try, so a failure here reaches the caller
            // instead of the error box.
            filePath = ExportDir + "\\" + DbScannerHelper.GetSafeFileName(Name) + ".tag";

            DbScannerHelper.AppendText(filePath, "");

            try
            {
                // The first line is the destination name. It is followed by one name:value line
                // for each field whose value is not empty.
                DbScannerHelper.AppendText(filePath, DestinationName);

                if (DestinationType == DestinationType.DbCapture)
                {
                    // An empty selected table shows a profile-not-found error and returns false
                    // before any field is written.
                    string tableName = ParentBatch.Profile.SelectedTable;
                    if (tableName == "")
                    {
                        COA.Infrastructure.Common.MessageBoxEx.MessageBoxEx.ShowErrorMessage(
                            string.Format(COA.Globalization.MessageFactory.GetString("Msg_Profile_Not_Found"), DestinationName),
                            COA.Globalization.MessageFactory.GetString("Export"));
                        return false;
                    }
                    DbCapAdmin.ProfileData data = DbScannerHelper.SelectProfileByName(tableName);
                    foreach (DestinationField field in DestinationFields)
                    {                        
                        nDataType = DbScannerHelper.GetDbCaptureDataType(field.FieldName, data);
                        DateTime vDateValue;
                        if (field.DefaultValue != "")
                        {
                            // Four DbCapAdmin data types count as dates here.
                            if (nDataType.Equals((int)DbCapAdmin.DataType.DATE)
                                || nDataType.Equals((int)DbCapAdmin.DataType.GD_FORMAT_69)
                                || nDataType.Equals((int)DbCapAdmin.DataType.AGLD_DATE)
                                || nDataType.Equals((int)DbCapAdmin.DataType.CNTD_DATE)
                                )
                            {
                                if (DateTime.TryParse(field.DefaultValue, out vDateValue))
                                {
                                    // In a custom format "/" becomes the culture's date separator,
                                    // so the Replace turns it back into "/"; a culture using "."
                                    // would otherwise produce dd.MM.yyyy. Values that fail to
                                    // parse are written unchanged.
                                    DbScannerHelper.AppendText(filePath, field.FieldName + ":" + vDateValue.ToString("dd/MM/yyyy").Replace(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator, "/"));
                                }
                                else
                                {
                                    DbScannerHelper.AppendText(filePath, field.FieldName + ":" + field.DefaultValue);
                                }
                            }
                            else
                            {
                                DbScannerHelper.AppendText(filePath, field.FieldName + ":" + field.DefaultValue);
                            }
                        }
                    }
                }
                else
                {

                    // For other destinations each field's type comes from the document type model
                    // by field name. Without a model, no field lines are written at all.
                    DBQuery.BusinessEntity.DocumentType model =  DbScannerHelper.BuildDocumentTypeField(this.DestinationName);
                    foreach (DestinationField field in DestinationFields)
                    {
                        if (model != null)
                        {
                            nDataType = (int)model.Fields[field.FieldName].FieldType;
                            // FILLER fields never reach the tag file.
                            if (nDataType != (int)DBQuery.BusinessEntity.FieldType.FILLER)
                            {
                                bool archDateDefaulted = false;
                                // An empty ARCH_USER or ARCH_DATE is filled in and stored back
                                // into the field, so the value stays on the document. ARCH_DATE is
                                // built as day/month/year without zero padding, which is why it is
                                // parsed below with the exact d/M/yyyy pattern.
                                if (field.DefaultValue == "")
                                {
                                    if (field.FieldName == "ARCH_USER")
                                    {
                                        field.DefaultValue = DbScannerHelper.m_dblilogon.GetUserName();
                                    }
                                    else if (field.FieldName == "ARCH_DATE")
                                    {
                                        field.DefaultValue = DateTime.Now.Day + "/" + DateTime.Now.Month + "/" + DateTime.Now.Year;
                                        archDateDefaulted = true;
                                    }
                                }
                                if (field.DefaultValue == null) field.DefaultValue = "";
                                if (field.DefaultValue != "")
                                {
                                    if (nDataType.Equals((int)DBQuery.BusinessEntity.FieldType.DATE))
                                    {
                                        try
                                        {
                                            // Typed dates go through DateTime.Parse with the
                                            // current culture, while the defaulted ARCH_DATE is
                                            // parsed invariantly. A parsed value is written as
                                            // dd/MM/yyyy, and a parse failure writes the raw text.
                                            // The continue then skips the non-date writes.
                                            DateTime dt = archDateDefaulted
                                                ? DateTime.ParseExact(field.DefaultValue, "d/M/yyyy", System.Globalization.CultureInfo.InvariantCulture)
                                                : DateTime.Parse(field.DefaultValue);
                                            DbScannerHelper.AppendText(filePath, field.FieldName + ":" + dt.ToString("dd/MM/yyyy"));
                                        }
                                        catch (Exception)
                                        {
                                            DbScannerHelper.AppendText(filePath, field.FieldName + ":" + field.DefaultValue);
                                        }
                                        continue;
                                    }
                                    if (nDataType.Equals((int)DBQuery.BusinessEntity.FieldType.BARCODE))
                                    {
                                        DbScannerHelper.AppendText(filePath, field.FieldName + ":" + field.DefaultValue);
                                    }
                                    else
                                    {
                                        DbScannerHelper.AppendText(filePath, field.FieldName + ":" + field.DefaultValue);
                                    }
                                }
                            }                            
                        }                        
                    }                    
                }

                if (bRv == false)
                {
                    COA.Infrastructure.Common.MessageBoxEx.MessageBoxEx.ShowErrorMessage(this.ParentBatch.Name + ": " + MessageFactory.GetString("NoTagsDetected") + " " + filePath, MessageFactory.GetString("Export"));
                    return false;
                }

                return true;
            }
            catch
            {
                // Any exception inside the try shows an error naming the batch and the document's
                // display text, then returns false.
                COA.Infrastructure.Common.MessageBoxEx.MessageBoxEx.ShowErrorMessage(this.ParentBatch.Name + ":" + this.DisplayName + ": " + MessageFactory.GetString("UnableCreateTagFile"), MessageFactory.GetString("Export"));
                return false;
            }
        }

        public bool WriteServerTargetIDFile(string ExportDir)
        {
            // Writes the batch's server name and port as two lines to ExportDir\<safe name>.sl. A
            // third line reads DbCapture for that destination type and DbArchive for every other
            // type, including Indeterminate. The empty append runs outside the try; exceptions
            // inside it return false.
            string filePath = ExportDir + "\\" + DbScannerHelper.GetSafeFileName(Name) + ".sl";

            DbScannerHelper.AppendText(filePath, "");

            string szServerName;
            string szServerPort;

            try
            {
                szServerName = this.ParentBatch.ServerName;
                int nPort = this.ParentBatch.ServerPort;
                szServerPort = nPort.ToString();

                if (szServerName != "" && szServerPort != "")
                {
                    DbScannerHelper.AppendText(filePath, szServerName);
                    DbScannerHelper.AppendText(filePath, szServerPort);
                }
                else
                {
                    DbScannerHelper.AppendText(filePath, this.ParentBatch.ServerName);
                    DbScannerHelper.AppendText(filePath, this.ParentBatch.ServerPort.ToString());
                }

                if (DestinationType == DestinationType.DbCapture)
                {
                    DbScannerHelper.AppendText(filePath, "DbCapture");
                }
                else
                    DbScannerHelper.AppendText(filePath, "DbArchive");
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool WriteProfileTargetIDFile(string ExportDir)
        {
            string szProfileName;
            string szTableName;

            // The table is the profile's selected table for DbCapture and the destination name
            // otherwise. An empty profile or table name returns false before the .pl file is
            // touched.
            if (DestinationType == DestinationType.DbCapture)
            {
                string tableName = ParentBatch.Profile.SelectedTable;
                if (tableName == "")
                    return false;
                DbCapAdmin.ProfileData data = DbScannerHelper.SelectProfileByName(tableName);

                szProfileName = ParentBatch.ProfileName;
                szTableName = tableName;
            }
            else
            {
                szProfileName = ParentBatch.ProfileName;
                szTableName = DestinationName;
            }

            if (szProfileName == "" || szTableName == "")
                return false;

            // The file receives two lines: profile name, then table name.
            string szFilePath = ExportDir + "\\" + DbScannerHelper.GetSafeFileName(Name) + ".pl";

            DbScannerHelper.AppendText(szFilePath, "");

            try
            {
                DbScannerHelper.AppendText(szFilePath, szProfileName);
                DbScannerHelper.AppendText(szFilePath, szTableName);
                
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
