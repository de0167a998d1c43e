using System;
using System.IO;
using PeltaRo.SqlServer;

namespace PeltaRo.Tests
{
    /// <summary>
    /// The SQL Server stand-in on a free loopback port, over a new database with the schema of
    /// PeltaRo/db and the tests' data; Cls_Conexion reaches it through PELTARO_SQLSERVER.
    /// </summary>
    public sealed class Servidor : IDisposable
    {
        readonly string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
        readonly Database database;
        readonly TdsServer server;

        /// <summary>
        /// The folder of the checkout.
        /// </summary>
        public static string Raiz
        {
            get
            {
                string root = AppContext.BaseDirectory;
                while (!Directory.Exists(Path.Combine(root, "PeltaRo", "db")))
                    root = Path.GetDirectoryName(root);
                return root;
            }
        }

        public Servidor()
        {
            database = new Database(file, Path.Combine(Raiz, "PeltaRo", "db"));
            database.Load(Path.Combine(AppContext.BaseDirectory, "datos-prueba.sql"));
            server = new TdsServer(database, 0);
            Usar();
        }

        public void Usar() => Environment.SetEnvironmentVariable("PELTARO_SQLSERVER", "127.0.0.1," + server.Port);

        public void Dispose()
        {
            server.Dispose();
            database.Dispose();
            File.Delete(file);
        }
    }
}
