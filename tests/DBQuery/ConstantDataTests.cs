/*
 * Checks that ConstantData reads PermitExtendedResult and MaximumRows from the Display subkey of
 * the application's key under VB and VBA Program Settings in HKEY_CURRENT_USER, with defaults when
 * values are missing or not numbers.
 */
using System;
using DBQuery.Common;
using Microsoft.Win32;
using Xunit;

namespace Security.Tests.DBQueryCommon
{
	/// <summary>
	/// ApplicationName is static, so this test shares the non-parallel collection.
	/// </summary>
	[Collection("DBQuery statics")]
	public class ConstantDataTests
	{
		[Fact]
		public void DisplaySettingsAreReadFromTheApplicationsVbSettings()
		{
			string previousName = ConstantData.ApplicationName;
			// A fresh GUID name starts with no stored key, so the defaults show first; finally
			// restores the name and deletes the tree.
			ConstantData.ApplicationName = "DBQueryTests-" + Guid.NewGuid().ToString("N");
			string appKey = @"Software\VB and VBA Program Settings\" + ConstantData.ApplicationName;
			try
			{
				// Nothing stored: extended results off, 50 rows.
				Assert.False(ConstantData.PermitExtendedResult);
				Assert.Equal(50, ConstantData.MaximumRows);

				using (RegistryKey display = Registry.CurrentUser.CreateSubKey(appKey + @"\Display"))
				{
					display.SetValue("PermitExtendedResult", "True");
					display.SetValue("MaximumRows", "120");
					// Values written mid-test show up at once, so the properties are read again on
					// each access.
					Assert.True(ConstantData.PermitExtendedResult);
					Assert.Equal(120, ConstantData.MaximumRows);

					// A stored row count that is not a number falls back to 50.
					display.SetValue("MaximumRows", "many");
					Assert.Equal(50, ConstantData.MaximumRows);
				}
			}
			finally
			{
				ConstantData.ApplicationName = previousName;
				Registry.CurrentUser.DeleteSubKeyTree(appKey, false);
			}
		}
	}
}
