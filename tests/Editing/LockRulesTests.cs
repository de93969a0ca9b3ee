/*
 * Checks the batch-lock rules through the DbScanner statics that MainWindow sets up and restores.
 * The rules are: how a LockFile decides whether this user, machine and process own it; that a lock
 * written once the archive server is connected names the signed-in user; and that an edit is
 * refused when the access log shows another workstation changed the same batch since the last
 * refresh.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using DBQuery.BusinessEntity;
using DbScanner.BusinessEntities;
using DbScanner.Helpers;
using Xunit;
using static Security.Tests.Editing.MainWindow;

namespace Security.Tests.Editing
{
	/// <summary>The rules every edit rests on: who owns a batch lock, and which changes another workstation made.</summary>
	[Collection("DbScanner statics")]
	public class LockRulesTests
	{
		[Fact]
		public void ALockBelongsToTheSessionOfItsUserMachineAndProcess()
		{
			using (MainWindow w = new MainWindow())
			{
				LockFile mine = new LockFile(), other = new LockFile();
				mine.SetLockBatchId(DbScannerHelper.DbScannerSetting, "B1");
				// -1 here means no lock file exists yet for B1.
				Assert.Equal(-1, mine.CurrentSessionOwnsLock());
				Assert.True(mine.CreateLockFile("Scan"));
				Assert.Equal(1, mine.CurrentSessionOwnsLock());
				// A second create fails while the file exists, even for the session that owns it.
				Assert.False(mine.CreateLockFile("Scan"));

				other.SetLockBatchId(DbScannerHelper.DbScannerSetting, "B2");
				string machine = Environment.MachineName, pid = Process.GetCurrentProcess().Id.ToString();
				// Each owner differs from this session in exactly one field: the user, the machine
				// or the process id.
				foreach (string owner in new[] { "bob," + machine + "," + pid + ",Scan", "ALICE,otherpc," + pid + ",Scan", "alice," + machine + ",1,Scan" })
				{
					File.WriteAllText(other.FileName, owner);
					Assert.Equal(0, other.CurrentSessionOwnsLock());
					// A lock owned by another session is left in place.
					Assert.False(other.Unlock());
				}
				// User and machine match without regard to case, so this lock counts as this
				// session's.
				File.WriteAllText(other.FileName, "ALICE," + machine.ToLower() + "," + pid + ",Scan");
				Assert.Equal(1, other.CurrentSessionOwnsLock());
				// A lock with only three fields, lacking the use, reads as -1, like a missing
				// lock.
				File.WriteAllText(other.FileName, "alice," + machine + "," + pid);
				Assert.Equal(-1, other.CurrentSessionOwnsLock());
			}
		}

		[Fact]
		public void ALockNamesTheSignedInUserOnceTheArchiveServerIsConnected()
		{
			// GetServerDetails may change these statics, so they are put back in the finally
			// block.
			string oldServer = DbScannerHelper.DbArchiveServer, oldName = DbScannerHelper._serverName;
			int oldPort = DbScannerHelper._serverPort;
			try
			{
				using (MainWindow w = new MainWindow())
				{
					// As sign-in and the connection to the archive server leave the user names.
					DbScannerHelper._username = null;
					DbScannerHelper.DbArchiveServer = "localhost";
					Server server = new Server();
					Assert.True(DbScannerHelper.GetServerDetails(ref server));

					Assert.True(DbScannerHelper.WorkOnBatch("B1", "Scan"));
					// The lock still starts with the signed-in user, although _username was
					// cleared before connecting.
					Assert.StartsWith(User + "," + Environment.MachineName + ",", File.ReadAllText(Path.Combine(w.Scanning, "B1.lck")));
				}
			}
			finally
			{
				DbScannerHelper.DbArchiveServer = oldServer;
				DbScannerHelper._serverName = oldName;
				DbScannerHelper._serverPort = oldPort;
			}
		}

		[Fact]
		public void ABatchChangedOnAnotherWorkstationSinceTheLastRefreshIsNotEdited()
		{
			using (MainWindow w = new MainWindow())
			{
				w.Scan("B1", false, 1);
				w.Scan("B2", false, 1);
				w.Refresh();
				w.Select(w.Batch("B1"));
				w.Run("cmiRenameBatch", Type("B5"));
				string events = Path.Combine(w.Scanning, "access.log");
				// Each access-log line reads event id, user, machine, process id, action, then the
				// batch's new name.
				Assert.Equal(new[] { "1," + User + "," + Environment.MachineName + "," + Process.GetCurrentProcess().Id + ",Rename Batch,B5" },
					File.ReadAllLines(events));

				// Another workstation's change of another batch leaves this one editable.
				w.Refresh();
				File.AppendAllText(events, "2,bob,OTHERPC,77,Rename Batch,B2" + Environment.NewLine);
				w.Select(w.Batch("B5"));
				// No answers are given, so any dialog here would make MainWindow throw.
				w.Run("cmiRenameBatch", Type("B9"));

				w.Refresh();
				File.AppendAllText(events, "4,bob,OTHERPC,77,Delete,B9" + Environment.NewLine);
				w.Select(w.Batch("B9"));
				w.Run("cmiRenameBatch", Press(DialogResult.OK));
				// The latest log entry deletes B9 from another workstation, so the rename is
				// refused.
				Assert.Equal("MessageBoxForm: DbScanner: Batch B9 has been changed on another workstation.", w.Dialogs[w.Dialogs.Count - 1]);
				// The B9 folder still exists, so the batch was not renamed.
				Assert.True(Directory.Exists(Path.Combine(w.Scanning, "B9")));
			}
		}
	}
}
