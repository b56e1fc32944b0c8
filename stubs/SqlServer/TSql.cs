// Stand-in for SQL Server (a host program that is not here and is not rebuilt): the T-SQL forms that the CMS
// server's start and logon send and that SQLite does not take, rewritten for SQLite (no general translator):
// batches split at GO and at semicolons, IF [NOT] EXISTS (...) run here, the transaction statements, N'...' text,
// the dbo. schema, TOP n, GETDATE(), ISNULL, NEWID(), SCOPE_IDENTITY() and @@IDENTITY, IDENTITY columns, WITH (NOLOCK),
// and the catalog look-ups (sysobjects, INFORMATION_SCHEMA) answered from SQLite's own catalog.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServer
{
    internal static partial class TSql
    {
        private sealed class Token
        {
            public string Text;
            public char Kind; // w word, s string, n number, ' ' space, o other

            public string Upper { get { return Text.ToUpperInvariant(); } }
            public bool Is(string word) { return Kind == 'w' && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase); }
            public override string ToString() { return Text; }
        }

        private static List<Token> Tokens(string sql)
        {
            var tokens = new List<Token>();
            int i = 0;
            while (i < sql.Length)
            {
                char c = sql[i];
                int start = i;
                char kind;
                if (char.IsWhiteSpace(c))
                {
                    while (i < sql.Length && char.IsWhiteSpace(sql[i])) i++;
                    kind = ' ';
                }
                else if (c == '-' && i + 1 < sql.Length && sql[i + 1] == '-')
                {
                    while (i < sql.Length && sql[i] != '\n') i++;
                    tokens.Add(new Token { Text = " ", Kind = ' ' });
                    continue;
                }
                else if (c == '/' && i + 1 < sql.Length && sql[i + 1] == '*')
                {
                    int end = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = end < 0 ? sql.Length : end + 2;
                    tokens.Add(new Token { Text = " ", Kind = ' ' });
                    continue;
                }
                else if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < sql.Length && sql[i + 1] == '\''))
                {
                    i = c == '\'' ? i + 1 : i + 2;
                    while (i < sql.Length)
                    {
                        if (sql[i] == '\'' && i + 1 < sql.Length && sql[i + 1] == '\'') i += 2;
                        else if (sql[i] == '\'') { i++; break; }
                        else i++;
                    }
                    tokens.Add(new Token { Text = sql.Substring(start + (c == '\'' ? 0 : 1), i - start - (c == '\'' ? 0 : 1)), Kind = 's' });
                    continue;
                }
                else if (c == '[' || c == '"')
                {
                    char close = c == '[' ? ']' : '"';
                    i = sql.IndexOf(close, i + 1);
                    i = i < 0 ? sql.Length : i + 1;
                    kind = 'w';
                }
                else if (char.IsLetter(c) || c == '_' || c == '@' || c == '#')
                {
                    while (i < sql.Length && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '@' || sql[i] == '#' || sql[i] == '$')) i++;
                    kind = 'w';
                }
                else if (char.IsDigit(c))
                {
                    while (i < sql.Length && (char.IsDigit(sql[i]) || sql[i] == '.')) i++;
                    kind = 'n';
                }
                else
                {
                    i++;
                    kind = 'o';
                }
                tokens.Add(new Token { Text = sql.Substring(start, i - start), Kind = kind });
            }
            return tokens;
        }

        /// <summary>A batch's statements: split at GO lines and at semicolons outside parentheses and blocks.</summary>
        public static IEnumerable<string> Statements(string batch)
        {
            foreach (string part in Regex.Split(batch, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            {
                var statement = new StringBuilder();
                int depth = 0;
                foreach (Token token in Tokens(part))
                {
                    if (token.Text == "(" || token.Is("BEGIN") || token.Is("CASE")) depth++;
                    if (token.Text == ")" || token.Is("END")) depth--;
                    if (token.Text == ";" && depth <= 0)
                    {
                        if (statement.ToString().Trim().Length > 0)
                            yield return statement.ToString();
                        statement.Clear();
                        continue;
                    }
                    statement.Append(token.Text);
                }
                if (statement.ToString().Trim().Length > 0)
                    yield return statement.ToString();
            }
        }

        /// <summary>Runs one statement: the control flow and transactions here, the rest rewritten in SQLite.</summary>
        public static void Run(string statement, Dictionary<string, object> parameters, Database database, List<Result> results)
        {
            List<Token> tokens = Tokens(statement);
            List<Token> words = tokens.Where(t => t.Kind != ' ').ToList();
            if (words.Count == 0)
                return;
            string first = words[0].Upper;
            string second = words.Count > 1 ? words[1].Upper : string.Empty;
            if (first == "IF")
            {
                If(tokens, parameters, database, results);
                return;
            }
            if (AlterTable(words, database, results))
                return;
            if (first == "ALTER" && second == "VIEW")
            {
                // SQLite changes a view by making it again.
                int name = tokens.IndexOf(words[2]), end = tokens.FindIndex(name, t => t.Is("AS"));
                database.Query("DROP VIEW IF EXISTS " + Rewrite(tokens.GetRange(name, end - name)), parameters, 0);
                tokens = Tokens("CREATE VIEW " + Join(tokens.Skip(name)));
            }
            if (first == "CREATE" && second == "TABLE")
                tokens = CreateTable(tokens);
            if ((first == "BEGIN" && (second == "TRAN" || second == "TRANSACTION")))
            {
                database.Begin();
                return;
            }
            if (first == "COMMIT")
            {
                database.Commit();
                return;
            }
            if (first == "ROLLBACK")
            {
                database.Rollback();
                return;
            }
            if (first == "BEGIN")
            {
                // BEGIN ... END: the block's statements one after another.
                int open = tokens.IndexOf(words[0]);
                int close = tokens.FindLastIndex(t => t.Is("END"));
                foreach (string inner in Statements(Join(tokens.GetRange(open + 1, close - open - 1))))
                    Run(inner, parameters, database, results);
                return;
            }
            if (first == "SET" && words.Count > 1 && !second.StartsWith("@") || first == "PRINT")
                return;
            if (first == "EXEC" || first == "EXECUTE" || first.StartsWith("SP_"))
            {
                // [EXEC] procedure arg, @name = arg, ...: each argument a literal, a name or a parameter.
                int at = first.StartsWith("SP_") ? 0 : 1;
                var arguments = new List<KeyValuePair<string, object>>();
                for (int i = at + 1; i < words.Count; i++)
                {
                    if (words[i].Text == ",")
                        continue;
                    string name = string.Empty;
                    if (i + 1 < words.Count && words[i + 1].Text == "=")
                    {
                        name = words[i].Text;
                        i += 2;
                    }
                    Token value = words[i];
                    object argument = value.Kind == 's' ? value.Text.Substring(1, value.Text.Length - 2).Replace("''", "'")
                        : value.Text.StartsWith("@") ? (parameters.ContainsKey(value.Text) ? parameters[value.Text] : null)
                        : (object)value.Text.Trim('[', ']');
                    arguments.Add(new KeyValuePair<string, object>(name, argument));
                }
                Call(words[at].Text.Trim('[', ']'), arguments, database, results);
                return;
            }
            results.Add(database.Query(Rewrite(tokens), parameters, CommandOf(first)));
        }

        /// <summary>The system procedures that the code calls, answered from SQLite's catalog.</summary>
        public static void Call(string procedure, List<KeyValuePair<string, object>> arguments, Database database, List<Result> results)
        {
            if (!string.Equals(procedure, "sp_columns", StringComparison.OrdinalIgnoreCase))
                throw new SqlError(2812, "Could not find stored procedure '" + procedure + "'.");
            // sp_columns table [, owner [, qualifier [, column]]]: one row per column, in SQL Server's column order.
            var named = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase) { { "@table_name", null }, { "@column_name", null } };
            string[] positions = { "@table_name", "@table_owner", "@table_qualifier", "@column_name" };
            for (int i = 0; i < arguments.Count; i++)
                named[arguments[i].Key.Length > 0 ? arguments[i].Key : positions[Math.Min(i, 3)]] = arguments[i].Value;
            results.Add(database.Query(
                "SELECT 'CMS' AS TABLE_QUALIFIER, 'dbo' AS TABLE_OWNER, @table_name AS TABLE_NAME, name AS COLUMN_NAME, 0 AS DATA_TYPE, " +
                "lower(trim(replace(replace(substr(type, 1, instr(type || '(', '(') - 1), '[', ''), ']', ''))) AS TYPE_NAME, " +
                "CASE WHEN instr(type, '(') > 0 THEN CAST(substr(type, instr(type, '(') + 1) AS INTEGER) ELSE 0 END AS PRECISION, " +
                "0 AS LENGTH, NULL AS SCALE, NULL AS RADIX, 1 - \"notnull\" AS NULLABLE, NULL AS REMARKS, dflt_value AS COLUMN_DEF, " +
                "0 AS SQL_DATA_TYPE, NULL AS SQL_DATETIME_SUB, NULL AS CHAR_OCTET_LENGTH, cid + 1 AS ORDINAL_POSITION, " +
                "CASE \"notnull\" WHEN 1 THEN 'NO' ELSE 'YES' END AS IS_NULLABLE " +
                "FROM pragma_table_info(@table_name) WHERE @column_name IS NULL OR name LIKE @column_name ORDER BY cid",
                named, Done.Select));
        }

        private static ushort CommandOf(string first)
        {
            switch (first)
            {
                case "INSERT": return Done.Insert;
                case "UPDATE": return Done.Update;
                case "DELETE": return Done.Delete;
                case "SELECT": return Done.Select;
                default: return 0;
            }
        }

        /// <summary>IF [NOT] EXISTS (query) statement [ELSE statement]: the query is asked, and one branch run.</summary>
        private static void If(List<Token> tokens, Dictionary<string, object> parameters, Database database, List<Result> results)
        {
            int i = tokens.FindIndex(t => t.Is("IF")) + 1;
            int conditionStart = i;
            int depth = 0;
            // The condition runs to the first word at depth 0 that starts a statement.
            for (; i < tokens.Count; i++)
            {
                if (tokens[i].Text == "(") depth++;
                else if (tokens[i].Text == ")") depth--;
                else if (depth == 0 && tokens[i].Kind == 'w' && StatementStart(tokens[i]))
                    break;
            }
            string condition = Rewrite(tokens.GetRange(conditionStart, i - conditionStart));
            Result asked = database.Query("SELECT CASE WHEN " + condition + " THEN 1 ELSE 0 END", parameters, Done.Select);
            bool holds = Convert.ToInt64(asked.Values[0][0]) == 1;
            // The branch: a BEGIN ... END block or one statement, up to an ELSE at depth 0.
            int bodyStart = i;
            depth = 0;
            int elseAt = -1;
            for (; i < tokens.Count; i++)
            {
                if (tokens[i].Text == "(" || tokens[i].Is("BEGIN") || tokens[i].Is("CASE")) depth++;
                else if (tokens[i].Text == ")" || tokens[i].Is("END")) depth--;
                else if (depth == 0 && tokens[i].Is("ELSE")) { elseAt = i; break; }
            }
            List<Token> branch = holds
                ? tokens.GetRange(bodyStart, (elseAt < 0 ? tokens.Count : elseAt) - bodyStart)
                : elseAt < 0 ? new List<Token>() : tokens.GetRange(elseAt + 1, tokens.Count - elseAt - 1);
            if (branch.Any(t => t.Kind != ' '))
                Run(Join(branch), parameters, database, results);
        }

        private static readonly HashSet<string> Starts = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "SELECT", "INSERT", "UPDATE", "DELETE", "CREATE", "ALTER", "DROP", "BEGIN", "EXEC", "EXECUTE", "PRINT", "SET", "DECLARE", "RETURN", "IF"
        };

        private static bool StatementStart(Token token) { return Starts.Contains(token.Text); }

        private static string Join(IEnumerable<Token> tokens)
        {
            var text = new StringBuilder();
            foreach (Token token in tokens)
                text.Append(token.Text);
            return text.ToString();
        }

        /// <summary>The statement in SQLite's dialect.</summary>
        private static string Rewrite(List<Token> tokens)
        {
            var output = new List<Token>();
            var limits = new Stack<string>();   // per parenthesis depth: the TOP n to append as LIMIT n
            limits.Push(null);
            List<Token> words = tokens.Where(x => x.Kind != ' ').ToList();
            bool tableDefinition = words.Count > 1 && (words[0].Is("CREATE") || words[0].Is("ALTER")) && words[1].Is("TABLE");
            for (int i = 0; i < tokens.Count; i++)
            {
                Token t = tokens[i];
                Token next = Next(tokens, i);
                if (tableDefinition && t.Text == "," && next != null && next.Text == ")")
                    continue; // T-SQL takes a comma after the last column.
                if (tableDefinition && TextTypes.Contains(t.Text.Trim('[', ']')) && Previous(output) != null && Previous(output).Kind == 'w')
                {
                    // A text column takes the database's default collation, which is case-insensitive.
                    int end = next != null && next.Text == "(" ? Closing(tokens, tokens.IndexOf(next)) : i;
                    output.Add(t);
                    List<Token> size = tokens.GetRange(i + 1, end - i);
                    output.AddRange(size.Any(x => x.Is("max")) ? Tokens("(1073741823)") : size);
                    Token after = Next(tokens, end);
                    if (after == null || !after.Is("COLLATE"))
                        output.Add(new Token { Text = " COLLATE NOCASE", Kind = 'o' });
                    i = end;
                    continue;
                }
                if (t.Text == "(")
                    limits.Push(null);
                else if (t.Text == ")")
                {
                    string limit = limits.Count > 1 ? limits.Pop() : null;
                    if (limit != null)
                        output.Add(new Token { Text = " LIMIT " + limit + " ", Kind = 'o' });
                }
                if (t.Is("dbo") || t.Is("[dbo]"))
                {
                    if (next != null && next.Text == ".")
                    {
                        i = tokens.IndexOf(next);
                        continue;
                    }
                }
                if (t.Is("TOP") && output.Count > 0)
                {
                    int n = i + 1;
                    while (tokens[n].Kind == ' ') n++;
                    bool parenthesised = tokens[n].Text == "(";
                    if (parenthesised) n++;
                    while (tokens[n].Kind == ' ') n++;
                    limits.Pop();
                    limits.Push(tokens[n].Text);
                    if (parenthesised) { n++; while (tokens[n].Kind == ' ') n++; }
                    i = n;
                    continue;
                }
                if (t.Is("WITH") && next != null && next.Text == "(")
                {
                    // Table hints and index options: WITH (NOLOCK), WITH (IGNORE_DUP_KEY = OFF, ...).
                    i = Closing(tokens, tokens.IndexOf(next));
                    continue;
                }
                if (t.Is("CLUSTERED") || t.Is("NONCLUSTERED"))
                    continue;
                if ((t.Is("ON") || t.Is("TEXTIMAGE_ON")) && next != null && (next.Is("[PRIMARY]") || next.Is("PRIMARY")))
                {
                    // The filegroup of a table or index.
                    i = tokens.IndexOf(next, i);
                    continue;
                }
                if (t.Is("COLLATE") && next != null)
                {
                    // A case-insensitive collation compares as SQLite's NOCASE; others as SQLite's default.
                    if (next.Text.IndexOf("_CI", StringComparison.OrdinalIgnoreCase) >= 0)
                        output.Add(new Token { Text = "COLLATE NOCASE", Kind = 'w' });
                    i = tokens.IndexOf(next, i);
                    continue;
                }
                if (t.Is("GETDATE") && next != null && next.Text == "(")
                {
                    output.Add(new Token { Text = "strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime')", Kind = 'w' });
                    i = tokens.FindIndex(i, x => x.Text == ")");
                    continue;
                }
                if (t.Is("SCOPE_IDENTITY") && next != null && next.Text == "(")
                {
                    output.Add(new Token { Text = "last_insert_rowid()", Kind = 'w' });
                    i = tokens.FindIndex(i, x => x.Text == ")");
                    continue;
                }
                if ((t.Is("NEWID") || t.Is("NEWSEQUENTIALID")) && next != null && next.Text == "(")
                {
                    // A random GUID as text, as uniqueidentifier values are kept here.
                    output.Add(new Token { Text = "(lower(hex(randomblob(4))) || '-' || lower(hex(randomblob(2))) || '-4' || substr(lower(hex(randomblob(2))), 2) || '-' || substr('89ab', 1 + abs(random()) % 4, 1) || substr(lower(hex(randomblob(2))), 2) || '-' || lower(hex(randomblob(6))))", Kind = 'w' });
                    i = tokens.FindIndex(i, x => x.Text == ")");
                    continue;
                }
                if (t.Is("@@IDENTITY"))
                {
                    output.Add(new Token { Text = "last_insert_rowid()", Kind = 'w' });
                    continue;
                }
                if (t.Text == "(" && next != null && next.Is("max") && Previous(output) != null && Previous(output).Kind == 'w')
                {
                    // nvarchar(max), varbinary(max), also spaced out as ALTER COLUMN's new definition: SQLite's type names take numbers only (max is 2^30 - 1 characters).
                    output.Add(new Token { Text = "(1073741823)", Kind = 'o' });
                    i = tokens.FindIndex(i, x => x.Text == ")");
                    limits.Pop();
                    continue;
                }
                if (t.Is("ISNULL"))
                {
                    output.Add(new Token { Text = "IFNULL", Kind = 'w' });
                    continue;
                }
                if ((t.Is("INFORMATION_SCHEMA") || t.Is("sys") || t.Is("[sys]")) && next != null && next.Text == ".")
                {
                    // A catalog view: its table in Catalog.
                    Token view = Next(tokens, tokens.IndexOf(next));
                    output.Add(new Token { Text = t.Text.Trim('[', ']').ToLowerInvariant() + "_" + view.Text.Trim('[', ']').ToLowerInvariant(), Kind = 'w' });
                    i = tokens.IndexOf(view);
                    continue;
                }
                if ((t.Is("OBJECT_ID") || t.Is("OBJECT_DEFINITION") || t.Is("OBJECTPROPERTY")) && next != null && next.Text == "(")
                {
                    // OBJECT_ID(name): the catalog's id of the table or view (its name may hold the schema and brackets);
                    // SQLite holds no default objects, so none has a definition or properties.
                    int open = tokens.IndexOf(next), close = Closing(tokens, open);
                    List<Token> argument = tokens.GetRange(open + 1, close - open - 1);
                    output.Add(new Token { Kind = 'o', Text = !t.Is("OBJECT_ID") ? (t.Is("OBJECTPROPERTY") ? "0" : "NULL")
                        : "(SELECT object_id FROM sys_objects WHERE name = replace(replace(replace(" + Rewrite(argument) + ", '[dbo].', ''), 'dbo.', ''), '[', '') OR '[' || name || ']' = " + Rewrite(argument) + ")" });
                    i = close;
                    continue;
                }
                output.Add(t);
            }
            string sql = string.Concat(output.Select(t => t.Text));
            if (limits.Count > 0 && limits.Peek() != null)
                sql += " LIMIT " + limits.Peek();
            return sql;
        }

        /// <summary>The index of the parenthesis that closes the one at open.</summary>
        private static int Closing(List<Token> tokens, int open)
        {
            int depth = 0;
            for (int i = open; i < tokens.Count; i++)
            {
                if (tokens[i].Text == "(") depth++;
                else if (tokens[i].Text == ")" && --depth == 0) return i;
            }
            return tokens.Count - 1;
        }

        private static readonly HashSet<string> TextTypes = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "char", "varchar", "nchar", "nvarchar", "text", "ntext", "sysname" };

        private static Token Previous(List<Token> output)
        {
            return output.LastOrDefault(x => x.Kind != ' ');
        }

        private static Token Next(List<Token> tokens, int i)
        {
            for (int n = i + 1; n < tokens.Count; n++)
                if (tokens[n].Kind != ' ')
                    return tokens[n];
            return null;
        }
    }
}
