using System;

namespace Miletra.Networking.Resilience;

/// <summary>
/// Represents the target operation for the resilience policy.
/// </summary>
public enum ResilienceTarget
{
    /// <summary>
    /// The target operation is connecting.
    /// </summary>
    Connect,

    /// <summary>
    /// The target operation is making a request.
    /// </summary>
    Request,

    /// <summary>
    /// The target operation is sending data.
    /// </summary>
    Send,

    /// <summary>
    /// The target operation is reading data.
    /// </summary>
    Read,
}

/// <summary>
/// Specifies the placement of the delay in the resilience policy.
/// </summary>
[Flags]
public enum DelayPlacement
{
    /// <summary>
    /// The delay is placed before the operation.
    /// </summary>
    Before = 1 << 0,

    /// <summary>
    /// The delay is placed after the operation.
    /// </summary>
    After = 1 << 1
}
