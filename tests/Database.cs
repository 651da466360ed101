using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Xunit;

/// <summary>Starts the SQL Server stand-in (stubs/SqlServer) on a fresh database for the tests.</summary>
public class Database : IDisposable
{
    public const int Port = 14331;
    public static readonly string Root = FindRoot();
    readonly Process server;

    static string FindRoot()
    {
        var dir = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "PetCare.slnx"))) dir = Path.GetDirectoryName(dir.TrimEnd('/'));
        return dir;
    }

    public Database()
    {
        string file = Path.Combine(Path.GetTempPath(), "petcare-tests-" + Guid.NewGuid().ToString("N") + ".db");
        server = Process.Start(new ProcessStartInfo("dotnet",
            string.Format("\"{0}\" {1} \"{2}\" \"{3}\"", Path.Combine(Root, "stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll"), Port, file, Path.Combine(Root, "db/schema.sql")))
            { UseShellExecute = false });
        for (int i = 0; ; i++)
        {
            try { using (new TcpClient("127.0.0.1", Port)) return; }
            catch (SocketException) { if (i > 100) throw; Thread.Sleep(200); }
        }
    }

    public void Dispose()
    {
        server.Kill();
        server.WaitForExit();
    }
}

[CollectionDefinition("database")]
public class DatabaseCollection : ICollectionFixture<Database> { }
