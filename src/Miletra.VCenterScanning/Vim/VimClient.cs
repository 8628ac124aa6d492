using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Miletra.VCenterScanning.Domain;
using Miletra.VCenterScanning.Soap;
using Miletra.VCenterScanning.Vim.Communication;
using Miletra.VCenterScanning.Vim.MessageBuilders;
using Miletra.VCenterScanning.Vim.Model;
using Microsoft.Extensions.Logging;

namespace Miletra.VCenterScanning.Vim;

/// <summary>
/// The vim25 SOAP transport: posts each request to <c>{BaseAddress}sdk</c> and reads the answer or the
/// SOAP fault. The session cookie the server sets at login is kept by the HttpClient's handler.
/// </summary>
public class VimClient : IVimClient
{
    private const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";
    private readonly HttpClient _httpClient;
    private readonly ILogger _logger;
    private readonly bool _writeXmlResponseToFile;
    private readonly TestXmlResponse _testXmlResponse;
    private readonly ViewMapper _viewMapper;
    private string _apiVersion;

    /// <param name="writeXmlResponseToFile">Keep each response as <c>{temp}/vim-{Request}.xml</c>.</param>
    /// <param name="testXmlResponse">A request type whose response is read from a file instead of the server.</param>
    public VimClient(HttpClient httpClient, ILogger logger, bool writeXmlResponseToFile, TestXmlResponse testXmlResponse)
    {
        _httpClient = httpClient;
        _logger = logger;
        _writeXmlResponseToFile = writeXmlResponseToFile;
        _testXmlResponse = testXmlResponse;
        _viewMapper = new ViewMapper(logger);
    }

    /// <summary>Fetch only <see cref="MinimalPropertyPaths"/> instead of every property.</summary>
    public bool UseMinimalPropertySet { get; set; }

    public ServiceContent ServiceContent { get; private set; }

    public VimVersion Version { get; set; }

    public async Task<VimVersion> Connect(CancellationToken cancellationToken = default)
    {
        var response = await Send<RetrieveServiceContentRequest, RetrieveServiceContentResponse>(
            new RetrieveServiceContentRequest { This = new ManagedObjectReference { Type = "ServiceInstance", Value = "ServiceInstance" } },
            cancellationToken).ConfigureAwait(false);
        ServiceContent = response.Value ?? throw new VimException("The server sent no service content.", null);
        _apiVersion = ServiceContent.About?.ApiVersion;
        Version = ToVimVersion(_apiVersion);
        return Version;
    }

    public Task<LoginResponse> Login(string userName, string password, CancellationToken cancellationToken = default)
        => Send<LoginRequest, LoginResponse>(
            new LoginRequest { This = Connected().SessionManager, UserName = userName, Password = password }, cancellationToken);

    public Task<LogoutResponse> Logout(CancellationToken cancellationToken = default)
        => Send<LogoutRequest, LogoutResponse>(new LogoutRequest { This = Connected().SessionManager }, cancellationToken);

    public async Task<IList<TEntity>> FindEntities<TEntity>(CancellationToken cancellationToken = default) where TEntity : class
    {
        var request = new RetrievePropertiesRequest
        {
            This = Connected().PropertyCollector,
            SpecSet = [InventorySpecBuilder.ForType(ServiceContent.RootFolder, typeof(TEntity).Name, UseMinimalPropertySet)]
        };
        var response = await Send<RetrievePropertiesRequest, RetrievePropertiesResponse>(request, cancellationToken).ConfigureAwait(false);
        return _viewMapper.GetData<TEntity>(this, response.ReturnVal).ToList();
    }

    /// <summary><c>OptionManager.QueryOptions</c> on the service's setting manager; null when the server has no such option.</summary>
    public async Task<string> QueryOption(string name, CancellationToken cancellationToken = default)
    {
        XmlElement body;
        try
        {
            body = await SendRaw(new QueryOptionsRequest { This = Connected().Setting, Name = name }, cancellationToken).ConfigureAwait(false);
        }
        catch (VimException ex)
        {
            _logger.LogDebug("Option {Name} is not available: {Message}", name, ex.Message);
            return null;
        }

        var value = body.GetElementsByTagName("value", Constants.ViServerTns);
        return value.Count > 0 ? value[0].InnerText : null;
    }

    private ServiceContent Connected() => ServiceContent ?? throw new InvalidOperationException("Connect must run first.");

    private async Task<TResponse> Send<TRequest, TResponse>(TRequest request, CancellationToken cancellationToken)
    {
        var body = await SendRaw(request, cancellationToken).ConfigureAwait(false);
        // property values typed as references deserialize to ManagedObjectReference, all others stay XML for the ViewMapper
        var serializer = new XmlSerializer(typeof(TResponse), null, [typeof(ManagedObjectReference)],
            new XmlRootAttribute(body.LocalName) { Namespace = Constants.ViServerTns }, Constants.ViServerTns);
        using var reader = new XmlNodeReader(body);
        return (TResponse)serializer.Deserialize(reader);
    }

    /// <summary>The first element of the response's SOAP body; a SOAP fault is thrown as <see cref="VimException"/>.</summary>
    private async Task<XmlElement> SendRaw<TRequest>(TRequest request, CancellationToken cancellationToken)
    {
        string xml;
        if (_testXmlResponse?.RequestType == typeof(TRequest))
        {
            xml = await File.ReadAllTextAsync(_testXmlResponse.XmlPath, cancellationToken).ConfigureAwait(false);
        }
        else
        {
            using var message = new HttpRequestMessage(HttpMethod.Post, "sdk")
            {
                Content = new StringContent(SoapRequestBuilder.GetSoapXml(request), Encoding.UTF8, "text/xml")
            };
            message.Headers.Add("SOAPAction", string.IsNullOrEmpty(_apiVersion) ? Constants.ViServerTns : $"{Constants.ViServerTns}/{_apiVersion}");
            using var response = await _httpClient.SendAsync(message, cancellationToken).ConfigureAwait(false);
            xml = await response.Content.ReadAsStringAsync(cancellationToken).ConfigureAwait(false);
            // a fault comes with status 500; any other failure carries no SOAP answer
            if (!response.IsSuccessStatusCode && !xml.Contains("Fault", StringComparison.Ordinal))
                response.EnsureSuccessStatusCode();
        }

        if (_writeXmlResponseToFile)
            await File.WriteAllTextAsync(Path.Combine(Path.GetTempPath(), $"vim-{typeof(TRequest).Name}.xml"), xml, cancellationToken).ConfigureAwait(false);

        var document = new XmlDocument();
        document.LoadXml(xml);
        var namespaces = new XmlNamespaceManager(document.NameTable);
        namespaces.AddNamespace("soapenv", SoapNamespace);
        var body = document.SelectSingleNode("/soapenv:Envelope/soapenv:Body", namespaces)?.ChildNodes.OfType<XmlElement>().FirstOrDefault()
                   ?? throw new SoapException("Client", "The response has no SOAP body.", null);
        if (body.LocalName == "Fault" && body.NamespaceURI == SoapNamespace)
            throw ReadFault(body);
        return body;
    }

    private static Exception ReadFault(XmlElement faultElement)
    {
        SoapFault fault;
        using (var reader = new XmlNodeReader(faultElement))
            fault = (SoapFault)new XmlSerializer(typeof(SoapFault)).Deserialize(reader);

        // vim25 puts the typed fault (e.g. InvalidLoginFault) into <detail>
        var detail = faultElement.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.LocalName == "detail")
            ?.ChildNodes.OfType<XmlElement>().FirstOrDefault();
        if (detail is null)
            return new SoapException(fault.Code, fault.String, fault.Actor);
        return new VimException(fault.String, new MethodFault { DynamicType = detail.LocalName });
    }

    /// <summary>"7.0.3.0" gives Vim70: the highest known version not above the server's API version.</summary>
    private static VimVersion ToVimVersion(string apiVersion)
    {
        if (!System.Version.TryParse(apiVersion, out var server) && !System.Version.TryParse(apiVersion + ".0", out server))
            return VimVersion.Vim25;
        return Enum.GetValues<VimVersion>()
            .Where(v => new System.Version(v.ToString()[3] - '0', v.ToString()[4] - '0') <= server)
            .DefaultIfEmpty(VimVersion.Vim25)
            .Max();
    }
}
