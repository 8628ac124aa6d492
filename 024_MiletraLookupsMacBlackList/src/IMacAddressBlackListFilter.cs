/*
 * Declares a contract for matching single or multiple MAC address strings, with custom patterns
 * and a reset.
 */
using System.Collections.Generic;

namespace Miletra.Lookups.MacBlackList;

public interface IMacAddressBlackListFilter
{
    void Reset();
    void AddCustomPatterns(IEnumerable<string> patterns);
    bool IsMatch(string mac);
    bool IsMatch(IEnumerable<string> macAddresses);
}
