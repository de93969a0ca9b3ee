/*
 * GetPermissions gets a document-type handle by server and position, reads its flag and permission
 * bit masks, and releases the handle. It then turns each mask into named Permission entries
 * through the parallel bit and name tables below. The tables are static and read-only, so every
 * call yields the same names in the same order, and only the Value fields differ.
 */
using System;

using COA.Infrastructure.Common.Exceptions;

using DBQuery.BusinessEntity;
using DBQuery.Common;

namespace DBQuery.DataAccess
{
    /// <summary>
    /// Reads the flags (DF_*) and permissions (DP_*) of a document type as named Permission values.
    /// </summary>
    public class PermissionDAC
    {
        /// <summary>
        /// Paired by index with _flagNames, so bit i is reported under name i. The loop runs over
        /// this array's length, so a shorter name table would throw and a longer one would leave
        /// names unused.
        /// </summary>
        private static readonly int[] _flagBits = { ConstantData.DF_SYSTEM, ConstantData.DF_HIDDEN, ConstantData.DF_VERIFY_WITH_DEF };

        private static readonly string[] _flagNames = { ConstantData.DOC_TYPE_SYSTEM, ConstantData.DOC_TYPE_HIDDEN, ConstantData.DOC_TYPE_VERIFY_WITH_DEF };

        /// <summary>
        /// Fourteen bits paired by index with the fourteen names in _permissionNames, under the
        /// same length rule as the flag tables.
        /// </summary>
        private static readonly int[] _permissionBits =
        {
            ConstantData.DP_VIEW_DOCUMENT, ConstantData.DP_ADD_DOCUMENT_ENTRY, ConstantData.DP_FILL_BLANK_TAGS, ConstantData.DP_MODIFY_ENTRY,
            ConstantData.DP_DELETE_ENTRY, ConstantData.DP_TEMP_ANNOTATE, ConstantData.DP_ANNOTATE_GROUP_1, ConstantData.DP_ANNOTATE_GROUP_2,
            ConstantData.DP_ANNOTATE_GROUP_3, ConstantData.DP_BURN_ANNOTATION, ConstantData.DP_MODIFY_ANNOTATION, ConstantData.DP_DELETE_ANNOTATION,
            ConstantData.DP_EXPORT_IMAGE_DATA, ConstantData.DP_EXPORT_TAG_DATA
        };

        private static readonly string[] _permissionNames =
        {
            ConstantData.PER_VIEW_DOCUMENT, ConstantData.PER_ADD_DOCUMENT_ENTRY, ConstantData.PER_FILL_BLANK_TAGS, ConstantData.PER_MODIFY_ENTRY,
            ConstantData.PER_DELETE_ENTRY, ConstantData.PER_TEMP_ANNOTATE, ConstantData.PER_ANNOTATE_GROUP1, ConstantData.PER_ANNOTATE_GROUP2,
            ConstantData.PER_ANNOTATE_GROUP3, ConstantData.PER_BURN_ANNOTATION, ConstantData.PER_MODIFY_ANNOTATION, ConstantData.PER_DELETE_ANNOTATION,
            ConstantData.PER_EXPORT_IMAGE_DATA, ConstantData.PER_EXPORT_TAG_DATA
        };

        /// <summary>
        /// Every flag and permission name is present, false when its bit is clear or the type handle
        /// cannot be had.
        /// </summary>
        public Permissions GetPermissions(int server, int position)
        {
            // Zero masks are the fallback. With no handle or a swallowed exception, every entry
            // below comes out false, yet the list is still complete.
            int flags = 0;
            int permissionBits = 0;
            int documentType = 0;

            try
            {
                documentType = DBCSArchiveLib.DbCSGetDocumentTypeN(server, position);
                if (documentType != 0)
                {
                    flags = DBCSArchiveLib.DbCSGetDocumentTypeFlags(documentType);
                    permissionBits = DBCSArchiveLib.DbCSGetDocumentTypePermissions(documentType);
                    // Released only after both masks are read, since both reads need the live
                    // handle.
                    DBCSArchiveLib.DbCSReleaseDocumentTypeHandle(documentType);
                }
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.ProcessException(ex, "DataAccess")) throw;
            }

            Permissions permissions = new Permissions();
            for (int i = 0; i < _flagBits.Length; ++i)
            {
                // A mask is used only when it is positive, so a negative value reads as all false.
                // Flags are added first, so the list holds the 3 flag entries and then the 14
                // permission entries, 17 in all.
                permissions.Add(new Permission { Name = _flagNames[i], Value = flags > 0 && (flags & _flagBits[i]) != 0 });
            }
            for (int i = 0; i < _permissionBits.Length; ++i)
            {
                permissions.Add(new Permission { Name = _permissionNames[i], Value = permissionBits > 0 && (permissionBits & _permissionBits[i]) != 0 });
            }
            return permissions;
        }
    }
}
