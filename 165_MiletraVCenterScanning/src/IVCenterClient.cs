/*
 * Scans a vCenter at an IP address and returns a VCenter result. It offers the same HTTP policy
 * and timeout settings as IEsxiClient, but takes writeXmlResponseToFile before cancellationToken.
 */
using System.Net;
using Miletra.FluentResults;
using Miletra.VCenterScanning.Domain;

namespace Miletra.VCenterScanning;

public interface IVCenterClient
{
    Task<Result<VCenter>> Scan(IPAddress ipAddress,
        string username,
        string password,
        List<Ipv4AndMask>? ipv4AndMasksOfScanServerInterfaces = null,
        bool writeXmlResponseToFile = false,
        CancellationToken cancellationToken = default,
        bool fetchMinimalProperties = false);

    void UseHttpPolicies(bool enabled);
    void SetHttpClientTimeout(TimeSpan timeout);
}
