// A small stand-in for Microsoft SQL Server for the ralvenia site (own code): it speaks TDS to
// System.Data.SqlClient and does the work on SQLite. This part reads T-SQL and writes SQLite SQL.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>
    /// Turns T-SQL into SQLite SQL by working on tokens. Tokenize splits the text into Tok values,
    /// SplitStatements cuts a batch into statements, and Dml or CreateTable rewrites each one. Expr
    /// applies its rewrites in a fixed order: dbo prefixes and function calls first, then TOP into
    /// LIMIT, then text '+' into '||', then wrapping of values compared with bit or datetime
    /// columns. Render joins the tokens back into text, quoting names and strings. A Ctx carries
    /// the ISchema, which answers questions about tables and columns, and a test for which
    /// variables hold text.
    /// </summary>
    enum K { Word, Name, Var, Str, Num, Op, LP, RP, Comma, Semi, Dot, Raw }

    sealed class Tok
    {
        public K Kind;
        public string S;
        public Tok(K kind, string s) { Kind = kind; S = s; }
        public bool Is(string word) => Kind == K.Word && string.Equals(S, word, StringComparison.OrdinalIgnoreCase);
        public bool IsName => Kind == K.Word || Kind == K.Name;
        public bool IsOp(string op) => Kind == K.Op && S == op;
        public override string ToString() => Kind switch
        {
            K.Name => "\"" + S.Replace("\"", "\"\"") + "\"",
            K.Str => "'" + S.Replace("'", "''") + "'",
            K.Var => S.ToLowerInvariant(),
            _ => S,
        };
    }

    /// <summary>What the translator needs to know of the schema.</summary>
    interface ISchema
    {
        TableMeta Table(string name);
        bool IsTextColumn(string name);
        string ColumnKind(string name);   // "bit", "datetime" or null
    }

    static class Sql
    {
        public const string Now = "strftime('%Y-%m-%d %H:%M:%f','now','localtime')";
        static readonly HashSet<string> StatementStarts = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        { "SELECT", "INSERT", "UPDATE", "DELETE", "SET", "DECLARE", "RETURN", "CREATE", "EXEC", "EXECUTE",
          "BEGIN", "END", "DBCC", "PRINT", "ALTER", "DROP", "COMMIT", "ROLLBACK" };

        public static List<Tok> Tokenize(string sql)
        {
            var list = new List<Tok>();
            int i = 0, n = sql.Length;
            while (i < n)
            {
                char c = sql[i];
                if (char.IsWhiteSpace(c)) { i++; continue; }
                if (c == '-' && i + 1 < n && sql[i + 1] == '-') { while (i < n && sql[i] != '\n') i++; continue; }
                if (c == '/' && i + 1 < n && sql[i + 1] == '*')
                {
                    int e = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = e < 0 ? n : e + 2; continue;
                }
                if ((c == 'N' || c == 'n') && i + 1 < n && sql[i + 1] == '\'') { i++; c = '\''; }
                if (c == '\'' || c == '[' || c == '"')
                {
                    char close = c == '[' ? ']' : c;
                    var sb = new StringBuilder();
                    i++;
                    while (i < n)
                    {
                        if (sql[i] == close)
                        {
                            if (i + 1 < n && sql[i + 1] == close) { sb.Append(close); i += 2; continue; }
                            break;
                        }
                        sb.Append(sql[i++]);
                    }
                    i++;
                    list.Add(new Tok(c == '\'' ? K.Str : K.Name, sb.ToString()));
                    continue;
                }
                if (c == '@' || char.IsLetter(c) || c == '_' || c == '#')
                {
                    int s = i;
                    i++;
                    while (i < n && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '@' || sql[i] == '$' || sql[i] == '#')) i++;
                    string w = sql.Substring(s, i - s);
                    list.Add(new Tok(c == '@' ? K.Var : K.Word, w));
                    continue;
                }
                if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(sql[i + 1])))
                {
                    int s = i;
                    while (i < n && (char.IsLetterOrDigit(sql[i]) || sql[i] == '.')) i++;
                    if (i < n && (sql[i] == '+' || sql[i] == '-') && (sql[i - 1] == 'e' || sql[i - 1] == 'E') && !sql.Substring(s, i - s).StartsWith("0x"))
                    { i++; while (i < n && char.IsDigit(sql[i])) i++; }
                    list.Add(new Tok(K.Num, sql.Substring(s, i - s)));
                    continue;
                }
                switch (c)
                {
                    case '(': list.Add(new Tok(K.LP, "(")); i++; continue;
                    case ')': list.Add(new Tok(K.RP, ")")); i++; continue;
                    case ',': list.Add(new Tok(K.Comma, ",")); i++; continue;
                    case ';': list.Add(new Tok(K.Semi, ";")); i++; continue;
                    case '.': list.Add(new Tok(K.Dot, ".")); i++; continue;
                }
                string two = i + 1 < n ? sql.Substring(i, 2) : "";
                if (two == "<>" || two == "!=" || two == "<=" || two == ">=" || two == "||" || two == "!<" || two == "!>")
                { list.Add(new Tok(K.Op, two)); i += 2; continue; }
                list.Add(new Tok(K.Op, c.ToString()));
                i++;
            }
            return list;
        }

        public static string Render(IList<Tok> t)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < t.Count; i++)
            {
                if (i > 0)
                {
                    var p = t[i - 1];
                    bool tight = t[i].Kind == K.Dot || p.Kind == K.Dot || t[i].Kind == K.Comma || t[i].Kind == K.RP || p.Kind == K.LP
                                 || (t[i].Kind == K.LP && p.IsName && !IsKeyword(p));
                    if (!tight) sb.Append(' ');
                }
                sb.Append(t[i].ToString());
            }
            return sb.ToString();
        }

        static bool IsKeyword(Tok t) => t.Kind == K.Word && (t.Is("AS") || t.Is("IN") || t.Is("VALUES") || t.Is("AND") || t.Is("OR")
            || t.Is("NOT") || t.Is("ON") || t.Is("WHERE") || t.Is("FROM") || t.Is("SELECT") || t.Is("EXISTS") || t.Is("JOIN"));

        /// <summary>Index of the parenthesis that closes the one at <paramref name="open"/>.</summary>
        public static int Close(IList<Tok> t, int open)
        {
            int d = 0;
            for (int i = open; i < t.Count; i++)
            {
                if (t[i].Kind == K.LP) d++;
                else if (t[i].Kind == K.RP && --d == 0) return i;
            }
            throw new SqlError(102, "Incorrect syntax: missing ')'.");
        }

        static int Open(IList<Tok> t, int close)
        {
            int d = 0;
            for (int i = close; i >= 0; i--)
            {
                if (t[i].Kind == K.RP) d++;
                else if (t[i].Kind == K.LP && --d == 0) return i;
            }
            return 0;
        }

        /// <summary>Splits tokens on commas at depth 0.</summary>
        public static List<List<Tok>> SplitCommas(IList<Tok> t, int from, int to)
        {
            var parts = new List<List<Tok>> { new List<Tok>() };
            int d = 0;
            for (int i = from; i < to; i++)
            {
                if (t[i].Kind == K.LP) d++;
                else if (t[i].Kind == K.RP) d--;
                if (t[i].Kind == K.Comma && d == 0) { parts.Add(new List<Tok>()); continue; }
                parts[^1].Add(t[i]);
            }
            return parts;
        }

        /// <summary>Splits a batch into statements: on ';' and where a statement keyword starts at depth 0.</summary>
        public static List<List<Tok>> SplitStatements(List<Tok> t)
        {
            var list = new List<List<Tok>>();
            var cur = new List<Tok>();
            int d = 0;
            bool seenSet = false, seenSelect = false;
            foreach (var tok in t)
            {
                if (tok.Kind == K.LP) d++;
                else if (tok.Kind == K.RP) d--;
                if (d == 0 && tok.Kind == K.Semi) { if (cur.Count > 0) list.Add(cur); cur = new List<Tok>(); seenSet = seenSelect = false; continue; }
                if (d == 0 && cur.Count > 0 && tok.Kind == K.Word && StatementStarts.Contains(tok.S))
                {
                    var first = cur[0];
                    var prev = cur[^1];
                    bool keep = prev.Is("ON") || prev.Is("UNION") || prev.Is("ALL") || prev.Is("AS") || prev.Is("EXCEPT") || prev.Is("INTERSECT")
                        || (tok.Is("SET") && first.Is("UPDATE") && !seenSet)
                        || (tok.Is("SELECT") && first.Is("INSERT") && !seenSelect && !cur.Any(x => x.Is("VALUES")));
                    if (!keep) { list.Add(cur); cur = new List<Tok>(); seenSet = seenSelect = false; }
                }
                if (d == 0 && tok.Is("SET")) seenSet = true;
                if (d == 0 && tok.Is("SELECT")) seenSelect = true;
                cur.Add(tok);
            }
            if (cur.Count > 0) list.Add(cur);
            return list;
        }

        /// <summary>Maps a T-SQL type (as tokens) to the type declared in SQLite.</summary>
        public static string DeclType(List<Tok> t, out bool text)
        {
            string name = t[0].S.ToLowerInvariant();
            string arg = t.Count > 2 ? string.Concat(t.Skip(2).Take(t.Count - 3).Select(x => x.S)).ToLowerInvariant() : null;
            text = false;
            switch (name)
            {
                case "int": case "integer": return "int";
                case "bigint": case "smallint": case "tinyint": case "bit": case "float": return name;
                case "real": return "float";
                case "datetime": case "smalldatetime": case "datetime2": case "date": return "datetime";
                case "decimal": case "numeric": return "decimal(" + (arg ?? "18,0") + ")";
                case "money": return "decimal(19,4)";
                case "nvarchar": case "varchar": case "nchar": case "char":
                    text = true;
                    return arg == null ? "nvarchar(1)" : arg == "max" ? "ntext" : "nvarchar(" + arg + ")";
                case "ntext": case "text": case "xml": text = true; return "ntext";
                // A uniqueidentifier is kept as 36 characters of text rather than as a 16-byte
                // GUID, so values sort by text rules here and not by SQL Server's GUID byte order.
                case "uniqueidentifier": text = true; return "nvarchar(36)";
                default: return name;
            }
        }

        /// <summary>SQLite type for CAST(x AS type).</summary>
        static string CastType(List<Tok> t)
        {
            string d = DeclType(t, out bool text);
            // Every text type casts to TEXT with no length, so CAST('abcdef' AS varchar(3)) keeps
            // all six characters here, while SQL Server cuts the value to 'abc'.
            if (text) return "TEXT";
            if (d == "float" || d.StartsWith("decimal")) return "REAL";
            if (d == "datetime") return "TEXT";
            return "INTEGER";
        }

        // ---- expressions ----

        public sealed class Ctx
        {
            public ISchema Schema;
            public Func<string, bool> TextVar = _ => false;
        }

        /// <summary>Rewrites the T-SQL expression syntax the project uses into SQLite's.</summary>
        public static List<Tok> Expr(List<Tok> t, Ctx c)
        {
            t = Functions(StripDbo(t));
            t = Tops(t);
            t = Concat(t, c);
            t = Concat(t, c);
            return Flags(t, c);
        }

        static List<Tok> StripDbo(List<Tok> t)
        {
            var r = new List<Tok>(t.Count);
            for (int i = 0; i < t.Count; i++)
            {
                if (t[i].IsName && string.Equals(t[i].S, "dbo", StringComparison.OrdinalIgnoreCase) && i + 1 < t.Count && t[i + 1].Kind == K.Dot) { i++; continue; }
                r.Add(t[i]);
            }
            return r;
        }

        static List<Tok> Functions(List<Tok> t)
        {
            var r = new List<Tok>(t.Count);
            for (int i = 0; i < t.Count; i++)
            {
                var x = t[i];
                if (x.Kind == K.Var && (x.S.Equals("@@IDENTITY", StringComparison.OrdinalIgnoreCase))) { r.Add(new Tok(K.Var, "@__identity")); continue; }
                if (x.Kind != K.Word || i + 1 >= t.Count || t[i + 1].Kind != K.LP) { r.Add(x); continue; }
                string f = x.S.ToUpperInvariant();
                int close;
                switch (f)
                {
                    case "GETDATE": case "SYSDATETIME": case "CURRENT_TIMESTAMP":
                        close = Close(t, i + 1);
                        r.Add(new Tok(K.Raw, Now)); i = close; continue;
                    // @@IDENTITY, SCOPE_IDENTITY and IDENT_CURRENT all become the same variable,
                    // and IDENT_CURRENT's table argument is dropped. In SQL Server,
                    // IDENT_CURRENT('t') gives the last identity of table t from any session, and
                    // SCOPE_IDENTITY gives only the one from the current scope.
                    case "SCOPE_IDENTITY": case "IDENT_CURRENT":
                        close = Close(t, i + 1);
                        r.Add(new Tok(K.Var, "@__identity")); i = close; continue;
                    case "ISNULL": r.Add(new Tok(K.Word, "IFNULL")); continue;
                    // SQL Server's LEN leaves out trailing spaces, but SQLite's length counts
                    // them, so LEN('ab  ') gives 4 here and 2 in SQL Server.
                    case "LEN": r.Add(new Tok(K.Word, "LENGTH")); continue;
                    case "SUBSTRING": r.Add(new Tok(K.Word, "SUBSTR")); continue;
                    case "CAST":
                    case "CONVERT":
                    case "DATEDIFF":
                        {
                            close = Close(t, i + 1);
                            var args = SplitCommas(t, i + 2, close).Select(Functions).ToList();
                            // The datepart argument (args[0]) is never read, so DATEDIFF(HH, a, b)
                            // also gives whole days here, while SQL Server counts the hour
                            // boundaries crossed.
                            if (f == "DATEDIFF")
                            {
                                // The site only asks DATEDIFF(DD, a, b): whole days between the two dates.
                                string a = Render(args[1]), b = Render(args[2]);
                                string e = $"CAST(julianday(date({b})) - julianday(date({a})) AS INTEGER)";
                                r.Add(new Tok(K.Raw, e));
                            }
                            else
                            {
                                List<Tok> val, type;
                                // CONVERT's optional third style argument (args[2]) is ignored, so
                                // CONVERT(varchar, d, 103) gives the stored text as it is rather
                                // than the dd/mm/yyyy form that SQL Server produces for style 103.
                                if (f == "CONVERT") { type = args[0]; val = args[1]; }
                                else
                                {
                                    var all = args[0];
                                    int asAt = -1, d = 0;
                                    for (int j = 0; j < all.Count; j++)
                                    {
                                        if (all[j].Kind == K.LP) d++; else if (all[j].Kind == K.RP) d--;
                                        else if (d == 0 && all[j].Is("AS")) asAt = j;
                                    }
                                    if (asAt < 0) throw new SqlError(102, "Incorrect syntax near 'CAST'.");
                                    val = all.Take(asAt).ToList(); type = all.Skip(asAt + 1).ToList();
                                }
                                r.Add(new Tok(K.Word, "CAST")); r.Add(new Tok(K.LP, "("));
                                r.AddRange(val);
                                r.Add(new Tok(K.Word, "AS")); r.Add(new Tok(K.Word, CastType(type)));
                                r.Add(new Tok(K.RP, ")"));
                            }
                            i = close;
                            continue;
                        }
                }
                r.Add(x);
            }
            return r;
        }

        /// <summary>SELECT TOP (n) ... becomes SELECT ... LIMIT n at the end of that SELECT.</summary>
        static List<Tok> Tops(List<Tok> t)
        {
            while (true)
            {
                int at = -1;
                for (int i = 1; i < t.Count; i++)
                    if (t[i].Is("TOP") && (t[i - 1].Is("SELECT") || t[i - 1].Is("DISTINCT") || t[i - 1].Is("ALL"))) { at = i; break; }
                if (at < 0) return t;
                List<Tok> n;
                int after;
                if (t[at + 1].Kind == K.LP) { int c = Close(t, at + 1); n = t.GetRange(at + 2, c - at - 2); after = c + 1; }
                else { n = new List<Tok> { t[at + 1] }; after = at + 2; }
                int end = after, d = 0;
                for (; end < t.Count; end++)
                {
                    if (t[end].Kind == K.LP) d++;
                    else if (t[end].Kind == K.RP && --d < 0) break;
                    else if (t[end].Kind == K.Semi && d == 0) break;
                }
                var r = new List<Tok>();
                r.AddRange(t.GetRange(0, at));
                r.AddRange(t.GetRange(after, end - after));
                r.Add(new Tok(K.Word, "LIMIT")); r.Add(new Tok(K.Word, "CAST")); r.Add(new Tok(K.LP, "("));
                r.AddRange(n);
                r.Add(new Tok(K.Word, "AS")); r.Add(new Tok(K.Word, "INTEGER")); r.Add(new Tok(K.RP, ")"));
                r.AddRange(t.GetRange(end, t.Count - end));
                t = r;
            }
        }

        static readonly HashSet<string> TextFunctions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        { "IFNULL", "COALESCE", "LTRIM", "RTRIM", "TRIM", "UPPER", "LOWER", "SUBSTR", "REPLACE", "NULLIF" };

        /// <summary>String '+' becomes '||' where an operand is text (a literal, a text column, a text variable).</summary>
        static List<Tok> Concat(List<Tok> t, Ctx c)
        {
            var r = new List<Tok>(t);
            var marked = new List<int>();
            for (int i = 1; i < r.Count - 1; i++)
                if (r[i].IsOp("+") && (Texty(r, OperandStart(r, i - 1), i - 1, c) || Texty(r, i + 1, OperandEnd(r, i + 1), c)))
                    marked.Add(i);
            foreach (int m in marked)
            {
                r[m] = new Tok(K.Op, "||");
                for (int j = OperandEnd(r, m + 1) + 1; j < r.Count - 1 && r[j].IsOp("+"); j = OperandEnd(r, j + 1) + 1) r[j] = new Tok(K.Op, "||");
                for (int j = OperandStart(r, m - 1) - 1; j > 0 && r[j].IsOp("+"); j = OperandStart(r, j - 1) - 1) r[j] = new Tok(K.Op, "||");
            }
            return r;
        }

        static int OperandStart(List<Tok> t, int end)
        {
            int i = end;
            if (t[i].Kind == K.RP)
            {
                i = Open(t, i);
                if (i > 0 && t[i - 1].Kind == K.Word && !IsKeyword(t[i - 1])) i--;
                return i;
            }
            while (i >= 2 && t[i - 1].Kind == K.Dot && t[i - 2].IsName) i -= 2;
            return i;
        }

        static int OperandEnd(List<Tok> t, int start)
        {
            int i = start;
            if (i >= t.Count) return t.Count - 1;
            if (t[i].Kind == K.LP) return Close(t, i);
            if (t[i].Kind == K.Word && i + 1 < t.Count && t[i + 1].Kind == K.LP) return Close(t, i + 1);
            while (i + 2 < t.Count && t[i + 1].Kind == K.Dot && t[i + 2].IsName) i += 2;
            return i;
        }

        static bool Texty(List<Tok> t, int s, int e, Ctx c)
        {
            if (s > e || s < 0 || e >= t.Count) return false;
            if (s == e)
            {
                var x = t[s];
                return x.Kind == K.Str || (x.IsName && c.Schema.IsTextColumn(x.S)) || (x.Kind == K.Var && c.TextVar(x.S));
            }
            if (t[e].Kind != K.RP) return t[e].IsName && c.Schema.IsTextColumn(t[e].S);
            if (t[s].Is("CAST")) return t[e - 1].Is("TEXT");
            bool call = t[s].Kind == K.Word && t[s + 1].Kind == K.LP;
            if (call && !TextFunctions.Contains(t[s].S)) return false;
            for (int i = s; i <= e; i++)
                if (t[i].Kind == K.Str || t[i].IsOp("||") || (t[i].IsName && c.Schema.IsTextColumn(t[i].S) && (i + 1 > e || t[i + 1].Kind != K.LP))) return true;
            return false;
        }

        /// <summary>'True'/'False' (and date text) compared with or set into a bit (datetime) column are converted as SQL Server does.</summary>
        static List<Tok> Flags(List<Tok> t, Ctx c)
        {
            var r = new List<Tok>(t.Count);
            for (int i = 0; i < t.Count; i++)
            {
                r.Add(t[i]);
                if (i + 2 < t.Count && t[i].IsName && t[i + 1].Kind == K.Op && (t[i + 1].S == "=" || t[i + 1].S == "<>" || t[i + 1].S == "!=")
                    && (t[i + 2].Kind == K.Var || t[i + 2].Kind == K.Str))
                {
                    string kind = c.Schema.ColumnKind(t[i].S);
                    if (kind == null) continue;
                    r.Add(t[i + 1]);
                    r.Add(new Tok(K.Word, "ss_conv")); r.Add(new Tok(K.LP, "("));
                    r.Add(t[i + 2]); r.Add(new Tok(K.Comma, ",")); r.Add(new Tok(K.Str, kind));
                    r.Add(new Tok(K.RP, ")"));
                    i += 2;
                }
            }
            return r;
        }

        // ---- statements ----

        /// <summary>INSERT/UPDATE/DELETE/SELECT in SQLite's words. Returns the target table of an INSERT in <paramref name="insertInto"/>.</summary>
        public static List<Tok> Dml(List<Tok> t, Ctx c, out TableMeta insertInto)
        {
            insertInto = null;
            t = Expr(t, c);
            if (t[0].Is("DELETE") && t.Count > 1 && !t[1].Is("FROM"))
                t.Insert(1, new Tok(K.Word, "FROM"));
            else if (t[0].Is("UPDATE") && t.Count > 1)
            {
                var table = c.Schema.Table(t[1].S);
                for (int i = 3; i + 2 < t.Count; i++)
                    if (t[i + 2].Is("DEFAULT") && t[i + 1].IsOp("=") && t[i].IsName && table != null)
                        t[i + 2] = DefaultOf(table, t[i].S);
            }
            else if (t[0].Is("INSERT"))
            {
                int i = 1;
                if (!t[i].Is("INTO")) t.Insert(i, new Tok(K.Word, "INTO"));
                i++;
                var table = c.Schema.Table(t[i].S);
                insertInto = table;
                if (table == null) return t;
                List<string> cols;
                int next = i + 1;
                if (next < t.Count && t[next].Kind == K.LP)
                {
                    int close = Close(t, next);
                    cols = SplitCommas(t, next + 1, close).Select(p => p[^1].S).ToList();
                    next = close + 1;
                }
                else
                {
                    cols = table.Columns.Where(x => !x.Identity).Select(x => x.Name).ToList();
                    var list = new List<Tok> { new Tok(K.LP, "(") };
                    foreach (var col in cols) { if (list.Count > 1) list.Add(new Tok(K.Comma, ",")); list.Add(new Tok(K.Name, col)); }
                    list.Add(new Tok(K.RP, ")"));
                    t.InsertRange(next, list);
                    next += list.Count;
                }
                if (next < t.Count && t[next].Is("VALUES"))
                {
                    for (int j = next + 1; j < t.Count; j++)
                    {
                        if (t[j].Kind != K.LP) continue;
                        int close = Close(t, j), n = 0, d = 0;
                        for (int k = j + 1; k < close; k++)
                        {
                            if (t[k].Kind == K.LP) d++; else if (t[k].Kind == K.RP) d--;
                            else if (t[k].Kind == K.Comma && d == 0) n++;
                            else if (d == 0 && t[k].Is("DEFAULT") && n < cols.Count) t[k] = DefaultOf(table, cols[n]);
                        }
                        j = close;
                    }
                }
            }
            return t;
        }

        static Tok DefaultOf(TableMeta table, string col)
        {
            var m = table.Column(col);
            return new Tok(K.Raw, m?.Default == null ? "NULL" : "(" + m.Default + ")");
        }

        /// <summary>CREATE TABLE in SQLite's words; also gives the declared columns.</summary>
        public static string CreateTable(List<Tok> t, Ctx c, out string name)
        {
            int at = 2;
            name = t[at].S;
            if (t[at + 1].Kind == K.Dot) { at += 2; name = t[at].S; }
            int open = at + 1, close = Close(t, open);
            var items = SplitCommas(t, open + 1, close);
            string identity = null;
            foreach (var item in items)
                if (item.Count > 1 && item[0].IsName && !IsTableConstraint(item[0]) && item.Any(x => x.Is("IDENTITY"))) identity = item[0].S;
            var outItems = new List<string>();
            foreach (var item in items)
            {
                if (item.Count == 0) continue;
                var o = new List<Tok>();
                if (IsTableConstraint(item[0]))
                {
                    var body = item.Where(x => !x.Is("CLUSTERED") && !x.Is("NONCLUSTERED") && !x.Is("ASC")).ToList();
                    int pk = body.FindIndex(x => x.Is("PRIMARY"));
                    if (pk >= 0 && identity != null)
                    {
                        int lp = body.FindIndex(pk, x => x.Kind == K.LP);
                        var keyCols = SplitCommas(body, lp + 1, Close(body, lp));
                        if (keyCols.Count == 1 && string.Equals(keyCols[0][0].S, identity, StringComparison.OrdinalIgnoreCase)) continue;
                    }
                    outItems.Add(Render(Expr(body, c)));
                    continue;
                }
                // column: name type [constraints]
                int ti = 1, te = 2;
                if (te < item.Count && item[te].Kind == K.LP) te = Close(item, te) + 1;
                string decl = DeclType(item.GetRange(ti, te - ti), out bool text);
                bool isId = string.Equals(item[0].S, identity, StringComparison.OrdinalIgnoreCase);
                o.Add(new Tok(K.Name, item[0].S));
                // The identity column always becomes INTEGER PRIMARY KEY AUTOINCREMENT, and the
                // loop below skips the IDENTITY(seed, increment) arguments. So IDENTITY(100,5)
                // numbers rows 1, 2, 3 here rather than 100, 105, 110 as in SQL Server, and the
                // column becomes the primary key even when the T-SQL declared a different key or
                // none.
                o.Add(new Tok(K.Raw, isId ? "INTEGER PRIMARY KEY AUTOINCREMENT" : decl));
                Tok pendingName = null;
                for (int i = te; i < item.Count; i++)
                {
                    var x = item[i];
                    if (x.Is("IDENTITY")) { if (i + 1 < item.Count && item[i + 1].Kind == K.LP) i = Close(item, i + 1); continue; }
                    if (x.Is("CONSTRAINT")) { pendingName = item[++i]; continue; }
                    if (x.Is("CLUSTERED") || x.Is("NONCLUSTERED") || x.Is("ASC")) continue;
                    if (x.Is("PRIMARY") && isId) { i++; pendingName = null; continue; }
                    if (pendingName != null) { o.Add(new Tok(K.Word, "CONSTRAINT")); o.Add(pendingName); pendingName = null; }
                    if (x.Is("DEFAULT"))
                    {
                        int e = i + 1;
                        if (item[e].Kind == K.LP) e = Close(item, e);
                        else if (item[e].IsOp("-")) e++;
                        o.Add(x); o.Add(new Tok(K.LP, "("));
                        o.AddRange(Expr(item.GetRange(i + 1, e - i), c));
                        o.Add(new Tok(K.RP, ")"));
                        i = e;
                        continue;
                    }
                    if (x.Is("FOREIGN")) { i++; continue; }
                    o.Add(x);
                }
                if (text) o.Add(new Tok(K.Raw, "COLLATE NOCASE"));
                outItems.Add(Render(Expr(o, c)));
            }
            return "CREATE TABLE \"" + name + "\" (\n  " + string.Join(",\n  ", outItems) + "\n)";
        }

        static bool IsTableConstraint(Tok t) => t.Is("CONSTRAINT") || t.Is("PRIMARY") || t.Is("UNIQUE") || t.Is("FOREIGN") || t.Is("CHECK");
    }
}
