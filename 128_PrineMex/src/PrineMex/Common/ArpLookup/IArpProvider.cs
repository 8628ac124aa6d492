/*
 * Contract for a source that returns IP information as string pairs.
 */
namespace PrineMex.Common.ArpLookup {
    public interface IArpProvider {
        System.Collections.Generic.IDictionary<string, string> GetIpInfo();
    }
}
