/*
 * Checks whether a given key, such as an order reference, is blocked.
 */
namespace Miletra.Discovery.Common.License.Interfaces;

public interface ILicenseBlackListChecker
{
    bool IsMatch(string key);
}
