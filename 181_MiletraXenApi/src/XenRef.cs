namespace Miletra.XenApi;

/// <summary>
/// Names a record by its opaque reference without holding it.
/// </summary>
/// <typeparam name="T">
/// The record type the reference addresses. It types the position and is carried by no field,
/// which holds only the token.
/// </typeparam>
/// <remarks>
/// A record at a reference is read with <see cref="XenSession.GetRecordAsync{T}" />, which binds
/// the reference to the returned record.
/// </remarks>
public sealed class XenRef<T> : IEquatable<XenRef<T>>
{
    /// <summary>
    /// The token of a reference to nothing.
    /// </summary>
    public const string Null = "OpaqueRef:NULL";

    /// <summary>
    /// Initializes a new instance of the <see cref="XenRef{T}" /> class.
    /// </summary>
    /// <param name="opaqueRef">The opaque reference token to wrap.</param>
    public XenRef(string opaqueRef) => OpaqueRef = opaqueRef ?? throw new ArgumentNullException(nameof(opaqueRef));

    /// <summary>
    /// Gets the reference token, opaque to this library; pass it to the API, do not parse it.
    /// Example: "OpaqueRef:NULL".
    /// </summary>
    public string OpaqueRef { get; }

    /// <summary>
    /// Gets a value indicating whether this is the null reference, <see cref="Null" />, compared ignoring case.
    /// </summary>
    public bool IsNull => string.Equals(OpaqueRef, Null, StringComparison.OrdinalIgnoreCase);

    /// <inheritdoc />
    public bool Equals(XenRef<T>? other)
        => other is not null && string.Equals(OpaqueRef, other.OpaqueRef, StringComparison.Ordinal);

    /// <inheritdoc />
    public override bool Equals(object? obj) => Equals(obj as XenRef<T>);

    /// <inheritdoc />
    public override int GetHashCode() => StringComparer.Ordinal.GetHashCode(OpaqueRef);

    /// <inheritdoc />
    public override string ToString() => OpaqueRef;

    /// <summary>Returns a value indicating whether two references are the same token.</summary>
    /// <param name="left">The left reference.</param>
    /// <param name="right">The right reference.</param>
    /// <returns><see langword="true" /> when the tokens are the same; otherwise <see langword="false" />.</returns>
    public static bool operator ==(XenRef<T>? left, XenRef<T>? right)
        => left is not null ? left.Equals(right) : right is null;

    /// <summary>Returns a value indicating whether two references differ.</summary>
    /// <param name="left">The left reference.</param>
    /// <param name="right">The right reference.</param>
    /// <returns><see langword="true" /> when the tokens differ; otherwise <see langword="false" />.</returns>
    public static bool operator !=(XenRef<T>? left, XenRef<T>? right) => !(left == right);

    /// <summary>Gets the token in place of the reference, for a call that takes the reference as text.</summary>
    /// <param name="xenRef">The reference, or <see langword="null" />.</param>
    /// <returns>The token; <see langword="null" /> when <paramref name="xenRef" /> is <see langword="null" />.</returns>
    public static implicit operator string?(XenRef<T>? xenRef) => xenRef?.OpaqueRef;
}
