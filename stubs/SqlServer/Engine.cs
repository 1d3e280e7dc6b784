/*
 * Runs T-SQL against a SQLite file. Scripts are parsed with ScriptDom, and the Engine carries out
 * control flow, variables, EXEC and schema statements itself. Each data statement, condition or
 * expression is rewritten as SQLite text and run through Run, which binds the scope's variables by
 * their @names. A procedure's source text is kept in sysobjects and parsed again when it is
 * called, with the parsed body cached by that text.
 */
using Microsoft.Data.Sqlite;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using SQLitePCL;

namespace FreeManPlan.SqlServerStub;

/// <summary>A result set: column names, SQL Server type names and the rows as SQLite values.</summary>
class ResultSet
{
    public string[] Names, Types;
    public List<object[]> Rows = new();
}

/// <summary>Where an executed statement's results go (the TDS session, or nowhere for the schema script).</summary>
interface IOutput
{
    void Rows(ResultSet rs);
    void Done(ushort curCmd, long count, bool withCount);
}

class Var
{
    public string Type;
    public object Value;
}

/// <summary>The variables and settings of one batch or procedure call.</summary>
class Scope
{
    public readonly Dictionary<string, Var> Vars = new(StringComparer.OrdinalIgnoreCase);
    public IOutput Out;
    public bool NoCount;
}

/// <summary>A parameter passed to a procedure: by name (with '@') or by position.</summary>
class Arg
{
    public string Name, Type;
    public object Value;
    public bool Output;
}

/// <summary>
/// Runs T-SQL on SQLite: data statements are translated and handed to SQLite; control flow,
/// variables, procedures and schema changes are carried out here. Procedures are kept in
/// sysobjects (column def) and interpreted when called.
/// </summary>
class Engine
{
    public readonly object Lock = new();
    readonly SqliteConnection con;
    readonly sqlite3 db;
    Dictionary<string, long> objectIds = new(StringComparer.OrdinalIgnoreCase);
    readonly Dictionary<string, ProcedureStatementBodyBase> procCache = new();
    readonly Dictionary<string, List<(string name, string type)>> columnCache = new(StringComparer.OrdinalIgnoreCase);
    Exception functionError;
    static readonly bool Trace = Environment.GetEnvironmentVariable("SQLSTUB_TRACE") == "1";

    public Engine(string path)
    {
        con = new SqliteConnection("Data Source=" + path);
        con.Open();
        db = con.Handle;
        Sql("PRAGMA journal_mode=WAL");
        con.CreateFunction("getdate", () => Types.Canon(DateTime.Now), false);
        con.CreateFunction("tsql_conv", (object v, string t) => Guard(() => Types.Conv(v, t)), true);
        con.CreateFunction("object_id", (string n) => objectIds.TryGetValue(ObjName(n), out long id) ? id : (long?)null, false);
        Sql("CREATE TABLE IF NOT EXISTS sysobjects(id INTEGER PRIMARY KEY, name TEXT COLLATE NOCASE UNIQUE, xtype TEXT, type TEXT, def TEXT)");
        Sql("CREATE VIEW IF NOT EXISTS syscolumns AS SELECT o.id AS id, c.name COLLATE NOCASE AS name, c.type AS type " +
            "FROM sysobjects o JOIN pragma_table_info(o.name) c WHERE o.xtype = 'U'");
        Sql("CREATE TABLE IF NOT EXISTS INFORMATION_SCHEMA_KEY_COLUMN_USAGE(CONSTRAINT_NAME TEXT COLLATE NOCASE, " +
            "TABLE_NAME TEXT COLLATE NOCASE, COLUMN_NAME TEXT COLLATE NOCASE, ORDINAL_POSITION int, KIND TEXT)");
        RefreshObjects();
    }

    object Guard(Func<object> f)
    {
        try { return f(); }
        catch (Exception e) { functionError = e; throw; }
    }

    // ---------------------------------------------------------------- entry points

    /// <summary>Runs a script of one or more GO-separated batches (a client batch or the schema file).</summary>
    public void RunScript(string text, Scope sc)
    {
        foreach (var batch in Parse(text).Batches)
            foreach (var st in batch.Statements)
                if (Exec(st, sc) != null) break;
    }

    /// <summary>Calls a stored procedure and returns its return status; output values go back into args.</summary>
    public int CallProc(string name, List<Arg> args, IOutput output)
    {
        name = ObjName(name);
        string def = Query("SELECT def FROM sysobjects WHERE name = @p0 AND xtype = 'P'", name).FirstOrDefault()?[0] as string
            ?? throw new SqlError(2812, $"Could not find stored procedure '{name}'.");
        if (!procCache.TryGetValue(def, out var proc))
            procCache[def] = proc = (ProcedureStatementBodyBase)Parse(def).Batches[0].Statements[0];
        var sc = new Scope { Out = output };
        var bound = new Dictionary<Arg, ProcedureParameter>();
        for (int i = 0; i < proc.Parameters.Count; i++)
        {
            var p = proc.Parameters[i];
            string pname = p.VariableName.Value, type = TypeName(p.DataType);
            var arg = args.FirstOrDefault(a => a.Name != null && a.Name.Equals(pname, StringComparison.OrdinalIgnoreCase))
                ?? (i < args.Count && args[i].Name == null ? args[i] : null);
            object value;
            if (arg != null) { bound[arg] = p; value = arg.Value; }
            else if (p.Value != null) value = Eval(p.Value, sc);
            else throw new SqlError(201, $"Procedure or function '{name}' expects parameter '{pname}', which was not supplied.");
            sc.Vars[pname] = new Var { Type = type, Value = Types.Conv(value, type) };
        }
        var extra = args.FirstOrDefault(a => !bound.ContainsKey(a));
        if (extra != null) throw new SqlError(8145, $"{extra.Name} is not a parameter for procedure {name}.");
        int status = 0;
        foreach (var st in proc.StatementList?.Statements ?? (IList<TSqlStatement>)Array.Empty<TSqlStatement>())
        {
            var r = Exec(st, sc);
            if (r != null) { status = r.Value; break; }
        }
        foreach (var (a, p) in bound)
            if (a.Output)
            {
                a.Value = sc.Vars[p.VariableName.Value].Value;
                a.Type = TypeName(p.DataType);
            }
        return status;
    }

    // ---------------------------------------------------------------- statements

    /// <summary>Executes one statement; returns the status when it was a RETURN.</summary>
    int? Exec(TSqlStatement st, Scope sc)
    {
        switch (st)
        {
            case BeginEndBlockStatement b:
                foreach (var s in b.StatementList.Statements)
                {
                    var r = Exec(s, sc);
                    if (r != null) return r;
                }
                return null;
            case IfStatement i:
                if (Truth(i.Predicate, sc)) return Exec(i.ThenStatement, sc);
                return i.ElseStatement != null ? Exec(i.ElseStatement, sc) : null;
            case DeclareVariableStatement d:
                foreach (var e in d.Declarations)
                {
                    string type = TypeName(e.DataType);
                    sc.Vars[e.VariableName.Value] = new Var { Type = type, Value = e.Value == null ? null : Types.Conv(Eval(e.Value, sc), type) };
                }
                return null;
            case SetVariableStatement s:
                // Compound assignments such as SET @x += 1, which SQL Server accepts, are refused
                // here.
                if (s.AssignmentKind != AssignmentKind.Equals || s.Expression == null)
                    throw new SqlError(50000, "Only SET @variable = expression is supported by the SQL Server stand-in.");
                Assign(sc, s.Variable.Name, Eval(s.Expression, sc));
                return null;
            case ReturnStatement r:
                return r.Expression == null ? 0 : Convert.ToInt32(Types.Conv(Eval(r.Expression, sc), "int"));
            case SelectStatement sel:
                Select(sel, sc);
                return null;
            case InsertStatement or UpdateStatement or DeleteStatement:
                Run(new Translator(this, st).Text(st), sc, out long changes);
                sc.Out.Done(st is InsertStatement ? (ushort)0xC3 : st is DeleteStatement ? (ushort)0xC4 : (ushort)0xC5, changes, !sc.NoCount);
                return null;
            case ExecuteStatement e:
                ExecProc(e, sc);
                return null;
            case CreateTableStatement c:
                CreateTable(c.SchemaObjectName.BaseIdentifier.Value, c.Definition, true, st);
                return null;
            case AlterTableAddTableElementStatement a:
                CreateTable(a.SchemaObjectName.BaseIdentifier.Value, a.Definition, false, st);
                return null;
            case AlterTableDropTableElementStatement a:
                DropElements(a);
                return null;
            case ProcedureStatementBody p:
                StoreProc(p);
                return null;
            case PredicateSetStatement ps:
                if (ps.Options.HasFlag(SetOptions.NoCount)) sc.NoCount = ps.IsOn;
                return null;
            // These statements are accepted and ignored. A BEGIN, COMMIT or ROLLBACK TRANSACTION
            // inside a batch does nothing, PRINT sends no message and USE switches nothing, unlike
            // SQL Server.
            case SetCommandStatement or PrintStatement or UseStatement or TransactionStatement
                or SetTransactionIsolationLevelStatement or SetOnOffStatement:
                return null;
            default:
                throw new SqlError(50000, $"The SQL Server stand-in does not support this statement: {st.GetType().Name}.");
        }
    }

    void Select(SelectStatement sel, Scope sc)
    {
        var tr = new Translator(this, sel);
        var qs = sel.QueryExpression as QuerySpecification;
        var rs = Run(tr.Text(sel), sc, out _);
        if (qs != null && qs.SelectElements.Any(e => e is SelectSetVariable))
        {
            // SELECT @v = ...: every row assigns in turn, so the last row wins; no row assigns nothing.
            var last = rs.Rows.LastOrDefault();
            if (last != null)
                for (int k = 0; k < qs.SelectElements.Count; k++)
                    if (qs.SelectElements[k] is SelectSetVariable sv) Assign(sc, sv.Variable.Name, last[k]);
        }
        else
        {
            if (qs != null && !qs.SelectElements.Any(e => e is SelectStarExpression))
                for (int k = 0; k < qs.SelectElements.Count && k < rs.Names.Length; k++)
                    if (qs.SelectElements[k] is SelectScalarExpression se)
                        rs.Names[k] = se.ColumnName?.Value
                            ?? (se.Expression is ColumnReferenceExpression cr ? cr.MultiPartIdentifier.Identifiers.Last().Value : "");
            sc.Out.Rows(rs);
        }
        sc.Out.Done(0xC1, rs.Rows.Count, !sc.NoCount);
    }

    void ExecProc(ExecuteStatement e, Scope sc)
    {
        var spec = e.ExecuteSpecification;
        if (spec.ExecutableEntity is not ExecutableProcedureReference pr || pr.ProcedureReference.ProcedureReference == null)
            throw new SqlError(50000, "The SQL Server stand-in only runs EXEC of a named procedure.");
        var args = pr.Parameters.Select(p => new Arg { Name = p.Variable?.Name, Value = Eval(p.ParameterValue, sc), Output = p.IsOutput }).ToList();
        int status = CallProc(pr.ProcedureReference.ProcedureReference.Name.BaseIdentifier.Value, args, sc.Out);
        for (int i = 0; i < args.Count; i++)
            if (args[i].Output && pr.Parameters[i].ParameterValue is VariableReference v) Assign(sc, v.Name, args[i].Value);
        if (spec.Variable != null) Assign(sc, spec.Variable.Name, (long)status);
    }

    void Assign(Scope sc, string name, object value)
    {
        if (!sc.Vars.TryGetValue(name, out var v)) throw new SqlError(137, $"Must declare the scalar variable \"{name}\".");
        v.Value = Types.Conv(value, v.Type);
    }

    bool Truth(BooleanExpression p, Scope sc) =>
        Run($"SELECT CASE WHEN {new Translator(this, p).Text(p)} THEN 1 ELSE 0 END", sc, out _).Rows[0][0] is long l && l == 1;

    object Eval(ScalarExpression e, Scope sc) =>
        e is DefaultLiteral ? null : Run("SELECT " + new Translator(this, e).Text(e), sc, out _).Rows[0][0];

    // ---------------------------------------------------------------- schema

    public static string TypeName(DataTypeReference dt)
    {
        string name = dt is SqlDataTypeReference s ? s.SqlDataTypeOption.ToString().ToLowerInvariant() : dt.Name.BaseIdentifier.Value.ToLowerInvariant();
        if (name == "sysname") return "nvarchar(128)";
        var ps = (dt as ParameterizedDataTypeReference)?.Parameters;
        return ps == null || ps.Count == 0 ? name : name + "(" + string.Join(",", ps.Select(p => p.Value ?? "max")) + ")";
    }

    /// <summary>CREATE TABLE, or ALTER TABLE ... ADD (columns and constraints).</summary>
    void CreateTable(string table, TableDefinition def, bool create, TSqlStatement st)
    {
        if (create && objectIds.ContainsKey(table)) throw new SqlError(2714, $"There is already an object named '{table}' in the database.");
        if (!create && !objectIds.ContainsKey(table)) throw new SqlError(4902, $"Cannot find the object \"{table}\" because it does not exist or you do not have permissions.");
        var tr = new Translator(this, st);
        var keys = new List<(string name, string kind, List<string> cols)>();
        string Gen(string kind, string col) => $"{kind}__{table}__{(uint)(table + col + kind).GetHashCode():X8}";
        foreach (var cd in def.ColumnDefinitions)
            foreach (var c in cd.Constraints)
                if (c is UniqueConstraintDefinition u)
                    keys.Add((u.ConstraintIdentifier?.Value ?? Gen(u.IsPrimaryKey ? "PK" : "UQ", cd.ColumnIdentifier.Value), u.IsPrimaryKey ? "PK" : "UQ", new() { cd.ColumnIdentifier.Value }));
        foreach (var c in def.TableConstraints)
            if (c is UniqueConstraintDefinition u)
                keys.Add((u.ConstraintIdentifier?.Value ?? Gen(u.IsPrimaryKey ? "PK" : "UQ", ""), u.IsPrimaryKey ? "PK" : "UQ",
                    u.Columns.Select(x => x.Column.MultiPartIdentifier.Identifiers.Last().Value).ToList()));
        var pkCols = keys.Where(k => k.kind == "PK").SelectMany(k => k.cols).ToHashSet(StringComparer.OrdinalIgnoreCase);

        var cols = new List<string>();
        foreach (var cd in def.ColumnDefinitions)
        {
            string name = cd.ColumnIdentifier.Value, type = TypeName(cd.DataType);
            bool notNull = pkCols.Contains(name) || cd.Constraints.OfType<NullableConstraintDefinition>().Any(n => !n.Nullable);
            string sql = $"[{name}] {type}";
            // SQLite's NOCASE folds only ASCII letters, so for example 'Å' and 'å' compare unequal
            // here, whereas a case-insensitive SQL Server collation treats them as equal.
            if (Types.Family(type) == Types.F.Str) sql += " COLLATE NOCASE";
            if (notNull) sql += " NOT NULL";
            if (cd.DefaultConstraint != null) sql += $" DEFAULT (tsql_conv({tr.Text(cd.DefaultConstraint.Expression)}, '{type}'))";
            cols.Add(sql);
        }
        if (create)
        {
            Sql($"CREATE TABLE [{table}] ({string.Join(", ", cols)})");
            Sql("INSERT INTO sysobjects(name, xtype, type) VALUES (@p0, 'U', 'U')", table);
        }
        else
            foreach (var c in cols)
                Sql($"ALTER TABLE [{table}] ADD COLUMN {c}");
        foreach (var k in keys)
        {
            // Only PRIMARY KEY and UNIQUE constraints become unique indexes. FOREIGN KEY and CHECK
            // constraints are dropped without a word, while SQL Server enforces them.
            Sql($"CREATE UNIQUE INDEX [{k.name}] ON [{table}] ({string.Join(", ", k.cols.Select(c => "[" + c + "]"))})");
            for (int i = 0; i < k.cols.Count; i++)
                Sql("INSERT INTO INFORMATION_SCHEMA_KEY_COLUMN_USAGE VALUES (@p0, @p1, @p2, @p3, @p4)", k.name, table, k.cols[i], (long)(i + 1), k.kind);
        }
        RefreshObjects();
    }

    void DropElements(AlterTableDropTableElementStatement a)
    {
        string table = a.SchemaObjectName.BaseIdentifier.Value;
        foreach (var e in a.AlterTableDropTableElements)
        {
            string name = e.Name.Value;
            var kind = Query("SELECT KIND FROM INFORMATION_SCHEMA_KEY_COLUMN_USAGE WHERE CONSTRAINT_NAME = @p0 AND TABLE_NAME = @p1", name, table).FirstOrDefault()?[0] as string;
            // ALTER TABLE ... DROP COLUMN, which SQL Server supports, is refused here. Only named
            // key constraints recorded by CreateTable can be dropped.
            if (kind == null || e.TableElementType == TableElementType.Column) throw new SqlError(3728, $"'{name}' is not a constraint.");
            Sql($"DROP INDEX [{name}]");
            Sql("DELETE FROM INFORMATION_SCHEMA_KEY_COLUMN_USAGE WHERE CONSTRAINT_NAME = @p0", name);
        }
    }

    void StoreProc(ProcedureStatementBody p)
    {
        string name = p.ProcedureReference.Name.BaseIdentifier.Value;
        string text = string.Concat(Enumerable.Range(p.FirstTokenIndex, p.LastTokenIndex - p.FirstTokenIndex + 1).Select(i => p.ScriptTokenStream[i].Text));
        bool exists = objectIds.ContainsKey(name);
        if (p is CreateProcedureStatement && exists) throw new SqlError(2714, $"There is already an object named '{name}' in the database.");
        if (p is AlterProcedureStatement && !exists) throw new SqlError(208, $"Invalid object name '{name}'.");
        if (exists) Sql("UPDATE sysobjects SET def = @p1 WHERE name = @p0", name, text);
        else Sql("INSERT INTO sysobjects(name, xtype, type, def) VALUES (@p0, 'P', 'P', @p1)", name, text);
        RefreshObjects();
    }

    public List<(string name, string type)> Columns(string table)
    {
        if (!columnCache.TryGetValue(table, out var cols))
            columnCache[table] = cols = Query("SELECT name, type FROM pragma_table_info(@p0)", table).Select(r => ((string)r[0], (string)r[1])).ToList();
        return cols;
    }

    void RefreshObjects()
    {
        objectIds = Query("SELECT name, id FROM sysobjects").ToDictionary(r => (string)r[0], r => (long)r[1], StringComparer.OrdinalIgnoreCase);
        columnCache.Clear();
    }

    /// <summary>"[dbo].[X]" or "dbo.X" to "X".</summary>
    static string ObjName(string n)
    {
        if (n == null) return "";
        n = n.Replace("[", "").Replace("]", "");
        return n.Substring(n.LastIndexOf('.') + 1);
    }

    static TSqlScript Parse(string text)
    {
        var script = new TSql160Parser(true).Parse(new StringReader(text), out IList<ParseError> errors) as TSqlScript;
        if (errors.Count > 0) throw new SqlError(102, errors[0].Message);
        return script;
    }

    // ---------------------------------------------------------------- SQLite

    /// <summary>Begins, commits or rolls back a transaction on the SQLite connection.</summary>
    public void Transaction(string verb) => Sql(verb);

    int Sql(string sql, params object[] ps)
    {
        Query(sql, ps, out long changes);
        return (int)changes;
    }

    List<object[]> Query(string sql, params object[] ps) => Query(sql, ps, out _);

    List<object[]> Query(string sql, object[] ps, out long changes)
    {
        var sc = new Scope();
        for (int i = 0; i < ps.Length; i++) sc.Vars["@p" + i] = new Var { Value = ps[i] };
        return Run(sql, sc, out changes).Rows;
    }

    /// <summary>Runs one SQLite statement with the scope's variables bound to its @parameters.</summary>
    ResultSet Run(string sql, Scope sc, out long changes)
    {
        if (Trace) Console.Error.WriteLine("sqlite> " + sql);
        functionError = null;
        int rc = raw.sqlite3_prepare_v2(db, sql, out sqlite3_stmt stmt, out _);
        if (rc != raw.SQLITE_OK) throw Fail(sql);
        using (stmt)
        {
            for (int i = 1; i <= raw.sqlite3_bind_parameter_count(stmt); i++)
            {
                string name = raw.sqlite3_bind_parameter_name(stmt, i).utf8_to_string();
                if (!sc.Vars.TryGetValue(name, out var var)) throw new SqlError(137, $"Must declare the scalar variable \"{name}\".");
                switch (var.Value)
                {
                    case null: raw.sqlite3_bind_null(stmt, i); break;
                    case long l: raw.sqlite3_bind_int64(stmt, i, l); break;
                    case double d: raw.sqlite3_bind_double(stmt, i, d); break;
                    default: raw.sqlite3_bind_text(stmt, i, Convert.ToString(var.Value, System.Globalization.CultureInfo.InvariantCulture)); break;
                }
            }
            int n = raw.sqlite3_column_count(stmt);
            var rs = new ResultSet { Names = new string[n], Types = new string[n] };
            for (int c = 0; c < n; c++)
            {
                rs.Names[c] = raw.sqlite3_column_name(stmt, c).utf8_to_string();
                rs.Types[c] = raw.sqlite3_column_decltype(stmt, c).utf8_to_string();
            }
            while ((rc = raw.sqlite3_step(stmt)) == raw.SQLITE_ROW)
            {
                var row = new object[n];
                for (int c = 0; c < n; c++)
                    row[c] = raw.sqlite3_column_type(stmt, c) switch
                    {
                        raw.SQLITE_INTEGER => raw.sqlite3_column_int64(stmt, c),
                        raw.SQLITE_FLOAT => raw.sqlite3_column_double(stmt, c),
                        raw.SQLITE_TEXT => raw.sqlite3_column_text(stmt, c).utf8_to_string(),
                        _ => null
                    };
                rs.Rows.Add(row);
            }
            if (rc != raw.SQLITE_DONE) throw Fail(sql);
            for (int c = 0; c < n; c++)
                rs.Types[c] ??= Types.Infer(rs.Rows.Select(r => r[c]));
            changes = raw.sqlite3_changes(db);
            return rs;
        }
    }

    /// <summary>The SQLite error as the SQL Server error the program would see.</summary>
    Exception Fail(string sql)
    {
        if (functionError != null) return functionError;
        string m = raw.sqlite3_errmsg(db).utf8_to_string();
        string Arg(string prefix) => m.Substring(prefix.Length).Trim();
        string Last(string s) => s.Substring(s.LastIndexOf('.') + 1);
        if (m.StartsWith("no such table:")) return new SqlError(208, $"Invalid object name '{Arg("no such table:")}'.");
        if (m.StartsWith("no such column:")) return new SqlError(207, $"Invalid column name '{Last(Arg("no such column:"))}'.");
        if (m.StartsWith("duplicate column name:")) return new SqlError(2705, $"Column names in each table must be unique. Column name '{Arg("duplicate column name:")}' is specified more than once.");
        if (m.StartsWith("ambiguous column name:")) return new SqlError(209, $"Ambiguous column name '{Last(Arg("ambiguous column name:"))}'.");
        if (m.Contains("has no column named")) return new SqlError(207, $"Invalid column name '{m.Substring(m.LastIndexOf(' ') + 1)}'.");
        if (m.StartsWith("UNIQUE constraint failed:"))
        {
            string t = Arg("UNIQUE constraint failed:").Split('.')[0];
            // Every unique failure is worded as a PRIMARY KEY violation and leaves out the
            // constraint name. SQL Server names the constraint and says UNIQUE KEY for a unique
            // constraint.
            return new SqlError(2627, $"Violation of PRIMARY KEY constraint. Cannot insert duplicate key in object 'dbo.{t}'.");
        }
        if (m.StartsWith("NOT NULL constraint failed:"))
        {
            var tc = Arg("NOT NULL constraint failed:").Split('.');
            // The database name in this message is always FreeManPlan, whereas SQL Server gives
            // the name of the current database.
            return new SqlError(515, $"Cannot insert the value NULL into column '{tc[^1]}', table 'FreeManPlan.dbo.{tc[0]}'; column does not allow nulls.");
        }
        return new SqlError(50000, m + " (SQLite, running: " + sql + ")");
    }
}
