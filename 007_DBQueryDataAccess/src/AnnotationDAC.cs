/*
 * Stores one page annotation of a document on the archive server and looks up the annotations of a
 * blob, both through DBCSArchiveLib. The server handle, and optionally the blob handle, are fixed
 * when the object is built. AddAnnotation sends both handles together with the annotation's
 * position, size, colours and font, and with a date and time parsed from the annotation's date
 * text using the UK culture. Failures go to ExceptionHelper.ProcessException: when it returns true
 * the exception is rethrown, otherwise the method returns 0.
 */
using DBQuery.BusinessEntity;
using DBQuery.Common;
using DbImageViewer;
using COA.Infrastructure.Common.Exceptions;
using System;

namespace DBQuery.DataAccess
{
    public class AnnotationDAC
    {
       private int _server;

        private int _blob;

        public AnnotationDAC(int server, int blob)
        {
            _server = server;
            _blob = blob;
        }

        /// <summary>
        /// Leaves _blob at 0, so AddAnnotation on an instance built this way sends 0 as the blob
        /// handle. FindAnnotationForBlob takes its blob handle as an argument and does not depend
        /// on the field.
        /// </summary>
        public AnnotationDAC(int server)
        {
            _server = server;
        }

        /// <summary>
        /// Returns 0 without calling the server when the annotation has no graphical data. It also
        /// returns 0 when ProcessException lets an error pass. Otherwise it returns the native
        /// call's result.
        /// </summary>
        public int AddAnnotation(DocumentAnnotation doc)
        {
            Annotation graphicalData = doc.GraphicalData;
            int returnCode = 0;
            int direct_date;
            if (graphicalData != null)
            {
                try
                {
                    // The same date text is parsed twice: here into the server's day number
                    // through GetDirectDate, and again below into a time integer by
                    // SystemUtil.ConvertTimeToInt. Text that does not parse as a UK date throws
                    // and lands in the catch block.
                    direct_date = new ServerDAC().GetDirectDate(Convert.ToDateTime(graphicalData.Date, ConstantData.UK_CULTURE));
                    returnCode = DBCSArchiveLib.DbCSAddAnnotation(_server,
                                                                    graphicalData.UserData,
                                                                    direct_date,
                                                                    _blob,
                                                                    graphicalData.Type,
                                                                    doc.PageIdx,
                                                                    graphicalData.Text,
                                                                    0,
                                                                    graphicalData.Left,
                                                                    graphicalData.Top,
                                                                    graphicalData.Width,
                                                                    graphicalData.Height,
                                                                    graphicalData.BackColor.ToArgb(),
                                                                    graphicalData.ForeColor.ToArgb(),
                                                    SystemUtil.ConvertTimeToInt(Convert.ToDateTime(graphicalData.Date, ConstantData.UK_CULTURE)),
                                                                    graphicalData.FontName,
                                                                    graphicalData.FontSize,
                                                                    0);                    
                }
                catch (Exception ex)
                {
                    if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
                }
            }

            return returnCode;
        }

        public int FindAnnotationForBlob(int blobHandle)
        {
            int returnCode;
            try
            {
                returnCode = DBCSArchiveLib.DbCSFindAnnotationsForBLOB(_server, blobHandle);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
                returnCode = 0;
            }
            return returnCode;
        }

        /// <summary>
        /// Passes every argument straight to the native call without exception handling, so any
        /// failure reaches the caller unchanged.
        /// </summary>
        public int DbCSAddAnnotation(int hserver, string strarchiveuser, int narchivedate, int hblob, int ntype, int npageno, string strtext, int nextrainfo, int nx, int ny, int nwidth, int nheight, int nbackcolor, int nforecolor, int narchivetime, string strfontname, int nfontsize, int nattributes)
        {
            return DBCSArchiveLib.DbCSAddAnnotation(hserver, strarchiveuser, narchivedate, hblob, ntype, npageno, strtext, nextrainfo, nx, ny, nwidth, nheight, nbackcolor, nforecolor, narchivetime, strfontname, nfontsize, nattributes);
        }
    }
}
