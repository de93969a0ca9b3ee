/*
 * Declares a two-value document type enumeration, DL as 0 and JL as 1.
 */
using System.Windows.Forms;

namespace DbArchiveExport
{
    #region

    public enum DOCTYPE {
        DL = 0,
        JL = 1
    };
    #endregion
}
