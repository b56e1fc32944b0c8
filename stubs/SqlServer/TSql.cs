// Stand-in for SQL Server (a host program that is not here and is not rebuilt): the T-SQL forms that the CMS
// server's start and logon send and that SQLite does not take, rewritten for SQLite (no general translator):
// batches split at GO and at semicolons; the dbo. schema, N'...' text, (max) sizes, COLLATE (a case-insensitive one
// as NOCASE, which text columns of a table definition also take by default, as the database's collation is),
// CLUSTERED, WITH (...) options, ON [PRIMARY], a comma after a table's last column, NEWID(), ALTER VIEW, OBJECT_ID
// and OBJECT_DEFINITION; the system procedure sp_columns called by name; the table definitions in Tables.cs, and the
// catalog views (sysobjects, sys.*, INFORMATION_SCHEMA.*) answered from SQLite's own catalog in Catalog.cs.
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

        /// <summary>
        /// A batch's statements: split at GO lines and at semicolons outside parentheses and BEGIN ... END or CASE ... END
        /// (a function's body stays in its CREATE FUNCTION, which SQLite then refuses whole).
        /// </summary>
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

        /// <summary>Runs one statement: a system procedure or a table definition here, the rest rewritten in SQLite.</summary>
        public static void Run(string statement, Dictionary<string, object> parameters, Database database, List<Result> results)
        {
            List<Token> tokens = Tokens(statement);
            List<Token> words = tokens.Where(t => t.Kind != ' ').ToList();
            if (words.Count == 0)
                return;
            if (words[0].Text.StartsWith("sp_", StringComparison.OrdinalIgnoreCase))
            {
                // procedure arg, @name = arg, ...: each argument a literal, a name or a parameter.
                var arguments = new List<KeyValuePair<string, object>>();
                for (int i = 1; i < words.Count; i++)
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
                        : Name(value);
                    arguments.Add(new KeyValuePair<string, object>(name, argument));
                }
                Call(words[0].Text, arguments, database, results);
                return;
            }
            if (AlterTable(words, database, results))
                return;
            if (words.Count > 2 && words[0].Is("ALTER") && words[1].Is("VIEW"))
            {
                // SQLite changes a view by making it again.
                int name = tokens.IndexOf(words[2]), end = tokens.FindIndex(name, t => t.Is("AS"));
                database.Query("DROP VIEW IF EXISTS " + Rewrite(tokens.GetRange(name, end - name)), parameters, 0);
                tokens = Tokens("CREATE VIEW " + string.Concat(tokens.Skip(name).Select(t => t.Text)));
            }
            if (words.Count > 1 && words[0].Is("CREATE") && words[1].Is("TABLE"))
                tokens = CreateTable(tokens);
            results.Add(database.Query(Rewrite(tokens), parameters, CommandOf(words[0].Text.ToUpperInvariant())));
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

        /// <summary>The statement in SQLite's dialect.</summary>
        private static string Rewrite(List<Token> tokens)
        {
            var output = new List<Token>();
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
                if (t.Is("dbo") || t.Is("[dbo]"))
                {
                    if (next != null && next.Text == ".")
                    {
                        i = tokens.IndexOf(next);
                        continue;
                    }
                }
                if (t.Is("WITH") && next != null && next.Text == "(")
                {
                    // Index options: WITH (IGNORE_DUP_KEY = OFF, ...).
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
                if ((t.Is("NEWID") || t.Is("NEWSEQUENTIALID")) && next != null && next.Text == "(")
                {
                    // A random GUID as text, as uniqueidentifier values are kept here.
                    output.Add(new Token { Text = "(lower(hex(randomblob(4))) || '-' || lower(hex(randomblob(2))) || '-4' || substr(lower(hex(randomblob(2))), 2) || '-' || substr('89ab', 1 + abs(random()) % 4, 1) || substr(lower(hex(randomblob(2))), 2) || '-' || lower(hex(randomblob(6))))", Kind = 'w' });
                    i = tokens.FindIndex(i, x => x.Text == ")");
                    continue;
                }
                if (t.Text == "(" && next != null && next.Is("max") && Previous(output) != null && Previous(output).Kind == 'w')
                {
                    // nvarchar(max), varbinary(max), also spaced out as ALTER COLUMN's new definition: SQLite's type names take numbers only (max is 2^30 - 1 characters).
                    output.Add(new Token { Text = "(1073741823)", Kind = 'o' });
                    i = tokens.FindIndex(i, x => x.Text == ")");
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
                if ((t.Is("OBJECT_ID") || t.Is("OBJECT_DEFINITION")) && next != null && next.Text == "(")
                {
                    // OBJECT_ID(name): the catalog's id of the table or view (its name may hold the schema and brackets);
                    // SQLite holds no default objects, so none has a definition.
                    int open = tokens.IndexOf(next), close = Closing(tokens, open);
                    output.Add(new Token { Kind = 'o', Text = t.Is("OBJECT_DEFINITION") ? "NULL"
                        : "(SELECT object_id FROM sys_objects WHERE name = replace(replace(replace(replace(" + Rewrite(tokens.GetRange(open + 1, close - open - 1)) + ", '[dbo].', ''), 'dbo.', ''), '[', ''), ']', ''))" });
                    i = close;
                    continue;
                }
                output.Add(t);
            }
            return string.Concat(output.Select(t => t.Text));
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
