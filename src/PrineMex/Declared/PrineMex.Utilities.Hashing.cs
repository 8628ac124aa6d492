// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Utilities.Hashing;

public static partial class Hash
{
    public static bool ContainsHash(string arg0, object orderedByDomain) => throw new NotImplementedException();
    public static bool LicenseHashMatch(string arg0, object orderReference) => throw new NotImplementedException();
}
