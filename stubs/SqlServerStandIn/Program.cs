// A stand-in for SQL Server, for BuildDB and GenerateDBScripts on machines without SQL Server.
// It is not SQL Server and runs no queries. It speaks just enough TDS for SqlClient:
// PRELOGIN (no encryption), LOGIN7 (a Windows/Kerberos login is taken without checking its
// token; the database the login names must exist, else error 4060) and SQL batches.
// A batch is answered with DONE, so a SELECT returns no rows; errors go back as ERROR tokens:
// - CREATE DATABASE makes the database's record and the files its FILENAME clauses name
//   ('\' is a path separator); an error when the database exists or a file's folder is missing.
// - DROP DATABASE (alone or after one IF line, which is not evaluated) removes the database's
//   files and record; of a missing database it does nothing (as behind BuildDB's IF DB_ID guard).
// - Every other batch is appended to the current database's record: <folder>/<name>.sql, each
//   batch followed by the line "-- end of batch". master always exists.
// Usage: SqlServerStandIn <port> <folder>   (listens on 127.0.0.1; port 0 picks a free one)
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace SqlServerStandIn
{
	class Program
	{
		const string EndOfBatch = "\n-- end of batch\n";
		static string folder;
		static readonly object sync = new object ();

		// PRELOGIN reply: VERSION 16.0, ENCRYPTION = not supported, INSTOPT = ok, THREADID, MARS off.
		static readonly byte[] prelogin = {
			0x00, 0, 26, 0, 6,  0x01, 0, 32, 0, 1,  0x02, 0, 33, 0, 1,  0x03, 0, 34, 0, 0,  0x04, 0, 34, 0, 1,  0xFF,
			16, 0, 0, 0, 0, 0,  2,  0,  0 };

		static void Main (string[] args)
		{
			folder = Path.GetFullPath (args[1]);
			TcpListener listener = new TcpListener (IPAddress.Loopback, int.Parse (args[0]));
			listener.Start ();
			Console.WriteLine ("SQL Server stand-in listening on port {0}, databases in {1}", ((IPEndPoint)listener.LocalEndpoint).Port, folder);
			while (true)
			{
				TcpClient client = listener.AcceptTcpClient ();
				new Thread (() => Serve (client)) { IsBackground = true }.Start ();
			}
		}

		static void Serve (TcpClient client)
		{
			using (client)
			using (NetworkStream stream = client.GetStream ())
			{
				string database = null;
				byte type;
				byte[] data;
				// A connection that breaks, or a batch that fails here (a file that can't be
				// written), just ends the connection.
				try
				{
					while (Receive (stream, out type, out data))
					{
						MemoryStream reply = new MemoryStream ();
						BinaryWriter w = new BinaryWriter (reply);
						if (type == 0x12)
							w.Write (prelogin);
						else if (type == 0x10)
							database = Login (w, data);
						else if (type == 0x06)
							Done (w, 0x20);
						else if (type == 0x01 && database != null)
							// The batch text follows ALL_HEADERS, whose first 4 bytes are its length.
							Batch (w, database, Encoding.Unicode.GetString (data, BitConverter.ToInt32 (data, 0), data.Length - BitConverter.ToInt32 (data, 0)));
						else
							Error (w, 0, 16, "The SQL Server stand-in takes only SQL batches (TDS packet type " + type + ").");
						Send (stream, reply.ToArray ());
						if (type == 0x10 && database == null)
							return;
					}
				}
				catch (Exception)
				{
				}
			}
		}

		static string Login (BinaryWriter w, byte[] login)
		{
			string name = Encoding.Unicode.GetString (login, BitConverter.ToUInt16 (login, 68), 2 * BitConverter.ToUInt16 (login, 70));
			if (name == "")
				name = "master";
			if (!Exists (name))
			{
				Error (w, 4060, 11, "Cannot open database \"" + name + "\" requested by the login. The login failed.");
				return null;
			}
			Token (w, 0xE3, b => { b.Write ((byte)1); Text (b, name); Text (b, "master"); });
			Token (w, 0xAD, b => { b.Write ((byte)1); b.Write (new byte[] { 0x74, 0, 0, 4 }); Text (b, "Microsoft SQL Server"); b.Write (new byte[] { 16, 0, 0, 0 }); });
			Done (w, 0);
			return name;
		}

		static void Batch (BinaryWriter w, string database, string sql)
		{
			Match create = Regex.Match (sql, @"^\s*CREATE\s+DATABASE\s+\[?([^\]\s;]+)", RegexOptions.IgnoreCase);
			Match drop = Regex.Match (sql, @"^\s*(IF\s[^\n]*\s+)?DROP\s+DATABASE\s+\[?([^\]\s;]+)", RegexOptions.IgnoreCase);
			lock (sync)
			{
				if (create.Success)
				{
					string name = create.Groups[1].Value;
					string[] files = Files (sql);
					string missing = files.FirstOrDefault (f => !Directory.Exists (Path.GetDirectoryName (Path.GetFullPath (f))));
					if (Exists (name))
						Error (w, 1801, 16, "Database '" + name + "' already exists. Choose a different database name.");
					else if (missing != null)
						Error (w, 5133, 16, "Directory lookup for the file \"" + missing + "\" failed with the operating system error 2(The system cannot find the file specified.).");
					else
					{
						foreach (string file in files)
							File.Create (file).Dispose ();
						File.WriteAllText (Record (name), sql + EndOfBatch);
					}
				}
				else if (drop.Success)
				{
					string name = drop.Groups[2].Value;
					if (name != "master" && Exists (name))
					{
						foreach (string file in Files (File.ReadAllText (Record (name))))
							File.Delete (file);
						File.Delete (Record (name));
					}
				}
				else
					File.AppendAllText (Record (database), sql + EndOfBatch);
			}
			Done (w, 0);
		}

		static string[] Files (string sql)
		{
			return Regex.Matches (sql, @"FILENAME\s*=\s*N?'([^']*)'", RegexOptions.IgnoreCase).Select (m => m.Groups[1].Value.Replace ('\\', '/')).ToArray ();
		}

		static string Record (string name)
		{
			return Path.Combine (folder, name + ".sql");
		}

		static bool Exists (string name)
		{
			return name == "master" || File.Exists (Record (name));
		}

		static void Token (BinaryWriter w, byte type, Action<BinaryWriter> body)
		{
			MemoryStream m = new MemoryStream ();
			body (new BinaryWriter (m));
			w.Write (type);
			w.Write ((ushort)m.Length);
			w.Write (m.ToArray ());
		}

		static void Text (BinaryWriter w, string s)
		{
			w.Write ((byte)s.Length);
			w.Write (Encoding.Unicode.GetBytes (s));
		}

		static void Error (BinaryWriter w, int number, byte severity, string message)
		{
			Token (w, 0xAA, b => {
				b.Write (number); b.Write ((byte)1); b.Write (severity);
				b.Write ((ushort)message.Length); b.Write (Encoding.Unicode.GetBytes (message));
				Text (b, "SQLSTANDIN"); Text (b, ""); b.Write (1);
			});
			Done (w, 2);
		}

		static void Done (BinaryWriter w, ushort status)
		{
			w.Write ((byte)0xFD);
			w.Write (status);
			w.Write ((ushort)0);
			w.Write (0L);
		}

		// A message may span packets: each has an 8-byte header (type, status with bit 1 on the
		// last packet, big-endian length).
		static bool Receive (Stream s, out byte type, out byte[] data)
		{
			MemoryStream m = new MemoryStream ();
			byte[] header = new byte[8];
			type = 0;
			data = null;
			do
			{
				if (s.ReadAtLeast (header, 8, false) < 8)
					return false;
				type = header[0];
				byte[] body = new byte[(header[2] << 8 | header[3]) - 8];
				if (s.ReadAtLeast (body, body.Length, false) < body.Length)
					return false;
				m.Write (body);
			} while ((header[1] & 1) == 0);
			data = m.ToArray ();
			return true;
		}

		// Replies are small, so each goes in one packet (type 4, last packet).
		static void Send (Stream s, byte[] data)
		{
			byte[] packet = new byte[data.Length + 8];
			packet[0] = 4;
			packet[1] = 1;
			packet[2] = (byte)(packet.Length >> 8);
			packet[3] = (byte)packet.Length;
			data.CopyTo (packet, 8);
			s.Write (packet);
		}
	}
}
