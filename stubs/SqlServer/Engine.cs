// A small stand-in for Microsoft SQL Server for the ralvenia site (own code): it speaks TDS to
// System.Data.SqlClient and does the work on SQLite. This part runs batches and procedures on SQLite.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    sealed class SqlError : Exception
    {
        public readonly int Number;
        public SqlError(int number, string message) : base(message) { Number = number; }
    }

    sealed class ReturnSignal : Exception
    {
        public readonly object Value;
        public ReturnSignal(object value) { Value = value; }
    }

    sealed class ColumnMeta
    {
        public string Name, Type, Default;
        public bool Identity, Pk;
    }

    sealed class TableMeta
    {
        public string Name;
        public bool IsView;
        public List<ColumnMeta> Columns = new List<ColumnMeta>();
        public ColumnMeta Column(string name) => Columns.FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));
    }

    sealed class Session
    {
        public bool NoCount;
        public object LastIdentity;
    }

    enum ColType { Int, BigInt, SmallInt, TinyInt, Bit, Float, DateTime, Decimal, NVarChar, NVarCharMax }

    sealed class ResultColumn
    {
        public string Name;
        public ColType Type;
        public int Length;          // characters, for NVarChar
        public byte Precision, Scale;
    }

    sealed class Result
    {
        public List<ResultColumn> Columns;   // set for a result set
        public List<object[]> Rows;
        public long Count = -1;
        public byte CurCmd;
        public bool ShowCount;
        public SqlError Error;
    }

    sealed class ProcParam
    {
        public string Name, Type;
        public List<Tok> Default;
        public bool Output;
    }

    sealed class Proc
    {
        public string Name;
        public List<ProcParam> Params = new List<ProcParam>();
        public List<List<Tok>> Body;
    }

    sealed class ProcOutcome
    {
        public List<Result> Results = new List<Result>();
        public int Status;
        public Proc Proc;
        public Vars Vars;
    }

    sealed class RpcArg
    {
        public string Name;   // with '@', or "" when positional
        public object Value;  // long, double, string, byte[] or DBNull
        public bool Output;
    }

    /// <summary>Variables and parameters of a batch or procedure; names without regard to case.</summary>
    sealed class Vars
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, string> types = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public void Declare(string name, string type) { types[name] = type; values[name] = DBNull.Value; }
        public void Set(string name, object value) => values[name] = types.TryGetValue(name, out var t) ? Conv.To(value, t) : (value ?? DBNull.Value);
        public bool TryGet(string name, out object value) => values.TryGetValue(name, out value);
        public string TypeOf(string name) => types.TryGetValue(name, out var t) ? t : null;
        public bool IsText(string name) => types.TryGetValue(name, out var t) ? Conv.IsText(t) : values.TryGetValue(name, out var v) && v is string;
    }

    /// <summary>SQL Server's implicit conversions into a column or variable type.</summary>
    static class Conv
    {
        public const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";
        // Strings are read day first, as the site's vi-VN culture writes them ("25/12/1980 12:00:00 SA"),
        // like a SQL Server login whose language has DATEFORMAT dmy; ISO text reads as ever.
        static readonly DateTimeFormatInfo Dmy = new DateTimeFormatInfo { ShortDatePattern = "dd/MM/yyyy", AMDesignator = "SA", PMDesignator = "CH" };

        public static string Base(string type)
        {
            type = type.ToLowerInvariant();
            int p = type.IndexOf('(');
            return p < 0 ? type : type.Substring(0, p);
        }

        public static bool IsText(string type) => Base(type) is "nvarchar" or "ntext" or "varchar" or "nchar" or "char" or "text";

        public static object To(object v, string type)
        {
            if (v == null || v is DBNull) return DBNull.Value;
            string b = Base(type);
            switch (b)
            {
                // All four integer types become a 64-bit long with no range check. So 300 into
                // tinyint or 3000000000 into int is kept, where SQL Server raises an arithmetic
                // overflow error.
                case "int": case "integer": case "bigint": case "smallint": case "tinyint":
                    if (v is long) return v;
                    if (v is double d) return (long)Math.Truncate(d);
                    if (v is string s && long.TryParse(s.Trim().Length == 0 ? "0" : s.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out long l)) return l;
                    throw new SqlError(245, $"Conversion failed when converting the nvarchar value '{v}' to data type {b}.");
                case "bit":
                    if (v is long li) return li != 0 ? 1L : 0L;
                    if (v is double db) return db != 0 ? 1L : 0L;
                    if (v is string sb)
                    {
                        sb = sb.Trim();
                        if (sb.Equals("true", StringComparison.OrdinalIgnoreCase)) return 1L;
                        if (sb.Equals("false", StringComparison.OrdinalIgnoreCase) || sb.Length == 0) return 0L;
                        if (double.TryParse(sb, NumberStyles.Float, CultureInfo.InvariantCulture, out double n)) return n != 0 ? 1L : 0L;
                    }
                    throw new SqlError(245, $"Conversion failed when converting the nvarchar value '{v}' to data type bit.");
                // decimal, numeric and money are held as a double here, neither exact nor rounded
                // to a declared scale. SQL Server stores 1.005 into decimal(5,2) as 1.01.
                case "float": case "real": case "decimal": case "numeric": case "money":
                    if (v is double) return v;
                    if (v is long lf) return (double)lf;
                    if (v is string sf && double.TryParse(sf.Trim().Length == 0 ? "0" : sf.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double f)) return f;
                    throw new SqlError(8114, $"Error converting data type nvarchar to {b}.");
                // All four types get full date-and-time text here, so date keeps a time part that
                // SQL Server's date lacks. Milliseconds stay as given, where SQL Server's datetime
                // rounds them to .000, .003 or .007. A number becomes days after 1900-01-01 for
                // all four, though SQL Server allows that only for datetime and smalldatetime.
                case "datetime": case "date": case "datetime2": case "smalldatetime":
                    if (v is string sd)
                    {
                        if (sd.Trim().Length == 0) return new DateTime(1900, 1, 1).ToString(DateFormat, CultureInfo.InvariantCulture);
                        if ((DateTime.TryParse(sd, Dmy, DateTimeStyles.AllowWhiteSpaces, out DateTime dt) || DateTime.TryParse(sd, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out dt))) return dt.ToString(DateFormat, CultureInfo.InvariantCulture);
                    }
                    else if (v is long || v is double)
                        return new DateTime(1900, 1, 1).AddDays(Convert.ToDouble(v)).ToString(DateFormat, CultureInfo.InvariantCulture);
                    throw new SqlError(241, "Conversion failed when converting date and/or time from character string.");
                default:
                    // Text keeps its full length whatever the declared size. SQL Server cuts a
                    // value set into an nvarchar(5) variable to five characters and rejects an
                    // over-long value for a column.
                    if (v is string) return v;
                    if (v is double dd) return dd.ToString("R", CultureInfo.InvariantCulture);
                    if (v is byte[]) return v;
                    return Convert.ToString(v, CultureInfo.InvariantCulture);
            }
        }
    }

    /// <summary>The database: a SQLite file, the schema as SQL Server would describe it, the stored procedures.</summary>
    sealed class Engine : ISchema, IDisposable
    {
        public readonly object Lock = new object();
        readonly SqliteConnection db;
        Dictionary<string, TableMeta> tables = new Dictionary<string, TableMeta>(StringComparer.OrdinalIgnoreCase);
        HashSet<string> textColumns = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        Dictionary<string, string> kindColumns = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, Proc> procs = new Dictionary<string, Proc>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, string[]> declCache = new Dictionary<string, string[]>();

        public Engine(string path)
        {
            db = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, Pooling = false }.ToString());
            db.Open();
            db.CreateFunction<object, string, object>("ss_conv", (v, type) =>
            {
                try { return Conv.To(v, type); }
                catch (SqlError e) { throw new Exception("ss" + e.Number + ": " + e.Message); }
            }, true);
            Run("PRAGMA foreign_keys = ON; PRAGMA synchronous = OFF; CREATE TABLE IF NOT EXISTS ss_proc (name TEXT PRIMARY KEY COLLATE NOCASE, src TEXT)");
            LoadMeta();
            using (var cmd = db.CreateCommand())
            {
                cmd.CommandText = "SELECT src FROM ss_proc";
                using var r = cmd.ExecuteReader();
                while (r.Read()) { var p = ParseProc(Sql.Tokenize(r.GetString(0))); procs[p.Name] = p; }
            }
        }

        public void Dispose() => db.Dispose();

        void Run(string sql)
        {
            using var cmd = db.CreateCommand();
            cmd.CommandText = sql;
            cmd.ExecuteNonQuery();
        }

        void LoadMeta()
        {
            declCache.Clear();
            var t = new Dictionary<string, TableMeta>(StringComparer.OrdinalIgnoreCase);
            var text = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var kind = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            using (var cmd = db.CreateCommand())
            {
                cmd.CommandText = "SELECT name, type FROM sqlite_master WHERE type IN ('table','view') AND name NOT LIKE 'sqlite%' AND name NOT LIKE 'ss!_%' ESCAPE '!'";
                using var r = cmd.ExecuteReader();
                while (r.Read()) t[r.GetString(0)] = new TableMeta { Name = r.GetString(0), IsView = r.GetString(1) == "view" };
            }
            foreach (var table in t.Values)
            {
                using var cmd = db.CreateCommand();
                cmd.CommandText = "SELECT name, type, dflt_value, pk FROM pragma_table_info(@t)";
                cmd.Parameters.AddWithValue("@t", table.Name);
                using var r = cmd.ExecuteReader();
                while (r.Read())
                {
                    var c = new ColumnMeta { Name = r.GetString(0), Type = r.GetString(1), Default = r.IsDBNull(2) ? null : r.GetString(2), Pk = r.GetInt64(3) > 0 };
                    c.Identity = c.Pk && c.Type == "INTEGER";
                    table.Columns.Add(c);
                    if (table.IsView) continue;
                    if (Conv.IsText(c.Type)) text.Add(c.Name);
                    string b = Conv.Base(c.Type);
                    if (b == "bit" || b == "datetime") kind[c.Name] = b;
                }
            }
            tables = t; textColumns = text; kindColumns = kind;
        }

        public TableMeta Table(string name) => tables.TryGetValue(name, out var t) ? t : null;
        public bool IsTextColumn(string name) => textColumns.Contains(name);
        public string ColumnKind(string name) => kindColumns.TryGetValue(name, out var k) ? k : null;

        Sql.Ctx Ctx(Vars v) => new Sql.Ctx { Schema = this, TextVar = n => v != null && v.IsText(n) };

        // ---- batches ----

        /// <summary>Runs a batch; an error ends it and is the last result.</summary>
        public List<Result> Batch(string sql, Session s, Vars vars = null)
        {
            var results = new List<Result>();
            try
            {
                var toks = Sql.Tokenize(sql);
                if (toks.Count == 0) return results;
                if (toks[0].Is("CREATE") && toks.Count > 2 && (toks[1].Is("VIEW") || toks[1].Is("PROC") || toks[1].Is("PROCEDURE")))
                {
                    if (toks[1].Is("VIEW")) CreateView(toks); else CreateProc(toks, sql);
                    return results;
                }
                vars ??= new Vars();
                foreach (var st in Sql.SplitStatements(toks))
                {
                    // Any error here stops the rest of the batch. SQL Server goes on to the next
                    // statement after a statement-level error such as a duplicate key (2627) or a
                    // NULL in a NOT NULL column (515).
                    var r = Statement(st, vars, s);
                    if (r != null) results.Add(r);
                }
            }
            catch (ReturnSignal) { }
            catch (SqlError e) { results.Add(new Result { Error = e }); }
            catch (Exception e) { results.Add(new Result { Error = new SqlError(102, "Incorrect syntax or statement the stand-in does not know: " + e.Message) }); }
            return results;
        }

        Result Statement(List<Tok> t, Vars v, Session s)
        {
            var f = t[0];
            try
            {
                if (f.Is("SET"))
                {
                    if (t.Count > 3 && t[1].Kind == K.Var && t[2].IsOp("="))
                    {
                        if (!v.TryGet(t[1].S, out _)) throw new SqlError(137, $"Must declare the scalar variable \"{t[1].S}\".");
                        v.Set(t[1].S, Scalar(t.GetRange(3, t.Count - 3), v, s));
                    }
                    else if (t.Count > 2 && t[1].Is("NOCOUNT")) s.NoCount = t[2].Is("ON");
                    return null;   // IDENTITY_INSERT, ANSI_NULLS, ...: nothing to do on SQLite
                }
                if (f.Is("DECLARE"))
                {
                    foreach (var part in Sql.SplitCommas(t, 1, t.Count))
                    {
                        int eq = part.FindIndex(x => x.IsOp("="));
                        var type = part.GetRange(1, (eq < 0 ? part.Count : eq) - 1).Where(x => !x.Is("AS")).ToList();
                        v.Declare(part[0].S, Sql.DeclType(type, out _));
                        if (eq > 0) v.Set(part[0].S, Scalar(part.GetRange(eq + 1, part.Count - eq - 1), v, s));
                    }
                    return null;
                }
                if (f.Is("RETURN")) throw new ReturnSignal(t.Count > 1 ? Scalar(t.GetRange(1, t.Count - 1), v, s) : 0L);
                // BEGIN TRAN, COMMIT and ROLLBACK do nothing here: each change stays at once and
                // ROLLBACK undoes none, unlike SQL Server. PRINT sends no message.
                if (f.Is("BEGIN") || f.Is("END") || f.Is("COMMIT") || f.Is("ROLLBACK") || f.Is("DBCC") || f.Is("PRINT")) return null;
                if (f.Is("CREATE") && t[1].Is("TABLE")) { CreateTable(t); return null; }
                if (f.Is("CREATE") || f.Is("DROP") || f.Is("ALTER"))
                {
                    Run(Sql.Render(Sql.Expr(t.Where(x => !x.Is("CLUSTERED") && !x.Is("NONCLUSTERED")).ToList(), Ctx(v))));
                    LoadMeta();
                    return null;
                }
                if (f.Is("SELECT") && t.Count > 2 && t[1].Kind == K.Var && t[2].IsOp("=")) { SelectAssign(t, v, s); return null; }
                if (f.Is("SELECT")) return Query(t, v, s);
                if (f.Is("INSERT") || f.Is("UPDATE") || f.Is("DELETE")) return NonQuery(t, v, s);
                // A statement starting with any other word, such as IF, WHILE or EXEC, gets error
                // 102 here, though SQL Server runs all three.
                throw new SqlError(102, $"Incorrect syntax near '{f.S}'.");
            }
            catch (SqliteException e) { throw Map(e); }
        }

        SqliteCommand Command(List<Tok> t, Vars v, Session s)
        {
            var cmd = db.CreateCommand();
            cmd.CommandText = Sql.Render(t);
            foreach (var name in t.Where(x => x.Kind == K.Var).Select(x => x.S.ToLowerInvariant()).Distinct())
            {
                object val;
                if (name == "@__identity") val = s.LastIdentity ?? DBNull.Value;
                else if (!v.TryGet(name, out val)) throw new SqlError(137, $"Must declare the scalar variable \"{name}\".");
                cmd.Parameters.AddWithValue(name, val ?? DBNull.Value);
            }
            return cmd;
        }

        object Scalar(List<Tok> expr, Vars v, Session s)
        {
            var t = new List<Tok> { new Tok(K.Word, "SELECT") };
            t.AddRange(expr);
            using var cmd = Command(Sql.Expr(t, Ctx(v)), v, s);
            // A scalar subquery that yields several rows gives its first row in SQLite, where SQL
            // Server raises error 512.
            var r = cmd.ExecuteScalar();
            return r ?? DBNull.Value;
        }

        void SelectAssign(List<Tok> t, Vars v, Session s)
        {
            int from = t.Count, d = 0;
            for (int i = 1; i < t.Count; i++)
            {
                if (t[i].Kind == K.LP) d++; else if (t[i].Kind == K.RP) d--;
                else if (d == 0 && t[i].Is("FROM")) { from = i; break; }
            }
            var items = Sql.SplitCommas(t, 1, from);
            var q = new List<Tok> { t[0] };
            foreach (var item in items)
            {
                if (q.Count > 1) q.Add(new Tok(K.Comma, ","));
                q.AddRange(item.Skip(2));
            }
            q.AddRange(t.Skip(from));
            using var cmd = Command(Sql.Dml(q, Ctx(v), out _), v, s);
            using var r = cmd.ExecuteReader();
            while (r.Read())
                for (int i = 0; i < items.Count; i++) v.Set(items[i][0].S, r.GetValue(i));
        }

        Result Query(List<Tok> t, Vars v, Session s)
        {
            using var cmd = Command(Sql.Dml(t, Ctx(v), out _), v, s);
            using var r = cmd.ExecuteReader();
            int n = r.FieldCount;
            if (!declCache.TryGetValue(cmd.CommandText, out var decl))
            {
                decl = new string[n];
                var schema = r.GetSchemaTable();
                for (int i = 0; i < n; i++)
                {
                    var bt = schema.Rows[i]["BaseTableName"] as string;
                    var bc = schema.Rows[i]["BaseColumnName"] as string;
                    if (!string.IsNullOrEmpty(bt) && !string.IsNullOrEmpty(bc)) decl[i] = Table(bt)?.Column(bc)?.Type;
                }
                if (declCache.Count > 2000) declCache.Clear();
                declCache[cmd.CommandText] = decl;
            }
            var rows = new List<object[]>();
            while (r.Read())
            {
                var row = new object[n];
                r.GetValues(row);
                rows.Add(row);
            }
            var cols = new List<ResultColumn>();
            for (int i = 0; i < n; i++)
            {
                string hint = decl[i];
                if (hint == null && rows.Count == 0) { try { hint = r.GetDataTypeName(i); } catch (Exception) { } }
                cols.Add(Types.Column(r.GetName(i), hint, rows, i));
            }
            return new Result { Columns = cols, Rows = rows, Count = rows.Count, CurCmd = 0xC1, ShowCount = !s.NoCount };
        }

        Result NonQuery(List<Tok> t, Vars v, Session s)
        {
            var q = Sql.Dml(t, Ctx(v), out var into);
            int n;
            // SQLite does not count the rows an INSTEAD OF trigger changes through a view: count them all
            bool view = !t[0].Is("INSERT") && Table(q[t[0].Is("DELETE") ? 2 : 1].S)?.IsView == true;
            long before = view ? TotalChanges() : 0;
            using (var cmd = Command(q, v, s)) n = cmd.ExecuteNonQuery();
            if (view) n = (int)(TotalChanges() - before);
            if (into != null && n > 0 && into.Columns.Any(c => c.Identity))
            {
                using var cmd = db.CreateCommand();
                cmd.CommandText = "SELECT last_insert_rowid()";
                s.LastIdentity = cmd.ExecuteScalar();
            }
            byte cur = t[0].Is("INSERT") ? (byte)0xC3 : t[0].Is("UPDATE") ? (byte)0xC5 : (byte)0xC4;
            return new Result { Count = n, CurCmd = cur, ShowCount = !s.NoCount };
        }

        long TotalChanges()
        {
            using var cmd = db.CreateCommand();
            cmd.CommandText = "SELECT total_changes()";
            return (long)cmd.ExecuteScalar();
        }

        static SqlError Map(SqliteException e)
        {
            string m = e.Message;
            var own = Regex.Match(m, @"ss(\d+): (.*?)'?\.?$");
            if (own.Success) return new SqlError(int.Parse(own.Groups[1].Value), own.Groups[2].Value + ".");
            var detail = Regex.Match(m, @"'(.*)'");
            string d = detail.Success ? detail.Groups[1].Value : m;
            switch (e.SqliteExtendedErrorCode)
            {
                // A primary key clash (1555) is also reported as a UNIQUE KEY violation, where SQL
                // Server names a PRIMARY KEY constraint. None of these messages names the
                // constraint or table as SQL Server's do.
                case 2067: case 1555:
                    return new SqlError(2627, $"Violation of UNIQUE KEY constraint. Cannot insert duplicate key ({d}).");
                case 787:
                    return new SqlError(547, $"The statement conflicted with a FOREIGN KEY constraint ({d}).");
                case 1299:
                    return new SqlError(515, $"Cannot insert the value NULL into a column that does not allow nulls ({d}).");
            }
            if (m.Contains("no such table")) return new SqlError(208, $"Invalid object name ({d}).");
            if (m.Contains("no such column")) return new SqlError(207, $"Invalid column name ({d}).");
            if (m.Contains("syntax error") || m.Contains("incomplete input")) return new SqlError(102, $"Incorrect syntax ({d}).");
            return new SqlError(50000, d);
        }

        // ---- schema objects ----

        void CreateTable(List<Tok> t)
        {
            string sql = Sql.CreateTable(t, Ctx(null), out string name);
            Run(sql);
            LoadMeta();
            var conv = Table(name).Columns.Where(c => !c.Identity && Conv.Base(c.Type) is "int" or "bigint" or "smallint" or "tinyint" or "bit" or "float" or "decimal" or "datetime").ToList();
            if (conv.Count == 0) return;
            // SQLite keeps what it is given: turn 'True', '12/31/2020', '5' into what SQL Server would have stored.
            string set = string.Join(", ", conv.Select(c => $"\"{c.Name}\" = ss_conv(\"{c.Name}\", '{c.Type}')"));
            string when = string.Join(" OR ", conv.Select(c => Conv.Base(c.Type) switch
            {
                "datetime" => $"NEW.\"{c.Name}\" NOT GLOB '[0-9][0-9][0-9][0-9]-[0-9][0-9]-[0-9][0-9] [0-9][0-9]:[0-9][0-9]:[0-9][0-9].[0-9][0-9][0-9]'",
                "bit" => $"typeof(NEW.\"{c.Name}\") = 'text' OR NEW.\"{c.Name}\" NOT IN (0, 1)",
                _ => $"typeof(NEW.\"{c.Name}\") = 'text'",
            }));
            foreach (var ev in new[] { "INSERT", "UPDATE" })
                Run($"CREATE TRIGGER \"ss_{ev.ToLowerInvariant()}_{name}\" AFTER {ev} ON \"{name}\" WHEN {when} BEGIN UPDATE \"{name}\" SET {set} WHERE rowid = NEW.rowid; END");
        }

        void CreateView(List<Tok> t)
        {
            int i = 2;
            if (t[i + 1].Kind == K.Dot) i += 2;
            string name = t[i].S;
            int asAt = t.FindIndex(i, x => x.Is("AS"));
            var select = Sql.Expr(t.GetRange(asAt + 1, t.Count - asAt - 1), Ctx(null));
            try { Run($"CREATE VIEW \"{name}\" AS {Sql.Render(select)}"); }
            catch (SqliteException e) { throw Map(e); }
            LoadMeta();
            // An UPDATE of the view changes the base table whose key the view shows (as SQL Server allows for one table).
            var map = new List<(string view, string table, string column)>();
            using (var cmd = db.CreateCommand())
            {
                cmd.CommandText = $"SELECT * FROM \"{name}\" LIMIT 0";
                using var r = cmd.ExecuteReader();
                var schema = r.GetSchemaTable();
                for (int c = 0; c < r.FieldCount; c++)
                    map.Add((r.GetName(c), schema.Rows[c]["BaseTableName"] as string, schema.Rows[c]["BaseColumnName"] as string));
            }
            var stmts = new List<string>();
            foreach (var g in map.Where(m => !string.IsNullOrEmpty(m.table)).GroupBy(m => m.table, StringComparer.OrdinalIgnoreCase))
            {
                var table = Table(g.Key);
                var pks = table?.Columns.Where(c => c.Pk).ToList();
                if (pks == null || pks.Count != 1) continue;
                var key = g.FirstOrDefault(m => string.Equals(m.column, pks[0].Name, StringComparison.OrdinalIgnoreCase));
                if (key.view == null) continue;
                var cols = g.Where(m => !string.Equals(m.column, pks[0].Name, StringComparison.OrdinalIgnoreCase))
                            .GroupBy(m => m.column, StringComparer.OrdinalIgnoreCase).Select(x => x.First()).ToList();
                if (cols.Count == 0) continue;
                stmts.Add($"UPDATE \"{table.Name}\" SET {string.Join(", ", cols.Select(m => $"\"{m.column}\" = NEW.\"{m.view}\""))} " +
                          $"WHERE \"{pks[0].Name}\" = OLD.\"{key.view}\" AND ({string.Join(" OR ", cols.Select(m => $"NEW.\"{m.view}\" IS NOT OLD.\"{m.view}\""))});");
            }
            if (stmts.Count > 0) Run($"CREATE TRIGGER \"ss_view_{name}\" INSTEAD OF UPDATE ON \"{name}\" BEGIN {string.Join(" ", stmts)} END");
        }

        void CreateProc(List<Tok> t, string src)
        {
            var p = ParseProc(t);
            using (var cmd = db.CreateCommand())
            {
                cmd.CommandText = "INSERT OR REPLACE INTO ss_proc (name, src) VALUES (@n, @s)";
                cmd.Parameters.AddWithValue("@n", p.Name);
                cmd.Parameters.AddWithValue("@s", src);
                cmd.ExecuteNonQuery();
            }
            procs[p.Name] = p;
        }

        static Proc ParseProc(List<Tok> t)
        {
            int i = 2;
            if (t[i + 1].Kind == K.Dot) i += 2;
            var p = new Proc { Name = t[i++].S };
            bool paren = t[i].Kind == K.LP;
            if (paren) i++;
            while (t[i].Kind == K.Var)
            {
                var pp = new ProcParam { Name = t[i++].S };
                if (t[i].Is("AS")) i++;
                int te = i + 1;
                if (t[te].Kind == K.LP) te = Sql.Close(t, te) + 1;
                pp.Type = Sql.DeclType(t.GetRange(i, te - i), out _);
                i = te;
                if (t[i].IsOp("="))
                {
                    int e = ++i;
                    while (!(t[e].Kind == K.Comma || t[e].Kind == K.RP || t[e].Is("AS") || t[e].Is("OUTPUT") || t[e].Is("OUT"))) e++;
                    pp.Default = t.GetRange(i, e - i);
                    i = e;
                }
                if (t[i].Is("OUTPUT") || t[i].Is("OUT")) { pp.Output = true; i++; }
                if (t[i].Is("READONLY")) i++;
                if (t[i].Kind == K.Comma) i++;
                p.Params.Add(pp);
            }
            while (!t[i].Is("AS")) i++;
            p.Body = Sql.SplitStatements(t.GetRange(i + 1, t.Count - i - 1));
            return p;
        }

        /// <summary>Runs a stored procedure with the parameters of an RPC request.</summary>
        public ProcOutcome Call(string name, List<RpcArg> args, Session s)
        {
            var o = new ProcOutcome { Vars = new Vars() };
            bool noCount = s.NoCount;
            try
            {
                if (!procs.TryGetValue(name, out var p)) throw new SqlError(2812, $"Could not find stored procedure '{name}'.");
                o.Proc = p;
                var given = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                for (int i = 0; i < args.Count; i++)
                {
                    var a = args[i];
                    // Positional arguments past the parameter list get error 8145 here, naming an
                    // empty parameter. SQL Server reports them as error 8144, too many arguments.
                    var pp = a.Name.Length == 0 ? (i < p.Params.Count ? p.Params[i] : null)
                                                : p.Params.FirstOrDefault(x => string.Equals(x.Name, a.Name, StringComparison.OrdinalIgnoreCase));
                    if (pp == null) throw new SqlError(8145, $"{a.Name} is not a parameter for procedure {p.Name}.");
                    o.Vars.Declare(pp.Name, pp.Type);
                    o.Vars.Set(pp.Name, a.Value);
                    given.Add(pp.Name);
                }
                foreach (var pp in p.Params.Where(x => !given.Contains(x.Name)))
                {
                    // An OUTPUT parameter without a default that is not supplied is declared NULL
                    // here. SQL Server raises error 201 for it, as for any other parameter without
                    // a default.
                    if (pp.Default == null && !pp.Output) throw new SqlError(201, $"Procedure or function '{p.Name}' expects parameter '{pp.Name}', which was not supplied.");
                    o.Vars.Declare(pp.Name, pp.Type);
                    if (pp.Default != null) o.Vars.Set(pp.Name, Scalar(pp.Default, o.Vars, s));
                }
                try
                {
                    foreach (var st in p.Body)
                    {
                        var r = Statement(st, o.Vars, s);
                        if (r != null) o.Results.Add(r);
                    }
                }
                catch (ReturnSignal rs) { o.Status = rs.Value is DBNull ? 0 : (int)Convert.ToInt64(Conv.To(rs.Value, "int")); }
            }
            catch (SqlError e) { o.Results.Add(new Result { Error = e }); }
            catch (Exception e) { o.Results.Add(new Result { Error = new SqlError(102, "Incorrect syntax or statement the stand-in does not know: " + e.Message) }); }
            finally { s.NoCount = noCount; }
            return o;
        }
    }

    /// <summary>The TDS type of a result column: from its declared type, else from its values.</summary>
    static class Types
    {
        public static ResultColumn Column(string name, string decl, List<object[]> rows, int i)
        {
            var c = new ResultColumn { Name = name, Type = ColType.NVarChar, Length = 4000 };
            var values = rows.Select(r => r[i]).Where(x => x != null && !(x is DBNull)).ToList();
            string b = decl == null ? null : Conv.Base(decl);
            switch (b)
            {
                case "integer": case "int": c.Type = ColType.Int; break;
                case "bigint": c.Type = ColType.BigInt; break;
                case "smallint": c.Type = ColType.SmallInt; break;
                case "tinyint": c.Type = ColType.TinyInt; break;
                case "bit": c.Type = ColType.Bit; break;
                case "float": case "real": case "double": c.Type = ColType.Float; break;
                case "datetime": c.Type = ColType.DateTime; break;
                case "decimal": case "numeric":
                    {
                        var ps = Regex.Match(decl, @"\((\d+)\s*,?\s*(\d*)\)");
                        c.Type = ColType.Decimal;
                        c.Precision = ps.Success ? byte.Parse(ps.Groups[1].Value) : (byte)18;
                        c.Scale = ps.Success && ps.Groups[2].Value.Length > 0 ? byte.Parse(ps.Groups[2].Value) : (byte)0;
                        break;
                    }
                case "nvarchar": case "varchar": case "nchar": case "char":
                    {
                        var n = Regex.Match(decl, @"\((\d+)\)");
                        c.Length = n.Success ? int.Parse(n.Groups[1].Value) : 4000;
                        break;
                    }
                case "ntext": c.Type = ColType.NVarCharMax; break;
                default:
                    if (values.Count > 0 && values.All(x => x is long)) c.Type = ColType.Int;
                    else if (values.Count > 0 && values.All(x => x is long || x is double)) c.Type = ColType.Float;
                    else if (values.Count == 0 && b == "integer") c.Type = ColType.Int;
                    else if (values.Count == 0 && b == "real") c.Type = ColType.Float;
                    break;
            }
            if (c.Type == ColType.Int && values.Any(x => x is long l && (l > int.MaxValue || l < int.MinValue))) c.Type = ColType.BigInt;
            if (c.Type == ColType.NVarChar)
            {
                int longest = values.Select(x => x is string s ? s.Length : Convert.ToString(x, CultureInfo.InvariantCulture).Length).DefaultIfEmpty(0).Max();
                if (longest > c.Length) c.Length = Math.Max(longest, 4000);
                if (c.Length > 4000) c.Type = ColType.NVarCharMax;
            }
            return c;
        }
    }
}
