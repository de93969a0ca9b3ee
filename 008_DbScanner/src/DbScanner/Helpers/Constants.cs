namespace DbScanner.Helpers
{
    /// <summary>
    /// Return codes of the DbLogin configuration-store calls; 13 asks for a larger buffer (the
    /// length argument then holds the size needed).
    /// </summary>
    public enum ChangeSetMgmtAndOthErrors
    {
        CHGSTAN_BUFFER_TOO_SMALL = 13
    }

    /// <summary>
    /// Results of LockFile.CurrentSessionOwnsLock: 1 means this session holds the lock.
    /// </summary>
    public enum LockFileDefs
    {
        LCKFILE_AVAILABLE = 1
    }

    /// <summary>
    /// Batch encryption level (registry EncryptionLevel): 0 off, 1 offered, 2 mandatory.
    /// </summary>
    public enum ENC_LEV
    {
        Mandatory = 2
    }

    /// <summary>
    /// Archive field type codes, as the server reports them in Field.FieldType.
    /// </summary>
    public enum BaseType
    {
        UNKNOWN = 0,
        INTEGER = 1,
        INT32 = 2,
        INT16 = 3,
        INT8 = 4,
        BYTE = 5,
        WORD = 6,
        DWORD = 7,
        FLOATING_POINT = 8,
        STRING = 9,
        DATE = 10,
        TIME = 11,
        BLOB = 12,
        CURRENCY = 13,
        ASCII = 14,
        UTF8 = 15
    }
}
