namespace Miletra.Networking.Abstractions;

using System.Diagnostics.CodeAnalysis;

/// <summary>
/// Defines a factory interface for creating <see cref="IEthernetPacketSender"/> instances,
/// with optional configuration support.
/// </summary>
[SuppressMessage("ReSharper", "UnusedMemberInSuper.Global",
    Justification = "Public API intentionally defines methods for future or external consumer use.")]
public interface IEthernetPacketSenderFactory
{
    /// <summary>
    /// Creates and configures a new <see cref="IEthernetPacketSender"/> instance.
    /// </summary>
    /// <param name="configure">An optional delegate to configure the builder.</param>
    /// <returns>A fully built <see cref="IEthernetPacketSender"/>.</returns>
    IEthernetPacketSender Create(Action<IEthernetPacketSenderBuilder>? configure = null);
}
