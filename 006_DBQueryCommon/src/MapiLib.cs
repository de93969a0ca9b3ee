/*
 * Declares the native mail entry points for sending, finding, reading and deleting messages:
 * Simple MAPI functions from mapi32.dll, plus MailSend from dbmapi.dll. The session-based calls
 * need MAPILogon first. Its out session handle is then passed to MAPIFindNext, BMAPIReadMail and
 * MAPIDeleteMail, and MAPILogoff ends that same handle. MAPISendDocuments and MailSend take no
 * session.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Text;
using COA;

namespace DBQuery.Common
{
	/// <summary>
	/// The MapiLib defines the API we need to import from MAPI and from the mail helper library.
	/// </summary>
	public static class MapiLib 
	{
		#region Dlls

		private const string MAPI32_DLL = "mapi32.dll";
		private const string MAPI_DLL = "dbmapi.dll";

		[DllImport(MAPI32_DLL, EntryPoint = "MAPILogon")]
		public static extern int MAPILogon(int uiParam, int user, int password, int flags , 
			int reserved , out int session); 

		[DllImport(MAPI32_DLL, EntryPoint = "MAPILogoff")]
		public static extern int MAPILogoff(int session , int uiParam , int flags , int reserved);


		[DllImport(MAPI32_DLL, EntryPoint = "BMAPIReadMail")]
		public static extern int BMAPIReadMail(int message , int recipients , int files , int session , 
			int uiParam , string messageId , int flag , int reserved);


		/// <summary>
		/// The found message identifier is written into messageId, so the caller must give it
		/// enough capacity first. Passing the previous identifier back as seedMessageId steps
		/// through the messages one at a time.
		/// </summary>
		[DllImport(MAPI32_DLL, EntryPoint = "MAPIFindNext")]
		public static extern int MAPIFindNext(int session, int uiParam, string messageType, 
			string seedMessageId, int flag, int reserved, StringBuilder messageId);

		[DllImport(MAPI32_DLL, EntryPoint = "MAPISendDocuments")]
		public static extern int MAPISendDocuments(int uiParam , string delimiter , string filePaths , 
			string fileName , int reserved);

		[DllImport(MAPI32_DLL, EntryPoint = "MAPIDeleteMail")]
		public static extern int MAPIDeleteMail(int session , int uiParam , string messageId , int flags , int reserved);


		[DllImport(MAPI32_DLL, EntryPoint = "MAPISendMail")]
		public static extern int MAPISendMail(IntPtr session , IntPtr uiParam , MapiMessage message , int flags , int reserved);

		[DllImport(MAPI_DLL, EntryPoint = "MailSend")]
		public static extern int MailSend(string name , string address , string subject , 
			string message , string files , int numFile);

		#endregion
	}
}
