// Stand-in for SQL Server, which can't be had here. It listens on 127.0.0.1, speaks enough TDS 7.4
// (MS-TDS) for the SqlClient of Mono - PRELOGIN (no encryption), LOGIN7, SQL batch, RPC (stored procedures
// and sp_executesql), attention - and hands every call to MariaDB through MySqlConnector.
// A procedure's parameter @Name is passed to the MariaDB procedure's parameter p_Name; one the caller
// leaves out is passed as NULL; output parameters come back as RETURNVALUE in the caller's declared type.
// Usage: SqlServer <port> <MariaDB connection string>
using System.Net;
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using MySqlConnector;

static class Program
{
    static async Task Main(string[] args)
    {
        int port = int.Parse(args[0]);
        string connectionString = args[1] + ";AllowUserVariables=true";
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + port);
        while (true)
        {
            TcpClient client = await listener.AcceptTcpClientAsync();
            _ = Task.Run(() => new TdsSession(client, connectionString).Run());
        }
    }
}

class TdsException : Exception
{
    public TdsException(string message) : base(message) { }
}

/// <summary>
/// One client connection, with its own MariaDB connection (so user variables stay per client).
/// </summary>
class TdsSession
{
    const int PacketSize = 4096;
    const byte Done = 0xFD, DoneProc = 0xFE, DoneInProc = 0xFF;
    const int DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttention = 0x20;

    readonly TcpClient client;
    readonly Stream stream;
    readonly string connectionString;
    MySqlConnection db;
    byte packetId;

    public TdsSession(TcpClient client, string connectionString)
    {
        this.client = client;
        this.connectionString = connectionString;
        stream = client.GetStream();
    }

    public void Run()
    {
        try
        {
            while (true)
            {
                (byte type, byte[] payload) = ReadMessage();
                if (payload == null)
                    return;
                TdsWriter w = new TdsWriter();
                switch (type)
                {
                    case 0x12: Prelogin(w); break;
                    case 0x10: Login(w); break;
                    case 0x01: Respond(w, Done, part => Batch(new TdsReader(payload), part)); break;
                    case 0x03: Respond(w, DoneProc, part => Rpc(new TdsReader(payload), part)); break;
                    // An attention is only acknowledged. Messages are handled one at a time, so
                    // the request that it was meant to cancel has already run to its end and sent
                    // its results, whereas SQL Server stops that request.
                    case 0x06: w.Done(Done, DoneAttention, 0); break;
                    // Other message types, such as bulk load (0x07) and transaction manager
                    // requests (0x0E), get an error token, while SQL Server carries them out.
                    default: Respond(w, Done, part => throw new TdsException("Unsupported TDS message type 0x" + type.ToString("X2"))); break;
                }
                Send(w.ToArray());
            }
        }
        catch (Exception e)
        {
            Console.Error.WriteLine(e);
        }
        finally
        {
            db?.Dispose();
            client.Dispose();
        }
    }

    (byte, byte[]) ReadMessage()
    {
        MemoryStream body = new MemoryStream();
        byte[] header = new byte[8];
        while (true)
        {
            if (stream.ReadAtLeast(header, 8, false) < 8)
                return (0, null);
            byte[] data = new byte[((header[2] << 8) | header[3]) - 8];
            if (stream.ReadAtLeast(data, data.Length, false) < data.Length)
                return (0, null);
            body.Write(data);
            // Of the status byte only the end-of-message bit is used; a reset-connection bit is
            // ignored, so the MariaDB session keeps its state, whereas SQL Server resets the
            // session before the request.
            if ((header[1] & 0x01) != 0)
                return (header[0], body.ToArray());
        }
    }

    void Send(byte[] message)
    {
        int offset = 0;
        do
        {
            int size = Math.Min(PacketSize - 8, message.Length - offset);
            bool last = offset + size == message.Length;
            byte[] packet = new byte[size + 8];
            packet[0] = 0x04;
            packet[1] = (byte)(last ? 0x01 : 0x00);
            packet[2] = (byte)((size + 8) >> 8);
            packet[3] = (byte)(size + 8);
            packet[6] = packetId++;
            Array.Copy(message, offset, packet, 8, size);
            stream.Write(packet);
            offset += size;
        } while (offset < message.Length);
    }

    static void Prelogin(TdsWriter w)
    {
        // Options: VERSION, ENCRYPTION (NOT_SUP), INSTOPT, THREADID, MARS (off); then their data.
        (byte option, byte[] data)[] options =
        {
            (0x00, new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }),
            (0x01, new byte[] { 0x02 }),
            (0x02, new byte[] { 0x00 }),
            (0x03, new byte[0]),
            (0x04, new byte[] { 0x00 }),
        };
        int offset = options.Length * 5 + 1;
        foreach ((byte option, byte[] data) in options)
        {
            w.Byte(option);
            w.BigEndianUShort(offset);
            w.BigEndianUShort(data.Length);
            offset += data.Length;
        }
        w.Byte(0xFF);
        foreach ((byte option, byte[] data) in options)
            w.Bytes(data);
    }

    /// <summary>
    /// The LOGIN7 message is not read, so any user name and password are accepted and the MariaDB
    /// connection's database is used, whereas SQL Server checks the login and opens the database it
    /// asks for.
    /// </summary>
    void Login(TdsWriter w)
    {
        try
        {
            db = new MySqlConnection(connectionString);
            db.Open();
        }
        catch (Exception e)
        {
            w.Error(18456, 14, e.Message);
            w.Done(Done, DoneError, 0);
            return;
        }
        w.EnvChange(1, db.Database, "master");
        TdsWriter collation = new TdsWriter();
        collation.Byte(7);
        collation.Byte(TdsColumn.Collation.Length);
        collation.Bytes(TdsColumn.Collation);
        collation.Byte(0);
        w.Token(0xE3, collation);
        TdsWriter ack = new TdsWriter();
        ack.Byte(1);
        ack.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
        ack.BVarChar("Microsoft SQL Server");
        ack.Bytes(new byte[] { 15, 0, 0x07, 0xD0 });
        w.Token(0xAD, ack);
        w.EnvChange(4, PacketSize.ToString(), PacketSize.ToString());
        w.Done(Done, 0, 0);
    }

    /// <summary>
    /// Runs a request; on success its tokens and a final done token go out, on failure an ERROR token
    /// with MariaDB's message, so that the client throws a SqlException.
    /// </summary>
    static void Respond(TdsWriter w, byte doneToken, Func<TdsWriter, long> body)
    {
        TdsWriter part = new TdsWriter();
        try
        {
            long count = body(part);
            w.Append(part);
            w.Done(doneToken, DoneCount, count);
        }
        catch (Exception e)
        {
            Console.Error.WriteLine(e.Message);
            // Error numbers are MariaDB's, or 50000 for other failures, and the severity is always
            // 16, not the numbers and severities SQL Server would report for the same fault.
            w.Error(e is MySqlException m ? m.Number : 50000, 16, e.Message);
            w.Done(doneToken, DoneError, 0);
        }
    }

    long Batch(TdsReader r, TdsWriter w)
    {
        // The batch text goes to MariaDB as it is, so T-SQL that MariaDB does not share fails
        // here.
        r.SkipAllHeaders();
        using MySqlCommand command = new MySqlCommand(r.Unicode((r.Length - r.Position) / 2), db);
        using MySqlDataReader reader = command.ExecuteReader();
        return WriteResults(reader, w, Done);
    }

    long Rpc(TdsReader r, TdsWriter w)
    {
        r.SkipAllHeaders();
        int nameLength = r.UShort();
        // Of the well-known procedure ids only 10, sp_executesql, is run; any other id becomes a
        // call of a procedure named unsupported, where SQL Server runs it.
        string name = nameLength == 0xFFFF ? (r.UShort() == 10 ? "sp_executesql" : "unsupported") : r.Unicode(nameLength);
        r.UShort();
        List<RpcParameter> parameters = new List<RpcParameter>();
        // Reading stops at the separator before a further call, so of several calls in one RPC
        // message only the first runs, where SQL Server runs each.
        while (r.Position < r.Length && r.Peek() != 0xFF && r.Peek() != 0x80)
            parameters.Add(r.Parameter());
        return name == "sp_executesql" ? ExecuteSql(parameters, w) : CallProcedure(name, parameters, w);
    }

    long ExecuteSql(List<RpcParameter> parameters, TdsWriter w)
    {
        using MySqlCommand command = new MySqlCommand((string)parameters[0].Value, db);
        // The second parameter, the declaration list, is skipped, so declared types are not
        // checked and output parameters are never sent back, unlike SQL Server.
        foreach (RpcParameter parameter in parameters.Skip(2))
            command.Parameters.AddWithValue(parameter.Name, parameter.Value);
        long count;
        using (MySqlDataReader reader = command.ExecuteReader())
            count = WriteResults(reader, w, DoneInProc);
        // The return status is always 0, here and after CallProcedure, where SQL Server sends the
        // procedure's RETURN value.
        w.ReturnStatus(0);
        return count;
    }

    long CallProcedure(string name, List<RpcParameter> parameters, TdsWriter w)
    {
        string procedure = name.Trim();
        // Only a dbo. prefix is removed; other schemas and brackets stay part of the name that
        // MariaDB is asked for.
        if (procedure.StartsWith("dbo.", StringComparison.OrdinalIgnoreCase))
            procedure = procedure.Substring(4);

        List<(string name, bool output)> declared = new List<(string, bool)>();
        using (MySqlCommand query = new MySqlCommand("SELECT PARAMETER_NAME, PARAMETER_MODE FROM information_schema.PARAMETERS " +
            "WHERE SPECIFIC_SCHEMA = DATABASE() AND SPECIFIC_NAME = @procedure AND ROUTINE_TYPE = 'PROCEDURE' ORDER BY ORDINAL_POSITION", db))
        {
            query.Parameters.AddWithValue("@procedure", procedure);
            using MySqlDataReader reader = query.ExecuteReader();
            while (reader.Read())
                declared.Add((reader.GetString(0), reader.GetString(1) != "IN"));
        }
        foreach (RpcParameter parameter in parameters)
        {
            if (!declared.Any(d => Matches(parameter, d.name)))
                throw new TdsException(string.Format("Procedure or function '{0}' has no parameter named '{1}'.", procedure, parameter.Name));
        }

        using MySqlCommand call = new MySqlCommand { Connection = db };
        List<string> arguments = new List<string>(), assignments = new List<string>();
        List<(RpcParameter parameter, string variable)> outputs = new List<(RpcParameter, string)>();
        for (int i = 0; i < declared.Count; i++)
        {
            RpcParameter caller = parameters.FirstOrDefault(p => Matches(p, declared[i].name));
            call.Parameters.AddWithValue("@a" + i, caller == null ? DBNull.Value : caller.Value);
            if (!declared[i].output)
            {
                arguments.Add("@a" + i);
                continue;
            }
            arguments.Add("@o" + i);
            assignments.Add("@o" + i + " = @a" + i);
            if (caller != null && caller.Output)
                outputs.Add((caller, "@o" + i));
        }
        if (assignments.Count > 0)
        {
            call.CommandText = "SET " + string.Join(", ", assignments);
            call.ExecuteNonQuery();
        }
        call.CommandText = "CALL `" + procedure + "`(" + string.Join(", ", arguments) + ")";
        long count;
        using (MySqlDataReader reader = call.ExecuteReader())
            count = WriteResults(reader, w, DoneInProc);
        w.ReturnStatus(0);
        if (outputs.Count > 0)
        {
            using MySqlCommand select = new MySqlCommand("SELECT " + string.Join(", ", outputs.Select(o => o.variable)), db);
            using MySqlDataReader reader = select.ExecuteReader();
            reader.Read();
            for (int i = 0; i < outputs.Count; i++)
            {
                RpcParameter parameter = outputs[i].parameter;
                w.ReturnValue(parameters.IndexOf(parameter), parameter, ToDeclaredType(reader.GetValue(i), parameter.Type));
            }
        }
        return count;
    }

    static bool Matches(RpcParameter parameter, string procedureParameter)
    {
        return string.Equals("p_" + parameter.Name.TrimStart('@'), procedureParameter, StringComparison.OrdinalIgnoreCase);
    }

    static object ToDeclaredType(object value, Type type)
    {
        if (value is DBNull || value.GetType() == type)
            return value;
        if (type == typeof(Guid))
            return value is byte[] bytes ? new Guid(bytes) : Guid.Parse(Convert.ToString(value));
        if (type == typeof(string))
            return value is byte[] text ? Encoding.UTF8.GetString(text) : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        return Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Sends every result set of the reader; returns the rows that the call changed.
    /// </summary>
    static long WriteResults(MySqlDataReader reader, TdsWriter w, byte doneToken)
    {
        do
        {
            if (reader.FieldCount == 0)
                continue;
            var schema = reader.GetColumnSchema();
            TdsColumn[] columns = new TdsColumn[reader.FieldCount];
            w.Byte(0x81);
            w.UShort(columns.Length);
            for (int i = 0; i < columns.Length; i++)
            {
                columns[i] = TdsColumn.For(reader.GetFieldType(i), schema[i].NumericScale ?? 0);
                w.UInt(0);
                w.UShort(0x0001);
                columns[i].WriteTypeInfo(w);
                w.BVarChar(reader.GetName(i));
            }
            long rows = 0;
            while (reader.Read())
            {
                w.Byte(0xD1);
                for (int i = 0; i < columns.Length; i++)
                    columns[i].WriteValue(w, reader.IsDBNull(i) ? DBNull.Value : reader.GetValue(i));
                rows++;
            }
            w.Done(doneToken, DoneMore | DoneCount, rows);
        } while (reader.NextResult());
        return Math.Max(reader.RecordsAffected, 0);
    }
}

class RpcParameter
{
    public string Name;
    public bool Output;
    public Type Type;
    public int Scale;
    public object Value = DBNull.Value;
}

/// <summary>
/// A value's TDS type: the nullable fixed types, DECIMALN, and NVARCHAR/VARBINARY(MAX) sent as PLP.
/// </summary>
class TdsColumn
{
    // Latin1_General, case-insensitive, sort id 52 (code page 1252).
    public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    static readonly DateTime SqlEpoch = new DateTime(1900, 1, 1);

    byte type, length, scale;

    /// <summary>
    /// The type comes from the column's CLR type alone. Strings and unlisted types go as
    /// NVARCHAR(MAX), binary as VARBINARY(MAX), decimals with precision 38 and scale capped at 28,
    /// and dates as DATETIME. Declared lengths, precisions and types such as VARCHAR, DATE or TIME
    /// are thus not reported as SQL Server would report them.
    /// </summary>
    public static TdsColumn For(Type t, int scale)
    {
        if (t == typeof(int) || t == typeof(ushort)) return new TdsColumn { type = 0x26, length = 4 };
        if (t == typeof(long) || t == typeof(uint) || t == typeof(ulong)) return new TdsColumn { type = 0x26, length = 8 };
        if (t == typeof(short) || t == typeof(sbyte)) return new TdsColumn { type = 0x26, length = 2 };
        if (t == typeof(byte)) return new TdsColumn { type = 0x26, length = 1 };
        if (t == typeof(bool)) return new TdsColumn { type = 0x68, length = 1 };
        if (t == typeof(double)) return new TdsColumn { type = 0x6D, length = 8 };
        if (t == typeof(float)) return new TdsColumn { type = 0x6D, length = 4 };
        if (t == typeof(decimal)) return new TdsColumn { type = 0x6A, length = 17, scale = (byte)Math.Min(scale, 28) };
        if (t == typeof(DateTime)) return new TdsColumn { type = 0x6F, length = 8 };
        if (t == typeof(Guid)) return new TdsColumn { type = 0x24, length = 16 };
        if (t == typeof(byte[])) return new TdsColumn { type = 0xA5 };
        return new TdsColumn { type = 0xE7 };
    }

    public void WriteTypeInfo(TdsWriter w)
    {
        w.Byte(type);
        switch (type)
        {
            case 0xE7: w.UShort(0xFFFF); w.Bytes(Collation); break;
            case 0xA5: w.UShort(0xFFFF); break;
            case 0x6A: w.Byte(length); w.Byte(38); w.Byte(scale); break;
            default: w.Byte(length); break;
        }
    }

    public void WriteValue(TdsWriter w, object value)
    {
        if (value is DBNull)
        {
            if (type == 0xE7 || type == 0xA5) w.ULong(ulong.MaxValue);
            else w.Byte(0);
            return;
        }
        switch (type)
        {
            case 0x26:
                w.Byte(length);
                if (length == 1) w.Byte(Convert.ToByte(value));
                else if (length == 2) w.UShort(Convert.ToInt16(value));
                else if (length == 4) w.Int(Convert.ToInt32(value));
                else w.Long(Convert.ToInt64(value));
                break;
            case 0x68:
                w.Byte(1);
                w.Byte(Convert.ToBoolean(value) ? 1 : 0);
                break;
            case 0x6D:
                w.Byte(length);
                w.Bytes(length == 8 ? BitConverter.GetBytes(Convert.ToDouble(value)) : BitConverter.GetBytes(Convert.ToSingle(value)));
                break;
            case 0x6A:
                decimal d = Math.Round(Convert.ToDecimal(value), scale);
                int[] bits = decimal.GetBits(d);
                BigInteger mantissa = ((BigInteger)(uint)bits[2] << 64) | ((BigInteger)(uint)bits[1] << 32) | (uint)bits[0];
                mantissa *= BigInteger.Pow(10, scale - ((bits[3] >> 16) & 0xFF));
                byte[] magnitude = new byte[16];
                mantissa.ToByteArray(true).CopyTo(magnitude, 0);
                w.Byte(17);
                w.Byte(d < 0 ? 0 : 1);
                w.Bytes(magnitude);
                break;
            case 0x6F:
                DateTime t = (DateTime)value;
                w.Byte(8);
                w.Int((t.Date - SqlEpoch).Days);
                w.UInt((uint)Math.Min(Math.Round(t.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond), 25919999));
                break;
            case 0x24:
                w.Byte(16);
                w.Bytes(((Guid)value).ToByteArray());
                break;
            default:
                byte[] data = value as byte[] ?? Encoding.Unicode.GetBytes(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
                w.ULong((ulong)data.Length);
                if (data.Length > 0)
                {
                    w.Int(data.Length);
                    w.Bytes(data);
                }
                w.Int(0);
                break;
        }
    }
}

class TdsReader
{
    readonly byte[] data;
    public int Position;

    public TdsReader(byte[] data) { this.data = data; }

    public int Length => data.Length;
    public byte Peek() => data[Position];
    public byte Byte() => data[Position++];
    public int UShort() { int v = BitConverter.ToUInt16(data, Position); Position += 2; return v; }
    public int Int() { int v = BitConverter.ToInt32(data, Position); Position += 4; return v; }
    public long Long() { long v = BitConverter.ToInt64(data, Position); Position += 8; return v; }
    public byte[] Bytes(int n) { byte[] v = data.AsSpan(Position, n).ToArray(); Position += n; return v; }
    public string Unicode(int chars) => Encoding.Unicode.GetString(Bytes(chars * 2));

    /// <summary>
    /// ALL_HEADERS: its total length counts its own four bytes.
    /// </summary>
    public void SkipAllHeaders() { int start = Position; Position = start + Int(); }

    public RpcParameter Parameter()
    {
        RpcParameter p = new RpcParameter { Name = Unicode(Byte()), Output = (Byte() & 0x01) != 0 };
        byte type = Byte();
        int length;
        switch (type)
        {
            case 0x26: // INTN
                length = Byte();
                p.Type = length == 1 ? typeof(byte) : length == 2 ? typeof(short) : length == 4 ? typeof(int) : typeof(long);
                length = Byte();
                if (length > 0)
                    p.Value = length == 1 ? Byte() : length == 2 ? (short)UShort() : length == 4 ? Int() : (object)Long();
                break;
            case 0x68: // BITN
                Byte();
                p.Type = typeof(bool);
                if (Byte() > 0) p.Value = Byte() != 0;
                break;
            case 0x6D: // FLTN
                p.Type = Byte() == 4 ? typeof(float) : typeof(double);
                length = Byte();
                if (length == 8) p.Value = BitConverter.ToDouble(Bytes(8));
                else if (length == 4) p.Value = BitConverter.ToSingle(Bytes(4));
                break;
            case 0x6E: // MONEYN
                Byte();
                p.Type = typeof(decimal);
                length = Byte();
                if (length == 8) { long high = Int(); p.Value = ((high << 32) | (uint)Int()) / 10000m; }
                else if (length == 4) p.Value = Int() / 10000m;
                break;
            case 0x6A: // DECIMALN
            case 0x6C: // NUMERICN
                Byte();
                Byte();
                p.Scale = Byte();
                p.Type = typeof(decimal);
                length = Byte();
                if (length > 0)
                {
                    bool positive = Byte() == 1;
                    byte[] magnitude = new byte[16];
                    Bytes(length - 1).CopyTo(magnitude, 0);
                    p.Value = new decimal(BitConverter.ToInt32(magnitude, 0), BitConverter.ToInt32(magnitude, 4), BitConverter.ToInt32(magnitude, 8), !positive, (byte)p.Scale);
                }
                break;
            case 0x6F: // DATETIMN
                Byte();
                p.Type = typeof(DateTime);
                length = Byte();
                if (length == 8) { int days = Int(); p.Value = new DateTime(1900, 1, 1).AddDays(days).AddTicks((long)Math.Round((uint)Int() * (double)TimeSpan.TicksPerSecond / 300)); }
                else if (length == 4) { int days = UShort(); p.Value = new DateTime(1900, 1, 1).AddDays(days).AddMinutes(UShort()); }
                break;
            case 0x2A: // DATETIME2N
            case 0x28: // DATEN
                p.Scale = type == 0x2A ? Byte() : 0;
                p.Type = typeof(DateTime);
                length = Byte();
                if (length > 0)
                {
                    byte[] value = Bytes(length);
                    long time = 0;
                    for (int i = length - 4; i >= 0 && type == 0x2A; i--) time = (time << 8) | value[i];
                    int date = value[length - 3] | (value[length - 2] << 8) | (value[length - 1] << 16);
                    p.Value = new DateTime(1, 1, 1).AddDays(date).AddTicks(time * (long)Math.Pow(10, 7 - p.Scale));
                }
                break;
            case 0x24: // GUIDN
                Byte();
                p.Type = typeof(Guid);
                if (Byte() == 16) p.Value = new Guid(Bytes(16));
                break;
            case 0xE7: // NVARCHAR
            case 0xEF: // NCHAR
            case 0xA7: // BIGVARCHAR
            case 0xAF: // BIGCHAR
                length = UShort();
                // The collation is skipped, so VARCHAR and CHAR text is decoded as Latin-1
                // whatever its collation, where SQL Server uses the collation's code page.
                Bytes(5);
                p.Type = typeof(string);
                byte[] text = VariableData(length);
                if (text != null) p.Value = (type == 0xE7 || type == 0xEF ? Encoding.Unicode : Encoding.Latin1).GetString(text);
                break;
            case 0xA5: // BIGVARBINARY
            case 0xAD: // BIGBINARY
                p.Type = typeof(byte[]);
                p.Value = (object)VariableData(UShort()) ?? DBNull.Value;
                break;
            // Types missing above, such as TIME, DATETIMEOFFSET, TEXT, NTEXT, IMAGE, XML,
            // SQL_VARIANT and table-valued parameters, are refused, while SQL Server accepts them.
            default:
                throw new TdsException("Unsupported parameter type 0x" + type.ToString("X2") + " of " + p.Name);
        }
        return p;
    }

    /// <summary>
    /// A USHORT-length value, or a PLP one (chunks up to a zero terminator) for a MAX type; null for NULL.
    /// </summary>
    byte[] VariableData(int maxLength)
    {
        if (maxLength != 0xFFFF)
        {
            int length = UShort();
            return length == 0xFFFF ? null : Bytes(length);
        }
        if ((ulong)Long() == ulong.MaxValue)
            return null;
        MemoryStream value = new MemoryStream();
        for (int chunk = Int(); chunk != 0; chunk = Int())
            value.Write(Bytes(chunk));
        return value.ToArray();
    }
}

class TdsWriter
{
    readonly MemoryStream data = new MemoryStream();

    public byte[] ToArray() => data.ToArray();
    public void Append(TdsWriter other) => other.data.WriteTo(data);
    public void Byte(int v) => data.WriteByte((byte)v);
    public void Bytes(byte[] v) => data.Write(v);
    public void UShort(int v) => Bytes(BitConverter.GetBytes((ushort)v));
    public void BigEndianUShort(int v) { Byte(v >> 8); Byte(v); }
    public void Int(int v) => Bytes(BitConverter.GetBytes(v));
    public void UInt(uint v) => Bytes(BitConverter.GetBytes(v));
    public void Long(long v) => Bytes(BitConverter.GetBytes(v));
    public void ULong(ulong v) => Bytes(BitConverter.GetBytes(v));
    public void BVarChar(string s) { Byte(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
    public void USVarChar(string s) { UShort(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

    /// <summary>
    /// A token whose body starts with its USHORT length.
    /// </summary>
    public void Token(int token, TdsWriter body)
    {
        Byte(token);
        UShort((int)body.data.Length);
        Append(body);
    }

    public void Done(byte token, int status, long count)
    {
        Byte(token);
        UShort(status);
        UShort(0);
        Long(count);
    }

    public void EnvChange(int type, string newValue, string oldValue)
    {
        TdsWriter body = new TdsWriter();
        body.Byte(type);
        body.BVarChar(newValue);
        body.BVarChar(oldValue);
        Token(0xE3, body);
    }

    public void Error(int number, int severity, string message)
    {
        TdsWriter body = new TdsWriter();
        body.Int(number);
        body.Byte(1);
        body.Byte(severity);
        body.USVarChar(message.Length > 4000 ? message.Substring(0, 4000) : message);
        body.BVarChar("SqlServer");
        body.BVarChar("");
        body.Int(1);
        Token(0xAA, body);
    }

    public void ReturnStatus(int status)
    {
        Byte(0x79);
        Int(status);
    }

    public void ReturnValue(int ordinal, RpcParameter parameter, object value)
    {
        TdsColumn column = TdsColumn.For(parameter.Type, parameter.Scale);
        Byte(0xAC);
        UShort(ordinal);
        BVarChar(parameter.Name);
        Byte(0x01);
        UInt(0);
        UShort(0x0001);
        column.WriteTypeInfo(this);
        column.WriteValue(this, value);
    }
}
