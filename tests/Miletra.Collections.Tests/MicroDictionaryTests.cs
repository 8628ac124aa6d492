using Miletra.Collections;

namespace Miletra.Collections.Tests;

public enum Field { A, B, C, D, E, F }

public class MicroDictionaryTests
{
    private static Field[] Keys(int n) => Enumerable.Range(0, n).Select(i => (Field)i).ToArray();

    [Fact]
    public void Lookup_by_key()
    {
        var d = new MicroDictionary<Field, string>([Field.A, Field.B, Field.C, Field.D, Field.E], ["a", "b", "c", "d", "e"]);
        Assert.Equal("e", d[Field.E]); // past the four unrolled slots
        Assert.True(d.TryGetValue(Field.B, out var b));
        Assert.Equal("b", b);
        Assert.False(d.TryGetValue(Field.B, 1, out _)); // one value per key: only index 0
        Assert.False(d.TryGetValue(Field.F, out _));
        Assert.Throws<KeyNotFoundException>(() => d[Field.F]);
        Assert.Equal([Field.A, Field.B, Field.C, Field.D, Field.E], d.Select(kv => kv.Key));
    }

    [Fact]
    public void Duplicate_key_keeps_both_entries_and_finds_the_first()
    {
        var d = new MicroDictionary<Field, int>([Field.A, Field.A], [1, 2]);
        Assert.Equal(2, d.Count);
        Assert.Equal(1, d[Field.A]);
        Assert.Equal(1, d.GetCount(Field.A));
    }

    [Fact]
    public void Capacity_is_fifty_entries()
    {
        Assert.Equal(50, new MicroDictionary<Field, int>(Keys(50), new int[50]).Count);
        Assert.Throws<InvalidOperationException>(() => new MicroDictionary<Field, int>(Keys(51), new int[51]));
        Assert.Throws<ArgumentException>(() => new MicroDictionary<Field, int>([Field.A], []));
    }

    [Fact]
    public void Cached_result_is_computed_once_per_key_null_included_and_a_failing_factory_is_retried()
    {
        var d = new MicroDictionary<Field, string>([Field.A, Field.B, Field.C], ["a", "b", "c"]);
        var calls = 0;
        Assert.Equal("A", d.GetOrAddCached(Field.A, 0, (_, v) => { calls++; return v.ToUpperInvariant(); }));
        Assert.Equal("A", d.GetOrAddCached(Field.A, 0, (_, v) => { calls++; return "other"; }));
        Assert.Null(d.GetOrAddCached(Field.B, 0, (_, _) => { calls++; return (string)null; }));
        Assert.Null(d.GetOrAddCached(Field.B, 0, (_, _) => { calls++; return "other"; }));
        Assert.Equal(2, calls);
        Assert.Throws<IOException>(() => d.GetOrAddCached<int, string>(Field.C, 0, (_, _) => throw new IOException()));
        Assert.Equal("c!", d.GetOrAddCached(Field.C, 0, (_, v) => v + "!"));
        Assert.Null(d.GetOrAddCached(Field.F, 0, (_, v) => v));
    }
}

public class MultiDictionaryTests
{
    [Fact]
    public void Values_are_grouped_by_key_in_input_order()
    {
        var d = new MultiDictionary<Field, string>([Field.A, Field.B, Field.A], ["x", "y", "z"]);
        Assert.Equal(2, d.Count);
        Assert.Equal(["x", "z"], d.GetValues(Field.A));
        Assert.Equal(2, d.GetCount(Field.A));
        Assert.Equal("x", d[Field.A]);
        Assert.True(d.TryGetValue(Field.A, 1, out var second));
        Assert.Equal("z", second);
        Assert.False(d.TryGetValue(Field.A, 2, out _));
        Assert.Equal(["x", "y"], d.Values);
        Assert.Empty(d.GetValues(Field.C));
        Assert.Equal(0, d.GetCount(Field.C));
    }

    [Fact]
    public void Capacity_counts_distinct_keys()
    {
        var many = new MultiDictionary<Field, int>(Enumerable.Repeat(Field.A, 60).ToArray(), new int[60]);
        Assert.Equal(60, many.GetCount(Field.A));
        var distinct = Enumerable.Range(0, 51).Select(i => (Field)i).ToArray();
        Assert.Throws<InvalidOperationException>(() => new MultiDictionary<Field, int>(distinct, new int[51]));
    }

    [Fact]
    public void Cached_array_is_built_once_per_key()
    {
        var d = new MultiDictionary<Field, string>([Field.A, Field.A], ["x", "y"]);
        var calls = 0;
        var first = d.GetOrAddCachedArray(Field.A, 0, (_, v) => { calls++; return v.ToUpperInvariant(); });
        Assert.Equal(["X", "Y"], first);
        Assert.Same(first, d.GetOrAddCachedArray(Field.A, 0, (_, v) => { calls++; return v; }));
        Assert.Equal("Y", d.GetOrAddCached(Field.A, 1, 0, (_, v) => v));
        Assert.Null(d.GetOrAddCached(Field.A, 2, 0, (_, v) => v));
        Assert.Equal(2, calls);
    }
}
