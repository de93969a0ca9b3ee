using System;
using System.IO;

namespace DBQuery.Common
{
	/// <summary>
	/// The image-help library call used by the data layer, done with managed file calls so it runs
	/// on any platform.
	/// </summary>
	public static class ImageHelperLib
	{
		/// <summary>
		/// Creates every folder of dirPath up to its last separator; text after that separator is a
		/// file name and is not created, so a folder path must end in a separator. Returns 1 on
		/// success and 0 when a folder cannot be created.
		/// </summary>
		public static int MakeSureDirectoryPathExists(string dirPath)
		{
			try
			{
				string folder = dirPath.Substring(0, dirPath.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
				if (folder.Length > 0)
					Directory.CreateDirectory(folder);
				return 1;
			}
			catch (Exception)
			{
				return 0;
			}
		}
	}
}
