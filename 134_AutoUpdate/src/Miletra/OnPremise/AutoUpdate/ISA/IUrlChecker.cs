/*
 * Declares two asynchronous boolean reachability checks, each given a calling-class string.
 */
namespace Miletra.OnPremise.AutoUpdate.ISA;

public interface IUrlChecker
{
    Task<bool> IsUrlReachable(string url, string callingClass);

    Task<bool> CheckSyncEndpointAccess(string grpcUrl, string callingClass);
}
