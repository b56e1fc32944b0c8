// Stand-in for SQL Server (a host program that is not here and is not rebuilt): the table definitions that T-SQL
// writes and SQLite does not take. An IDENTITY column becomes SQLite's INTEGER PRIMARY KEY AUTOINCREMENT (spelt
// "INTEGER" where it was a bigint, so that its rows keep that type), taking the name of the table's primary key
// constraint on it, which goes, or else the name [IDENTITY] (no key in the catalog); ALTER TABLE ... ADD an IDENTITY
// column (or one whose default is an expression), ALTER COLUMN or DROP CONSTRAINT of a key rebuilds the table with
// its rows; ADD [CONSTRAINT] PRIMARY KEY becomes a unique index named as the constraint (a key in the catalog).
using System;
using System.Collections.Generic;
using System.Linq;

namespace SqlServer
{
    internal static partial class TSql
    {
        /// <summary>The items of a parenthesised list, split at its commas.</summary>
        private static List<List<Token>> Items(List<Token> tokens, int open, int close)
        {
            var items = new List<List<Token>> { new List<Token>() };
            int depth = 0;
            for (int i = open + 1; i < close; i++)
            {
                if (tokens[i].Text == "(") depth++;
                else if (tokens[i].Text == ")") depth--;
                else if (tokens[i].Text == "," && depth == 0)
                {
                    items.Add(new List<Token>());
                    continue;
                }
                items.Last().Add(tokens[i]);
            }
            return items;
        }

        private static string Name(Token token) { return token.Text.Trim('[', ']', '"'); }

        /// <summary>
        /// An IDENTITY column definition as SQLite's autoincrementing key, its constraint named as the table's primary
        /// key constraint where it was that, else [IDENTITY] (which the catalog shows as no key).
        /// </summary>
        private static List<Token> IdentityColumn(List<Token> item, string key)
        {
            List<Token> words = item.Where(t => t.Kind != ' ').ToList();
            bool bigint = words.Any(t => Name(t).Equals("bigint", StringComparison.OrdinalIgnoreCase));
            return Tokens(words[0].Text + (bigint ? " INTEGER" : " integer") + " NOT NULL CONSTRAINT [" + key + "] PRIMARY KEY AUTOINCREMENT");
        }

        /// <summary>
        /// Drops from a definition item the PRIMARY KEY (column) constraint on the given column; key is the constraint's
        /// name where one was dropped.
        /// </summary>
        private static List<Token> WithoutKeyOn(List<Token> item, string column, ref string key)
        {
            int primary = item.FindIndex(t => t.Is("PRIMARY"));
            if (primary < 0)
                return item;
            int open = item.FindIndex(primary, t => t.Text == "(");
            if (open < 0)
                return item;
            int close = Closing(item, open);
            List<Token> columns = item.GetRange(open + 1, close - open - 1).Where(t => t.Kind == 'w' && !t.Is("ASC") && !t.Is("DESC")).ToList();
            if (columns.Count != 1 || !Name(columns[0]).Equals(column, StringComparison.OrdinalIgnoreCase))
                return item;
            int start = item.FindLastIndex(primary, t => t.Is("CONSTRAINT"));
            key = start < 0 ? "PK" : Name(item.Skip(start + 1).First(t => t.Kind != ' '));
            if (start < 0)
                start = primary;
            // What follows the constraint (index options, the filegroup) goes with it.
            return item.Take(start).ToList();
        }

        /// <summary>CREATE TABLE with an IDENTITY column: the column as SQLite's key, its primary key constraint dropped.</summary>
        private static List<Token> CreateTable(List<Token> tokens)
        {
            int open = tokens.FindIndex(t => t.Text == "(");
            if (open < 0 || !tokens.Any(t => t.Is("IDENTITY")))
                return tokens;
            int close = Closing(tokens, open);
            List<List<Token>> items = Items(tokens, open, close);
            List<Token> identity = items.First(item => item.Any(t => t.Is("IDENTITY")));
            string column = Name(identity.First(t => t.Kind != ' '));
            string key = identity.Any(t => t.Is("PRIMARY")) ? "PK" : "IDENTITY";
            List<List<Token>> definitions = items.Select(item => item == identity ? item : WithoutKeyOn(item, column, ref key)).ToList();
            var output = tokens.Take(open + 1).ToList();
            foreach (List<Token> definition in definitions.Select(d => d == identity ? IdentityColumn(identity, key) : d).Where(d => d.Any(t => t.Kind != ' ')))
            {
                if (output.Count > open + 1)
                    output.Add(new Token { Text = ",", Kind = 'o' });
                output.AddRange(definition);
            }
            output.AddRange(tokens.Skip(close));
            return output;
        }

        /// <summary>
        /// ALTER TABLE forms that SQLite does not take: ADD an IDENTITY column or a column whose default is an expression,
        /// ALTER COLUMN, ADD [CONSTRAINT] PRIMARY KEY, DROP CONSTRAINT. True where the statement was one of them and has
        /// been run.
        /// </summary>
        private static bool AlterTable(List<Token> words, Database database, List<Result> results)
        {
            if (words.Count < 5 || !words[0].Is("ALTER") || !words[1].Is("TABLE"))
                return false;
            int at = words[2].Text.Trim('[', ']').Equals("dbo", StringComparison.OrdinalIgnoreCase) && words[3].Text == "." ? 4 : 2;
            string table = Name(words[at]);
            Token action = words[at + 1];
            Token what = words[at + 2];
            if (action.Is("ADD") && (what.Is("PRIMARY") || (what.Is("CONSTRAINT") && words.Count > at + 4 && words[at + 4].Is("PRIMARY"))))
            {
                int open = words.FindIndex(t => t.Text == "(");
                List<string> columns = words.Skip(open + 1).TakeWhile(t => t.Text != ")").Where(t => t.Kind == 'w' && !t.Is("ASC") && !t.Is("DESC")).Select(Name).ToList();
                string name = what.Is("CONSTRAINT") ? Name(words[at + 3]) : "PK_" + table;
                results.Add(database.Query("CREATE UNIQUE INDEX [" + name + "] ON [" + table + "] (" + string.Join(", ", columns.Select(c => "[" + c + "]")) + ")", new Dictionary<string, object>(), 0));
                return true;
            }
            if (action.Is("DROP") && what.Is("CONSTRAINT"))
            {
                // A unique index made by ADD PRIMARY KEY goes as an index; a key of the table's definition (SQLite's
                // autoindex of it, or the key that the catalog names PK_<table>) goes from the definition.
                string constraint = Name(words[at + 3]);
                var index = new Dictionary<string, object> { { "@index", constraint }, { "@table", table } };
                if (database.Query("SELECT 1 FROM sqlite_master WHERE type = 'index' AND name = @index COLLATE NOCASE AND sql IS NOT NULL", index, Done.Select).Values.Count > 0)
                {
                    results.Add(database.Query("DROP INDEX [" + constraint + "]", index, 0));
                    return true;
                }
                List<string> keyColumns = database.Query(constraint.StartsWith("sqlite_autoindex", StringComparison.OrdinalIgnoreCase)
                    ? "SELECT name FROM pragma_index_info(@index)" : "SELECT name FROM pragma_table_info(@table) WHERE pk > 0", index, Done.Select).Values.Select(r => (string)r[0]).ToList();
                if (keyColumns.Count == 0)
                    throw new SqlError(3728, "'" + constraint + "' is not a constraint.");
                Rebuild(database, table, items => items.Select(item => WithoutKey(item, keyColumns)).Where(item => item.Any(t => t.Kind != ' ')).ToList());
                results.Add(new Result());
                return true;
            }
            bool identity = action.Is("ADD") && words.Any(t => t.Is("IDENTITY"));
            bool alterColumn = action.Is("ALTER") && what.Is("COLUMN");
            // SQLite adds no column whose default is an expression (NEWID() and the like) to a table that exists.
            bool expressionDefault = action.Is("ADD") && words.SkipWhile(t => !t.Is("DEFAULT")).Skip(2).FirstOrDefault() is Token call && call.Kind == 'w';
            if (!identity && !alterColumn && !expressionDefault)
                return false;
            List<Token> change = words.Skip(alterColumn ? at + 3 : at + 2).ToList();
            Rebuild(database, table, items =>
            {
                if (identity)
                    items.Add(IdentityColumn(change, "IDENTITY"));
                else if (expressionDefault)
                    items.Add(Tokens(Rewrite(SpacedOut(change))));
                else
                {
                    int changed = items.FindIndex(item => item.Any(t => t.Kind != ' ') && Name(item.First(t => t.Kind != ' ')).Equals(Name(change[0]), StringComparison.OrdinalIgnoreCase));
                    if (changed < 0)
                        throw new SqlError(4924, "ALTER TABLE ALTER COLUMN failed because column '" + Name(change[0]) + "' does not exist in table '" + table + "'.");
                    items[changed] = Tokens(Rewrite(SpacedOut(change)));
                }
                return items;
            });
            results.Add(new Result());
            return true;
        }

        /// <summary>A definition item without its PRIMARY KEY or UNIQUE constraint on exactly the given columns.</summary>
        private static List<Token> WithoutKey(List<Token> item, List<string> columns)
        {
            List<Token> words = item.Where(t => t.Kind != ' ').ToList();
            int key = item.FindIndex(t => t.Is("PRIMARY") || t.Is("UNIQUE"));
            if (key < 0)
                return item;
            int open = item.FindIndex(key, t => t.Text == "(");
            bool tableConstraint = words[0].Is("CONSTRAINT") || words[0].Is("PRIMARY") || words[0].Is("UNIQUE");
            List<string> named = tableConstraint && open >= 0
                ? item.GetRange(open + 1, Closing(item, open) - open - 1).Where(t => t.Kind == 'w' && !t.Is("ASC") && !t.Is("DESC")).Select(Name).ToList()
                : new List<string> { Name(words[0]) };
            if (named.Count != columns.Count || !named.All(c => columns.Contains(c, StringComparer.OrdinalIgnoreCase)))
                return item;
            if (tableConstraint)
                return new List<Token>();
            int end = item[key].Is("PRIMARY") ? item.FindIndex(key, t => t.Is("KEY")) : key;
            return item.Take(key).Concat(item.Skip(end + 1)).ToList();
        }

        /// <summary>The table made again from its definition as changed, its rows copied and its indexes made again.</summary>
        private static void Rebuild(Database database, string table, Func<List<List<Token>>, List<List<Token>>> change)
        {
            var noParameters = new Dictionary<string, object>();
            var named = new Dictionary<string, object> { { "@table", table } };
            string create = (string)database.Query("SELECT sql FROM sqlite_master WHERE type = 'table' AND name = @table COLLATE NOCASE", named, Done.Select).Values.Select(r => r[0]).FirstOrDefault();
            if (create == null)
                throw new SqlError(4902, "Cannot find the object \"" + table + "\" because it does not exist or you do not have permissions.");
            List<string> indexes = database.Query("SELECT sql FROM sqlite_master WHERE type = 'index' AND tbl_name = @table COLLATE NOCASE AND sql IS NOT NULL", named, Done.Select).Values.Select(r => (string)r[0]).ToList();
            List<string> columnNames = database.Query("SELECT name FROM pragma_table_info(@table)", named, Done.Select).Values.Select(r => "[" + r[0] + "]").ToList();
            List<Token> definition = Tokens(create);
            int first = definition.FindIndex(t => t.Text == "("), last = Closing(definition, first);
            List<List<Token>> items = change(Items(definition, first, last));
            string body = string.Join(", ", items.Select(item => string.Concat(item.Select(t => t.Text))));
            // As one ALTER TABLE of SQL Server, all of it or nothing.
            database.Query("SAVEPOINT rebuild", noParameters, 0);
            try
            {
                database.Query("ALTER TABLE [" + table + "] RENAME TO [" + table + "__rebuilt]", noParameters, 0);
                database.Query(string.Concat(definition.Take(first + 1).Select(t => t.Text)) + body + ")", noParameters, 0);
                string copied = string.Join(", ", columnNames);
                database.Query("INSERT INTO [" + table + "] (" + copied + ") SELECT " + copied + " FROM [" + table + "__rebuilt]", noParameters, 0);
                database.Query("DROP TABLE [" + table + "__rebuilt]", noParameters, 0);
                foreach (string index in indexes)
                    database.Query(index, noParameters, 0);
            }
            catch (SqlError)
            {
                database.Query("ROLLBACK TO rebuild", noParameters, 0);
                throw;
            }
            finally
            {
                database.Query("RELEASE rebuild", noParameters, 0);
            }
        }

        private static List<Token> SpacedOut(List<Token> words)
        {
            var tokens = new List<Token>();
            foreach (Token word in words)
            {
                if (tokens.Count > 0)
                    tokens.Add(new Token { Text = " ", Kind = ' ' });
                tokens.Add(word);
            }
            return tokens;
        }
    }
}
