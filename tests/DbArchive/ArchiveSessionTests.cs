/*
 * Checks the connection and logon calls against the sample server: a connect attempt on a wrong
 * port, refused logons with their reason codes, and a SID logon. It then checks the catalogue that
 * SessionDAC.Build and BuildDocumentType load, including fields, permissions and a link. It also
 * checks that the default server is saved and read back. Each test runs inside its own
 * ArchiveStoreCopy, whose Dispose removes the settings key, so the default saved here does not
 * outlast the test.
 */
using System.Linq;
using DBQuery.BusinessEntity;
using DBQuery.BusinessLogic;
using DBQuery.Common;
using DBQuery.DataAccess;
using Xunit;

namespace Security.Tests.Archive
{
	[Collection("DBQuery statics")]
	public class ArchiveSessionTests
	{
		[Fact]
		public void ConnectsAndLogsOnAndARefusedLogonGivesItsReason()
		{
			using (new ArchiveStoreCopy())
			{
				ServerDAC serverDac = new ServerDAC();
				// Connecting returns a nonzero handle, which every later call takes. A failed
				// connect returns 0.
				int server = serverDac.DbCSConnect(new Server { ServerName = "localhost", ServerPort = 31417 });
				Assert.NotEqual(0, server);
				Assert.Equal(710, serverDac.DbCSServerVersion(server));
				// Only the port the store names answers.
				Assert.Equal(0, serverDac.DbCSConnect(new Server { ServerName = "localhost", ServerPort = 31418 }));

				int failReason = 0;
				// A wrong password is reported with LC_INVALID_USERNAME. The result is 0 and the
				// reason comes back through the ref argument.
				Assert.Equal(0, serverDac.DbCSLogon(server, "administrator", "wrong", ref failReason));
				Assert.Equal(ConstantData.LC_INVALID_USERNAME, failReason);
				// A known user who lacks the access level is refused with LC_INVALID_ACCESS_LEVEL.
				Assert.Equal(0, serverDac.DbCSLogon(server, "visitor", "visitor", ref failReason));
				Assert.Equal(ConstantData.LC_INVALID_ACCESS_LEVEL, failReason);

				// The scanner logs on with the sign-in server's SID and keeps the result as its token.
				Assert.NotEqual(0, serverDac.DbCSSIDLogon(server, "S-1-5-21-1001-1104", ref failReason));
				// A successful SID logon leaves failReason at 0.
				Assert.Equal(0, failReason);
			}
		}

		[Fact]
		public void BuildsTheCatalogueWithFieldsPermissionsAndLinks()
		{
			using (ArchiveStoreCopy store = new ArchiveStoreCopy())
			{
				int server = store.LogOn();
				Session session;
				DocumentType invoices = store.BuildType(server, "INVOICES", out session);

				// Hidden types and those named with "_" are kept apart from the ones shown.
				Assert.Equal(new[] { "INVOICES", "LETTERS" }, session.DocumentTypes.DocumentTypeList.Select(type => type.DocumentTypeName));
				Assert.Equal("Supplier invoices", invoices.DocumentTypeDisplay);
				// Hidden and system types are kept out of the shown list, but they can still be
				// found by name.
				Assert.NotNull(session.DocumentTypes.FindDocumentTypes("STAFF_RECORDS"));
				Assert.NotNull(session.DocumentTypes.FindDocumentTypes(ConstantData.ST_ANNOTATION));

				Assert.Equal(new[] { "INVOICE_DATE", "SUPPLIER", "BARCODE", "AMOUNT", "BLOB" }, invoices.Fields.Select(field => field.FieldName));
				Assert.Equal(ConstantData.FT_DATE, invoices.Fields["INVOICE_DATE"].FieldType);
				Assert.Equal("Barcode", invoices.Fields["BARCODE"].FieldDisplayName);
				// FieldNum is the field's zero-based place in the list: AMOUNT is fourth, so it is
				// 3.
				Assert.Equal(3, invoices.Fields["AMOUNT"].FieldNum);
				Assert.True(invoices.Permissions[ConstantData.DOC_TYPE_VERIFY_WITH_DEF].Value);
				Assert.True(invoices.Permissions[ConstantData.PER_MODIFY_ENTRY].Value);
				Assert.Equal("LETTERS", invoices.Links.Single().LinkDestTableName);

				// A linked type is loaded on first use, with its own permissions.
				DocumentType letters = new DocumentTypeBC().GetLinkDocTypeFields(server, session.DocumentTypes, invoices.Links[0]);
				Assert.Equal((int)FieldTypes.UTF8, letters.Fields["SENDER"].FieldType);
				Assert.False(letters.Permissions[ConstantData.PER_MODIFY_ENTRY].Value);
				Assert.True(letters.Permissions[ConstantData.PER_EXPORT_TAG_DATA].Value);
			}
		}

		[Fact]
		public void SavesAndReadsTheDefaultServer()
		{
			using (new ArchiveStoreCopy())
			{
				ServerDAC serverDac = new ServerDAC();
				// Before any update, the default server uses the store's port, 31417.
				Assert.Equal(31417, serverDac.GetDefault().ServerPort);

				// Every property written here is checked again after a fresh GetDefault call.
				serverDac.UpdateDefault(new Server { ServerName = "localhost", ServerPort = 31427, Connected = 1, UserName = "scanner" });
				Server server = serverDac.GetDefault();
				Assert.Equal("localhost", server.ServerName);
				Assert.Equal(31427, server.ServerPort);
				Assert.Equal(1, server.Connected);
				Assert.Equal("scanner", server.UserName);
			}
		}
	}
}
