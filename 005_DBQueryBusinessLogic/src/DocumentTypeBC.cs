using DBQuery.DataAccess;
using DBQuery.BusinessEntity;

namespace DBQuery.BusinessLogic
{
    /// <summary>
    /// Loads document types and their fields, permissions and links, and starts and ends searches
    /// on them.
    /// </summary>
    public class DocumentTypeBC
    {
        #region Variables
        DocumentTypeDAC _dac = new DocumentTypeDAC();

        #endregion

        public DocumentTypeBC()
        {

        }

        #region Methods
        /// <summary>
        /// Loads fields, permissions and links only once; a type that already has fields is left as
        /// it is.
        /// </summary>
        public void BuildDocumentType(int server, ref DocumentType docType)
        {
            if (docType.Fields.Count == 0)
            {
                docType.Fields = new FieldDAC().GetDocumentTypeFields(server, docType.Position);
                docType.Permissions = new PermissionDAC().GetPermissions(server, docType.Position);
                docType.Links = new LinkBC().GetLinks(server, docType.DocumentTypeName);
            }
        }

        /// <summary>
        ///  *Get a specified DocumentType object given handle and position
        /// </summary>
        /// <param name="server">server index</param>
        /// <param name="position">document type position index</param>
        /// <returns>DocumentType object</returns>
        public DocumentType GetDocumentType(int server, int position)
        {
            var dataSession = new SessionDAC();
            var docType = new DocumentType();

            // Returns null when the session cannot fill the document type for that position.
            if( dataSession.GetDocumentTypeServer(server, position, ref docType) ) return docType;
            return null;
        }

        /// <summary>
        /// Finds the destination type of a link by table name and loads its details on first use;
        /// returns null when no type has that name.
        /// </summary>
        public DocumentType GetLinkDocTypeFields(int server, DocumentTypes docTypes, Link link)
        {
            string destTableName = link.LinkDestTableName;
            var docType = docTypes.FindDocumentTypes(destTableName);
            if (docType == null) return null;
            if (docType.Fields.Count == 0)
            {
                docType.Fields = new FieldDAC().GetDocumentTypeFields(server, docType.Position);
                docType.Permissions = new PermissionDAC().GetPermissions(server, docType.Position);
                docType.Links = new LinkBC().GetLinks(server, destTableName);
            }
            return docType;
        }

        public void CreateNew(ref DocumentType selectedDocument)
        {
            DocumentType documentType = new DocumentType();

        }

        #region searching
        /// <summary>
        /// Ends the search only when a handle is set, then zeroes it, so calling this twice is
        /// harmless.
        /// </summary>
        public void FreeSearchHandle(int server, DocumentType docType)
        {
            if (docType.SearchHandle != 0)
            {
                _dac.DbCSEndSearch(server, docType.SearchHandle);
                docType.SearchHandle = 0;
            }
        }


        #endregion

        /// <summary>
        /// Wrapper of underlying DAC class operations, to prevent UI/BLL access DAC directly 
        /// </summary>
        /// <param name="server"></param>
        /// <param name="position"></param>
        /// <returns></returns>
        public int DbCSGetDocumentTypeN(int server, int position)
        {
            return _dac.GetDocumentType(server, position);
        }

        /// <summary>
        /// Constructs and initiates a search with the specified search criteria. 
        /// The handle to document type provided might not be the same of which is 
        /// found at the index given initially. It is often required to use 
        /// DBCSGetDocumentType(hDBServ, nDocumentTypeIdx). Callers are strongly advised 
        ///  to use DBCSGetDocumentType(), which serves the same purpose as has 
        ///  different signature.
        /// </summary>
        /// <param name="server">DBQuery server handle</param>
        /// <param name="documentType">the index of document, which was got from previous search</param>
        /// <param name="searchRequest">search conditions</param>
        /// <returns>integer value denote succ or not</returns>
        public int CreateCompoundSearch(int server, DocumentType documentType, byte[] searchRequest)
        {
            // The full-text query comes from FTSField, so documentType.FTSField must not be null.
            return _dac.DbCSCreateCompoundSearch(server, documentType.DocumentTypeName, documentType.FTSField.Query, searchRequest);
        }

        /// <summary>
        /// Wrapper of underlying DAC class operations, to prevent UI/BLL access DAC directly 
        /// </summary>
        /// <param name="server">server handle</param>
        /// <param name="documentType">DocumentType entity</param>
        /// <param name="searchRequest">query byte bugger</param>
        /// <returns>FTS search status int</returns>
        public int CreateFTSSearch(int server, DocumentType documentType, byte[] searchRequest)
        {
            // searchRequest is not passed on; only the full-text query is used.
            return _dac.DbCSCreateFTSSearch(server, documentType.DocumentTypeName, documentType.FTSField.Query);
        }

        public int CreateSearch(int server, string tableName, byte[] searchRequest)
        {
            return _dac.DbCSCreateSearch(server, tableName, searchRequest);
        }

        public int GetDocumentTypeHandle(int server, int position)
        {
            return _dac.GetDocumentType(server,position);
        }

        public void ReleaseDocumentTypeHandle(int hDocumentType)
        {
            _dac.ReleaseDocumentTypeHandle(hDocumentType);
        }
        #endregion

        
    }
}
