// Stand-in for SQL Server, used by the tests and the example; not part of the program.
// A TDS listener on 127.0.0.1 that speaks just what Mono's SqlClient sends for a plain text
// query (PRELOGIN, LOGIN7, SQL batch) and hands every SQL text to SQLite through
// Mono.Data.Sqlite. Any login is taken; there is no encryption, RPC or attention handling.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Mono.Data.Sqlite;

namespace Stubs.SqlServer
{
    /// <summary>
    /// Listens on a free port of 127.0.0.1 and runs each SQL batch on the SQLite file it is given.
    /// </summary>
    public class TdsServer : IDisposable
    {
        private const int PacketSize = 4096;
        private const ushort Select = 0xC1;
        private const int NVarChar = 0, BigInt = 1, Float = 2;

        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly string databaseFile;

        public TdsServer(string DatabaseFile)
        {
            databaseFile = DatabaseFile;
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        /// <summary>
        /// The port to put in the connection string: Server=127.0.0.1,PORT
        /// </summary>
        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        public void Dispose()
        {
            listener.Stop();
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException)
            {
                // The listener was stopped.
            }
        }

        /// <summary>
        /// One SQLite connection per client connection, until the client closes it.
        /// </summary>
        private void Serve(TcpClient Client)
        {
            using (Client)
            using (SqliteConnection db = new SqliteConnection("Data Source=" + databaseFile))
            {
                db.Open();
                NetworkStream stream = Client.GetStream();
                byte type;
                byte[] message;
                try
                {
                    while ((message = ReadMessage(stream, out type)) != null)
                    {
                        MemoryStream reply = new MemoryStream();
                        BinaryWriter w = new BinaryWriter(reply, Encoding.Unicode);
                        if (type == 0x12)
                            PreLogin(w);
                        else if (type == 0x10)
                            LoginAck(w, message);
                        else if (type == 0x01)
                            Batch(w, db, message);
                        else
                            return;
                        WriteMessage(stream, reply.ToArray());
                    }
                }
                catch (IOException)
                {
                    // The client went away.
                }
            }
        }

        /// <summary>
        /// Reads the packets of one message; null when the client has closed the connection.
        /// </summary>
        private static byte[] ReadMessage(Stream Stream, out byte Type)
        {
            MemoryStream message = new MemoryStream();
            byte[] header = new byte[8];
            Type = 0;
            while (true)
            {
                if (!ReadFully(Stream, header, header.Length))
                    return null;
                Type = header[0];
                byte[] data = new byte[((header[2] << 8) | header[3]) - 8];
                if (!ReadFully(Stream, data, data.Length))
                    return null;
                message.Write(data, 0, data.Length);
                if ((header[1] & 0x01) != 0)
                    return message.ToArray();
            }
        }

        private static bool ReadFully(Stream Stream, byte[] Buffer, int Count)
        {
            int read = 0;
            while (read < Count)
            {
                int n = Stream.Read(Buffer, read, Count - read);
                if (n == 0)
                    return false;
                read += n;
            }
            return true;
        }

        /// <summary>
        /// Sends a reply (type 0x04) in packets, the last one marked end of message.
        /// </summary>
        private static void WriteMessage(Stream Stream, byte[] Data)
        {
            int offset = 0;
            byte id = 1;
            do
            {
                int count = Math.Min(PacketSize - 8, Data.Length - offset);
                int length = count + 8;
                bool last = offset + count == Data.Length;
                byte[] header = { 0x04, (byte)(last ? 0x01 : 0x00), (byte)(length >> 8), (byte)length, 0, 0, id++, 0 };
                Stream.Write(header, 0, header.Length);
                Stream.Write(Data, offset, count);
                offset += count;
            }
            while (offset < Data.Length);
            Stream.Flush();
        }

        /// <summary>
        /// Option table of VERSION and ENCRYPTION (not supported), then their data.
        /// </summary>
        private static void PreLogin(BinaryWriter W)
        {
            W.Write(new byte[] { 0x00, 0, 11, 0, 6, 0x01, 0, 17, 0, 1, 0xFF });
            W.Write(new byte[] { 15, 0, 0, 0, 0, 0 });
            W.Write((byte)0x02);
        }

        /// <summary>
        /// LOGINACK with the client's own TDS version (big-endian), then DONE.
        /// </summary>
        private static void LoginAck(BinaryWriter W, byte[] Login)
        {
            const string program = "SQLite stand-in";
            W.Write((byte)0xAD);
            W.Write((ushort)(1 + 4 + 1 + program.Length * 2 + 4));
            W.Write((byte)1);
            W.Write(new byte[] { Login[7], Login[6], Login[5], Login[4] });
            WriteBVarChar(W, program);
            W.Write(new byte[] { 15, 0, 0, 0 });
            Done(W, 0x00, 0, 0);
        }

        /// <summary>
        /// Runs the batch text (after ALL_HEADERS) on SQLite and writes its result sets, or an
        /// ERROR with SQLite's message.
        /// </summary>
        private static void Batch(BinaryWriter W, SqliteConnection Db, byte[] Message)
        {
            int headers = BitConverter.ToInt32(Message, 0);
            string sql = Encoding.Unicode.GetString(Message, headers, Message.Length - headers);
            List<long> doneStatus = new List<long>();
            try
            {
                using (SqliteCommand command = new SqliteCommand(sql, Db))
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    do
                    {
                        if (reader.FieldCount == 0)
                            continue;
                        List<object[]> rows = new List<object[]>();
                        while (reader.Read())
                        {
                            object[] row = new object[reader.FieldCount];
                            reader.GetValues(row);
                            rows.Add(row);
                        }
                        WriteResult(W, reader, rows);
                        W.Flush();
                        doneStatus.Add(W.BaseStream.Position);
                        Done(W, 0x10, Select, rows.Count);
                    }
                    while (reader.NextResult());
                    // SQLite counts the changed rows once the reader is closed.
                    reader.Close();
                    if (doneStatus.Count == 0)
                        Done(W, 0x10, 0, Math.Max(reader.RecordsAffected, 0));
                }
            }
            catch (SqliteException e)
            {
                Error(W, e.Message);
                W.Flush();
                doneStatus.Add(W.BaseStream.Position);
                Done(W, 0x02, 0, 0);
            }
            // Every DONE but the last one says that more results follow.
            W.Flush();
            byte[] reply = ((MemoryStream)W.BaseStream).GetBuffer();
            for (int i = 0; i < doneStatus.Count - 1; i++)
            {
                reply[doneStatus[i] + 1] |= 0x01;
            }
        }

        /// <summary>
        /// COLMETADATA then one ROW per row: integer columns as bigint, real ones as float, every
        /// other column as nvarchar.
        /// </summary>
        private static void WriteResult(BinaryWriter W, SqliteDataReader Reader, List<object[]> Rows)
        {
            int[] kinds = new int[Reader.FieldCount];
            W.Write((byte)0x81);
            W.Write((ushort)kinds.Length);
            for (int i = 0; i < kinds.Length; i++)
            {
                kinds[i] = ColumnKind(Rows, i);
                W.Write(0u);
                W.Write((ushort)0x0001);
                if (kinds[i] == NVarChar)
                    W.Write(new byte[] { 0xE7, 0x40, 0x1F, 0x09, 0x04, 0xD0, 0x00, 0x34 });
                else
                    W.Write(new byte[] { (byte)(kinds[i] == BigInt ? 0x26 : 0x6D), 8 });
                WriteBVarChar(W, Reader.GetName(i));
            }
            foreach (object[] row in Rows)
            {
                W.Write((byte)0xD1);
                for (int i = 0; i < kinds.Length; i++)
                {
                    object value = row[i];
                    if (kinds[i] == NVarChar)
                    {
                        if (value is DBNull)
                        {
                            W.Write((ushort)0xFFFF);
                            continue;
                        }
                        byte[] text = Encoding.Unicode.GetBytes(Convert.ToString(value, CultureInfo.InvariantCulture));
                        W.Write((ushort)text.Length);
                        W.Write(text);
                    }
                    else if (value is DBNull)
                        W.Write((byte)0);
                    else
                    {
                        W.Write((byte)8);
                        if (kinds[i] == BigInt)
                            W.Write(Convert.ToInt64(value));
                        else
                            W.Write(Convert.ToDouble(value, CultureInfo.InvariantCulture));
                    }
                }
            }
        }

        /// <summary>
        /// BigInt when every non-null value is an integer, Float when they are numbers and one is
        /// not an integer, otherwise NVarChar.
        /// </summary>
        private static int ColumnKind(List<object[]> Rows, int Column)
        {
            int kind = -1;
            foreach (object[] row in Rows)
            {
                object v = row[Column];
                if (v is DBNull)
                    continue;
                int k = v is long || v is int || v is short || v is byte ? BigInt
                    : v is double || v is float || v is decimal ? Float : NVarChar;
                kind = kind < 0 || kind == k ? k : kind != NVarChar && k != NVarChar ? Float : NVarChar;
            }
            return kind < 0 ? NVarChar : kind;
        }

        /// <summary>
        /// The client takes the count as rows affected unless the command is a SELECT.
        /// </summary>
        private static void Done(BinaryWriter W, ushort Status, ushort Command, long Count)
        {
            W.Write((byte)0xFD);
            W.Write(Status);
            W.Write(Command);
            W.Write(Count);
        }

        private static void Error(BinaryWriter W, string Message)
        {
            const string server = "127.0.0.1";
            W.Write((byte)0xAA);
            W.Write((ushort)(4 + 1 + 1 + 2 + Message.Length * 2 + 1 + server.Length * 2 + 1 + 4));
            W.Write(50000);
            W.Write((byte)1);
            W.Write((byte)16);
            W.Write((ushort)Message.Length);
            W.Write(Encoding.Unicode.GetBytes(Message));
            WriteBVarChar(W, server);
            WriteBVarChar(W, "");
            W.Write(1);
        }

        /// <summary>
        /// A name of at most 128 characters, as SQL Server's; SQLite names an expression column by
        /// its whole text.
        /// </summary>
        private static void WriteBVarChar(BinaryWriter W, string Text)
        {
            Text = Text.Substring(0, Math.Min(Text.Length, 128));
            W.Write((byte)Text.Length);
            W.Write(Encoding.Unicode.GetBytes(Text));
        }
    }
}
