// Stand-in for SQL Server, for this machine only: it listens on 127.0.0.1, speaks the TDS that Mono's
// SqlClient uses (no encryption) and hands each statement, turned into SQLite's dialect, to a SQLite file.
// Usage: SqlServer <port> <database file> <schema.sql run on an empty database>
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

public static class Program
{
    public static string ConnectionString;
    public static HashSet<string> TextColumns = new HashSet<string>();

    public static void Main(string[] args)
    {
        int port = int.Parse(args[0]);
        ConnectionString = new SqliteConnectionStringBuilder { DataSource = args[1], Pooling = false }.ToString();
        using (var db = Session.Open())
        {
            var count = db.CreateCommand();
            count.CommandText = "SELECT count(*) FROM sqlite_master WHERE type = 'table'";
            if ((long)count.ExecuteScalar() == 0)
            {
                var schema = db.CreateCommand();
                schema.CommandText = new TSql(TextColumns, p => false).Translate(File.ReadAllText(args[2]));
                schema.ExecuteNonQuery();
            }
            var tables = db.CreateCommand();
            tables.CommandText = "SELECT lower(p.name), upper(p.type) FROM sqlite_master m JOIN pragma_table_info(m.name) p WHERE m.type = 'table'";
            using (var r = tables.ExecuteReader())
                while (r.Read())
                    if (r.GetString(1).Contains("CHAR") || r.GetString(1).Contains("TEXT")) TextColumns.Add(r.GetString(0));
        }
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + port);
        while (true)
        {
            var client = listener.AcceptTcpClient();
            new Thread(() => new Session(client).Run()) { IsBackground = true }.Start();
        }
    }
}

/// <summary>One client connection, with a SQLite connection of its own (and so its own transaction).</summary>
public class Session
{
    const ushort Select = 0xC1, Dml = 0xC5;
    readonly TcpClient client;
    readonly TdsStream tds;
    readonly SqliteConnection db = Open();
    long transaction;

    public Session(TcpClient client)
    {
        this.client = client;
        tds = new TdsStream(client.GetStream());
    }

    public static SqliteConnection Open()
    {
        var db = new SqliteConnection(Program.ConnectionString);
        db.Open();
        db.DefaultTimeout = 30;
        // The SRID is ignored and distances are measured on a sphere, unlike SQL Server's
        // geography, which uses the ellipsoid of the spatial reference.
        db.CreateFunction("geo_from_text", (string wkt, long srid) => wkt == null ? null : Point(wkt).ToString());
        db.CreateFunction("geo_lat", (string g) => g == null ? (double?)null : Point(g).Lat);
        db.CreateFunction("geo_long", (string g) => g == null ? (double?)null : Point(g).Long);
        db.CreateFunction("geo_distance", (string a, string b) => a == null || b == null ? (double?)null : Point(a).Distance(Point(b)));
        var pragma = db.CreateCommand();
        pragma.CommandText = "PRAGMA journal_mode=WAL; PRAGMA busy_timeout=10000;";
        pragma.ExecuteNonQuery();
        return db;
    }

    public void Run()
    {
        try
        {
            for (var message = tds.Read(); message != null; message = tds.Read())
            {
                var (type, data) = message.Value;
                var reply = new TokenWriter();
                switch (type)
                {
                    case 0x12: tds.Write(TokenWriter.PreLoginResponse()); continue;
                    // Every login is acknowledged without checking its user, password or database,
                    // unlike SQL Server.
                    case 0x10: reply.LoginAck("PetAppointments_New"); break;
                    case 0x01:
                    {
                        var r = new TdsReader(data);
                        r.SkipAllHeaders();
                        Execute(reply, r.Unicode((data.Length - r.Position) / 2), new Dictionary<string, object>());
                        break;
                    }
                    case 0x03: Rpc(reply, data); break;
                    case 0x0E: Transaction(reply, data); break;
                    case 0x06: reply.Done(TokenWriter.DoneAttention, 0, 0); break;
                    default: reply.Error(50000, "Unsupported request " + type); reply.Done(TokenWriter.DoneError, 0, 0); break;
                }
                tds.Write(reply.ToArray());
            }
        }
        catch (IOException) { }
        finally
        {
            db.Dispose();
            client.Dispose();
        }
    }

    /// <summary>An RPC: sp_executesql with its statement, declarations and typed parameters.</summary>
    void Rpc(TokenWriter reply, byte[] data)
    {
        var r = new TdsReader(data);
        r.SkipAllHeaders();
        ushort nameLength = r.UShort();
        // Only sp_executesql runs, whether named or given as procedure ID 10, and every other
        // procedure gets error 2812, unlike SQL Server.
        string procedure = nameLength == 0xFFFF ? (r.UShort() == 10 ? "sp_executesql" : "?") : r.Unicode(nameLength);
        r.UShort();
        var parameters = new List<(string name, object value)>();
        while (!r.AtEnd && data[r.Position] != 0xFF && data[r.Position] != 0x80) parameters.Add(r.Parameter());
        if (!procedure.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
        {
            reply.Error(2812, "Could not find stored procedure '" + procedure + "'.");
            reply.Done(TokenWriter.DoneError, 0, 0);
            return;
        }
        var values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        // The declaration list in the second parameter is not read, and values are bound by name
        // without their declared types.
        foreach (var p in parameters.Skip(2)) values[p.name] = p.value;
        Execute(reply, (string)parameters[0].value, values);
    }

    void Transaction(TokenWriter reply, byte[] data)
    {
        var r = new TdsReader(data);
        r.SkipAllHeaders();
        ushort request = r.UShort();
        var descriptor = BitConverter.GetBytes(transaction);
        try
        {
            // A begin's isolation level is not read, and any other request, such as a save point,
            // is answered as done without doing anything.
            switch (request)
            {
                case 5:
                    Run("BEGIN");
                    transaction++;
                    reply.EnvChangeBytes(8, BitConverter.GetBytes(transaction), new byte[0]);
                    break;
                case 7:
                    Run("COMMIT");
                    reply.EnvChangeBytes(9, new byte[0], descriptor);
                    break;
                case 8:
                    if (!db.Handle.IsInvalid && SQLitePCL.raw.sqlite3_get_autocommit(db.Handle) == 0) Run("ROLLBACK");
                    reply.EnvChangeBytes(10, new byte[0], descriptor);
                    break;
            }
            reply.Done(0, 0, 0);
        }
        catch (SqliteException e)
        {
            reply.Error(3902, e.Message);
            reply.Done(TokenWriter.DoneError, 0, 0);
        }
    }

    void Run(string sql)
    {
        var c = db.CreateCommand();
        c.CommandText = sql;
        c.ExecuteNonQuery();
    }

    void Execute(TokenWriter reply, string sql, Dictionary<string, object> values)
    {
        var result = new TokenWriter();
        var command = db.CreateCommand();
        try
        {
            command.CommandText = new TSql(Program.TextColumns, name => values.TryGetValue(name.TrimStart('@'), out var v) || values.TryGetValue(name, out v) ? v is string : false).Translate(sql);
            foreach (var v in values)
                command.Parameters.AddWithValue(v.Key.StartsWith("@") ? v.Key : "@" + v.Key, v.Value ?? DBNull.Value);
            using (var reader = command.ExecuteReader())
            {
                do
                {
                    if (reader.FieldCount == 0) continue;
                    var rows = new List<object[]>();
                    var declared = new string[reader.FieldCount];
                    for (int i = 0; i < reader.FieldCount; i++) declared[i] = reader.GetDataTypeName(i).ToUpperInvariant();
                    while (reader.Read())
                    {
                        var row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        rows.Add(row);
                    }
                    var columns = Enumerable.Range(0, reader.FieldCount)
                        .Select(i => Describe(reader.GetName(i), declared[i], rows.Select(r => r[i]))).ToList();
                    result.ColumnMetadata(columns);
                    foreach (var row in rows) result.Row(columns, row);
                    result.Done(TokenWriter.DoneMore | TokenWriter.DoneCount, Select, rows.Count);
                } while (reader.NextResult());
                // One count covers the whole batch, where SQL Server sends one after each
                // statement.
                int affected = reader.RecordsAffected;
                if (affected >= 0) result.Done(TokenWriter.DoneCount, Dml, affected);
                else result.Done(0, 0, 0);
            }
        }
        catch (SqliteException e)
        {
            result = new TokenWriter();
            // NOT NULL failures give 515 and all other constraint failures give 2627, though SQL
            // Server gives 547 for foreign keys and checks; any other error gives 50000.
            int number = e.SqliteErrorCode != 19 ? 50000 : e.Message.Contains("NOT NULL") ? 515 : 2627;
            result.Error(number, e.Message + " [" + command.CommandText + "]");
            result.Done(TokenWriter.DoneError, 0, 0);
        }
        reply.Raw(result.ToArray());
    }

    static readonly Regex DatePattern = new Regex(@"^\d{4}-\d{2}-\d{2}( \d{2}:\d{2}(:\d{2}(\.\d+)?)?)?$");

    /// <summary>The SQL Server type of a result column: from its declared type, or for an expression from its values.</summary>
    static Column Describe(string name, string declared, IEnumerable<object> values)
    {
        var c = new Column { Name = name };
        // A DATE column is reported as datetime, and a geography column as nvarchar holding WKT
        // text instead of SQL Server's binary value.
        if (declared.Contains("BIT")) c.Type = SqlType.Bit;
        else if (declared == "BIGINT") c.Type = SqlType.BigInt;
        else if (declared.Contains("INT") && declared != "INTEGER") c.Type = SqlType.Int;
        else if (declared.Contains("DATE")) c.Type = SqlType.DateTime;
        else if (declared.Contains("DECIMAL") || declared.Contains("NUMERIC") || declared.Contains("MONEY"))
        {
            c.Type = SqlType.Decimal;
            var scale = Regex.Match(declared, @",\s*(\d+)");
            c.Scale = scale.Success ? byte.Parse(scale.Groups[1].Value) : (byte)0;
        }
        else if (declared.Contains("FLOAT") || declared == "REAL") c.Type = SqlType.Float;
        else if (declared.Contains("UNIQUEIDENTIFIER")) c.Type = SqlType.Guid;
        else if (declared.Contains("CHAR") || declared == "NTEXT" || declared.Contains("GEOGRAPHY")) c.Type = SqlType.NVarChar;
        else if (declared.Contains("BINARY") || declared == "IMAGE") c.Type = SqlType.VarBinary;
        else
        {
            // An expression's type follows this result's own values, so one query can report int
            // in one run and bigint or nvarchar in another, unlike SQL Server.
            var present = values.Where(v => v != null && !(v is DBNull)).ToList();
            if (present.Count == 0) c.Type = declared == "INTEGER" ? SqlType.Int : SqlType.NVarChar;
            else if (present.All(v => v is long)) c.Type = present.All(v => (long)v >= int.MinValue && (long)v <= int.MaxValue) ? SqlType.Int : SqlType.BigInt;
            else if (present.All(v => v is long || v is double)) c.Type = SqlType.Float;
            else if (present.All(v => v is byte[])) c.Type = SqlType.VarBinary;
            else if (present.All(v => v is string s && DatePattern.IsMatch(s))) c.Type = SqlType.DateTime;
            else c.Type = SqlType.NVarChar;
        }
        return c;
    }

    /// <summary>A WKT point, "POINT(longitude latitude)".</summary>
    record GeoPoint(double Long, double Lat)
    {
        public override string ToString() => FormattableString.Invariant($"POINT({Long} {Lat})");

        /// <summary>Great-circle distance in metres (mean earth radius).</summary>
        public double Distance(GeoPoint o)
        {
            double rad = Math.PI / 180, dLat = (o.Lat - Lat) * rad, dLong = (o.Long - Long) * rad;
            double a = Math.Pow(Math.Sin(dLat / 2), 2) + Math.Cos(Lat * rad) * Math.Cos(o.Lat * rad) * Math.Pow(Math.Sin(dLong / 2), 2);
            return 2 * 6371008.8 * Math.Asin(Math.Min(1, Math.Sqrt(a)));
        }
    }

    static GeoPoint Point(string wkt)
    {
        var n = Regex.Matches(wkt, @"-?\d+(\.\d+)?(E-?\d+)?", RegexOptions.IgnoreCase);
        return new GeoPoint(double.Parse(n[0].Value, System.Globalization.CultureInfo.InvariantCulture), double.Parse(n[1].Value, System.Globalization.CultureInfo.InvariantCulture));
    }
}
