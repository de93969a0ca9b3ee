using System;
using Microsoft.Win32;
using SyriRia;
using Xunit;

namespace Security.Tests.CoaLib
{
    public class RegEditTests
    {
        [Fact]
        public void SavedSettingsReadBackInBothFormsAndMissingOnesGiveTheDefault()
        {
            // A key of its own under HKEY_CURRENT_USER (Mono keeps it in a file), removed afterwards.
            string subKey = @"Software\COA.Tests." + Guid.NewGuid().ToString("N");
            string keyPath = @"HKEY_CURRENT_USER\" + subKey;
            try
            {
                // As frmMain keeps its window and frmAutoValidate its check box.
                RegEdit.SaveSetting(keyPath, "Left", 120);
                RegEdit.SaveSetting(keyPath, "AutoClose", "TRUE");
                RegEdit.SaveSetting(keyPath, "Release2", "1");

                Assert.Equal(120, RegEdit.GetSetting(keyPath, "Left", 100));
                Assert.Equal("TRUE", RegEdit.GetSetting(keyPath, "AutoClose", "FALSE"));
                // A number kept as text still reads as a number.
                Assert.Equal(1, RegEdit.GetSetting(keyPath, "Release2", 0));
                Assert.Equal(50, RegEdit.GetSetting(keyPath, "Top", 50));
                Assert.Equal("localhost", RegEdit.GetSetting(keyPath + @"\Missing", "ServerName", "localhost"));
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(subKey, false);
            }
        }
    }
}
