using System;
using System.Drawing;
using System.IO;
using DBQuery.Common;
using Xunit;

namespace Security.Tests.DBQueryCommon
{
	/// <summary>
	/// ConstantData.ApplicationName and the settings store are process-wide, so the tests that set
	/// them run one at a time.
	/// </summary>
	[CollectionDefinition("DBQuery statics", DisableParallelization = true)]
	public class DBQueryStaticsCollection { }

	[Collection("DBQuery statics")]
	public class GlobalUtilTests
	{
		[Fact]
		public void FileNameAndPathSplitAtTheLastBackslash()
		{
			Assert.Equal("front.tif", GlobalUtil.GetFileName(@"C:\Scans\Batch1\front.tif"));
			Assert.Equal(@"C:\Scans\Batch1", GlobalUtil.GetFilePath(@"C:\Scans\Batch1\front.tif"));
			// With no backslash, or one only at index 0, the name is the whole text and there is no path.
			Assert.Equal("front.tif", GlobalUtil.GetFileName("front.tif"));
			Assert.Equal(@"\front.tif", GlobalUtil.GetFileName(@"\front.tif"));
			Assert.Equal(string.Empty, GlobalUtil.GetFilePath(@"\front.tif"));
		}

		[Fact]
		public void TempBlobCacheAndExportFoldersAreMadeUnderTheApplicationTempFolder()
		{
			string previousName = ConstantData.ApplicationName;
			ConstantData.ApplicationName = "DBQueryTests-" + Guid.NewGuid().ToString("N");
			string tempDir = Path.GetTempPath() + ConstantData.ApplicationName;
			string blobDir = tempDir + @"\12\34\5";
			string exportDir = tempDir + @"\Export\";
			try
			{
				Assert.Equal(tempDir, GlobalUtil.AllocateTemporaryDirectory());
				Assert.True(Directory.Exists(tempDir));

				// The blob handle is cut into two-digit folders.
				Assert.Equal(blobDir, GlobalUtil.GetLocalBlobCacheDir(12345));
				Assert.True(Directory.Exists(blobDir));

				Assert.Equal(exportDir, GlobalUtil.GetLocalExportCacheDir());
				Assert.True(Directory.Exists(exportDir));

				// A blob file name already taken gets a counter.
				Assert.Equal(exportDir + "42.tif", GlobalUtil.GetBlobFileName(exportDir, 42, ".tif"));
				File.WriteAllText(exportDir + "42.tif", "page");
				Assert.Equal(exportDir + "42(1).tif", GlobalUtil.GetBlobFileName(exportDir, 42, ".tif"));
			}
			finally
			{
				ConstantData.ApplicationName = previousName;
				File.Delete(exportDir + "42.tif");
				foreach (string dir in new[] { blobDir, exportDir, tempDir })
					if (Directory.Exists(dir)) Directory.Delete(dir, true);
			}
		}

		[Fact]
		public void TextIsDrawnInBlackOnTheWhiteCornerOfTheBitmap()
		{
			string fileName = Path.Combine(Path.GetTempPath(), "DBQueryTests-" + Guid.NewGuid().ToString("N") + ".png");
			try
			{
				GlobalUtil.ConvertTextToBitmap("WWW", fileName);
				using (Bitmap bitmap = new Bitmap(fileName))
				{
					Assert.Equal(new Size(800, 300), bitmap.Size);
					Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(99, 99).ToArgb());
					bool inked = false;
					for (int x = 5; x < 60; x++)
						for (int y = 5; y < 25; y++)
							inked |= bitmap.GetPixel(x, y).R < 100;
					Assert.True(inked);
				}
			}
			finally
			{
				File.Delete(fileName);
			}
		}
	}
}
