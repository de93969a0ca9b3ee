using System;
using System.Text;

using COA.Infrastructure.Common.Exceptions;

using DBQuery.BusinessEntity;
using DBQuery.Common;

namespace DBQuery.DataAccess
{
    /// <summary>
    /// Reads field values of result rows and the field list of a document type.
    /// </summary>
    public class FieldDAC
    {
        /// <summary>
        /// Copies at most maxLength - 1 characters of the field into fieldValue and returns how many
        /// were copied; a negative count means failure, 0 a swallowed exception.
        /// </summary>
        public int GetStringField(int documentType, int fieldIndex, int rowBuffer, int rowIndex, StringBuilder fieldValue, int maxLength)
        {
            int returnCode;
            try
            {
                returnCode = DBCSArchiveLib.DbCSGetStringField(documentType, fieldIndex, rowBuffer, rowIndex, fieldValue, maxLength);
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
                returnCode = 0;
            }
            return returnCode;
        }

        /// <summary>
        /// The fields of the document type at the position, in server order, FieldNum being the index;
        /// an empty list when the type handle cannot be had.
        /// </summary>
        public Fields GetDocumentTypeFields(int server, int position)
        {
            Fields fields = new Fields();
            int documentType = 0;

            try
            {
                documentType = DBCSArchiveLib.DbCSGetDocumentTypeN(server, position);
                if (documentType == 0) return fields;

                int numFields = DBCSArchiveLib.DbCSGetNumFields(documentType);
                for (int i = 0; i < numFields; ++i)
                {
                    Field field = new Field();
                    StringBuilder output = new StringBuilder(256);
                    int outputLen = DBCSArchiveLib.DbCSGetFieldName(documentType, i, output, output.Capacity);
                    field.FieldName = StringHelper.Left(output.ToString(), outputLen);
                    outputLen = DBCSArchiveLib.DbCSGetFieldDisplayName(documentType, i, output, output.Capacity);
                    field.FieldDisplayName = StringHelper.Left(output.ToString(), outputLen);
                    field.FieldNum = i;
                    field.FieldType = DBCSArchiveLib.DbCSGetFieldType(documentType, i);
                    field.IsHidden = (DBCSArchiveLib.DbCSGetFieldFlags(documentType, i) & ConstantData.FF_HIDDEN) != 0;
                    fields.Add(field);
                }
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
            }
            finally
            {
                if (documentType != 0) DBCSArchiveLib.DbCSReleaseDocumentTypeHandle(documentType);
            }
            return fields;
        }
    }
}
