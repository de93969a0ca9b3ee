/*
 * Collects P/Invoke declarations for user32, gdi32, kernel32, advapi32 and shell32, most of them
 * passing handles as int, plus one managed GetTempPath. The caller owns every handle a create call
 * returns: DCs go back through DeleteDC, pens and fonts through DeleteObject, and registry keys
 * through RegCloseKey. Window subclassing pairs SetWindowLong with GWL_WNDPROC and CallWindowProc,
 * and printing runs StartPage, the drawing, EndPage, then EndDoc.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Text;

namespace DBQuery.Common
{
	/// <summary>
	/// Contains eveything to initialize the Win32 functions for our use.
	/// </summary>
	public static class Win32Lib
	{
		#region Dlls

		#region constants

		/// <summary>
		/// These library names are shared by the DllImport attributes below, so renaming one
		/// retargets every import that uses it.
		/// </summary>
		private const string USER_32_DLL = "user32.dll";
		private const string GDI_32_DLL = "gdi32.dll";
		private const string KERNEL_32_DLL = "kernel32.dll";
		private const string ADVAPI_32_DLL = "advapi32.dll";
		private const string COMDLG_32_DLL = "comdlg32.dll";

		/// <summary>
		/// 32768 is the Win32 WM_APP base, and private message numbers are formed by adding to it.
		/// </summary>
		public const int WM_APP_DEC = 32768;
		/// <summary>
		/// Passing this index to SetWindowLong replaces a window's procedure; the returned previous
		/// procedure must be kept and forwarded to CallWindowProc.
		/// </summary>
		public const int GWL_WNDPROC = (-(4));

		#endregion

		#region user32

		/// <summary>
		/// Two declarations share SendMessageA, and the distinct names let callers choose the
		/// integer-parameter form or the object form.
		/// </summary>
		[DllImport(USER_32_DLL, EntryPoint = "SendMessageA", CallingConvention = CallingConvention.StdCall)]
		public static extern int SendMessageDbQ(int hWndg, int wMsg, int wParam, int lParam);

		/// <summary>
		/// Sends synchronously and returns the target window's result, while PostMessage below only
		/// queues the message.
		/// </summary>
		[DllImport(USER_32_DLL, EntryPoint = "SendMessageA", CallingConvention = CallingConvention.StdCall)]
		public static extern int SendMessage(int hWndg, int wMsg, int wParam, object lParam);

		[DllImport(USER_32_DLL, EntryPoint = "PostMessageA")]
		public static extern int PostMessage(int hWnd, int wMsg, int wParam, int lParam);

		/// <summary>
		/// lpRect is passed by ref because some format flags write the measured rectangle back into
		/// it.
		/// </summary>
		[DllImport(USER_32_DLL, EntryPoint = "DrawTextA")]
		public static extern int DrawText(int hdc, string lpStr, int nCount, ref Rect lpRect, int wFormat);

		[DllImport(USER_32_DLL, EntryPoint = "CallWindowProcA")]
		public static extern IntPtr CallWindowProc(Int32 lpPrevWndFunc, IntPtr hWnd, Int32 msg, IntPtr wParam, IntPtr lParam);

		[DllImport(USER_32_DLL, EntryPoint = "SetWindowLong")]
		public static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

		#endregion user32

		#region gdi32

		[DllImport(GDI_32_DLL, EntryPoint = "CreateDCA")]
		public static extern int CreateDC(string lpszDriver, string lpszDevice, int lpszOutput, object lpInitData);

		[DllImport(GDI_32_DLL, EntryPoint = "DeleteDC")]
		public static extern int DeleteDC(int hdc);

		/// <summary>
		/// Each pen created here must be selected out of any DC and then released with
		/// DeleteObject.
		/// </summary>
		[DllImport(GDI_32_DLL, EntryPoint = "CreatePen")]
		public static extern int CreatePen(int nPenStyle, int nWidth, int crColor);

		[DllImport(GDI_32_DLL, EntryPoint = "Rectangle")]
		public static extern int Rectangle(int hdc, int X1, int Y1, int X2, int Y2);

		[DllImport(GDI_32_DLL, EntryPoint = "DeleteObject")]
		public static extern int DeleteObject(int hObject);

		/// <summary>
		/// Gives a memory DC, used as the hSrcDC source for BitBlt or StretchBlt.
		/// </summary>
		[DllImport(GDI_32_DLL, EntryPoint = "CreateCompatibleDC")]
		public static extern int CreateCompatibleDC(int hdc);

		[DllImport(GDI_32_DLL, EntryPoint = "StartPage")]
		public static extern int StartPage(int hdc);

		[DllImport(GDI_32_DLL, EntryPoint = "EndPage")]
		public static extern int EndPage(int hdc);

		[DllImport(GDI_32_DLL, EntryPoint = "EndDoc")]
		public static extern int EndDoc(int hdc);

		/// <summary>
		/// Unlike BitBlt, this scales the source rectangle to the destination size; dwRop selects
		/// the raster operation.
		/// </summary>
		[DllImport(GDI_32_DLL, EntryPoint = "StretchBlt")]
		public static extern int StretchBlt(int hdc, int X, int Y, int nWidth, int nHeight, int hSrcDC, int xSrc, int ySrc,
												int nSrcWidth, int nSrcHeight, int dwRop);

		[DllImport(GDI_32_DLL, EntryPoint = "GetDeviceCaps")]
		public static extern int GetDeviceCaps(int hdc, int nIndex);

		[DllImport(GDI_32_DLL, EntryPoint = "GetObjectA")]
		public static extern int GetObject(int hObject, int nCount, object lpObject);

		/// <summary>
		/// Returns the previously selected object, which should be selected back before the new one
		/// is deleted.
		/// </summary>
		[DllImport(GDI_32_DLL, EntryPoint = "SelectObject")]
		public static extern int SelectObject(int hdc, int hObject);

		[DllImport(GDI_32_DLL, EntryPoint = "BitBlt")]
		public static extern int BitBlt(int hDestDC, int X, int Y, int nWidth, int nHeight,
											int hSrcDC, int xSrc, int ySrc, int dwRop);

		[DllImport(GDI_32_DLL, EntryPoint = "SetTextColor")]
		public static extern int SetTextColor(int hdc, int crColor);

		/// <summary>
		/// The parameters follow the native CreateFontA order, ending with the face name string.
		/// </summary>
		[DllImport(GDI_32_DLL, EntryPoint = "CreateFontA")]
		public static extern int CreateFont(int h, int w, int e, int o, int w1,
				int i, int u, int s, int C, int op, int cp, int q, int paf, string f);

		[DllImport(GDI_32_DLL, EntryPoint = "GetTextMetricsA")]
		public static extern int GetTextMetrics(int hdc, TextMetric lpMetrics);

		/// <summary>
		/// Fills lpSize with the width and height of the first cbString characters of lpsz.
		/// </summary>
		[DllImport(GDI_32_DLL, EntryPoint = "GetTextExtentPoint32A")]
		public static extern int GetTextExtentPoint32(int hdc, string lpsz, int cbString, ref TSize lpSize);

		#endregion gdi32

		#region kernel32

		[DllImport(KERNEL_32_DLL, EntryPoint = "CreateDirectoryA")]
		public static extern int CreateDirectory(string lpPathName, int lpSecurityAttributes);

		public static int GetTempPath(int nBufferLength, StringBuilder lpBuffer)
		{
			// Managed form of kernel32's GetTempPathA, so the temp folder helpers also run where
			// kernel32 is absent.
			string tempPath = System.IO.Path.GetTempPath();
			// This keeps the native contract: when the path plus its terminator does not fit, the
			// required size is returned and lpBuffer is left unchanged. With a path of 8
			// characters and nBufferLength 8, the result is 9. With nBufferLength 260, the path is
			// copied and 8 is returned.
			if (tempPath.Length >= nBufferLength) return tempPath.Length + 1;
			lpBuffer.Length = 0;
			lpBuffer.Append(tempPath);
			return tempPath.Length;
		}

		/// <summary>
		/// With wUnique 0 the function also creates the empty file, so the caller removes it later.
		/// </summary>
		[DllImport(KERNEL_32_DLL, EntryPoint = "GetTempFileNameA")]
		public static extern int GetTempFileName(string lpszPath, string lpPrefixString, int wUnique, StringBuilder lpTempFileName);

		[DllImport(KERNEL_32_DLL, EntryPoint = "RemoveDirectoryA")]
		public static extern int RemoveDirectory(string lpPathName);

		/// <summary>
		/// Returns 0 on failure, with the error read through Marshal.GetLastWin32Error. When the
		/// buffer is too small, it returns the needed size.
		/// </summary>
		[DllImport(KERNEL_32_DLL, SetLastError = true, CharSet = CharSet.Auto, EntryPoint = "GetShortPathName")]
		public static extern uint GetShortPathName([MarshalAs(UnmanagedType.LPTStr)] string lpszLongPath,
													[MarshalAs(UnmanagedType.LPTStr)] StringBuilder lpszShortPath, uint cchBuffer);

		#endregion kernel32

		#region advapi32

		/// <summary>
		/// phkResult receives the opened key, which must later be released with RegCloseKey.
		/// </summary>
		[DllImport(ADVAPI_32_DLL, EntryPoint = "RegCreateKeyExA")]
		public static extern int RegCreateKeyEx(int hKey, string lpSubKey, int Reserved, ref int lpClass, int dwOptions,
												   int samDesired, ref int lpSecurityAttributes, ref int phkResult, ref int lpdwDisposition);

		/// <summary>
		/// lpcbData is in/out: the buffer size in bytes on entry, and the bytes written on return.
		/// </summary>
		[DllImport(ADVAPI_32_DLL, EntryPoint = "RegQueryValueExA")]
		public static extern int RegQueryValueEx(int hKey, string lpValueName, int lpReserved, int lpType, StringBuilder lpData,
													ref int lpcbData);

		[DllImport(ADVAPI_32_DLL, EntryPoint = "RegSetValueExA")]
		public static extern int RegSetValueEx(int hKey, string lpValueName, int Reserved, int dwType,
														object lpData, int cbData);

		[DllImport(ADVAPI_32_DLL, EntryPoint = "RegCloseKey")]
		public static extern int RegCloseKey(int hKey);

		/// <summary>
		/// nSize is in/out, holding the buffer capacity on entry and the character count written on
		/// return.
		/// </summary>
		[DllImport(ADVAPI_32_DLL, EntryPoint = "GetUserNameA")]
		public static extern int GetUserName(StringBuilder lpBuffer, ref int nSize);

		#endregion advapi32

		#region shell32

		/// <summary>
		/// The return value is greater than 32 on success.
		/// </summary>
		[DllImport("shell32.dll", EntryPoint = "ShellExecuteA")]
		public static extern int ShellExecute(int dw, string type, string file, int para, string directory, int showCmd);

		#endregion

		#endregion Dll's
	}
}
