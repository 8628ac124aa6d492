using System.Collections.Frozen;
using Miletra.FluentResults;

namespace Miletra.XenApi;

/// <summary>
/// A failure reported by a Citrix XenServer / XAPI endpoint.
/// </summary>
/// <remarks>
/// <para>
/// XenAPI reports an error as a JSON array of strings, its first element a machine-readable code such as
/// <c>HANDLE_INVALID</c>. <see cref="Codes"/> carries the whole error object as a read-only list, the code first.
/// </para>
/// <para>
/// The message is derived from the code by <see cref="FriendlyErrorNames" />, falling back
/// to the codes themselves. An underlying exception, when there is one, is attached as the error's cause.
/// </para>
/// </remarks>
public sealed class XenApiError : Error
{
    /// <summary>
    /// Initializes a new instance of the <see cref="XenApiError" /> class.
    /// </summary>
    /// <param name="codes">The error object reported by the server, code first.</param>
    public XenApiError(IReadOnlyList<string> codes)
        : base(FriendlyErrorNames.Describe(codes ?? throw new ArgumentNullException(nameof(codes))))
    {
        // Codes keeps the caller's list as given, so the message is computed once here and never
        // follows later changes to that list.
        Codes = codes;
    }

    /// <summary>
    /// Gets the error object reported by the server; the first element is the machine-readable code.
    /// </summary>
    public IReadOnlyList<string> Codes { get; }

    /// <summary>
    /// Gets the machine-readable code, or an empty string when the server returned an empty error object.
    /// </summary>
    public string Code => Codes.Count > 0 ? Codes[0] : string.Empty;

    /// <summary>
    /// Gets a value indicating whether the primary error code matches <paramref name="code" />,
    /// ignoring case. Example: "PERMISSION_DENIED".
    /// </summary>
    public bool Is(string code) => string.Equals(Code, code, StringComparison.OrdinalIgnoreCase);
}

/// <summary>
/// Translates XenAPI error codes into readable error messages.
/// </summary>
/// <remarks>
/// <para>
/// A closed, case-insensitive table of well-known codes, with an unknown code falling back to the
/// codes themselves rather than to an invented summary.
/// </para>
/// </remarks>
public static class FriendlyErrorNames
{
    /// <summary>
    /// The table is frozen because it is built once and only read afterwards; the ignore-case
    /// comparer is passed again to ToFrozenDictionary so lookups of "handle_invalid" still match.
    /// </summary>
    private static readonly FrozenDictionary<string, string> Map = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["SESSION_AUTHENTICATION_FAILED"] = "The server rejected the login. Verify the credentials and try again.",
            ["SESSION_INVALID"] = "Your session has become invalid. Log in again to continue.",
            ["HOST_IS_SLAVE"] = "You cannot perform this operation on a pool member. Connect to the pool master instead.",
            ["HANDLE_INVALID"] = "The server referred to an object that no longer exists.",
            ["MESSAGE_PARAMETER_COUNT_MISMATCH"] = "The API call received an incorrect number of parameters.",
            ["MESSAGE_METHOD_UNKNOWN"] = "The server does not recognise this API call.",
            ["PERMISSION_DENIED"] = "The user does not have permission to perform this operation.",
            ["RBAC_PERMISSION_DENIED"] = "The user's role does not permit this operation.",
            ["HOST_OFFLINE"] = "The server is unreachable.",
            ["INTERNAL_ERROR"] = "The server reported an internal error.",
        }.ToFrozenDictionary(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Resolves a server-supplied error object to its readable description.
    /// </summary>
    /// <param name="codes">The error object; the first element is the code.</param>
    /// <returns>The friendly description for a known code, or the codes themselves for an unknown code.
    /// An empty error object yields a generic summary rather than a blank message.
    /// </returns>
    public static string Describe(IReadOnlyList<string> codes)
    {
        // An empty error object has no code to look up, so it gets a fixed summary instead of a
        // blank message from joining nothing.
        if (codes.Count == 0)
        {
            return "The server reported an unspecified failure.";
        }

        // An unknown code shows the whole object, so ["VM_BAD_POWER_STATE", "OpaqueRef:x",
        // "running"] reads "VM_BAD_POWER_STATE OpaqueRef:x running", keeping the server's detail.
        return Map.TryGetValue(codes[0], out string? friendly)
            ? friendly
            : string.Join(" ", codes);
    }
}
