using System;
using System.IO;
using DBQuery.BusinessEntity;
using DBQuery.BusinessLogic;
using DBQuery.Common;
using DBQuery.DataAccess;
using Microsoft.Win32;

namespace Security.Tests.Archive
{
	/// <summary>
	/// A temp copy of the DbArchive stand-in's sample store, named by DBARCHIVE_STORE, and a settings
	/// application of its own; both are removed on Dispose.
	/// </summary>
	internal sealed class ArchiveStoreCopy : IDisposable
	{
		public readonly string Folder = Path.Combine(Path.GetTempPath(), "DbArchiveTests-" + Guid.NewGuid().ToString("N"));
		private readonly string previousName = ConstantData.ApplicationName;

		public ArchiveStoreCopy()
		{
			string sample = Path.Combine(Path.GetDirectoryName(typeof(DBCSArchiveLib).Assembly.Location), "DbArchiveStore");
			foreach (string file in Directory.GetFiles(sample, "*", SearchOption.AllDirectories))
			{
				string target = Folder + file.Substring(sample.Length);
				Directory.CreateDirectory(Path.GetDirectoryName(target));
				File.Copy(file, target);
			}
			Environment.SetEnvironmentVariable("DBARCHIVE_STORE", Folder);
			ConstantData.ApplicationName = Path.GetFileName(Folder);
		}

		/// <summary>Connects to the sample server and logs on as its administrator.</summary>
		public int LogOn()
		{
			ServerDAC serverDac = new ServerDAC();
			int server = serverDac.DbCSConnect(new Server { ServerName = "localhost", ServerPort = 31417 });
			int failReason = 0;
			serverDac.DbCSLogon(server, "administrator", "administrator", ref failReason);
			return server;
		}

		/// <summary>The session's catalogue, as the scanner builds it, with the named type's details loaded.</summary>
		public DocumentType BuildType(int server, string name, out Session session)
		{
			session = new Session { DocumentTypes = new DocumentTypes() };
			new SessionDAC().Build(server, ref session);
			DocumentType docType = session.DocumentTypes.FindDocumentTypes(name);
			new DocumentTypeBC().BuildDocumentType(server, ref docType);
			return docType;
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("DBARCHIVE_STORE", null);
			Registry.CurrentUser.DeleteSubKeyTree(@"Software\VB and VBA Program Settings\" + ConstantData.ApplicationName, false);
			ConstantData.ApplicationName = previousName;
			Directory.Delete(Folder, true);
		}
	}
}
