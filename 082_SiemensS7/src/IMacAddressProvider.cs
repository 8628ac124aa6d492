/*
 * Contract for asynchronously obtaining a PhysicalAddress, wrapped in a Result; cancellable.
 */
using System.Net.NetworkInformation;
using Miletra.FluentResults;

internal interface IMacAddressProvider
{
    Task<Result<PhysicalAddress>> GetMacAddressAsync(CancellationToken cancellationToken);
}
