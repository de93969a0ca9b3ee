/*
 * Drives the uctlImageViewer control the way a page window does. Each test writes a TIFF with
 * LibTiff into a temp folder of its own, shows it with header and fit-page set, then renders the
 * control to a bitmap and samples colours at fractions of its size. The tests check page
 * selection, quarter-turn rotation, and that the file is let go after CloseImage. xUnit makes a
 * new instance for each test, so the folder made in the constructor is removed with its contents
 * in Dispose.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using BitMiracle.LibTiff.Classic;
using DbImageViewer;
using Xunit;

namespace Security.Tests.DbImageViewer
{
	public class ImageViewerTests : IDisposable
	{
		/// <summary>
		/// The GUID keeps the folders of separate instances from colliding.
		/// </summary>
		private readonly string dir = Path.Combine(Path.GetTempPath(), "DbImageViewerTests_" + Guid.NewGuid().ToString("N"));

		public ImageViewerTests()
		{
			Directory.CreateDirectory(dir);
		}

		public void Dispose()
		{
			Directory.Delete(dir, true);
		}

		// A TIFF (200 x 100 pages) whose pages are filled left half / right half with the given colours:
		// 8-bit RGB, or for a scanner's black and white pages 1-bit CCITT G4 (black, anything else white).
		private string MakeTiff(bool g4, params Color[][] pages)
		{
			// Every call writes the same name, so a second call within one test replaces the first
			// file.
			string file = Path.Combine(dir, "pg1.tif");
			using (Tiff tif = Tiff.Open(file, "w"))
			{
				for (int page = 0; page < pages.Length; page++)
				{
					// Each page's tags are set again because WriteDirectory closes the current
					// directory and starts a new one.
					tif.SetField(TiffTag.IMAGEWIDTH, 200);
					tif.SetField(TiffTag.IMAGELENGTH, 100);
					tif.SetField(TiffTag.ROWSPERSTRIP, 100);
					tif.SetField(TiffTag.PLANARCONFIG, PlanarConfig.CONTIG);
					tif.SetField(TiffTag.SUBFILETYPE, FileType.PAGE);
					// Takes the zero-based page index and the total page count.
					tif.SetField(TiffTag.PAGENUMBER, page, pages.Length);
					tif.SetField(TiffTag.BITSPERSAMPLE, g4 ? 1 : 8);
					tif.SetField(TiffTag.SAMPLESPERPIXEL, g4 ? 1 : 3);
					tif.SetField(TiffTag.PHOTOMETRIC, g4 ? Photometric.MINISWHITE : Photometric.RGB);
					tif.SetField(TiffTag.COMPRESSION, g4 ? Compression.CCITTFAX4 : Compression.NONE);
					// A row is 200 pixels: packed 1-bit needs 200 / 8 = 25 bytes, and RGB needs 3
					// bytes each, 600. In G4 with MINISWHITE a set bit is black; pixel x goes to
					// byte x / 8, bit 0x80 >> (x % 8), so x = 9 sets 0x40 in byte 1.
					byte[] row = new byte[g4 ? 25 : 600];
					for (int x = 0; x < 200; x++)
					{
						Color c = pages[page][x < 100 ? 0 : 1];
						if (!g4)
						{
							row[x * 3] = c.R; row[x * 3 + 1] = c.G; row[x * 3 + 2] = c.B;
						}
						else if (c.ToArgb() == Color.Black.ToArgb())
							row[x / 8] |= (byte)(0x80 >> (x % 8));
					}
					// The same row is written for all 100 scanlines, so each page is two vertical
					// halves.
					for (int y = 0; y < 100; y++)
						tif.WriteScanline(row, y);
					tif.WriteDirectory();
				}
			}
			return file;
		}

		// As frmViewBatch sets up a viewer and shows a page file in it.
		private static uctlImageViewer Show(string file)
		{
			uctlImageViewer viewer = new uctlImageViewer();
			viewer.Size = new Size(300, 300);
			viewer.DisplayHeader = true;
			viewer.FitPage = true;
			viewer.FileName = file;
			viewer.RefreshImage();
			return viewer;
		}

		private static Color Shown(uctlImageViewer viewer, double x, double y)
		{
			// Renders the whole control and samples at the given fractions; on the 300 x 300
			// control, (0.5, 0.5) is pixel (150, 150).
			using (Bitmap screen = new Bitmap(viewer.Width, viewer.Height))
			{
				viewer.DrawToBitmap(screen, new Rectangle(0, 0, viewer.Width, viewer.Height));
				return screen.GetPixel((int)(viewer.Width * x), (int)(viewer.Height * y));
			}
		}

		/// <summary>
		/// Each check accepts a band of values, not one exact colour.
		/// </summary>
		private static bool IsBlack(Color c) { return c.R < 60 && c.G < 60 && c.B < 60; }
		private static bool IsWhite(Color c) { return c.R > 250 && c.G > 250 && c.B > 250; }
		private static bool IsRed(Color c) { return c.R > 200 && c.G < 60 && c.B < 60; }
		private static bool IsBlue(Color c) { return c.B > 200 && c.R < 60 && c.G < 60; }

		[Fact]
		public void ATwoPageTiffCountsTwoPagesAndShowsTheSelectedOne()
		{
			string file = MakeTiff(true, new[] { Color.Black, Color.Black }, new[] { Color.White, Color.White });
			using (uctlImageViewer viewer = Show(file))
			{
				Assert.Equal(2, viewer.PagesCount);
				Assert.True(viewer.MultiPage);
				// The first page (black) is shown by default; choosing index 1 shows the white
				// second page.
				Assert.True(IsBlack(Shown(viewer, 0.5, 0.5)));

				viewer.PageIdx = 1;

				Assert.True(IsWhite(Shown(viewer, 0.5, 0.5)));
			}
		}

		[Fact]
		public void RotatingRightTurnsTheShownPage()
		{
			// Left half red, right half blue: a quarter turn right puts red on top, blue below.
			using (uctlImageViewer viewer = Show(MakeTiff(false, new[] { Color.Red, Color.Blue })))
			{
				viewer.Rotate(true);

				Assert.Equal(uctlImageViewer.RotationEnums.Right90, viewer.Rotation);
				// Right90 has the numeric value 1.
				Assert.Equal(1, (int)viewer.Rotation);
				Assert.True(IsRed(Shown(viewer, 0.5, 0.3)));
				Assert.True(IsBlue(Shown(viewer, 0.5, 0.8)));

				// Two left turns from Right90 land on Right270, which puts blue on top.
				viewer.Rotate(false);
				viewer.Rotate(false);

				Assert.Equal(uctlImageViewer.RotationEnums.Right270, viewer.Rotation);
				Assert.True(IsBlue(Shown(viewer, 0.5, 0.3)));
				Assert.True(IsRed(Shown(viewer, 0.5, 0.8)));
			}
		}

		[Fact]
		public void TheShownFileIsNotHeldOpenAndCanBeDeletedAfterCloseImage()
		{
			string file = MakeTiff(false, new[] { Color.Red, Color.Blue });
			using (uctlImageViewer viewer = Show(file))
			{
				// On Linux a file can be deleted while open, so look for an open handle too.
				if (Directory.Exists("/proc/self/fd"))
					Assert.DoesNotContain(file, new DirectoryInfo("/proc/self/fd").GetFiles().Select(f => ReadLink(f.FullName)));

				// After CloseImage the test expects the file to be deletable, the name empty and
				// the page count zero.
				viewer.CloseImage();
				File.Delete(file);

				Assert.False(File.Exists(file));
				Assert.Equal("", viewer.FileName);
				Assert.Equal(0, viewer.PagesCount);
			}
		}

		[System.Runtime.InteropServices.DllImport("libc", EntryPoint = "readlink", SetLastError = true)]
		private static extern int readlink(string path, byte[] buf, int size);

		private static string ReadLink(string path)
		{
			// readlink writes no terminating zero and returns the byte count, or -1 on failure,
			// which yields an empty string.
			byte[] buf = new byte[4096];
			int n = readlink(path, buf, buf.Length);
			return n > 0 ? System.Text.Encoding.UTF8.GetString(buf, 0, n) : "";
		}
	}
}
