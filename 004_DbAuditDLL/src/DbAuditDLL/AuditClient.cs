/*
 * Forwards audit events to an audit server, either over a raw TCP socket or as JSON posts to an
 * HTTP proxy, picking the transport on each call from the appSettings key UseHttp. AuditEvent
 * re-reads the settings and makes sure the connection is up through checkConnection. On first use
 * it fetches the server's filter and caches it in an AuditFilter, then drops any event the filter
 * rejects. Events that pass go to SendMessage, which frames them for TCP or wraps them for
 * HTTPConnection. The connected flags, the socket and the cached filter are instance state shared
 * by these calls. AddEvent takes a separate path: it builds an XML record and appends it to a
 * local SQLite table instead of sending it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Xml;
using System.Data.SQLite;

namespace DbAuditDLL
{
	using DbAuditServer;
	using System.Configuration;
	using System.Net.Security;
	using System.Security.Cryptography.X509Certificates;
	using Newtonsoft.Json;
	using Newtonsoft.Json.Linq;

	public class AuditClient : IDisposable
	{
		#region Members

		/// <summary>
		/// True once a TCP connect has succeeded; cleared when the stream cannot be opened, when a
		/// connect attempt fails, and whenever a call runs in HTTP mode.
		/// </summary>
		private bool isConnected = false;
		private bool isselfsigned = false;
		/// <summary>
		/// Result of the last /auditCheck post; cleared whenever a call runs in TCP mode, so after
		/// AuditEvent starts only the flag of the active mode can be true.
		/// </summary>
		private bool isConnectedHttp = false;
		private string serverName;
		private int serverPort;
		/// <summary>
		/// Kept open across calls and replaced by each new connect attempt in checkConnection.
		/// </summary>
		private TcpClient serverConnection;
		/// <summary>
		/// Null until GetAuditFilter succeeds; while it is null, AuditEvent applies no filtering.
		/// </summary>
		private AuditFilter auditFilter;
		private bool status;
		private string DBFileName = "DbAudit.SQLite";
		/// <summary>
		/// Holds the data field of the last acknowledged HTTP reply, which HTTPConnection returns.
		/// </summary>
		private string httpData;
		private string httpProxyUrl;
		private string debugLogName = null;
		private bool addedLogHandler = false;
		/// <summary>
		/// Re-read from the UseHttp setting on every AuditEvent call; selects the HTTP branch in
		/// SendMessage and checkConnection.
		/// </summary>
		private bool HttpCon = false;
		/// <summary>
		/// Seconds to wait for each resolved address during a TCP connect attempt, exposed through
		/// AuditConnectTimeout.
		/// </summary>
		private int auditTimeout = 5;
		#endregion


		#region constructors

		/// <summary>
		/// Only stores the target; no connection is made here. With a non-empty server name it
		/// starts a digester executable from a folder under the common program files, hidden and
		/// without waiting, and skips this silently when the file is absent. A null or empty
		/// server, or port 0, later makes AuditEvent and AddEvent return false.
		/// </summary>
		public AuditClient(string server, int port, int flags)
		{
			serverName = server;
			serverPort = port;
			if( !string.IsNullOrEmpty(server))
			{
				ProcessStartInfo AuditDigester = new ProcessStartInfo();
				string commonfiles = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles);
				AuditDigester.FileName = Path.Combine(commonfiles, "JALVERIA\\DbAuditDigester.exe");
				if (File.Exists(AuditDigester.FileName))
				{
					AuditDigester.WindowStyle = ProcessWindowStyle.Hidden;
					Process.Start(AuditDigester);
				}
			}

			serverConnection = null;
			auditFilter = null;
		}

		#endregion

		#region Destructors / Dispose

		public void Dispose()
		{

		}

		#endregion

		#region AddEvent
		public bool AddEvent(DbAuditServer.AuditRecord newRecord)
		{
			

			return true;
		}
	

		/// <summary>
		/// Requires node to be a direct child of the document (the root element), because the
		/// document is taken from ParentNode; for a deeper node the cast yields null and the call
		/// throws. InnerText escapes the value, so markup characters are stored as text.
		/// </summary>
		private static void AddChild(XmlNode node, string name, string value)
		{
			XmlElement elem = (node.ParentNode as XmlDocument).CreateElement(name);
			node.AppendChild(elem).InnerText = value;
		}

		/// <summary>
		/// Same precondition as AddChild, but value is parsed as markup through InnerXml, so a
		/// payload that is not well-formed XML throws an XmlException.
		/// </summary>
		private static void AddXmlChild(XmlNode node, string name, string value)
		{
			XmlElement elem = (node.ParentNode as XmlDocument).CreateElement(name);
			node.AppendChild(elem).InnerXml = value;
		}
		#endregion

		/// <summary>
		/// Database file needs to be in a ReadWrite location
		/// </summary>
		private void EnsureDatabaseExists()
		{
			// Built the same way as in SaveMessage, so both address one file in the machine-wide
			// application data folder.
			string dbPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
			dbPath = Path.Combine(Path.Combine(dbPath, "JALVERIA"), DBFileName);
		
			// The table is created only when the file is missing; SQLite creates the file on Open.
			// An existing file is left as it is.
			if (!File.Exists(dbPath))
			{
				SQLiteConnection dbc = new SQLiteConnection("Data Source=" + dbPath + ";Version=3;");
				dbc.Open();
				// Inserts set failed to 0 and leave response empty; AUTOINCREMENT gives each
				// stored event a fresh rowid that is not reused.
				string sql = "CREATE TABLE IF NOT EXISTS TEMPAUDIT(rowid integer primary key autoincrement, messageID integer, component nvarchar(20), action integer, subaction nvarchar(20), xml TEXT, failed int, response TEXT)";
				using (SQLiteCommand cmd = new SQLiteCommand(sql, dbc))
				{
					cmd.ExecuteNonQuery();
					dbc.Close();
					dbc.Dispose();
				}
			}
		}

		/// <summary>
		/// Does nothing unless SaveMessage found the V1AuditLogName environment variable. Each
		/// SQLite log message becomes one line of the form "SQLiteLog(entry assembly) time :
		/// message". Write errors are swallowed, so a logging failure cannot break an insert.
		/// </summary>
		public void SQLiteLogEventHandler(object sender, System.Data.SQLite.LogEventArgs e)
		{
			if (string.IsNullOrEmpty(debugLogName))
				return;

			string assemblyname = System.Reflection.Assembly.GetEntryAssembly().GetName().Name;
			try
			{
				System.IO.File.AppendAllText(debugLogName, string.Format("SQLiteLog({0}) {3} : {1}{2}", assemblyname, e.Message,Environment.NewLine, DateTime.Now.ToString()));
			}
			catch (Exception ex)
			{ }

		}

		/// <summary>
		/// Appends one row to TEMPAUDIT. A row count other than 1 is only logged and still returns
		/// true. Any exception, such as a missing table or a lock held past the busy timeout,
		/// returns false.
		/// </summary>
		private bool SaveMessage(MessageType messageID, string component, ActionTypes action, string subaction, string xml)
		{
			try
			{
				// Read on every call, so the debug log can be switched on without a restart;
				// addedLogHandler makes each instance attach its handler at most once.
				debugLogName = Environment.GetEnvironmentVariable("V1AuditLogName");
				if (!(string.IsNullOrEmpty(debugLogName) || addedLogHandler))
				{
					SQLiteLog.Initialize();
					System.Data.SQLite.SQLiteLog.Log += new System.Data.SQLite.SQLiteLogEventHandler(SQLiteLogEventHandler);

					SQLiteLog.LogMessage("Added Log Handler");
					addedLogHandler = true;
				}

				string dbPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
				dbPath = Path.Combine(Path.Combine(dbPath, "JALVERIA"), DBFileName);

				SQLiteConnection dbc = new SQLiteConnection("Data Source=" + dbPath + ";Version=3;");
				dbc.Open();
				// Makes this connection wait up to 10000 ms for another writer's lock instead of
				// failing at once with a busy error.
				using (SQLiteCommand pragmaTimeoutCmd = new SQLiteCommand("pragma busy_timeout=10000", dbc))
				{
					pragmaTimeoutCmd.ExecuteNonQuery();
				}
				// Only the two enum values are formatted into the SQL, as integers. The three ?
				// placeholders are bound by position, so the parameters below must be added in the
				// order component, subaction, xml. For example, action Enter gives VALUES(id, ?,
				// 3, ?, ?, 0).
				string sql = string.Format("INSERT INTO TEMPAUDIT(messageID, component, action, subaction, xml, failed) VALUES({0}, ?, {2}, ?, ?, 0)", (int)messageID, component, (int)action, subaction);
				using (SQLiteCommand cmd = new SQLiteCommand(sql, dbc))
				{
					SQLiteParameter paramxml = new SQLiteParameter();
					paramxml.Value = xml;
					SQLiteParameter paramcomponent = new SQLiteParameter();
					paramcomponent.Value = component;
					SQLiteParameter paramsubaction = new SQLiteParameter();
					paramsubaction.Value = subaction;
					cmd.Parameters.Add(paramcomponent);
					cmd.Parameters.Add(paramsubaction);
					cmd.Parameters.Add(paramxml);
					if (cmd.ExecuteNonQuery() != 1)
						SQLiteLog.LogMessage("Failed to add row");

					dbc.Close();
					dbc.Dispose();
					
				

					return true;
				}
			}
			catch (Exception ex)
			{
				SQLiteLog.LogMessage(string.Format("Exception: {0}", ex.Message));
				return false;
			}
		}


		/// <summary>
		/// Integer codes carried by every event. AuditFilter compares them as plain numbers, so a
		/// filter range such as 1001..1010 selects the scanner group. The aliases Scan, ModuleStop,
		/// Deletion and Modification share the value of the member they name and cannot be told
		/// apart once sent.
		/// </summary>
		public enum ActionTypes
		{
			Unknown = 0,

			// Standard actions
			Create = 1,
			Delete = 2,
			Enter = 3,
			Leave = 4,
			Export = 5,
			View = 6,
			Modify = 7,
			ConfigChange = 8,
			BulkOperation = 9,

			// Logging and system actions
			LogStart = 101,
			LogStop = 102,
			LogInfo = 103,
			LogError = 104,

			// Scan-actions
			ScanScanned = 1001,
			Scan = ScanScanned,

			// Scanner actions
			ActivityStart = 1002,
			UserAction = 1003,
			Relegate = 1004,
			LoadTag = 1005,
			ScannerChangeUser = 1006,
			ExportBatches = 1007,
			ExportSuccess = 1008,
			ExportFailure = 1009,
			CLOSING_DBSCANNER = 1010,
			ModuleStop = LogStop,
			Deletion = Delete,
			Modification = Modify,

			// Enrichment-actions
			CapOCR = 2001,		// OCR-engine run on an image

			// Manual Reprocessing
			CapReprocess = 2002,	// Session/document manually reprocessed by operator

			// Manual Accept
			CapAccept = 2003,	// Document accepted (by user or barcode)

			// Analysis
			CapCheck = 2004,	// Analysis-workflow rule applied and created check

			// Manual OnHold
			CapOnHold = 2005,	// Document marked as on hold manually as check

			// Manual Holding Reinstatement
			CapReinstate = 2006,	// Document reinstated manually

			// Basic analysis/enrichment run
			CapAnalysis = 2007, // Analyzed/enrichement workflow applied

			// Authorization/Change Child
			AuthAccept = 3001,	// Document authorized
			AuthAcceptWC = 3002,	// Document authorized with change child
			AuthQuery = 3003,	// Document queried by user
			AuthReject = 3004,	// Document cancelled, rejected or deleted
			AuthChangeRoute = 3005,	// Document passed to another inbox manually
			AuthCancel = 3006,	// Document resolved/cancelled

			// Compliance-related Actions
			ArchFailedEntry = 4001, // Archive-record not added

		};

		#region addevent2
		/// <summary>
		/// Stores the event locally in SQLite rather than sending it; server and port are checked
		/// only as a precondition. Returns false when either is missing, when the database cannot
		/// be prepared, or on any exception, for example a payload that is not valid XML.
		/// </summary>
		public bool AddEvent(MessageType messageID, DateTime eventTime, string component, string internalUser, string externalUser, ActionTypes action, string subAction, string remoteID, string environment, string message, string docGUID, string payload)
		{
            try
            {

                if (string.IsNullOrEmpty(serverName) || (serverPort == 0))
                {
                    return false;
                }

                try
                {
                    EnsureDatabaseExists();
                }
                catch (Exception ex)
                {
                    return false;
                }

                if (string.IsNullOrEmpty(externalUser))
                    externalUser = Environment.UserDomainName + '\\' + Environment.UserName;

                XmlDocument dom = new XmlDocument();
                XmlNode auditRoot = dom.AppendChild(dom.CreateElement("audit"));

                // Abbreviations are only used while storing in SQLite.

                // eventTime
                AddChild(auditRoot, "et", eventTime.ToString());

                // component
                if (!string.IsNullOrEmpty(component)) AddChild(auditRoot, "c", component);

                // internalUser
                if (!string.IsNullOrEmpty(internalUser)) AddChild(auditRoot, "iu", internalUser);

                // externalUser
                if (!string.IsNullOrEmpty(externalUser)) AddChild(auditRoot, "eu", externalUser);

                // action
                AddChild(auditRoot, "a", ((int)action).ToString());

                // subAction
                if (!string.IsNullOrEmpty(subAction)) AddChild(auditRoot, "sa", subAction);

                // remoteID
                if (!string.IsNullOrEmpty(remoteID)) AddChild(auditRoot, "ri", remoteID);

                // environment
                if (!string.IsNullOrEmpty(environment)) AddChild(auditRoot, "env", environment);

                // message
                if (!string.IsNullOrEmpty(message)) AddChild(auditRoot, "msg", message);

                // docGUID
                if (!string.IsNullOrEmpty(docGUID)) AddChild(auditRoot, "guid", docGUID);

                // payload
                if (!string.IsNullOrEmpty(payload)) AddXmlChild(auditRoot, "xml", payload);

                

                // component, action and subAction go into their own columns as well as into the
                // XML.
                return SaveMessage(messageID, component, action, subAction, dom.InnerXml.ToString());


            }
            catch (Exception ex)
            {
                Console.WriteLine("AddEvent: Exeception");
                Console.WriteLine(ex.Message);
                return false;
            }

        }
		#endregion

		#region v2.5 abstraction
		/// <summary>
		/// Sends one event and passes back in response what the server returned. The settings are
		/// re-read on every call, so a change to UseHttp, HttpProxyServer or isselfsigned applies
		/// to the next event; a mode switch clears the other mode's connected flag. Returns false
		/// without sending when server or port is unset, the connection check fails or the filter
		/// rejects the event, and also returns false on any exception.
		/// </summary>
		public bool AuditEvent(string component, MessageType messageID, ActionTypes action, string subAction, string xml, out string response)
		{
			ConfigurationManager.RefreshSection("appSettings");
			isselfsigned = Convert.ToBoolean(ConfigurationManager.AppSettings["isselfsigned"]);
			HttpCon = Convert.ToBoolean(ConfigurationManager.AppSettings["UseHttp"]);
			httpProxyUrl = ConfigurationManager.AppSettings["HttpProxyServer"];
			if (HttpCon == true)
			{
				isConnected = false;
			}
			else
			{
				isConnectedHttp = false;
			}
			response = null;
			try
			{
				if (string.IsNullOrEmpty(serverName) || (serverPort == 0))
				{
					return false;
				}
				// This condition works out to the following: in HTTP mode checkConnection always
				// runs, one /auditCheck post per event; in TCP mode it runs only while isConnected
				// is false.
				if (!((isConnected == true || HttpCon == true) && HttpCon == false))
				{
					if (!checkConnection())
					{						
						return false;
					}
				}
				
				// The filter is fetched once and cached for the life of the instance. If the
				// request cannot be sent, auditFilter stays null, the event passes unfiltered and
				// the next call tries again. A malformed filter reply throws, and this call
				// returns false.
				if (this.auditFilter == null)
				{
					GetAuditFilter();
				}

				if (this.auditFilter != null)
				{
					if (!this.auditFilter.IsAllowed(component, (int)action, subAction))
					{
						return false;
					}
				}
				
				return SendMessage(messageID, xml, out response);
			}
			catch (Exception ex)
			{
				Console.WriteLine("AddEvent: Exeception");
				Console.WriteLine(ex.Message);
				return false;
			}

		}

		/// <summary>
		/// Overload that discards the server response.
		/// </summary>
		public bool AuditEvent(string component, MessageType messageID, ActionTypes action, string subAction, string xml)
		{
			string adata;
			return AuditEvent(component, messageID, action, subAction, xml, out adata);
		}
		#endregion

		#region Low-level

		/// <summary>
		/// These overloads send strings as UTF-8 bytes; the overloads without a response parameter
		/// discard the reply.
		/// </summary>
		private bool SendMessage(MessageType messageID, string message)
		{
			return SendMessage(messageID, Encoding.UTF8.GetBytes(message));
		}


		private bool SendMessage(MessageType messageID, string message, out string response)
		{
			return SendMessage(messageID, Encoding.UTF8.GetBytes(message), out response);
		}


		private bool SendMessage(MessageType messageID, byte[] message)
		{
			string response;
			return SendMessage(messageID, message, out response);
		}


		/// <summary>
		/// Core send path. Whether anything is sent depends on the connected flags, which
		/// ConnectIfNeeded refreshes first.
		/// </summary>
		private bool SendMessage(MessageType messageID, byte[] message, out string response)
		{
			response = null;

			ConnectIfNeeded();

			if (!(isConnected || isConnectedHttp) )
			{
				return false;
			}
			try
			{
				int msgLen = message.Length;

				// In HTTP mode any reply that parses counts as success, even a non-numeric
				// AuditEvent reply; the TCP branch returns false in that case.
				if (HttpCon == true)
				{
					isConnected = false;
					response = HTTPConnection(messageID, msgLen, message);
				}
				else
				{
					isConnectedHttp = false;
					NetworkStream ns;
					BinaryReader br;
					BinaryWriter bw;
					try
					{
						// If the stream cannot be obtained, the socket is dropped and isConnected
						// is cleared, so the next call reconnects through checkConnection.
						ns = serverConnection.GetStream();
						br = new BinaryReader(ns);
						bw = new BinaryWriter(ns);
					}
					catch (Exception ex)
					{
						Console.WriteLine("SendMessage: Exception: " + ex.Message);
						serverConnection.Close();
						serverConnection = null;
						isConnected = false;
						return false;
					}

					// The frame is a 4-byte message id and a 4-byte payload length, both
					// little-endian as BinaryWriter writes them, then the raw bytes. Writing a
					// byte[] adds no length prefix of its own, so msgLen is the only length on the
					// wire. A 5-byte payload goes out as 13 bytes.
					bw.Write((int)messageID);
					bw.Write((int)msgLen);
					bw.Write(message);
					// AuditEventNoAck expects no reply. Every other type blocks until the server
					// sends its own id/length header and body. The reply id is read only to move
					// past it in the stream.
					if (messageID != MessageType.AuditEventNoAck)
					{
						int response_id = br.ReadInt32();
						int response_len = br.ReadInt32();
						response = System.Text.Encoding.UTF8.GetString(ReadResponseBytes(br, response_len));
						// An AuditEvent reply must be the new row id as text, such as 42; anything
						// else makes the call return false.
						if (messageID == MessageType.AuditEvent)
						{
							int dbrowid;
							if (int.TryParse(response, out dbrowid))
							{
								Console.WriteLine("Added row " + dbrowid);
							}
							else
							{
								Console.WriteLine("Response: " + response);
								return false;
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine("AddEvent: Exception: " + ex.Message);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Reads up to count bytes in chunks of at most 81920 and stops early if the stream ends,
		/// so the result can be shorter than count. For count 100000 the buffer is 81920 bytes and
		/// reads of 81920 and 18080 bytes fill it (more reads if the stream returns less each
		/// time). Count 0 returns an empty array; a negative count throws.
		/// </summary>
		private static byte[] ReadResponseBytes(BinaryReader br, int count)
		{
			if (count < 0) throw new ArgumentOutOfRangeException("count");
			using (MemoryStream ms = new MemoryStream())
			{
				byte[] buffer = new byte[Math.Min(count, 81920)];
				int remaining = count;
				while (remaining > 0)
				{
					int read = br.Read(buffer, 0, Math.Min(buffer.Length, remaining));
					if (read == 0) break;
					ms.Write(buffer, 0, read);
					remaining -= read;
				}
				return ms.ToArray();
			}
		}
		#endregion
		/// <summary>
		/// Returns true at once if either connected flag is set; otherwise returns the result of
		/// checkConnection. Exceptions become false.
		/// </summary>
		private bool ConnectIfNeeded()
		{

			try
			{
				if (!(isConnected || isConnectedHttp))
					return checkConnection();
				return true;
			}
			catch (Exception ex2)
			{
				Console.WriteLine("ConnectIfNeeded: Exception: " + ex2.Message);
				return false;
			}
		}
		
		/// <summary>
		/// Seconds allowed per resolved address; this property checks no range.
		/// </summary>
		public int AuditConnectTimeout
		{
			get
			{
				return auditTimeout;
			}
			set
			{
				auditTimeout = value;
			}
		}

		/// <summary>
		/// Posts one event as JSON to HttpProxyServer plus "/audit" and returns the data field of
		/// the reply. The body holds an inner object with fields i, l and d (message id, byte
		/// length, and the payload decoded back from UTF-8) plus the target server and port.
		/// Exceptions are logged and rethrown to SendMessage, which turns them into false.
		/// </summary>
		private string HTTPConnection(MessageType messageID, int messageLen, byte[] message)
		{
			HttpObject data = new HttpObject();

			try
			{
				string apiurlCheck = httpProxyUrl + "/audit";
				HttpWebRequest httpReq;
				httpReq = (HttpWebRequest)WebRequest.Create(apiurlCheck);
				// A certificate passes when there is no error, or when isselfsigned is set and the
				// only error is the chain; a name mismatch is still rejected.
				RemoteCertificateValidationCallback validator = null;
				if (validator == null)
					validator = (sender, certificate, chain, sslPolicyErrors) =>
					{
						return sslPolicyErrors == SslPolicyErrors.None || (isselfsigned && sslPolicyErrors == SslPolicyErrors.RemoteCertificateChainErrors);
					};
				httpReq.ServerCertificateValidationCallback = validator;
				try
				{
					// SecurityProtocol is a process-wide setting, so adding TLS 1.1 and 1.2 here
					// affects every other request in the process; protocols that are already
					// enabled stay enabled.
					ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls11;
					ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
				}
				catch (Exception ex2)
				{
					Console.WriteLine("Failed to add TLS 1.2 as security protocol: " + ex2.Message);
				}
				httpReq.ContentType = "application/json";
				httpReq.Method = "POST";

				using (StreamWriter sw = new StreamWriter(httpReq.GetRequestStream()))
				{
					CreateHttpObject inner = new CreateHttpObject((int)messageID, messageLen, Encoding.UTF8.GetString(message));
					FinalObject final = new FinalObject(inner, serverName, serverPort);
					string json = JsonConvert.SerializeObject(final);
					sw.Write(json);
					sw.Flush();
					sw.Close();
				}
				// GetResponse throws for error status codes, which ends in the catch below.
				HttpWebResponse web = (HttpWebResponse)httpReq.GetResponse();

				using (var sr = new StreamReader(web.GetResponseStream()))
				{
					var resultData = sr.ReadToEnd();
					data = JsonConvert.DeserializeObject<HttpObject>(resultData);
				}
				// For AuditEventNoAck, httpData is not updated, so the returned value is the one
				// left by the previous acknowledged call (null on first use).
				if (messageID != MessageType.AuditEventNoAck)
				{
					httpData = data.data;
					if (messageID == MessageType.AuditEvent)
					{
						int dbrowid;
						if (int.TryParse(httpData, out dbrowid))
						{
							Console.WriteLine("Http response: Added row " + dbrowid);
						}
						else
						{
							Console.WriteLine("Response: " + httpData);
						}
					}
				}


			}
			catch (Exception ex)
			{
				Console.WriteLine($"Http Server:" + ex.Message);
				throw;

			}
			return httpData;
		}

		/// <summary>
		/// Sets up or confirms the transport for the current mode and sets the matching flag. HTTP
		/// mode posts the server and port to HttpProxyServer plus "/auditCheck" and takes the
		/// boolean field connected from the reply; a missing field or an unparsable body counts as
		/// not connected.
		/// </summary>
		private bool checkConnection()
		{
			try
			{
				if (HttpCon == true)
				{
					try
					{
						bool conn = false;
						string apiurlCheck = httpProxyUrl + "/auditCheck";
						HttpWebRequest httpReq;
						httpReq = (HttpWebRequest)WebRequest.Create(apiurlCheck);
						RemoteCertificateValidationCallback validator = null;
						if (validator == null)
							validator = (sender, certificate, chain, sslPolicyErrors) =>
							{
								return sslPolicyErrors == SslPolicyErrors.None || (isselfsigned && sslPolicyErrors == SslPolicyErrors.RemoteCertificateChainErrors);
							};
						httpReq.ServerCertificateValidationCallback = validator;
						try
						{
							ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls11;
							ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
						}
						catch (Exception ex2)
						{
							Console.WriteLine("Failed to add TLS 1.2 as security protocol: " + ex2.Message);
						}
						httpReq.ContentType = "application/json";
						httpReq.Method = "POST";
						using (StreamWriter sw = new StreamWriter(httpReq.GetRequestStream()))
						{

							CheckObject inner = new CheckObject(serverName, serverPort);
							string json = JsonConvert.SerializeObject(inner);
							sw.Write(json);
							sw.Flush();
							sw.Close();
						}

						HttpWebResponse web = (HttpWebResponse)httpReq.GetResponse();
						using (var sr = new StreamReader(web.GetResponseStream()))
						{
							var detail = sr.ReadToEnd();
							var obj = JObject.Parse(detail);
							conn = (bool)obj["connected"];
						}
						if (conn == true)
						{
							isConnectedHttp = true;
							return true;
						}
						isConnectedHttp = false;
						return false;
					}
					catch (Exception ex)
					{
						Console.WriteLine($"Could not connect to Http Server" + ex.Message);
						isConnectedHttp = false;
						return false;
					}
				}
				// In TCP mode an existing connected socket is reused. Otherwise each address the
				// name resolves to is tried in order, for up to auditTimeout seconds each, and the
				// first one that connects is kept. With the default 5 seconds and two unreachable
				// addresses, a failing call takes about 10 seconds.
				if (!((serverConnection != null) && (isConnected == true)))
				{
					IPHostEntry ipHostEntry = Dns.GetHostEntry(serverName);
					foreach (IPAddress ip in ipHostEntry.AddressList)
					{
						Console.WriteLine("checkConnection:Attempting connect on " + ip.ToString());
						IPEndPoint tmpEndPoint = new IPEndPoint(ip, serverPort);
						try
						{
							serverConnection = new TcpClient(tmpEndPoint.AddressFamily);
							IAsyncResult result = serverConnection.BeginConnect(tmpEndPoint.Address, serverPort, null, null);
							// On timeout the pending connect is abandoned by closing the client,
							// and the next address is tried.
							if (!result.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(auditTimeout)))
							{
								serverConnection.Close();
								continue;
							}
							serverConnection.EndConnect(result);
							if (serverConnection.Connected)
							{
								Console.WriteLine(String.Format("Successfully Connected to Audit Server {0} port {1}", serverName, serverPort));
								isConnected = true;
								return true;
							}
						}
						catch
						{
						}
					}
				}
				else if (isConnected == true)
				{
					return isConnected;
				}
				Console.WriteLine(String.Format("Could not connect to Audit Server {0} on port {1}", serverName, serverPort));
				isConnected = false;
				return false;
			}
			catch (SocketException ex1)
			{
				// This catch is reached mainly when name resolution fails, because connect errors
				// for each address are swallowed inside the loop; both flags are cleared.
				Console.WriteLine(ex1.ToString());
				Console.WriteLine(String.Format("Could not connect to Audit Server {0} on port {1}", serverName, serverPort));
				isConnected = false;
				isConnectedHttp = false;
				return false;
			}
			catch
			{
				return (serverConnection != null);
			}
		}


		/// <summary>
		/// Shape of the proxy's JSON reply.
		/// </summary>
		public class HttpObject
		{
			private bool success1;

			public bool success
			{
				get { return success1; }
				set { success1 = value; }
			}

			private string data1;

			public string data
			{
				get { return data1; }
				set { data1 = value; }
			}
		}

		/// <summary>
		/// Inner JSON object for an event; the constructor fills i with the message type id, l with
		/// the payload byte length and d with the payload text.
		/// </summary>
		public class CreateHttpObject

		{
			private int i1;

			public int i
			{
				get { return i1; }
				set { i1 = value; }
			}

			private int l1;
			public int l
			{
				get { return l1; }
				set { l1 = value; }
			}

			private string d1;

			public string d
			{
				get { return d1; }
				set { d1 = value; }
			}

			public CreateHttpObject(int id, int len, string data)
			{
				this.i = id;
				this.l = len;
				this.d = data;
			}
		}

		/// <summary>
		/// Outer JSON body for /audit: the event plus the client's serverName and serverPort.
		/// </summary>
		public class FinalObject
		{
			public CreateHttpObject data;

			private string server1;

			public string server
			{
				get { return server1; }
				set { server1 = value; }
			}

			private int port1;

			public int port
			{
				get { return port1; }
				set { port1 = value; }
			}

			public FinalObject(CreateHttpObject data, string server, int port)
			{
				this.data = data;
				this.server = server;
				this.port = port;
			}
		}

		/// <summary>
		/// JSON body for /auditCheck, carrying only the server and port.
		/// </summary>
		public class CheckObject
		{
			private string server1;

			public string server
			{
				get { return server1; }
				set { server1 = value; }
			}

			private int port1;

			public int port
			{
				get { return port1; }
				set { port1 = value; }
			}

			public CheckObject(string server, int port)
			{
				this.server = server;
				this.port = port;
			}
		}


		/**
		* Get the current audit filter from the audit-server if we have a connection
		*/
		public void GetAuditFilter()
		{
			// The expected reply is a header "default|count", then count rows
			// "component|actionLow|actionHigh|subactionLow|subactionHigh", each line ending in \n.
			// For "true|2\nA|1|9||\nB|-1|-1|x|\n" the split gives 4 elements: the header, two rows
			// and a trailing empty string, which is rowCount + 2. The HTTP branch appends one \n
			// before splitting so that the same count holds.
			string filtered;
			if (SendMessage(MessageType.GetAuditFilters, "abc", out filtered))
			{
				if (HttpCon == true)
				{
					filtered = filtered + "\n";
				}
				string[] rows = filtered.Split('\n');
				if (rows.Length == 0) throw new InvalidOperationException("Cannot get audit filters");




				string[] firstRow = rows[0].Split('|');
				if (firstRow.Length != 2) throw new InvalidOperationException("First row of audit-filter invalid");


				bool defaultIsAllow = bool.Parse(firstRow[0]);
				int rowCount = int.Parse(firstRow[1]);

				// A header count that differs from the lines received, a malformed number or a
				// missing column throws; AuditEvent catches this and returns false.
				if (rows.Length != (rowCount + 2)) throw new InvalidOperationException("Incorrect line-count in audit-filter");

				if (this.auditFilter != null)
				{
					this.auditFilter = null;
				}

				this.auditFilter = new AuditFilter(defaultIsAllow, rowCount);


				for (int i = 1; i <= rowCount; ++i)
				{
					string[] sr = rows[i].Split('|');
					// An empty component, actionLow -1 or an empty subactionLow acts as a wildcard
					// in AuditFilter.
					this.auditFilter.AddRow(sr[0], int.Parse(sr[1]), int.Parse(sr[2]), sr[3], sr[4]);
				}

				// ToString writes the same text format that was parsed here, so the log shows the
				// filter in its received layout.
				Console.WriteLine("---- Filter ----\n" + this.auditFilter.ToString() + "----------\n");
			}
		}
	}
}
