// One client connection of the SQL Server stand-in (see Program.cs): TDS 7.4 messages in, SQLite
// work, TDS tokens out.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    internal class Session
    {
        private static readonly object Lock = new object();
        private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        private readonly TcpClient _client;
        private readonly NetworkStream _stream;
        private readonly string _user, _password, _file;
        private string _database = "standin";
        private SqliteConnection _db;
        private string _bulkTable;

        public Session(TcpClient client, string user, string password, string file)
        {
            _client = client;
            _stream = client.GetStream();
            _user = user;
            _password = password;
            _file = file;
        }

        public void Run()
        {
            try
            {
                while (true)
                {
                    byte type;
                    byte[] message = Read(out type);
                    if (message == null)
                        break;
                    Tokens reply = new Tokens();
                    try
                    {
                        switch (type)
                        {
                            case 0x12: PreLogin(reply); break;
                            case 0x10: if (!Login(message, reply)) { Send(reply); return; } break;
                            case 0x01: Batch(Encoding.Unicode.GetString(message, Headers(message), message.Length - Headers(message)), reply); break;
                            case 0x03: Rpc(message, reply); break;
                            case 0x07: BulkLoad(message, reply); break;
                            // An attention message gets an acknowledgement at once. Unlike SQL
                            // Server, nothing running is cancelled, since each message is handled
                            // to its end before the next is read.
                            case 0x06: reply.Done(0x20, 0, 0); break;
                            default: reply.Error(50000, "Unsupported message " + type); break;
                        }
                    }
                    catch (Exception e)
                    {
                        reply = new Tokens();
                        // Every SQLite failure is reported as error 208, which SQL Server uses for
                        // an invalid object name, whatever the actual cause.
                        reply.Error(e is SqliteException ? 208 : 50000, e.Message);
                    }
                    Send(reply);
                }
            }
            catch (IOException) { }
            finally
            {
                if (_db != null) _db.Dispose();
                _client.Close();
            }
        }

        private byte[] Read(out byte type)
        {
            MemoryStream message = new MemoryStream();
            type = 0;
            byte[] header = new byte[8];
            while (true)
            {
                if (!Fill(header))
                    return null;
                type = header[0];
                byte[] body = new byte[(header[2] << 8 | header[3]) - 8];
                if (!Fill(body))
                    return null;
                message.Write(body, 0, body.Length);
                if ((header[1] & 0x01) != 0)
                    return message.ToArray();
            }
        }

        private bool Fill(byte[] buffer)
        {
            int read = 0;
            while (read < buffer.Length)
            {
                int n = _stream.Read(buffer, read, buffer.Length - read);
                if (n <= 0)
                    return false;
                read += n;
            }
            return true;
        }

        private void Send(Tokens tokens)
        {
            byte[] data = tokens.ToArray();
            int offset = 0;
            byte packet = 1;
            do
            {
                int size = Math.Min(4088, data.Length - offset);
                byte[] header = { 0x04, (byte)(offset + size >= data.Length ? 1 : 0), (byte)((size + 8) >> 8), (byte)(size + 8), 0, 0, packet++, 0 };
                _stream.Write(header, 0, 8);
                _stream.Write(data, offset, size);
                offset += size;
            } while (offset < data.Length);
        }

        private static int Headers(byte[] message)
        {
            return message.Length >= 4 ? BitConverter.ToInt32(message, 0) : 0;
        }

        private void PreLogin(Tokens reply)
        {
            byte[] options = { 0x00, 0, 21, 0, 6, 0x01, 0, 27, 0, 1, 0x02, 0, 28, 0, 1, 0x04, 0, 29, 0, 1, 0xFF, 16, 0, 0, 0, 0, 0, 0x02, 0, 0 };
            reply.Bytes(options);
        }

        private bool Login(byte[] m, Tokens reply)
        {
            Func<int, string> field = at => Encoding.Unicode.GetString(m, BitConverter.ToUInt16(m, at), BitConverter.ToUInt16(m, at + 2) * 2);
            string user = field(40);
            byte[] secret = new byte[BitConverter.ToUInt16(m, 46) * 2];
            Array.Copy(m, BitConverter.ToUInt16(m, 44), secret, 0, secret.Length);
            for (int i = 0; i < secret.Length; i++)
            {
                int b = secret[i] ^ 0xA5;
                secret[i] = (byte)((b & 0x0F) << 4 | b >> 4);
            }
            // Only the single user and password given on the command line are accepted, unlike SQL
            // Server, which checks its own logins.
            if (user != _user || Encoding.Unicode.GetString(secret) != _password)
            {
                reply.Error(18456, "Login failed for user '" + user + "'.", 14);
                return false;
            }
            string database = field(68);
            // Any database name is accepted and only echoed back, and every database is the same
            // SQLite file. This is unlike SQL Server, where the name selects a separate database
            // and an unknown one fails the login.
            if (database.Length > 0)
                _database = database;
            _db = new SqliteConnection("Data Source=" + _file + ";Version=3");
            _db.Open();
            reply.EnvChange(1, _database);
            reply.EnvChangeBytes(7, Collation);
            reply.EnvChange(4, "4096");
            reply.LoginAck();
            reply.Done(0, 0, 0);
            return true;
        }

        /// <summary>
        /// T-SQL to SQLite: brackets, schema prefixes, top, (max), the catalog views.
        /// </summary>
        private string Translate(string sql)
        {
            // Only these rewrites are made. Other T-SQL reaches SQLite unchanged and runs or fails
            // by SQLite's rules.
            sql = Regex.Replace(sql, @"\[(dbo|sys)\]\.|\bdbo\.", "", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\[([^\]]+)\]", "\"$1\"");
            sql = Regex.Replace(sql, @"\(\s*max\s*\)", "(-1)", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bSYS\.TABLES\b", "(SELECT name AS NAME FROM sqlite_master WHERE type = 'table')", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bINFORMATION_SCHEMA\.TABLES\b", "(SELECT '" + _database + "' AS TABLE_CATALOG, 'dbo' AS TABLE_SCHEMA, name AS TABLE_NAME, 'BASE TABLE' AS TABLE_TYPE FROM sqlite_master WHERE type = 'table')", RegexOptions.IgnoreCase);
            Match top = Regex.Match(sql, @"^\s*select\s+top\s+\(?(\d+)\)?\s+(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (top.Success)
                sql = "select " + top.Groups[2].Value.TrimEnd(';', ' ') + " limit " + top.Groups[1].Value;
            return sql;
        }

        private void Batch(string sql, Tokens reply)
        {
            Match fmtonly = Regex.Match(sql, @"SET\s+FMTONLY\s+ON\s+select\s+\*\s+from\s+(.+?)\s+SET\s+FMTONLY\s+OFF", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            Match bulk = Regex.Match(sql, @"^\s*insert\s+bulk\s+(\S+)", RegexOptions.IgnoreCase);
            if (fmtonly.Success)
            {
                reply.Result(new[] { new Column("", typeof(int), "int") }, new[] { new object[] { 0 } }, 0x11);
                Column[] columns = Execute("select * from " + Translate(fmtonly.Groups[1].Value) + " limit 0", null, reply, false);
                reply.Result(new[] { new Column("colid", typeof(int), "int"), new Column("name", typeof(string), "nvarchar"),
                    new Column("tds_collation_100", typeof(string), "nvarchar"), new Column("collation_name", typeof(string), "nvarchar") },
                    columns.Select((c, i) => new object[] { i + 1, c.Name, null, null }).ToArray(), 0x11);
                reply.Done(0, 0, 0);
            }
            else if (bulk.Success)
            {
                _bulkTable = Translate(bulk.Groups[1].Value);
                reply.Done(0, 0, 0);
            }
            else
            {
                // Session options such as SET FMTONLY or NO_BROWSETABLE around a schema query are dropped.
                sql = Regex.Replace(sql, @"\bSET\s+\w+\s+(ON|OFF)\b\s*;?", "", RegexOptions.IgnoreCase).Trim();
                if (sql.Length > 0)
                    Execute(Translate(sql), null, reply, true);
                reply.Done(0, 0, 0);
            }
        }

        private Column[] Execute(string sql, Dictionary<string, object> parameters, Tokens reply, bool last)
        {
            lock (Lock)
                using (SqliteCommand command = new SqliteCommand(sql, _db))
                {
                    if (parameters != null)
                        foreach (var p in parameters)
                            command.Parameters.AddWithValue(p.Key, p.Value ?? DBNull.Value);
                    // Only statements starting with select return rows. Any other statement gives
                    // just a row count, even one that SQL Server would answer with rows.
                    if (!Regex.IsMatch(sql, @"^\s*select\b", RegexOptions.IgnoreCase))
                    {
                        int count = command.ExecuteNonQuery();
                        reply.Done(0x11, 0xC3, count);
                        return new Column[0];
                    }
                    using (SqliteDataReader reader = command.ExecuteReader())
                    {
                        List<object[]> rows = new List<object[]>();
                        while (reader.Read())
                        {
                            object[] row = new object[reader.FieldCount];
                            reader.GetValues(row);
                            rows.Add(row);
                        }
                        Column[] columns = Enumerable.Range(0, reader.FieldCount).Select(i => Column.Of(reader.GetName(i), reader.GetDataTypeName(i), sql, rows, i)).ToArray();
                        reply.Result(columns, rows.ToArray(), 0x11);
                        return columns;
                    }
                }
        }

        private void Rpc(byte[] m, Tokens reply)
        {
            Reader r = new Reader(m, Headers(m));
            ushort name = r.UShort();
            if (name == 0xFFFF) r.UShort(); else r.Skip(name * 2);
            r.UShort();
            string statement = null;
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            int index = 0;
            while (!r.End)
            {
                string pname = r.BString();
                r.Byte();
                object value = r.Value(r.TypeInfo());
                // The first RPC parameter is taken as the statement, and the second, the parameter
                // declarations, is skipped. The procedure name or id is never checked, so every
                // RPC runs as sp_executesql would.
                if (index == 0) statement = (string)value;
                else if (index > 1) parameters[pname] = value;
                index++;
            }
            reply.InProc = true;
            Execute(Translate(statement), parameters, reply, true);
            reply.DoneInProc();
        }

        private void BulkLoad(byte[] m, Tokens reply)
        {
            Reader r = new Reader(m, 0);
            if (r.Byte() != 0x81)
                throw new InvalidDataException("Bulk load without column metadata.");
            int count = r.UShort();
            List<string> names = new List<string>();
            List<Reader.Type> types = new List<Reader.Type>();
            for (int i = 0; i < count; i++)
            {
                r.Skip(6);
                types.Add(r.TypeInfo());
                names.Add(r.BString());
            }
            int rows = 0;
            string sql = "insert into " + _bulkTable + " (" + string.Join(", ", names.Select(n => "\"" + n + "\"")) + ") values ("
                + string.Join(", ", names.Select((n, i) => "@p" + i)) + ")";
            lock (Lock)
                using (SqliteTransaction transaction = _db.BeginTransaction())
                {
                    while (!r.End && r.Byte() == 0xD1)
                    {
                        using (SqliteCommand command = new SqliteCommand(sql, _db, transaction))
                        {
                            for (int i = 0; i < count; i++)
                                command.Parameters.AddWithValue("@p" + i, r.Value(types[i]) ?? DBNull.Value);
                            command.ExecuteNonQuery();
                        }
                        rows++;
                    }
                    transaction.Commit();
                }
            reply.Done(0x10, 0, rows);
        }
    }
}
