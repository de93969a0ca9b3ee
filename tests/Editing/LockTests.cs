using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using DbScanner.BusinessEntities;
using DbScanner.Helpers;
using Infragistics.Win.UltraWinToolbars;
using Xunit;
using static Security.Tests.Editing.MainWindow;

namespace Security.Tests.Editing
{
	/// <summary>
	/// Batch locks (a "user,machine,process,use" file &lt;batch&gt;.lck in the scanning folder) and securing a batch with a
	/// pass phrase, from the main window's commands.
	/// </summary>
	[Collection("DbScanner statics")]
	public class LockTests
	{
		private static readonly string Me = User + "," + Environment.MachineName + "," + Process.GetCurrentProcess().Id + ",";

		private static string Lock(MainWindow w, string batch)
		{
			string file = Path.Combine(w.Scanning, batch + ".lck");
			return File.Exists(file) ? File.ReadAllText(file) : null;
		}

		private static void Locked(MainWindow w, string batch, string owner)
		{
			File.WriteAllText(Path.Combine(w.Scanning, batch + ".lck"), owner);
		}

		[Fact]
		public void LockAndUnlockABatch()
		{
			using (MainWindow w = new MainWindow())
			{
				w.Scan("B1", false, 1);
				w.Refresh();
				w.Select(w.Batch("B1"));

				w.Run("cmiLockBatch");
				Assert.Equal(Me + "Lock", Lock(w, "B1"));
				w.Run("cmiUnlockBatch");
				Assert.Null(Lock(w, "B1"));
			}
		}

		[Fact]
		public void OtherUsersLockedBatchesAreShownOnlyWhenAskedAndTheirLockCanBeClaimed()
		{
			using (MainWindow w = new MainWindow())
			{
				w.Scan("B1", false, 1);
				w.Scan("B2", false, 1);
				Locked(w, "B1", "bob,OTHERPC,1234,Scan");
				Assert.Equal(new[] { "B2" }, w.Refresh().ConvertAll(b => b.Name));

				// Configuration > Show batches locked by others, the toggle the program adds to its menu.
				StateButtonTool toggle = new StateButtonTool("mniShowOtherLockedBatches", "");
				((UltraToolbarsManager)w.Field("tbmMainToolbar")).Tools.Add(toggle);
				toggle.Checked = true;
				w.Run("mniShowOtherLockedBatches");
				Batch b1 = w.Batch("B1");
				Assert.True(b1.Locked);
				Assert.Equal("bob,OTHERPC,1234,Scan", b1.LockData);

				// Editing it is refused with the owner named; claiming it asks first (No is the default) and takes it over.
				w.Select(b1);
				w.Run("cmiRenameBatch", Press(DialogResult.OK));
				Assert.Contains("bob, OTHERPC, 1234", w.Dialogs[0]);
				w.Run("cmiClaimBatchLock", Press(DialogResult.No));
				Assert.StartsWith("bob,", Lock(w, "B1"));
				w.Run("cmiClaimBatchLock", Press(DialogResult.Yes));
				Assert.Contains("bob, OTHERPC, 1234", w.Dialogs[2]);
				Assert.Equal(Me + "Claim", Lock(w, "B1"));
			}
		}

		[Fact]
		public void DeleteStaleLocksRemovesEveryLockFileOnceConfirmed()
		{
			using (MainWindow w = new MainWindow())
			{
				w.Scan("B1", false, 1);
				w.Scan("B2", false, 1);
				Locked(w, "B1", "bob,OTHERPC,1234,Scan");
				// Left by this user's earlier run of the program.
				Locked(w, "B2", User + "," + Environment.MachineName + ",1,Scan");
				Assert.Empty(w.Refresh());

				w.Run("mniDeleteStaleLocks", Press(DialogResult.No));
				Assert.NotNull(Lock(w, "B1"));
				w.Run("mniDeleteStaleLocks", Press(DialogResult.Yes));

				Assert.Empty(Directory.GetFiles(w.Scanning, "*.lck"));
				Assert.Equal(2, DbScannerHelper.Batches.Count);
			}
		}

		[Fact]
		public void SecureABatchWithAPassPhraseAndOpenItOnlyWithTheSamePassPhrase()
		{
			using (MainWindow w = new MainWindow())
			{
				w.Scan("B1", true, 1);
				w.Refresh();
				w.Select(w.Batch("B1"));
				string dir = Path.Combine(w.Scanning, "B1");

				w.Run("cmiSecureCurrentBatch", Type("open sesame", "open sesame", "ask alice"));
				Assert.True(File.Exists(Path.Combine(dir, "B1.rc5")));
				Assert.Null(Lock(w, "B1"));
				Assert.Equal("ask alice", File.ReadAllText(Path.Combine(dir, "B1_note.txt")).Trim());
				Assert.True(File.Exists(Path.Combine(dir, "~pg1B.tif")));
				Assert.False(File.Exists(Path.Combine(dir, "pg1F.tif")));

				// A wrong pass phrase is refused and the dialog asks again; the right one opens the batch.
				w.Run("cmiAccessCurrentBatch", Type("open sesamE"), Type("open sesame"));
				Assert.True(File.Exists(Path.Combine(dir, "pg1F.tif")));
				Assert.Empty(Directory.GetFiles(dir, "~*"));
				Assert.False(File.Exists(Path.Combine(dir, "B1.rc5")));
				Assert.False(File.Exists(Path.Combine(dir, "B1_note.txt")));
			}
		}
	}
}
