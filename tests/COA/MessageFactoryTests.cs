using System;
using COA.Globalization;
using Xunit;

namespace Security.Tests.CoaLib
{
    public class MessageFactoryTests
    {
        [Fact]
        public void GetStringTakesTheTableTextAndFallsBackToTheDefault()
        {
            // As ServerDAC asks for it: no default, so the text must come from the table.
            Assert.Equal("A query is in process.", MessageFactory.GetString("Query_In_Process"));
            // A key in the table wins over the default text the caller gives.
            Assert.Equal("Batch locking failed, check batch configuration.", MessageFactory.GetString("Batch_LockFile_UnexpectedError", "other text"));
            // A key the table lacks gives the default text, or the key itself without one.
            Assert.Equal("Empty batch", MessageFactory.GetString("EmptyBatch", "Empty batch"));
            Assert.Equal("en-GB", MessageFactory.GetString("en-GB"));
        }

        [Theory]
        [InlineData("Lock_Details", 3)]
        [InlineData("Batch_Open_DifferentServer_Error", 3)]
        [InlineData("Batch_Rename_Error", 2)]
        [InlineData("DisplayForm_Document_View_Page_Single", 5)]
        [InlineData("DisplayForm_Document_Viewer_Page", 5)]
        [InlineData("DisplayForm_Document_Viewer_Page_Back", 5)]
        [InlineData("DisplayForm_Document_Viewer_Page_Front", 5)]
        [InlineData("DisplayForm_Document_Viewer_Page_Front_Back", 5)]
        [InlineData("ScanSource", 1)]
        [InlineData("Batch_Name", 1)]
        [InlineData("Batch_Has_Changed", 1)]
        [InlineData("Batch_Read_Error", 1)]
        [InlineData("Batch_Save_Error", 1)]
        [InlineData("Batch_Rename_ExistedName_Error", 1)]
        [InlineData("Document_Rename_ExistedName_Error", 1)]
        [InlineData("Delete_Document_Confirm", 1)]
        [InlineData("Encrypting_Batch", 1)]
        [InlineData("Secure_Batch", 1)]
        [InlineData("Secure_Batches_ExportArea", 1)]
        [InlineData("Secure_Batches_ScanningArea", 1)]
        [InlineData("Secure_Previous_Batch", 1)]
        [InlineData("Msg_Profile_Not_Found", 1)]
        [InlineData("Access_Secured_Batch", 1)]
        [InlineData("AboutBox_CopyRight", 1)]
        [InlineData("Pass_Phrase_Invalid", 1)]
        [InlineData("Unable_Find_Image", 1)]
        [InlineData("Unable_Open", 1)]
        public void TableTextsKeepThePlaceholdersTheCallersFill(string key, int count)
        {
            object[] values = new object[count];
            for (int i = 0; i < count; i++)
                values[i] = "<" + i + ">";

            string text = string.Format(MessageFactory.GetString(key), values);

            Assert.NotEqual(key, MessageFactory.GetString(key));
            foreach (object value in values)
                Assert.Contains((string)value, text);
        }
    }
}
