/*
 * Rewrites T-SQL as SQLite text. The constructor walks the tree once and records insertions,
 * replacements and skips by token index, and Text applies them over any fragment's token range.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace FreeManPlan.SqlServerStub;

/// <summary>
/// Writes a parsed T-SQL fragment out as SQLite text, token by token, with the few changes
/// SQLite needs: nested joins get parentheses, "dbo." and N'' prefixes go, "@v =" of assigning
/// SELECTs is dropped, and values stored into typed columns go through tsql_conv (SQL Server's
/// implicit conversion).
/// </summary>
class Translator : TSqlFragmentVisitor
{
    readonly IList<TSqlParserToken> toks;
    readonly Engine eng;
    readonly Dictionary<int, string> pre = new(), post = new(), tok = new();
    readonly Dictionary<int, (int end, Func<string> text)> repl = new();

    public Translator(Engine engine, TSqlFragment root)
    {
        eng = engine;
        toks = root.ScriptTokenStream;
        root.Accept(this);
    }

    public string Text(TSqlFragment f) => Emit(f.FirstTokenIndex, f.LastTokenIndex);

    string Emit(int a, int b)
    {
        var sb = new System.Text.StringBuilder();
        for (int i = a; i <= b; i++)
        {
            if (pre.TryGetValue(i, out var p)) sb.Append(p);
            if (repl.TryGetValue(i, out var r))
            {
                sb.Append(r.text());
                i = r.end;
            }
            else if (tok.TryGetValue(i, out var t)) sb.Append(t);
            else
            {
                var k = toks[i];
                sb.Append(k.TokenType switch
                {
                    TSqlTokenType.UnicodeStringLiteral => k.Text.Substring(1),
                    TSqlTokenType.SingleLineComment or TSqlTokenType.MultilineComment => " ",
                    _ => k.Text
                });
            }
            if (post.TryGetValue(i, out var q)) sb.Append(q);
        }
        return sb.ToString();
    }

    void Pre(int i, string s) => pre[i] = pre.GetValueOrDefault(i) + s;
    void Post(int i, string s) => post[i] = s + post.GetValueOrDefault(i);
    void Skip(int a, int b) { if (b >= a) repl[a] = (b, () => ""); }
    void Wrap(ScalarExpression e, string type)
    {
        if (e == null || e is DefaultLiteral || Types.Family(type) == Types.F.Str) return;
        Pre(e.FirstTokenIndex, "tsql_conv(");
        Post(e.LastTokenIndex, $", '{type}')");
    }

    public override void Visit(QualifiedJoin node)
    {
        // SQL Server's "A JOIN B JOIN C ON x ON y" nests the right side; SQLite needs parentheses.
        if (node.SecondTableReference is JoinTableReference s)
        {
            Pre(s.FirstTokenIndex, "(");
            Post(s.LastTokenIndex, ")");
        }
    }

    public override void Visit(SchemaObjectName node)
    {
        if (node.BaseIdentifier == null || node.Count < 2) return;
        bool infoSchema = node.SchemaIdentifier?.Value.Equals("INFORMATION_SCHEMA", StringComparison.OrdinalIgnoreCase) == true;
        // Every qualifier before the table name is dropped, so tables of different schemas or
        // databases share one name here, unlike SQL Server.
        Skip(node.FirstTokenIndex, node.BaseIdentifier.FirstTokenIndex - 1);
        if (infoSchema) tok[node.BaseIdentifier.FirstTokenIndex] = "INFORMATION_SCHEMA_" + node.BaseIdentifier.Value;
    }

    public override void Visit(SelectSetVariable node) => Skip(node.FirstTokenIndex, node.Expression.FirstTokenIndex - 1);

    public override void Visit(InsertSpecification node)
    {
        // Only VALUES rows are wrapped, so INSERT ... SELECT values reach typed columns
        // unconverted, unlike SQL Server, which converts them implicitly.
        if (node.Target is not NamedTableReference t || node.InsertSource is not ValuesInsertSource v) return;
        var cols = eng.Columns(t.SchemaObject.BaseIdentifier.Value);
        var names = node.Columns.Count > 0
            ? node.Columns.Select(c => c.MultiPartIdentifier.Identifiers.Last().Value).ToList()
            : cols.Select(c => c.name).ToList();
        foreach (var row in v.RowValues)
            for (int i = 0; i < row.ColumnValues.Count && i < names.Count; i++)
            {
                var col = cols.FirstOrDefault(c => c.name.Equals(names[i], StringComparison.OrdinalIgnoreCase));
                if (col.name != null) Wrap(row.ColumnValues[i], col.type);
            }
    }

    public override void Visit(UpdateSpecification node)
    {
        if (node.Target is not NamedTableReference t) return;
        var cols = eng.Columns(t.SchemaObject.BaseIdentifier.Value);
        foreach (var a in node.SetClauses.OfType<AssignmentSetClause>())
        {
            if (a.Column == null) continue;
            string name = a.Column.MultiPartIdentifier.Identifiers.Last().Value;
            var col = cols.FirstOrDefault(c => c.name.Equals(name, StringComparison.OrdinalIgnoreCase));
            if (col.name != null) Wrap(a.NewValue, col.type);
        }
    }
}
