/*
 * Each method forwards to one DBCSArchiveLib document-type or search call and returns its result
 * unchanged. ExceptionHelper.ProcessException decides whether an exception is rethrown or turned
 * into 0; the release call has no value to give. The class keeps no state, so handles flow through
 * the caller: a type handle from GetDocumentType goes back into ReleaseDocumentTypeHandle, and
 * DbCSEndSearch takes a search handle the caller has kept.
 */
using System;

using COA.Infrastructure.Common.Exceptions;

using DBQuery.Common;

namespace DBQuery.DataAccess
{
    /// <summary>
    /// Thin wrappers over the archive library's document-type handle and search calls. A swallowed
    /// exception gives 0.
    /// </summary>
    public class DocumentTypeDAC
    {
        /// <summary>
        /// FieldDAC and PermissionDAC treat a 0 handle from this same library call as "no type". A
        /// swallowed exception here also gives 0, so callers read both cases alike.
        /// </summary>
        public int GetDocumentType(int server, int position)
        {
            int returnCode;
            try
            {
                returnCode = DBCSArchiveLib.DbCSGetDocumentTypeN(server, position);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
                returnCode = 0;
            }
            return returnCode;
        }

        /// <summary>
        /// With no result, a swallowed exception leaves the caller no sign that the handle was not
        /// released.
        /// </summary>
        public void ReleaseDocumentTypeHandle(int documentType)
        {
            try
            {
                DBCSArchiveLib.DbCSReleaseDocumentTypeHandle(documentType);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
            }
        }

        public int DbCSEndSearch(int server, int searchHandle)
        {
            int returnCode;
            try
            {
                returnCode = DBCSArchiveLib.DbCSEndSearch(server, searchHandle);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
                returnCode = 0;
            }
            return returnCode;
        }

        /// <summary>
        /// Neither ftsQuery nor searchRequest is checked here, so whether an empty or null one is
        /// allowed is the library's rule.
        /// </summary>
        public int DbCSCreateCompoundSearch(int server, string tableName, string ftsQuery, byte[] searchRequest)
        {
            int returnCode;
            try
            {
                returnCode = DBCSArchiveLib.DbCSCreateCompoundSearch(server, tableName, ftsQuery, searchRequest);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
                returnCode = 0;
            }
            return returnCode;
        }

        public int DbCSCreateFTSSearch(int server, string tableName, string ftsQuery)
        {
            int returnCode;
            try
            {
                returnCode = DBCSArchiveLib.DbCSCreateFTSSearch(server, tableName, ftsQuery);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
                returnCode = 0;
            }
            return returnCode;
        }

        public int DbCSCreateSearch(int server, string tableName, byte[] searchRequest)
        {
            int returnCode;
            try
            {
                returnCode = DBCSArchiveLib.DbCSCreateSearch(server, tableName, searchRequest);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
                returnCode = 0;
            }
            return returnCode;
        }
    }
}
