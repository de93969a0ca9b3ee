/*
 * Runs an export through Station.Run with sign-in arguments and reads back the audit events queued
 * in the audit client's local SQLite database, DbAudit.SQLite, under the common application data
 * folder. Only rows with a rowid above the highest one present before the run are read. The
 * finally block puts the machine back as it was: it deletes the folder or database if this test
 * created them, otherwise only the new rows.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DbAuditDLL;
using DbScanner.BusinessEntities;
using DbScanner.Helpers;
using Xunit;

namespace Security.Tests.Export
{
	/// <summary>The scanner audits through the audit client's local queue (the installer's JALVERIA folder).</summary>
	[Collection("JALVERIA audit queue")]
	public class AuditQueueTests
	{
		[Fact]
		public void ASilentExportQueuesItsAuditEvents()
		{
			string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "JALVERIA");
			string db = Path.Combine(dir, "DbAudit.SQLite");
			// Recorded before CreateDirectory so the cleanup knows what it may delete.
			bool dirExisted = Directory.Exists(dir), dbExisted = File.Exists(db);
			Directory.CreateDirectory(dir);
			string guid = Guid.NewGuid().ToString();
			ScanProfile invoices = Station.Profile("Invoices", DestinationType.DbArchive, "INVOICES", false);
			using (Station station = new Station(invoices))
			using (SQLiteConnection queue = new SQLiteConnection("Data Source=" + db + ";Version=3;"))
			{
				// The table keeps each document's audit key, which the export reads from the document's tags.
				XDocument archive = XDocument.Load(Path.Combine(station.Root, "archive", "Archive.xml"));
				// The type value 9 is written as given.
				archive.Root.Elements("DocumentType").Single(t => (string)t.Attribute("name") == "INVOICES").Add(new XElement("Field", new XAttribute("name", "DocGUID"), new XAttribute("type", 9)));
				archive.Save(Path.Combine(station.Root, "archive", "Archive.xml"));
				// The document's DocGUID tag carries this test's guid, so its success event can be
				// told apart from other runs' rows.
				station.Batch("A1", invoices, BatchState.Validated, 1, "D1|INVOICE_DATE=2024-03-05|SUPPLIER=Delta Foods|DocGUID=" + guid);
				// With no database beforehand, every row counts as new; otherwise the highest
				// existing rowid is the starting point.
				long before = dbExisted ? Rows(queue, "SELECT ifnull(max(rowid), 0) FROM TEMPAUDIT").Select(r => (long)r[0]).Single() : 0;
				try
				{
					// The run's output becomes the failure message if the exit code is not 0.
					Assert.True(station.Run("-slocalhost -o32000 -uadmin -padmin", 60) == 0, station.Output.ToString());

					// For example, a UserAction row with an empty subaction and the message "User
					// admin has logged on to scanner" becomes "UserAction/ User admin has logged
					// on to scanner".
					List<string> events = Rows(queue, "SELECT action, subaction, xml FROM TEMPAUDIT WHERE rowid > @p0", before)
						.Select(r => (AuditClient.ActionTypes)(long)r[0] + "/" + r[1] + " " + XElement.Parse((string)r[2]).Element("msg").Value).ToList();
					Assert.Contains("UserAction/ User admin has logged on to scanner", events);
					Assert.Contains("ActivityStart/MoveToExport Moving batch A1 to export area", events);
					Assert.Contains("ExportBatches/BeginExport Beginning export process", events);
					Assert.Contains("CLOSING_DBSCANNER/ DbScanner stopping", events);
					// Single throws unless exactly one new ToArchive success row mentions the
					// guid.
					string success = Rows(queue, "SELECT xml FROM TEMPAUDIT WHERE action = @p0 AND subaction = @p1 AND rowid > @p2", (int)AuditClient.ActionTypes.ExportSuccess, "ToArchive", before)
						.Select(r => (string)r[0]).Single(x => x.Contains(guid));
					Assert.Contains("Exported document A1/D1 in batch A1", success);
				}
				finally
				{
					if (!dirExisted)
						Directory.Delete(dir, true);
					else if (!dbExisted)
						File.Delete(db);
					else
						Rows(queue, "DELETE FROM TEMPAUDIT WHERE rowid > @p0", before);
				}
			}
		}

		private static List<object[]> Rows(SQLiteConnection queue, string sql, params object[] values)
		{
			queue.Open();
			List<object[]> rows = new List<object[]>();
			SQLiteCommand command = new SQLiteCommand(sql, queue);
			for (int i = 0; i < values.Length; i++)
				command.Parameters.AddWithValue("@p" + i, values[i]);
			using (SQLiteDataReader reader = command.ExecuteReader())
				while (reader.Read())
				{
					object[] row = new object[reader.FieldCount];
					reader.GetValues(row);
					rows.Add(row);
				}
			queue.Close();
			return rows;
		}
	}
}
