// Stand-in for Microsoft SQL Server, which can't be had here: a small server that speaks just the
// part of SQL Server's wire protocol (TDS 7.4) that this site's SqlClient calls send, and hands
// every statement to SQLite (Microsoft.Data.Sqlite), which does the real work.
// Usage: SqlServer <database file> <schema script>; listens on 127.0.0.1:1433. A new database file
// gets its tables from the schema script.
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
// The collation announced at login: Chinese (LCID 0x0804), code page 936.
var gbk = Encoding.GetEncoding(936);
byte[] collation = { 0x04, 0x08, 0, 0, 0 };

bool isNew = !File.Exists(args[0]);
var db = new SqliteConnection("Data Source=" + args[0]);
db.Open();
if (isNew)
{
    using var create = db.CreateCommand();
    // SQLite numbers a key by itself only when it is declared INTEGER PRIMARY KEY.
    create.CommandText = Regex.Replace(File.ReadAllText(args[1]), @"\bint\s+IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)", "INTEGER", RegexOptions.IgnoreCase);
    create.ExecuteNonQuery();
}

var listener = new TcpListener(IPAddress.Loopback, 1433);
listener.Start();
Console.WriteLine("SQL Server stand-in on 127.0.0.1:1433, data in " + args[0]);
while (true)
{
    var client = await listener.AcceptTcpClientAsync();
    _ = Task.Run(() => Serve(client));
}

void Serve(TcpClient client)
{
    using var stream = client.GetStream();
    try
    {
        while (ReadMessage(stream) is (byte type, byte[] message))
        {
            var reply = new BinaryWriter(new MemoryStream());
            var reader = new BinaryReader(new MemoryStream(message));
            switch (type)
            {
                case 0x12: // PRELOGIN: VERSION 11.0, ENCRYPTION 0x02 (not supported)
                    reply.Write(new byte[] { 0, 0, 11, 0, 6, 1, 0, 17, 0, 1, 0xFF, 11, 0, 0, 0, 0, 0, 2 });
                    break;
                case 0x10: // LOGIN7: any credentials
                    reply.Write(new byte[] { 0xE3, 8, 0, 7, 5 }); // ENVCHANGE: SQL collation
                    reply.Write(collation);
                    reply.Write((byte)0);
                    string program = "SQL Server stand-in";
                    reply.Write((byte)0xAD); // LOGINACK, TDS 7.4
                    reply.Write((ushort)(10 + 2 * program.Length));
                    reply.Write(new byte[] { 1, 0x74, 0, 0, 4 });
                    WriteBVarChar(reply, program);
                    reply.Write(new byte[] { 11, 0, 0, 0 });
                    WriteDone(reply, 0, 0, 0);
                    break;
                case 0x01: // SQL batch
                    SkipHeaders(reader);
                    Run(reply, Encoding.Unicode.GetString(reader.ReadBytes(message.Length)), new());
                    break;
                case 0x03: // RPC: sp_executesql only
                    SkipHeaders(reader);
                    if (reader.ReadUInt16() != 0xFFFF || reader.ReadUInt16() != 10)
                        throw new NotSupportedException("only sp_executesql is served");
                    reader.ReadUInt16(); // option flags
                    var parameters = new Dictionary<string, object?>();
                    while (reader.BaseStream.Position < message.Length)
                    {
                        string name = Encoding.Unicode.GetString(reader.ReadBytes(2 * reader.ReadByte()));
                        reader.ReadByte(); // status flags
                        parameters[name == "" ? "#" + parameters.Count : name] = ReadValue(reader);
                    }
                    var values = parameters.Values.ToList();
                    // The second value is the parameter declaration list, and this code drops it;
                    // SQL Server uses those declarations to type each value, while here the values
                    // keep the types they arrived with.
                    Run(reply, (string)values[0]!, parameters.Skip(2).ToList());
                    break;
                case 0x06: // attention
                    WriteDone(reply, 0x20, 0, 0);
                    break;
                default:
                    throw new NotSupportedException("TDS message type " + type);
            }
            Send(stream, reply);
        }
    }
    catch (Exception e)
    {
        Console.Error.WriteLine(e.Message);
    }
    client.Dispose();
}

// Runs one statement in SQLite and writes its results, or the error, as TDS tokens.
void Run(BinaryWriter reply, string sql, List<KeyValuePair<string, object?>> parameters)
{
    // T-SQL allows INSERT without INTO; SQLite does not.
    sql = Regex.Replace(sql, @"^\s*insert\s+(?!into\b)", "insert into ", RegexOptions.IgnoreCase);
    // All sessions share one SQLite connection and run one statement at a time under this lock.
    // SQL Server gives each connection its own session.
    lock (db)
    {
        try
        {
            using var command = db.CreateCommand();
            command.CommandText = sql;
            foreach (var p in parameters)
                command.Parameters.AddWithValue(p.Key, p.Value ?? DBNull.Value);
            using var result = command.ExecuteReader();
            if (result.FieldCount == 0)
            {
                WriteDone(reply, 0x10, 0, result.RecordsAffected);
                return;
            }
            var kinds = new char[result.FieldCount];
            reply.Write((byte)0x81); // COLMETADATA
            reply.Write((ushort)result.FieldCount);
            for (int i = 0; i < kinds.Length; i++)
            {
                string declared = result.GetDataTypeName(i).ToUpperInvariant();
                // Each column is announced as INTN(4), DATETIMN(8) or NVARCHAR(4000), chosen only
                // by whether SQLite's type name contains INT or DATE. SQL Server announces each
                // column's real type and length.
                kinds[i] = declared.Contains("INT") ? 'i' : declared.Contains("DATE") ? 'd' : 's';
                reply.Write(0u); // user type
                reply.Write((ushort)1); // nullable
                if (kinds[i] == 'i') reply.Write(new byte[] { 0x26, 4 }); // INTN
                else if (kinds[i] == 'd') reply.Write(new byte[] { 0x6F, 8 }); // DATETIMN
                else
                {
                    reply.Write((byte)0xE7); // NVARCHAR(4000)
                    reply.Write((ushort)8000);
                    reply.Write(collation);
                }
                WriteBVarChar(reply, result.GetName(i));
            }
            int rows = 0;
            for (; result.Read(); rows++)
            {
                reply.Write((byte)0xD1); // ROW
                for (int i = 0; i < kinds.Length; i++)
                {
                    bool isNull = result.IsDBNull(i);
                    if (kinds[i] == 'i')
                    {
                        reply.Write((byte)(isNull ? 0 : 4));
                        if (!isNull) reply.Write(result.GetInt32(i));
                    }
                    else if (kinds[i] == 'd')
                    {
                        reply.Write((byte)(isNull ? 0 : 8));
                        if (isNull) continue;
                        DateTime time = result.GetDateTime(i);
                        reply.Write((time.Date - new DateTime(1900, 1, 1)).Days);
                        reply.Write((uint)Math.Round(time.TimeOfDay.TotalMilliseconds * 0.3));
                    }
                    else if (isNull)
                        reply.Write((ushort)0xFFFF);
                    else
                    {
                        byte[] text = Encoding.Unicode.GetBytes(result.GetString(i));
                        reply.Write((ushort)text.Length);
                        reply.Write(text);
                    }
                }
            }
            WriteDone(reply, 0x10, 0xC1, rows);
        }
        catch (SqliteException e)
        {
            // ERROR token, class 16, so that SqlClient throws SqlException.
            string server = "127.0.0.1";
            reply.Write((byte)0xAA);
            reply.Write((ushort)(14 + 2 * (e.Message.Length + server.Length)));
            reply.Write(50000);
            // Every SQLite failure becomes error number 50000, state 1, class 16, carrying
            // SQLite's message. SQL Server sends its own number and severity for each kind of
            // error.
            reply.Write(new byte[] { 1, 16 });
            reply.Write((ushort)e.Message.Length);
            reply.Write(Encoding.Unicode.GetBytes(e.Message));
            WriteBVarChar(reply, server);
            WriteBVarChar(reply, "");
            reply.Write(1);
            WriteDone(reply, 0x02, 0, 0);
        }
    }
}

// Reads one RPC parameter value: INTN, DATETIMN, or a character type.
object? ReadValue(BinaryReader reader)
{
    byte type = reader.ReadByte();
    switch (type)
    {
        case 0x26: // INTN
            reader.ReadByte();
            return reader.ReadByte() switch { 0 => null, 1 => reader.ReadByte(), 2 => reader.ReadInt16(), 4 => reader.ReadInt32(), _ => reader.ReadInt64() };
        case 0x6F: // DATETIMN
            reader.ReadByte();
            if (reader.ReadByte() == 0) return null;
            var days = reader.ReadInt32();
            return new DateTime(1900, 1, 1).AddDays(days).AddMilliseconds(Math.Round(reader.ReadUInt32() / 0.3));
        case 0xE7: case 0xEF: case 0xA7: case 0xAF: // NVARCHAR, NCHAR, VARCHAR, CHAR
            reader.ReadBytes(7); // max length, collation
            ushort length = reader.ReadUInt16();
            if (length == 0xFFFF) return null;
            return (type & 0x40) != 0 ? Encoding.Unicode.GetString(reader.ReadBytes(length)) : gbk.GetString(reader.ReadBytes(length));
        default:
            throw new NotSupportedException("parameter type " + type);
    }
}

static void SkipHeaders(BinaryReader reader) => reader.ReadBytes(reader.ReadInt32() - 4);

static void WriteBVarChar(BinaryWriter writer, string text)
{
    writer.Write((byte)text.Length);
    writer.Write(Encoding.Unicode.GetBytes(text));
}

static void WriteDone(BinaryWriter writer, ushort status, ushort command, long rows)
{
    writer.Write((byte)0xFD);
    writer.Write(status);
    writer.Write(command);
    writer.Write(rows);
}

// A message may span packets: 8-byte header (type, status with 0x01 = last, big-endian length).
static (byte, byte[])? ReadMessage(Stream stream)
{
    var message = new MemoryStream();
    byte[] header = new byte[8];
    while (true)
    {
        if (stream.ReadAtLeast(header, 8, false) < 8) return null;
        byte[] body = new byte[(header[2] << 8 | header[3]) - 8];
        stream.ReadExactly(body);
        message.Write(body);
        if ((header[1] & 1) != 0) return (header[0], message.ToArray());
    }
}

static void Send(Stream stream, BinaryWriter reply)
{
    byte[] data = ((MemoryStream)reply.BaseStream).ToArray();
    int offset = 0;
    byte packet = 1;
    do
    {
        int size = Math.Min(4088, data.Length - offset);
        bool last = offset + size == data.Length;
        stream.Write(new byte[] { 4, (byte)(last ? 1 : 0), (byte)((size + 8) >> 8), (byte)(size + 8), 0, 0, packet++, 0 });
        stream.Write(data, offset, size);
        offset += size;
    } while (offset < data.Length);
}
