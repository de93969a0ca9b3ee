/*
 * Fills a Session with the document types the server reports, reading each one by position through
 * DBCSArchiveLib. For each position, Build calls GetDocumentTypeServer, which opens a document
 * type handle, reads the name and display name into a new DocumentType and releases the handle.
 * Build then loads that type's permissions and files the type either as a visible document type or
 * as a system table.
 */
using DBQuery.BusinessEntity;
using DBQuery.Common;
using COA.Infrastructure.Common.Exceptions;
using System;
using System.Text;

namespace DBQuery.DataAccess
{
    public class SessionDAC
    {
        public void Build( int server, ref Session session )
        {
            int numDocTypes = 0;
	        int i = 0;
            DocumentType curDocType = null;
            int permissionValue = 0;

	        try
	        {	
		        // Get the total number of document types
		        numDocTypes = DBCSArchiveLib.DbCSGetNumDocumentTypes( server );

                //Get permissionValue
                permissionValue = DBCSArchiveLib.DbCSGetDocumentTypeN(server, -1);
                // A zero from position -1 ends the build before any type is read, which leaves the
                // session unchanged.
                if(permissionValue == 0) return;

		        // Look thru our list of document types
		        for( i = 0; i < numDocTypes; ++i )
		        {
                    curDocType = new DocumentType();
                    if (GetDocumentTypeServer(server, i, ref curDocType))
                    {
                        curDocType.Permissions = new PermissionDAC().GetPermissions( server, curDocType.Position );
                        // Names starting with an underscore, and types whose DocTypeHidden
                        // permission is set, go to the system tables instead. For example, a type
                        // named "_Audit" is filed as a system table here, not as a document type.
                        if (StringHelper.Left(curDocType.DocumentTypeName, 1) != "_" && curDocType.Permissions["DocTypeHidden"].Value == false)
                        {
		                    // See if this a returned document type and add it
		                    session.DocumentTypes.AddDocumentTypes( curDocType );
                        }
                        else
                        {
                            session.DocumentTypes.AddSystemtables(curDocType);
                        }
                    }
		        }
            }
	        catch( Exception ex )
	        {
        		// Every exception is rethrown here whatever ProcessException returns, unlike the
        		// wrappers elsewhere that may swallow it.
        		ExceptionHelper.ProcessException(ex, "DataAccess");
		        throw ex;
	        }
        }

        public bool GetDocumentTypeServer(int server, int docTypePos, ref DocumentType curDocType)
        {
            int documentType = 0;
            documentType = DBCSArchiveLib.DbCSGetDocumentTypeN(server, docTypePos);

            // A type whose name comes back empty is skipped by Build, because false is returned
            // before Position or the display name are set.
            if (!GetDocumentTypeName(documentType, docTypePos, ref curDocType)) return false;

            curDocType.Position = docTypePos;
            curDocType.LinkId = 0;
            GetDocumentTypeDisplayName(documentType, docTypePos, ref curDocType);

            DBCSArchiveLib.DbCSReleaseDocumentTypeHandle(documentType);
            return true;
        }

        private bool GetDocumentTypeName( int documentType, int docTypePos, ref DocumentType curDocType)
        {
            StringBuilder output = new StringBuilder(256);
            int outputLen = 0;
            string actualData = string.Empty;

            outputLen = DBCSArchiveLib.DbCSGetDocumentTypeName(documentType, output, output.Capacity);
            // The native call returns the name's length. Zero or less means there is no name;
            // otherwise the 256-character buffer is cut to that length.
            if (outputLen <= 0) return false;
            actualData = StringHelper.Left(output.ToString(), outputLen);
            curDocType.DocumentTypeName = actualData;
            return true;
        }

        public void GetDocumentTypeDisplayName(int documentType, int docTypePos, ref DocumentType curDocType)
        {
            StringBuilder output = new StringBuilder(256);
            int outputLen = 0;
            string actualData = string.Empty;

            outputLen = DBCSArchiveLib.DbCSGetDocumentTypeDisplayName(documentType, output, output.Capacity);
            // A missing display name leaves DocumentTypeDisplay as it was instead of clearing it.
            if (outputLen > 0) 
            {
                actualData = StringHelper.Left(output.ToString(), outputLen);
                curDocType.DocumentTypeDisplay = actualData;
            }
        }
    }
}
