// Stand-in for the app's central SQL Server (see TdsServer). Usage:
//   SqlServer --port 14330 --db FILE --schema PeltaRo/db [--data FILE.sql]
// The data file is run once at start, after the schema.
using System;
using System.Threading;
using PeltaRo.SqlServer;

string Argument(string name, string fallback) {
    int index = Array.IndexOf(args, name);
    return index >= 0 && index + 1 < args.Length ? args[index + 1] : fallback;
}

using var database = new Database(Argument("--db", "peltaro.db"), Argument("--schema", "PeltaRo/db"));
string data = Argument("--data", null);
if(data != null)
    database.Load(data);
using var server = new TdsServer(database, int.Parse(Argument("--port", "14330")));
Console.WriteLine($"SQL Server stand-in on 127.0.0.1,{server.Port}");
Thread.Sleep(Timeout.Infinite);
