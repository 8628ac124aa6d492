using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text;

namespace Miletra.Protocols.Abstractions.Models;

/// <summary>
/// Immutable scan configuration compared by value, written out by hand in the shape a record would
/// generate. Every property is init-only, so a copy can only differ through a with-style
/// initializer on a fresh instance.
/// </summary>
public sealed class ScannerSettings : IEquatable<ScannerSettings>
{
    #region C'tors

    /// <summary>
    /// Copy constructor behind Clone; the frozen dictionaries and the address are shared by
    /// reference, not duplicated, which is sound only because none of them can be mutated.
    /// </summary>
    private ScannerSettings(
        ScannerSettings original
    )
    {
        PortInfos = original.PortInfos;
        Timeout = original.Timeout;
        Retry = original.Retry;
        Delay = original.Delay;
        ScanMode = original.ScanMode;
        LocalIpAddress = original.LocalIpAddress;
        NetworkNamespace = original.NetworkNamespace;
        FeatureFlags = original.FeatureFlags;
        CustomSettings = original.CustomSettings;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ScannerSettings"/> class.
    /// </summary>
    /// <remarks>
    /// Initializes a new, empty instance with only default settings applied
    /// </remarks>
    public ScannerSettings()
    {
        // Start with empty frozen dictionaries so callers never have to check these collections
        // for null; the other members keep their type defaults, such as a zero timeout, zero
        // retries and Shallow mode.
        PortInfos = FrozenDictionary<string, PortInfo>.Empty;
        FeatureFlags = FrozenDictionary<string, bool>.Empty;
        CustomSettings = FrozenDictionary<string, object>.Empty;
    }

    #endregion

    /// <summary>
    /// Part of equality and hashing, so an instance never equals an object of another type; the
    /// class is sealed, so this is always the same type.
    /// </summary>
    private Type EqualityContract => typeof(ScannerSettings);

    #region Properties

    /// <summary>
    /// Gets the ports and protocols used to communicate with the device.
    /// </summary>
    /// <value>The port information keyed each by a unique identifier.</value>
    public FrozenDictionary<string, PortInfo> PortInfos { get; init; }

    /// <summary>
    /// Gets the timeout value for connecting to remote hosts.
    /// </summary>
    /// <value>The timeout duration.</value>
    public TimeSpan Timeout { get; init; }

    /// <summary>
    /// Gets the number of times a connection is retried.
    /// </summary>
    /// <value>The retry count.</value>
    public int Retry { get; init; }

    /// <summary>
    /// Gets the delay between connection retries.
    /// </summary>
    /// <value>The delay duration.</value>
    public TimeSpan Delay { get; init; }

    /// <summary>
    /// Gets the scan mode to be performed.
    /// </summary>
    /// <value>The scan mode.</value>
    public ScanMode ScanMode { get; init; }

    /// <summary>
    /// Gets the local IP address to bind before connecting.
    /// </summary>
    /// <value>The local IP address.</value>
    public IPAddress? LocalIpAddress { get; init; }

    /// <summary>
    /// Gets the network namespace.
    /// At the moment used only for ARP/NDP.
    /// </summary>
    /// <value>The network namespace.</value>
    public string? NetworkNamespace { get; init; }

    /// <summary>
    /// Gets custom settings shared between all protocol clients.
    /// </summary>
    /// <remarks>
    /// Possible options:
    /// <list type="bullet">
    ///     <item>
    ///         <description>
    ///         <see cref="FeatureFlags"/>.
    ///         </description>
    ///     </item>
    /// </list>
    /// </remarks>
    /// <value>The custom settings.</value>
    public FrozenDictionary<string, bool> FeatureFlags { get; init; }

    /// <summary>
    /// Gets custom settings for specific options for each protocol.
    /// The value type depends on the protocol.
    /// To get the possible options for each protocol check out All<protocol>EntryKeys properties defined in the protocols.
    /// </summary>
    /// <remarks>
    /// The dictionary is always non-null and can be empty.
    /// </remarks>
    public FrozenDictionary<string, object> CustomSettings { get; init; }

    #endregion

    #region ToString

    /// <inheritdoc />
    public override string ToString()
    {
        // Produces "ScannerSettings { PortInfos = ..., ... }"; PrintMembers always returns true,
        // so a space always comes before the closing brace.
        var builder = new StringBuilder("ScannerSettings");
        builder.Append(" { ");
        if (PrintMembers(builder))
        {
            builder.Append(' ');
        }

        builder.Append('}');
        return builder.ToString();
    }

    private bool PrintMembers(
        StringBuilder builder
    )
    {
        // Throws rather than overflowing the stack if nested ToString calls recurse too deeply.
        RuntimeHelpers.EnsureSufficientExecutionStack();
        builder.Append(nameof(PortInfos));
        builder.Append(" = ");
        // FrozenDictionary does not override ToString, so this prints the type name, not the
        // entries; the same applies to FeatureFlags and CustomSettings.
        builder.Append(PortInfos);
        builder.Append(", ");
        builder.Append(nameof(Timeout));
        builder.Append(" = ");
        builder.Append(Timeout.ToString());
        builder.Append(", ");
        builder.Append(nameof(Retry));
        builder.Append(" = ");
        builder.Append(Retry.ToString());
        builder.Append(", ");
        builder.Append(nameof(Delay));
        builder.Append(" = ");
        builder.Append(Delay.ToString());
        builder.Append(", ");
        builder.Append(nameof(ScanMode));
        builder.Append(" = ");
        builder.Append(this.ScanMode.ToString());
        builder.Append(", ");
        builder.Append(nameof(LocalIpAddress));
        builder.Append(" = ");
        // Appending a null address or namespace adds nothing, so an unset value shows as an empty
        // slot after the equals sign.
        builder.Append(LocalIpAddress);
        builder.Append(", ");
        builder.Append(nameof(NetworkNamespace));
        builder.Append(" = ");
        builder.Append(NetworkNamespace);
        builder.Append(", ");
        builder.Append(nameof(FeatureFlags));
        builder.Append(" = ");
        builder.Append(FeatureFlags);
        builder.Append(", ");
        builder.Append(nameof(CustomSettings));
        builder.Append(" = ");
        builder.Append(CustomSettings);
        return true;
    }

    #endregion

    #region Equality members

    /// <inheritdoc />
    public static bool operator !=(
        ScannerSettings left,
        ScannerSettings right
    )
    {
        return !(left == right);
    }

    /// <inheritdoc />
    public static bool operator ==(
        ScannerSettings left,
        ScannerSettings right
    )
    {
        // Two nulls are equal; a null left operand against a non-null right one yields false
        // without calling Equals.
        return ReferenceEquals(left, right) || (left is not null && left.Equals(right));
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        // Mixes each member's hash into the running total with the multiplier; the arithmetic is
        // unchecked, so overflow wraps instead of throwing. It must cover the same members as
        // Equals.
        return ((((((((EqualityComparer<Type>.Default.GetHashCode(EqualityContract) * -1521134295 +
                       EqualityComparer<FrozenDictionary<string, PortInfo>>.Default.GetHashCode(PortInfos)) *
                      -1521134295 +
                      EqualityComparer<TimeSpan>.Default.GetHashCode(Timeout)) * -1521134295 +
                     EqualityComparer<int>.Default.GetHashCode(Retry)) * -1521134295 +
                    EqualityComparer<TimeSpan>.Default.GetHashCode(Delay)) * -1521134295 +
                   EqualityComparer<ScanMode>.Default.GetHashCode(ScanMode)) * -1521134295 +
                  EqualityComparer<IPAddress?>.Default.GetHashCode(LocalIpAddress)) * -1521134295 +
                 EqualityComparer<string?>.Default.GetHashCode(NetworkNamespace)) * -1521134295 +
                EqualityComparer<FrozenDictionary<string, bool>>.Default.GetHashCode(FeatureFlags)) * -1521134295 +
               EqualityComparer<FrozenDictionary<string, object>>.Default.GetHashCode(CustomSettings);
    }

    /// <inheritdoc />
    public override bool Equals(
        object? obj
    )
    {
        return Equals(obj as ScannerSettings);
    }

    /// <inheritdoc />
    public bool Equals(
        ScannerSettings? other
    )
    {
        // The dictionaries are compared by reference, so two instances built from equal but
        // separately frozen maps are not equal.
        return ReferenceEquals(this, other) || (other is not null && EqualityContract == other.EqualityContract &&
                                                EqualityComparer<FrozenDictionary<string, PortInfo>>.Default.Equals(
                                                    PortInfos, other.PortInfos) &&
                                                EqualityComparer<TimeSpan>.Default.Equals(Timeout, other.Timeout) &&
                                                EqualityComparer<int>.Default.Equals(Retry, other.Retry) &&
                                                EqualityComparer<TimeSpan>.Default.Equals(Delay, other.Delay) &&
                                                EqualityComparer<ScanMode>.Default.Equals(ScanMode, other.ScanMode) &&
                                                EqualityComparer<IPAddress?>.Default.Equals(LocalIpAddress,
                                                    other.LocalIpAddress) &&
                                                EqualityComparer<string?>.Default.Equals(NetworkNamespace,
                                                    other.NetworkNamespace) &&
                                                EqualityComparer<FrozenDictionary<string, bool>>.Default.Equals(
                                                    FeatureFlags, other.FeatureFlags) &&
                                                EqualityComparer<FrozenDictionary<string, object>>.Default.Equals(
                                                    CustomSettings, other.CustomSettings));
    }

    #endregion

    /// <summary>
    /// Returns a new object that shares every value with this one, so the copy compares equal to
    /// the original.
    /// </summary>
    public ScannerSettings Clone()
    {
        return new ScannerSettings(this);
    }
}
