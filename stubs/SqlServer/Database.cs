// Part of the SQL Server stand-in: the database behind it, on SQLite. The schema folder holds
// schema.sql (tables and views) and procedures/NAME.sql, one stored procedure a file, whose first
// line names its parameters ("-- @a int, @b varchar"); its body runs with the call's values.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace PeltaRo.SqlServer {
    public sealed class Database : IDisposable {
        public enum ColumnType { Int, BigInt, Bit, Decimal, DateTime, Float, Text }
        public sealed record Column(string Name, ColumnType Type, int Scale);
        public sealed record Result(List<Column> Columns, List<object[]> Rows);
        public sealed record Outcome(List<Result> Results, int RecordsAffected);
        sealed record Procedure(List<string> Parameters, string Body);

        static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;
        readonly SqliteConnection connection;
        readonly object gate = new object();
        readonly Dictionary<string, Procedure> procedures = new Dictionary<string, Procedure>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Opens (or makes) the database file and lays the schema over it; tables and views that
        /// exist are kept.
        /// </summary>
        public Database(string file, string schemaFolder) {
            connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file }.ToString());
            connection.Open();
            Execute("PRAGMA foreign_keys = ON;", new Dictionary<string, object>());
            Load(Path.Combine(schemaFolder, "schema.sql"));
            foreach(var path in Directory.GetFiles(Path.Combine(schemaFolder, "procedures"), "*.sql")) {
                var body = File.ReadAllText(path);
                var header = body.Split('\n')[0];
                var parameters = Regex.Matches(header, @"@\w+").Select(m => m.Value).ToList();
                procedures[Path.GetFileNameWithoutExtension(path)] = new Procedure(parameters, body);
            }
        }

        public void Dispose() => connection.Dispose();

        /// <summary>
        /// Runs a file of SQL statements, such as the schema or a data file.
        /// </summary>
        public void Load(string sqlFile) => Execute(File.ReadAllText(sqlFile), new Dictionary<string, object>());

        /// <summary>
        /// A stored procedure takes exactly its own parameters, as SQL Server checks them.
        /// </summary>
        public Outcome Call(string name, IList<(string Name, object Value)> arguments) {
            if(!procedures.TryGetValue(name, out var procedure))
                throw new InvalidOperationException($"Could not find stored procedure '{name}'.");
            var values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            foreach(var (argument, value) in arguments) {
                if(!procedure.Parameters.Contains(argument, StringComparer.OrdinalIgnoreCase))
                    throw new InvalidOperationException($"{argument} is not a parameter for procedure {name}.");
                values[argument] = value;
            }
            // Every parameter named in the header must be passed here, whereas SQL Server lets a
            // call leave out a parameter that has a default value.
            foreach(var parameter in procedure.Parameters)
                if(!values.ContainsKey(parameter))
                    throw new InvalidOperationException($"Procedure or function '{name}' expects parameter '{parameter}', which was not supplied.");
            return Execute(procedure.Body, values);
        }

        /// <summary>
        /// Runs the statements in one transaction: all of them take effect, or none when one fails.
        /// </summary>
        public Outcome Execute(string sql, IDictionary<string, object> parameters) {
            lock(gate) {
                // All statements of the text run in one transaction here, so a failing statement
                // undoes the ones before it. SQL Server without an explicit transaction commits
                // each statement on its own.
                using var transaction = connection.BeginTransaction();
                using var command = connection.CreateCommand();
                command.Transaction = transaction;
                command.CommandText = sql;
                foreach(var (name, value) in parameters)
                    command.Parameters.AddWithValue(name, ToSqlite(value));
                var results = new List<Result>();
                int affected;
                using(var reader = command.ExecuteReader()) {
                    do {
                        if(reader.FieldCount > 0)
                            results.Add(ReadResult(reader));
                    } while(reader.NextResult());
                    affected = Math.Max(reader.RecordsAffected, 0);
                }
                transaction.Commit();
                return new Outcome(results, affected);
            }
        }

        /// <summary>
        /// A decimal goes in as a double here, so digits beyond a double's precision are lost,
        /// unlike SQL Server's exact decimal.
        /// </summary>
        static object ToSqlite(object value) => value switch {
            null => DBNull.Value,
            DateTime moment => moment.ToString("yyyy-MM-dd HH:mm:ss.fff", Invariant),
            bool flag => flag ? 1L : 0L,
            decimal number => (double)number,
            _ => value
        };

        static Result ReadResult(SqliteDataReader reader) {
            var declared = new string[reader.FieldCount];
            for(int i = 0; i < declared.Length; i++)
                declared[i] = DeclaredType(reader, i);
            var raw = new List<object[]>();
            while(reader.Read()) {
                var row = new object[reader.FieldCount];
                for(int i = 0; i < row.Length; i++)
                    row[i] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                raw.Add(row);
            }
            var columns = new List<Column>();
            for(int i = 0; i < declared.Length; i++) {
                var values = raw.Select(r => r[i]).ToList();
                var type = Classify(declared[i], values);
                // The scale is the largest one among the values returned, not the column's
                // declared scale as SQL Server reports it, and a column with no values gets 0.
                int scale = type == ColumnType.Decimal ? values.Where(v => v != null).Select(v => Scale(ToDecimal(v))).DefaultIfEmpty(0).Max() : 0;
                columns.Add(new Column(reader.GetName(i), type, scale));
            }
            var rows = raw.Select(r => r.Select((v, i) => v == null ? null : Convert(v, columns[i].Type)).ToArray()).ToList();
            return new Result(columns, rows);
        }

        static string DeclaredType(SqliteDataReader reader, int ordinal) {
            try {
                return reader.GetDataTypeName(ordinal)?.ToUpperInvariant() ?? "";
            } catch(InvalidOperationException) {
                return "";
            }
        }

        /// <summary>
        /// The declared type of the column decides; an expression column takes the storage class
        /// of its values.
        /// </summary>
        static ColumnType Classify(string declared, List<object> values) {
            bool wide = values.Any(v => v is long number && (number > int.MaxValue || number < int.MinValue));
            if(declared.Contains("BIGINT"))
                return ColumnType.BigInt;
            if(declared.Contains("INT"))
                return wide ? ColumnType.BigInt : ColumnType.Int;
            if(declared.Contains("BIT") || declared.Contains("BOOL"))
                return ColumnType.Bit;
            if(declared.Contains("DEC") || declared.Contains("NUM") || declared.Contains("MONEY"))
                return ColumnType.Decimal;
            if(declared.Contains("DATE") || declared.Contains("TIME"))
                return ColumnType.DateTime;
            if(declared.Contains("REAL") || declared.Contains("FLOA") || declared.Contains("DOUB"))
                return ColumnType.Float;
            if(declared.Contains("CHAR") || declared.Contains("TEXT") || declared.Contains("CLOB") || values.All(v => v == null))
                return ColumnType.Text;
            if(values.All(v => v == null || v is long))
                return wide ? ColumnType.BigInt : ColumnType.Int;
            if(values.All(v => v == null || v is long || v is double))
                return ColumnType.Float;
            return ColumnType.Text;
        }

        static object Convert(object value, ColumnType type) => type switch {
            ColumnType.Int => System.Convert.ToInt32(value, Invariant),
            ColumnType.BigInt => System.Convert.ToInt64(value, Invariant),
            ColumnType.Bit => value is string text ? text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase) : System.Convert.ToDouble(value, Invariant) != 0,
            ColumnType.Decimal => ToDecimal(value),
            ColumnType.DateTime => DateTime.Parse((string)value, Invariant),
            ColumnType.Float => System.Convert.ToDouble(value, Invariant),
            _ => value is byte[] bytes ? System.Convert.ToBase64String(bytes) : System.Convert.ToString(value, Invariant)
        };

        static decimal ToDecimal(object value) => value is string text ? decimal.Parse(text, NumberStyles.Float, Invariant) : System.Convert.ToDecimal(value, Invariant);

        static int Scale(decimal value) => (decimal.GetBits(value / 1.000000000000000000000000000000000m)[3] >> 16) & 0xFF;
    }
}
