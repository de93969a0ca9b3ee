/*
 * Runs DbScanner.exe as a child mono process whose HOME, TMPDIR and store locations come from
 * environment variables pointing into one temp tree per test. The constructor fills that tree with
 * copies of the login and archive stores, a Mono registry values.xml holding the folder settings,
 * and one file-import scan source. Start launches the program and gathers its output into a shared
 * buffer, which WaitForExit adds to failure messages. The first test maps the current OS user onto
 * the admin accounts, waits for the main window on X11, closes it, and checks what closing saved;
 * the second signs in from arguments and checks the deferred export ran.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using DbScanner.Helpers;
using Xunit;

namespace Security.Tests.Scanner
{
	/// <summary>
	/// DbScanner.exe run as a user runs it, in a child mono process on the test's X display, with its own home (Mono's
	/// registry, the scan sources), temp folder and batch folders, and its own copies of the stand-ins' sample stores.
	/// </summary>
	public class ProgramTests : IDisposable
	{
		/// <summary>
		/// A fresh GUID per test instance keeps runs apart; every folder below lives under it, so
		/// Dispose removes everything in one call.
		/// </summary>
		private readonly string root = Path.Combine(Path.GetTempPath(), "DbScannerProgram_" + Guid.NewGuid().ToString("N"));
		private readonly string exe = typeof(DbScannerHelper).Assembly.Location;
		/// <summary>
		/// archiveStore is not created here; the copy loop creates each folder it needs, while the
		/// other three are created at once.
		/// </summary>
		private readonly string home, temp, loginStore, archiveStore;
		/// <summary>
		/// Both redirected streams append here from asynchronous handlers, so the text holds
		/// whatever the child wrote up to the moment a check fails.
		/// </summary>
		private readonly StringBuilder output = new StringBuilder();

		public ProgramTests()
		{
			home = Directory.CreateDirectory(Path.Combine(root, "home")).FullName;
			temp = Directory.CreateDirectory(Path.Combine(root, "tmp")).FullName;
			loginStore = Directory.CreateDirectory(Path.Combine(root, "login")).FullName;
			archiveStore = Path.Combine(root, "archive");
			string beside = Path.GetDirectoryName(exe);
			// Only DbLogin.xml is taken from the login store, while the archive store is copied as
			// a whole tree.
			File.Copy(Path.Combine(beside, "DbLoginStore", "DbLogin.xml"), Path.Combine(loginStore, "DbLogin.xml"));
			foreach (string file in Directory.GetFiles(Path.Combine(beside, "DbArchiveStore"), "*", SearchOption.AllDirectories))
			{
				// The substring keeps the path relative to DbArchiveStore, leading separator
				// included, so beside/DbArchiveStore/a/b.xml lands at root/archive/a/b.xml.
				string copy = archiveStore + file.Substring(Path.Combine(beside, "DbArchiveStore").Length);
				Directory.CreateDirectory(Path.GetDirectoryName(copy));
				File.Copy(file, copy);
			}

			// The folder settings the File Locations dialog keeps, as Mono's registry holds them, and the first-run
			// setup marked done.
			StringBuilder values = new StringBuilder("<values>");
			// Each setting gets its own folder under root/batches/<name>, created now and written
			// as a string value with its full path.
			foreach (string name in new[] { "BatchScanningFolder", "BatchDeletedFolder", "BatchExportToDbArchiveFolder", "BatchExportToDbCaptureFolder",
				"BatchExportedToDbArchiveFolder", "BatchExportedToDbCaptureFolder", "DeferredExportFolder", "DefaultFileImportFolder" })
				values.AppendFormat("<value name=\"{0}\" type=\"string\">{1}</value>", name, Directory.CreateDirectory(Path.Combine(root, "batches", name)).FullName);
			values.Append("<value name=\"FirstTimeInvoked\" type=\"int\">1</value></values>");
			Directory.CreateDirectory(Path.Combine(home, ".mono", "registry", "CurrentUser", "software", "version one", "dbscanner"));
			File.WriteAllText(Path.Combine(home, ".mono", "registry", "CurrentUser", "software", "version one", "dbscanner", "values.xml"), values.ToString());

			// One scan source, in the shared documents folder (the home folder under Mono).
			string source = Directory.CreateDirectory(Path.Combine(home, "JALVERIA Limited", "ScanSources", "Acquire1")).FullName;
			File.WriteAllText(Path.Combine(source, "ScanSource.xml"), "<AcqSource><Name>Import</Name><AcquistionType>DbFileImport</AcquistionType>" +
				"<FileImport>True</FileImport><FileImportSource>" + Path.Combine(root, "batches", "DefaultFileImportFolder") + "</FileImportSource></AcqSource>");
		}

		public void Dispose()
		{
			Directory.Delete(root, true);
		}

		/// <summary>
		/// Reads the file again on every access, so checks made after the program runs see what it
		/// wrote.
		/// </summary>
		private XElement Login
		{
			get { return XDocument.Load(Path.Combine(loginStore, "DbLogin.xml")).Root; }
		}

		private Process Start(string arguments)
		{
			// The quotes keep an executable path with spaces as one argument; the working
			// directory is the executable's folder, where the sample stores sit.
			ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + exe + "\" " + arguments)
			{
				UseShellExecute = false,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
				WorkingDirectory = Path.GetDirectoryName(exe)
			};
			info.EnvironmentVariables["HOME"] = home;
			info.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(home, ".config");
			info.EnvironmentVariables["TMPDIR"] = temp;
			// Mono's IO map setting lets Windows-style paths, with backslashes and any letter
			// case, resolve on the file system.
			info.EnvironmentVariables["MONO_IOMAP"] = "all";
			info.EnvironmentVariables["DBLOGIN_STORE"] = loginStore;
			info.EnvironmentVariables["DBARCHIVE_STORE"] = archiveStore;
			// The capture store is not copied; the child uses the shipped folder directly.
			info.EnvironmentVariables["DBCAPTURE_STORE"] = Path.Combine(Path.GetDirectoryName(exe), "DbCaptureStore");
			Process process = Process.Start(info);
			// Handlers are attached before the asynchronous reads begin so that no line is missed;
			// the null Data at end of stream adds an empty line.
			process.OutputDataReceived += (sender, e) => output.AppendLine(e.Data);
			process.ErrorDataReceived += (sender, e) => output.AppendLine(e.Data);
			process.BeginOutputReadLine();
			process.BeginErrorReadLine();
			return process;
		}

		private void WaitForExit(Process process, int seconds)
		{
			// On timeout the child is killed before the failure so it does not outlive the test; a
			// non-zero exit code also fails, with the gathered output.
			if (!process.WaitForExit(seconds * 1000))
			{
				process.Kill();
				Assert.Fail("DbScanner did not end within " + seconds + " s. " + output);
			}
			Assert.True(process.ExitCode == 0, output.ToString());
		}

		[Fact]
		public void TheProgramSignsInShowsItsMainWindowAndEndsCleanlyWhenItIsClosed()
		{
			// The Windows user running the program signs in without the login dialog (DbLogin's token logon), as the
			// sample admin account with its DbArchive user.
			string windowsUser = Environment.UserDomainName + "\\" + Environment.UserName;
			XElement login = Login;
			login.SetAttributeValue("allowedTypes", 20);
			// Single throws unless exactly one account is named admin, so the sample store must
			// keep that account.
			login.Elements("Account").Single(a => (string)a.Attribute("name") == "admin").SetAttributeValue("name", windowsUser);
			login.Document.Save(Path.Combine(loginStore, "DbLogin.xml"));
			XDocument archive = XDocument.Load(Path.Combine(archiveStore, "Archive.xml"));
			archive.Root.Elements("User").Single(u => (string)u.Attribute("login") == "admin").SetAttributeValue("login", windowsUser);
			archive.Save(Path.Combine(archiveStore, "Archive.xml"));

			// A main window that an in-process test left on the display is not this one.
			IntPtr earlier;
			// A window with this title that exists before the start is recorded and passed as the
			// one to skip; with none, IntPtr.Zero matches no real window.
			using (X11 x = new X11())
				earlier = x.FindWindow("DbScanner - Administrator Mode", IntPtr.Zero);
			Process process = Start("");
			try
			{
				using (X11 x = new X11())
				{
					// The caption of an administrator's main window is set once the sign-in is done.
					IntPtr window = IntPtr.Zero;
					// At most 120 polls of 500 ms, about a minute, and the loop stops early if the
					// child exits first.
					for (int i = 0; i < 120 && window == IntPtr.Zero && !process.HasExited; i++)
					{
						Thread.Sleep(500);
						window = x.FindWindow("DbScanner - Administrator Mode", earlier);
					}
					Assert.NotEqual(IntPtr.Zero, window);
					Assert.Single(Login.Elements("Session"));
					Thread.Sleep(2000);
					x.Close(window);
				}
				WaitForExit(process, 30);
			}
			finally
			{
				// Runs on every path, so a failed check never leaves the child running.
				if (!process.HasExited)
					process.Kill();
			}

			// Closing saved the window's place and the panel layout, and ended the DbLogin session.
			string settings = File.ReadAllText(Path.Combine(home, ".mono", "registry", "CurrentUser", "software", "version one", "dbscanner", "values.xml"));
			Assert.Contains("name=\"Width\"", settings);
			Assert.Single(Directory.GetFiles(temp, "*_PanelSettings"));
			Assert.Empty(Login.Elements("Session"));
			Assert.Equal(1001, (int)Login.Attribute("nextSid"));
		}

		[Fact]
		public void ASilentStartSignsInRunsTheExportAndEnds()
		{
			string exportTemp = Directory.CreateDirectory(Path.Combine(home, ".config", "ExportTemp")).FullName;

			WaitForExit(Start("-slocalhost -o32000 -uadmin -padmin"), 30);

			// It signed in, connected the archive, cleared the export temp folder, ran the deferred export (its log) and
			// ended the session.
			Assert.Equal(1001, (int)Login.Attribute("nextSid"));
			Assert.Empty(Login.Elements("Session"));
			// The folder was created before the run under the child's XDG_CONFIG_HOME, so its
			// absence shows the program removed it.
			Assert.False(Directory.Exists(exportTemp));
			Assert.True(File.Exists(Path.Combine(root, "batches", "DeferredExportFolder", "DbArchiveExport.log")));
		}

		/// <summary>Finds a top-level window by its title and asks it to close, as a window manager's close button does.</summary>
		private sealed class X11 : IDisposable
		{
			private const string Lib = "libX11.so.6";
			private readonly IntPtr display = XOpenDisplay(IntPtr.Zero);

			[StructLayout(LayoutKind.Sequential, Size = 192)]
			private struct XClientMessageEvent
			{
				public int type;
				public IntPtr serial;
				public int send_event;
				public IntPtr display;
				public IntPtr window;
				public IntPtr message_type;
				public int format;
				public IntPtr data0, data1, data2, data3, data4;
			}

			[DllImport(Lib)] private static extern IntPtr XOpenDisplay(IntPtr name);
			[DllImport(Lib)] private static extern int XCloseDisplay(IntPtr display);
			[DllImport(Lib)] private static extern IntPtr XDefaultRootWindow(IntPtr display);
			[DllImport(Lib)] private static extern int XQueryTree(IntPtr display, IntPtr window, out IntPtr root, out IntPtr parent, out IntPtr children, out int count);
			[DllImport(Lib)] private static extern int XFetchName(IntPtr display, IntPtr window, out IntPtr name);
			[DllImport(Lib)] private static extern int XFree(IntPtr data);
			[DllImport(Lib)] private static extern IntPtr XInternAtom(IntPtr display, string name, bool onlyIfExists);
			[DllImport(Lib)] private static extern int XSendEvent(IntPtr display, IntPtr window, bool propagate, IntPtr mask, ref XClientMessageEvent e);
			[DllImport(Lib)] private static extern int XFlush(IntPtr display);

			public IntPtr FindWindow(string title, IntPtr except)
			{
				IntPtr root, parent, children;
				int count;
				// Only direct children of the root window are searched.
				XQueryTree(display, XDefaultRootWindow(display), out root, out parent, out children, out count);
				try
				{
					for (int i = 0; i < count; i++)
					{
						// children points to count window ids of pointer size each, read one by
						// one at offset i times IntPtr.Size.
						IntPtr window = Marshal.ReadIntPtr(children, i * IntPtr.Size), name;
						// A window without a name gives status zero or a null pointer and is
						// passed over; any fetched name is freed before returning.
						if (XFetchName(display, window, out name) != 0 && name != IntPtr.Zero)
						{
							bool found = Marshal.PtrToStringAnsi(name) == title && window != except;
							XFree(name);
							if (found)
								return window;
						}
					}
					return IntPtr.Zero;
				}
				finally
				{
					// In finally so the child list is freed on the early return as well.
					if (children != IntPtr.Zero)
						XFree(children);
				}
			}

			public void Close(IntPtr window)
			{
				// A ClientMessage of type WM_PROTOCOLS carrying WM_DELETE_WINDOW is the ICCCM
				// close request; the receiving program decides whether to close.
				XClientMessageEvent e = new XClientMessageEvent
				{
					type = 33,	// ClientMessage
					window = window,
					message_type = XInternAtom(display, "WM_PROTOCOLS", false),
					format = 32,
					data0 = XInternAtom(display, "WM_DELETE_WINDOW", false)
				};
				// With no event mask the event goes to the client that created the window; XFlush
				// sends it now, since Xlib buffers requests.
				XSendEvent(display, window, false, IntPtr.Zero, ref e);
				XFlush(display);
			}

			public void Dispose()
			{
				// Each X11 instance opens its own display connection in the field initializer and
				// closes it here.
				XCloseDisplay(display);
			}
		}
	}
}
