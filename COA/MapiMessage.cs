using System;
using System.Runtime.InteropServices;

namespace COA
{
	/// <summary>
	/// The Simple MAPI message that MAPISendMail takes, field for field in the Win32 order. It is a
	/// class, so passing it by value hands the native call a pointer to this layout, as the call
	/// expects. Originator, recipients and files point to native MapiRecipDesc and MapiFileDesc
	/// arrays.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	public class MapiMessage
	{
		public int reserved;
		public string subject;
		public string noteText;
		public string messageType;
		public string dateReceived;
		public string conversationID;
		public int flags;
		public IntPtr originator;
		public int recipCount;
		public IntPtr recips;
		public int fileCount;
		public IntPtr files;
	}
}
