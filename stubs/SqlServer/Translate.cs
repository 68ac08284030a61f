// Stand-in for Microsoft SQL Server for this project's tests and local runs (TDS on 127.0.0.1 over SQLite).
// This file: T-SQL -> SQLite translation (tokenizer-based, string literals are left alone) and the schema script loader.
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn;

enum T { Ws, Comment, Str, Ident, Quoted, Num, Var, Op }

sealed class Tok
{
    public T Type; public string Text;
    public Tok(T type, string text) { Type = type; Text = text; }
    public bool Is(string word) => (Type == T.Ident || Type == T.Quoted) && Name.Equals(word, StringComparison.OrdinalIgnoreCase);
    public bool IsOp(string op) => Type == T.Op && Text == op;
    /// <summary>Identifier without [brackets] / "quotes".</summary>
    public string Name => Type == T.Quoted ? Text[1..^1] : Text;
    public override string ToString() => Text;
}

enum StmtKind { Select, Insert, Update, Delete, Skip, Begin, Commit, Rollback, Exec, Ddl, Other }

sealed class Stmt
{
    public StmtKind Kind; public string Sql, OriginalText;
    public List<List<Tok>> SelectItems;   // top-level select list (T-SQL tokens), for typing expression columns
    public string ProcName; public List<(string Name, List<Tok> Value)> ExecArgs;
}

static class Translate
{
    public static List<Tok> Tokenize(string s)
    {
        var r = new List<Tok>(); int i = 0, n = s.Length;
        while (i < n)
        {
            char c = s[i]; int st = i;
            if (char.IsWhiteSpace(c)) { while (i < n && char.IsWhiteSpace(s[i])) i++; r.Add(new(T.Ws, s[st..i])); }
            else if (c == '-' && i + 1 < n && s[i + 1] == '-') { while (i < n && s[i] != '\n') i++; r.Add(new(T.Comment, s[st..i])); }
            else if (c == '/' && i + 1 < n && s[i + 1] == '*')
            {
                int e = s.IndexOf("*/", i + 2, StringComparison.Ordinal); i = e < 0 ? n : e + 2; r.Add(new(T.Comment, s[st..i]));
            }
            else if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\''))
            {
                if (c != '\'') i++;
                i++;
                while (i < n) { if (s[i] == '\'') { if (i + 1 < n && s[i + 1] == '\'') i += 2; else break; } else i++; }
                i = Math.Min(i + 1, n);
                string text = s[st..i]; if (text[0] != '\'') text = text[1..];
                r.Add(new(T.Str, text));
            }
            else if (c == '[') { int e = s.IndexOf(']', i); i = e < 0 ? n : e + 1; r.Add(new(T.Quoted, s[st..i])); }
            else if (c == '"') { int e = s.IndexOf('"', i + 1); i = e < 0 ? n : e + 1; r.Add(new(T.Quoted, s[st..i])); }
            else if (c == '0' && i + 1 < n && (s[i + 1] == 'x' || s[i + 1] == 'X'))
            {
                i += 2; while (i < n && Uri.IsHexDigit(s[i])) i++;
                string hex = s[(st + 2)..i]; if (hex.Length % 2 == 1) hex = "0" + hex;
                r.Add(new(T.Num, "X'" + hex + "'"));
            }
            else if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(s[i + 1])))
            {
                while (i < n && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                if (i < n && (s[i] == 'e' || s[i] == 'E') && i + 1 < n && (char.IsDigit(s[i + 1]) || ((s[i + 1] == '-' || s[i + 1] == '+') && i + 2 < n && char.IsDigit(s[i + 2]))))
                { i += 2; while (i < n && char.IsDigit(s[i])) i++; }
                r.Add(new(T.Num, s[st..i]));
            }
            else if (c == '@' || c == '#' || char.IsLetter(c) || c == '_' || c > 127)
            {
                i++; while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '@' || s[i] == '#' || s[i] == '$' || (s[i] > 127 && !char.IsWhiteSpace(s[i])))) i++;
                r.Add(new(c == '@' ? T.Var : T.Ident, s[st..i]));
            }
            else
            {
                i++;
                if (i < n && ((c == '<' && (s[i] == '>' || s[i] == '=')) || (c == '>' && s[i] == '=') || (c == '!' && (s[i] == '=' || s[i] == '<' || s[i] == '>')) || (c == '|' && s[i] == '|'))) i++;
                r.Add(new(T.Op, s[st..i]));
            }
        }
        return r;
    }

    static readonly HashSet<string> StartWords = new(StringComparer.OrdinalIgnoreCase)
    { "SELECT", "INSERT", "UPDATE", "DELETE", "SET", "DECLARE", "EXEC", "EXECUTE", "BEGIN", "COMMIT", "ROLLBACK", "IF", "RETURN", "CREATE", "DROP", "ALTER", "PRINT", "WITH", "TRUNCATE", "END" };

    /// <summary>Splits a batch into statements: at ';' and where a new statement keyword starts at nesting depth 0.</summary>
    public static List<List<Tok>> Split(List<Tok> toks)
    {
        var res = new List<List<Tok>>(); var cur = new List<Tok>(); int depth = 0, cases = 0;
        Tok first = null, second = null, prev = null; bool seenValues = false, seenSelectInInsert = false;
        void Flush() { if (cur.Any(t => t.Type != T.Ws && t.Type != T.Comment)) res.Add(cur); cur = new(); first = null; second = null; prev = null; seenValues = false; seenSelectInInsert = false; cases = 0; }
        foreach (var t in toks)
        {
            if (t.IsOp(";") && depth == 0) { Flush(); continue; }
            if (t.Is("CASE")) cases++;
            bool caseEnd = t.Is("END") && cases > 0;
            if (caseEnd) cases--;
            if (depth == 0 && !caseEnd && t.Type == T.Ident && StartWords.Contains(t.Text) && first != null)
            {
                bool split = true;
                string f = first.Text.ToUpperInvariant(), w = t.Text.ToUpperInvariant();
                if (f == "CREATE" || f == "ALTER") split = second != null && (second.Is("TABLE") || second.Is("INDEX") || second.Is("UNIQUE")) && (w == "CREATE" || w == "INSERT" || w == "SET" || w == "ALTER");
                else if (w == "SELECT")
                {
                    if (prev != null && (prev.Is("UNION") || prev.Is("ALL") || prev.Is("EXCEPT") || prev.Is("INTERSECT"))) split = false;
                    else if (f == "INSERT" && !seenValues && !seenSelectInInsert) { split = false; seenSelectInInsert = true; }
                    else if (f == "WITH") split = false;
                }
                else if (w == "SET" && f == "UPDATE") split = false;
                else if (w == "WITH" && f != "SET") split = false;
                if (split) Flush();
            }
            if (t.IsOp("(")) depth++;
            if (t.IsOp(")")) depth = Math.Max(0, depth - 1);
            if (depth == 0 && t.Is("VALUES")) seenValues = true;
            cur.Add(t);
            if (t.Type != T.Ws && t.Type != T.Comment) { if (first != null && second == null) second = t; first ??= t; prev = t; }
        }
        Flush();
        return res;
    }

    static List<Tok> Code(List<Tok> s) => s.Where(t => t.Type != T.Ws && t.Type != T.Comment).ToList();

    public static List<Stmt> Batch(string sql)
    {
        var list = new List<Stmt>();
        foreach (var toks in Split(Tokenize(sql))) list.Add(Statement(toks));
        return list;
    }

    public static Stmt Statement(List<Tok> toks)
    {
        var code = Code(toks);
        var st = new Stmt { Kind = StmtKind.Other, OriginalText = string.Concat(toks.Select(t => t.Text)) };
        string f = code[0].Text.ToUpperInvariant(), second = code.Count > 1 ? code[1].Text.ToUpperInvariant() : "";
        switch (f)
        {
            case "SELECT": case "WITH": st.Kind = StmtKind.Select; break;
            case "INSERT": st.Kind = StmtKind.Insert; break;
            case "UPDATE": st.Kind = StmtKind.Update; break;
            case "DELETE": st.Kind = StmtKind.Delete; break;
            // These statements get Kind Skip and no translated SQL, so SET options such as
            // NOCOUNT, DECLARE and PRINT are not carried into SQLite, whereas SQL Server executes
            // them.
            case "SET": case "PRINT": case "USE": case "DECLARE": case "GO": case "RETURN": st.Kind = StmtKind.Skip; return st;
            case "BEGIN":
                if (second.StartsWith("TRAN")) { st.Kind = StmtKind.Begin; return st; }
                st.Kind = StmtKind.Skip; return st; // BEGIN/END blocks of procedure bodies
            case "END": st.Kind = StmtKind.Skip; return st;
            case "COMMIT": st.Kind = StmtKind.Commit; return st;
            case "ROLLBACK": st.Kind = StmtKind.Rollback; return st;
            case "EXEC": case "EXECUTE": return ParseExec(code);
            case "TRUNCATE": // TRUNCATE TABLE x -> DELETE FROM x
                // TRUNCATE becomes DELETE, which leaves a SQLite AUTOINCREMENT counter where it
                // was, whereas SQL Server's TRUNCATE TABLE resets the identity seed.
                toks = Tokenize("DELETE FROM " + string.Concat(code.Skip(2).Select(t => t.Text + " "))); st.Kind = StmtKind.Delete; break;
            case "CREATE": case "DROP": case "ALTER": st.Kind = StmtKind.Ddl; break;
        }
        if (st.Kind == StmtKind.Select) st.SelectItems = SelectItems(code);
        st.Sql = Rewrite(toks);
        return st;
    }

    static Stmt ParseExec(List<Tok> code)
    {
        var st = new Stmt { Kind = StmtKind.Exec, ExecArgs = new() };
        int i = 1;
        if (i + 1 < code.Count && code[i].Type == T.Var && code[i + 1].IsOp("=")) i += 2; // EXEC @ret = proc
        var name = new StringBuilder();
        while (i < code.Count && (code[i].Type == T.Ident || code[i].Type == T.Quoted || code[i].IsOp(".")))
        {
            if (code[i].IsOp(".")) name.Clear(); else name.Append(code[i].Name);
            i++;
        }
        st.ProcName = name.ToString();
        var arg = new List<Tok>(); string an = null; int depth = 0;
        for (; i <= code.Count; i++)
        {
            if (i == code.Count || (code[i].IsOp(",") && depth == 0))
            {
                if (arg.Count > 0) st.ExecArgs.Add((an, arg));
                arg = new(); an = null; continue;
            }
            var t = code[i];
            if (arg.Count == 0 && an == null && t.Type == T.Var && i + 1 < code.Count && code[i + 1].IsOp("=")) { an = t.Text; i++; continue; }
            if (t.IsOp("(")) depth++; if (t.IsOp(")")) depth--;
            if (t.Is("OUTPUT") || t.Is("OUT")) continue;
            arg.Add(t);
        }
        return st;
    }

    /// <summary>The top-level select list items of a SELECT statement.</summary>
    static List<List<Tok>> SelectItems(List<Tok> code)
    {
        int i = code.FindIndex(t => t.Is("SELECT"));
        if (i < 0) return null;
        i++;
        while (i < code.Count && (code[i].Is("DISTINCT") || code[i].Is("ALL"))) i++;
        if (i < code.Count && code[i].Is("TOP"))
        {
            i++;
            if (i < code.Count && code[i].IsOp("(")) { while (i < code.Count && !code[i].IsOp(")")) i++; }
            i++;
            if (i < code.Count && code[i].Is("PERCENT")) i++;
        }
        var items = new List<List<Tok>>(); var cur = new List<Tok>(); int depth = 0;
        for (; i < code.Count; i++)
        {
            var t = code[i];
            if (depth == 0 && (t.Is("FROM") || t.Is("WHERE") || t.Is("UNION") || t.Is("ORDER") || t.Is("GROUP") || t.Is("INTO"))) break;
            if (t.IsOp("(")) depth++; if (t.IsOp(")")) depth--;
            if (depth == 0 && t.IsOp(",")) { items.Add(cur); cur = new(); continue; }
            cur.Add(t);
        }
        if (cur.Count > 0) items.Add(cur);
        return items;
    }

    static string SqliteType(List<Tok> type)
    {
        string n = type.Count > 0 ? type[0].Name.ToLowerInvariant() : "";
        return n switch
        {
            "int" or "bigint" or "smallint" or "tinyint" or "bit" => "INTEGER",
            "decimal" or "numeric" or "money" or "smallmoney" or "float" or "real" => "REAL",
            "varbinary" or "binary" or "image" => "BLOB",
            _ => "TEXT"
        };
    }

    static int Match(List<Tok> t, int open)
    {
        int d = 0;
        for (int i = open; i < t.Count; i++)
        {
            if (t[i].IsOp("(")) d++;
            else if (t[i].IsOp(")") && --d == 0) return i;
        }
        return t.Count - 1;
    }
    static int Next(List<Tok> t, int i) { i++; while (i < t.Count && (t[i].Type == T.Ws || t[i].Type == T.Comment)) i++; return i; }

    /// <summary>Rewrites one T-SQL statement into SQLite SQL.</summary>
    public static string Rewrite(List<Tok> input)
    {
        var t = input.Where(x => x.Type != T.Comment).Select(x => new Tok(x.Type, x.Text)).ToList();
        var limits = new List<(int At, string N)>(); // insert " LIMIT n" before token index At
        for (int i = 0; i < t.Count; i++)
        {
            var k = t[i];
            if (k.Type == T.Ws) continue;
            int nx = Next(t, i);
            bool call = nx < t.Count && t[nx].IsOp("(");
            // dbo. prefix
            if ((k.Is("dbo")) && nx < t.Count && t[nx].IsOp(".") && (i == 0 || !t[i - 1].IsOp(".")))
            { for (int j = i; j <= nx; j++) t[j].Text = ""; continue; }
            // @@IDENTITY and SCOPE_IDENTITY() both map to last_insert_rowid(), so the scope
            // difference SQL Server makes between them is lost here.
            if (k.Type == T.Var && k.Text.Equals("@@IDENTITY", StringComparison.OrdinalIgnoreCase)) { k.Text = "last_insert_rowid()"; continue; }
            // changes() counts only rows changed by the last INSERT, UPDATE or DELETE, whereas SQL
            // Server's @@ROWCOUNT also counts rows that a SELECT returned.
            if (k.Type == T.Var && k.Text.Equals("@@ROWCOUNT", StringComparison.OrdinalIgnoreCase)) { k.Text = "changes()"; continue; }
            if (k.Type != T.Ident) continue;
            string w = k.Text.ToUpperInvariant();
            if (w == "TOP")
            {
                // TOP (n) [PERCENT] / TOP n
                int j = nx; string num; int end;
                if (j < t.Count && t[j].IsOp("(")) { end = Match(t, j); num = string.Concat(t.GetRange(j + 1, end - j - 1).Select(x => x.Text)).Trim(); }
                else { end = j; num = j < t.Count ? t[j].Text : "0"; }
                int pj = Next(t, end);
                bool percent = pj < t.Count && t[pj].Is("PERCENT");
                for (int q = i; q <= (percent ? pj : end); q++) t[q].Text = "";
                k.Text = " ";
                // TOP n PERCENT is removed with no LIMIT in its place, so every row comes back
                // instead of the requested share.
                if (!percent)
                {
                    // the LIMIT goes where this SELECT ends: the closing paren of its enclosing level, or the end
                    int d = 0, at = t.Count;
                    for (int q = pj; q < t.Count; q++)
                    {
                        if (t[q].IsOp("(")) d++;
                        else if (t[q].IsOp(")")) { if (d == 0) { at = q; break; } d--; }
                        else if (d == 0 && (t[q].Is("UNION") || t[q].Is("EXCEPT") || t[q].Is("INTERSECT"))) { at = q; break; }
                    }
                    limits.Add((at, num));
                }
                continue;
            }
            if (call)
            {
                switch (w)
                {
                    case "ISNULL": k.Text = "IFNULL"; break;
                    case "SCOPE_IDENTITY": k.Text = "last_insert_rowid"; break;
                    case "LEFT": k.Text = "T_LEFT"; break;
                    case "RIGHT": k.Text = "T_RIGHT"; break;
                    case "SUBSTRING": k.Text = "substr"; break;
                    case "GETDATE": case "SYSDATETIME": k.Text = "GETDATE"; break;
                    case "CAST":
                        {
                            int close = Match(t, nx), d = 0;
                            for (int j = nx; j < close; j++)
                            {
                                if (t[j].IsOp("(")) d++; else if (t[j].IsOp(")")) d--;
                                else if (d == 1 && t[j].Is("AS"))
                                {
                                    // Target types collapse to INTEGER, REAL, BLOB or TEXT, and
                                    // lengths and scales are dropped: a CAST to varchar(n) does
                                    // not truncate and a decimal becomes floating point, unlike
                                    // SQL Server.
                                    var ty = SqliteType(Code(t.GetRange(j + 1, close - j - 1))); // before the type's tokens are blanked
                                    for (int q = j + 1; q < close; q++) t[q].Text = "";
                                    t[j + 1].Text = " " + ty;
                                    break;
                                }
                            }
                            break;
                        }
                    case "CONVERT":
                        {
                            int close = Match(t, nx), d = 0, comma = -1, comma2 = -1;
                            for (int j = nx; j < close; j++)
                            {
                                if (t[j].IsOp("(")) d++; else if (t[j].IsOp(")")) d--;
                                else if (d == 1 && t[j].IsOp(",")) { if (comma < 0) comma = j; else if (comma2 < 0) comma2 = j; }
                            }
                            if (comma < 0) break;
                            var ty = SqliteType(Code(t.GetRange(nx + 1, comma - nx - 1))); // before the type's tokens are blanked
                            for (int q = nx + 1; q <= comma; q++) t[q].Text = "";
                            // The CONVERT style argument is discarded, so the style-specific date
                            // and number formats that SQL Server would produce are not applied.
                            if (comma2 > 0) for (int q = comma2; q < close; q++) t[q].Text = "";
                            k.Text = "CAST"; t[close].Text = " AS " + ty + ")";
                            break;
                        }
                }
                continue;
            }
        }
        // table hints: WITH (NOLOCK) etc. are dropped
        for (int i = 0; i < t.Count; i++)
            if (t[i].Is("WITH"))
            {
                int nx = Next(t, i);
                if (nx < t.Count && t[nx].IsOp("("))
                {
                    int close = Match(t, nx);
                    // Locking hints are dropped and have no effect here.
                    if (Code(t.GetRange(nx, close - nx + 1)).Any(x => x.Is("NOLOCK") || x.Is("ROWLOCK") || x.Is("UPDLOCK") || x.Is("READPAST") || x.Is("HOLDLOCK")))
                        for (int q = i; q <= close; q++) t[q].Text = "";
                }
            }
        var sb = new StringBuilder();
        for (int i = 0; i <= t.Count; i++)
        {
            foreach (var l in limits.Where(l => l.At == i)) sb.Append(" LIMIT ").Append(l.N).Append(' ');
            if (i < t.Count) sb.Append(t[i].Text);
        }
        return sb.ToString().Trim();
    }

    // ---------------- schema script ----------------

    public sealed record Proc(string Name, List<(string Name, string Type, string Default)> Params, string Body);

    /// <summary>Translates a CREATE TABLE statement. Returns SQLite DDL (+ triggers) and the column types.</summary>
    public static (List<string> Ddl, string Table, List<(string Col, string Type)> Cols) CreateTable(List<Tok> toks)
    {
        var code = Code(toks);
        int open = code.FindIndex(t => t.IsOp("("));
        var nameToks = code.GetRange(2, open - 2).Where(t => !t.IsOp(".") && !t.Is("dbo")).ToList();
        string table = nameToks.Last().Name;
        int close = Match(code, open);
        var defs = new List<List<Tok>>(); var cur = new List<Tok>(); int d = 0;
        for (int i = open + 1; i < close; i++)
        {
            if (code[i].IsOp("(")) d++; if (code[i].IsOp(")")) d--;
            if (d == 0 && code[i].IsOp(",")) { defs.Add(cur); cur = new(); } else cur.Add(code[i]);
        }
        if (cur.Count > 0) defs.Add(cur);
        var cols = new List<(string, string)>(); var outDefs = new List<string>(); var tsCols = new List<string>();
        string identity = null; var tablePk = new List<string>();
        // find table-level primary key
        foreach (var def in defs)
        {
            int pk = def.FindIndex(t => t.Is("PRIMARY"));
            if (pk >= 0 && (def[0].Is("CONSTRAINT") || def[0].Is("PRIMARY")))
            {
                int o = def.FindIndex(pk, t => t.IsOp("("));
                if (o > 0) tablePk = def.Skip(o + 1).TakeWhile(t => !t.IsOp(")")).Where(t => t.Type == T.Ident || t.Type == T.Quoted).Where(t => !t.Is("ASC") && !t.Is("DESC")).Select(t => t.Name).ToList();
            }
        }
        foreach (var def in defs)
        {
            if (def.Count == 0) continue;
            // FOREIGN KEY and CHECK table constraints and INDEX definitions are dropped, so SQLite
            // does not enforce them as SQL Server would.
            if (def[0].Is("CONSTRAINT") || def[0].Is("PRIMARY") || def[0].Is("UNIQUE") || def[0].Is("FOREIGN") || def[0].Is("CHECK") || def[0].Is("INDEX"))
            {
                if (def.Any(t => t.Is("PRIMARY")) && !(tablePk.Count == 1 && identity != null && tablePk[0].Equals(identity, StringComparison.OrdinalIgnoreCase)))
                {
                    if (tablePk.Count == 1 && defs.Any(x => x.Count > 1 && x[0].Name.Equals(tablePk[0], StringComparison.OrdinalIgnoreCase) && x.Any(y => y.Is("IDENTITY")))) continue;
                    outDefs.Add("PRIMARY KEY (" + string.Join(", ", tablePk.Select(c => "[" + c + "]")) + ")");
                }
                else if (def.Any(t => t.Is("UNIQUE")) && !def.Any(t => t.Is("PRIMARY")))
                {
                    int o = def.FindIndex(t => t.IsOp("("));
                    if (o > 0) outDefs.Add("UNIQUE (" + string.Join(", ", def.Skip(o + 1).TakeWhile(t => !t.IsOp(")")).Where(t => (t.Type == T.Ident || t.Type == T.Quoted) && !t.Is("ASC") && !t.Is("DESC")).Select(t => "[" + t.Name + "]")) + ")");
                }
                continue;
            }
            string col = def[0].Name; int i = 1;
            if (i < def.Count && def[i].Is("AS")) // computed column
            {
                outDefs.Add($"[{col}] AS ({Rewrite(def.GetRange(i + 1, def.Count - i - 1))}) VIRTUAL");
                cols.Add((col, "")); continue;
            }
            var typeToks = new List<Tok> { def[i++] };
            if (i < def.Count && def[i].IsOp("(")) { int e = Match(def, i); typeToks.AddRange(def.GetRange(i, e - i + 1)); i = e + 1; }
            string tsqlType = string.Concat(typeToks.Select(t => t.Name)).ToLowerInvariant();
            cols.Add((col, tsqlType));
            bool isIdentity = false, notNull = false, isPk = false, unique = false; string dflt = null;
            for (; i < def.Count; i++)
            {
                var t = def[i];
                // The identity seed and increment are skipped, so generated values follow SQLite
                // AUTOINCREMENT rather than the declared seed and step.
                if (t.Is("IDENTITY")) { isIdentity = true; int nx = i + 1; if (nx < def.Count && def[nx].IsOp("(")) i = Match(def, nx); }
                else if (t.Is("NOT")) { if (i + 1 < def.Count && def[i + 1].Is("NULL")) { notNull = true; i++; } }
                else if (t.Is("PRIMARY")) { isPk = true; i++; }
                else if (t.Is("UNIQUE")) unique = true;
                else if (t.Is("DEFAULT"))
                {
                    int nx = i + 1;
                    if (nx < def.Count && def[nx].IsOp("(")) { int e = Match(def, nx); dflt = Default(def.GetRange(nx, e - nx + 1)); i = e; }
                    else if (nx < def.Count) { dflt = Default(new List<Tok> { def[nx] }); i = nx; }
                }
                else if (t.Is("CONSTRAINT") || t.Is("COLLATE")) i++;
                else if (t.Is("REFERENCES") || t.Is("CHECK")) break;
            }
            // An IDENTITY column gets generated values only when it is, or can become, the sole
            // primary key; otherwise it stays an ordinary column with no generated values, unlike
            // SQL Server.
            if (isIdentity && (isPk || (tablePk.Count == 1 && tablePk[0].Equals(col, StringComparison.OrdinalIgnoreCase)) || (tablePk.Count == 0 && identity == null)))
            {
                identity = col;
                outDefs.Add($"[{col}] INTEGER PRIMARY KEY AUTOINCREMENT");
                continue;
            }
            string sqlType = tsqlType switch
            {
                var x when x.StartsWith("timestamp") || x.StartsWith("rowversion") || x.StartsWith("varbinary") || x.StartsWith("binary") || x == "image" => "BLOB",
                var x when x.Contains("(max)") => x.Replace("(max)", ""),
                var x => x
            };
            if (tsqlType == "timestamp" || tsqlType == "rowversion") { tsCols.Add(col); notNull = false; dflt = null; } // filled by triggers
            outDefs.Add($"[{col}] {sqlType}{(notNull ? " NOT NULL" : "")}{(isPk ? " PRIMARY KEY" : "")}{(unique ? " UNIQUE" : "")}{(dflt != null ? " DEFAULT " + dflt : "")}");
        }
        var ddl = new List<string> { $"CREATE TABLE [{table}] (\n    {string.Join(",\n    ", outDefs)}\n)" };
        foreach (var ts in tsCols)
        {
            ddl.Add($"CREATE TRIGGER [__ts_i_{table}_{ts}] AFTER INSERT ON [{table}] BEGIN UPDATE [{table}] SET [{ts}] = ROWVERSION() WHERE rowid = NEW.rowid; END");
            ddl.Add($"CREATE TRIGGER [__ts_u_{table}_{ts}] AFTER UPDATE ON [{table}] WHEN NEW.[{ts}] IS OLD.[{ts}] BEGIN UPDATE [{table}] SET [{ts}] = ROWVERSION() WHERE rowid = NEW.rowid; END");
        }
        return (ddl, table, cols);
    }

    static string Default(List<Tok> expr)
    {
        var code = Code(expr);
        if (code.Any(t => t.Is("getdate") || t.Is("sysdatetime") || t.Is("CURRENT_TIMESTAMP")))
            return "(strftime('%Y-%m-%d %H:%M:%f','now','localtime'))";
        // NEWID() defaults give 32 hex digits without hyphens, not the 36-character form that SQL
        // Server produces for a GUID.
        if (code.Any(t => t.Is("newid"))) return "(upper(hex(randomblob(16))))";
        string s = Rewrite(expr);
        return s.StartsWith("(") ? s : "(" + s + ")";
    }

    /// <summary>CREATE PROC[EDURE] name @p type [= default], ... AS body</summary>
    public static Proc CreateProc(List<Tok> toks)
    {
        int i;
        int NextCode(int j) { j++; while (j < toks.Count && (toks[j].Type == T.Ws || toks[j].Type == T.Comment)) j++; return j; }
        i = NextCode(toks.FindIndex(t => t.Is("PROCEDURE") || t.Is("PROC")));
        string name = toks[i].Name;
        while (NextCode(i) < toks.Count && toks[NextCode(i)].IsOp(".")) { i = NextCode(NextCode(i)); name = toks[i].Name; }
        var ps = new List<(string, string, string)>();
        int asAt = -1, depth = 0;
        var cur = new List<Tok>();
        for (int j = NextCode(i); j < toks.Count; j++)
        {
            var t = toks[j];
            if (t.Type == T.Ws || t.Type == T.Comment) continue;
            if (t.IsOp("(")) depth++; if (t.IsOp(")")) depth--;
            if (depth == 0 && t.Is("AS")) { asAt = j; break; }
            if (depth == 0 && t.IsOp(",")) { AddParam(cur, ps); cur = new(); continue; }
            cur.Add(t);
        }
        AddParam(cur, ps);
        string body = string.Concat(toks.Skip(asAt + 1).Select(t => t.Text)).Trim();
        return new Proc(name, ps, body);
    }
    static void AddParam(List<Tok> p, List<(string, string, string)> ps)
    {
        if (p.Count == 0) return;
        if (p[0].IsOp("(")) p = p.Skip(1).ToList();
        if (p.Count == 0 || p[0].Type != T.Var) return;
        int eq = p.FindIndex(t => t.IsOp("="));
        var type = string.Concat((eq < 0 ? p.Skip(1) : p.Skip(1).Take(eq - 1)).Where(t => !t.Is("OUTPUT") && !t.Is("OUT") && !t.Is("READONLY")).Select(t => t.Name));
        string dflt = eq < 0 ? null : string.Concat(p.Skip(eq + 1).Select(t => t.Text));
        ps.Add((p[0].Text, type, dflt));
    }

    public static IEnumerable<string> ScriptChunks(string script) =>
        Regex.Split(script, @"^\s*GO\s*;?\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase).Where(c => !string.IsNullOrWhiteSpace(c));
}
