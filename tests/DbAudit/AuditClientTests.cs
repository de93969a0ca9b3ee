/*
 * Tests the audit client both ways. AddEvent queues an event as a row in a local SQLite database,
 * read back by a GUID embedded in its XML. AuditEvent sends an event to an in-process AuditServer,
 * which stores it or refuses it according to filter rows fetched from that server. The queue test
 * records which folder and file existed beforehand so it removes only what it created.
 */
using System;
using System.Data.SQLite;
using System.IO;
using DbAuditDLL;
using DbAuditServer;
using DbAuditStub;
using Xunit;

namespace Security.Tests.DbAudit
{
	// AuditClient keeps its queue in CommonApplicationData/JALVERIA (/usr/share/JALVERIA under Mono), a path
	// the code fixes; tests using it share this collection so they never run at the same time.
	[CollectionDefinition("JALVERIA audit queue", DisableParallelization = true)]
	public class JalveriaAuditQueueCollection { }

	/// <summary>
	/// The collection defined above turns parallel running off for these tests.
	/// </summary>
	[Collection("JALVERIA audit queue")]
	public class AuditClientTests
	{
		[Fact]
		public void AddEventQueuesTheEventInTheLocalDatabase()
		{
			string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "JALVERIA");
			string db = Path.Combine(dir, "DbAudit.SQLite");
			// The installer creates the folder; stand in for it and undo only what this test added.
			bool dirExisted = Directory.Exists(dir), dbExisted = File.Exists(db);
			Directory.CreateDirectory(dir);
			// The unique GUID picks out this test's row among any others in the shared database.
			string guid = Guid.NewGuid().ToString();
			try
			{
				// As the scanner calls it; nothing connects to the server for a queued event.
				AuditClient client = new AuditClient("localhost", 1, 0);
				// Returns true once the event is queued.
				Assert.True(client.AddEvent(MessageType.Info, new DateTime(2024, 5, 6, 7, 8, 9), "Scanner", "jdoe", null,
					AuditClient.ActionTypes.Create, "Tag", null, "PROD", "Document created", guid, "<doc id=\"7\"/>"));

				using (SQLiteConnection c = new SQLiteConnection("Data Source=" + db + ";Version=3;"))
				{
					c.Open();
					// instr matches the row whose xml contains the GUID.
					SQLiteCommand cmd = new SQLiteCommand("SELECT messageID, component, action, subaction, xml, failed FROM TEMPAUDIT WHERE instr(xml, @guid) > 0", c);
					cmd.Parameters.AddWithValue("@guid", guid);
					using (SQLiteDataReader r = cmd.ExecuteReader())
					{
						Assert.True(r.Read());
						Assert.Equal((long)MessageType.Info, r.GetInt64(0));
						Assert.Equal("Scanner", r.GetString(1));
						// ActionTypes.Create is stored as 1, both in the action column and as <a>
						// in the XML.
						Assert.Equal(1L, r.GetInt64(2));
						Assert.Equal("Tag", r.GetString(3));
						Assert.Equal("<audit><et>" + new DateTime(2024, 5, 6, 7, 8, 9) + "</et><c>Scanner</c><iu>jdoe</iu><eu>"
							+ Environment.UserDomainName + "\\" + Environment.UserName + "</eu><a>1</a><sa>Tag</sa><env>PROD</env>"
							+ "<msg>Document created</msg><guid>" + guid + "</guid><xml><doc id=\"7\" /></xml></audit>", r.GetString(4));
						Assert.Equal(0L, r.GetInt64(5));
						// Exactly one row matches.
						Assert.False(r.Read());
					}
					// In a database that already existed, only this row is removed; otherwise the
					// finally block deletes the whole file.
					if (dbExisted)
					{
						SQLiteCommand del = new SQLiteCommand("DELETE FROM TEMPAUDIT WHERE instr(xml, @guid) > 0", c);
						del.Parameters.AddWithValue("@guid", guid);
						del.ExecuteNonQuery();
					}
				}
			}
			finally
			{
				if (!dirExisted) Directory.Delete(dir, true);
				else if (!dbExisted) File.Delete(db);
			}
		}

		[Fact]
		public void AuditEventIsStoredByTheServer()
		{
			// The client dials whatever port server.Port reports.
			using (AuditServer server = new AuditServer(0, null))
			{
				AuditClient client = new AuditClient("localhost", server.Port, 0);
				string response;
				// The response is the row id of the stored record, as the next lines check.
				Assert.True(client.AuditEvent("Scanner", MessageType.AuditEvent, AuditClient.ActionTypes.Export, "Batch", "<audit><msg>exported</msg></audit>", out response));

				AuditStubRecord rec = Assert.Single(server.Records);
				Assert.Equal(rec.RowId.ToString(), response);
				Assert.Equal(MessageType.AuditEvent, rec.MessageId);
				Assert.Equal("<audit><msg>exported</msg></audit>", rec.Body);
			}
		}

		[Fact]
		public void ServerFiltersAreFetchedAndApplied()
		{
			using (AuditServer server = new AuditServer(0, null))
			{
				server.AddFilterRow("Scanner", 1, 2, "", "");	// Create and Delete from the scanner are not audited
				AuditClient client = new AuditClient("localhost", server.Port, 0);

				// The filter written as "Scanner" also applies to "scanner", so Delete is refused
				// and nothing is sent.
				Assert.False(client.AuditEvent("scanner", MessageType.AuditEvent, AuditClient.ActionTypes.Delete, null, "<a>denied</a>"));
				Assert.True(client.AuditEvent("Scanner", MessageType.AuditEvent, AuditClient.ActionTypes.View, null, "<a>allowed</a>"));

				// Only the allowed View event reached the server.
				Assert.Equal("<a>allowed</a>", Assert.Single(server.Records).Body);
			}
		}
	}
}
