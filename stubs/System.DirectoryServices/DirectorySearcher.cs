// Stand-in for System.DirectoryServices' DirectorySearcher over LDAP (LdapBinding.cs): the search runs on the search root's bind, from
// its DN, with the filter, scope and attributes given (none: all of them); each result carries its ADsPath, as ADSI adds it.
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.DirectoryServices.Protocols;
using System.Linq;

namespace System.DirectoryServices;

public enum SearchScope { Base = 0, OneLevel = 1, Subtree = 2 }

public class DirectorySearcher : IDisposable
{
    public DirectorySearcher() { }

    public DirectorySearcher(DirectoryEntry searchRoot) => SearchRoot = searchRoot;

    public DirectoryEntry SearchRoot { get; set; }
    public string Filter { get; set; } = "(objectClass=*)";
    public SearchScope SearchScope { get; set; } = SearchScope.Subtree;
    public StringCollection PropertiesToLoad { get; } = new();

    /// <summary>Results are never kept between calls here: each Find asks the server.</summary>
    public bool CacheResults { get; set; } = true;

    public SearchResult FindOne() => Find(1).Cast<SearchResult>().FirstOrDefault();

    public SearchResultCollection FindAll() => Find(0);

    private SearchResultCollection Find(int sizeLimit)
    {
        var root = SearchRoot ?? throw new InvalidOperationException("The search has no SearchRoot.");
        var attributes = PropertiesToLoad.Count == 0 ? ["*", "+"] : PropertiesToLoad.Cast<string>().ToArray();
        var entries = LdapBinding.Search(root.Connection, root.Dn, string.IsNullOrWhiteSpace(Filter) ? "(objectClass=*)" : Filter,
            (Protocols.SearchScope)(int)SearchScope, attributes, sizeLimit);
        var schema = LdapSchema.For(root.Server, root.Connection);
        return new SearchResultCollection(entries.Select(e => new SearchResult(AdsPath.Make(root.Server, e.DistinguishedName),
            e.Attributes.Values.Cast<DirectoryAttribute>().Select(a => (a.Name, schema.Values(a))))));
    }

    /// <summary>Nothing to release: the search runs on its root's bind.</summary>
    public void Dispose() { }
}

public class SearchResult
{
    internal SearchResult(string path, IEnumerable<(string Name, object[] Values)> attributes)
    {
        Path = path;
        Properties = new ResultPropertyCollection(attributes.Append(("adspath", [path])));
    }

    public string Path { get; }
    public ResultPropertyCollection Properties { get; }
}

/// <summary>A result's attributes by name (any case; ADSI keys them in lower case).</summary>
public class ResultPropertyCollection
{
    private readonly Dictionary<string, ResultPropertyValueCollection> _values = new(StringComparer.OrdinalIgnoreCase);

    internal ResultPropertyCollection(IEnumerable<(string Name, object[] Values)> attributes)
    {
        foreach (var (name, values) in attributes) _values[name.ToLowerInvariant()] = new ResultPropertyValueCollection(values);
    }

    public bool Contains(string propertyName) => _values.ContainsKey(propertyName);

    /// <summary>An attribute the result does not hold is an empty collection.</summary>
    public ResultPropertyValueCollection this[string name] => _values.TryGetValue(name, out var values) ? values : new ResultPropertyValueCollection([]);
}

public class ResultPropertyValueCollection : IEnumerable
{
    private readonly object[] _values;

    internal ResultPropertyValueCollection(object[] values) => _values = values;

    public int Count => _values.Length;
    public object this[int index] => _values[index];
    public IEnumerator GetEnumerator() => _values.GetEnumerator();
}

public class SearchResultCollection : IEnumerable, IDisposable
{
    private readonly List<SearchResult> _results;

    internal SearchResultCollection(IEnumerable<SearchResult> results) => _results = results.ToList();

    public int Count => _results.Count;
    public SearchResult this[int index] => _results[index];
    public IEnumerator GetEnumerator() => _results.GetEnumerator();
    public void Dispose() { }
}
