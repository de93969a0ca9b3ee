// Stands in for the audit server that AuditClient (004_DbAuditDLL) talks to over TCP.
// Listens on 127.0.0.1 at the port the caller gives (0: any free port, see Port). Each message is
// Int32 message id, Int32 length, UTF-8 body; every message except AuditEventNoAck is answered in the
// same form. GetAuditFilters is answered with the filter text ("default|N\n" then N rows
// "component|actionLow|actionHigh|subLow|subHigh\n"); events are stored and answered with their row id.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using DbAuditServer;

namespace DbAuditStub
{
	public class AuditStubRecord
	{
		public int RowId;
		public MessageType MessageId;
		public string Body;
	}

	public class AuditServer : IDisposable
	{
		private readonly TcpListener listener;
		private readonly string storeFile;
		private readonly List<AuditStubRecord> records = new List<AuditStubRecord>();
		private readonly List<string> filterRows = new List<string>();
		private readonly List<TcpClient> clients = new List<TcpClient>();
		private bool stopped;

		public bool FilterDefaultIsAllow = true;

		/// <param name="port">port on 127.0.0.1; 0 picks a free one</param>
		/// <param name="storeFile">if not null, each stored event is also appended to this file as one line
		/// "rowid TAB messageid TAB body" (backslash, tab, CR and LF in the body escaped as \\ \t \r \n)</param>
		public AuditServer(int port, string storeFile)
		{
			this.storeFile = storeFile;
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Port = ((IPEndPoint)listener.LocalEndpoint).Port;
			new Thread(AcceptLoop) { IsBackground = true }.Start();
		}

		public int Port { get; private set; }

		public void AddFilterRow(string component, int actionLow, int actionHigh, string subactionLow, string subactionHigh)
		{
			lock (filterRows)
				filterRows.Add(string.Join("|", component, actionLow, actionHigh, subactionLow, subactionHigh));
		}

		public AuditStubRecord[] Records
		{
			get { lock (records) return records.ToArray(); }
		}

		private void AcceptLoop()
		{
			try
			{
				while (true)
				{
					TcpClient client = listener.AcceptTcpClient();
					lock (clients)
					{
						if (stopped) { client.Close(); return; }
						clients.Add(client);
					}
					new Thread(() => Serve(client)) { IsBackground = true }.Start();
				}
			}
			catch (SocketException) { }
			catch (ObjectDisposedException) { }
		}

		private void Serve(TcpClient client)
		{
			try
			{
				NetworkStream ns = client.GetStream();
				BinaryReader br = new BinaryReader(ns);
				BinaryWriter bw = new BinaryWriter(ns);
				while (true)
				{
					MessageType id = (MessageType)br.ReadInt32();
					int len = br.ReadInt32();
					byte[] body = br.ReadBytes(len);
					if (body.Length != len)
						break;
					string reply = id == MessageType.GetAuditFilters ? FilterText() : Store(id, Encoding.UTF8.GetString(body));
					if (id == MessageType.AuditEventNoAck)
						continue;
					byte[] data = Encoding.UTF8.GetBytes(reply);
					bw.Write((int)id);
					bw.Write(data.Length);
					bw.Write(data);
				}
			}
			catch (IOException) { }
			catch (ObjectDisposedException) { }
			finally
			{
				client.Close();
			}
		}

		private string FilterText()
		{
			lock (filterRows)
			{
				StringBuilder sb = new StringBuilder();
				sb.Append(FilterDefaultIsAllow ? "true" : "false").Append('|').Append(filterRows.Count).Append('\n');
				foreach (string row in filterRows)
					sb.Append(row).Append('\n');
				return sb.ToString();
			}
		}

		private string Store(MessageType id, string body)
		{
			lock (records)
			{
				AuditStubRecord rec = new AuditStubRecord { RowId = records.Count + 1, MessageId = id, Body = body };
				records.Add(rec);
				if (storeFile != null)
				{
					string escaped = body.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "\\r").Replace("\n", "\\n");
					File.AppendAllText(storeFile, rec.RowId + "\t" + (int)id + "\t" + escaped + "\n", Encoding.UTF8);
				}
				return rec.RowId.ToString();
			}
		}

		public void Dispose()
		{
			lock (clients)
			{
				stopped = true;
				listener.Stop();
				foreach (TcpClient c in clients)
					c.Close();
			}
		}
	}
}
