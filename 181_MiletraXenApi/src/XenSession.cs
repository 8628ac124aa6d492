using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using Miletra.XenApi.Json;
using Miletra.XenApi.Model;
using Miletra.FluentResults;

namespace Miletra.XenApi;

/// <summary>
/// An authenticated XenAPI session over JSON-RPC.
/// </summary>
public sealed class XenSession : IAsyncDisposable
{
    /// <summary>
    /// Compared against major * 100 + minor, so 2.8 gives 208 and is the first level framed as
    /// JSON-RPC 2.0.
    /// </summary>
    private const int JsonRpcV2MinimumApiVersion = 208;
    private readonly XenRpcClient _rpc;

    /// <summary>
    /// Initializes a new instance of the <see cref="XenSession" /> class.
    /// </summary>
    /// <param name="rpc">The transport.</param>
    /// <param name="opaqueRef">The session reference returned by the host.</param>
    internal XenSession(XenRpcClient rpc, string opaqueRef)
    {
        _rpc = rpc;
        OpaqueRef = opaqueRef;
    }

    /// <summary>
    /// Gets the session reference returned by the host, opaque to this library.
    /// </summary>
    public string OpaqueRef { get; private set; }

    /// <summary>
    /// Gets the API major version the host advertised, once <see cref="NegotiationResult" /> is successful.
    /// </summary>
    public long ApiVersionMajor { get; private set; }

    /// <summary>
    /// Gets the API minor version the host advertised, once <see cref="NegotiationResult" /> is successful.
    /// </summary>
    public long ApiVersionMinor { get; private set; }

    /// <summary>
    /// Gets the outcome of capability negotiation, read from the pool master.
    /// </summary>
    public Result NegotiationResult { get; private set; } = Result.Ok();

    /// <summary>
    /// Gets the wire version the transport frames its requests in, once negotiation has run.
    /// </summary>
    public JsonRpcVersion NegotiatedVersion => _rpc.Version;

    /// <summary>
    /// Gets the transport this session is bound to.
    /// </summary>
    /// <remarks>
    /// Exposed for calls that the session does not wrap; pass <see cref="OpaqueRef" /> as their first parameter.
    /// </remarks>
    public XenRpcClient Rpc => _rpc;

    /// <summary>
    /// Open an authenticated session against a Citrix XenServer / XAPI host and the pool it belongs to.
    /// </summary>
    /// <param name="host">The server host name or address.</param>
    /// <param name="port">The server port.</param>
    /// <param name="username">The user name.</param>
    /// <param name="password">The user password.</param>
    /// <param name="acceptAnyServerCertificate">
    /// A value indicating whether to accept any server certificate, including self-signed certificates.
    /// </param>
    /// <param name="timeout">The per-request timeout. When omitted, 100 seconds is used.</param>
    /// <param name="cancellationToken">A cancellation token.</param>
    /// <returns>The authenticated session.</returns>
    public static Task<Result<XenSession>> ConnectAsync(
        string host,
        int port,
        string username,
        string password,
        bool acceptAnyServerCertificate = false,
        TimeSpan? timeout = null,
        CancellationToken cancellationToken = default)
    {
        _ = host ?? throw new ArgumentNullException(nameof(host));
        _ = username ?? throw new ArgumentNullException(nameof(username));
        _ = password ?? throw new ArgumentNullException(nameof(password));
        return LoginAsync(new XenRpcClient(host, port, acceptAnyServerCertificate, timeout), username, password, cancellationToken);
    }

    /// <summary>
    /// Opens an authenticated session over a caller-supplied transport.
    /// </summary>
    /// <param name="httpClient">The injected client. The caller keeps ownership of its lifetime.</param>
    /// <param name="endpoint">The absolute <c>/jsonrpc</c> endpoint.</param>
    /// <param name="username">The user name.</param>
    /// <param name="password">The user password.</param>
    /// <param name="cancellationToken">A cancellation token.</param>
    /// <returns>The authenticated session.</returns>
    public static Task<Result<XenSession>> ConnectAsync(
        HttpClient httpClient,
        Uri endpoint,
        string username,
        string password,
        CancellationToken cancellationToken = default)
    {
        _ = httpClient ?? throw new ArgumentNullException(nameof(httpClient));
        _ = endpoint ?? throw new ArgumentNullException(nameof(endpoint));
        _ = username ?? throw new ArgumentNullException(nameof(username));
        _ = password ?? throw new ArgumentNullException(nameof(password));
        return LoginAsync(new XenRpcClient(httpClient, endpoint), username, password, cancellationToken);
    }

    /// <inheritdoc />
    public async ValueTask DisposeAsync()
    {
        try
        {
            // Logout is tried before the transport is disposed, as it needs the transport to reach
            // the server.
            _ = await LogoutAsync().ConfigureAwait(false);
        }
        catch
        {
            // A dead session has nothing to end and must not obscure the caller's original failure.
        }
        finally
        {
            // Runs even when logout throws, so the transport is never left undisposed.
            _rpc.Dispose();
        }
    }

    /// <summary>
    /// Acquire a XenAPI session by authenticating and applying version negotiation.
    /// </summary>
    /// <param name="rpc">The transport to authenticate against.</param>
    /// <param name="username">The user name.</param>
    /// <param name="password">The user password.</param>
    /// <param name="cancellationToken">A cancellation token.</param>
    /// <returns>The authenticated session.</returns>
    private static async Task<Result<XenSession>> LoginAsync(XenRpcClient rpc, string username, string password, CancellationToken cancellationToken)
    {
        XenSession? session = null;
        try
        {
            // The login is sent before negotiation, in the transport's default framing.
            Result<string> reference = await rpc.CallAsync("session.login_with_password", [username, password], XenJsonContext.Default.String, cancellationToken).ConfigureAwait(false);
            if (reference.IsFailed)
            {
                // No session owns the transport yet, so it is disposed here or its connection
                // would stay open.
                rpc.Dispose();
                return Result.Fail<XenSession>(reference.Errors);
            }

            session = new XenSession(rpc, reference.Value);
            // A failed negotiation does not fail the login; it is recorded in NegotiationResult
            // and the session keeps the default framing.
            await session.NegotiateAsync(cancellationToken).ConfigureAwait(false);
            return Result.Ok(session);
        }
        catch
        {
            if (session is not null)
            {
                // Once a session exists it owns the transport, and disposing it also logs out the
                // reference the server has already issued.
                await session.DisposeAsync().ConfigureAwait(false);
            }
            else
            {
                // Only one of the two branches runs, so the transport is never disposed twice.
                rpc.Dispose();
            }

            // Rethrowing keeps the caller's cancellation or error after cleanup.
            throw;
        }
    }

    /// <summary>
    /// Resolve session's advertised API level and improve request framing where possible.
    /// </summary>
    private async Task NegotiateAsync(CancellationToken cancellationToken)
    {
        Result<Dictionary<XenRef<Pool>, Pool>> pool = await _rpc.CallAsync("pool.get_all_records", [OpaqueRef], XenJsonContext.Default.DictionaryXenRefPoolPool, cancellationToken).ConfigureAwait(false);
        if (pool.IsFailed)
        {
            NegotiationResult = pool.ToResult();
            return;
        }

        // Covers both a null dictionary and an empty one.
        if (!(pool.Value?.Count > 0))
        {
            NegotiationResult = Result.Fail("pool.get_all_records returned no pool record.");
            return;
        }

        // Only the first pool record is read; a missing or null master reference ends negotiation
        // before host.get_record is called.
        if (pool.Value.Values.First().Master is not { IsNull: false } master)
        {
            NegotiationResult = Result.Fail("The pool record names no master host.");
            return;
        }

        Result<Host?> host = await _rpc.CallAsync("host.get_record", [OpaqueRef, master.OpaqueRef], XenJsonContext.Default.Host, cancellationToken).ConfigureAwait(false);
        if (host.IsFailed)
        {
            NegotiationResult = host.ToResult();
            return;
        }

        if (host.Value is null)
        {
            NegotiationResult = Result.Fail("host.get_record returned no record for the master.");
            return;
        }

        // Both parts are stored before the version is derived, so they are set whenever the
        // framing is changed.
        ApiVersionMajor = host.Value.APIVersionMajor;
        ApiVersionMinor = host.Value.APIVersionMinor;
        // For example 2.21 gives 221, which is at least 208, so V2 is chosen; 1.10 gives 110 and
        // stays V1.
        long version = (ApiVersionMajor * 100) + ApiVersionMinor;

        // Post-negotiation requests use RPC 2.0 when the host supports it. Older endpoints keep V1.
        _rpc.Version = version >= JsonRpcV2MinimumApiVersion ? JsonRpcVersion.V2 : JsonRpcVersion.V1;
    }

    /// <summary>
    /// Read every record of one object type, pairing each with its opaque reference.
    /// </summary>
    /// <typeparam name="T">The record type.</typeparam>
    /// <param name="xenApiClass">The XenAPI class name, such as <c>VM</c> or <c>SR</c>.</param>
    /// <param name="resultType">The source-generated type metadata for the result.</param>
    /// <param name="cancellationToken">A cancellation token.</param>
    /// <returns>The records, keyed by reference, or the failure.</returns>
    public async Task<Result<Dictionary<XenRef<T>, T>?>> GetAllRecordsAsync<T>(string xenApiClass, JsonTypeInfo<Dictionary<XenRef<T>, T>> resultType, CancellationToken cancellationToken = default)
        where T : XenObject
    {
        Result<Dictionary<XenRef<T>, T>?> result = await _rpc.CallAsync(xenApiClass + ".get_all_records", [OpaqueRef], resultType, cancellationToken).ConfigureAwait(false);
        if (result?.IsSuccess is true)
        {
            // The reply is keyed by the reference; instances read it from there, so bind each value.
            if (result.Value is not null)
            {
                foreach ((XenRef<T> reference, T value) in result.Value)
                {
                    if (value is not null)
                    {
                        // Skipped for null values, so a null entry stays null rather than
                        // throwing.
                        value.OpaqueRef = reference.OpaqueRef;
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Read one record of a type from this endpoint, binding its opaque reference.
    /// </summary>
    /// <typeparam name="T">The record type.</typeparam>
    /// <param name="xenApiClass">The XenAPI class name, such as <c>VM</c> or <c>SR</c>.</param>
    /// <param name="reference">The opaque reference.</param>
    /// <param name="resultType">The source-generated type metadata for the result.</param>
    /// <param name="cancellationToken">A cancellation token.</param>
    /// <returns>The record, or the failure.</returns>
    public async Task<Result<T?>> GetRecordAsync<T>(string xenApiClass, string reference, JsonTypeInfo<T> resultType, CancellationToken cancellationToken = default)
        where T : XenObject
    {
        Result<T?> result = await _rpc.CallAsync(xenApiClass + ".get_record", [OpaqueRef, reference], resultType, cancellationToken).ConfigureAwait(false);
        if (result?.IsSuccess is true)
        {
            T? value = result.Value;
            if (value is not null)
            {
                // The reference passed in is bound because a get_record reply carries no reference
                // of its own.
                value.OpaqueRef = reference;
            }
        }

        return result;
    }

    /// <summary>
    /// Log out of the XenServer session.
    /// </summary>
    /// <param name="cancellationToken">A cancellation token.</param>
    /// <returns>A result describing whether session termination succeeded.</returns>
    public async Task<Result> LogoutAsync(CancellationToken cancellationToken = default)
    {
        // An empty reference marks a session that was already ended, so a second logout or a later
        // dispose sends no call.
        if (OpaqueRef.Length == 0)
        {
            return Result.Ok(); // Already logged out, not a failure.
        }

        Result<string?> result = await _rpc.CallAsync("session.logout", [OpaqueRef], XenJsonContext.Default.String, cancellationToken).ConfigureAwait(false);
        // Cleared even when logout fails, so the reference is never sent to the server again.
        OpaqueRef = string.Empty;
        return result.ToResult();
    }
}
