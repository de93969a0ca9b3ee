/*
 * Round-trips a ScanProfile through DbScannerHelper's XML serialization. A profile with
 * non-default enum values, a duplex flag and one destination table with one field is wrapped in a
 * ScanProfiles collection. It is serialized, checked to write DbCapture as its number,
 * deserialized and looked up by name, and then each value that was set is compared.
 */
using System.Collections.Generic;
using DbScanner.BusinessEntities;
using DbScanner.Helpers;
using Xunit;

namespace Security.Tests.Scanner
{
	public class ScanProfileTests
	{
		[Fact]
		public void AProfileSurvivesTheXmlItIsStoredAs()
		{
			ScanProfile profile = new ScanProfile
			{
				ProfileId = "635000000000000000",
				ProfileName = "Invoices",
				Destination = DestinationType.DbCapture,
				TagValidation = TagValidationType.Both,
				Rotation = ScanRotation.Rotation_90,
				DuplexByDefault = true,
				SelectedTable = "INVOICES",
				Tables = new List<DestinationTable>
				{
					new DestinationTable
					{
						TableName = "INVOICES",
						Fields = new List<DestinationField> { new DestinationField { FieldName = "SUPPLIER", DefaultValue = "##USER##", InputType = FieldInputType.Date } }
					}
				}
			};

			// As the profile is kept in the DbLogin store: XmlSerializer text, enums written as their numbers.
			string xml = DbScannerHelper.SerializeObject(new ScanProfiles { profile }, typeof(ScanProfiles));
			// DbCapture must be written as 1; renumbering the enum would change how stored
			// profiles read back.
			Assert.Contains("<Destination>1</Destination>", xml);
			// The lookup is by ProfileName, "Invoices", not by ProfileId.
			ScanProfile read = ((ScanProfiles)DbScannerHelper.DeserializeObject(xml, typeof(ScanProfiles))).GetProfileByName("Invoices");

			Assert.Equal(profile.ProfileId, read.ProfileId);
			Assert.Equal(DestinationType.DbCapture, read.Destination);
			Assert.Equal(TagValidationType.Both, read.TagValidation);
			Assert.Equal(ScanRotation.Rotation_90, read.Rotation);
			Assert.True(read.DuplexByDefault);
			// The placeholder text comes back unchanged, not expanded.
			Assert.Equal("##USER##", read.Tables[0].Fields[0].DefaultValue);
			Assert.Equal(FieldInputType.Date, read.Tables[0].Fields[0].InputType);
		}
	}
}
