namespace DBQuery.BusinessEntity
{
    public static class DbLiConstants
    {
        /// <summary>
        /// Why an archive logon failed; the values are those of ConstantData.LC_*. Any other value
        /// means the logon went through.
        /// </summary>
        public enum DBCS_SESSION_RESULTS
        {
            DBCS_SESSION_INVALID_USER_PASSWORD = 1,
            DBCS_SESSION_NO_MORE_ROOMS = 2,
            DBCS_SESSION_ARCHIVE_MISSING = 3,
            DBCS_SESSION_USERDATA_MISSING = 4,
            DBCS_SESSION_BAD_ACCESS_LEVEL = 5,
            DBCS_SESSION_BAD_ARGUMENTS = 6,
            DBCS_SESSION_COMMERR = 7
        }
    }
}
