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
    public static bool IsNullOrEmpty(this System.Collections.Generic.List<System.DirectoryServices.Protocols.SearchResultEntry> value) => throw new NotImplementedException();
    public static bool IsNullOrEmpty(this System.Collections.Generic.List<string> value) => throw new NotImplementedException();
    public static bool IsNullOrEmpty(this object value) => throw new NotImplementedException();
    public static bool IsNullOrEmpty(this System.Collections.Generic.IList<string> value) => throw new NotImplementedException();
    public static bool IsNullOrEmpty(this System.Collections.Generic.IEnumerable<char> value) => throw new NotImplementedException();
    public static bool IsNullOrEmpty(this System.Collections.Generic.IEnumerable<string> value) => throw new NotImplementedException();
    public static bool IsNullOrEmpty(this System.Collections.Generic.List<int> value) => throw new NotImplementedException();
    public static bool IsNullOrEmpty(this System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<int, int>> value) => throw new NotImplementedException();
    public static bool IsNullOrEmpty(this string[] value) => throw new NotImplementedException();
}

public partial interface IChromeOsManager
{
    dynamic IsValidCredential(PrineMex.Domain.SystemCredential systemCredential);
    void SaveChromeOsDevices(System.Collections.Generic.List<PrineMex.Domain.ChromeOs.ChromeOs> results, System.Action<PrineMex.Domain.Asset, Miletra.EF.Toolkit.IDbContext> logAsset);
    System.Collections.Generic.IEnumerable<PrineMex.Domain.ChromeOs.ChromeOs> ScanTarget(object username, object jsonKey);
}
