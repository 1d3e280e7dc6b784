// Stand-in for SQL Server, for FreeManPlan's runs and tests only; it is not SQL Server.
// It listens on 127.0.0.1, speaks the part of TDS that System.Data.SqlClient uses (pre-login
// without encryption, login7, SQL batches, RPC calls with typed parameters, output parameters and
// return status, errors as SQL errors) and runs the T-SQL that this project sends on SQLite.
//   dotnet SqlServer.dll --port 14330 --db /path/FreeManPlan.sqlite --schema /path/FreeManPlan.sql
// A database file that does not exist yet is created and the schema script is run on it.
using System.Net;
using System.Net.Sockets;

namespace FreeManPlan.SqlServerStub;

static class Program
{
    static int Main(string[] args)
    {
        int port = 14330;
        string db = "FreeManPlan.sqlite", schema = null;
        for (int i = 0; i + 1 < args.Length; i += 2)
            switch (args[i])
            {
                case "--port": port = int.Parse(args[i + 1]); break;
                case "--db": db = args[i + 1]; break;
                case "--schema": schema = args[i + 1]; break;
                default: Console.Error.WriteLine("usage: SqlServer [--port N] [--db file.sqlite] [--schema file.sql]"); return 2;
            }
        SQLitePCL.Batteries_V2.Init();
        bool isNew = !File.Exists(db);
        var engine = new Engine(db);
        if (isNew && schema != null)
        {
            try
            {
                engine.RunScript(File.ReadAllText(schema), new Scope { Out = new NoOutput() });
            }
            catch (Exception e)
            {
                Console.Error.WriteLine($"schema {schema} failed: {e.Message}");
                Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
                foreach (var f in new[] { db, db + "-wal", db + "-shm" }) File.Delete(f);
                return 1;
            }
            Console.WriteLine($"created {db} from {schema}");
        }
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine($"SQL Server stand-in listening on 127.0.0.1:{port}, database {db}");
        while (true)
        {
            var client = listener.AcceptTcpClient();
            new Thread(() => new TdsSession(client, engine).Run()) { IsBackground = true }.Start();
        }
    }

    class NoOutput : IOutput
    {
        public void Rows(ResultSet rs) { }
        public void Done(ushort curCmd, long count, bool withCount) { }
    }
}
