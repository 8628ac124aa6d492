// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Utilities.ELinq;

public enum DuplicateCheckResult { Merge, MergeIp, None, EquivalentWindowsBetter, EquivalentOtBetter, EquivalentIoMtBetter, Error, MergedDuplicate }

public static partial class GeneratedExtensions
{
    public static void AddRange<TKey, TValue>(this System.Collections.Generic.IDictionary<TKey, TValue> target, System.Collections.Generic.IDictionary<TKey, TValue> source, bool overwrite)
    {
        foreach (var pair in source)
        {
            if (overwrite) target[pair.Key] = pair.Value;
            else target.TryAdd(pair.Key, pair.Value);
        }
    }
    public static bool IsNullOrEmpty<T>(this System.Collections.Generic.IEnumerable<T> value) => value == null || !value.Any();
    public static bool IsNullOrEmpty(this object value) => value == null || value is System.Collections.IEnumerable items && !items.GetEnumerator().MoveNext();
}

public partial interface IChromeOsManager
{
    dynamic IsValidCredential(PrineMex.Domain.SystemCredential systemCredential);
    void SaveChromeOsDevices(System.Collections.Generic.List<PrineMex.Domain.ChromeOs.ChromeOs> results, System.Action<PrineMex.Domain.Asset, Miletra.EF.Toolkit.IDbContext> logAsset);
    System.Collections.Generic.IEnumerable<PrineMex.Domain.ChromeOs.ChromeOs> ScanTarget(object username, object jsonKey);
}
