namespace DBQuery.BusinessEntity
{
    /// <summary>
    /// A logged-on archive session: the user, the token the logon returned, and the document types
    /// the session may see. The caller creates DocumentTypes before they are built.
    /// </summary>
    public class Session
    {
        public string Username { get; set; }

        public int Token { get; set; }

        public DocumentTypes DocumentTypes { get; set; }
    }
}
