using System.Net.Http.Headers;
using System.Text.Json;
using Miletra.XenApi.Json;
using Miletra.FluentResults;

namespace Miletra.XenApi;

/// <summary>
/// The envelope-orientated transport that owns the message ID counter, serialises one JSON-RPC request,
/// and decodes the paired success or error object.
/// </summary>
public sealed class XenRpcClient : IDisposable
{
    private readonly HttpClient _http;

    private readonly bool _ownsHttpClient;

    private readonly Uri _endpoint;

    /// <summary>
    /// Only changed through Interlocked, so concurrent calls on one client never share an id; the
    /// first request gets 1.
    /// </summary>
    private int _id;

    /// <summary>
    /// Initializes a new instance of the <see cref="XenRpcClient" /> class.
    /// </summary>
    /// <param name="host">The server host name or address.</param>
    /// <param name="port">The server port.</param>
    /// <param name="acceptAnyServerCertificate">
    /// A value indicating whether to accept any server certificate, including self-signed certificates.
    /// </param>
    /// <param name="timeout">The per-request timeout. When omitted, 100 seconds is used.</param>
    public XenRpcClient(string host, int port, bool acceptAnyServerCertificate, TimeSpan? timeout = null)
    {
        _ = host ?? throw new ArgumentNullException(nameof(host));
        // Only ports 80 and 8080 get plain HTTP; every other port, including custom ones, is
        // assumed to be TLS.
        string scheme = port == 80 || port == 8080 ? "http" : "https";
        _endpoint = new UriBuilder(scheme, host, port, "/jsonrpc").Uri;
        HttpClientHandler handler = new()
        {
            // Redirects are not followed, so a request carrying credentials is never resent to another endpoint.
            AllowAutoRedirect = false,
        };
        if (acceptAnyServerCertificate)
        {
            // This skips all certificate checks for every request on this client, so it is applied
            // only when the caller asks for it.
            handler.ServerCertificateCustomValidationCallback = HttpClientHandler.DangerousAcceptAnyServerCertificateValidator;
        }

        _http = new HttpClient(handler) { Timeout = timeout ?? TimeSpan.FromSeconds(100) };
        _http.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
        // Only a client built here is disposed with this object; the injected one is left to its
        // owner.
        _ownsHttpClient = true;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="XenRpcClient" /> class.
    /// </summary>
    /// <param name="httpClient">The injected client. The caller keeps ownership of its lifetime.</param>
    /// <param name="endpoint">The absolute <c>/jsonrpc</c> endpoint.</param>
    public XenRpcClient(HttpClient httpClient, Uri endpoint)
    {
        _http = httpClient ?? throw new ArgumentNullException(nameof(httpClient));
        _endpoint = endpoint ?? throw new ArgumentNullException(nameof(endpoint));
        _ownsHttpClient = false;
    }

    /// <summary>
    /// Gets the absolute <c>/jsonrpc</c> endpoint requests are sent to.
    /// </summary>
    internal Uri Endpoint => _endpoint;

    /// <summary>
    /// Gets the per-request timeout applied to the underlying transport.
    /// </summary>
    internal TimeSpan Timeout => _http.Timeout;

    /// <summary>
    /// Gets or sets the JSON-RPC dialect used for outbound requests.
    /// </summary>
    /// <remarks>
    /// Selects what member names are put on the request frame. Every frame carries <c>id</c>,
    /// <c>method</c> and <c>params</c>; a V2 frame also carries <c>jsonrpc</c>.
    /// </remarks>
    public JsonRpcVersion Version { get; set; }

    /// <summary>
    /// Send one XenAPI method call and decode the reply under its own <see cref="Result{TValue}" />.
    /// </summary>
    /// <typeparam name="T">The expected result type.</typeparam>
    /// <param name="method">The method name, such as <c>session.login_with_password</c>.</param>
    /// <param name="parameters">
    /// The positional parameters, each written as a JSON string; a <see langword="null" /> entry is sent as an empty string.
    /// </param>
    /// <param name="resultType">The source-generated type metadata for <typeparamref name="T" />.</param>
    /// <param name="cancellationToken">A cancellation token.</param>
    /// <returns>The full call result: success carries <typeparamref name="T" />.</returns>
    public async Task<Result<T>> CallAsync<T>(string method, string[] parameters, System.Text.Json.Serialization.Metadata.JsonTypeInfo<T> resultType, CancellationToken cancellationToken = default)
    {
        // The id is taken before the frame is written, so a failed call still uses up its number
        // and ids are never reused.
        int id = Interlocked.Increment(ref _id);

        using MemoryStream buffer = new();
        await using (Utf8JsonWriter writer = new(buffer))
        {
            writer.WriteStartObject();
            // A V1 frame leaves out the jsonrpc member altogether; the other members are the same
            // in both dialects.
            if (Version == JsonRpcVersion.V2)
            {
                writer.WriteString("jsonrpc", "2.0");
            }

            writer.WriteNumber("id", id);
            writer.WriteString("method", method);
            writer.WriteStartArray("params");
            foreach (string parameter in parameters)
            {
                // A null entry would otherwise write a JSON null, which the call would not receive
                // as a string.
                writer.WriteStringValue(parameter ?? string.Empty);
            }

            writer.WriteEndArray();
            writer.WriteEndObject();
        }

        using ByteArrayContent content = new(buffer.ToArray());
        content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
        try
        {
            using HttpResponseMessage response = await _http.PostAsync(_endpoint, content, cancellationToken).ConfigureAwait(false);

            // A non-success status raises HttpRequestException, so it is reported as HOST_OFFLINE
            // below.
            response.EnsureSuccessStatusCode();
            RpcEnvelope? envelope = await JsonSerializer.DeserializeAsync(await response.Content.ReadAsStreamAsync(cancellationToken).ConfigureAwait(false), RpcJsonContext.Default.RpcEnvelope, cancellationToken).ConfigureAwait(false);
            if (envelope is null)
            {
                return Result.Fail<T>(new XenApiError(["INTERNAL_ERROR", "empty response"]));
            }

            XenApiError? error = ReadError(envelope);
            if (error is not null)
            {
                return Result.Fail<T>(error);
            }

            // A missing or null result is a success with default T, as for calls that return
            // nothing; a reference type then arrives as null.
            return envelope.Result.ValueKind is JsonValueKind.Undefined or JsonValueKind.Null ? Result.Ok<T>(default!) : Result.Ok(envelope.Result.Deserialize(resultType)!);
        }
        catch (HttpRequestException ex)
        {
            // HOST_OFFLINE maps to a friendly message, so the transport's own text is kept as the
            // second element and the exception as the cause.
            return Result.Fail<T>(new XenApiError(["HOST_OFFLINE", ex.Message]).CausedBy(ex));
        }
        catch (OperationCanceledException ex) when (!cancellationToken.IsCancellationRequested)
        {
            // The transport timeout, not a caller cancellation (which is allowed to escape).
            return Result.Fail<T>(new XenApiError(["INTERNAL_ERROR", $"{method} timed out"]).CausedBy(ex));
        }
        catch (JsonException ex)
        {
            return Result.Fail<T>(new XenApiError(["INTERNAL_ERROR", $"malformed response: {ex.Message}"]).CausedBy(ex));
        }
    }

    /// <summary>
    /// Extract the error carried by a response envelope, if any.
    /// </summary>
    /// <remarks>
    /// Accepts the XAPI convention, a JSON array of strings with the code first, and a JSON-RPC 2.0
    /// <c>error</c> object carrying <c>message</c> and, optionally, a <c>data</c> array of strings.
    /// A member that is present but names no readable code is still reported as an error.
    /// </remarks>
    internal static XenApiError? ReadError(RpcEnvelope envelope)
    {
        // The XAPI code tells a caller that the reply was unreadable, not that the server refused
        // the call.
        XenApiError Illegible() => new(["INTERNAL_ERROR", "error response carried no readable code"]);

        if (envelope.Error.ValueKind is JsonValueKind.Undefined or JsonValueKind.Null)
        {
            return null;
        }

        // The member is present and non-null: an error, not a success, so an unreadable one is still
        // reported as one rather than collapsing to a false success.
        if (envelope.Error.ValueKind == JsonValueKind.Array)
        {
            // The XAPI convention: a flat array, the code first.
            string[] codes = JsonSerializer.Deserialize(envelope.Error, XenJsonContext.Default.StringArray) ?? [];
            // An empty array such as [] is still an error, never a success with no value.
            return codes.Length > 0 ? new XenApiError(codes) : Illegible();
        }

        List<string> serialised = [];
        if (envelope.Error.TryGetProperty("message", out JsonElement message) && message.ValueKind == JsonValueKind.String)
        {
            serialised.Add(message.GetString()!);
        }

        if (envelope.Error.TryGetProperty("data", out JsonElement data) && data.ValueKind == JsonValueKind.Array)
        {
            serialised.AddRange(JsonSerializer.Deserialize(data, XenJsonContext.Default.StringArray) ?? []);
        }

        // The message comes first, so it acts as the code for the table lookup and for Is; a 2.0
        // error with neither member becomes the generic internal error.
        return serialised.Count > 0 ? new XenApiError(serialised) : Illegible();
    }

    /// <inheritdoc />
    public void Dispose()
    {
        if (_ownsHttpClient)
        {
            // Disposing an injected HttpClient would break its owner's other users.
            _http.Dispose();
        }
    }
}
