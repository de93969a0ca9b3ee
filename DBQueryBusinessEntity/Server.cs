namespace DBQuery.BusinessEntity
{
    /// <summary>
    /// An archive server to connect to. Connected is 1 once logged on, otherwise 0.
    /// </summary>
    public class Server
    {
        public string ServerName { get; set; }

        public int ServerPort { get; set; }

        public int Connected { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }
    }
}
