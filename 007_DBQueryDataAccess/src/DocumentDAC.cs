/*
 * Each public method hands its arguments unchanged to one DBCSArchiveLib call and returns that
 * call's integer result, so the library's own codes reach the caller untranslated. Every exception
 * goes to ExceptionHelper.ProcessException under the "DataAccess" name, and its answer decides
 * between rethrowing and falling back to a default. The class has no fields, so calls share no
 * state here, and any order the library needs is up to the caller. A handle one call returns, such
 * as the row buffer from GetSearchRows, is only passed back in by later calls.
 */
using System;
using System.Text;

using COA.Infrastructure.Common.Exceptions;

using DBQuery.BusinessEntity;
using DBQuery.Common;

namespace DBQuery.DataAccess
{
    /// <summary>
    /// Thin wrappers over the archive library's search-row, BLOB and search-request calls. A swallowed
    /// exception gives 0, or an empty string for the field getter.
    /// </summary>
    public class DocumentDAC
    {
        public int GetRowsDeleted(int documentType, int rowBuffer, int rowIndex)
        {
            // Left unassigned here because both the try path and the catch path assign it, and the
            // language's definite-assignment rule then proves that no path returns without a
            // value. The same shape repeats in every int wrapper below.
            int returnCode;
            try
            {
                // The result is returned exactly as the library gives it. The wrapper neither
                // checks nor translates it, so a negative or other error code passes straight to
                // the caller.
                returnCode = DBCSArchiveLib.DbCSGetRowsDeleted(documentType, rowBuffer, rowIndex);
            }
            catch (Exception ex)
            {
                // A bare throw rethrows the same exception object with its stack trace intact, so
                // the library's failure point still shows. When ProcessException returns true,
                // this is the only way out of the catch other than the default below.
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
                // A swallowed exception and a genuine 0 from the library return the same value, so
                // a caller that tests for 0 treats both alike.
                returnCode = 0;
            }
            return returnCode;
        }

        public int GetNumSearchRows(int server, int searchHandle)
        {
            int returnCode;
            try
            {
                returnCode = DBCSArchiveLib.DbCSGetNumSearchRows(server, searchHandle);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
                returnCode = 0;
            }
            return returnCode;
        }

        /// <summary>
        /// Fetches the found rows first to last, both included; the result is the row buffer, 0 on failure.
        /// </summary>
        public int GetSearchRows(int server, int searchHandle, int first, int last)
        {
            int returnCode;
            try
            {
                // first and last go to the library as given. Nothing here clamps them to the count
                // from GetNumSearchRows or checks that first is not above last.
                returnCode = DBCSArchiveLib.DbCSGetSearchRows(server, searchHandle, first, last);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
                returnCode = 0;
            }
            return returnCode;
        }

        public int GetBlob(int server, int blobHandle, string fileName)
        {
            int returnCode;
            try
            {
                // fileName goes to the library as given; the wrapper neither builds, checks nor
                // removes that file.
                returnCode = DBCSArchiveLib.DbCSGetBLOB(server, blobHandle, fileName);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
                returnCode = 0;
            }
            return returnCode;
        }

        public int GetBlobType(int server, int blobHandle)
        {
            int returnCode;
            try
            {
                returnCode = DBCSArchiveLib.DbCSGetBLOBType(server, blobHandle);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
                returnCode = 0;
            }
            return returnCode;
        }

        public int ConvertBlob(int server, int blobHandle, int type, int rotation)
        {
            int returnCode;
            try
            {
                returnCode = DBCSArchiveLib.DbCSConvertBLOB(server, blobHandle, type, rotation);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
                returnCode = 0;
            }
            return returnCode;
        }

        public int GetContainerEntry(int server, int blobHandle, string fileName, int pageNo)
        {
            int returnCode;
            try
            {
                // pageNo passes through with no check against GetContainerEntryCount, so keeping
                // it in range is the caller's job.
                returnCode = DBCSArchiveLib.DbCSGetContainerEntry(server, blobHandle, fileName, pageNo);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
                returnCode = 0;
            }
            return returnCode;
        }

        public int GetContainerEntryCount(int server, int blobHandle)
        {
            int returnCode;
            try
            {
                returnCode = DBCSArchiveLib.DbCSGetContainerEntryCount(server, blobHandle);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
                returnCode = 0;
            }
            return returnCode;
        }

        public int GetContainerEntryHandle(int server, int blobHandle, int pageNo)
        {
            int returnCode;
            try
            {
                returnCode = DBCSArchiveLib.DbCSGetContainerEntryHandle(server, blobHandle, pageNo);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
                returnCode = 0;
            }
            return returnCode;
        }

        public int GetConvertBlobPage(int server, int blobHandle, string fileName, int pageNo, int fileType)
        {
            int returnCode;
            try
            {
                // fileName, pageNo and fileType pass through unchanged; their allowed values are
                // the library's rule.
                returnCode = DBCSArchiveLib.DbCSGetConvertBLOBPage(server, blobHandle, fileName, pageNo, fileType);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
                returnCode = 0;
            }
            return returnCode;
        }

        /// <summary>
        /// There is no result to default, so when ProcessException swallows an exception the caller
        /// gets no sign that this step failed.
        /// </summary>
        public void DbCSInitSearchRequestOperation(byte[] searchRequest)
        {
            try
            {
                DBCSArchiveLib.DbCSInitSearchRequestOperation(searchRequest);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
            }
        }

        /// <summary>
        /// searchRequest is passed by ref, so the library call may replace the array itself, and
        /// the caller's variable then refers to the new one. The int and float variants below take
        /// it by value and cannot replace the caller's variable.
        /// </summary>
        public int AddStringSearchRequestOperation(int documentType, ref byte[] searchRequest, int index, string queryType, string query)
        {
            int returnCode;
            try
            {
                returnCode = DBCSArchiveLib.DbCSAddStringSearchRequestOperation(documentType, ref searchRequest, index, queryType, query);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
                returnCode = 0;
            }
            return returnCode;
        }

        public int DbCSAddIntSearchRequestOperation(int documentType, byte[] searchRequest, int fieldIndex, int fieldType, int queryValue)
        {
            int returnCode;
            try
            {
                returnCode = DBCSArchiveLib.DbCSAddIntSearchRequestOperation(documentType, searchRequest, fieldIndex, fieldType, queryValue);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
                returnCode = 0;
            }
            return returnCode;
        }

        public int DbCSAddFloatSearchRequestOperation(int documentType, byte[] searchRequest, int fieldIndex, int fieldType, double queryValue)
        {
            int returnCode;
            try
            {
                returnCode = DBCSArchiveLib.DbCSAddFloatSearchRequestOperation(documentType, searchRequest, fieldIndex, fieldType, queryValue);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
                returnCode = 0;
            }
            return returnCode;
        }

        /// <summary>
        /// The library reports how many characters it wrote, and only that many are kept; a failure
        /// gives an empty string.
        /// </summary>
        public string DbCSGetStringField(int documentType, int fieldIndex, int rowBuffer, int rowIndex)
        {
            // The buffer's capacity, 1024 here, is what the library is told it may write into, so
            // that is the most this wrapper can ever return.
            StringBuilder fieldValue = new StringBuilder(1024);
            // Starts at 0 so that a swallowed exception reaches the return with no characters to
            // keep.
            int outputLen = 0;

            try
            {
                outputLen = DBCSArchiveLib.DbCSGetStringField(documentType, fieldIndex, rowBuffer, rowIndex, fieldValue, fieldValue.Capacity);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
            }
            // Only the reported count is kept, and anything further in the buffer is dropped. A
            // reported 5 for a buffer holding "SMITH" gives "SMITH", while 0 or a negative count
            // gives "". The slice is taken outside the try, so an exception from ToString does not
            // pass through ProcessException.
            return outputLen > 0 ? fieldValue.ToString(0, outputLen) : string.Empty;
        }

        public int GetNumDocPages(int server, SaveInfo saveInfo)
        {
            int returnCode;
            try
            {
                // saveInfo is handed on as received; nothing here reads or checks it.
                returnCode = DBCSArchiveLib.DbCSGetNumDocPages(server, saveInfo);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
                returnCode = 0;
            }
            return returnCode;
        }

        public int DownloadWithExternalFile(int server, int blobPageIdx, SaveInfo saveInfo, string external)
        {
            int returnCode;
            try
            {
                // external and saveInfo go to the library unchanged, as does blobPageIdx, which is
                // not checked against GetNumDocPages.
                returnCode = DBCSArchiveLib.DbCSDownloadWithExternalFile(server, blobPageIdx, saveInfo, external);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
                returnCode = 0;
            }
            return returnCode;
        }

        public int DownloadPage(int server, int blobPageIdx, SaveInfo saveInfo)
        {
            int returnCode;
            try
            {
                returnCode = DBCSArchiveLib.DbCSDownloadPage(server, blobPageIdx, saveInfo);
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
