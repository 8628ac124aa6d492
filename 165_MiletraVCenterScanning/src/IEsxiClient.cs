/*
 * Scans an ESXi host at an IP address and returns an Esxi result, with options for HTTP policies
 * and the HTTP timeout. Its cancellationToken comes before writeXmlResponseToFile, the reverse of
 * IVCenterClient.
 */
using Miletra.FluentResults;
using Miletra.VCenterScanning.Domain;
using System.Net;

namespace Miletra.VCenterScanning;

public interface IEsxiClient
{
    Task<Result<Esxi>> Scan(IPAddress ipAddress,
        string username,
        string password,
        List<Ipv4AndMask>? ipv4AndMasksOfScanServerInterfaces = null,
        CancellationToken cancellationToken = default,
        bool writeXmlResponseToFile = false,
        bool fetchMinimalProperties = false);

    void UseHttpPolicies(bool enabled);
    void SetHttpClientTimeout(TimeSpan timeout);
}
