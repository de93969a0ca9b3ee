using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using DbScanner;
using DbScanner.Helpers;
using Microsoft.Win32;

namespace Security.Tests.Export
{
	/// <summary>
	/// The main window in this process over a station's stores and folders: the stores named by the environment, the
	/// batch folders in the scanner's settings key and one scan source in the program's sources folder, all put back
	/// on Dispose. Start signs in as admin and runs the window's start-up; Exec runs a command as its ToolClick does.
	/// </summary>
	internal sealed class Desk : IDisposable
	{
		private const string Key = @"Software\Version One\DbScanner";
		private readonly List<Action> restore = new List<Action>();
		public frmMain Form;

		/// <param name="settings">More values of the settings key, as name, value pairs.</param>
		public Desk(Station station, params object[] settings)
		{
			// DbLogin lets an account run a program it does not know by name (the test host) under DbAuthorise.
			string login = Path.Combine(station.Root, "login", "DbLogin.xml");
			XDocument users = XDocument.Load(login);
			users.Root.Elements("Account").Single(a => (string)a.Attribute("name") == "admin").Descendants("Live").First().Add(new XElement("DbAuthorise"));
			users.Save(login);
			foreach (string store in new[] { "login", "archive", "capture" })
			{
				string name = "DB" + (store == "login" ? "LOGIN" : store.ToUpperInvariant()) + "_STORE", old = Environment.GetEnvironmentVariable(name);
				Environment.SetEnvironmentVariable(name, Path.Combine(station.Root, store));
				restore.Add(() => Environment.SetEnvironmentVariable(name, old));
			}
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Key))
			{
				Dictionary<string, object> old = key.GetValueNames().ToDictionary(n => n, n => key.GetValue(n));
				restore.Add(() =>
				{
					using (RegistryKey k = Registry.CurrentUser.CreateSubKey(Key))
					{
						foreach (string name in k.GetValueNames())
							k.DeleteValue(name);
						foreach (KeyValuePair<string, object> value in old)
							k.SetValue(value.Key, value.Value);
					}
				});
				foreach (string name in Directory.GetDirectories(Path.Combine(station.Root, "batches")).Select(Path.GetFileName))
					key.SetValue(name, station.Folder(name));
				key.SetValue("FirstTimeInvoked", 1);
				key.SetValue("Release2", 1);
				for (int i = 0; i + 1 < settings.Length; i += 2)
					key.SetValue((string)settings[i], settings[i + 1]);
			}
			string source = Directory.CreateDirectory(Path.Combine(DbScannerHelper.SourceFolder, "ExportJobs-" + Path.GetFileName(station.Root))).FullName;
			File.WriteAllText(Path.Combine(source, "ScanSource.xml"), "<AcqSource><Name>" + Path.GetFileName(source) + "</Name><AcquistionType>DbFileImport</AcquistionType>" +
				"<FileImport>True</FileImport><FileImportSource>" + station.Folder("DefaultFileImportFolder") + "</FileImportSource></AcqSource>");
			restore.Add(() => Directory.Delete(source, true));
		}

		public frmMain Start()
		{
			Form = new frmMain { userlogin = "admin", userpassword = "admin", servername = "localhost", serverport = "32000" };
			Form.Show();
			Call("frmMain_Shown", Form, EventArgs.Empty);
			return Form;
		}

		/// <summary>Selects the objects in the window, then runs the command.</summary>
		public void Exec(string key, params object[] selection)
		{
			typeof(frmMain).GetField("m_SelectedObjects", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Form, selection.ToList());
			Call("ExecuteCommand", key);
		}

		private void Call(string method, params object[] args)
		{
			try
			{
				typeof(frmMain).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
					.Single(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(Form, args);
			}
			catch (TargetInvocationException ex)
			{
				throw ex.InnerException;
			}
		}

		public void Dispose()
		{
			for (int i = restore.Count - 1; i >= 0; i--)
				restore[i]();
		}
	}
}
