namespace DbAuditServer
{
	/// <summary>
	/// A whole audit record; AuditClient.AddEvent(AuditRecord) accepts one but reads nothing from it.
	/// </summary>
	public class AuditRecord
	{
	}
}
