/*
 * Checks that UIFactory.GetCorrectValue turns a value typed in the current thread's culture into
 * one fixed form: dates come back day/month/year and numbers lose group separators and take a dot
 * for decimals, while the date placeholder and string types pass through unchanged.
 */
using System;
using System.Globalization;
using System.Threading;
using COA.Globalization;
using Xunit;

namespace Security.Tests.CoaLib
{
    public class UIFactoryTests
    {
        [Fact]
        public void GetCorrectValueTurnsValuesTypedInTheUserCultureIntoTheArchiveForm()
        {
            // GetCorrectValue reads the thread's culture, so the previous culture is saved here
            // and put back in finally.
            CultureInfo saved = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                // Under en-US, 12/25/2023 reads as month 12, day 25 and comes back as 25/12/2023.
                Assert.Equal("25/12/2023", UIFactory.GetCorrectValue("date", "12/25/2023"));
                Assert.Equal("1234", UIFactory.GetCorrectValue("int32", "1,234"));
                // The tag-defaults placeholder and text types pass unchanged.
                Assert.Equal("##DATE##", UIFactory.GetCorrectValue("date", "##DATE##"));
                Assert.Equal("1,234", UIFactory.GetCorrectValue("string", "1,234"));

                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                // de-DE uses a dot for thousands and a comma for decimals, so 1.234,5 is 1234.5.
                Assert.Equal("1234.5", UIFactory.GetCorrectValue("currency", "1.234,5"));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = saved;
            }
        }
    }
}
