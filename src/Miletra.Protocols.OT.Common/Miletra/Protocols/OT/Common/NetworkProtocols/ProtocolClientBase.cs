namespace Miletra.Protocols.OT.Common.NetworkProtocols;

/// <summary>Base of the protocol steps that talk through the current client of an <see cref="IOtNetworkProtocolClientFactory"/>.</summary>
public abstract class ProtocolClientBase;
