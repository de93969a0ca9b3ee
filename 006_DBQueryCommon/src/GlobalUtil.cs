/*
 * Static helpers for local cache folders, file names and small lookups. AllocateTemporaryDirectory
 * builds the cache root from the temp path plus ConstantData.ApplicationName and creates it when
 * absent. GetLocalBlobCacheDir and GetLocalExportCacheDir call it each time and create subfolders
 * beneath it; the blob folder is split into nested two-character levels by ConvertToFilePath.
 * GetBlobFileName then picks a name not yet taken in such a folder, and the remaining helpers
 * stand alone.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Microsoft.Win32;
using DBQuery.BusinessEntity;

namespace DBQuery.Common
{
	public static class GlobalUtil
	{
		public const Int32 DOCUMENT_BUFFER = 1000;

		public const double WORD_WRAP_WARNING_SIZE = 1000000;

		/// <summary>
		/// The port switch is -o; -p is the password switch.
		/// </summary>
		public const string CMD_SERVER_NAME_SWITCH = "-s";
		public const string CMD_SERVER_PORT_SWITCH = "-o";
		public const string CMD_SERVER_USERNAME_SWITCH = "-u";
		public const string CMD_SERVER_USER_PW_SWITCH = "-p";
		/// <summary>
		/// AllocateTemporaryDirectory names the cache folder from ConstantData.ApplicationName, not
		/// from this constant.
		/// </summary>
		public const string APPLICATION_NAME = "DBArchive";

		public static int GetTempPath(int bufferLen, StringBuilder buffer)
		{
			Int32	ret = 0;

			try
			{
				ret = Win32Lib.GetTempPath(bufferLen, buffer);
			}
			catch (Exception ex)
			{
				throw ex;
			}

			return ret;
		}

		public static string AllocateTemporaryDirectory()
		{
			StringBuilder	lpBuffer = new StringBuilder(256);
			String fullPath = string.Empty;

			String sWindowsTemporaryDirectory = String.Empty;
			String sDatabaseComplianceDirectory = String.Empty;
			Int32 nResult = 0;

			// The returned count is taken as the length to cut from the buffer; on 0 the temp part
			// stays empty and the folder becomes ApplicationName relative to the current
			// directory.
			nResult = GetTempPath(256, lpBuffer);

			if (nResult != 0)
				sWindowsTemporaryDirectory = lpBuffer.ToString().Substring(0, nResult);

			// No separator is inserted here, so the temp path must already end with one.
			sDatabaseComplianceDirectory = sWindowsTemporaryDirectory + ConstantData.ApplicationName;

			try
			{
				if (!Directory.Exists(sDatabaseComplianceDirectory))
					Directory.CreateDirectory(sDatabaseComplianceDirectory);
			}
			catch (Exception ex)
			{
				throw ex;
			}

			return sDatabaseComplianceDirectory;
		}

		/// <summary>
		/// Walks the text two characters at a time and starts a new folder level before every pair
		/// after the first, so blob handle 12345 becomes 12\34\5. Letters, digits, space, double
		/// quote, colon, dot and backslash pass through; any other character becomes an underscore,
		/// e.g. -12 gives _1\2. A final space standing alone becomes two underscores ("ab " gives
		/// ab\__), while a final space paired with the character before it is kept.
		/// </summary>
		public static string ConvertToFilePath(string text)
		{
			int textPos=0;
			string retText=string.Empty;

			#region processing contents of text
			for (int pos = 0; pos < text.Length; pos++)
			{
				if (( pos+1 ) % 2 == 1)
				{
					textPos = text[pos];
					if (pos > 1)
						retText = retText + "\\";

					if (( textPos  == 32 ) && ( pos == text.Length - 1 || text.Substring(pos + 1,1) == string.Empty ))
						retText = retText + "__";
					else 
					{
						if ((( textPos >= Asc("A") && textPos <= Asc("Z") ) || ( textPos >= Asc("a") && textPos <= Asc("z") )
							|| ( textPos >= Asc("0") && textPos <= Asc("9") ) || textPos == 32  || textPos  == 34  || textPos  == Asc(":")
							|| textPos == Asc(".")  || textPos == Asc("\\")))
							retText = retText + Chr(textPos);
						else
							retText = retText + "_";
						if (pos < (text.Length - 1))
							{
								textPos = text[pos + 1];
								if ((( textPos >= Asc("A") && textPos <= Asc("Z") ) || ( textPos >= Asc("a") && textPos <= Asc("z") )
									|| ( textPos >= Asc("0") && textPos <= Asc("9") ) || textPos == 32  || textPos  == 34 
									|| textPos == Asc(":")  || textPos == Asc(".")  || textPos == Asc("\\")))
									retText = retText + Chr(textPos);
								else
									retText = retText + "_";
							}
					}
				}
			}
			#endregion

			return retText;
		}

		/// <summary>
		/// Only backslashes split, and one at index 0 doesn't count, so "\x" comes back unchanged;
		/// "C:\dir\f.txt" gives "f.txt".
		/// </summary>
		public static string GetFileName(string fullName)
		{
			if (fullName.LastIndexOf("\\") > 0)
				 return fullName.Substring(fullName.LastIndexOf("\\") + 1);
			else
				return fullName;
		}

		/// <summary>
		/// "C:\dir\f.txt" gives "C:\dir" with no trailing backslash; a name with no backslash after
		/// index 0 gives an empty string.
		/// </summary>
		public static string GetFilePath(string fullName)
		{
			if (fullName.LastIndexOf("\\") > 0)
				return fullName.Substring(0,fullName.LastIndexOf("\\"));
			else
				return string.Empty;
		}

		public static string GetLocalBlobCacheDir(int blobHandle)
		{
			string retPath = string.Empty;

			retPath = AllocateTemporaryDirectory() + "\\" + ConvertToFilePath((blobHandle).ToString());

			// CreateDirectory also makes every missing parent, so the nested levels from
			// ConvertToFilePath appear in one call.
			if (!Directory.Exists(retPath))
				Directory.CreateDirectory(retPath);

			return retPath;
		}

		public static string GetLocalExportCacheDir()
		{
			string destFile = string.Empty;
			string newPath = string.Empty;

			// Unlike the other cache paths this one ends with a backslash, so file names can be
			// appended directly.
			newPath = AllocateTemporaryDirectory() + "\\Export\\";

			if (!Directory.Exists(newPath))
				Directory.CreateDirectory(newPath);

			return newPath;
		}

		/// <summary>
		/// Deletes only files matching ema*.* directly inside the given folder and throws when none
		/// match; Directory.GetFiles throws too if the folder is missing.
		/// </summary>
		public static void DeleteFile(string filePath)
		{
			string[] files = Directory.GetFiles(filePath, "ema*.*");
			if (files.Length > 0)
				foreach (string file in files)
					File.Delete(file);
			else
				throw new Exception("File is not exist");
		}

		// Standard Visual Basic functions
		public static int Asc(string c)
		{
			// Throws IndexOutOfRangeException on an empty string.
			return c[0];
		}

		public static string Chr(int code)
		{
			// Convert.ToChar throws OverflowException for codes outside 0 to 65535.
			return Convert.ToChar(code).ToString();
		}
		
		/// <summary>
		/// Linear scan returning the first item whose name equals the argument under case-sensitive
		/// == comparison, or null when nothing matches; the two methods after it work the same way,
		/// so callers must check for null.
		/// </summary>
		public static Field FindFieldFromDocumentType(DocumentType docType, string fieldName)
		{
			foreach(Field field in docType.Fields)
			{
				if (field.FieldName == fieldName)
					return field;
			}
			return null;
		}

		public static FieldValue GetFieldValueFromDocument(Document document, string fieldName)
		{
			foreach(FieldValue fieldValue in document.FieldValues)
			{
				if (fieldValue.FieldName == fieldName)
					return fieldValue;
			}
			return null;
		}

		public static DocumentType GetDocumentType(List<DocumentType> docTypes, string name)
		{
			foreach(DocumentType type in docTypes)
			{
				if (type.DocumentTypeName == name)
					return type;
			}
			return null;
		}

		public static int GetIndex(List<Int32> array, int value)
		{
			foreach (int arrItem in array)
			{
				if (arrItem.Equals(value))
					return (arrItem);
			}

			return -1;
		}

		/// <summary>
		/// Copies the string up to its end or up to the first NUL character, whichever comes first.
		/// </summary>
		public static string ExtractFileName(string enterString)
		{
			string retString = string.Empty;
			string curChar = string.Empty;
			for (Int32 i = 0; i < enterString.Length; i++)
			{
				curChar = enterString.Substring(i, 1);
				if (curChar == Convert.ToChar(0).ToString())
					return retString;
				else
					retString = retString + curChar;
			}
			return retString;
		}

		public static String GetShortPathName(String longPath, StringBuilder shortPath)
		{
			// The length passed is 256 whatever the builder's capacity, so supply a StringBuilder
			// of at least 256; whatever the builder holds after the call is returned as is.
			UInt32 dwBufferLength = 256;
			Win32Lib.GetShortPathName(longPath, shortPath, dwBufferLength);
			return shortPath.ToString();
		}

		public static String StripFromRight(String name, String delim)
		{
			// Returns the text after the last occurrence of delim, skipping one character, e.g.
			// "a.b.txt" with "." gives "txt"; with no match LastIndexOf is -1 and the whole name
			// comes back.
			return name.Substring(name.LastIndexOf(delim) + 1, name.Length - name.LastIndexOf(delim) - 1);
		}

		public static void ConvertTextToBitmap(String text, String fileName)
		{
			Color fgColor = Color.Black;
			Color bgColor = Color.White;

			Font aFont = new Font("Arial",9);

			PointF pointF = new PointF(5,5);
			Bitmap bitmap = new Bitmap(800, 300);
			Graphics gr = Graphics.FromImage(bitmap);

			SolidBrush bgBrush = new SolidBrush(bgColor);
			SolidBrush fgBrush = new SolidBrush(fgColor);

			// Only the top-left 100 by 100 area is filled white; the rest of the 800 by 300 bitmap
			// keeps its initial pixels.
			gr.FillRectangle(bgBrush, 0, 0, 100, 100);
			gr.DrawString(text, aFont, fgBrush, pointF);

			
			bitmap.Save(fileName);
		}

		public static Bitmap CreateGraphic(String text, Int32 width, Int32 height)
		{
			Color fgColor = Color.Black;
			Color bgColor = Color.White;

			Font aFont = new Font("Arial",9);

			PointF pointF = new PointF(5,5);
			Bitmap bitmap = new Bitmap(width, height);
			Graphics gr = Graphics.FromImage(bitmap);

			SolidBrush bgBrush = new SolidBrush(bgColor);
			SolidBrush fgBrush = new SolidBrush(fgColor);

			// Only a 200 by 100 area is filled white, whatever width and height are.
			gr.FillRectangle(bgBrush, 0, 0, 200, 100);
			gr.DrawString(text, aFont, fgBrush, pointF);

			// The caller owns the returned bitmap and is responsible for disposing it.
			return bitmap;
		}

		/// <summary>
		/// All three parts are joined directly, so folder must end with a separator and extention
		/// must include its dot. For "C:\t\", 42, ".tif" it tries C:\t\42.tif, then C:\t\42(1).tif,
		/// C:\t\42(2).tif and so on until a name does not exist. The name is only checked, not
		/// created.
		/// </summary>
		public static string GetBlobFileName(string folder, Int32 blob, string extention)
		{
			String retName = string.Empty;
			Int32 counter = 0;
			while (true)
			{
				if (counter == 0)
					retName = folder + blob + extention;
				else
					retName = folder + blob + "(" + counter.ToString() + ")" + extention;

				if (!File.Exists(retName))
					break;
				else
					counter++;				
			}

			return retName;
		}
	}
}
