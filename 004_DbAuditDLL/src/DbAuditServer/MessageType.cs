namespace DbAuditServer
{
	/// <summary>
	/// Message ids of the audit protocol: sent as the first Int32 of every message to the audit server
	/// and stored in the local queue (TEMPAUDIT.messageID).
	/// </summary>
	public enum MessageType
	{
		Info = 1,				// an event queued locally and forwarded later; answered with its row id
		AuditEvent = 2,			// an event sent directly; answered with its row id
		AuditEventNoAck = 3,	// an event sent directly; not answered
		GetAuditFilters = 4,	// answered with the audit filter text
	}
}
