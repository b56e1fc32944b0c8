// Stand-in for SQL Server (a host program that is not here and is not rebuilt): one connection to the SQLite
// database that does the storing and querying. A batch is split into its statements, each statement's T-SQL is
// rewritten where SQLite does not take it (TSql), and a statement that SQLite refuses comes back as a SqlError
// carrying SQLite's message.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServer
{
    internal sealed class Database : IDisposable
    {
        private readonly SqliteConnection connection;

        public Database(string file)
        {
            connection = new SqliteConnection("Data Source=" + file + ";Version=3;Default Timeout=30;Journal Mode=Wal");
            connection.Open();
            foreach (string view in Catalog.Create())
                NonQuery(view);
        }

        private void NonQuery(string sql)
        {
            using (SqliteCommand command = connection.CreateCommand())
            {
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
        }

        public void Begin() { Run("BEGIN"); }
        public void Commit() { Run("COMMIT"); }
        public void Rollback() { Run("ROLLBACK"); }

        private void Run(string sql)
        {
            try
            {
                NonQuery(sql);
            }
            catch (SqliteException e)
            {
                throw new SqlError(50000, e.Message);
            }
        }

        /// <summary>The results of a batch's statements, in order; as in SQL Server, a statement refused ends itself alone.</summary>
        public List<Result> Execute(string batch, Dictionary<string, object> parameters)
        {
            var results = new List<Result>();
            foreach (string statement in TSql.Statements(batch))
            {
                try
                {
                    TSql.Run(statement, parameters, this, results);
                }
                catch (SqlError e)
                {
                    Log.Write("error " + e.Number + ": " + e.Message + "\n    in: " + statement);
                    results.Add(new Result { Error = e });
                }
            }
            return results;
        }

        /// <summary>A stored procedure called by RPC with its parameters (the first ones may be unnamed).</summary>
        public List<Result> Call(string procedure, List<KeyValuePair<string, object>> arguments)
        {
            var results = new List<Result>();
            try
            {
                TSql.Call(procedure, arguments, this, results);
            }
            catch (SqlError e)
            {
                Log.Write("error " + e.Number + ": " + e.Message + "\n    in: " + procedure);
                results.Add(new Result { Error = e });
            }
            return results;
        }

        /// <summary>One SQLite statement with the parameters that it names.</summary>
        public Result Query(string sql, Dictionary<string, object> parameters, ushort command)
        {
            try
            {
                foreach (string refresh in Catalog.Refresh(sql))
                    NonQuery(refresh);
                using (SqliteCommand sqlite = connection.CreateCommand())
                {
                    sqlite.CommandText = sql;
                    foreach (KeyValuePair<string, object> parameter in parameters)
                    {
                        if (Regex.IsMatch(sql, Regex.Escape(parameter.Key) + @"(?![\w@#$])", RegexOptions.IgnoreCase))
                            sqlite.Parameters.Add(new SqliteParameter(parameter.Key, parameter.Value ?? DBNull.Value));
                    }
                    using (SqliteDataReader reader = sqlite.ExecuteReader())
                    {
                        var result = new Result { Command = command };
                        if (reader.FieldCount == 0)
                        {
                            result.Rows = reader.RecordsAffected;
                            return result;
                        }
                        result.Command = Done.Select;
                        result.Columns = new string[reader.FieldCount];
                        result.DeclaredTypes = new string[reader.FieldCount];
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            result.Columns[i] = reader.GetName(i);
                            result.DeclaredTypes[i] = reader.GetDataTypeName(i);
                        }
                        while (reader.Read())
                        {
                            var row = new object[reader.FieldCount];
                            for (int i = 0; i < row.Length; i++)
                                row[i] = reader.GetValue(i);
                            result.Values.Add(row);
                        }
                        result.Rows = result.Values.Count;
                        return result;
                    }
                }
            }
            catch (SqliteException e)
            {
                throw new SqlError(50000, e.Message.Substring(e.Message.LastIndexOf('\n') + 1));
            }
        }

        public void Dispose()
        {
            connection.Dispose();
        }
    }
}
