using System.Net;
using System.Runtime.CompilerServices;
using System.Text;
using Miletra.MacTools;

namespace Miletra.Protocols.Abstractions.Models;

/// <summary>
/// Represents base information about a target device.
/// </summary>
/// <param name="IpAddress">The IP address of the target device.</param>
/// <param name="MacAddress">The MAC address of the target device.</param>
/// <param name="Vendor">The vendor of the target device.</param>
/// <param name="DeviceName">The name of the target device.</param>
public record TargetInfo
{
    #region Properties

    /// <summary>
    /// Gets the IP address of the target device.
    /// </summary>
    /// <value>The IP address.</value>
    public required IPAddress IpAddress { get; init; }

    /// <summary>
    /// Gets the MAC address of the target device.
    /// </summary>
    /// <value>The MAC address.</value>
    public MacAddress? MacAddress { get; init; }

    /// <summary>
    /// Gets the vendor of the target device.
    /// </summary>
    /// <value>The vendor name.</value>
    public string? Vendor { get; init; }

    /// <summary>
    /// Gets the name of the target device.
    /// </summary>
    /// <value>The device name.</value>
    public string? DeviceName { get; init; }

    #endregion

    #region ToString

    /// <inheritdoc />
    public override string ToString()
    {
        // The generic subclass prints the same "TargetInfo" prefix, so the text does not show
        // whether a credential is present.
        var builder = new StringBuilder("TargetInfo");
        builder.Append(" { ");
        if (PrintMembers(builder))
        {
            builder.Append(' ');
        }

        builder.Append('}');
        return builder.ToString();
    }

    /// <summary>
    /// Virtual so that derived records can append their own members after these; returning true
    /// tells the caller to add a trailing space.
    /// </summary>
    protected virtual bool PrintMembers(
        StringBuilder builder
    )
    {
        RuntimeHelpers.EnsureSufficientExecutionStack();
        builder.Append(nameof(IpAddress));
        builder.Append(" = ");
        builder.Append(IpAddress);
        builder.Append(", ");
        builder.Append(nameof(MacAddress));
        builder.Append(" = ");
        // Calling ToString on the nullable value gives an empty string when no MAC address is set,
        // and does not throw.
        builder.Append(MacAddress.ToString());
        builder.Append(", ");
        builder.Append(nameof(Vendor));
        builder.Append(" = ");
        builder.Append(Vendor);
        builder.Append(", ");
        builder.Append(nameof(DeviceName));
        builder.Append(" = ");
        builder.Append(DeviceName);
        return true;
    }

    #endregion
}

/// <inheritdoc />
/// <remarks>
///     Represents detailed information about a target device, including the credential used.
/// </remarks>
/// <param name="IpAddress">The IP address of the target device.</param>
/// <param name="UsedCredential">The authentication credential used to connect to the device.</param>
/// <param name="MacAddress">The MAC address of the target device.</param>
/// <param name="Vendor">The vendor of the target device.</param>
/// <param name="DeviceName">The name of the target device.</param>
public record TargetInfo<TCredential> : TargetInfo
{
    #region Properties

    /// <summary>
    /// Gets the authentication credential used to connect to the device.
    /// </summary>
    /// <value>The credential used by the protocol client to connect to the remote host.</value>
    public TCredential UsedCredential { get; init; } = default!;

    #endregion

    #region ToString

    /// <inheritdoc />
    public override string ToString()
    {
        // Same prefix as the base record; the credential only appears inside the member list.
        var builder = new StringBuilder("TargetInfo");
        builder.Append(" { ");
        if (PrintMembers(builder))
        {
            builder.Append(' ');
        }

        builder.Append('}');
        return builder.ToString();
    }

    /// <inheritdoc />
    protected override bool PrintMembers(
        StringBuilder builder
    )
    {
        // A separator is inserted only when the base reported that it printed something, which
        // keeps the member list well formed.
        if (base.PrintMembers(builder))
        {
            builder.Append(", ");
        }

        builder.Append(nameof(UsedCredential));
        builder.Append(" = ");
        // The credential is written out using its own ToString, so whatever that method shows ends
        // up in the text.
        builder.Append(UsedCredential);
        return true;
    }

    #endregion
}
