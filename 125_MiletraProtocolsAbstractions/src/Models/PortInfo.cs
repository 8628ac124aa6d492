using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

namespace Miletra.Protocols.Abstractions.Models;

/// <summary>
/// Represents a port open on an asset.
/// </summary>
public sealed class PortInfo : IEquatable<PortInfo>
{
    /// <summary>
    /// The port number.
    /// </summary>
    public required ushort Port { get; init; }

    /// <summary>
    /// <inheritdoc cref="NetworkProtocol"/>
    /// </summary>
    public required NetworkProtocol NetworkProtocol { get; init; }

    /// <summary>
    /// Initializes a new instance of the <see cref="PortInfo"/> class.
    /// </summary>
    public PortInfo()
    {
    }

    /// <summary>
    /// The attribute lets this constructor be used without an object initializer, because it
    /// assigns both required members itself.
    /// </summary>
    [SetsRequiredMembers]
    private PortInfo(PortInfo original)
    {
        Port = original.Port;
        NetworkProtocol = original.NetworkProtocol;
    }

    /// <summary>
    /// Equals and GetHashCode both include this type, but the class is sealed, so it is always
    /// PortInfo.
    /// </summary>
    private Type EqualityContract => typeof(PortInfo);

    /// <inheritdoc />
    public override string ToString()
    {
        var builder = new StringBuilder("PortInfo");
        builder.Append(" { ");
        if (PrintMembers(builder))
        {
            builder.Append(' ');
        }
        builder.Append('}');
        return builder.ToString();
    }

    private bool PrintMembers(StringBuilder builder)
    {
        // Throws InsufficientExecutionStackException instead of overflowing the stack when
        // formatting is nested deeply.
        RuntimeHelpers.EnsureSufficientExecutionStack();
        builder.Append($"{nameof(Port)} = {Port.ToString()}");
        builder.Append($", {nameof(NetworkProtocol)} = {this.NetworkProtocol.ToString()}");
        return true;
    }

    /// <summary>Indicates whether the current object is not equal to another object of the same type.</summary>
    /// <param name="left">An object to compare with this object.</param>
    /// <param name="right">An object to compare with this object.</param>
    public static bool operator !=(PortInfo? left, PortInfo? right)
    {
        return !(left == right);
    }

    /// <summary>Indicates whether the current object is equal to another object of the same type.</summary>
    /// <param name="left">An object to compare with this object.</param>
    /// <param name="right">An object to compare with this object.</param>
    public static bool operator ==(PortInfo? left, PortInfo? right)
    {
        // The cast to object forces a reference comparison, so this operator does not call itself;
        // two nulls compare equal, and a null left side is never dereferenced.
        return (object?)left == right || (left is not null && left.Equals(right));
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        // Hashes the same fields that Equals compares, so equal instances always give equal hash
        // codes, as dictionaries and sets require.
        return (EqualityComparer<Type>.Default.GetHashCode(EqualityContract) * -1521134295 + EqualityComparer<ushort>.Default.GetHashCode(Port)) * -1521134295 + EqualityComparer<NetworkProtocol>.Default.GetHashCode(NetworkProtocol);
    }

    /// <inheritdoc />
    public override bool Equals(object? obj)
    {
        return Equals(obj as PortInfo);
    }

    /// <inheritdoc />
    public bool Equals(PortInfo? other)
    {
        // Equality covers only Port and NetworkProtocol, so two instances with the same values are
        // equal even when they are different objects.
        return (object)this == other || (other is not null && EqualityContract == other.EqualityContract && EqualityComparer<ushort>.Default.Equals(Port, other.Port) && EqualityComparer<NetworkProtocol>.Default.Equals(NetworkProtocol, other.NetworkProtocol));
    }

    /// <summary>
    /// Creates a new <see cref="PortInfo"/> that's a copy of the current instance.
    /// </summary>
    public PortInfo Clone()
    {
        // Both fields are value types and init-only, so the copy shares no mutable state with the
        // original.
        return new PortInfo(this);
    }
}
