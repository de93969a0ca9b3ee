using DBQuery.DataAccess;
using DBQuery.Common;
using DBQuery.BusinessEntity;
using System.Text;
using System.Collections.Generic;
using System;
using COA.Infrastructure.Common.Exceptions;

namespace DBQuery.BusinessLogic
{
    /// <summary>
    /// Business-logic wrapper over the document data-access calls for one server; every method that
    /// takes no server argument uses the server index given to the constructor.
    /// </summary>
    public class DocumentBC
    {
        #region Variables
        int _server = 0;

        DocumentDAC _documentDac = new DocumentDAC();
        DocumentTypeDAC _documentTypeDac = new DocumentTypeDAC();
        FieldDAC _fieldDac = new FieldDAC();
        #endregion

        #region methods
        public DocumentBC(int server)
        {
            _server = server;
        }

		#region DocIndex Range
		/// <summary>
		/// Reads one result row into a Document, or returns null when the row is reported deleted,
		/// so callers must allow null entries.
		/// </summary>
		public Document GetDocument(DocumentType docType, int docTypeHandle, int numDocumentSearch, int docIndex)
		{
			// Any non-zero deleted-row count skips the row entirely; no field values are read for
			// it.
			if (_documentDac.GetRowsDeleted(docTypeHandle, numDocumentSearch, docIndex) != 0) return null;

			Document document = new Document();
			document.FieldValues = new List<FieldValue>();

			// Field values are read by their index in docType.Fields, so that list must be in the
			// same order as the fields of the document type handle.
			for (int index = 0; index < docType.Fields.Count; ++index)
			{
				Field field = docType.Fields[index];
				// The buffer capacity is passed as the maximum length, so a value longer than 1024
				// characters cannot be returned whole.
				StringBuilder sbFieldValue = new StringBuilder(1024);
				string fieldValue = string.Empty;
				int errFlag = _fieldDac.GetStringField(docTypeHandle, index, numDocumentSearch, docIndex, sbFieldValue,
					sbFieldValue.Capacity);
				// The returned count is used as the string length; a count larger than the filled
				// buffer would make Substring throw.
				fieldValue = sbFieldValue.ToString().Substring(0, errFlag);//value expected to be terminated by \x0
				if (field != null)
				{
					// A field named BLOB (any case) holding a number sets the document's blob
					// handle, for example "42" gives HBlob 42; a non-numeric value leaves HBlob
					// unchanged.
					if (field.FieldName.ToUpper() == "BLOB" &&
						SystemUtil.IsNumberic(fieldValue)) document.HBlob = Convert.ToInt32(fieldValue);
					var oFieldValue = new FieldValue();
					oFieldValue.Value = fieldValue;
					oFieldValue.Position = field.FieldNum;
					oFieldValue.FieldName = field.FieldName;

					document.FieldValues.Add(oFieldValue);
				}
			}

			return document;
		} 
		#endregion

		/// <summary>
		/// Fetches up to rowDisplayNum rows from the start of the search; with 120 matches and
		/// rowDisplayNum 50 it reads rows 0 to 49.
		/// </summary>
		public List<Document> GetDocuments(DocumentType docType, int docTypeHandle, int searchHandle, int rowDisplayNum)
        {
            int docIndex = 0;
            int docCounter = 0;
            List<Document> documentList = new List<Document>();

            int numDocumentSearch = _documentDac.GetNumSearchRows(_server, searchHandle);
            // With no matching rows docCounter stays 0, so the fetch below asks for an empty range
            // and the loop adds nothing.
            if (numDocumentSearch != 0)
            {
                docIndex = 0;
                if (rowDisplayNum > numDocumentSearch) docCounter = numDocumentSearch;
                else docCounter = rowDisplayNum;
            }

            // The non-zero return is used both as the success flag and as the row buffer passed to
            // GetDocument and freed afterwards.
            int errFlag = _documentDac.GetSearchRows(_server, searchHandle, docIndex, docCounter - 1);

            if (errFlag == 0)
            {
				Exception exception = new Exception();
				// The exception is thrown only when the helper asks for it; otherwise the method
				// returns an empty list.
				if (ExceptionHelper.ProcessException(exception, "BusinessLogic")) throw exception;
				return documentList;
			}

            for (int idx = 0; idx < (docCounter - docIndex); idx++)
            {
                // Deleted rows come back as null and are still added, so list positions match row
                // positions.
                var document = GetDocument(docType, docTypeHandle, errFlag, idx);
                documentList.Add(document);
            }
            var server = new ServerDAC();
            // Frees the fetched row buffer only after every row has been read from it.
            server.FreeBuffer(errFlag);

            return documentList;
        }
        #region Operation Wrapper
        /// <summary>
        /// gain number of search rows contained in handle
        ///  *Wrapper of underlying DAC class operations, to prevent UI/BLL access DAC directly
        /// </summary>
        /// <param name="searchHandle"></param>
        /// <returns></returns>
        public int GetNumSearchRow(int searchHandle)
        {
            return _documentDac.GetNumSearchRows(_server, searchHandle);
        }



        /// <summary>
        /// Load a blob into a file
        ///  *Wrapper of underlying DAC class operations, to prevent UI/BLL access DAC directly
        /// </summary>
        /// <param name="server">server handle </param>
        /// <param name="blobHandle">index to get blob</param>
        /// <param name="fileName">path of blob file name</param>
        /// <returns>File handle</returns>
        public int GetBlob(int server, int blobHandle, string fileName)
        {
            return _documentDac.GetBlob(server, blobHandle, fileName);
        }

        /// <summary>
        /// gain blob type of a successful GetBlob call
        ///  *Wrapper of underlying DAC class operations, to prevent UI/BLL access DAC directly
        /// </summary>
        /// <param name="blobHandle">handle of blob</param>
        /// <returns>blob type enum</returns>
        public int GetBlobType(int blobHandle)
        {
            return _documentDac.GetBlobType(_server, blobHandle);
        }

        /// <summary>
        /// convert currently displayed image to specified format. This call modifies
        /// the image handle returned by GetImage if the conversion
        /// completes successfully - if the call fails the original image
        /// handle and its associated information will remain unchanged. If the
        /// conversion completes successfully it returns the original image
        /// handle, otherwise it returns -1. 
        ///  *Wrapper of underlying DAC class operations, to prevent UI/BLL access DAC directly
        /// </summary>
        /// <param name="server">of IDB</param>
        /// <param name="blobHandle">handle of blob</param>
        /// <param name="type">the expected format of rendering</param>
        /// <param name="rotation">clockwise rotation angle</param>
        /// <returns>handle indice of returning blob handle</returns>
        public int ConvertBlob(int server, int blobHandle, int type, int rotation)
        {
            return _documentDac.ConvertBlob(server, blobHandle, type, rotation);
        }

        /// <summary>
        /// Gets a container entry handle 
        ///  *Wrapper of underlying DAC class operations, to prevent UI/BLL access DAC directly
        ///  * If successful, a valid blob handle for the container entry is returned.
        ///  * If the container entry at blobHandle can not be located, -1 is returned.
        /// </summary>
        /// <param name="server">server handle</param>
        /// <param name="blobHandle">handle of blob</param>
        /// <param name="fileName">of page entry not blob</param>
        /// <param name="pageNo">pageNo of the container</param>
        /// <returns>integer denoting error</returns>
        public int GetContainerEntry(int server, int blobHandle, string fileName, int pageNo)
        {
            return _documentDac.GetContainerEntry(server, blobHandle, fileName, pageNo);
        }

        /// <summary>
        /// gain total number of page entries in the container
        ///  *Wrapper of underlying DAC class operations, to prevent UI/BLL access DAC directly
        /// </summary>
        /// <param name="server">server handle</param>
        /// <param name="blobHandle">handle of blob</param>
        /// <returns>integer denoting error</returns>
        public int GetContainerEntryCount(int server, int blobHandle)
        {
            return _documentDac.GetContainerEntryCount(server, blobHandle);
        }

        /// <summary>
        /// Get page container handle of individual page entry of that blob
        ///  *Wrapper of underlying DAC class operations, to prevent UI/BLL access DAC directly
        /// </summary>
        /// <param name="server">server handle</param>
        /// <param name="blobHandle">handle of blob</param>
        /// <param name="pageNo">index to page entry</param>
        /// <returns>the page handle of the blob page entry specified</returns>
        public int GetContainerEntryHandle(int server, int blobHandle, int pageNo)
        {
            return _documentDac.GetContainerEntryHandle(server, blobHandle, pageNo);
        }

        /// <summary>
        /// returns the convert blob page.
        ///  *Wrapper of underlying DAC class operations, to prevent UI/BLL access DAC directly
        /// </summary>
        /// <param name="server">server handle</param>
        /// <param name="blobHandle">handle of blob</param>
        /// <param name="pageNo">index to page entry</param>
        /// <param name="fileName">path of conved file name</param>
        /// <param name="fileType">inter denote type of converted file</param>
        /// <returns>error code(-1) or converted successfully </returns>
        public int GetConvertedBlobPage(int server, int blobHandle, string fileName, int pageNo, int fileType)
        {
            return _documentDac.GetConvertBlobPage(server, blobHandle, fileName, pageNo, fileType);
        }

        /// <summary>
        /// Initializes a search request. Allocates more memory if required.
        ///  *Wrapper of underlying DAC class operations, to prevent UI/BLL access DAC directly
        /// </summary>
        /// <param name="buff">search condition</param>
        public void DbCSInitSearchRequestOperation(byte[] buff)
        {
            _documentDac.DbCSInitSearchRequestOperation(buff);
        }

        /// <summary>
        /// Adds a string search request operation to an initialized search request.
        /// If successful, DBCS_API_SUCCESS is returned.  If there is insufficient
        /// memory available DBCS_API_ERROR_RESOURCES is returned.  DBCS_API_ERROR_PARAM
        /// is returned in the case of an invalid hDocType or bfSearchRequest parameter.
        /// </summary>
        /// <param name="hDocumentType">handle of document type gointen by Get..</param>
        /// <param name="searchRequest">series of search condition</param>
        /// <param name="index">field index array</param>
        /// <param name="field">Field object</param>
        /// <returns>integer denote successful or not</returns>
        public int DbCSAddStringSearchRequestOperation(int hDocumentType, ref byte[] searchRequest, int index, Field field)
        {
            return _documentDac.AddStringSearchRequestOperation(hDocumentType, ref searchRequest, index, field.QueryType, field.Query);
        }

        /// <summary>
        /// adds an integer search request operation to an initialized search request.
        /// If successful, DBCS_API_SUCCESS is returned.  If there is insufficient
        /// memory available DBCS_API_ERROR_RESOURCES is returned.  DBCS_API_ERROR_PARAM
        /// is returned in the case of an invalid hDocType or bfSearchRequest
        /// </summary>
        /// <param name="hDocumentType">document type handle</param>
        /// <param name="bufSearchRequest">byte buffer of search request</param>
        /// <param name="fieldIndex">index of IDB fields</param>
        /// <param name="fieldType">type of IDB field</param>
        /// <param name="queryValue">integer query value</param>
        public void AddIntSearchRequestOperation(int hDocumentType, byte[] bufSearchRequest, int fieldIndex, int fieldType, int queryValue)
        {
            _documentDac.DbCSAddIntSearchRequestOperation(hDocumentType, bufSearchRequest, fieldIndex, fieldType, queryValue);
        }

        /// <summary>
        /// adds a floating point search request operation to an initialized search request.
        /// If successful, DBCS_API_SUCCESS is returned.  If there is insufficient
        /// memory available DBCS_API_ERROR_RESOURCES is returned.  DBCS_API_ERROR_PARAM
        /// is returned in the case of an invalid hDocType or bfSearchRequest TRUE 
        /// parameter
        ///  *Wrapper of underlying DAC class operations, to prevent UI/BLL access DAC directly
        /// </summary>
        /// <param name="hDocumentType">document type handle</param>
        /// <param name="bufSearchRequest">byte buffer of search request</param>
        /// <param name="fieldIndex">index of IDB fields</param>
        /// <param name="fieldType">type of IDB field</param>
        /// <param name="queryValue">float query value</param>
        public void AddFloatSearchRequestOperation(int hDocumentType, byte[] bufSearchRequest, int fieldIndex, int fieldType, double queryValue)
        {
            _documentDac.DbCSAddFloatSearchRequestOperation(hDocumentType, bufSearchRequest, fieldIndex, fieldType, queryValue);
        }

        #endregion
        #region old code
        /// <summary>
        /// Goes back to the first page; the range is reset only when the current page is not
        /// already the first.
        /// </summary>
        public void FirstRangeSearch(ref DocumentType docType)
        {
            if (docType.DocumentsQuery.CurrentRangeStart > 0)
            {
                docType.DocumentsQuery.CurrentRangeStart = 0;
                docType.DocumentsQuery.CurrentRangeEnd = docType.DocumentsQuery.DocumentRange;
            }
            GrabDocRangeUpdateSearchEnv(ref docType);
        }

        /// <summary>
        /// Moves back one page of DocumentRange rows; on the first page the range stays as it is
        /// and the current page is fetched again.
        /// </summary>
        public void PreviousRangeSearch(ref DocumentType docType)
        {
            if (docType.DocumentsQuery.CurrentRangeStart > 0)
            {
                docType.DocumentsQuery.CurrentRangeStart = docType.DocumentsQuery.CurrentRangeStart - docType.DocumentsQuery.DocumentRange;
                docType.DocumentsQuery.CurrentRangeEnd = docType.DocumentsQuery.CurrentRangeStart + docType.DocumentsQuery.DocumentRange;
            }
            GrabDocRangeUpdateSearchEnv(ref docType);
        }

        /// <summary>
        /// Moves forward one page, capped at the match count; for example, with 120 matches and a
        /// range of 50, end 100 becomes start 100 and end 120.
        /// </summary>
        public void NextRangeSearch(ref DocumentType docType)
        {
            Int32 tempDiv = 0;
            docType.DocumentsQuery.CurrentRangeStart = docType.DocumentsQuery.CurrentRangeEnd;
            tempDiv = docType.DocumentsQuery.CurrentRangeEnd + docType.DocumentsQuery.DocumentRange;
            if (tempDiv > docType.DocumentsQuery.DocumentMatched)
            {
                docType.DocumentsQuery.CurrentRangeEnd = docType.DocumentsQuery.DocumentMatched;
            }
            else
            {
                docType.DocumentsQuery.CurrentRangeEnd = tempDiv;
            }
            GrabDocRangeUpdateSearchEnv(ref docType);
        }

        /// <summary>
        /// Finds the size of the last page by repeated subtraction; for example, 120 matches in
        /// pages of 50 leaves 20, so the range becomes 100 to 120.
        /// </summary>
        public void LastRangeSearch(ref DocumentType docType)
        {
            int tempRem = 0;
            int temp = docType.DocumentsQuery.DocumentMatched;

            // This loop needs DocumentRange above zero, otherwise it never ends when matches are
            // positive.
            while (temp - docType.DocumentsQuery.DocumentRange > 0)
            {
                temp = temp - docType.DocumentsQuery.DocumentRange;
            }
            tempRem = temp;

            // The remainder is 0 only when DocumentMatched is 0, which makes the start negative by
            // one range.
            if (tempRem == 0)
            {
                docType.DocumentsQuery.CurrentRangeStart = docType.DocumentsQuery.DocumentMatched - docType.DocumentsQuery.DocumentRange;
            }
            else
            {
                docType.DocumentsQuery.CurrentRangeStart = docType.DocumentsQuery.DocumentMatched - tempRem;
            }

            docType.DocumentsQuery.CurrentRangeEnd = docType.DocumentsQuery.DocumentMatched;
            GrabDocRangeUpdateSearchEnv(ref docType);
        }

        /// <summary>
        /// Takes a fresh document type handle for the fetch and always releases it, even when there
        /// is no active search.
        /// </summary>
        private void GrabDocRangeUpdateSearchEnv(ref DocumentType docType)
        {
            int hDocType = _documentTypeDac.GetDocumentType(_server, docType.Position);
            // The buffer is cleared before fetching, so a missing search handle leaves an empty
            // page.
            docType.DocumentsBuffer.ResetDocSearch();
            if (docType.SearchHandle != 0)
            {
                GetSpecifiedRange(hDocType, docType.DocumentsQuery.CurrentRangeStart, docType.DocumentsQuery.CurrentRangeEnd, ref docType);
            }
             _documentTypeDac.ReleaseDocumentTypeHandle(hDocType);

        }

        /// <summary>
        /// First fetch after a search: records the match count, sets the page size, and loads the
        /// first page.
        /// </summary>
        public void RetrieveDocument(int hDocumentType, ref DocumentType docType)
        {
            // a doc type at a time, first time search query only 
            int numRows = _documentDac.GetNumSearchRows(_server, docType.SearchHandle);
            docType.DocumentsQuery.DocumentMatched = numRows;

            if (numRows > 0)
            {
                // Pages are limited to MaximumRows only when extended results are permitted and a
                // maximum is set; otherwise every match is shown on one page.
                if (ConstantData.PermitExtendedResult && ConstantData.MaximumRows != -1 && numRows >= ConstantData.MaximumRows)
                    docType.DocumentsQuery.DocumentRange = ConstantData.MaximumRows;
                else docType.DocumentsQuery.DocumentRange = numRows;
            }

            if (docType.DocumentsQuery.DocumentMatched != 0)
            {
                docType.DocumentsQuery.CurrentRangeStart = 0;
                if (docType.DocumentsQuery.DocumentRange > docType.DocumentsQuery.DocumentMatched)
                {
                    docType.DocumentsQuery.CurrentRangeEnd = docType.DocumentsQuery.DocumentMatched;
                }
                else
                {
                    docType.DocumentsQuery.CurrentRangeEnd = docType.DocumentsQuery.DocumentRange;
                }
                // Ensure order of call, llrarely triggered state, GetSearchRows, GetBlob require search handle to proceed
                GetSpecifiedRange(hDocumentType, docType.DocumentsQuery.CurrentRangeStart, docType.DocumentsQuery.CurrentRangeEnd, ref docType);
            }
        }

        /// <summary>
        /// Replaces the current page with rows docStart to docEnd-1; the end passed to the data
        /// layer is inclusive.
        /// </summary>
        private void GetSpecifiedRange(int hDocumentType, int docStart, int docEnd, ref DocumentType docType)
        {
            int errorFlag = 0;
            int foundRows = 0;
            Document document = null;

            docType.DocumentsQuery.Clear();
            errorFlag = _documentDac.GetSearchRows(_server, docType.SearchHandle, docStart, docEnd - 1);

            // A zero result means no row buffer, so nothing is added and nothing needs freeing.
            if (errorFlag == 0) return;

            // The do-while runs at least once, so it relies on docEnd being greater than docStart.
            do
            {
                document = ExtractDocumentData(hDocumentType, errorFlag, docType, foundRows);
                docType.DocumentsQuery.Add(document);
                foundRows = foundRows + 1;
            } while (foundRows < docEnd - docStart);
            // free searched rows
            var serverDac = new ServerDAC();
            serverDac.FreeBuffer(errorFlag);
        }

        /// <summary>
        /// Reads one row by its offset within the fetched buffer; returns null for a deleted row,
        /// and the caller still adds it to the page.
        /// </summary>
        private Document ExtractDocumentData(int hDocumentType, int numDocumentSearched, DocumentType docType, int foundDocIdx)
        {
            Document document = null;
            int field_index = 0;
            string fieldValue = string.Empty;
            int docDeletrows = 0;

            docDeletrows = _documentDac.GetRowsDeleted(hDocumentType, numDocumentSearched, foundDocIdx);
            if (docDeletrows == 0)
            {
                document = new Document();
                // The do-while reads field 0 before checking the count, so docType.Fields must not
                // be empty.
                do
                {
                    var field = docType.Fields[field_index];
                    if (field != null)
                    {
                        fieldValue = _documentDac.DbCSGetStringField(hDocumentType, field_index, numDocumentSearched, foundDocIdx);

                        if (field.FieldName.ToUpper() == "BLOB" && StringHelper.IsNumeric(fieldValue))
                        {
                            document.HBlob = System.Convert.ToInt32(fieldValue);
                        }
                        var oFieldValue = new FieldValue();
                        if (field.FieldType == (Int32)FieldTypes.UTF8)
                        {
							// A UTF8 field arrives decoded with the system default code page;
							// re-encoding with that page and decoding as UTF-8 recovers the text.
							oFieldValue.Value = System.Text.Encoding.UTF8.GetString(System.Text.Encoding.Default.GetBytes(fieldValue));
                        }
                        else
                        {
                            oFieldValue.Value = fieldValue;
                        }
                        oFieldValue.Position = field.FieldNum;
                        oFieldValue.FieldName = field.FieldName;
                        document.FieldValues.Add(oFieldValue);
                    }
                    field_index++;
                } while (field_index < docType.Fields.Count);
            }
            return document;
        }
		#endregion

		public int GetNumDocPages(SaveInfo save)
		{
			return _documentDac.GetNumDocPages(_server, save);
		}

		public int DownloadWithExternalFile(int blobPageIdx, SaveInfo save, string external)
		{
			return _documentDac.DownloadWithExternalFile(_server, blobPageIdx, save, external);
		}

		public int DownloadPage(int blobPageIdx, SaveInfo save)
		{
			return _documentDac.DownloadPage(_server, blobPageIdx, save);
		}

		#endregion
	}
}
