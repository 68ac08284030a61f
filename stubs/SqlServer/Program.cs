// Stand-in for Microsoft SQL Server for this project's tests and local runs (TDS on 127.0.0.1 over SQLite).
// Usage: dotnet run --project stubs/SqlServer -- <port> <database-file> <schema.sql>
// This file: listener, database setup (schema script, metadata), one session per TDS connection, statement execution.
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Microsoft.Data.Sqlite;
using SQLitePCL;

namespace SqlServerStandIn;

static class Program
{
    static async Task<int> Main(string[] args)
    {
        if (args.Length < 2)
        {
            Console.Error.WriteLine("usage: SqlServer <port> <database-file> [<schema.sql>]");
            return 2;
        }
        int port = int.Parse(args[0]);
        Db.Init(Path.GetFullPath(args[1]), args.Length > 2 ? args[2] : null);
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine($"SqlServer stand-in listening on 127.0.0.1:{port}");
        while (true)
        {
            var client = await listener.AcceptTcpClientAsync();
            _ = Task.Run(() => new Session(client).Run());
        }
    }
}

/// <summary>The SQLite database file plus the T-SQL column types and stored procedures kept beside it.</summary>
static class Db
{
    static string file;
    static readonly ConcurrentDictionary<string, ColType> Cols = new(StringComparer.OrdinalIgnoreCase);      // "table.column"
    static readonly ConcurrentDictionary<string, List<ColType>> ByName = new(StringComparer.OrdinalIgnoreCase); // "column"
    static readonly ConcurrentDictionary<string, Translate.Proc> Procs = new(StringComparer.OrdinalIgnoreCase);
    static long rowVersion = DateTime.UtcNow.Ticks;

    public static ColType Column(string table, string col) => Cols.TryGetValue(table + "." + col, out var t) ? t : null;
    public static List<ColType> Named(string col) => ByName.TryGetValue(col, out var l) ? l : null;
    public static Translate.Proc Proc(string name) => Procs.TryGetValue(name, out var p) ? p : null;

    public static void Init(string path, string schema)
    {
        file = path;
        bool isNew = !File.Exists(path);
        using var c = Open();
        Session.Exec(c, "PRAGMA journal_mode=WAL");
        if (isNew)
        {
            Session.Exec(c, "CREATE TABLE IF NOT EXISTS __columns (tbl TEXT, col TEXT, type TEXT, PRIMARY KEY (tbl, col))");
            Session.Exec(c, "CREATE TABLE IF NOT EXISTS __procedures (name TEXT PRIMARY KEY COLLATE NOCASE, source TEXT)");
            if (schema != null)
            {
                var s = new Session(null) { Conn = c };
                int n = 0, errors = 0;
                Session.Exec(c, "BEGIN");
                foreach (var chunk in Translate.ScriptChunks(File.ReadAllText(schema)))
                {
                    n++;
                    var w = new TdsWriter();
                    if (!s.RunBatch(chunk, new(StringComparer.OrdinalIgnoreCase), w, 0xFD, out var err))
                    {
                        errors++;
                        Console.Error.WriteLine($"schema statement {n} failed: {err}\n{chunk.Trim()}\n");
                    }
                }
                Session.Exec(c, "COMMIT");
                Console.Error.WriteLine($"SqlServer stand-in: created {path} from {schema} ({n} batches, {errors} failed)");
            }
        }
        Load(c);
    }

    static void Load(SqliteConnection c)
    {
        using var cmd = c.CreateCommand();
        cmd.CommandText = "SELECT tbl, col, type FROM __columns";
        using (var r = cmd.ExecuteReader()) while (r.Read()) AddColumn(r.GetString(0), r.GetString(1), r.GetString(2));
        cmd.CommandText = "SELECT source FROM __procedures";
        using (var r = cmd.ExecuteReader()) while (r.Read()) { var p = Translate.CreateProc(Translate.Tokenize(r.GetString(0))); Procs[p.Name] = p; }
    }

    static void AddColumn(string table, string col, string type)
    {
        var t = ColType.Parse(type);
        if (t == null) return;
        Cols[table + "." + col] = t;
        ByName.AddOrUpdate(col, _ => new List<ColType> { t }, (_, l) => { lock (l) if (!l.Contains(t)) l.Add(t); return l; });
    }

    public static void SaveTable(SqliteConnection c, string table, List<(string Col, string Type)> cols)
    {
        foreach (var (col, type) in cols)
        {
            Session.Exec(c, "INSERT OR REPLACE INTO __columns (tbl, col, type) VALUES (@t, @c, @y)", ("@t", table), ("@c", col), ("@y", type));
            AddColumn(table, col, type);
        }
    }

    public static void SaveProc(SqliteConnection c, string source)
    {
        var p = Translate.CreateProc(Translate.Tokenize(source));
        Session.Exec(c, "INSERT OR REPLACE INTO __procedures (name, source) VALUES (@n, @s)", ("@n", p.Name), ("@s", source));
        Procs[p.Name] = p;
    }

    public static SqliteConnection Open()
    {
        var c = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file, Pooling = false }.ToString());
        c.Open();
        // A write blocked by another connection waits at most ten seconds here and then fails with
        // a SQLite busy error, unlike SQL Server, which by default waits for a lock without limit.
        raw.sqlite3_busy_timeout(c.Handle, 10000);
        c.CreateFunction("GETDATE", () => TdsReader.Fmt(DateTime.Now), isDeterministic: false);
        c.CreateFunction("ROWVERSION", () =>
        {
            var b = BitConverter.GetBytes(Interlocked.Increment(ref rowVersion)); Array.Reverse(b); return b;
        }, isDeterministic: false);
        c.CreateFunction("LEN", (string s) => s == null ? (long?)null : s.TrimEnd(' ').Length, isDeterministic: true);
        // A negative length gives an empty string in this stub, unlike SQL Server's LEFT, which
        // raises an invalid length error; T_RIGHT below does the same for RIGHT.
        c.CreateFunction("T_LEFT", (string s, long n) => s == null ? null : s[..(int)Math.Clamp(n, 0, s.Length)], isDeterministic: true);
        c.CreateFunction("T_RIGHT", (string s, long n) => s == null ? null : s[(s.Length - (int)Math.Clamp(n, 0, s.Length))..], isDeterministic: true);
        c.CreateFunction("CHARINDEX", (string a, string b) => a == null || b == null ? (long?)null : b.IndexOf(a, StringComparison.OrdinalIgnoreCase) + 1, isDeterministic: true);
        c.CreateFunction("CHARINDEX", (string a, string b, long start) => a == null || b == null ? (long?)null : b.IndexOf(a, (int)Math.Clamp(start - 1, 0, b.Length), StringComparison.OrdinalIgnoreCase) + 1, isDeterministic: true);
        c.CreateFunction("NEWID", () => Guid.NewGuid().ToString().ToUpperInvariant(), isDeterministic: false);
        // Any value that is not null, a blob or text counts as 8 bytes, so an int value, which
        // SQLite holds as an integer, gives 8 here where SQL Server gives 4.
        c.CreateFunction("DATALENGTH", (object v) => v switch { null => (long?)null, byte[] b => b.Length, string s => s.Length * 2, _ => 8 }, isDeterministic: true);
        return c;
    }
}

/// <summary>A failure whose ERROR token was already written.</summary>
sealed class ReportedError : Exception { }

sealed class SqlError : Exception { public readonly int Number; public SqlError(string m, int number = 0) : base(m) { Number = number; } }

/// <summary>One TDS connection: its own SQLite connection (WAL, busy timeout), its transaction state.</summary>
sealed class Session
{
    readonly TcpClient client;
    Stream ns;
    int packetSize = 4096;
    public SqliteConnection Conn;
    bool inTran;
    byte[] tranDesc = new byte[8];
    static long tranCounter;

    public Session(TcpClient c) { client = c; }

    public void Run()
    {
        try
        {
            client.NoDelay = true;
            ns = client.GetStream();
            Conn = Db.Open();
            while (true)
            {
                var (type, status, data) = ReadMessage();
                if (data == null) break;
                var w = new TdsWriter();
                // On a reset-connection flag only the open transaction is rolled back, while SQL
                // Server also resets the rest of the session, such as SET options and temporary
                // tables.
                if ((status & 0x18) != 0 && type != 0x12 && type != 0x10)
                {
                    EndTran(false, null);
                    w.EnvChangeBin(18, Array.Empty<byte>(), Array.Empty<byte>());
                }
                switch (type)
                {
                    case 0x12: PreLogin(w); break;
                    case 0x10: Login(data, w); break;
                    case 0x01: SqlBatch(data, w); break;
                    case 0x03: Rpc(data, w); break;
                    case 0x0E: TransactionManager(data, w); break;
                    case 0x06: w.Done(0xFD, TdsWriter.DoneAttn, 0, 0); break;
                    // Bulk load (packet type 0x07) also lands here and gets this error, unlike SQL
                    // Server, which accepts it, so a client's bulk copy fails against this stub.
                    default: w.Message(true, 50000, 16, $"TDS packet type 0x{type:X2} is not supported by the SQL Server stand-in"); w.Done(0xFD, TdsWriter.DoneError, 0, 0); break;
                }
                w.Flush(ns, packetSize);
            }
        }
        catch (IOException) { }
        catch (ObjectDisposedException) { }
        catch (Exception e) { Console.Error.WriteLine("session error: " + e); }
        finally
        {
            try { if (inTran) Exec(Conn, "ROLLBACK"); } catch { }
            Conn?.Dispose();
            client.Dispose();
        }
    }

    (int Type, int Status, byte[] Data) ReadMessage()
    {
        var ms = new MemoryStream(); var hdr = new byte[8]; int type = 0, status0 = -1;
        while (true)
        {
            if (!ReadExactly(hdr, 8)) return (0, 0, null);
            int len = hdr[2] << 8 | hdr[3];
            var body = new byte[Math.Max(0, len - 8)];
            if (!ReadExactly(body, body.Length)) return (0, 0, null);
            if (status0 < 0) { status0 = hdr[1]; type = hdr[0]; }
            ms.Write(body);
            if ((hdr[1] & 1) != 0) return (type, status0, ms.ToArray());
        }
    }
    bool ReadExactly(byte[] b, int n)
    {
        for (int off = 0; off < n;) { int r = ns.Read(b, off, n - off); if (r <= 0) return false; off += r; }
        return true;
    }

    static void PreLogin(TdsWriter w)
    {
        // options: VERSION, ENCRYPTION (NOT_SUP), INSTOPT, THREADID, MARS
        byte[][] data = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[] { 0, 0, 0, 0 }, new byte[] { 0 } };
        int off = data.Length * 5 + 1;
        for (int i = 0; i < data.Length; i++) { w.U8(i); w.U8(off >> 8); w.U8(off); w.U8(0); w.U8(data[i].Length); off += data[i].Length; }
        w.U8(0xFF);
        foreach (var d in data) w.Bytes(d);
    }

    void Login(byte[] data, TdsWriter w)
    {
        // Only the packet size and database name are read from the login, and the user name and
        // password are never checked, so any login succeeds, unlike SQL Server, which refuses
        // wrong credentials; whatever database is named, every session uses the same SQLite file.
        var r = new TdsReader(data, 8);
        int size = (int)r.U32();
        packetSize = size == 0 ? 4096 : Math.Clamp(size, 512, 32767);
        int dbOff = data[68] | data[69] << 8, dbLen = data[70] | data[71] << 8;
        string db = dbLen > 0 ? Encoding.Unicode.GetString(data, dbOff, dbLen * 2) : "master";
        w.EnvChange(1, db, "master");
        w.Message(false, 5701, 0, $"Changed database context to '{db}'.");
        w.EnvChangeBin(7, TdsWriter.Collation, Array.Empty<byte>());
        w.EnvChange(2, "us_english", "");
        w.LoginAck();
        w.EnvChange(4, packetSize.ToString(), "4096");
        w.Done(0xFD, 0, 0, 0);
    }

    void SqlBatch(byte[] data, TdsWriter w)
    {
        var r = new TdsReader(data); r.SkipAllHeaders();
        string sql = Encoding.Unicode.GetString(data, r.Pos, data.Length - r.Pos);
        bool ok = RunBatch(sql, new(StringComparer.OrdinalIgnoreCase), w, 0xFD, out _);
        w.Done(0xFD, ok ? 0 : TdsWriter.DoneError, 0, 0);
    }

    /// <summary>
    /// CallProc handles only sp_executesql itself, so the prepare, execute, cursor and unprepare
    /// procedures mapped here end in error 2812 unless a stored procedure of that name was saved,
    /// whereas SQL Server runs them.
    /// </summary>
    static readonly Dictionary<int, string> ProcIds = new() { [1] = "sp_cursor", [10] = "sp_executesql", [11] = "sp_prepare", [12] = "sp_execute", [13] = "sp_prepexec", [15] = "sp_unprepare" };

    void Rpc(byte[] data, TdsWriter w)
    {
        var r = new TdsReader(data); r.SkipAllHeaders();
        while (!r.Eof)
        {
            int nameLen = r.U16();
            string name = nameLen == 0xFFFF ? (ProcIds.TryGetValue(r.U16(), out var pn) ? pn : "sp_unknown") : r.Chars(nameLen);
            r.U16(); // option flags
            var ps = new List<(string Name, object Value)>();
            string err = null;
            while (!r.Eof && r.Peek != 0x80 && r.Peek != 0xFF && r.Peek != 0xFE)
            {
                string pname = r.BVarChar(); r.U8();
                try { ps.Add((pname, r.ParamValue())); }
                catch (NotSupportedException e) { err = e.Message; r.Pos = data.Length; break; }
            }
            if (!r.Eof) r.U8(); // batch separator
            bool more = !r.Eof, ok;
            if (err != null) { w.Message(true, 50000, 16, err); ok = false; }
            else
                try { ok = CallProc(name, ps, w, out _); }
                catch (SqlError e) { w.Message(true, e.Number, 16, e.Message); ok = false; }
            w.ReturnStatus(ok ? 0 : -6);
            w.Done(0xFE, (ok ? 0 : TdsWriter.DoneError) | (more ? TdsWriter.DoneMore : 0), 0, 0);
        }
    }

    bool CallProc(string name, List<(string Name, object Value)> ps, TdsWriter w, out string error)
    {
        name = name.Split('.').Last().Trim('[', ']');
        var args = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
        {
            if (ps.Count == 0) throw new SqlError("Procedure or function 'sp_executesql' expects parameter '@statement', which was not supplied.", 201);
            for (int i = 2; i < ps.Count; i++) args[ps[i].Name.StartsWith('@') ? ps[i].Name : "@" + ps[i].Name] = ps[i].Value;
            return RunBatch(ps[0].Value as string ?? "", args, w, 0xFF, out error);
        }
        var proc = Db.Proc(name);
        if (proc == null) throw new SqlError($"Could not find stored procedure '{name}'.", 2812);
        for (int i = 0; i < proc.Params.Count; i++)
        {
            var (pn, _, dflt) = proc.Params[i];
            int at = ps.FindIndex(p => p.Name.TrimStart('@').Equals(pn.TrimStart('@'), StringComparison.OrdinalIgnoreCase));
            if (at < 0 && i < ps.Count && string.IsNullOrEmpty(ps[i].Name)) at = i;
            args[pn] = at >= 0 ? ps[at].Value : dflt == null ? null : Scalar(Translate.Rewrite(Translate.Tokenize(dflt)));
        }
        return RunBatch(proc.Body, args, w, 0xFF, out error, proc.Name);
    }

    object Scalar(string expr)
    {
        var res = Query("SELECT " + expr, new(StringComparer.OrdinalIgnoreCase), null);
        return res.Rows.Count > 0 ? res.Rows[0][0] : null;
    }

    void TransactionManager(byte[] data, TdsWriter w)
    {
        var r = new TdsReader(data); r.SkipAllHeaders();
        int req = r.U16();
        try
        {
            switch (req)
            {
                case 5: BeginTran(w); break;
                case 7: EndTran(true, w); break;
                case 8:
                    {
                        string sp = r.Eof ? "" : r.BVarChar();
                        if (sp.Length > 0 && inTran) Exec(Conn, $"ROLLBACK TO [{sp}]"); else EndTran(false, w);
                        break;
                    }
                // Outside a transaction a save request is silently accepted here, unlike SQL
                // Server, which refuses SAVE TRANSACTION when no transaction is active.
                case 9: { string sp = r.BVarChar(); if (inTran) Exec(Conn, $"SAVEPOINT [{sp}]"); break; }
                default: break; // distributed transactions (DTC) are not supported; answered as a no-op
            }
            w.Done(0xFD, 0, 0, 0);
        }
        catch (SqlError e) { w.Message(true, 50000, 16, e.Message); w.Done(0xFD, TdsWriter.DoneError, 0, 0); }
    }

    void BeginTran(TdsWriter w)
    {
        // A BEGIN inside an open transaction does nothing, and the first COMMIT then commits all
        // of it, unlike SQL Server, where a nested BEGIN raises @@TRANCOUNT and only the outermost
        // COMMIT commits.
        if (!inTran)
        {
            // BEGIN IMMEDIATE takes SQLite's single database write lock at once, so a second
            // session's BEGIN waits, up to the busy timeout, until the first ends, even where SQL
            // Server's row locks would let both proceed.
            Exec(Conn, "BEGIN IMMEDIATE");
            inTran = true;
            tranDesc = BitConverter.GetBytes(Interlocked.Increment(ref tranCounter));
        }
        w?.EnvChangeBin(8, tranDesc, Array.Empty<byte>());
    }
    void EndTran(bool commit, TdsWriter w)
    {
        if (inTran)
        {
            try { Exec(Conn, commit ? "COMMIT" : "ROLLBACK"); }
            finally { if (Conn.Handle != null && raw.sqlite3_get_autocommit(Conn.Handle) != 0) inTran = false; }
            w?.EnvChangeBin(commit ? 9 : 10, Array.Empty<byte>(), tranDesc);
        }
    }

    // ---------------- statements ----------------

    /// <summary>Runs a T-SQL batch: result sets and a done token (type doneTok, with MORE) per statement. False on the first error.</summary>
    public bool RunBatch(string sql, Dictionary<string, object> args, TdsWriter w, int doneTok, out string error, string proc = "")
    {
        error = null;
        List<Stmt> stmts = null;
        try { stmts = Translate.Batch(sql); }
        catch (Exception e) { error = "could not parse the statement: " + e.Message; }
        if (error != null) { w.Message(true, 102, 15, error, proc); w.Done(doneTok, TdsWriter.DoneError | TdsWriter.DoneMore, 0, 0); return false; }
        foreach (var st in stmts)
        {
            try { RunStatement(st, args, w, doneTok); }
            catch (Exception e)
            {
                if (e is ReportedError) { error = "failed inside the called procedure"; return false; }
                if (e is not (SqlError or SqliteException)) Console.Error.WriteLine($"statement failed: {st.Sql ?? st.OriginalText}\n{e}");
                error = e.Message;
                w.Message(true, e is SqlError { Number: > 0 } se ? se.Number : ErrorNumber(e.Message), 16, e.Message, proc);
                w.Done(doneTok, TdsWriter.DoneError | TdsWriter.DoneMore, 0, 0);
                return false;
            }
        }
        return true;
    }

    /// <summary>The SQL Server error number closest to a SQLite message (2627 duplicate key, 515 NULL, 208/207 names, 102 syntax).</summary>
    static int ErrorNumber(string m) =>
        m.Contains("UNIQUE constraint") ? 2627 : m.Contains("NOT NULL constraint") ? 515 : m.Contains("no such table") ? 208 :
        m.Contains("no such column") ? 207 : m.Contains("syntax error") ? 102 : m.Contains("Must declare") ? 137 : 50000;

    void RunStatement(Stmt st, Dictionary<string, object> args, TdsWriter w, int doneTok)
    {
        const int more = TdsWriter.DoneMore;
        switch (st.Kind)
        {
            case StmtKind.Skip: return;
            case StmtKind.Begin: BeginTran(w); w.Done(doneTok, more, 0xD4, 0); return;
            case StmtKind.Commit: EndTran(true, w); w.Done(doneTok, more, 0xD5, 0); return;
            case StmtKind.Rollback: EndTran(false, w); w.Done(doneTok, more, 0xD6, 0); return;
            case StmtKind.Exec:
                {
                    var ps = new List<(string, object)>();
                    foreach (var (n, v) in st.ExecArgs)
                    {
                        var code = v.Where(t => t.Type != T.Ws && t.Type != T.Comment).ToList();
                        object val = code.Count == 1 && code[0].Type == T.Var
                            ? (args.TryGetValue(code[0].Text, out var x) ? x : throw new SqlError($"Must declare the scalar variable \"{code[0].Text}\"."))
                            : Scalar(Translate.Rewrite(v));
                        ps.Add((n ?? "", val));
                    }
                    if (!CallProc(st.ProcName, ps, w, out _)) throw new ReportedError();
                    w.ReturnStatus(0);
                    w.Done(0xFE, more, 0xE0, 0);
                    return;
                }
            case StmtKind.Ddl:
                {
                    var toks = Translate.Tokenize(st.OriginalText);
                    var code = toks.Where(t => t.Type != T.Ws && t.Type != T.Comment).ToList();
                    // DROP PROCEDURE and every ALTER other than ALTER PROCEDURE are ignored below,
                    // so a dropped procedure stays callable and ALTER TABLE adds or changes no
                    // column, unlike SQL Server.
                    if (code[0].Is("CREATE") && code.Count > 2 && code[1].Is("TABLE"))
                    {
                        var (ddl, table, cols) = Translate.CreateTable(toks);
                        foreach (var d in ddl) Exec(Conn, d);
                        Db.SaveTable(Conn, table, cols);
                    }
                    else if (code.Count > 2 && (code[0].Is("CREATE") || code[0].Is("ALTER")) && (code[1].Is("PROCEDURE") || code[1].Is("PROC")))
                        Db.SaveProc(Conn, st.OriginalText);
                    else if (code[0].Is("CREATE") && code.Any(t => t.Is("INDEX")))
                    {
                        // Only the text up to the first closing parenthesis is kept, so INCLUDE,
                        // WITH options and a filtering WHERE are dropped, and a filtered unique
                        // index is enforced here over every row.
                        var ic = Translate.Tokenize(st.Sql).Where(t => t.Type != T.Ws && t.Type != T.Comment).ToList();
                        int close = ic.FindIndex(t => t.IsOp(")"));
                        var keep = ic.Take(close + 1).Where(t => !t.Is("CLUSTERED") && !t.Is("NONCLUSTERED"));
                        Exec(Conn, string.Join(" ", keep.Select(t => t.Text)));
                    }
                    else if (code[0].Is("ALTER") || code[0].Is("DROP") && code.Count > 1 && code[1].Is("PROCEDURE")) { /* constraints etc.: not needed by SQLite */ }
                    else Exec(Conn, st.Sql);
                    w.Done(doneTok, more, 0xC6, 0);
                    return;
                }
        }
        var res = Query(st.Sql, args, st.SelectItems);
        if (res.Cols.Count > 0)
        {
            w.ColMetadata(res.Cols);
            foreach (var row in res.Rows)
            {
                w.U8(0xD1);
                for (int i = 0; i < row.Length; i++) w.Value(res.Cols[i].T, row[i]);
            }
            w.Done(doneTok, more | TdsWriter.DoneCount, 0xC1, res.Rows.Count);
        }
        else if (st.Kind is StmtKind.Insert or StmtKind.Update or StmtKind.Delete)
            w.Done(doneTok, more | TdsWriter.DoneCount, st.Kind switch { StmtKind.Insert => 0xC3, StmtKind.Delete => 0xC4, _ => 0xC5 }, res.Changes);
        else w.Done(doneTok, more, 0, 0);
    }

    public static void Exec(SqliteConnection c, string sql, params (string, object)[] args)
    {
        var s = new Session(null) { Conn = c };
        s.Query(sql, args.ToDictionary(a => a.Item1, a => a.Item2, StringComparer.OrdinalIgnoreCase), null);
    }

    sealed class Result { public List<(string Name, ColType T)> Cols = new(); public List<object[]> Rows = new(); public long Changes; }

    /// <summary>Runs one SQLite statement (and any that follow it in the text) with named parameters.</summary>
    Result Query(string sql, Dictionary<string, object> args, List<List<Tok>> items)
    {
        var db = Conn.Handle; var res = new Result();
        string rest = sql;
        while (!string.IsNullOrWhiteSpace(rest))
        {
            int rc = raw.sqlite3_prepare_v2(db, rest, out sqlite3_stmt stmt, out string tail);
            if (rc != raw.SQLITE_OK) throw new SqlError(raw.sqlite3_errmsg(db).utf8_to_string());
            if (stmt == null || stmt.IsInvalid) { rest = tail; continue; }
            using (stmt)
            {
                int np = raw.sqlite3_bind_parameter_count(stmt);
                for (int i = 1; i <= np; i++)
                {
                    string pn = raw.sqlite3_bind_parameter_name(stmt, i).utf8_to_string();
                    if (pn == null || !args.TryGetValue(pn, out var v)) throw new SqlError($"Must declare the scalar variable \"{pn}\".");
                    switch (v)
                    {
                        case null: raw.sqlite3_bind_null(stmt, i); break;
                        case long l: raw.sqlite3_bind_int64(stmt, i, l); break;
                        case int n: raw.sqlite3_bind_int64(stmt, i, n); break;
                        case double d: raw.sqlite3_bind_double(stmt, i, d); break;
                        case byte[] b: raw.sqlite3_bind_blob(stmt, i, b); break;
                        default: raw.sqlite3_bind_text(stmt, i, v.ToString()); break;
                    }
                }
                int nc = raw.sqlite3_column_count(stmt);
                var rows = new List<object[]>();
                while ((rc = raw.sqlite3_step(stmt)) == raw.SQLITE_ROW)
                {
                    var row = new object[nc];
                    for (int i = 0; i < nc; i++)
                        row[i] = raw.sqlite3_column_type(stmt, i) switch
                        {
                            raw.SQLITE_INTEGER => raw.sqlite3_column_int64(stmt, i),
                            raw.SQLITE_FLOAT => raw.sqlite3_column_double(stmt, i),
                            raw.SQLITE_TEXT => raw.sqlite3_column_text(stmt, i).utf8_to_string(),
                            raw.SQLITE_BLOB => raw.sqlite3_column_blob(stmt, i).ToArray(),
                            _ => null
                        };
                    rows.Add(row);
                }
                if (rc != raw.SQLITE_DONE) throw new SqlError(raw.sqlite3_errmsg(db).utf8_to_string());
                res.Changes = raw.sqlite3_changes(db);
                if (nc > 0)
                {
                    res.Rows = rows; res.Cols.Clear();
                    if (items != null && (items.Count != nc || items.Any(it => it.Count > 0 && it[^1].IsOp("*")))) items = null;
                    for (int i = 0; i < nc; i++)
                    {
                        string name = raw.sqlite3_column_name(stmt, i).utf8_to_string() ?? "";
                        string tbl = raw.sqlite3_column_table_name(stmt, i).utf8_to_string();
                        string orig = raw.sqlite3_column_origin_name(stmt, i).utf8_to_string();
                        ColType t = null;
                        var item = items?[i];
                        if (tbl != null && orig != null)
                            t = Db.Column(tbl, orig) ?? ColType.Parse(raw.sqlite3_column_decltype(stmt, i).utf8_to_string());
                        else if (item != null && !HasAlias(item)) name = "";
                        t ??= Infer(item, rows, i);
                        // SQLite stores text longer than a declared NVARCHAR length, which SQL
                        // Server would have refused with a truncation error, so such a column is
                        // reported as NVARCHAR(MAX) for the values to fit.
                        if (t.Kind == K.NVarChar && t.Len >= 0 && rows.Any(r => r[i] is string s && s.Length > t.Len || r[i] is byte[])) t = t with { Len = -1 };
                        if (t.Kind == K.VarBinary && t.Len >= 0 && rows.Any(r => r[i] is byte[] b && b.Length > t.Len || r[i] is string)) t = t with { Len = -1 };
                        res.Cols.Add((name, t));
                    }
                }
            }
            rest = tail;
        }
        return res;
    }

    static bool HasAlias(List<Tok> item)
    {
        if (item.Count >= 2 && item[^2].Is("AS")) return true;
        if (item.Count == 1) return item[0].Type is T.Ident or T.Quoted;
        var last = item[^1];
        return (last.Type is T.Ident or T.Quoted or T.Str) && !(item[^2].IsOp(".") || item[^2].Type == T.Op && !item[^2].IsOp(")"));
    }

    static readonly HashSet<string> NotColumns = new(StringComparer.OrdinalIgnoreCase) { "AS", "AND", "OR", "NOT", "NULL", "CASE", "WHEN", "THEN", "ELSE", "END", "IS", "IN", "LIKE", "BETWEEN", "DISTINCT" };

    /// <summary>T-SQL type of an expression column: explicit CAST/CONVERT, COUNT, SCOPE_IDENTITY, the declared types of the columns it uses, its values.</summary>
    static ColType Infer(List<Tok> item, List<object[]> rows, int c)
    {
        bool hasInt = false, hasReal = false, hasText = false, hasBlob = false, fitsInt = true, allDates = true; int maxLen = 0;
        foreach (var r in rows)
            switch (r[c])
            {
                case long l: hasInt = true; if (l < int.MinValue || l > int.MaxValue) fitsInt = false; break;
                case double: hasReal = true; break;
                case string s: hasText = true; maxLen = Math.Max(maxLen, s.Length); if (TdsWriter.ToDateTime(s) == null) allDates = false; break;
                case byte[]: hasBlob = true; break;
            }
        var refs = new List<ColType>();
        if (item != null)
        {
            for (int j = 0; j < item.Count; j++)
            {
                var t = item[j];
                bool call = j + 1 < item.Count && item[j + 1].IsOp("(");
                if ((t.Is("CAST") || t.Is("CONVERT")) && call)
                {
                    int d = 0, k = j + 1, start = -1, end = -1;
                    for (; k < item.Count; k++)
                    {
                        if (item[k].IsOp("(")) { d++; if (t.Is("CONVERT") && d == 1) start = k + 1; }
                        else if (item[k].IsOp(")")) { d--; if (d == 0) { if (end < 0) end = k; break; } }
                        else if (d == 1 && t.Is("CAST") && item[k].Is("AS")) start = k + 1;
                        else if (d == 1 && t.Is("CONVERT") && item[k].IsOp(",") && end < 0) end = k;
                    }
                    if (start > 0 && end > start)
                    {
                        var ct = ColType.Parse(string.Concat(item.GetRange(start, end - start).Select(x => x.Name)));
                        if (ct != null) return ct.Kind == K.Decimal ? ct with { Prec = 38 } : ct.Kind == K.NVarChar && maxLen > ct.Len ? ct with { Len = -1 } : ct;
                    }
                }
                if (t.Is("COUNT") && call) return new(K.Int);
                if ((t.Is("GETDATE") || t.Is("SYSDATETIME")) && call && !hasInt && !hasReal) return new(K.DateTime);
                if (t.Is("SCOPE_IDENTITY") || t.Text.Equals("@@IDENTITY", StringComparison.OrdinalIgnoreCase)) return new(K.Decimal, 0, 38, 0);
                if ((t.Type is T.Ident or T.Quoted) && !call && !NotColumns.Contains(t.Name) && !(j > 0 && item[j - 1].Is("AS")) && Db.Named(t.Name) is { } l) lock (l) refs.AddRange(l);
            }
        }
        if (hasBlob) return new(K.VarBinary, -1);
        if (hasText)
        {
            if (!hasInt && !hasReal && allDates && refs.Any(r => r.Kind == K.DateTime)) return new(K.DateTime);
            return new(K.NVarChar, maxLen > 4000 ? -1 : 4000);
        }
        var num = refs.Where(r => r.IsNumeric).ToList();
        if (hasInt || hasReal)
        {
            var dec = num.Where(r => r.Kind == K.Decimal).ToList();
            if (dec.Count > 0) return new(K.Decimal, 0, 38, dec.Max(r => r.Scale));
            if (hasReal || num.Any(r => r.Kind is K.Float or K.Real)) return new(K.Float);
            if (num.Any(r => r.Kind == K.BigInt) || !fitsInt) return new(K.BigInt);
            if (num.Count > 0 && num.All(r => r.Kind == K.Bit)) return new(K.Bit);
            return new(K.Int);
        }
        return refs.FirstOrDefault() ?? new(K.Int);
    }
}
