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
        [InlineData("DisplayForm_Document_Viewer_Page", 5)]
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
