// Stand-in for SQL Server: the TDS 7.3 messages and tokens that Mono's SqlClient exchanges with it.
using System.Buffers.Binary;
using System.Net.Sockets;
using System.Text;

/// <summary>A column of a result set, with the SQL Server type it is sent as.</summary>
public enum SqlType { Int, BigInt, Bit, Float, DateTime, Decimal, Guid, NVarChar, VarBinary }

public class Column
{
    public string Name;
    public SqlType Type;
    public byte Scale;
}

/// <summary>Reads client messages and writes server messages (packets of 8-byte headers).</summary>
public class TdsStream
{
    public const int PacketSize = 4096;
    readonly NetworkStream stream;
    byte packetId;

    public TdsStream(NetworkStream stream) { this.stream = stream; }

    /// <summary>One whole client message: its packet type and payload, or null when the client has gone.</summary>
    public (byte type, byte[] data)? Read()
    {
        var data = new MemoryStream();
        var header = new byte[8];
        byte type;
        while (true)
        {
            if (!ReadExactly(header)) return null;
            type = header[0];
            int length = BinaryPrimitives.ReadUInt16BigEndian(header.AsSpan(2));
            var body = new byte[length - 8];
            if (!ReadExactly(body)) return null;
            data.Write(body);
            if ((header[1] & 1) != 0) break;
        }
        return (type, data.ToArray());
    }

    bool ReadExactly(byte[] buffer)
    {
        int read = 0;
        while (read < buffer.Length)
        {
            int n = stream.Read(buffer, read, buffer.Length - read);
            if (n <= 0) return false;
            read += n;
        }
        return true;
    }

    /// <summary>Sends a tabular-result message (type 4), split into packets.</summary>
    public void Write(byte[] message)
    {
        int offset = 0;
        do
        {
            int size = Math.Min(PacketSize - 8, message.Length - offset);
            var packet = new byte[size + 8];
            // Every packet goes out as type 4 with header bytes 4–5 (the SPID) left at zero. SQL
            // Server puts its session id there.
            packet[0] = 4;
            packet[1] = (byte)(offset + size >= message.Length ? 1 : 0);
            BinaryPrimitives.WriteUInt16BigEndian(packet.AsSpan(2), (ushort)packet.Length);
            packet[6] = ++packetId;
            Array.Copy(message, offset, packet, 8, size);
            stream.Write(packet);
            offset += size;
        } while (offset < message.Length);
    }
}

/// <summary>Builds the tokens of one server message.</summary>
public class TokenWriter
{
    public const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttention = 0x20;
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // Latin1_General, CI_AS
    static readonly DateTime Epoch1900 = new DateTime(1900, 1, 1);
    readonly MemoryStream buffer = new MemoryStream();
    readonly BinaryWriter w;

    public TokenWriter() { w = new BinaryWriter(buffer, Encoding.Unicode); }

    public byte[] ToArray() => buffer.ToArray();

    public void Raw(byte[] tokens) => w.Write(tokens);

    void BVarChar(string s) { w.Write((byte)s.Length); w.Write(Encoding.Unicode.GetBytes(s)); }

    public static byte[] PreLoginResponse()
    {
        // Options VERSION, ENCRYPTION, INSTOPT, THREADID, MARS, then their data.
        byte[][] values = { new byte[] { 10, 0, 0x06, 0x40, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[4], new byte[] { 0 } };
        var m = new MemoryStream();
        int offset = values.Length * 5 + 1;
        for (int i = 0; i < values.Length; i++)
        {
            m.WriteByte((byte)i);
            m.WriteByte((byte)(offset >> 8)); m.WriteByte((byte)offset);
            m.WriteByte(0); m.WriteByte((byte)values[i].Length);
            offset += values[i].Length;
        }
        m.WriteByte(0xFF);
        foreach (var v in values) m.Write(v);
        return m.ToArray();
    }

    public void EnvChange(byte type, string newValue, string oldValue)
    {
        w.Write((byte)0xE3);
        w.Write((ushort)(3 + 2 * (newValue.Length + oldValue.Length)));
        w.Write(type);
        BVarChar(newValue);
        BVarChar(oldValue);
    }

    public void EnvChangeBytes(byte type, byte[] newValue, byte[] oldValue)
    {
        w.Write((byte)0xE3);
        w.Write((ushort)(3 + newValue.Length + oldValue.Length));
        w.Write(type);
        w.Write((byte)newValue.Length); w.Write(newValue);
        w.Write((byte)oldValue.Length); w.Write(oldValue);
    }

    /// <summary>The answer to LOGIN7: database, collation, packet size and LOGINACK for SQL Server 2008 (10.0).</summary>
    public void LoginAck(string database)
    {
        EnvChange(1, database, "master");
        EnvChangeBytes(7, Collation, new byte[0]);
        // The packet size is always reported as 4096, old and new alike, whatever size LOGIN7
        // asked for. SQL Server answers with the size it agreed to.
        EnvChange(4, TdsStream.PacketSize.ToString(), TdsStream.PacketSize.ToString());
        const string program = "Microsoft SQL Server";
        w.Write((byte)0xAD);
        w.Write((ushort)(1 + 4 + 1 + 2 * program.Length + 4));
        w.Write((byte)1);
        w.Write(new byte[] { 0x73, 0x0B, 0x00, 0x03 });
        BVarChar(program);
        w.Write(new byte[] { 10, 0, 0x06, 0x40 });
        Done(0, 0, 0);
    }

    public void Done(ushort status, ushort command, long rows)
    {
        w.Write((byte)0xFD);
        w.Write(status);
        w.Write(command);
        w.Write(rows);
    }

    public void Error(int number, string message)
    {
        const string server = "stand-in";
        w.Write((byte)0xAA);
        w.Write((ushort)(4 + 1 + 1 + 2 + 2 * message.Length + 1 + 2 * server.Length + 1 + 4));
        w.Write(number);
        w.Write((byte)1);
        w.Write((byte)16);
        w.Write((ushort)message.Length); w.Write(Encoding.Unicode.GetBytes(message));
        BVarChar(server);
        BVarChar("");
        w.Write(1);
    }

    public void ColumnMetadata(IList<Column> columns)
    {
        w.Write((byte)0x81);
        w.Write((ushort)columns.Count);
        foreach (var c in columns)
        {
            // Every column is sent with user type 0 and flags 0x0001 (nullable). SQL Server sends
            // each column's own nullability and flags.
            w.Write(0u);
            w.Write((ushort)0x0001);
            switch (c.Type)
            {
                case SqlType.Int: w.Write((byte)0x26); w.Write((byte)4); break;
                case SqlType.BigInt: w.Write((byte)0x26); w.Write((byte)8); break;
                case SqlType.Bit: w.Write((byte)0x68); w.Write((byte)1); break;
                case SqlType.Float: w.Write((byte)0x6D); w.Write((byte)8); break;
                case SqlType.DateTime: w.Write((byte)0x6F); w.Write((byte)8); break;
                // Decimal columns are always described as 17 bytes with precision 38, and only the
                // scale comes from the Column. SQL Server reports the declared precision.
                case SqlType.Decimal: w.Write((byte)0x6A); w.Write((byte)17); w.Write((byte)38); w.Write(c.Scale); break;
                case SqlType.Guid: w.Write((byte)0x24); w.Write((byte)16); break;
                // NVarChar columns are always sent as nvarchar(max) (0xFFFF, PLP) with one fixed
                // collation, and VarBinary always as varbinary(max). SQL Server sends the declared
                // length and the column's collation.
                case SqlType.NVarChar: w.Write((byte)0xE7); w.Write((ushort)0xFFFF); w.Write(Collation); break;
                case SqlType.VarBinary: w.Write((byte)0xA5); w.Write((ushort)0xFFFF); break;
            }
            BVarChar(c.Name);
        }
    }

    public void Row(IList<Column> columns, object[] values)
    {
        w.Write((byte)0xD1);
        for (int i = 0; i < columns.Count; i++)
        {
            object v = values[i];
            var type = columns[i].Type;
            if (v == null || v is DBNull)
            {
                if (type == SqlType.NVarChar || type == SqlType.VarBinary) w.Write(ulong.MaxValue);
                else w.Write((byte)0);
                continue;
            }
            switch (type)
            {
                case SqlType.Int: w.Write((byte)4); w.Write(Convert.ToInt32(v)); break;
                case SqlType.BigInt: w.Write((byte)8); w.Write(Convert.ToInt64(v)); break;
                case SqlType.Bit: w.Write((byte)1); w.Write((byte)(Convert.ToInt64(v) != 0 ? 1 : 0)); break;
                case SqlType.Float: w.Write((byte)8); w.Write(Convert.ToDouble(v)); break;
                case SqlType.DateTime:
                    var d = Values.ToDateTime(v);
                    w.Write((byte)8);
                    w.Write((d.Date - Epoch1900).Days);
                    w.Write((uint)Math.Round(d.TimeOfDay.TotalMilliseconds * 0.3));
                    break;
                case SqlType.Decimal:
                    var m = Convert.ToDecimal(v);
                    var scaled = new System.Numerics.BigInteger(Math.Abs(Math.Round(m * (decimal)Math.Pow(10, columns[i].Scale))));
                    var bytes = new byte[16];
                    scaled.ToByteArray().AsSpan().Slice(0, Math.Min(16, scaled.GetByteCount())).CopyTo(bytes);
                    w.Write((byte)17); w.Write((byte)(m < 0 ? 0 : 1)); w.Write(bytes);
                    break;
                case SqlType.Guid: w.Write((byte)16); w.Write(Guid.Parse(v.ToString()).ToByteArray()); break;
                case SqlType.NVarChar: Plp(Encoding.Unicode.GetBytes(Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture))); break;
                case SqlType.VarBinary: Plp(v as byte[] ?? Encoding.UTF8.GetBytes(v.ToString())); break;
            }
        }
    }

    void Plp(byte[] data)
    {
        w.Write((ulong)data.Length);
        if (data.Length > 0) { w.Write(data.Length); w.Write(data); }
        w.Write(0);
    }
}

/// <summary>Reads the fields of a client message in TDS order (little-endian).</summary>
public class TdsReader
{
    readonly byte[] data;
    public int Position;

    public TdsReader(byte[] data, int position = 0) { this.data = data; Position = position; }

    public bool AtEnd => Position >= data.Length;
    public byte Byte() => data[Position++];
    public ushort UShort() { var v = BinaryPrimitives.ReadUInt16LittleEndian(data.AsSpan(Position)); Position += 2; return v; }
    public int Int() { var v = BinaryPrimitives.ReadInt32LittleEndian(data.AsSpan(Position)); Position += 4; return v; }
    public long Long() { var v = BinaryPrimitives.ReadInt64LittleEndian(data.AsSpan(Position)); Position += 8; return v; }
    public byte[] Bytes(int n) { var v = data.AsSpan(Position, n).ToArray(); Position += n; return v; }
    public string Unicode(int chars) => Encoding.Unicode.GetString(Bytes(2 * chars));

    /// <summary>Skips ALL_HEADERS (transaction descriptor and the like) at the start of a request.</summary>
    public void SkipAllHeaders() => Position += BinaryPrimitives.ReadInt32LittleEndian(data.AsSpan(Position));

    /// <summary>A partially length-prefixed value: total length, then chunks up to a zero-length one.</summary>
    public byte[] Plp()
    {
        ulong total = (ulong)Long();
        if (total == ulong.MaxValue) return null;
        var m = new MemoryStream();
        for (int n = Int(); n != 0; n = Int()) m.Write(Bytes(n));
        return m.ToArray();
    }

    /// <summary>One RPC parameter: its name and its value as SQLite takes it.</summary>
    public (string name, object value) Parameter()
    {
        string name = Unicode(Byte());
        Byte(); // status flags
        byte type = Byte();
        switch (type)
        {
            case 0x26: case 0x68: case 0x6D: case 0x6F: case 0x6E: case 0x24:
            {
                Byte(); // maximum length
                int len = Byte();
                if (len == 0) return (name, null);
                var b = Bytes(len);
                switch (type)
                {
                    case 0x26: return (name, len == 1 ? b[0] : len == 2 ? BitConverter.ToInt16(b) : len == 4 ? BitConverter.ToInt32(b) : BitConverter.ToInt64(b));
                    case 0x68: return (name, (long)b[0]);
                    case 0x6D: return (name, len == 4 ? BitConverter.ToSingle(b) : BitConverter.ToDouble(b));
                    case 0x6F:
                        var day = new DateTime(1900, 1, 1).AddDays(len == 4 ? BitConverter.ToUInt16(b) : BitConverter.ToInt32(b));
                        var time = len == 4 ? TimeSpan.FromMinutes(BitConverter.ToUInt16(b, 2)) : TimeSpan.FromMilliseconds(Math.Round(BitConverter.ToUInt32(b, 4) / 0.3));
                        return (name, Values.Text(day + time));
                    case 0x6E:
                        long money = len == 4 ? BitConverter.ToInt32(b) : ((long)BitConverter.ToInt32(b) << 32) | BitConverter.ToUInt32(b, 4);
                        return (name, money / 10000.0);
                    default: return (name, new Guid(b).ToString().ToUpperInvariant());
                }
            }
            case 0x6A: case 0x6C:
            {
                Byte(); Byte(); byte scale = Byte();
                int len = Byte();
                if (len == 0) return (name, null);
                byte sign = Byte();
                var magnitude = new System.Numerics.BigInteger(Bytes(len - 1), isUnsigned: true);
                double value = (double)magnitude / Math.Pow(10, scale);
                return (name, sign == 0 ? -value : value);
            }
            case 0x28: case 0x29: case 0x2A: case 0x2B:
            {
                byte scale = type == 0x28 ? (byte)0 : Byte();
                int len = Byte();
                if (len == 0) return (name, null);
                var b = Bytes(len);
                int timeLength = type == 0x28 ? 0 : scale <= 2 ? 3 : scale <= 4 ? 4 : 5;
                long ticks = 0;
                for (int i = timeLength - 1; i >= 0; i--) ticks = (ticks << 8) | b[i];
                ticks *= (long)Math.Pow(10, 7 - scale);
                int days = b[timeLength] | b[timeLength + 1] << 8 | b[timeLength + 2] << 16;
                if (type == 0x29) return (name, new TimeSpan(ticks).ToString());
                return (name, Values.Text(new DateTime(1, 1, 1).AddDays(days).AddTicks(ticks)));
            }
            case 0xE7: case 0xA7: case 0xEF: case 0xAF: case 0xA5: case 0xAD:
            {
                bool text = type != 0xA5 && type != 0xAD;
                ushort max = UShort();
                if (text) Bytes(5);
                byte[] b;
                if (max == 0xFFFF) b = Plp();
                else { ushort len = UShort(); b = len == 0xFFFF ? null : Bytes(len); }
                if (b == null) return (name, null);
                if (!text) return (name, b);
                return (name, type == 0xE7 || type == 0xEF ? Encoding.Unicode.GetString(b) : Encoding.Latin1.GetString(b));
            }
            case 0x63: case 0x23: case 0x22:
            {
                Int();
                if (type != 0x22) Bytes(5);
                int len = Int();
                if (len == -1) return (name, null);
                var b = Bytes(len);
                if (type == 0x22) return (name, b);
                return (name, type == 0x63 ? Encoding.Unicode.GetString(b) : Encoding.Latin1.GetString(b));
            }
            default:
                throw new NotSupportedException("parameter type 0x" + type.ToString("X2"));
        }
    }
}

public static class Values
{
    /// <summary>Dates are kept as text in one sortable form, so comparisons in SQLite order them right.</summary>
    public static string Text(DateTime d) => d.ToString("yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture);

    public static DateTime ToDateTime(object v) => v is DateTime d ? d : DateTime.Parse(v.ToString(), System.Globalization.CultureInfo.InvariantCulture);
}
