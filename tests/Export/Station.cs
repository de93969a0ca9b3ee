/*
 * Builds a throwaway scan station under a unique temp folder for running the scanner executable as
 * a child mono process, and deletes it all on Dispose. The constructor copies the three sample
 * stores from beside the executable and creates the batch folders. It writes their paths into a
 * Mono registry file under the station's own home and puts the given profiles into admin's Live
 * data. Batch writes batches into the scanning folder through the program's own entities. Run
 * starts the program with environment variables aimed at the station's home, temp and store
 * folders, and Folder and Store read the results back.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using DbScanner.BusinessEntities;
using DbScanner.Helpers;
using Xunit;

namespace Security.Tests.Export
{
	/// <summary>
	/// A scan station for DbScanner.exe run in a child mono process: its own home (Mono's registry with the batch
	/// folders of the File Locations dialog), temp folder and copies of the stand-ins' stores, the given scan profiles
	/// in admin's DbLogin data, and batches written with the program's entities from test images.
	/// </summary>
	internal sealed class Station : IDisposable
	{
		/// <summary>
		/// A new GUID per instance keeps stations from sharing folders; everything the station
		/// writes lives here, so Dispose removes it in one call.
		/// </summary>
		public readonly string Root = Path.Combine(Path.GetTempPath(), "DbScannerExportJobs_" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// The executable is the assembly that holds DbScannerHelper, so it runs from the test
		/// output folder.
		/// </summary>
		private readonly string exe = typeof(DbScannerHelper).Assembly.Location;
		/// <summary>
		/// Collects stdout and stderr lines of every Run on this station, in arrival order; tests
		/// use it as the assertion message.
		/// </summary>
		public readonly StringBuilder Output = new StringBuilder();

		public Station(params ScanProfile[] profiles)
		{
			string beside = Path.GetDirectoryName(exe);
			// The stores are copied so that a run can write to them without touching the files
			// beside the executable.
			Copy(Path.Combine(beside, "DbLoginStore"), Path.Combine(Root, "login"));
			Copy(Path.Combine(beside, "DbArchiveStore"), Path.Combine(Root, "archive"));
			Copy(Path.Combine(beside, "DbCaptureStore"), Path.Combine(Root, "capture"));

			StringBuilder values = new StringBuilder("<values>");
			foreach (string name in new[] { "BatchScanningFolder", "BatchDeletedFolder", "BatchExportToDbArchiveFolder", "BatchExportToDbCaptureFolder",
				"BatchExportedToDbArchiveFolder", "BatchExportedToDbCaptureFolder", "DeferredExportFolder", "DefaultFileImportFolder" })
				values.AppendFormat("<value name=\"{0}\" type=\"string\">{1}</value>", name, Directory.CreateDirectory(Folder(name)).FullName);
			values.Append("<value name=\"FirstTimeInvoked\" type=\"int\">1</value></values>");
			// Mono keeps CurrentUser registry keys under HOME/.mono/registry; Run sets HOME to
			// Root/home, so the program reads these values.
			string registry = Directory.CreateDirectory(Path.Combine(Root, "home", ".mono", "registry", "CurrentUser", "software", "version one", "dbscanner")).FullName;
			File.WriteAllText(Path.Combine(registry, "values.xml"), values.ToString());
			// Created here because Run points TMPDIR at it.
			Directory.CreateDirectory(Path.Combine(Root, "tmp"));

			// The profiles as the program keeps them: in the user's DbLogin data.
			ScanProfiles list = new ScanProfiles();
			list.AddRange(profiles);
			// Serialised with the program's own helper so the stored XML has the shape the program
			// reads back.
			string xml = DbScannerHelper.SerializeObject(list, typeof(ScanProfiles));
			XDocument login = XDocument.Load(Path.Combine(Root, "login", "DbLogin.xml"));
			// Single throws unless exactly one admin account exists, and Element returns null,
			// failing the Add, when the first Live node has no DbScanner child.
			login.Root.Elements("Account").Single(a => (string)a.Attribute("name") == "admin").Descendants("Live").First().Element("DbScanner")
				.Add(XElement.Parse(xml.Substring(xml.IndexOf('<'))));
			login.Save(Path.Combine(Root, "login", "DbLogin.xml"));
		}

		public string Folder(string setting)
		{
			// The setting name is the folder name, so any name works, as Folder("Other") does in
			// the tests.
			return Path.Combine(Root, "batches", setting);
		}

		public XElement Store(string name)
		{
			// Every name other than "login" reads the archive store, loaded fresh from disk on
			// each call.
			return XDocument.Load(Path.Combine(Root, name == "login" ? "login/DbLogin.xml" : "archive/Archive.xml")).Root;
		}

		public static ScanProfile Profile(string name, DestinationType destination, string table, bool deferred)
		{
			// One destination table named after the selected table, with an empty field list.
			return new ScanProfile { ProfileId = name, ProfileName = name, Destination = destination, SelectedTable = table, DeferredExport = deferred,
				Tables = new List<DestinationTable> { new DestinationTable { TableName = table, Fields = new List<DestinationField>() } } };
		}

		/// <summary>
		/// Writes a batch into the scanning folder as the program saves it, each document "name|FIELD=value|..." with
		/// the given number of pages, each page a test image.
		/// </summary>
		public void Batch(string name, ScanProfile profile, BatchState state, int pages, params string[] documents)
		{
			// CreateDirectory returns an existing folder as is, so writing a batch name twice
			// reuses its folder.
			string dir = Directory.CreateDirectory(Path.Combine(Folder("BatchScanningFolder"), name)).FullName;
			// DbCapture profiles get port 31418 and every other destination gets 31417, the
			// DbArchive port the login tests expect.
			Batch batch = new Batch { Name = name, Id = name, Path = dir, ProfileName = profile.ProfileName, State = state, ScanUser = "admin",
				ServerName = "localhost", ServerPort = profile.Destination == DestinationType.DbCapture ? 31418 : 31417 };
			foreach (string text in documents)
			{
				// parts[0] is the document name and each later part is FIELD=value;
				// "D1|SUPPLIER=X" gives document D1 with one field SUPPLIER set to X.
				string[] parts = text.Split('|');
				Document document = new Document(batch) { Name = parts[0], lDocVerified = 1, DestinationType = profile.Destination, DestinationName = profile.SelectedTable };
				foreach (string field in parts.Skip(1))
					document.DestinationFields.Add(new DestinationField { FieldName = field.Split('=')[0], DefaultValue = field.Split('=')[1], FieldLogMsg = "" });
				for (int i = 1; i <= pages; i++)
				{
					// For document D1, page 2 is named D1P2F.TIF.
					string image = parts[0] + "P" + i + "F.TIF";
					// A 160 by 100 white image with the batch and image name drawn on it, saved as
					// TIFF in the batch folder.
					using (Bitmap bitmap = new Bitmap(160, 100))
					using (Graphics g = Graphics.FromImage(bitmap))
					{
						g.Clear(Color.White);
						g.DrawString(name + " " + image, SystemFonts.DefaultFont, Brushes.Black, 4, 40);
						bitmap.Save(Path.Combine(dir, image), ImageFormat.Tiff);
					}
					document.Pages.Add(new Page(document) { Name = "P" + i, ScanImage = new ScanImage { FrontFileName = image, BackFileName = "", FrontImageOk = true } });
				}
				batch.Documents.Add(document);
			}
			string error = "";
			// The batch file is written inside its folder under the batch's own name, B1/B1 for
			// batch B1, which tests check to see a batch stayed put; a failed write reports the
			// error text.
			Assert.True(batch.Write(Path.Combine(dir, name), ref error), error);
		}

		/// <summary>Runs DbScanner.exe with the arguments on the test's display and returns its exit code.</summary>
		public int Run(string arguments, int seconds)
		{
			// The executable path is quoted so a path with spaces stays one argument; the program
			// starts from its own folder.
			ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + exe + "\" " + arguments)
			{
				UseShellExecute = false,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
				WorkingDirectory = Path.GetDirectoryName(exe)
			};
			// HOME decides where Mono looks for the registry written in the constructor.
			info.EnvironmentVariables["HOME"] = Path.Combine(Root, "home");
			info.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(Root, "home", ".config");
			info.EnvironmentVariables["TMPDIR"] = Path.Combine(Root, "tmp");
			// MONO_IOMAP=all makes Mono tolerate case and path-separator differences in file
			// names.
			info.EnvironmentVariables["MONO_IOMAP"] = "all";
			// The store variables send the program to this station's copies instead of the files
			// beside it.
			info.EnvironmentVariables["DBLOGIN_STORE"] = Path.Combine(Root, "login");
			info.EnvironmentVariables["DBARCHIVE_STORE"] = Path.Combine(Root, "archive");
			info.EnvironmentVariables["DBCAPTURE_STORE"] = Path.Combine(Root, "capture");
			using (Process process = Process.Start(info))
			{
				// At the end of each stream Data is null, which adds an empty line.
				process.OutputDataReceived += (sender, e) => Output.AppendLine(e.Data);
				process.ErrorDataReceived += (sender, e) => Output.AppendLine(e.Data);
				// Reading starts before the wait so a full pipe cannot block the child.
				process.BeginOutputReadLine();
				process.BeginErrorReadLine();
				if (!process.WaitForExit(seconds * 1000))
				{
					// A child still running after the timeout is killed before the test fails, so
					// no process outlives the station.
					process.Kill();
					Assert.Fail("DbScanner did not end within " + seconds + " s (a dialog no one can answer?). " + Output);
				}
				// Waiting again without a timeout lets the asynchronous readers finish, so Output
				// is complete before the exit code is returned.
				process.WaitForExit();
				return process.ExitCode;
			}
		}

		private static void Copy(string from, string to)
		{
			foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
			{
				// Keeps the path below the source folder: from/sub/a.xml becomes to/sub/a.xml.
				string copy = to + file.Substring(from.Length);
				Directory.CreateDirectory(Path.GetDirectoryName(copy));
				File.Copy(file, copy);
			}
		}

		public void Dispose()
		{
			// Recursive delete of the whole station; it throws if a file under Root is still open.
			Directory.Delete(Root, true);
		}
	}
}
