/*
 * Holds the values the rest of the program shares as compile-time constants. These cover setting
 * section and key names, registry value names, permission and flag bit masks, field, blob and
 * annotation type codes, query operator strings, and Win32 and MAPI numbers. Two settable static
 * properties act as process-wide shared state. Three read-only properties compute a fresh value on
 * each access; two of them read the Display section through SystemUtil, using the section and key
 * constants declared further down.
 */
using System;
using Microsoft.Win32;


namespace DBQuery.Common
{
	/// <summary>
	/// Every member is const or static, so callers reach it through the class name. C# constants
	/// are copied into the calling assemblies when they compile, so changing a value here means
	/// rebuilding those assemblies.
	/// </summary>
	public class ConstantData
	{
		public const String DBQUERY_INST = "DbQueryInst";
		public const String INSTANCE_SLOTS = "InstanceSlots";
		/// <summary>
		/// Similar-looking names hold different strings: SERVERNAME is "ServerName" while
		/// SERVER_NAME is "Name", and SERVERPORT is "ServerPort" while SERVER_PORT is "Port", so
		/// choose by value, not by name.
		/// </summary>
		public const String SERVERNAME = "ServerName";
		public const String SERVERPORT = "ServerPort";
		public const String DBQUERY_PROG_ID = "DbQueryProgID";
		public const String RUN_AS_BACKGROUND_PROCESS = "RunAsBackgroundProcess";
		public const String DEFAULT_SERVER = "Default Server";
		public const String SERVER_NAME = "Name";
		public const String SERVER_PORT = "Port";
		public const String SERVER_CONNECTED = "Connected";
		public const String USER_NAME = "UserName";
		public const String PASSWORD = "Password";
		public const String DOCUMENT = "Document";
		public const String FIELD = "Field";
		public const String VALUE1 = "Value1";
		public const String OPERATOR = "Operator";
		public const String MSG_RECEIVED = "MsgReceived";
		/// <summary>
		/// Same string as SETTING_SESSION, so wherever lookups go by value the two names are
		/// interchangeable.
		/// </summary>
		public const String SETTINGS = "Settings";
		
		public const String DBQUERY_PATH = "DbQuery Path";

		public const String QUERY_IN_PROCESS = "QueryInProcess";
		public const String MAIL_IN_PROCESS = "MailInProcess";
		public const String FAX_IN_PROCESS = "FaxInProcess";
		public const String PRINT_JOB_IN_PROCESS = "PrintJobInProcess";
		public const String TAG_EXPORT_IN_PROCESS = "TagExportInProcess";
		public const String SAVEAS_IN_PROCESS = "SaveAsInProcess";
		public const String PAGESETUP_IN_PROCESS = "PageSetupInProcess";
		public const String HELP_ABOUT_IN_PROCESS = "HelpAboutInProcess";
		public const String VIEWER_OPTIONS_IN_PROCESS = "ViewerOptionsInProcess";

		public const String PRINT_JOB_TYPE_KEY = "PrintJobType";

		public const String SERVER_FILES_TARGET = "DbArchive";

		/// <summary>
		/// Consecutive codes 1 to 7 with no zero among them, so a zero result can't be taken for
		/// any of these reasons.
		/// </summary>
		public const int LC_INVALID_USERNAME = 1; 
		public const int LC_MAX_USERS_LOGGED_ON = 2;
		public const int LC_NO_LOGON_LIST = 3;
		public const int LC_NO_USER_DATA = 4;
		public const int LC_INVALID_ACCESS_LEVEL = 5;
		public const int LC_INVALID_ARGS = 6;
		public const int LC_COMMS_ERROR = 7;

		/// <summary>
		/// Permission bit flags, each a distinct power of two from 1 to 8192, so a set of rights
		/// fits in one int: combine with OR and test with AND, e.g. DP_VIEW_DOCUMENT |
		/// DP_MODIFY_ENTRY is 9, and 9 &amp; DP_DELETE_ENTRY is 0, so delete is not granted.
		/// </summary>
		public const int DP_VIEW_DOCUMENT = 1;
		public const int DP_ADD_DOCUMENT_ENTRY = 2;
		public const int DP_FILL_BLANK_TAGS = 4;
		public const int DP_MODIFY_ENTRY = 8;
		public const int DP_DELETE_ENTRY = 16;
		public const int DP_TEMP_ANNOTATE = 32;
		public const int DP_ANNOTATE_GROUP_1 = 64;
		public const int DP_ANNOTATE_GROUP_2 = 128;
		public const int DP_ANNOTATE_GROUP_3 = 256;
		public const int DP_BURN_ANNOTATION = 512;
		public const int DP_MODIFY_ANNOTATION = 1024;
		public const int DP_DELETE_ANNOTATION = 2048;
		public const int DP_EXPORT_IMAGE_DATA = 4096;
		public const int DP_EXPORT_TAG_DATA = 8192;


		/// <summary>
		/// DF_ and FF_ are separate flag sets that reuse the values 1, 2 and 4 with their own
		/// meanings, so a mask from one set must not be tested against the other set's names.
		/// </summary>
		public const int DF_SYSTEM = 1;
		public const int DF_HIDDEN = 2;
		public const int DF_VERIFY_WITH_DEF = 4;
	
		public const int FF_SYSTEM = 1;
		public const int FF_HIDDEN = 2;
		public const int FF_REQUIRED = 4;
		public const int FF_USE_MINMAX = 8;

		/// <summary>
		/// Sequential codes 0 to 13; unlike the flag sets these are single values compared with ==,
		/// not bits to combine.
		/// </summary>
		public const int FT_UNKNOWN = 0;
		public const int FT_INTEGER = 1;
		public const int FT_INT32 = 2;
		public const int FT_INT16 = 3;
		public const int FT_INT8 = 4;
		public const int FT_BYTE = 5;
		public const int FT_WORD = 6;
		public const int FT_DWORD = 7;
		public const int FT_FLOATING_POINT = 8;
		public const int FT_STRING = 9;
		public const int FT_DATE = 10;
		public const int FT_TIME = 11;
		public const int FT_BLOB = 12;
		public const int FT_CURRENCY = 13;

		/// <summary>
		/// Single codes, not flags; BT_CONTAINER equals int.MinValue, with only the sign bit set,
		/// so it is the one negative value here and stays distinct from every other code from 0 to
		/// 257.
		/// </summary>
		public const int BT_UNKNOWN = 0;
		public const int BT_PCL = 1;
		public const int BT_TIF = 2;
		public const int BT_TEXT = 3;
		public const int BT_FAX = 4;
		public const int BT_PCX = 5;
		public const int BT_TF3_192 = 6;
		public const int BT_TF4 = 7;
		public const int BT_PDF = 8;
		public const int BT_HTML = 9;
		public const int BT_XML = 10;
		public const int BT_JPG = 11;
		public const int BT_CPCL = 12;
		public const int BT_DL = 255;
		public const int BT_FL = 256;
		public const int BT_JL = 257;
		public const int BT_CONTAINER = -2147483648;

		/// <summary>
		/// These are ordinals 0 to 6, not amounts of time: DURATION_1HOUR is 2, so map each code to
		/// its interval by name rather than by arithmetic on the value.
		/// </summary>
		public const int DURATION_15MINS = 0;
		public const int DURATION_30MINS = 1;
		public const int DURATION_1HOUR = 2;
		public const int DURATION_2HOURS = 3;
		public const int DURATION_6HOURS = 4;
		public const int DURATION_12HOURS = 5;
		public const int DURATION_24HOURS = 6;

		/// <summary>
		/// Annotation kinds are numbered from 1; no kind uses 0.
		/// </summary>
		public const int STAMP_ANNOT = 1;
		public const int TEXT_ANNOT = 2;
		public const int NOTE_ANNOT = 3;
		public const int RECTOPA_ANNOT = 4;
		public const int RECTTRANS_ANNOT = 5;
		public const int HIGHLIGHT_ANNOT = 6;

		/// <summary>
		/// Property names of an annotation record, all upper case; ANNOT_BLOB holds the same string
		/// as the BLOB constant further down.
		/// </summary>
		public const String ANNOT_ARCH_USER = "ARCH_USER";
		public const String ANNOT_ARCH_DATE = "ARCH_DATE";
		public const String ANNOT_BLOB = "BLOB";
		public const String ANNOT_TYPE = "TYPE";
		public const String ANNOT_VALUE = "VALUE";
		public const String ANNOT_EXTRA_INFO = "EXTRA_INFO";
		public const String ANNOT_XPOS = "XPOS";
		public const String ANNOT_YPOS = "YPOS";
		public const String ANNOT_WIDTH = "WIDTH";
		public const String ANNOT_HEIGHT = "HEIGHT";
		public const String ANNOT_BACK_COLOUR = "BACK_COLOUR";
		public const String ANNOT_FORE_COLOUR = "FORE_COLOUR";
		public const String ANNOT_TIME = "TIME";
		public const String ANNOT_FONT_NAME = "FONT_NAME";
		public const String ANNOT_FONT_SIZE = "FONT_SIZE";
		public const String ANNOT_ATTRIBUTES = "ATTRIBUTES";
		public const String ANNOT_PGNO = "PG_NO";

		/// <summary>
		/// Two spellings of the query operators: these use spaces and GTR, while the SO_ set below
		/// uses compact forms. BEGIN, CONTAINS and IN_RANGE hold the same strings as SO_BEGINS,
		/// SO_CONTAINS and SO_INRANGE, so those three values match in either set and the others do
		/// not.
		/// </summary>
		public const String EQUALS = "EQUALS";
		public const String NOT_EQUALS = "NOT EQUALS";
		public const String LESS = "LESS";
		public const String LESS_OR_EQUALS = "LESS OR EQUALS";
		public const String GREATER = "GTR";
		public const String GREATER_OR_EQUALS = "GTR OR EQUALS";
		public const String BEGIN = "BEGINS";
		public const String NOT_BEGIN = "NOT BEGINS";
		public const String CONTAINS = "CONTAINS";
		public const String NOT_CONTAINS = "NOT CONTAINS";
		public const String IN_RANGE = "INRANGE";

		/// <summary>
		/// Compact operator codes; only this set has a negated range, SO_NOT_INRANGE, with no
		/// counterpart in the spaced set above.
		/// </summary>
		public const String SO_EQ = "EQ";
		public const String SO_NE = "NE";
		public const String SO_LT = "LT";
		public const String SO_LE = "LE";
		public const String SO_GT = "GT";
		public const String SO_GE = "GE";
		public const String SO_BEGINS = "BEGINS";
		public const String SO_NOT_BEGINS = "NOTBEGINS";
		public const String SO_CONTAINS = "CONTAINS";
		public const String SO_NOT_CONTAINS = "NOTCONTAINS";
		public const String SO_INRANGE = "INRANGE";
		public const String SO_NOT_INRANGE = "NOTINRANGE";

		/// <summary>
		/// Win32 status and registry access values; the KEY_ and SYNCHRONIZE entries are separate
		/// bits, so rights are combined with OR.
		/// </summary>
		public const int ERROR_SUCCESS = 0;
		public const int STANDARD_RIGHTS_ALL = 0x1F0000;
		public const int KEY_QUERY_VALUE = 0x0001;
		public const int KEY_SET_VALUE = 0x0002;
		public const int KEY_CREATE_SUB_KEY = 0x0004;
		public const int KEY_ENUMERATE_SUB_KEYS = 0x0008;
		public const int KEY_NOTIFY = 0x0010;
		public const int KEY_CREATE_LINK = 0x0020;
		public const int SYNCHRONIZE = 0x00100000;

		public const int LR_LOADFROMFILE = 0x0010;
		public const int IMAGE_BITMAP = 0;

		public const int LOGPIXELSY=90;  //Logical pixels/inch in Y
		public const int LOGPIXELSX=88;  //Logical pixels/inch in X 
		public const int HORZRES = 8;
		public const int VERTRES = 10;
		public const int PHYSICALHEIGHT=111;   //Physical Height in device units
		public const int PHYSICALOFFSETX=112;  //Physical Printable Area x margin
		public const int PHYSICALOFFSETY=113;  //Physical Printable Area y margin
		public const int PHYSICALWIDTH=110;    //Physical Width in device units

		public const int GMEM_ZEROINIT = 0x0040;
        public const int GMEM_MOVEABLE = 0x0002;

		/// <summary>
		/// Separate bits OR-ed into one flags value, e.g. PSD_MARGINS |
		/// PSD_INHUNDREDTHSOFMILLIMETERS is 10.
		/// </summary>
		public const int PSD_DISABLEPAPER = 512;
		public const int PSD_DISABLEPRINTER = 32;
		public const int PSD_INHUNDREDTHSOFMILLIMETERS = 8;
		public const int PSD_INTHOUSANDTHSOFINCHES = 4;
		public const int PSD_MARGINS = 2;

		public const int DM_ORIENTATION = 0x00000001;

		/// <summary>
		/// Process-wide shared key, null until some caller assigns it; every reader gets the same
		/// instance.
		/// </summary>
		public static RegistryKey DbQueryRegistryPath { get; set; }

		/// <summary>
		/// GlobalUtil.AllocateTemporaryDirectory appends this to the temp path to name the
		/// program's cache folder. Set it before any cache directory is requested: a null value
		/// concatenates as empty, and the temp folder itself would be used.
		/// </summary>
		public static string ApplicationName { get; set; }

		/// <summary>
		/// Read again through SystemUtil on every access, from the Display section under the
		/// PermitExtendedResult key, with false passed as the third argument; nothing is cached
		/// here.
		/// </summary>
		public static bool PermitExtendedResult
		{
			get
			{
				return DBQuery.Common.SystemUtil.GetSettingBool(
										DISPLAY_SESSION, 
										PERMIT_EXTENDED_RESULT_KEY, 
										false);		
			}
		}

		/// <summary>
		/// Never returns -1 in practice, because the try either assigns the parsed setting or the
		/// catch assigns 50. A stored "200" gives 200, "abc" or "99999999999" throws inside
		/// Convert.ToInt32 and gives 50, and "-5" passes through unchanged because no range check
		/// is made.
		/// </summary>
		public static int MaximumRows
		{
			get
			{
                int returnMaximumRows = -1;
				string strMaximumRows;

				try
				{
					strMaximumRows = DBQuery.Common.SystemUtil.GetSettingString(
															DISPLAY_SESSION, 
															MAXIMUM_ROW_RETURN_KEY, 
															"50");
					// Convert.ToInt32 returns 0 for a null string rather than throwing, so a null
					// from the lookup yields 0, not 50.
					returnMaximumRows = Convert.ToInt32(strMaximumRows);
				}
				catch
				{
					// Also reached when GetSettingString itself throws, since the bare catch takes
					// every exception.
					returnMaximumRows = 50;
				}

				return returnMaximumRows;
			}
		}

		public const string DOC_TYPE_SYSTEM = "DocTypeSystem";
		public const string DOC_TYPE_HIDDEN = "DocTypeHidden";
		public const string DOC_TYPE_VERIFY_WITH_DEF = "DocTypeVerifyWithDef";

		/// <summary>
		/// One name per DP_ flag, in the same order as those flags, so the two lists can be kept in
		/// step when a permission is added.
		/// </summary>
		public const string PER_VIEW_DOCUMENT = "ViewDocument";
		public const string PER_ADD_DOCUMENT_ENTRY = "AddDocumentEntry";
		public const string PER_FILL_BLANK_TAGS = "FillBlankTags";
		public const string PER_MODIFY_ENTRY = "ModifyEntry";
		public const string PER_DELETE_ENTRY = "DeleteEntry";
		public const string PER_TEMP_ANNOTATE = "TempAnnotate";
		public const string PER_ANNOTATE_GROUP1 = "AnnotateGroup1";
		public const string PER_ANNOTATE_GROUP2 = "AnnotateGroup2";
		public const string PER_ANNOTATE_GROUP3 = "AnnotateGroup3";
		public const string PER_BURN_ANNOTATION = "BurnAnnotation";
		public const string PER_MODIFY_ANNOTATION = "ModifyAnnotation";
		public const string PER_DELETE_ANNOTATION = "DeleteAnnotation";
		public const string PER_EXPORT_IMAGE_DATA = "ExportImageData";
		public const string PER_EXPORT_TAG_DATA = "ExportTagData";

		//Error messages when sending mail
		public const int MAPI_SUCCESS = 0;
		/// <summary>
		/// Several codes have two names with the same value: both USER_ABORT names are 1, the LOGIN
		/// and LOGON failures are 3, and AMBIGUOUS_RECIPIENT and AMBIG_RECIP are 21. A switch can
		/// therefore list only one name of each pair, and no name here has the value 7.
		/// </summary>
		public const int MAPI_USER_ABORT = 1;
		public const int MAPI_E_USER_ABORT = 1;
		public const int MAPI_E_FAILURE = 2;
		public const int MAPI_E_LOGIN_FAILURE = 3;
		public const int MAPI_E_LOGON_FAILURE = 3;
		public const int MAPI_E_DISK_FULL = 4;
		public const int MAPI_E_INSUFFICIENT_MEMORY = 5;
		public const int MAPI_E_BLK_TOO_SMALL = 6;
		public const int MAPI_E_TOO_MANY_SESSIONS = 8;
		public const int MAPI_E_TOO_MANY_FILES = 9;
		public const int MAPI_E_TOO_MANY_RECIPIENTS = 10;
		public const int MAPI_E_ATTACHMENT_NOT_FOUND = 11;
		public const int MAPI_E_ATTACHMENT_OPEN_FAILURE = 12;
		public const int MAPI_E_ATTACHMENT_WRITE_FAILURE = 13;
		public const int MAPI_E_UNKNOWN_RECIPIENT = 14;
		public const int MAPI_E_BAD_RECIPTYPE = 15;
		public const int MAPI_E_NO_MESSAGES = 16;
		public const int MAPI_E_INVALID_MESSAGE = 17;
		public const int MAPI_E_TEXT_TOO_LARGE = 18;
		public const int MAPI_E_INVALID_SESSION = 19;
		public const int MAPI_E_TYPE_NOT_SUPPORTED = 20;
		public const int MAPI_E_AMBIGUOUS_RECIPIENT = 21;
		public const int MAPI_E_AMBIG_RECIP = 21;
		public const int MAPI_E_MESSAGE_IN_USE = 22;
		public const int MAPI_E_NETWORK_FAILURE = 23;
		public const int MAPI_E_INVALID_EDITFIELDS = 24;
		public const int MAPI_E_INVALID_RECIPS = 25;
		public const int MAPI_E_NOT_SUPPORTED = 26;
		
		//Recipient Class
		public const int MAPI_ORIG = 0;
		/// <summary>
		/// MAPI_ORIG is 0, so a zeroed recipient class reads as the originator.
		/// </summary>
		public const int MAPI_TO = 1;
		public const int MAPI_CC = 2;
		public const int MAPI_BCC = 3;

		//flags for SendMail()
		public const int MAPI_LOGON_UI = 0x01;
		/// <summary>
		/// These are separate bits, so they can be OR-ed, e.g. MAPI_LOGON_UI | MAPI_DIALOG gives 9.
		/// </summary>
		public const int MAPI_FORCE_DOWNLOAD = 0x1000;
		public const int MAPI_DIALOG = 8;

		public const string BLOB = "BLOB";
		public const string FTS = "FTS";

		/// <summary>
		/// Section names passed to the SystemUtil settings calls, as DISPLAY_SESSION is by the
		/// properties above; several contain spaces and GENERAL_SESSION is lower case, so use the
		/// strings exactly as written.
		/// </summary>
		public const string FAX_CONFIGURATION_SESSION = "Fax Configuration";
		public const string MAIL_CONFIGURATION_SESSION = "EMail Configuration";
		public const string PRINT_CONFIGURATION_SESSION = "Print Configuration";
		public const string DISPLAY_SESSION = "Display";
		public const string ANNOTATION_SESSION = "Annotations";
		public const string TETRA_SESSION = "Tetra";
		public const string PRINTING_SESSION = "Printing";
		public const string DEFAULT_FONT_SESSION = "DefaultFont";
		public const string SETTING_SESSION = "Settings";
		public const string GENERAL_SESSION = "general";
		public const string TEXT_VIEWER_SESSION = "TextViewer";

		/// <summary>
		/// Key names within those sections; COLOR_KEY and FONT_COLOR_KEY are both "Colour", and
		/// DISPLAY_KEY equals DISPLAY_SESSION, so one string can name both a key and a section.
		/// </summary>
		public const string GRAPHICAL_KEY = "Graphical";
		public const string CONTAINER_KEY = "Container";
		public const string COLOR_KEY = "Colour";
		public const string ENABLED_KEY = "Enabled";
		public const string MODE_KEY = "Mode";
		public const string LOOKUP_KEY = "Lookup";
		public const string TEXT_MODE_KEY = "TextMode";
		public const string IMAGE_MODE_KEY = "ImageMode";
		public const string INDICATE_KEY = "Indicate";
		public const string NOTE_HDR_KEY = "NoteHdr";
		public const string IMAGE_DEFAULT_PRINTER_KEY = "Image Default Printer";
		public const string TEXT_DEFAULT_PRINTER_KEY = "Text Default Printer";
		public const string PRINT_ANNOTATION_KEY = "PrintAnnotations";
		public const string AUTO_DISPLAY_VIEWER_KEY = "AutoDisplayViewer";
		public const string MAIL_TO_MULTI_PAGE_KEY = "MailToMultiPage";
		public const string PROCESSING_DURATION_KEY = "Processing Duration";
		public const string DISPLAY_KEY = "Display";
		public const string FONT_SIZE_KEY = "FontSize";
		public const string FONT_FACE_KEY = "TypeFace";
		public const string FONT_WEIGHT_KEY = "Weight";
		public const string FONT_ITALIC_KEY = "Italic";
		public const string FONT_UNDERLINE_KEY = "Underline";
		public const string FONT_COLOR_KEY = "Colour";
		public const string PERMIT_EXTENDED_RESULT_KEY = "PermitExtendedResult";
		public const string MAXIMUM_ROW_RETURN_KEY = "MaximumRows";
		public const string ARCHIVE_RETRIEVE_MAX_ROWS_KEY = "ArchiveRetrieveMaxRows";
		public const string USE_B_MAPI_KEY = "UseBMAPI";
		public const string FAX_EXECUTABLE_PATH_KEY = "Fax_executable_path";
		public const string TEXT_WORD_WRAP_KEY = "Wordwrap";
		public const string PRINTING_UNITS_KEY = "PrintingUnits";

		public const string QUERY_LAYOUT_MENU_ITEM = "mniQueryLayout";
		public const string OPTION_MENU_ITEM = "mniOption";
		public const string EXIT_MENU_ITEM = "mniExit";

		public const string UNKNOWN = "UNKNOWN";

		public const string ST_ANNOTATION = "_ANNOTATIONS";
		public const string ST_LINKS = "_LINKS";

		/// <summary>
		/// Extensions without a leading dot; GlobalUtil.GetBlobFileName appends its extension
		/// argument directly, so add the dot first, e.g. "." + FILE_TIF.
		/// </summary>
		public const string FILE_TXT = "txt";
		public const string FILE_PDF = "pdf";
		public const string FILE_HTML = "html";
		public const string FILE_XML = "xml";
		public const string FILE_JPG = "jpg";
		public const string FILE_TIF = "tif";

		public const string EXPORT = "Export";
		public const string DOC_DIR_STRUCT = "DocDirStruct";
		public const string DOCDIR_FIELDNAME = "DocDirFieldName";
		public const string DOCNAME_FIELDNAME = "DocNameFieldName";
		public const string TEXT_EXPORT_DELIMITER = "TextExportDelimiter";

		/// <summary>
		/// Character codes held as ints; cast to char to get the character, e.g.
		/// (char)ASCII_SEMICOLON is ';' and (char)ASCII_COMMA is ','.
		/// </summary>
		public const int ASCII_TAB = 9;
		public const int ASCII_SEMICOLON = 59;
		public const int ASCII_COMMA = 44;
		public const int ASCII_SPACE = 32;

		public const int SW_SHOW = 5;

		/// <summary>
		/// Builds a new en-GB CultureInfo on every get, so each caller receives its own instance;
		/// use it where parsing or formatting must follow day-before-month order whatever the
		/// machine's culture is.
		/// </summary>
		public static System.Globalization.CultureInfo UK_CULTURE
		{
			get
			{
				return new System.Globalization.CultureInfo("en-GB");
			}

		}
	}
}
