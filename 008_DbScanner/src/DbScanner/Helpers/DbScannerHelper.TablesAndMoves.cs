/*
 * Builds the DataTables the batch tree shows from the in-memory _batches and _scanProfiles lists.
 * It can group them by batch or profile (one batch row each) or by destination (one batch row per
 * destination inside a batch). It also moves documents and pages between batches by drag and drop:
 * it locks every batch involved, relinks the entities, moves their image files on disk, rewrites
 * every locked batch and then unlocks them. Smaller helpers read and write note files, collect
 * image names from document-list files, wrap the RC5 session calls, and generate unique document
 * and batch names.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Serialization;
using COA.Globalization;
using COA.Infrastructure.Common.MessageBoxEx;
using DbScanner.BusinessEntities;
using System.Linq;

namespace DbScanner.Helpers
{
    public static partial class DbScannerHelper
    {
        #region Private methods

        /// <summary>
        /// Returns false with a localized message when the file is missing or reading throws; note
        /// is left untouched on failure and holds the whole file text on success.
        /// </summary>
        private static bool ReadNote(string fileName, ref string note, ref string errMsg)
        {
            // Check if the note file exist
            if (!File.Exists(fileName))
            {
                errMsg = MessageFactory.GetString("Unable_Open_NoteFile");
                return false;
            }

            // Read all from note file
            try
            {
                note = File.ReadAllText(fileName);
            }
            catch (Exception ex)
            {
                errMsg = MessageFactory.GetString("Unable_Read_NoteFile") + " " + ex.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Creates or overwrites the file. WriteLine adds a line terminator after the note, so a
        /// note saved as "abc" reads back through ReadNote with the terminator at its end.
        /// </summary>
        private static bool WriteNote(string fileName, string note, ref string errMsg)
        {
            try
            {
                StreamWriter sw = new StreamWriter(fileName);
                sw.WriteLine(note);
                sw.Close();
            }
            catch (Exception ex)
            {
                errMsg = MessageFactory.GetString("Unable_Write_NoteFile") + " " + ex.Message;
                return false;
            }

            return true;
        }

        //.dl is document lists file
        private static List<string> GetFileToEncrypt(DirectoryInfo folderInfo, ref string errMsg)
        {
            // Scans only the top level of the folder for *.dl files and pools their entries into
            // one list. If any one file fails, the whole result is null and errMsg says why; a
            // folder with no .dl files gives an empty list, not null.
            List<string> fileNames = new List<string>();

            //Read files in .dl files
            FileInfo[] dlFileInfo = folderInfo.GetFiles("*.dl");
            foreach (FileInfo fileInfo in dlFileInfo)
            {
                // fileNames is passed by ref so each document-list file appends to the same list;
                // duplicate names across files are kept.
                if (!ReadDLFile(fileInfo.FullName, ref fileNames, ref errMsg))
                {
                    return null;
                }
            }

            return fileNames;
        }

        /// <summary>
        /// Only lines that split into exactly four comma-separated fields are used; any other line
        /// is skipped silently. Field 0 is taken as the front file and field 2 as the back file,
        /// each resolved against the folder holding the list file. For example, "a.tif,x,b.tif,y"
        /// in C:\scan\list.dl adds C:\scan\a.tif and C:\scan\b.tif. An empty field adds nothing.
        /// </summary>
        private static bool ReadDLFile(string fileName, ref List<string> fileNames, ref string errMsg)
        {
            try
            {
                string dirPath = Directory.GetParent(fileName).FullName;
                string[] lines = File.ReadAllLines(fileName);
                lines = Ultils.ReplaceSingleQuote(lines);

                string frontFile = string.Empty;
                string backFile = string.Empty;

                foreach (string line in lines)
                {
                    // The quote replacement runs before the split, so the field count is taken
                    // after it.
                    string[] itemArr = line.Split(',');
                    if (itemArr.Length == 4)
                    {
                        frontFile = itemArr[0];
                        backFile = itemArr[2];
                        if (!string.IsNullOrEmpty(frontFile))
                            fileNames.Add(Path.Combine(dirPath, frontFile));
                        if (!string.IsNullOrEmpty(backFile))
                            fileNames.Add(Path.Combine(dirPath, backFile));
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                errMsg = MessageFactory.GetString("Document_List_File_Open_Error") + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Returns 0 for failure, either an empty password or RC5Create refusing it, and a nonzero
        /// handle otherwise. Callers must test for 0 and release a real handle with
        /// TerminateRC5Session.
        /// </summary>
        private static int CreateRC5Session(string pwd, ref string errMsg)
        {
            // Check the password
            if (string.IsNullOrEmpty(pwd))
            {
                errMsg = MessageFactory.GetString("Illegal_Password");
                return 0;
            }

            // The length passed is the string's character count.
            int hRC5 = RC5Create(pwd, pwd.Length);
            if (hRC5 == 0)
            {
                errMsg = MessageFactory.GetString("Unable_Initialise_RC5");
                return 0;
            }

            return hRC5;
        }

        /// <summary>
        /// Passes RC5CreateTestPattern's result straight through; only 0 is treated as failure and
        /// gets an error message.
        /// </summary>
        private static int CreateRC5PasswordPattern(int hRC5, string pwdFile, ref string errMsg)
        {
            int retVal = 0;
            retVal = RC5CreateTestPattern(hRC5, pwdFile);
            if (retVal == 0)
            {
                errMsg = MessageFactory.GetString("Create_Pass_Phrase_Failed");
            }
            return retVal;
        }

        /// <summary>
        /// A result of 0 from RC5VerifyTestPattern is reported as a wrong password; any other value
        /// is returned unchanged as success.
        /// </summary>
        private static int VerifyRC5Password(int hRC5, string pwdFile, ref string errMsg)
        {
            int retVal = 0;
            retVal = RC5VerifyTestPattern(hRC5, pwdFile);
            if (retVal == 0)
            {
                errMsg = MessageFactory.GetString("Incorrect_Password");
            }
            return retVal;
        }

        private static void TerminateRC5Session(int hRC5)
        {
            // Releases the handle from CreateRC5Session; it should be called once for each
            // successful session.
            RC5Destroy(hRC5);
        }

        #endregion Private methods

        #region Public methods

        //Find profile by name

        public static ScanProfile FindProfile(string profileName)
        {
            // Exact, case-sensitive match on ProfileName; returns the first match, or null when no
            // profile has that name.
            ScanProfile profile = _scanProfiles.Find(delegate (ScanProfile item)
            {
                return item.ProfileName == profileName;
            });
            return profile;
        }

        //Return a table structure

        public static DataTable CreateBatchTable()
        {
            // Column order matters: GetBatchesData fills rows with positional object arrays, so
            // the ten values must keep this order (id, name, status, scan time, document count,
            // page count, Batch object, profile, destination id, destinations name).
            DataTable batchTable = new DataTable(BATCH_TABLE_NAME);
            //0.Add columns
            batchTable.Columns.Add(BATCH_ID_F, typeof(string));                 //Id field
            batchTable.Columns.Add(NAME_F, typeof(string));                     //Name field
            batchTable.Columns.Add(STATUS_F, typeof(int));                      //Status field
            batchTable.Columns.Add(SCAN_DATE_TIME_F, typeof(DateTime));         //Scan date time field
            batchTable.Columns.Add(NUM_OF_DOC_F, typeof(int));                  //Number of documents field
            batchTable.Columns.Add(NUM_OF_PAGE_F, typeof(int));                 //Number of pages field
            // Holds the Batch entity itself, so a grid or tree row can reach the object it shows.
            batchTable.Columns.Add(REFER_OBJECT_F, typeof(Batch));              //Refer to the class Batch
            batchTable.Columns.Add(PROFILE_ID_F, typeof(string));               //Profile ID for Group by Profile
            batchTable.Columns.Add(DESTINATION_ID_F, typeof(string));           //Destionation ID for Group by Destionation
            batchTable.Columns.Add(DESTINATIONS_F, typeof(string));             //Destionation Name for Group by Destionation

            return batchTable;
        }

        public static DataTable CreateDocumentTable()
        {
            // BATCH_ID_F links each document row to its parent batch row; rows are filled
            // positionally by GetBatchesData.
            DataTable documentTable = new DataTable(DOCUMENT_TABLE_NAME);
            //0.Add columns
            documentTable.Columns.Add(DOCUMENT_ID_F, typeof(string));           //Id field
            documentTable.Columns.Add(BATCH_ID_F, typeof(string));              //Batch's Id field
            documentTable.Columns.Add(NAME_F, typeof(string));                  //Name field
            documentTable.Columns.Add(STATUS_F, typeof(int));                   //Status field
            documentTable.Columns.Add(REFER_OBJECT_F, typeof(Document));        //Refer to the class Document

            return documentTable;
        }

        public static DataTable CreatePageTable()
        {
            // DOCUMENT_ID_F links each page row to its document row. The reference column is typed
            // object, and one Page can appear in two rows (front and back).
            DataTable pageTable = new DataTable(PAGE_TABLE_NAME);
            //0.Add columns
            pageTable.Columns.Add(PAGE_ID_F, typeof(string));                   //Id field
            pageTable.Columns.Add(DOCUMENT_ID_F, typeof(string));               //Document's Id field
            pageTable.Columns.Add(NAME_F, typeof(string));                      //Name field
            pageTable.Columns.Add(STATUS_F, typeof(int));                       //Status field
            pageTable.Columns.Add(REFER_OBJECT_F, typeof(object));              //Refer to the class Page

            return pageTable;
        }

        public static DataTable CreateProfileTable()
        {
            // Filled once per distinct profile by GetBatchesData, which uses the profile name as
            // both id and name.
            DataTable profileTable = new DataTable(PROFILE_TABLE_NAME);
            //0.Add columns
            profileTable.Columns.Add(PROFILE_ID_F, typeof(string));             //Id field
            profileTable.Columns.Add(NAME_F, typeof(string));                     //Name field
            profileTable.Columns.Add(REFER_OBJECT_F, typeof(ScanProfile));        //Refer to the class ScanProfile

            return profileTable;
        }

        public static DataTable CreateDestinationTable()
        {
            DataTable destinationTable = new DataTable(DESTINATION_TABLE_NAME);
            //0.Add columns
            destinationTable.Columns.Add(DESTINATION_ID_F, typeof(string));             //Id field
            destinationTable.Columns.Add(NAME_F, typeof(string));                     //Name field
            // The reference column stores the destination id string itself, not an entity.
            destinationTable.Columns.Add(REFER_OBJECT_F, typeof(string));        //Refer to the string

            return destinationTable;
        }

        /// <summary>
        /// Fills the five tables passed in, which must have the column layouts from the
        /// Create*Table methods. Batches whose profile name matches no profile, or whose profile
        /// has no tables, are skipped. Profiles and destinations get one row each across all
        /// batches. As a side effect, every listed page's Name is rewritten to its position in its
        /// document ("Pg1", "Pg2", ...). Always returns true.
        /// </summary>
        public static bool GetBatchesData(bool displayFrontAndBackSide, GroupBy groupBy, ref DataTable batchTable, ref DataTable documentTable, ref DataTable pageTable,
            ref DataTable profileTable, ref DataTable destinationTable)
        {
            List<ScanProfile> profiles = new List<ScanProfile>();
            List<string> destinations = new List<string>();
            // Numbers the destination groups within one batch in destination mode; it is reset to
            // 1 for each batch.
            int i = 1;
            string destinationId = string.Empty;
            string groupId = string.Empty;
            string documentId = string.Empty;
            string pageId = string.Empty;
            string pText = string.Empty;
            //Loop each batch
            foreach (Batch batch in _batches)
            {
                batch.Profile = FindProfile(batch.ProfileName);
                // Later steps index Tables[0], so a profile without tables has to be skipped here.
                if (batch.Profile == null || batch.Profile.Tables.Count == 0) continue;
                i = 1;
                groupId = string.Empty;
                destinationId = string.Empty;
                documentId = string.Empty;
                pageId = string.Empty;
                pText = string.Empty;
                //1.Group by batch and profile
                if (groupBy == GroupBy.Batch || groupBy == GroupBy.Profile)
                {
                    //1.1.Profile
                    if (!profiles.Contains(batch.Profile))
                    {
                        profiles.Add(batch.Profile);
                        profileTable.Rows.Add(new object[] { batch.Profile.ProfileName, batch.Profile.ProfileName, batch.Profile });
                    }
                    //1.2.Destination (display the first table in profile)
                    destinationId = GetDestinationId(batch.Profile, batch.Profile.Tables[0], ref pText);
                    if (!destinations.Contains(destinationId))
                    {
                        destinations.Add(destinationId);
                        // Row values are id, display name and the id again as the reference value.
                        destinationTable.Rows.Add(new object[] { destinationId, pText, destinationId });
                    }
                    //1.3.Batch
                    batchTable.Rows.Add(new object[] { batch.Id, batch.Name, (int)batch.State, batch.ScanDateTime, batch.Documents.Count, batch.TotalPages, batch , batch.Profile.ProfileName, destinationId, batch.DestinationsName});
                    //1.4.Document
                    int dIndex = 0;
                    string pNum = string.Empty;
                    foreach (Document document in batch.Documents)
                    {
                        // The document row id is batch name plus document name, for example "ODC
                        // 5:Doc1". Page rows point to it, but the document row's parent link uses
                        // batch.Id.
                        groupId = batch.Name + ":" + document.Name;
                        //Check verified
                        if (document.lDocVerified == 1)
                        {
                            // Verified documents (lDocVerified == 1) get status 3; all others get
                            // 0.
                            documentTable.Rows.Add(new object[] { groupId, batch.Id, document.DisplayName, 3, document });
                        }
                        else
                        {
                            documentTable.Rows.Add(new object[] { groupId, batch.Id, document.DisplayName, 0, document });
                        }
                        // Page numbering restarts at 1 for each document.
                        dIndex = 1;
                        //1.5.Page
                        foreach (Page page in document.Pages)
                        {
                            //Display front and back side
                            if (displayFrontAndBackSide)
                            {
                                // A page with both files gives two rows, Pg{n}F and Pg{n}B,
                                // sharing one Page object. A page with only a front file gives one
                                // row. A page with no front file gives no row but still uses up
                                // its number. For example, pages [front+back, front only] give
                                // Pg1F, Pg1B, Pg2F.
                                if (!string.IsNullOrEmpty(page.ScanImage.FrontFileName) && !string.IsNullOrEmpty(page.ScanImage.BackFileName))
                                {
                                    pNum = "Pg" + dIndex + "F";
                                    // Page ids are built from batch.Id, while document ids use
                                    // batch.Name.
                                    pageId = batch.Id + ":" + document.Name + ":" + pNum;
                                    pageTable.Rows.Add(new object[] { pageId, groupId, pNum, page.Status, page });
                                    
                                    pNum = "Pg" + dIndex + "B";
                                    pageId = batch.Id + ":" + document.Name + ":"  +pNum;
                                    pageTable.Rows.Add(new object[] { pageId, groupId, pNum, page.Status, page });
                                }
                                else if (!string.IsNullOrEmpty(page.ScanImage.FrontFileName) && string.IsNullOrEmpty(page.ScanImage.BackFileName))
                                {
                                    pNum = "Pg" + dIndex + "F";
                                    pageId = batch.Id + ":" + document.Name + ":" + pNum;
                                    pageTable.Rows.Add(new object[] { pageId, groupId, pNum, page.Status, page });
                                }
                            }
                            else
                            {
                                // Without the split view each page gets one row; two-sided pages
                                // carry FRONT_AND_BACK_PAGE_TYPE instead of "F".
                                if (page.Sides == 2) pNum = "Pg" + dIndex + FRONT_AND_BACK_PAGE_TYPE;
                                else pNum = "Pg" + dIndex + "F";
                                pageId = batch.Id + ":" + document.Name + ":" + pNum;
                                pageTable.Rows.Add(new object[] { pageId, groupId, pNum, page.Status, page });
                            }
                            // Rewrites the entity's name in memory to its display position,
                            // whichever branch added rows.
                            page.Name = "Pg" + dIndex;
                            dIndex++;
                        }//End loop page
                    }
                }
                else if (groupBy == GroupBy.Destination)
                {
                    //2.1.Profile
                    if (!profiles.Contains(batch.Profile))
                    {
                        profiles.Add(batch.Profile);
                        profileTable.Rows.Add(new object[] { batch.Profile.ProfileName, batch.Profile.ProfileName, batch.Profile });
                    }
                    //2.2.Destination
                    foreach (KeyValuePair<string, string> item in GetDestinationsInBatch(batch))
                    {
                        // In destination mode a batch gets one batch row for each distinct
                        // destination among its documents, and only that destination's documents
                        // sit under it.
                        destinationId = item.Key;
                        if (!destinations.Contains(destinationId))
                        {
                            destinations.Add(destinationId);
                            // When a destination has no display name, its id is shown instead.
                            if (item.Value == "")
                            {
                                destinationTable.Rows.Add(new object[] { destinationId, destinationId, destinationId });
                            }
                            else
                            {
                                destinationTable.Rows.Add(new object[] { destinationId, item.Value, destinationId });
                            }
                        }
                        // Makes the batch row id unique per destination, for example "ODC 5(1)"
                        // then "ODC 5(2)"; the name column still shows plain batch.Name.
                        groupId = batch.Name + "(" + (i++) + ")";
                        //2.3.Batch
                        batchTable.Rows.Add(new object[] { groupId, batch.Name, (int)batch.State, batch.ScanDateTime, batch.Documents.Count, batch.TotalPages, batch, batch.Profile.ProfileName, destinationId, batch.DestinationsName });
                        //2.4.Document
                        int dIndex = 0;
                        string pNum = string.Empty;

                        foreach (Document document in batch.Documents)
                        {
                            // A document is listed under this destination only when its own
                            // DestinationId equals the key exactly.
                            if (document.DestinationId == destinationId)
                            {
                                    // Document ids here nest under the numbered group, for example
                                    // "ODC 5(1):Doc1", and page rows point to this id.
                                    documentId = groupId + ":" + document.Name;
                                    //Check verified
                                    if (document.lDocVerified == 1)
                                    {
                                        documentTable.Rows.Add(new object[] { documentId, groupId, document.DisplayName, 3, document });
                                    }
                                    else
                                    {
                                        documentTable.Rows.Add(new object[] { documentId, groupId, document.DisplayName, 0, document });
                                    }
                                    dIndex = 1;
                                    //2.5.Page
                                    foreach (Page page in document.Pages)
                                    {
                                        //Display front and back side
                                        if (displayFrontAndBackSide)
                                        {
                                            if (!string.IsNullOrEmpty(page.ScanImage.FrontFileName) && !string.IsNullOrEmpty(page.ScanImage.BackFileName))
                                            {
                                                pNum = "Pg" + dIndex + "F";
                                                // The page id formula matches batch mode, so a page
                                                // keeps the same id in both groupings.
                                                pageId = batch.Id + ":" + document.Name + ":" +pNum;
                                                pageTable.Rows.Add(new object[] { pageId, documentId, pNum, page.Status, page });
                                            
                                                pNum = "Pg" + dIndex + "B";
                                                pageId = batch.Id + ":" + document.Name + ":" + pNum;
                                                pageTable.Rows.Add(new object[] { pageId, documentId, pNum, page.Status, page });
                                            }
                                            else if (!string.IsNullOrEmpty(page.ScanImage.FrontFileName) && string.IsNullOrEmpty(page.ScanImage.BackFileName))
                                            {
                                                pNum = "Pg" + dIndex + "F";
                                                pageId = batch.Id + ":" + document.Name + ":" + pNum;
                                                pageTable.Rows.Add(new object[] { pageId, documentId, pNum, page.Status, page });
                                            }
                                        }
                                        else
                                        {
                                            if (page.Sides == 2) pNum = "Pg" + dIndex + FRONT_AND_BACK_PAGE_TYPE;
                                            else pNum = "Pg" + dIndex + "F";
                                            pageId = batch.Id + ":" + document.Name + ":" + pNum;
                                            pageTable.Rows.Add(new object[] { pageId, documentId, pNum, page.Status, page });
                                        }
                                        page.Name = "Pg" + dIndex;
                                        dIndex++;
                                    }//End loop page
                            }
                        }//End loop doc
                    }
                }//End loop destination
            }//End loop batch
            // Nothing in the method returns false; skipped batches just add no rows.
            return true;
        }

        /// <summary>
        /// Fills a summary view for the batches named in lstInvalidBatch. batchTable must have a
        /// primary key on its first column, because Rows.Find throws without one. It also needs
        /// columns named "Expected" and "Actual". Returns false at the first batch with no usable
        /// profile, and rows already added stay in the tables.
        /// </summary>
        public static bool GetBatchesCheckingData(ref DataTable batchTable, ref DataTable documentTable, ref DataTable pageTable, List<string> lstInvalidBatch, ref ProfileLog profileLog)
        {
            int actualBatchCount = 0;
            int actualDocCount = 0;

            List<Batch> batches = _batches.FindAll(delegate (Batch item)
            {
                return lstInvalidBatch.Contains(item.Name);
            });

            // Three summary rows with fixed keys come first; they are looked up by key after each
            // batch and updated. The batch-total row gets the number of matching batches as its
            // fifth value.
            batchTable.Rows.Add(new object[] { "1xaZ22T", MessageFactory.GetString("Total_Batches"), 0, "", batches.Count});
            batchTable.Rows.Add(new object[] { "d$2zSXV", MessageFactory.GetString("Total_Documents"), 0, "", ""});
            batchTable.Rows.Add(new object[] { "rhN&*Xg", MessageFactory.GetString("Total_Pages"), 0, "", ""});

            //Loop each batch
            foreach (Batch batch in batches)
            {
                batch.Profile = FindProfile(batch.ProfileName);
                if (batch.Profile == null || batch.Profile.Tables.Count == 0) return false;
                string destinationName = string.Empty;
                
                GetDestinationId(batch.Profile, batch.Profile.Tables[0], ref destinationName);
                    
                // The row id falls back to the batch name when the batch has no Id.
                batchTable.Rows.Add(new object[] { batch.Id==null?batch.Name:batch.Id, batch.Name + ": " + batch.Documents.Count + " " + MessageFactory.GetString("TreeView_Documents"),(int)batch.State,"","" });
                // actualBatchCount adds up document counts and actualDocCount adds up page counts,
                // as the summary rows below use them.
                actualBatchCount += batch.Documents.Count;

                string groupId2 = string.Empty;
                //1.4.Document
                foreach (Document document in batch.Documents)
                {
                    groupId2 = batch.Name + ":" + document.Name;
                    // Document rows carry the document's own verification code as their fourth
                    // value.
                    documentTable.Rows.Add(new object[] { groupId2, batch.Id, document.DisplayName, document.GetDocVerificationCode() });

                    actualDocCount += document.Pages.Count;
                }
                // The log is reloaded and the summary rows rewritten on every pass, so the values
                // left after the loop reflect all batches. For example, two batches with 3 and 2
                // documents and 10 pages give Documents Actual 5 and Pages Actual 10.
                GetAllProfilesLog();
                profileLog = m_profilesLog.GetByBatchName(lstInvalidBatch);
                if (profileLog != null)
                {
                    // Zero expected counts fall back to actual ones: batches to the number of
                    // matching batches, documents to the running document total. The expected page
                    // count is never filled this way.
                    if (profileLog.ExpBatch == 0) profileLog.ExpBatch = batches.Count;
                    if (profileLog.ExpDoc == 0) profileLog.ExpDoc = actualBatchCount;

                }

                // Each summary row is updated only if it is found; the expected values need a
                // profile log.
                DataRow row = batchTable.Rows.Find("1xaZ22T");
                if (row != null && profileLog != null)
                {
                    row["Expected"] = profileLog.ExpBatch;
                }

                row = batchTable.Rows.Find("d$2zSXV");
                if (row != null)
                {
                    row["Actual"] = actualBatchCount;
                    if (profileLog != null)
                    {
                        row["Expected"] = profileLog.ExpDoc;
                    }
                }
                row = batchTable.Rows.Find("rhN&*Xg");
                if (row != null)
                {
                    row["Actual"] = actualDocCount;
                    if (profileLog != null)
                    {
                        row["Expected"] = profileLog.ExpPage;
                    }
                }
            }//End loop batch
            return true;
        }

        //Get type of destination

        public static DestinationType GetDestinationType(string destination)
        {
            // Exact, case-sensitive comparison with the enum names: "DbArchive" maps to DbArchive,
            // while "dbarchive" or any other text gives Indeterminate.
            if (destination == DestinationType.DbArchive.ToString()) return DestinationType.DbArchive;
            else if (destination == DestinationType.DbCapture.ToString()) return DestinationType.DbCapture;
            else if (destination == DestinationType.DocumentSet.ToString()) return DestinationType.DocumentSet;
            return DestinationType.Indeterminate;
        }

        //Private methods
        //Get destinationId

        private static string GetDestinationId(ScanProfile p, DestinationTable d, ref string destinationName)
        {
            // Builds ids of the form "Type:name", for example "DbArchive:Invoices".
            // destinationName gets the name part for display.
            string destinationId = string.Empty;
            //Check profile's destination
            if (p.Destination == DestinationType.Indeterminate)
            {
                destinationId = DestinationType.Indeterminate + ":" + DestinationType.Indeterminate;
                destinationName = DestinationType.Indeterminate.ToString();
            }
            else if (p.Destination == DestinationType.DbArchive)
            {
                destinationId = p.Destination + ":" + d.TableName;
                destinationName = d.TableName;
            }
            else if (p.Destination == DestinationType.DbCapture)
            {
                // Side effect: an empty DisplayName on the profile's table is filled with
                // TableName, and the change stays on the table object.
                if (d.DisplayName == "") d.DisplayName = d.TableName;
                destinationId = p.Destination + ":" + d.DisplayName;
                destinationName = d.DisplayName;
            }
            else if (p.Destination == DestinationType.DocumentSet)
            {
                DocumentSetDetail docSet = new DocumentSetDetail();
                GetDocumentSetDetail(p, d.TableName, ref docSet);
                // Document-set destinations are keyed under the DbArchive prefix with the set's
                // destination, so they group together with direct archive destinations of the same
                // name.
                destinationId = DestinationType.DbArchive + ":" + docSet.Destination;
                destinationName = docSet.Destination;
            }
            return destinationId;
        }

        private static Dictionary<string, string> GetDestinationsInBatch(Batch batch)
        {
            // Maps each distinct destination id among the batch's documents to the DestinationName
            // of the first document that has it. DocumentSet documents are re-keyed to
            // "DbArchive:" plus their destination name.
            Dictionary<string, string> destinationList = new Dictionary<string, string>();
            string destinationId = string.Empty;
            foreach (Document document in batch.Documents)
            {
                destinationId = document.DestinationId;
                if (document.DestinationType == DestinationType.DocumentSet)
                {
                    destinationId = DestinationType.DbArchive + ":" + document.DestinationName;
                }
                if (!destinationList.ContainsKey(destinationId))
                {
                    destinationList.Add(destinationId, document.DestinationName);
                }
            }
            return destinationList;
        }

        /// <summary>
        /// Get Document Set Detail (name, destination)
        /// </summary>
        /// <param name="id">ex: {6uA6aqsTZFo20131025100045s5vi1}</param>
        /// <param name="docSetDetail">ref document set detail</param>

        public static void GetDocumentSetDetail(ScanProfile profile, string id, ref DocumentSetDetail docSetDetail)
        {
           
            // Loads the document sets on every call and picks the set by profile.SelectedTable. It
            // then looks for the detail whose Id equals id; when none matches, docSetDetail is
            // left as passed in.
            DocumentSets docSets = LoadDocumentSets(false);
            DocumentSet docSet = docSets.GetByID(profile.SelectedTable);
            foreach (DocumentSetDetail item in docSet.Documents)
            {
                if (id == item.Id)
                {
                    docSetDetail = item;
                    break;
                }
            }
        }

        public static List<DestinationField> GetAllTagData()
        {
            // Flattens the destination fields of every document in every loaded batch into one
            // list; the field objects are shared, not copied, and duplicates are kept.
            List<DestinationField> allTagData = new List<DestinationField>();
            foreach (Batch batch in _batches)
            {
                foreach (Document document in batch.Documents)
                {
                    foreach (DestinationField tagData in document.DestinationFields)
                    {
                        allTagData.Add(tagData);
                    }
                }
            }

            return allTagData;
        }

        //Drag and drop documents

        public static bool MoveDocumentsToBatch(List<object> dragDocuments, Batch dropBatch, GroupBy groupBy, string destinationId)
        {
            // Every element of dragDocuments must be a Document, since the foreach casts each one.
            // Flow: collect the batches involved, lock them, optionally retag the documents for
            // the drop destination, move each document and its image files, write every involved
            // batch, unlock. Returns false, with nothing changed, on empty input, a failed lock or
            // a declined confirmation.
            LockFile lockFile = new LockFile();
            List<Batch> batches = new List<Batch>();
            if (dragDocuments == null || dragDocuments.Count == 0 || dropBatch == null) return false;
            //Busy check
            batches.Add(dropBatch);

            bool batchExists;
            // Builds the distinct set of batches to lock, comparing names case-insensitively; the
            // drop batch is always first.
            foreach (Document document in dragDocuments)
            {
                //Check existing batch
                batchExists = false;
                foreach (Batch item in batches)
                {
                    if (item.Name.Equals(document.ParentBatch.Name, StringComparison.CurrentCultureIgnoreCase))
                    {
                        batchExists = true;
                        break;
                    }
                }
                if (!batchExists)
                {
                    batches.Add(document.ParentBatch);
                }
            }

            // All involved batches are locked before anything changes, so on failure no document
            // has moved.
            if (!LockBatches(batches, "Drag and Drop"))
            {
                return false;
            }

            DialogResult r;
            Batch sourceBatch;
            // In destination view the drop target's id is "Type:name", for example
            // "DbCapture:Invoices", which gives dType DbCapture and dName "Invoices". The id must
            // contain a colon for this split.
            if (groupBy == GroupBy.Destination && !string.IsNullOrEmpty(destinationId))
            {
                int index = destinationId.IndexOf(':');
                string dName = destinationId.Substring(index + 1);
                DestinationType dType = GetDestinationType(destinationId.Substring(0, index));
                //Check different Destination name
                bool confirmNeeded = false;
                foreach (Document document in dragDocuments)
                {
                    // Documents with an Indeterminate destination never trigger the confirmation.
                    if (document.DestinationType != DestinationType.Indeterminate)
                    {
                        if (document.DestinationType != dType || document.DestinationName != dName)
                        {
                            confirmNeeded = true;
                            break;
                        }
                    }
                }
                if (confirmNeeded)
                {
                    r = MessageBoxEx.ShowYesNoConfirmation(MessageFactory.GetString("Tag_Data_Changing_Confirm"));
                    if (r != DialogResult.Yes)
                    {
                        // Declining releases the locks and returns before any document is changed.
                        UnlockBatches(batches);
                        return false;                        
                    }
                }
                // After confirmation every dragged document is retagged. Its destination fields
                // are reloaded from the drop batch's profile, replacing the tag data it had.
                foreach (Document document in dragDocuments)
                {
                    document.DestinationName = dName;
                    document.DestinationType = dType;
                    document.DestinationFields = LoadDestinationFields(dropBatch.Profile.ProfileName, dName, dType);
                }
            }

            string sourcePath = string.Empty;
            string destPath = dropBatch.Path;
            foreach (Document document in dragDocuments)
            {
                // The source path and batch are read before ParentBatch is reassigned below.
                sourcePath = document.ParentBatch.Path;
                sourceBatch = document.ParentBatch;
                //1.Remove document in drag batch
                sourceBatch.Documents.Remove(document);
                //2.Add document to drop batch
                document.ParentBatch = dropBatch;
                // Name clashes are checked case-insensitively. A clashing document is renamed with
                // the NEW_DOC prefix before it joins the drop batch, so its name stays unique
                // there.
                if (DocumentExists(dropBatch.Documents, document.Name))
                {
                    document.Name = GenerateDocumentName(dropBatch.Documents, NEW_DOC);
                }
                dropBatch.Documents.Add(document);
                //3.Move images in documents to new batch
                MoveImages(document.ScanImage, sourcePath, destPath);
                //4.Move images in pages to new batch
                foreach (Page page in document.Pages)
                {
                    // Page images follow the document image; the boolean results of MoveImages are
                    // not checked.
                    MoveImages(page.ScanImage, sourcePath, destPath);
                }
            }
            //Save all batches
            foreach (Batch batch in batches)
            {
                // Every locked batch is rewritten, including the source batches that lost
                // documents.
                WriteBatch(batch);
            }

            UnlockBatches(batches);
            return true;
        }

        /// <summary>
        /// Works like MoveDocumentsToBatch but for pages: every element must be a Page, the pages
        /// are appended to the end of dropDocument, and page names are not renumbered. Empty input
        /// or a failed lock returns silently with nothing changed.
        /// </summary>
        public static void MovePagesToDocument(List<object> dragPages, Document dropDocument)
        {
            LockFile lockFile = new LockFile();
            List<Batch> batches = new List<Batch>();
            if (dragPages == null || dragPages.Count == 0 || dropDocument == null) return;
            //Busy check
            batches.Add(dropDocument.ParentBatch);

            bool batchExists;
            foreach (Page page in dragPages)
            {
                //Check existing batch
                batchExists = false;
                foreach (Batch item in batches)
                {
                    if (item.Name.Equals(page.ParentDocument.ParentBatch.Name, StringComparison.CurrentCultureIgnoreCase))
                    {
                        batchExists = true;
                        break;
                    }
                }
                if (!batchExists)
                {
                    batches.Add(page.ParentDocument.ParentBatch);
                }
            }

            if (!LockBatches(batches, "Drag and Drop"))
            {
                return;
            }
            string sourcePath = string.Empty;
            string destPath = dropDocument.ParentBatch.Path;
            Document sourceDocument;
            foreach (Page page in dragPages)
            {
                // The source path is taken from the page's current document before it is relinked.
                sourcePath = page.ParentDocument.ParentBatch.Path;
                sourceDocument = page.ParentDocument;
                //1.Remove page in drag batch
                sourceDocument.Pages.Remove(page);
                //2.Add page to drop document
                page.ParentDocument = dropDocument;
                // Appended pages keep the order of dragPages.
                dropDocument.Pages.Add(page);
                //3.Move image in page to document
                MoveImages(page.ScanImage, sourcePath, destPath);
            }
            //Save all batches
            foreach (Batch batch in batches)
            {
                WriteBatch(batch);
            }

            UnlockBatches(batches);
        }

        public static void MovePagesToPage(List<object> dragPages, Page dropPage)
        {
            LockFile lockFile = new LockFile();
            List<Batch> batches = new List<Batch>();
            if (dragPages == null || dragPages.Count == 0 || dropPage == null) return;
            //Busy check
            batches.Add(dropPage.ParentDocument.ParentBatch);

            bool batchExists;
            foreach (Page page in dragPages)
            {
                //Check existing batch
                batchExists = false;
                foreach (Batch item in batches)
                {
                    if (item.Name.Equals(page.ParentDocument.ParentBatch.Name, StringComparison.CurrentCultureIgnoreCase))
                    {
                        batchExists = true;
                        break;
                    }
                }
                if (!batchExists)
                {
                    batches.Add(page.ParentDocument.ParentBatch);
                }
            }

            if (!LockBatches(batches, "Drag and Drop"))
            {
                return;
            }
            Document dropDocument = dropPage.ParentDocument;
            //1.Remove all drag pages in drop document
            int dropIndex = dropDocument.Pages.IndexOf(dropPage);
            foreach (Page page in dragPages)
            {
                // Each page is removed from its own document; pages lying before the drop page
                // move the drop position back by one.
                int pageIndex = dropDocument.Pages.IndexOf(page);
                if (pageIndex >= 0 && pageIndex < dropIndex) dropIndex--;
                page.ParentDocument.Pages.Remove(page);
            }
            //2.Insert all drag pages to drop document
            string sourcePath = string.Empty;
            string destinationPath = dropPage.ParentDocument.ParentBatch.Path;
            foreach (Page page in dragPages)
            {
                // The path is read before ParentDocument is reassigned, so it is the page's own
                // batch.
                sourcePath = page.ParentDocument.ParentBatch.Path;
                page.ParentDocument = dropDocument;
                //3.Move image in page to document
                MoveImages(page.ScanImage, sourcePath, destinationPath);
                // Incrementing after each insert keeps the dragged pages in their original order.
                dropDocument.Pages.Insert(dropIndex, page);
                dropIndex++;
            }
            //Save all batches
            foreach (Batch batch in batches)
            {
                WriteBatch(batch);
            }

            UnlockBatches(batches);
        }


        //Move images (front, back)

        public static bool MoveImages(ScanImage si, string sourceDir, string destDir)
        {
            try
            {
                // Returns false without throwing on a null image or an empty directory; an
                // exception from MoveFile is shown to the user and also turned into false.
                if (si == null || string.IsNullOrEmpty(sourceDir) || string.IsNullOrEmpty(destDir)) return false;
                //If same directories, no need to move
                if (sourceDir.ToUpper() == destDir.ToUpper()) return true;

                string sourceFileName = string.Empty;
                string destFileName = string.Empty;
                //1.Move front image if exists
                if (!string.IsNullOrEmpty(si.FrontFileName))
                {
                    sourceFileName = Path.Combine(sourceDir, si.FrontFileName);
                    destFileName = Path.Combine(destDir, si.FrontFileName);
                    // MoveFile may rename the image on a clash and then updates si, so the batch
                    // written afterwards points to the moved file.
                    MoveFile(si, sourceFileName, destFileName, false);
                }
                //2.Move back image if exists
                if (!string.IsNullOrEmpty(si.BackFileName))
                {
                    sourceFileName = Path.Combine(sourceDir, si.BackFileName);
                    destFileName = Path.Combine(destDir, si.BackFileName);
                    MoveFile(si, sourceFileName, destFileName, true);
                }

                return true;
            }
            catch (Exception ex)
            {
                MessageBoxEx.ShowErrorMessage(ex.Message, ApplicationName);
                return false;
            }
        }

        //Move file if exists, rename if exists

        private static void MoveFile(ScanImage si, string sourceFileName, string destFileName, bool backSide)
        {
            // A missing source file is skipped silently. On a clash at the destination it appends
            // "_n" to the base name until the name is free, and stores the new name in the front
            // or back field of si. Example: img.tif exists, so img_1.tif is tried; if that exists
            // too, the base is now img_1, giving img_1_2.tif.
            if (!File.Exists(sourceFileName)) return;
            else
            {
                bool fileExists = false;
                int renameIndex = 1;
                string newName = string.Empty;
                do
                {
                    fileExists = File.Exists(destFileName);
                    if (fileExists)
                    {
                        newName = Path.GetFileNameWithoutExtension(destFileName) + "_" + renameIndex + Path.GetExtension(destFileName);
                        if (backSide) si.BackFileName = newName;
                        else si.FrontFileName = newName;
                        destFileName = Path.Combine(Path.GetDirectoryName(destFileName), newName);
                        renameIndex++;
                    }
                } while (fileExists);
                //Move file
                File.Move(sourceFileName, destFileName);
            }

        }

        /// <summary>
        /// Case-insensitive through ToUpper; an empty list returns false.
        /// </summary>
        public static bool DocumentExists(List<Document> list, string documentName)
        {
            foreach (Document document in list)
            {
                if (document.Name.ToUpper() == documentName.ToUpper()) return true;
            }
            return false;
        }

        /// <summary>
        /// Tries prefix + 1 first. On a clash it takes all digits in the current name, parses them
        /// and adds one. Example with prefix "Doc" and existing Doc1 and Doc2: Doc1 clashes, giving
        /// 2; Doc2 clashes, giving 3; Doc3 is returned.
        /// </summary>
        public static string GenerateDocumentName(List<Document> list, string prefixDoc)
        {
            int index = 1;
            string documentName = prefixDoc + index;
            bool nameExists = false;
            do
            {
                nameExists = DocumentExists(list, documentName);
                if (nameExists)
                {
                    string numpart = string.Join(null, System.Text.RegularExpressions.Regex.Split(documentName, "[^\\d]"));
                    int.TryParse(numpart, out index);
                    index++;
                    documentName = prefixDoc + index;
                }
            } while (nameExists);
            return documentName;
        }

        public static string GenerateBatchName()
        {
            string prefix = BatchPrefix;
            // Falls back to "ODC" when no prefix is configured; the number follows after a space.
            prefix = string.IsNullOrEmpty(prefix) ? "ODC" : prefix;
            int nextnum = NextBatchNumber;
            string batchName = prefix + " " + nextnum;
            bool nameExists = false;
            do
            {
                nameExists = BatchExists(batchName);
                if (nameExists)
                {
                    nextnum++;
                    batchName = prefix + " " + nextnum;
                }
            } while (nameExists);
            // Stores the number actually used, not the next one. Example: NextBatchNumber 7 and
            // "ODC 7" exists, so "ODC 8" is returned and NextBatchNumber becomes 8. The next call
            // first tests 8 again and moves past it once that batch exists.
            NextBatchNumber = nextnum;
            return batchName;
        }

        public static void SanityCheckWorkingBatch()
        {
            // Does nothing when no working batch is recorded.
            if (string.IsNullOrEmpty(workingBatchLock.batchID)) return;
            int ownerStatus;
            //Check file has present or not
            if (!workingBatchLock.IsPresent()) ownerStatus = 0;
            else ownerStatus = workingBatchLock.CurrentSessionOwnsLock();
            // Status 1 means this session still owns the lock, so the working batch is kept.
            if (ownerStatus == 1) return;

            // Status 0, either a missing lock file or a lock this session does not own, clears the
            // recorded working batch; any other status leaves the fields as they are.
            if (ownerStatus == 0)
            {
                workingBatchLock.batchID = "";
                workingBatchLock.FileName = "";
            }
           
        }

        #endregion Public methods
    }
}
