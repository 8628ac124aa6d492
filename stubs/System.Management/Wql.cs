// Stand-in for WMI's WQL: SELECT * | a, b FROM Class [WHERE condition], the condition with =, <>, !=, <, >, <=, >=, LIKE
// (% _ [..]), IS [NOT] NULL, AND, OR, NOT and parentheses, on strings (case-insensitive, as WMI compares), numbers,
// TRUE/FALSE and another property of the instance.
// A reference (an object path such as Win32_GroupUser's GroupComponent) is compared as WMI does, as the path: without its
// \\HOST\namespace: prefix and whatever quotes its key values have.
using System.Globalization;
using System.Text.RegularExpressions;

namespace System.Management;

internal sealed class Wql
{
    public string ClassName;
    public List<string> Columns;
    private Func<IDictionary<string, object>, bool> condition = _ => true;

    public bool Matches(IDictionary<string, object> instance) => condition(instance);

    public static Wql Parse(string text)
    {
        var m = Regex.Match(text ?? "", @"^\s*SELECT\s+(?<cols>.+?)\s+FROM\s+(?<cls>\w+)(\s+WHERE\s+(?<where>.+))?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        if (!m.Success) throw new ManagementException(ManagementStatus.InvalidQuery, "Invalid query ");
        var query = new Wql { ClassName = m.Groups["cls"].Value };
        var cols = m.Groups["cols"].Value.Trim();
        if (cols != "*") query.Columns = cols.Split(',').Select(c => c.Trim()).ToList();
        if (m.Groups["where"].Success)
        {
            var parser = new Parser(Tokens(m.Groups["where"].Value));
            query.condition = parser.Or();
            if (parser.Position != parser.Items.Count) throw new ManagementException(ManagementStatus.InvalidQuery, "Invalid query ");
        }
        return query;
    }

    private static List<string> Tokens(string text) =>
        Regex.Matches(text, @"'(?:[^'\\]|\\.)*'|""(?:[^""\\]|\\.)*""|<>|!=|<=|>=|[=<>()]|[^\s=<>()!']+").Select(t => t.Value).ToList();

    private sealed class Parser(List<string> items)
    {
        public readonly List<string> Items = items;
        public int Position;
        private string Peek => Position < Items.Count ? Items[Position] : null;
        private bool Take(string word) { if (string.Equals(Peek, word, StringComparison.OrdinalIgnoreCase)) { Position++; return true; } return false; }
        private string Next() => Position < Items.Count ? Items[Position++] : throw new ManagementException(ManagementStatus.InvalidQuery, "Invalid query ");

        public Func<IDictionary<string, object>, bool> Or()
        {
            var left = And();
            while (Take("OR")) { var l = left; var r = And(); left = i => l(i) || r(i); }
            return left;
        }
        private Func<IDictionary<string, object>, bool> And()
        {
            var left = Not();
            while (Take("AND")) { var l = left; var r = Not(); left = i => l(i) && r(i); }
            return left;
        }
        private Func<IDictionary<string, object>, bool> Not()
        {
            if (Take("NOT")) { var inner = Not(); return i => !inner(i); }
            if (Take("(")) { var inner = Or(); if (!Take(")")) throw new ManagementException(ManagementStatus.InvalidQuery, "Invalid query "); return inner; }
            var property = Next();
            if (Take("IS"))
            {
                var negate = Take("NOT");
                if (!Take("NULL")) throw new ManagementException(ManagementStatus.InvalidQuery, "Invalid query ");
                return i => (Get(i, property) == null) != negate;
            }
            var op = Next().ToUpperInvariant();
            var token = Next();
            // a name on the right compares with that property of the instance (Msvm_ComputerSystem's "elementname <> name")
            Func<IDictionary<string, object>, object> right = Regex.IsMatch(token, @"^(?!(TRUE|FALSE|NULL)$)[A-Za-z_]\w*$", RegexOptions.IgnoreCase)
                ? i => Get(i, token) : Literal(token) is var literal ? _ => literal : null;
            return op switch
            {
                "=" => i => Compare(Get(i, property), right(i)) == 0,
                "<>" or "!=" => i => Get(i, property) != null && Compare(Get(i, property), right(i)) != 0,
                "<" => i => Get(i, property) != null && Compare(Get(i, property), right(i)) < 0,
                ">" => i => Get(i, property) != null && Compare(Get(i, property), right(i)) > 0,
                "<=" => i => Get(i, property) != null && Compare(Get(i, property), right(i)) <= 0,
                ">=" => i => Get(i, property) != null && Compare(Get(i, property), right(i)) >= 0,
                "LIKE" => Like(property, (string)right(null)),
                _ => throw new ManagementException(ManagementStatus.InvalidQuery, "Invalid query ")
            };
        }

        private static Func<IDictionary<string, object>, bool> Like(string property, string pattern)
        {
            var regex = new Regex("^" + Regex.Replace(pattern, @"\[[^\]]*\]|%|_|[^\[%_]+", t => t.Value switch
            {
                "%" => ".*", "_" => ".", _ when t.Value.StartsWith('[') => t.Value, _ => Regex.Escape(t.Value)
            }) + "$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            return i => Get(i, property) is { } v && regex.IsMatch(Convert.ToString(v, CultureInfo.InvariantCulture));
        }

        private static object Get(IDictionary<string, object> instance, string property) => instance.TryGetValue(property, out var v) ? v : null;

        private static object Literal(string token)
        {
            if (token.Length >= 2 && (token[0] == '\'' || token[0] == '"')) return Regex.Replace(token[1..^1], @"\\(.)", "$1");
            if (token.Equals("TRUE", StringComparison.OrdinalIgnoreCase)) return true;
            if (token.Equals("FALSE", StringComparison.OrdinalIgnoreCase)) return false;
            if (token.Equals("NULL", StringComparison.OrdinalIgnoreCase)) return null;
            return double.Parse(token, CultureInfo.InvariantCulture);
        }

        private static string ObjectPath(string text) =>
            Regex.Match(text, @"^(\\\\[^\\]+\\[^:]+:)?(?<path>\w+\.\w+=.*)$") is { Success: true } m ? m.Groups["path"].Value.Replace('"', '\'') : text;

        private static int Compare(object value, object literal)
        {
            if (value == null || literal == null) return value == literal ? 0 : 1;
            if (literal is string s) return string.Compare(ObjectPath(Convert.ToString(value, CultureInfo.InvariantCulture)), ObjectPath(s), StringComparison.OrdinalIgnoreCase);
            if (literal is bool b) return value is bool vb ? vb.CompareTo(b) : 1;
            return Convert.ToDouble(value, CultureInfo.InvariantCulture).CompareTo(Convert.ToDouble(literal, CultureInfo.InvariantCulture));
        }
    }
}
