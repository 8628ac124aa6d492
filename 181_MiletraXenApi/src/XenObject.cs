using System.Text.Json.Serialization;

namespace Miletra.XenApi;

/// <summary>
/// Represents an object record that is bound to a live API session by opaque
/// reference rather than by a client-chosen key.
/// </summary>
public abstract class XenObject
{
    /// <summary>
    /// Gets or sets the opaque reference through which the record is addressed on its
    /// home endpoint.
    /// </summary>
    /// <remarks>
    /// Not part of the wire record, so it is not serialised; the endpoint supplies it as the key of
    /// <c>get_all_records</c>, and <see cref="XenSession.GetAllRecordsAsync{T}" /> binds it to each value.
    /// A record deserialised independently of a session leaves this unset.
    /// </remarks>
    [JsonIgnore]
    public string OpaqueRef { get; set; }
}
