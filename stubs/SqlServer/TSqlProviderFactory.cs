// Stand-in for SQL Server's ADO.NET provider, for running the library against MariaDB through the
// MySqlConnector package. It translates the few T-SQL forms that the library's SQL uses and MariaDB
// lacks (GETDATE(), DATEDIFF(day, a, b), EXEC proc @a, ..., CAST(x AS uniqueidentifier)), gives
// COUNT(...) as an int as T-SQL does, and turns backslash escapes off in string literals.
// Named in Misario.ini: [Database] Provider=SqlServerStandIn.TSqlProviderFactory, SqlServerStandIn
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace SqlServerStandIn
{
    public sealed class TSqlProviderFactory : DbProviderFactory
    {
        public static readonly TSqlProviderFactory Instance = new TSqlProviderFactory();

        public override DbConnection CreateConnection() { return new TSqlConnection(); }
        /// <summary>
        /// Only connections and parameters are built here. The other Create methods are left to
        /// DbProviderFactory, whose CreateCommand gives null, unlike SqlClientFactory, which gives
        /// a SqlCommand. Parameters are MySqlParameter objects, not SqlParameter.
        /// </summary>
        public override DbParameter CreateParameter() { return new MySqlParameter(); }
    }

    public sealed class TSqlConnection : DbConnection
    {
        internal readonly MySqlConnection Inner = new MySqlConnection();

        public override string ConnectionString { get { return Inner.ConnectionString; } set { Inner.ConnectionString = value; } }
        public override string Database { get { return Inner.Database; } }
        public override string DataSource { get { return Inner.DataSource; } }
        public override string ServerVersion { get { return Inner.ServerVersion; } }
        public override ConnectionState State { get { return Inner.State; } }

        public override void ChangeDatabase(string databaseName) { Inner.ChangeDatabase(databaseName); }
        public override void Close() { Inner.Close(); }

        public override void Open()
        {
            Inner.Open();
            // SqlConnection.Open only opens the connection. Here each opening also appends
            // NO_BACKSLASH_ESCAPES to the session's sql_mode and keeps the modes already set.
            // NULLIF turns an empty mode into NULL so that CONCAT_WS adds no leading comma.
            using (MySqlCommand cmd = new MySqlCommand("SET SESSION sql_mode = CONCAT_WS(',', NULLIF(@@sql_mode, ''), 'NO_BACKSLASH_ESCAPES')", Inner))
                cmd.ExecuteNonQuery();
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { return Inner.BeginTransaction(isolationLevel); }
        protected override DbCommand CreateDbCommand() { return new TSqlCommand(this); }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Inner.Dispose();
            base.Dispose(disposing);
        }
    }

    public sealed class TSqlCommand : DbCommand
    {
        private readonly MySqlCommand _inner = new MySqlCommand();
        private TSqlConnection _connection;

        internal TSqlCommand(TSqlConnection connection)
        {
            DbConnection = connection;
        }

        public override string CommandText { get; set; }
        public override int CommandTimeout { get { return _inner.CommandTimeout; } set { _inner.CommandTimeout = value; } }
        public override CommandType CommandType { get { return _inner.CommandType; } set { _inner.CommandType = value; } }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get { return _inner.UpdatedRowSource; } set { _inner.UpdatedRowSource = value; } }

        protected override DbConnection DbConnection
        {
            get { return _connection; }
            set
            {
                _connection = (TSqlConnection)value;
                _inner.Connection = _connection == null ? null : _connection.Inner;
            }
        }

        protected override DbParameterCollection DbParameterCollection { get { return _inner.Parameters; } }
        protected override DbTransaction DbTransaction { get { return _inner.Transaction; } set { _inner.Transaction = (MySqlTransaction)value; } }

        public override void Cancel() { _inner.Cancel(); }
        public override void Prepare() { _inner.Prepare(); }
        protected override DbParameter CreateDbParameter() { return _inner.CreateParameter(); }

        public override int ExecuteNonQuery()
        {
            // SqlCommand sends CommandText as written. Here each execution translates it into the
            // inner command, so CommandText itself keeps the T-SQL that was set.
            _inner.CommandText = TSql.Translate(CommandText);
            return _inner.ExecuteNonQuery();
        }

        public override object ExecuteScalar()
        {
            using (DbDataReader reader = ExecuteDbDataReader(CommandBehavior.Default))
                return reader.Read() ? reader.GetValue(0) : null;
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            _inner.CommandText = TSql.Translate(CommandText);
            return new TSqlDataReader(_inner.ExecuteReader(behavior));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _inner.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Hands on MariaDB's rows, with a COUNT(...) column read as the int that T-SQL gives.
    /// </summary>
    public sealed class TSqlDataReader : DbDataReader
    {
        private readonly MySqlDataReader _inner;

        internal TSqlDataReader(MySqlDataReader inner)
        {
            _inner = inner;
        }

        private bool IsCount(int ordinal)
        {
            // SQL Server types COUNT as int, while MariaDB returns a 64-bit integer. A column is
            // narrowed only when its name starts with COUNT( and its type is long, so an aliased
            // count such as COUNT(*) AS n stays long.
            return _inner.GetName(ordinal).StartsWith("COUNT(", StringComparison.OrdinalIgnoreCase) && _inner.GetFieldType(ordinal) == typeof(long);
        }

        public override Type GetFieldType(int ordinal) { return IsCount(ordinal) ? typeof(int) : _inner.GetFieldType(ordinal); }
        public override string GetDataTypeName(int ordinal) { return IsCount(ordinal) ? "int" : _inner.GetDataTypeName(ordinal); }

        public override object GetValue(int ordinal)
        {
            object value = _inner.GetValue(ordinal);
            return IsCount(ordinal) && value is long ? (object)Convert.ToInt32(value) : value;
        }

        public override int GetValues(object[] values)
        {
            int n = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < n; i++)
                values[i] = GetValue(i);
            return n;
        }

        public override int GetInt32(int ordinal) { return IsCount(ordinal) ? Convert.ToInt32(_inner.GetInt64(ordinal)) : _inner.GetInt32(ordinal); }

        public override object this[int ordinal] { get { return GetValue(ordinal); } }
        public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }
        public override int Depth { get { return _inner.Depth; } }
        public override int FieldCount { get { return _inner.FieldCount; } }
        public override bool HasRows { get { return _inner.HasRows; } }
        public override bool IsClosed { get { return _inner.IsClosed; } }
        public override int RecordsAffected { get { return _inner.RecordsAffected; } }
        public override bool GetBoolean(int ordinal) { return _inner.GetBoolean(ordinal); }
        public override byte GetByte(int ordinal) { return _inner.GetByte(ordinal); }
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return _inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override char GetChar(int ordinal) { return _inner.GetChar(ordinal); }
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return _inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override DateTime GetDateTime(int ordinal) { return _inner.GetDateTime(ordinal); }
        public override decimal GetDecimal(int ordinal) { return _inner.GetDecimal(ordinal); }
        public override double GetDouble(int ordinal) { return _inner.GetDouble(ordinal); }
        public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }
        public override float GetFloat(int ordinal) { return _inner.GetFloat(ordinal); }
        public override Guid GetGuid(int ordinal) { return _inner.GetGuid(ordinal); }
        public override short GetInt16(int ordinal) { return _inner.GetInt16(ordinal); }
        public override long GetInt64(int ordinal) { return _inner.GetInt64(ordinal); }
        public override string GetName(int ordinal) { return _inner.GetName(ordinal); }
        public override int GetOrdinal(string name) { return _inner.GetOrdinal(name); }
        public override string GetString(int ordinal) { return _inner.GetString(ordinal); }
        public override bool IsDBNull(int ordinal) { return _inner.IsDBNull(ordinal); }
        public override bool NextResult() { return _inner.NextResult(); }
        public override bool Read() { return _inner.Read(); }
        public override void Close() { _inner.Close(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _inner.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Rewrites T-SQL into MariaDB's SQL. String literals are left as they are.
    /// </summary>
    public static class TSql
    {
        private static readonly Regex Literal = new Regex("'(?:[^']|'')*'");
        private static readonly Regex GetDate = new Regex(@"\bGETDATE\s*\(\s*\)", RegexOptions.IgnoreCase);
        private static readonly Regex CastGuid = new Regex(@"\bCAST\s*\(([^()]*?)\s+AS\s+uniqueidentifier\s*\)", RegexOptions.IgnoreCase);
        private static readonly Regex Exec = new Regex(@"^\s*EXEC(?:UTE)?\s+(\w+)\s*(.*?)\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex DateDiffDay = new Regex(@"\bDATEDIFF\s*\(\s*(?:day|dd|d)\s*,", RegexOptions.IgnoreCase);

        public static string Translate(string sql)
        {
            // Literals are set aside so that nothing inside them is rewritten.
            List<string> literals = new List<string>();
            string text = Literal.Replace(sql, m => { literals.Add(m.Value); return "\u0001" + (literals.Count - 1) + "\u0001"; });

            text = GetDate.Replace(text, "NOW()");
            text = CastGuid.Replace(text, "CAST($1 AS CHAR(36))");
            text = Exec.Replace(text, "CALL $1($2)");

            Match dd;
            while ((dd = DateDiffDay.Match(text)).Success)
            {
                // DATEDIFF(day, a, b) counts b - a in days; MariaDB's DATEDIFF(b, a) does the same.
                int start = dd.Index + dd.Length;
                // Example: after GETDATE() has become NOW(), "DATEDIFF(day, a, NOW())" ends its
                // first argument at the comma at depth 0. The bracket inside NOW() raises the
                // depth, so the second argument ends at the outer bracket, and the result is
                // "DATEDIFF(NOW(), a)".
                int comma = ArgumentEnd(text, start);
                int close = ArgumentEnd(text, comma + 1);
                string a = text.Substring(start, comma - start).Trim();
                string b = text.Substring(comma + 1, close - comma - 1).Trim();
                text = text.Substring(0, dd.Index) + "DATEDIFF(" + b + ", " + a + ")" + text.Substring(close + 1);
            }

            return Regex.Replace(text, "\u0001(\\d+)\u0001", m => literals[int.Parse(m.Groups[1].Value)]);
        }

        /// <summary>
        /// The index of the comma or closing bracket that ends the argument starting at start.
        /// </summary>
        private static int ArgumentEnd(string text, int start)
        {
            int depth = 0;
            for (int i = start; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '(')
                    depth++;
                else if (c == ')' && depth-- == 0)
                    return i;
                else if (c == ',' && depth == 0)
                    return i;
            }
            throw new ArgumentException("Unbalanced DATEDIFF in: " + text);
        }
    }
}
