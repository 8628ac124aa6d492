/*
 * Probes one IP address under the given scanner settings and returns a TargetInfo result. The
 * generic form also takes credentials to try and returns a TargetInfo that carries the credential
 * type.
 */
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Miletra.FluentResults;
using Miletra.Protocols.Abstractions.Models;

namespace Miletra.Protocols.Abstractions.Interfaces;

public interface IDeviceProbe
{
    Task<Result<TargetInfo>> ProbeAsync(
        IPAddress ipAddress,
        ScannerSettings settings,
        CancellationToken cancellationToken
    );
}

public interface IDeviceProbe<TCredential>
{
    Task<Result<TargetInfo<TCredential>>> ProbeAsync(
        IPAddress ipAddress,
        ScannerSettings settings,
        IReadOnlyList<TCredential> credentials,
        CancellationToken cancellationToken
    );
}
