/*
 * Checks AuditFilter's rule table. A filter is built with a default verdict and a declared row
 * count, and any call that matches an added row gets the opposite of that default. The filter
 * refuses use until exactly the declared number of rows has been added.
 */
using System;
using DbAuditServer;
using Xunit;

namespace Security.Tests.DbAudit
{
	public class AuditFilterTests
	{
		[Fact]
		public void AMatchingRowInvertsTheDefault()
		{
			AuditFilter allow = new AuditFilter(true, 3);
			allow.AddRow("Scanner", 5, 7, "", "");		// one component (any case), an action range
			allow.AddRow("", -1, 0, "Batch", "");		// any component and action, one subaction (any case)
			allow.AddRow("Viewer", -1, 0, "b", "d");	// a subaction range

			// "scanner" matches the Scanner row ignoring case and 6 lies in 5..7, so the default
			// true flips to false; 8 is outside the range and stays true.
			Assert.False(allow.IsAllowed("scanner", 6, null));
			Assert.True(allow.IsAllowed("Scanner", 8, null));
			Assert.True(allow.IsAllowed("Other", 6, null));
			// "batch" matches the Batch row ignoring case, but "Batches" is not that subaction, so
			// it keeps the default.
			Assert.False(allow.IsAllowed("Other", 999, "batch"));
			Assert.True(allow.IsAllowed("Other", 999, "Batches"));
			// "c" falls between "b" and "d"; "e" is past the range.
			Assert.False(allow.IsAllowed("Viewer", 1, "c"));
			Assert.True(allow.IsAllowed("Viewer", 1, "e"));

			AuditFilter deny = new AuditFilter(false, 1);
			deny.AddRow("Scanner", -1, 0, "", "");
			// With a false default, a matching row turns the answer to true.
			Assert.True(deny.IsAllowed("Scanner", 1, null));
			Assert.False(deny.IsAllowed("Viewer", 1, null));
		}

		[Fact]
		public void RowCountMustMatchTheDeclaredCount()
		{
			AuditFilter f = new AuditFilter(true, 1);
			// Querying before the one declared row exists throws, and so does adding a second row.
			Assert.Throws<InvalidOperationException>(() => f.IsAllowed("Scanner", 1, null));
			f.AddRow("Scanner", 1, 1, "", "");
			Assert.Throws<InvalidOperationException>(() => f.AddRow("Viewer", 1, 1, "", ""));
		}
	}
}
