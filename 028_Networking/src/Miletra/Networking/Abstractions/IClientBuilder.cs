using Miletra.Networking.Resilience;

namespace Miletra.Networking.Abstractions;

/// <summary>
///     Provides a base interface for client builders that support resilience configuration.
/// </summary>
public interface IClientBuilder
{
    /// <summary>
    ///     Gets the <see cref="ResiliencePipelineCollection" /> for configuring resilience strategies.
    /// </summary>
    ResiliencePipelineCollection Resilience { get; }
}
