using System;
using System.IO;
using System.Reflection;
using DbScanner.BusinessEntities;
using DbScanner.Helpers;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Security.Tests.DbAcquire;
using Security.Tests.Scanning;
using Xunit;

namespace Security.Tests.Scanner
{
	/// <summary>
	/// A batch's images encrypted and decrypted with a pass phrase, as Secure Batch and Unsecure Batch do once the pass
	/// phrase is entered.
	/// </summary>
	[Collection("DbScanner statics")]
	public class EncryptionTests : IDisposable
	{
		private readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "DbScannerRC5_" + Guid.NewGuid().ToString("N"))).FullName;

		public void Dispose()
		{
			Directory.Delete(dir, true);
		}

		private static bool Call(string method, Batch batch, string passPhrase, ref string errMsg)
		{
			object[] args = { batch, passPhrase, errMsg };
			bool done = (bool)typeof(DbScannerHelper).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);
			errMsg = (string)args[2];
			return done;
		}

		[Fact]
		public void EncryptedImagesComeBackOnlyWithTheSamePassPhrase()
		{
			Batch batch = new Batch { Path = dir, Name = "B1" };
			Document document = new Document(batch) { ScanImage = new ScanImage { FrontFileName = "D1F.tif", BackFileName = "D1B.tif" } };
			document.Pages.Add(new Page(document) { ScanImage = new ScanImage { FrontFileName = "P1F.tif" } });
			batch.Documents.Add(document);
			byte[] front = new byte[1000], back = new byte[] { 1, 2, 3 }, page = new byte[0];
			new Random(5).NextBytes(front);
			File.WriteAllBytes(Path.Combine(dir, "D1F.tif"), front);
			File.WriteAllBytes(Path.Combine(dir, "D1B.tif"), back);
			File.WriteAllBytes(Path.Combine(dir, "P1F.tif"), page);
			string err = "";

			Assert.True(Call("EncryptBatch", batch, "open sesame", ref err), err);
			Assert.True(File.Exists(Path.Combine(dir, "B1.rc5")));
			Assert.False(File.Exists(Path.Combine(dir, "D1F.tif")));
			Assert.NotEqual(front, File.ReadAllBytes(Path.Combine(dir, "~D1F.tif")));

			// A wrong pass phrase fails on the batch's test pattern and leaves every image encrypted.
			Assert.False(Call("DecryptBatch", batch, "open sesamE", ref err));
			Assert.NotEmpty(err);
			Assert.True(File.Exists(Path.Combine(dir, "~D1F.tif")));
			Assert.False(File.Exists(Path.Combine(dir, "D1F.tif")));

			err = "";
			Assert.True(Call("DecryptBatch", batch, "open sesame", ref err), err);
			Assert.Equal(front, File.ReadAllBytes(Path.Combine(dir, "D1F.tif")));
			Assert.Equal(back, File.ReadAllBytes(Path.Combine(dir, "D1B.tif")));
			Assert.Equal(page, File.ReadAllBytes(Path.Combine(dir, "P1F.tif")));
			Assert.Empty(Directory.GetFiles(dir, "~*"));
		}

		/// <summary>
		/// The main window's Secure Batches command (its File menu item is hidden at start-up) with the pass phrase
		/// ticked for all: each scanned batch but the open one is encrypted, and none is left locked.
		/// </summary>
		[Fact]
		public void SecureBatchesWithOnePassPhraseForAllEncryptsEachBatchAndLeavesNoLock()
		{
			using (MainWindow window = new MainWindow("Kofax", Scanning.ScanTests.Barcodes()))
			{
				MainWindow.Feed(window.Paper, "ZZ FIRST", "P1", "ZZ SECOND", "P2", "ZZ THIRD", "P3");
				AcquireUi.Run(() => { window.Start(); window.Exec("tbiScanImage"); window.Exec("mniSecureBatches"); window.Form.Close(); },
					AcquireUi.On("frmEncrypt", f =>
					{
						MainWindow.Field<UltraTextEditor>(f, "txtPassphrase").Text = MainWindow.Field<UltraTextEditor>(f, "txtReenterphrase").Text = "open sesame";
						MainWindow.Field<UltraCheckEditor>(f, "chkUseForAll").Checked = true;
						MainWindow.Field<UltraButton>(f, "btnSecure").PerformClick();
					}));

				Assert.True(File.Exists(Path.Combine(window.Batches, "FIRST", "FIRST.rc5")));
				Assert.True(File.Exists(Path.Combine(window.Batches, "SECOND", "SECOND.rc5")));
				Assert.False(File.Exists(Path.Combine(window.Batches, "THIRD", "THIRD.rc5")));
				Assert.Empty(Directory.GetFiles(window.Batches, "*.lck"));
			}
		}
	}
}
