/*
 * Checks that GetTargetDirectory keeps a per-document export folder inside the export root. A
 * plain field value creates a subfolder and returns true; a value that climbs out with ".."
 * returns false, leaves targetDir at the root and creates nothing. A unique application name
 * isolates the settings, and the finally block removes them and the temp root.
 */
using System;
using System.IO;
using DBQuery.BusinessEntity;
using DBQuery.Common;
using DBQuery.DataAccess;
using Microsoft.Win32;
using Xunit;

namespace Security.Tests.DbArchive
{
	[Collection("DBQuery statics")]
	public class ExportFolderTests
	{
		[Fact]
		public void ADocumentFolderNamedByAFieldValueStaysInsideTheExportRoot()
		{
			// The previous name is kept so the finally block can restore it for other tests in the
			// collection.
			string previousName = ConstantData.ApplicationName;
			ConstantData.ApplicationName = "DBQueryTests-" + Guid.NewGuid().ToString("N");
			// The root is named after the unique application name, so runs cannot collide.
			string root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), ConstantData.ApplicationName)).FullName;
			try
			{
				// The export settings: one sub folder per document, named by the NAME field.
				SystemUtil.SaveCustomSetting(null, "Export", "DocDirStruct", 1);
				SystemUtil.SaveSetting("Export", "DocDirFieldName", "NAME");
				// FieldNum 0 points at FieldValues[0], which is how the NAME setting finds the
				// value.
				DocumentType docType = new DocumentType { Fields = new Fields { new Field { FieldName = "NAME", FieldNum = 0 } } };
				Document doc = new Document();
				doc.FieldValues.Add(new FieldValue { Value = "Smith" });
				string targetDir;

				Assert.True(new ServerDAC().GetTargetDirectory(root, docType, doc, 1, out targetDir));
				Assert.Equal(Path.Combine(root, "Smith"), targetDir);
				Assert.True(Directory.Exists(targetDir));

				// The value resolves to a sibling of root, outside the export root.
				doc.FieldValues[0].Value = Path.Combine("..", "elsewhere");
				Assert.False(new ServerDAC().GetTargetDirectory(root, docType, doc, 1, out targetDir));
				Assert.Equal(root, targetDir);
				Assert.False(Directory.Exists(Path.Combine(Path.GetDirectoryName(root), "elsewhere")));
			}
			finally
			{
				// With false, DeleteSubKeyTree does not throw when the key is absent.
				Registry.CurrentUser.DeleteSubKeyTree(@"Software\VB and VBA Program Settings\" + ConstantData.ApplicationName, false);
				ConstantData.ApplicationName = previousName;
				Directory.Delete(root, true);
			}
		}
	}
}
