/*
 * Declares the deep-scan contract in two shapes. The generic one takes a list of credentials of
 * the caller's type and returns an asset typed by that credential. The other takes no credentials.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Miletra.FluentResults;
using Miletra.Protocols.Abstractions.Models;
using Miletra.Protocols.Abstractions.Models.Asset;

namespace Miletra.Protocols.Abstractions.Interfaces;

public interface IDeepScannerOt<TCredential>
{
    /// <summary>
    /// Works from a TargetInfo, not a bare address.
    /// </summary>
    Task<Result<Asset<TCredential>>> ExecuteAsync(
        TargetInfo targetInfo,
        ScannerSettings settings,
        IReadOnlyList<TCredential> credentials,
        CancellationToken cancellationToken
    );
}

public interface IDeepScannerOt
{
    Task<Result<Asset>> ExecuteAsync(
        TargetInfo targetInfo,
        ScannerSettings settings,
        CancellationToken cancellationToken
    );
}
