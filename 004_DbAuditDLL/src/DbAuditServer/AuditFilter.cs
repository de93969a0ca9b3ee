/*
 * Holds the event filter the client receives from the audit server and decides whether one event
 * may be sent. Rows are added one at a time, up to the count given at construction. IsAllowed and
 * ToString both throw until every row is present. A matching row inverts the default: with
 * DefaultIsAllow true the rows list what is blocked, and with it false they list what is allowed.
 */
namespace DbAuditServer
{
	public class AuditFilter
	{
		public bool		DefaultIsAllow { get; private set; }

		private AuditFilterRow[]	filterRows =  null;
		private int					currentRow = 0;

		public AuditFilter(bool defaultIsAllow, int rowCount)
		{
			DefaultIsAllow = defaultIsAllow;
			filterRows = new AuditFilterRow[rowCount];
			currentRow = 0;
		}


		/// <summary>
		/// Throws once more rows arrive than the constructor was told to expect.
		/// </summary>
		public void AddRow(string component, int actionLow, int actionHigh, string subactionLow, string subactionHigh)
		{
			if ((currentRow) >= filterRows.Length)
			{
				throw new System.InvalidOperationException("Too many filter-rows");
			}

			filterRows[currentRow++] = new AuditFilterRow(component, actionLow, actionHigh, subactionLow, subactionHigh);
		}


		public void CheckAllRowsAdded()
		{
			if (currentRow != filterRows.Length)
			{
				throw new System.InvalidOperationException("Not all filter-rows have been added");
			}
		}


		public override string ToString()
		{
			CheckAllRowsAdded();

			var sb = new System.Text.StringBuilder(10 + (100 * filterRows.Length));

			sb.AppendFormat("{0}|{1}\n", DefaultIsAllow ? "true" : "false", filterRows.Length);

			foreach (var fr in filterRows)
			{
				sb.AppendFormat("{0}|{1}|{2}|{3}|{4}\n", fr.Component, fr.ActionLow, fr.ActionHigh, fr.SubactionLow, fr.SubactionHigh);
			}

			return sb.ToString();
		}


		/// <summary>
		/// Example: the default is true and one row has an empty component, actions 1001..1010 and
		/// no subaction. Action 1005 matches that row and is refused; action 3 matches nothing and
		/// passes.
		/// </summary>
		public bool IsAllowed(string component, int action, string subaction)
		{
			CheckAllRowsAdded();

			foreach (var filterRow in filterRows)
			{
				if (filterRow.Matches(component, action, subaction))
				{
					return !DefaultIsAllow;
				}
			}

			return DefaultIsAllow;
		}


		private class AuditFilterRow
		{
			public string	Component { get; private set; }
			public int		ActionLow { get; private set; }
			public int		ActionHigh { get; private set; }
			public string	SubactionLow { get; private set; }
			public string	SubactionHigh { get; private set; }


			public AuditFilterRow(string component, int actionLow, int actionHigh, string subactionLow, string subactionHigh)
			{
				Component = component;
				ActionLow = actionLow;
				ActionHigh = actionHigh;
				SubactionLow = subactionLow;
				SubactionHigh = subactionHigh;
			}


			/// <summary>
			/// A row field that is empty, or an actionLow of -1, matches anything. Component and a
			/// single subaction are compared ordinally, ignoring case. A subaction range uses
			/// culture-sensitive CompareTo and needs a non-null subaction.
			/// </summary>
			public bool Matches(string component, int action, string subaction)
			{
				if (! string.IsNullOrEmpty(Component))
				{
					if (! Component.Equals(component, System.StringComparison.OrdinalIgnoreCase)) return false;
				}

				if (ActionLow != -1)
				{
					if ((action < ActionLow) || (action > ActionHigh)) return false;
				}

				if (!string.IsNullOrEmpty(SubactionLow))
				{
					if ( string.IsNullOrEmpty(SubactionHigh) )
					{
						if (! SubactionLow.Equals(subaction, System.StringComparison.OrdinalIgnoreCase)) return false;
					}
					else
					{
						if ((subaction.CompareTo(SubactionLow) < 0) || (subaction.CompareTo(SubactionHigh) > 0)) return false;
					}
				}

				return true;
			}
		}
	}
}
