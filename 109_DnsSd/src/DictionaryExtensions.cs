/// <summary>
/// Copies each source entry into the target, keeping existing keys unless overwriting is requested,
/// and returns the same target instance.
/// </summary>
internal static class DictionaryExtensions
{
    public static IDictionary<TKey, TValue> MergeInto<TKey, TValue>(this IDictionary<TKey, TValue> target, IDictionary<TKey, TValue> source, bool overWriteExistingValue)
    {
        foreach (var kvp in source)
        {
            if (overWriteExistingValue || !target.ContainsKey(kvp.Key))
            {
                target[kvp.Key] = kvp.Value;
            }
        }

        return target;
    }
}
