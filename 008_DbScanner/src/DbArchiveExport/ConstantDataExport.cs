/*
 * String constants for the export code: a configuration section path, file-extension suffixes for
 * batch, document and image files, status words, an executable name, a command-line word, log file
 * names and format patterns.
 */
namespace DbArchiveExport
{
    public class ConstantDataExport
    {
        /// <summary>
        /// This is not a verbatim literal, so each \\ is one backslash and the value is
        /// \Configuration\ with a separator at both ends.
        /// </summary>
        public const string SECTION = "\\Configuration\\";

        public const string EXPPORT_FROM = "ExportFrom";
        public const string ONCE_EXPORTED = "OnceExported";

        public const string BATCH_NAME_BL = ".BL";

        public const string DOC_NAME_DL = ".DL";

        public const string IMAGE_TIF = ".TIF";
        public const string IMAGE_JPG = ".JPG";

        public const string DOC_NAME_BLB = ".BLB";
        public const string DOC_NAME_SL = ".SL";
        public const string DOC_NAME_LOG = ".LOG";
        public const string DOC_NAME_TAG = ".TAG";

        public const string BATCH_NAME_PL = ".PL";

        public const string FAILED = "FAILED";
        public const string SKIPPED = "Skipped";
        public const string OK = "OK";

        public const string DBCSBLOB = "dbcsblob.exe";
        public const string COMMANDLINE = "auto";

        public const string PATHLOG = "DbArchiveExport.log";
        public const string PATHLOG_CAPTURE = "DbCaptureExport.log";

        /// <summary>
        /// SubKey and KeyValue are composite format strings: {0}, and {1} in KeyValue, are
        /// placeholders, and the verbatim @ keeps the backslashes literal.
        /// </summary>
        public const string SubKey = @"Software\Classes\Applications\{0}\";
        public const string KeyName = "TaskbarGroupIcon";
        public const string KeyValue = @"%Programfiles%\ElviRa\{0}\{1}";
    }
}
