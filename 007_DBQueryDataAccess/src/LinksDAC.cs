/*
 * Wraps the DBCSArchiveLib calls that start a link search for a table, read the link count, read
 * each link's description, destination table and source and destination fields, and end the
 * search. The class holds no state: the server, search and buffer handles are all passed in by the
 * caller. A failing call is rethrown when ExceptionHelper.ProcessException returns true. Otherwise
 * the int methods return 0 and the string methods return an empty string.
 */
using System;
using System.Text;

using COA.Infrastructure.Common.Exceptions;

using DBQuery.Common;

namespace DBQuery.DataAccess
{
    public class LinksDAC
    {
        /// <summary>
        /// numLink is passed by reference so that the native call can write the link count back to
        /// the caller alongside its return code.
        /// </summary>
        public int GetLinks(int server, int linkResult, ref int numLink)
        {
            int returnCode;
            try
            {
                returnCode = DBCSArchiveLib.DbCSGetLinks(server, linkResult, ref numLink);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
                returnCode = 0;
            }
            return returnCode;
        }

        public string GetLinkDescription(int linkBuffer, int linkNum)
        {
            // The native call fills this 1024-character buffer and returns how many characters it
            // wrote, and only that many are kept. An output length of 0 therefore yields an empty
            // string, and so does a swallowed exception, because outputLen then stays 0.
            StringBuilder linkDescription = new StringBuilder(1024);
            int outputLen = 0;

            try
            {
                outputLen = DBCSArchiveLib.DbCSGetLinkNDescription(linkBuffer, linkNum, linkDescription, linkDescription.Capacity);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
            }
            return linkDescription.ToString(0, outputLen);
        }

        public string GetLinkDestTable(int linkBuffer, int linkNum)
        {
            // Uses the same buffer scheme as GetLinkDescription: the returned length decides how
            // much of the 1024-character buffer becomes the table name.
            StringBuilder linkDestTable = new StringBuilder(1024);
            int outputLen = 0;

            try
            {
                outputLen = DBCSArchiveLib.DbCSGetLinkNDestTable(linkBuffer, linkNum, linkDestTable, linkDestTable.Capacity);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
            }
            return linkDestTable.ToString(0, outputLen);
        }

        public int GetLinkSourceField(int linkBuffer, int linkNum)
        {
            int returnCode;
            try
            {
                returnCode = DBCSArchiveLib.DbCSGetLinkNSrcField(linkBuffer, linkNum);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
                returnCode = 0;
            }
            return returnCode;
        }

        public int GetLinkDestField(int linkBuffer, int linkNum)
        {
            int returnCode;
            try
            {
                returnCode = DBCSArchiveLib.DbCSGetLinkNDestField(linkBuffer, linkNum);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
                returnCode = 0;
            }
            return returnCode;
        }

        public int CreateLink(int server, string tableName)
        {
            int returnCode;
            try
            {
                returnCode = DBCSArchiveLib.CreateLinkSearch(server, tableName);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
                returnCode = 0;
            }
            return returnCode;
        }

        public int EndLinkSearch(int server, int linkSearch)
        {
            int returnCode;
            try
            {
                returnCode = DBCSArchiveLib.DbCSEndLinkSearch(server, linkSearch);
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
