/*
 * Handles document-set storage, splitting documents and batches at a page, deleting pages and
 * batches, reading batches from disk and batch locks for the scanner's static helper. To change a
 * document set, the code loads the current list with LoadDocumentSets, changes it in memory and
 * serializes it with SerializeObject. It then cuts the output down to a bare <DocumentSets>
 * element and writes it to the current user's branch, or for global sets merges it into the
 * environment application XML read back through DbLoginIf. Promotion moves a page and every page
 * after it into a new document or a new batch. The ...GetLock methods check encryption and call
 * SafeToEditBatch and WorkOnBatch before deleting. ReadBatches refills the shared _batches list
 * from the batch directory.
 */
namespace DbScanner.Helpers
{
    using COA.Globalization;
    using COA.Infrastructure.Common.MessageBoxEx;
    using DbImageViewer;
    using DbScanner.BusinessEntities;
    using DBQuery.Common;
    using SkinSoft.VisualStyler;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.Serialization;
    using SyriRia;
    using System.Data;

    public static partial class DbScannerHelper
    {
        /// <summary>
        /// Exposes the shared _batches list, which ReadBatches clears and refills and DeleteBatch
        /// removes entries from; assigning replaces the list object for every caller.
        /// </summary>
        public static List<Batch> Batches
        {
            get { return _batches; }
            set { _batches = value; }
        }

        /// <summary>
        /// Wraps the static _scanProfiles field; the getter hands out the stored list itself, so a
        /// caller adding or removing entries changes the shared state.
        /// </summary>
        public static List<ScanProfile> UserScanProfiles
        {
            get { return _scanProfiles; }
            set { _scanProfiles = value; }
        }

        /// <summary>
        /// Appends every imported set to the user's local list and writes the whole list back to
        /// the current user's branch. If the store call returns nonzero, an error box is shown and
        /// null returned. Only on success does the merged list replace _localDocumentSetList.
        /// </summary>
        public static DocumentSets ImportDocumentSets(DocumentSets importList)
        {
            // The false argument selects the same list that UpdateDocumentSet and
            // DeleteDocumentSet load for sets whose IsGlobal is false, so imported sets join the
            // local list and never the global one.
            DocumentSets localSetList = LoadDocumentSets(false);

            foreach (DocumentSet docset in importList)
            {
                // Imported sets are forced local, so a later update or delete of them reloads and
                // rewrites the user branch rather than the environment XML.
                docset.IsGlobal = false;
                localSetList.Add(docset);
            }

            string objString = SerializeObject(localSetList, typeof(DocumentSets));
            // LoadXml rejects any text before an XML declaration, so surrounding whitespace is
            // trimmed first.
            objString = objString.Trim();
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(objString);
            // Only the inner XML of the serializer's DocumentSets element is kept and rewrapped in
            // a bare tag. This drops the XML declaration and the xmlns attributes XmlSerializer
            // puts on its root element.
            XmlNode rootnode = xmlDoc.SelectSingleNode("//DocumentSets");
            string docSetXml = string.Format("<DocumentSets>{0}</DocumentSets>", rootnode.InnerXml);

            int Ret = -1;
            // A return of 0 is success; any other value is an error code that ConvertErrorToString
            // turns into text for the message box below.
            Ret = DbLoginIf.DbCSSetCurUserAppBranchXML(m_currEnvironment, ApplicationName, "DocumentSets", 1, docSetXml);
            // userXML is cleared after the user-branch write, before the result is checked, so it
            // is reset whether or not the write succeeded.
            userXML = "";

            if (Ret != 0)
            {
                MessageBoxEx.ShowErrorMessage(DbLoginIf.ConvertErrorToString(Ret), Application.ProductName);
                return null;
            }

            // The cache field is assigned only on this success path; a failed store returns before
            // reaching it.
            _localDocumentSetList = localSetList;
            return _localDocumentSetList;
        }

        /// <summary>
        /// Replaces the stored set whose DocumentSetId matches docset, in the local or global list
        /// chosen by docset.IsGlobal, and saves that list. Returns null if the list cannot be
        /// loaded, the Id is not in it, or any store call fails; otherwise returns the updated
        /// list. Unlike DeleteDocumentSet, it does not assign the result to _localDocumentSetList
        /// or _globalDocumentSetList.
        /// </summary>
        public static DocumentSets UpdateDocumentSet(DocumentSet docset)
        {
            DocumentSets docSetList = LoadDocumentSets(docset.IsGlobal);
            if (docSetList == null)
            {
                return null;
            }

            // GetDocumentSetIndex returns -1 for an Id that is not present; the method then
            // returns null without writing, so updating a set that was never saved does not add
            // it.
            int index = docSetList.GetDocumentSetIndex(docset.DocumentSetId);
            if (index != -1)
            {
                // The caller's instance takes the stored entry's slot, so the set keeps its
                // position in the list.
                docSetList[index] = docset;
            }
            else
            {
                return null;
            }

            string objString = SerializeObject(docSetList, typeof(DocumentSets));
            objString = objString.Trim();
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(objString);
            XmlNode rootnode = xmlDoc.SelectSingleNode("//DocumentSets");
            string docSetXml = string.Format("<DocumentSets>{0}</DocumentSets>", rootnode.InnerXml);
            if (rootnode != null)
            {
                int Ret = -1;

                // Local sets go to the current user's branch. Global ones are merged into the
                // environment-wide application XML, which takes a read, an in-memory edit and a
                // full write back.
                if (!docset.IsGlobal)
                {
                    Ret = DbLoginIf.DbCSSetCurUserAppBranchXML(m_currEnvironment, ApplicationName, "DocumentSets", 1, docSetXml);
                    userXML = ""; 
                }
                else
                {
                    string xmlString = null;
                    StringBuilder tempstr = new StringBuilder(32000);

                    // iRetSize starts as the buffer capacity and is passed by reference, so the
                    // store can report the size it needs.
                    int iRetSize = tempstr.Capacity;
                    Ret = DbLoginIf.DbCSGetEnvAppXML(m_currEnvironment, ApplicationName, tempstr, ref iRetSize);
                    // If the first read reports CHGSTAN_BUFFER_TOO_SMALL, the read is repeated
                    // once with a buffer of the size returned in iRetSize.
                    if (Ret == (int)ChangeSetMgmtAndOthErrors.CHGSTAN_BUFFER_TOO_SMALL)
                    {
                        tempstr = new StringBuilder(iRetSize);
                        Ret = DbLoginIf.DbCSGetEnvAppXML(m_currEnvironment, ApplicationName, tempstr, ref iRetSize);
                    }
                    // Any failed read, including a second too-small result, stops here before
                    // anything is written, so the stored environment XML is left as it was.
                    if (Ret != 0)
                    {
                        MessageBoxEx.ShowErrorMessage(DbLoginIf.ConvertErrorToString(Ret), Application.ProductName);
                        return null;
                    }

                    XmlDocument newXmlDoc = new XmlDocument();
                    // With no XmlResolver, LoadXml does not fetch external DTDs or entities named
                    // in the stored text.
                    newXmlDoc.XmlResolver = null;
                    // Evaluated from the document node, this path starts at the DbScanner root
                    // element and matches a DocumentSets element anywhere below a CONFIGURATION
                    // descendant. SelectSingleNode takes the first match.
                    string _fullXpath = "DbScanner//CONFIGURATION//DocumentSets";
                    xmlString = tempstr.ToString();
                    // An empty store is treated as an empty <DbScanner/> root. The path then finds
                    // no node, and that bare root is written back without any document sets.
                    newXmlDoc.LoadXml(string.IsNullOrEmpty(xmlString) ? "<DbScanner/>" : xmlString);
                    XmlNode envNode = newXmlDoc.SelectSingleNode(_fullXpath);
                    if (envNode != null)
                    {
                        // Only the children are replaced, so the existing DocumentSets element
                        // keeps its own attributes and its place among the other configuration
                        // sections.
                        docSetXml = rootnode.InnerXml;
                        envNode.InnerXml = docSetXml;
                    }

                    // InnerXml of the whole document is the complete environment XML with every
                    // other section, stored back in one call.
                    objString = newXmlDoc.InnerXml;
                    Ret = DbLoginIf.DbCSSetEnvAppXML(m_currEnvironment, ApplicationName, objString);
                }

                if (Ret != 0)
                {
                    MessageBoxEx.ShowErrorMessage(DbLoginIf.ConvertErrorToString(Ret), Application.ProductName);
                    return null;
                }
            }
            
            // Reached with the changed list once the write has succeeded.
            return docSetList;
        }

        /// <summary>
        /// Removes the first set whose DocumentSetId matches and writes the rest back, using the
        /// same serialize-and-merge steps as UpdateDocumentSet. An Id that is not found leaves the
        /// list unchanged, but the list is still written. On success, the cache field for the set's
        /// scope (_globalDocumentSetList or _localDocumentSetList) is replaced by the list and
        /// returned. A load or store failure returns null.
        /// </summary>
        public static DocumentSets DeleteDocumentSet(DocumentSet docset)
        {
            DocumentSets docSetList = LoadDocumentSets(docset.IsGlobal);

            if (docSetList != null)
            {
                foreach (DocumentSet item in docSetList)
                {
                    // The loop stops at the first match, so at most one set is removed and
                    // enumeration does not go on over the changed collection.
                    if (item.DocumentSetId == docset.DocumentSetId)
                    {
                        docSetList.Remove(item);
                        break;
                    }
                }

                string objString = SerializeObject(docSetList, typeof(DocumentSets));
                objString = objString.Trim();
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(objString);
                XmlNode rootnode = xmlDoc.SelectSingleNode("//DocumentSets");
                string docSetXml = string.Format("<DocumentSets>{0}</DocumentSets>", rootnode.InnerXml);
                if (rootnode != null)
                {
                    int Ret = -1;

                    if (!docset.IsGlobal)
                    {
                        Ret = DbLoginIf.DbCSSetCurUserAppBranchXML(m_currEnvironment, ApplicationName, "DocumentSets", 1, docSetXml);
                        userXML = ""; 
                    }
                    else
                    {
                        string xmlString = null;
                        // Same buffer handling as in UpdateDocumentSet: a first read into 32000
                        // characters, repeated once at the size the store reports.
                        StringBuilder tempstr = new StringBuilder(32000);

                        int iRetSize = tempstr.Capacity;
                        Ret = DbLoginIf.DbCSGetEnvAppXML(m_currEnvironment, ApplicationName, tempstr, ref iRetSize);
                        if (Ret == (int)ChangeSetMgmtAndOthErrors.CHGSTAN_BUFFER_TOO_SMALL)
                        {
                            tempstr = new StringBuilder(iRetSize);
                            Ret = DbLoginIf.DbCSGetEnvAppXML(m_currEnvironment, ApplicationName, tempstr, ref iRetSize);
                        }
                        if (Ret != 0)
                        {
                            MessageBoxEx.ShowErrorMessage(DbLoginIf.ConvertErrorToString(Ret), Application.ProductName);
                            return null;
                        }

                        XmlDocument newXmlDoc = new XmlDocument();
                        newXmlDoc.XmlResolver = null;
                        string _fullXpath = "DbScanner//CONFIGURATION//DocumentSets";
                        xmlString = tempstr.ToString();
                        newXmlDoc.LoadXml(string.IsNullOrEmpty(xmlString) ? "<DbScanner/>" : xmlString);
                        XmlNode envNode = newXmlDoc.SelectSingleNode(_fullXpath);
                        if (envNode != null)
                        {
                            // The node receives the serialized children, as in UpdateDocumentSet.
                            docSetXml = rootnode.InnerXml;
                            envNode.InnerXml = docSetXml;
                        }

                        objString = newXmlDoc.InnerXml;
                        Ret = DbLoginIf.DbCSSetEnvAppXML(m_currEnvironment, ApplicationName, objString);
                    }

                    if (Ret != 0)
                    {
                        MessageBoxEx.ShowErrorMessage(DbLoginIf.ConvertErrorToString(Ret), Application.ProductName);
                        return null;
                    }

                    // The saved list becomes the cache for its own scope, so later readers of that
                    // field see the deletion.
                    if (docset.IsGlobal)
                    {
                        _globalDocumentSetList = docSetList;
                        return _globalDocumentSetList;
                    }
                    else
                    {
                        _localDocumentSetList = docSetList;
                        return _localDocumentSetList;
                    }
                }
            }
            else
            {
                return null;
            }

            return null;
        }

        /// <summary>
        /// Serializes an object of the specified type into an xml document
        /// </summary>
        /// <param name="pObject">the object instance</param>
        /// <param name="pType">object's type</param>
        public static string SerializeObject(object pObject, Type pType)
        {
            // Serializes with XmlSerializer into a MemoryStream and decodes the bytes as UTF-8
            // text. Any exception during this is swallowed and the method returns null.
            try
            {
                string XmlizedString = null;
                MemoryStream memoryStream = new MemoryStream();
                XmlSerializer xs = new XmlSerializer(pType);
                // No byte order mark: callers load the text with LoadXml, and Trim() keeps U+FEFF.
                XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, new UTF8Encoding(false));
                xs.Serialize(xmlTextWriter, pObject);
                // BaseStream is the MemoryStream given to the writer; ToArray copies every byte
                // written, whatever the stream's current position.
                memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
                XmlizedString = UTF8ByteArrayToString(memoryStream.ToArray());
                return XmlizedString;
            }
            catch
            { }
            return null;
        }

        /// <summary>
        /// Decodes with a default UTF8Encoding, which replaces invalid byte sequences with U+FFFD
        /// instead of throwing.
        /// </summary>
        private static string UTF8ByteArrayToString(Byte[] characters)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            string PutXmlString = encoding.GetString(characters);
            return PutXmlString;
        }

        /// <summary>
        /// GetBytes never writes a preamble, so the bytes start directly with the XML text that
        /// DeserializeObject feeds to the serializer.
        /// </summary>
        private static Byte[] StringToUTF8ByteArray(string pXmlString)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            Byte[] byteArray = encoding.GetBytes(pXmlString);
            return byteArray;
        }

        /// <summary>
        /// Encodes the string as UTF-8 and lets XmlSerializer read it from a MemoryStream, so the
        /// text must have the root element and layout XmlSerializer expects for pType. Malformed
        /// XML, a wrong root or a null string make the method return null instead of throwing.
        /// Callers cast the object to the type they asked for.
        /// </summary>
        public static object DeserializeObject(string pXmlizedString, Type pType)
        {
            try
            {
                XmlSerializer xs = new XmlSerializer(pType);
                MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(pXmlizedString));
                XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
                return xs.Deserialize(memoryStream);
            }
            catch
            { }
            return null;
        }


        #region Page/Document/Batch De-/Promote

        /// <summary>
        /// Splits a document at the given page: that page and every later page in the document move
        /// into a new batch folder as that batch's only document, and their image files move with
        /// them. With no name given, the user is prompted until a name is accepted or the dialog is
        /// cancelled; a cancel returns null, as does a missing batch directory. Server, version and
        /// profile settings come from the source batch. This method neither adds the batch to
        /// Batches nor writes it.
        /// </summary>
        public static Batch PromoteToBatch(Page page, string strBatchName)
        {
            #region Request and Validate Batch Name
            Batch batch = null;
            string batchName = strBatchName;

            if (string.IsNullOrEmpty(strBatchName))
            {
                bool bIsGoodNewName = false;
                frmInputBox frmIB = new frmInputBox(MessageFactory.GetString("Convert_To_Batch"), MessageFactory.GetString("Batch_Enter_New_Name"));
                // The prompt starts with a name proposed by GenerateBatchName, which the user can
                // accept or edit.
                frmIB.UpdatedValue = GenerateBatchName();

                // The dialog is shown again after each rejected name, with the error set on the
                // form. Only OK with an accepted name, or any result other than OK, ends the loop.
                do
                {
                    DialogResult dr = frmIB.ShowDialog();
                    if (dr == DialogResult.OK)
                    {
                        batchName = frmIB.UpdatedValue;
                        if (BatchExists(batchName))
                        {
                            frmIB.SetError(MessageFactory.GetString("Batch_Rename_ReservedName_Error"));
                            // Clearing a rejected name means that a cancel at the next prompt
                            // leaves batchName empty, which the check below turns into a null
                            // return.
                            batchName = string.Empty;
                        }
                        else if (batchName.ToUpper() == NEW_BATCH)
                        {
                            // The typed name is upper-cased before it is compared with NEW_BATCH.
                            frmIB.SetError(string.Format(MessageFactory.GetString("Batch_Rename_ReservedName_Error"), (object)batchName));
                            batchName = string.Empty;
                        }
                        else
                        {
                            bIsGoodNewName = true;
                        }
                    }
                    else
                    {
                        bIsGoodNewName = true;
                    }
                } while (!bIsGoodNewName);
            }

            // An empty name here means the dialog was cancelled. A name passed in by the caller
            // skips the dialog and is not checked against existing batches or NEW_BATCH.
            if (string.IsNullOrEmpty(batchName))
            {
                return null;
            }
            #endregion

            #region Create new batch directory, instance and transfer document files
            string batchesDir = "";
            //current version supports batches located at the main data directory only!
            if (!GetBatchDir(ref batchesDir))
                return null;

            // The batch folder is named after the batch. Create does nothing if the folder already
            // exists.
            DirectoryInfo dirBatch = new DirectoryInfo(Path.Combine(batchesDir, batchName));
            dirBatch.Create();

            batch = new Batch();
            batch.ServerName = page.ParentDocument.ParentBatch.ServerName;
            batch.ServerPort = page.ParentDocument.ParentBatch.ServerPort;
            batch.Version = page.ParentDocument.ParentBatch.Version;
            batch.Name = batchName;
            // The name doubles as Id, the same rule ReadBatches uses when it rebuilds batches from
            // folder names.
            batch.Id = batchName;
            batch.Path = dirBatch.FullName;
            batch.State = BatchState.Unchecked;
            // Both counts are 1, matching the single document built below.
            batch.ExpectedBatchNumber = 1;
            batch.ExpectedDocNumbers = 1;

            batch.ProfileName = page.ParentDocument.ParentBatch.ProfileName;
            batch.Profile = page.ParentDocument.ParentBatch.Profile;
            batch.ScanImage = page.ScanImage;

            Document doc = new Document(batch);
            // The document is named PREFIX_DOC followed by 1, since it is the batch's first and
            // only document.
            doc.Name = string.Concat(PREFIX_DOC, 1);
            doc.ImportFileName = page.ImportFileName;
            doc.DestinationName = page.ParentDocument.DestinationName;
            doc.DestinationType = page.ParentDocument.DestinationType;
            doc.DestinationFields = page.ParentDocument.DestinationFields;
            doc.ScanImage = page.ScanImage;

            batch.Documents.Add(doc);

            string sourcePath = page.ParentDocument.ParentBatch.Path;
            string destPath = batch.Path;

            bool gotit = false;
            List<Page> lstPromote = new List<Page>();
            // Pages are scanned in document order: nothing before the given page is taken, and
            // from it onward every page is collected. For pages P1 to P4 and page P2, lstPromote
            // is P2, P3, P4. Images of all pages are invalidated, moved or not, but OCR flags are
            // reset only on moved pages.
            foreach (Page p in page.ParentDocument.Pages)
            {
                p.ScanImage.InvalidateImages();
                if (p.Equals(page))
                {
                    gotit = true;
                }
                if (gotit)
                {
                    p.OCRFrontProcessed = false;
                    p.OCRBackProcessed = false;
                    lstPromote.Add(p);
                }
            }

            // Pages are removed only after the scan above has finished, so the collection is not
            // changed while it is enumerated. MoveImages takes both batch paths so each page's
            // files follow it.
            foreach (Page promotePage in lstPromote)
            {
                page.ParentDocument.Pages.Remove(promotePage);
                MoveImages(promotePage.ScanImage, sourcePath, destPath);
            }

            //prepare for the deletion of the empty document (otherwise corrupts the deletion order of a batch)
            if (lstPromote[0].ParentDocument.Pages.Count < 1)
                lstPromote[0].ParentDocument.ParentBatch.Documents.Remove(lstPromote[0].ParentDocument);

            // ParentDocument is reassigned only after the empty-document check, which relies on
            // lstPromote[0] still pointing to the old document.
            foreach (Page promotePage in lstPromote)
            {
                promotePage.ParentDocument = doc;
                doc.Pages.Add(promotePage);
            }
            #endregion

            return batch;
        }

        /// <summary>
        /// Splits a document inside its batch: a new document is inserted right after the page's
        /// document and gets that page and every later page. The name comes from strDocName or, if
        /// empty, from a prompt that rejects names already used in the batch; a cancel returns
        /// null. Unlike PromoteToBatch, no files are moved, and the old document stays in the batch
        /// even if no pages remain in it. The batch is not written here.
        /// </summary>
        public static Document PromoteToDocument(Page page, string strDocName)
        {
            #region Request and Validate Document Name
            Document doc = null;
            string docName = strDocName;

            if (string.IsNullOrEmpty(strDocName))
            {
                bool bIsGoodNewName = false;
                frmInputBox frmIB = new frmInputBox(MessageFactory.GetString("Convert_To_Document"), MessageFactory.GetString("Document_Enter_New_Name"));
                // GenerateDocumentName proposes a name from the batch's existing documents and
                // PREFIX_DOC.
                frmIB.UpdatedValue = GenerateDocumentName(page.ParentDocument.ParentBatch.Documents, PREFIX_DOC);

                do
                {
                    DialogResult dr = frmIB.ShowDialog();
                    if (dr == DialogResult.OK)
                    {
                        docName = frmIB.UpdatedValue;
                        if (DocumentExists(page.ParentDocument.ParentBatch.Documents, docName))
                        {
                            frmIB.SetError(string.Format(MessageFactory.GetString("Document_Rename_ExistedName_Error"), (object)docName));
                            docName = string.Empty;
                        }
                        else
                        {
                            bIsGoodNewName = true;
                        }
                    }
                    else
                    {
                        bIsGoodNewName = true;
                    }
                } while (!bIsGoodNewName);
            }

            if (string.IsNullOrEmpty(docName))
            {
                return null;
            }
            #endregion

            #region Create new batch directory, instance and transfer document files

            Batch batch = page.ParentDocument.ParentBatch;
            Document parentDoc = page.ParentDocument;
            // This is the position of the parent document in the batch, not of a page. A parent at
            // index 2 puts the new document at index 3.
            int pageIndex = batch.Documents.IndexOf(parentDoc);

            doc = new Document(batch);
            doc.Name = docName;
            doc.ImportFileName = page.ImportFileName;
            doc.DestinationName = parentDoc.DestinationName;
            doc.DestinationType = parentDoc.DestinationType;
            doc.DestinationFields = (List<DestinationField>)CopyList(parentDoc.DestinationFields);
            // Any field named DocGUID, in any letter case, gets a new GUID as its default value,
            // so the split-off document does not carry the parent's value. The list worked on is
            // the one returned by CopyList, not the parent's list object.
            foreach (DestinationField dof in doc.DestinationFields)
            {
                if (dof.FieldName.Equals("DocGUID", StringComparison.InvariantCultureIgnoreCase))
                {
                    dof.DefaultValue = System.Guid.NewGuid().ToString();
                }
            }

            batch.Documents.Insert(pageIndex + 1, doc);
            doc.ScanImage = page.ScanImage;

            doc.OCRFrontProcessed = false;
            doc.OCRBackProcessed = false;

            doc.Expanded = true;

            bool gotit = false;
            List<Page> lstPromote = new List<Page>();
            // Pages from the given page onward are given the new parent and added to the new
            // document during the scan, but are removed from the old document only afterwards, so
            // the enumerated collection is not changed mid-loop.
            foreach (Page p in parentDoc.Pages)
            {
                p.ScanImage.InvalidateImages();
                if (p.Equals(page))
                {
                    gotit = true;
                }
                if (gotit)
                {
                    p.ParentDocument = doc;
                    doc.Pages.Add(p);

                    p.OCRFrontProcessed = false;
                    p.OCRBackProcessed = false;
                    
                    lstPromote.Add(p);
                }
            }

            foreach (Page promotePage in lstPromote)
            {
                parentDoc.Pages.Remove(promotePage);                
            }

            #endregion

            return doc;
        }

        /// <summary>
        /// Deletes one page under the batch lock and saves the batch. If the page is the only one
        /// in its document, the call goes to DeleteDocumentGetLock and the whole document is
        /// deleted instead. False comes back if an encryption check cancels, SafeToEditBatch or
        /// WorkOnBatch refuse, the user answers No, or WriteBatch fails. Either viewer may be null.
        /// </summary>
        public static bool DeletePageGetLock(Page selectedPage, uctlImageViewer imvFront, uctlImageViewer imvBack)
        {
            Batch selectedBatch = selectedPage.ParentDocument.ParentBatch;

            if (selectedPage.ParentDocument.Pages.Count == 1)
            {
                return DeleteDocumentGetLock(selectedPage.ParentDocument, imvFront, imvBack);
            }

            bool cancel = false;
            PreviousBatchEncryptionCheck(false, selectedBatch, ref cancel);
            if (cancel)
                return false;
            if (!CurrentBatchEncryptionCheck(selectedBatch))
            {
                return false;
            }

            string operation = MessageFactory.GetString("Delete_Operation");
            bool bSafe = SafeToEditBatch(selectedBatch, operation);
            if (bSafe && WorkOnBatch(selectedBatch.Name, operation))
            {
                // The editing event is recorded as soon as the lock is held, before the
                // confirmation prompt, so it is recorded even when the user then declines.
                BatchRecordEditingEvent(selectedBatch.Name, operation);

                if (DeletePage(selectedPage, true, imvFront, imvBack))
                {
                    // WriteBatch saves the batch file after the page is gone; without it the
                    // deletion would exist only in memory.
                    if (WriteBatch(selectedBatch))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public static bool DeletePageGetLock(Page selectedPage)
        {
            // Overload for callers with no image viewers; no viewer image is closed before
            // deleting.
            return DeletePageGetLock(selectedPage, null, null);
        }

        /// <summary>
        /// Asks for confirmation. On Yes, it closes any open viewer images before the page's files
        /// are touched, then calls Page.Delete with the MoveDeletedImages setting. Returns false
        /// only when the user declines.
        /// </summary>
        private static bool DeletePage(Page page, bool removeFiles, uctlImageViewer imvFront, uctlImageViewer imvBack)
        {   
            DialogResult res = MessageBox.Show(MessageFactory.GetString("Page_Delete_Confirm"),
                                           MessageFactory.GetString("Delete_Page"),
                                           MessageBoxButtons.YesNo,
                                           MessageBoxIcon.Asterisk);

            if (res == DialogResult.Yes)
            {
                if (imvFront != null)
                    imvFront.CloseImage();
                if (imvBack != null)
                    imvBack.CloseImage();

                bool moveImages = MoveDeletedImages;
                page.Delete(removeFiles, moveImages);

                return true;
            }
            return false;
        }

        /// <summary>
        /// Deletes a batch after confirmation. With removeFiles set, it first copies the batch's
        /// files to BatchDeletedFolder and appends a line to DbScanner.log. It then audits each
        /// document and calls Batch.Delete, removing the batch from Batches if that succeeds. The
        /// text typed in the confirmation box becomes the reason passed to Batch.Delete and logged.
        /// An empty batch skips the prompt and uses the localized EmptyBatch text. With removeFiles
        /// false, nothing is copied or logged and Delete gets an empty reason.
        /// </summary>
        public static bool DeleteBatch(Batch batch, bool removeFiles, uctlImageViewer imvFront, uctlImageViewer imvBack)
        {
            frmInputBox frmIB = new frmInputBox(MessageFactory.GetString("Batch_Delete"), MessageFactory.GetString("Batch_Delete_Confirm"));
            DialogResult res;

            if (batch.Documents.Count > 0)
            {
                res = frmIB.ShowDialog();
            }
            else //empty batch
            {
                res = DialogResult.OK;
                frmIB.UpdatedValue = MessageFactory.GetString("EmptyBatch", "Empty batch");
            }

            if (res == DialogResult.OK)
            {
                string log = "";
                bool moveFiles = false;

                if (imvFront != null)
                    imvFront.CloseImage();
                if (imvBack != null)
                    imvBack.CloseImage();

                if (removeFiles)
                {
                    //Check for locking
                    if (!BatchLockedByCurrentUser(batch.Name))
                    {
                        // Deleting with file removal needs the current user to hold the batch
                        // lock; otherwise a warning is shown and nothing is changed.
                        MessageBoxEx.ShowErrorMessage(MessageFactory.GetString("Batch_LostData_Warning"), MessageFactory.GetString("Batch_Delete"));
                        return false;
                    }

                    moveFiles = true;
                    log = frmIB.UpdatedValue;

                    try
                    {
                        // Files are copied, not moved, into a folder named after the batch under
                        // BatchDeletedFolder, overwriting same-named files; only the top level of
                        // the batch folder is copied. An empty BatchDeletedFolder skips this step.
                        // Any I/O error aborts the deletion with false.
                        string destFolder = BatchDeletedFolder;

                        if (!string.IsNullOrEmpty(destFolder))
                        {
                            destFolder = Path.Combine(destFolder, batch.Name);
                            if (!Directory.Exists(destFolder))
                            {
                                Directory.CreateDirectory(destFolder);
                            }

                            string[] files = Directory.GetFiles(batch.Path);
                            foreach (string file in files)
                            {
                                string name = Path.GetFileName(file);
                                string dest = Path.Combine(destFolder, name);
                                File.Copy(file, dest, true);
                            }
                        }
                    }
                    catch
                    {
                        MessageBoxEx.ShowErrorMessage(MessageFactory.GetString("Batch_Delete_Error"), MessageFactory.GetString("Batch_Delete"));
                        return false;
                    }
                }


                if (moveFiles)
                {                    
                    DateTime myDate = DateTime.Now;

                    // In these custom formats, / and : become the current culture's separators. hh
                    // is a 12-hour clock with no AM/PM marker, so 14:05:09 is logged as 02:05:09.
                    string formatDateStr = myDate.ToString("dd/MM/yyyy");
                    string formatTimeStr = DateTime.Now.ToString("hh:mm:ss");

                    string dbUser = _username;
                    string dbScannerPath = "";
                    if (!GetBatchDir(ref dbScannerPath))
                    {
                        MessageBoxEx.ShowErrorMessage(MessageFactory.GetString("Batches_Directory_Not_Configure"), MessageFactory.GetString("Create_Lock_File"));
                        return false;
                    }

                    // The log sits in the batch root directory and is appended to; the file is
                    // created on first use.
                    string logfile = Path.Combine(dbScannerPath, "DbScanner.log");
                    StreamWriter swHandle = null;
                    try
                    {
                        if (File.Exists(logfile))
                        {
                            swHandle = File.AppendText(logfile);
                        }
                        else
                        {
                            FileStream fstr = File.Create(logfile);
                            swHandle = new StreamWriter(fstr);
                        }

                        // Without a scan user or session user, the line holds only the batch name,
                        // document count and a localized note. Otherwise it is comma-separated:
                        // name, scan date, scan time, scan user, document count, deletion date,
                        // deletion time, session user, DELETED and the typed reason.
                        if (string.IsNullOrEmpty(batch.ScanUser) || string.IsNullOrEmpty(_username))
                        {
                            swHandle.WriteLine(batch.Name + "," + batch.Documents.Count.ToString() + "," + MessageFactory.GetString("NoUserInformation"));
                        }
                        else
                        {
                            swHandle.WriteLine(batch.Name + "," + batch.ScanDate + "," + batch.ScanTime + "," + batch.ScanUser + "," + batch.Documents.Count.ToString() + "," + formatDateStr + "," + formatTimeStr + "," + dbUser + ",DELETED," + log);
                        }

                        swHandle.Close();
                    }
                    catch (Exception)
                    {
                        // A logging failure closes the writer and shows a message, but the
                        // deletion below still goes ahead.
                        if (swHandle != null)
                        {
                            swHandle.Close();
                        }
                        MessageBoxEx.ShowErrorMessage(MessageFactory.GetString("Log_File_Access_Format_Error"));
                    }
                }

                // Every document is audited before Batch.Delete runs, so the audits are written
                // even if Delete then fails.
                if (batch.Documents.Count > 0)
                {
                    foreach (Document doc in batch.Documents)
                    {
                        AuditDocumentDelete(doc);
                    }
                }

                if (batch.Delete(log))
                {
                    // The entry removed from Batches is the one found by Find with the same Name,
                    // not necessarily the object that was passed in.
                    batch = Batches.Find(delegate(Batch item) { return item.Name == batch.Name; });
                    Batches.Remove(batch);
                    UpdateLogBatch(batch.Name);
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Deletes a batch with every check done first. A null batch returns false. When the
        /// machine-wide encryption level is above zero, an unencrypted batch is encrypted first,
        /// and a cancel there aborts. SafeToEditBatch and WorkOnBatch must then succeed before
        /// DeleteBatch runs with file removal on. After a successful deletion, an audit message
        /// with the old name is written and StopWorkOnBatch is called.
        /// </summary>
        public static bool DeleteBatchGetLock(Batch selectedBatch, uctlImageViewer imvFront, uctlImageViewer imvBack)
        {
            if (selectedBatch == null)
            {
                return false;
            }

            // The level is read from the HKEY_LOCAL_MACHINE registry with 0 as the default, so a
            // missing value skips the encryption step.
            int encryptionLevel = RegEdit.GetSetting(HKEY_LOCAL_MACHINE, EncryptionLevel, 0);
            if (encryptionLevel > 0 && !BatchEncrypted(selectedBatch))
            {
                bool cancelled = false;
                string password = string.Empty;
                string msg = string.Format(MessageFactory.GetString("Secure_Batch"), selectedBatch.Name);
                EncryptBatchProcess(selectedBatch, msg, encryptionLevel, ref cancelled, ref password);
                if (cancelled)
                {
                    return false;
                }
            }

            string operation = MessageFactory.GetString("Delete_Operation");
            string deletedName;
            // oldName keeps the batch name for the audit text written after DeleteBatch has run.
            string oldName = selectedBatch.Name;
            if (SafeToEditBatch(selectedBatch, operation)
                && WorkOnBatch(selectedBatch.Name, operation + " " + selectedBatch.Name))
            {
                BatchRecordEditingEvent(selectedBatch.Name, operation);

                bool bDeleted = DeleteBatch(selectedBatch, true, imvFront, imvBack);

                if (bDeleted)
                {
                    deletedName = string.Format(MessageFactory.GetString("AUDIT_BATCH_DELETE", "Deleted batch {0}"), oldName);
                    AuditMessage(deletedName, null);

                    StopWorkOnBatch();
                    return true;
                }
            }
            return false;
        }

        public static bool DeleteBatchGetLock(Batch selectedBatch)
        {
            // Overload for callers with no image viewers.
            return DeleteBatchGetLock(selectedBatch, null, null);
        }
        #endregion // Page/Document/Batch De-/Promote

        /// <summary>
        /// Clears Locked and writes the batch to a file named after the batch inside its own
        /// folder: Path &lt;batches&gt;\B1 with Name B1 gives &lt;batches&gt;\B1\B1, the file
        /// ReadBatches and ReadBatch look for. Errors from Batch.Write are shown and return false.
        /// </summary>
        public static bool WriteBatch(Batch batch)
        {
            batch.Locked = false;

            string batchPath = Path.Combine(batch.Path, batch.Name);
            string batchErr = string.Empty;

            if (!batch.Write(batchPath, ref batchErr))
            {
                MessageBoxEx.ShowErrorMessage(batchErr, Application.ProductName);
                return false;
            }

            return true;
        }

        public static bool ReadBatches(bool bPreDbaseConnected, bool bShowErrMsg)
        {
            // Overload that leaves out batches locked by other sessions.
            return ReadBatches(bPreDbaseConnected, bShowErrMsg, false);
        }
        /// <summary>
        /// Only shows batches owned by current user and ignore other 'locked' ones.
        /// </summary>
        public static bool ReadBatches(bool bPreDbaseConnected, bool bShowErrMsg, bool incOtherLocked)
        {
            // Rebuilds _batches from the subfolders of the batch directory. A folder is read if it
            // holds a batch file and is not locked by another session, unless incOtherLocked is
            // set. Read errors are gathered into one text, shown together if bShowErrMsg, and make
            // the method return false, while the batches read without error stay in the list.
            string batchesDir = "";
            //current version supports batches located at the main data directory only!
            if (!GetBatchDir(ref batchesDir))
            {
                return false;
            }

            // The list is cleared only once the directory is known, so a missing batch directory
            // leaves the previous list as it was.
            _batches.Clear();
            string errReading = string.Empty;

            string[] pathes = Directory.GetDirectories(batchesDir);

            if (pathes != null && pathes.Length > 0)
            {
                string batchErr = string.Empty;
                string batchPath = string.Empty;
                Batch batch = null;
                DirectoryInfo di = null;
                LockFile lckfile = new LockFile();
                bool locked = false;

                foreach (string path in pathes)
                {
                    di = new DirectoryInfo(path);
                    batch = new Batch();
                    batch.Path = di.FullName;
                    batch.Name = di.Name;
                    batch.Id = batch.Name;

                    lckfile.SetLockBatchId(DbScannerSetting, batch.Name);
                    // A batch counts as locked when its lock file exists and
                    // CurrentSessionOwnsLock returns 0; incOtherLocked overrides this so the batch
                    // is read anyway.
                    locked = (lckfile.IsPresent() && lckfile.CurrentSessionOwnsLock() == 0);
                    if (incOtherLocked)
                    {
                        locked = false;
                    }

                    // A folder is treated as a batch only if it contains a file with the folder's
                    // own name; other folders are skipped without any error.
                    batchPath = Path.Combine(di.FullName, di.Name);
                    if (File.Exists(batchPath) && !locked)
                    {
                        if (ReadBatch(batch, false, ref batchErr))
                        {
                            _batches.Add(batch);
                        }
                        else
                        {
                            errReading = errReading + Environment.NewLine + batchErr;
                        }
                    }
                }

                // A second pass drops any batch holding a document whose destination type is
                // neither Indeterminate nor DbCapture and whose DestinationName
                // BuildDocumentTypeField cannot resolve. Such drops add no error text. i advances
                // only when nothing was removed, because Remove shifts later batches down. With A,
                // B, C and B failing, i stays 1 and C is checked next.
                int i = 0;
                while (i < _batches.Count)
                {
                    Batch currentBatch = _batches[i];
                    object dType = null;
                    bool noMatch = false;
                    foreach (Document doc in currentBatch.Documents)
                    {
                        if (doc != null)
                        {
                            if (doc.DestinationType != DestinationType.Indeterminate)
                            {
                                dType = null;
                                if (doc.DestinationType != DestinationType.DbCapture)
                                {
                                    dType = BuildDocumentTypeField(doc.DestinationName);

                                    if (dType == null)
                                    {
                                        noMatch = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    if (noMatch)
                    {
                        _batches.Remove(currentBatch);
                    }
                    else
                    {
                        i++;
                    }
                }
            }

            if (!string.IsNullOrEmpty(errReading))
            {
                if (bShowErrMsg)
                {
                    errReading = MessageFactory.GetString("Batches_Open_Error") + Environment.NewLine + errReading;
                    MessageBoxEx.ShowErrorMessage(errReading, MessageFactory.GetString("Read_Batches"));
                }

                return false;
            }

            return true;
        }
        /// <summary>
        /// Loads the batch file through Batch.Get. On failure, Batch.Delete is called with the
        /// localized read-error reason and false is returned, with the message left in batchErr by
        /// Get.
        /// </summary>
        private static bool ReadBatch(Batch batch, bool bPreDbaseConnected, ref string batchErr)
        {
            string batchPath = Path.Combine(batch.Path, batch.Name);
            if (!batch.Get(batchPath, bPreDbaseConnected, ref batchErr))
            {
                batch.Delete(MessageFactory.GetString("Batch_Read_Error"));
                return false;
            }

            LockFile lckfile = new LockFile();
            //Setting the lock file Batch Name
            lckfile.SetLockBatchId(DbScannerSetting, batch.Name);


            string user = "";
            string host = "";
            int process = 0;
            string creationStr = "";

            // When the lock check returns 0, the batch is marked Locked and LockData records the
            // lock owner's user, host, process and creation text, comma-separated.
            int iRet = lckfile.CurrentSessionOwnsLock(ref user, ref host, ref process, ref creationStr);
            if (iRet == 0)
            {
                batch.Locked = true;
                batch.LockData = user + "," + host + "," + process + "," + creationStr;
            }

            return true;
        }
        /// <summary>
        /// Locks each batch in order and stops at the first failure. At that point the batches
        /// already locked in this call are passed to UnlockBatches and false is returned. The
        /// working batch, or any batch while no working batch is set, is locked through
        /// WorkOnBatch; every other batch gets a lock file created directly with msg. Null or empty
        /// input counts as success.
        /// </summary>
        public static bool LockBatches(List<Batch> batches, string msg)
        {
            List<Batch> lockedBatches = new List<Batch>();

            if (batches == null)
            {
                return true;
            }

            if (batches.Count < 1)
            {
                return true;
            }

            for (int i = 0; i < batches.Count; i++)
            {
                Batch batch = batches[i];
                if (workingBatchLock.batchID != null && workingBatchLock.batchID.Equals(batch.Name, StringComparison.CurrentCultureIgnoreCase))
                {   // batch is working batch batch
                    // trying to lock already locked batch
                    if (!WorkOnBatch(batch.Name, msg))
                    {
                        MessageBoxEx.ShowErrorMessage(MessageFactory.GetString("Batch_LockFile_UnexpectedError", "Batch locking failed, check batch configuration."));
                        // UnlockBatches skips the working batch, so during this rollback a lock
                        // taken through WorkOnBatch on the working batch stays in place.
                        UnlockBatches(lockedBatches);
                        return false;
                    }
                }
                else if (string.IsNullOrEmpty(workingBatchLock.batchID))
                {
                    if (!WorkOnBatch(batch.Name, msg))
                    {
                        MessageBoxEx.ShowErrorMessage(MessageFactory.GetString("Batch_LockFile_UnexpectedError", "Batch locking failed, check batch configuration."));
                        UnlockBatches(lockedBatches);
                        return false;
                    }
                }
                else // batch is not the working batch
                {// trying to lock a non working batch
                    LockFile lckfile = new LockFile();
                    // setting the lock file Batch Name
                    lckfile.SetLockBatchId(DbScannerSetting, batch.Name);
                    if (!lckfile.CreateLockFile(msg))
                    {
                        MessageBoxEx.ShowErrorMessage(MessageFactory.GetString("Batch_LockFile_UnexpectedError", "Batch locking failed, check batch configuration."));
                        UnlockBatches(lockedBatches);
                        return false;
                    }
                }

                lockedBatches.Add(batch);
            }

            return true;
        }
        /// <summary>
        /// Deletes the lock file of each listed batch other than the working batch, and only when
        /// CurrentSessionOwnsLock returns LCKFILE_AVAILABLE for it. The comparison with the working
        /// batch name ignores case. Returns true in every case, including null or empty input.
        /// </summary>
        public static bool UnlockBatches(List<Batch> batches)
        {
            if (batches == null)
            {
                return true;
            }

            if (batches.Count < 1)
            {
                return true;
            }

            for (int i = 0; i < batches.Count; i++)
            {
                Batch batch = batches[i];
                if (workingBatchLock.batchID == null || !workingBatchLock.batchID.Equals(batch.Name, StringComparison.CurrentCultureIgnoreCase))
                {
                    // the batch locked is not the working batch
                    // so, we must unlock it
                    LockFile lockfile = new LockFile();
                    // setting the lock file Batch Name
                    lockfile.SetLockBatchId(DbScannerSetting, batch.Name);
                    // check if the current user owns the lock
                    if (lockfile.CurrentSessionOwnsLock() == (int)LockFileDefs.LCKFILE_AVAILABLE)
                    {   // delete the lock file
                        lockfile.DeleteLockFile();
                    }
                }
            }

            return true;
        }

        private static int GbEventID { get; set; }

        /// <summary>
        /// Static auto-properties: each value is shared by every caller of the helper for the life
        /// of the process.
        /// </summary>
        public static Batch gbCurrentBatchName { get; set; }

        public static string gbPassPhrase { get; set; }

        public static string gbPassNote { get; set; }
    }
}
