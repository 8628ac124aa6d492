// Stand-in for a vCenter/ESXi server's vim25 SOAP endpoint: POST https://ADDRESS:443/sdk, answering
// RetrieveServiceContent, Login, Logout, RetrieveProperties and QueryOptions from the inventory the caller
// gives it. Login checks the user and password and sets a session cookie that every later call must carry;
// RetrieveProperties returns the objects of the requested types with all their properties or only those the
// path set names; failures are SOAP faults (InvalidLogin, NotAuthenticated, InvalidName) with status 500.
using System.Net;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

namespace VCenter;

/// <summary>
/// One managed object: its type, its id and its properties by path, each as (xsi:type, inner XML); a single
/// reference is written ("ManagedObjectReference", "Type:id").
/// </summary>
public sealed record VimObject(string Type, string Id, IReadOnlyDictionary<string, (string XsiType, string Xml)> Properties);

public sealed class VCenterStub : IAsyncDisposable
{
    private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/", Vim = "urn:vim25";
    private const string Xsi = "http://www.w3.org/2001/XMLSchema-instance";
    private readonly string _user, _password, _aboutXml;
    private readonly IReadOnlyList<VimObject> _inventory;
    private readonly IReadOnlyDictionary<string, string> _options;
    private readonly HashSet<string> _sessions = [];
    private readonly WebApplication _app;

    /// <param name="aboutXml">The inner XML of the service's AboutInfo (name, fullName, apiVersion, …).</param>
    /// <param name="options">The advanced settings QueryOptions answers.</param>
    public VCenterStub(IPAddress address, X509Certificate2 certificate, string user, string password,
        string aboutXml, IReadOnlyList<VimObject> inventory, IReadOnlyDictionary<string, string> options)
    {
        (_user, _password, _aboutXml, _inventory, _options) = (user, password, aboutXml, inventory, options);
        var builder = WebApplication.CreateSlimBuilder();
        builder.Logging.ClearProviders();
        builder.WebHost.ConfigureKestrel(k => k.Listen(address, 443, l => l.UseHttps(certificate)));
        _app = builder.Build();
        _app.MapPost("/sdk", Handle);
        _app.StartAsync().GetAwaiter().GetResult();
    }

    /// <summary>The method names received, in order.</summary>
    public List<string> Calls { get; } = [];

    private async Task Handle(HttpContext context)
    {
        var request = (await XDocument.LoadAsync(context.Request.Body, LoadOptions.None, context.RequestAborted)).Root!.Element(Soap + "Body")!.Elements().First();
        lock (Calls) Calls.Add(request.Name.LocalName);
        context.Request.Cookies.TryGetValue("vmware_soap_session", out var session);
        bool known;
        session = session?.Trim('"');
        lock (_sessions) known = session is not null && _sessions.Contains(session);

        XElement answer = request.Name.LocalName switch
        {
            "RetrieveServiceContent" => Returnval(request, new XElement(Vim + "rootFolder", new XAttribute("type", "Folder"), "group-d1"),
                new XElement(Vim + "propertyCollector", new XAttribute("type", "PropertyCollector"), "propertyCollector"),
                XElement.Parse($"<about xmlns=\"urn:vim25\">{_aboutXml}</about>"),
                new XElement(Vim + "setting", new XAttribute("type", "OptionManager"), "VpxSettings"),
                new XElement(Vim + "sessionManager", new XAttribute("type", "SessionManager"), "SessionManager")),
            "Login" when Child(request, "userName") == _user && Child(request, "password") == _password => Login(context, request),
            "Login" => Fault("Cannot complete login due to an incorrect user name or password.", "InvalidLogin"),
            _ when !known => Fault("The session is not authenticated.", "NotAuthenticated"),
            "Logout" => Logout(session, request),
            "RetrieveProperties" => RetrieveProperties(request),
            "QueryOptions" => _options.TryGetValue(Child(request, "name") ?? "", out var value)
                ? Returnval(request, new XElement(Vim + "key", Child(request, "name")), Typed("value", "xsd:string", SecurityElement.Escape(value)))
                : Fault("A specified parameter was not correct: name", "InvalidName"),
            _ => Fault("Unsupported method " + request.Name.LocalName, "NotSupported"),
        };

        var fault = answer.Name == Soap + "Fault";
        context.Response.StatusCode = fault ? 500 : 200;
        context.Response.ContentType = "text/xml; charset=utf-8";
        var envelope = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soapenv", Soap.NamespaceName),
            new XAttribute(XNamespace.Xmlns + "xsd", "http://www.w3.org/2001/XMLSchema"), new XAttribute(XNamespace.Xmlns + "xsi", Xsi),
            new XElement(Soap + "Body", answer));
        await context.Response.WriteAsync(envelope.ToString(SaveOptions.DisableFormatting), Encoding.UTF8);
    }

    private XElement Login(HttpContext context, XElement request)
    {
        var session = Guid.NewGuid().ToString();
        lock (_sessions) _sessions.Add(session);
        context.Response.Headers.SetCookie = $"vmware_soap_session=\"{session}\"; Path=/; HttpOnly; Secure";
        return Returnval(request, new XElement(Vim + "key", session), new XElement(Vim + "userName", _user), new XElement(Vim + "fullName", _user));
    }

    private XElement Logout(string session, XElement request)
    {
        lock (_sessions) _sessions.Remove(session);
        return new XElement(Vim + (request.Name.LocalName + "Response"));
    }

    private XElement RetrieveProperties(XElement request)
    {
        var response = new XElement(Vim + "RetrievePropertiesResponse");
        foreach (var propSet in request.Descendants().Where(e => e.Name.LocalName == "propSet"))
        {
            var type = Child(propSet, "type");
            var all = string.Equals(Child(propSet, "all"), "true", StringComparison.OrdinalIgnoreCase);
            var paths = propSet.Elements().Where(e => e.Name.LocalName == "pathSet").Select(e => e.Value).ToList();
            foreach (var item in _inventory.Where(o => o.Type == type))
                response.Add(new XElement(Vim + "returnval",
                    new XElement(Vim + "obj", new XAttribute("type", item.Type), item.Id),
                    item.Properties.Where(p => all || paths.Any(path => p.Key == path || p.Key.StartsWith(path + ".")))
                        .Select(p => new XElement(Vim + "propSet", new XElement(Vim + "name", p.Key), Typed("val", p.Value.XsiType, p.Value.Xml)))));
        }
        return response;
    }

    private static string Child(XElement element, string localName)
        => (string)element.Elements().FirstOrDefault(e => e.Name.LocalName == localName);

    private static XElement Returnval(XElement request, params object[] content)
        => new(Vim + (request.Name.LocalName + "Response"), new XElement(Vim + "returnval", content));

    private static XElement Typed(string name, string xsiType, string innerXml)
        => xsiType == "ManagedObjectReference" && innerXml.Split(':') is [var type, var id]
            ? new XElement(Vim + name, new XAttribute("type", type), new XAttribute(XName.Get("type", Xsi), xsiType), id)
            : XElement.Parse($"<{name} xmlns=\"urn:vim25\" xmlns:xsi=\"{Xsi}\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xsi:type=\"{xsiType}\">{innerXml}</{name}>");

    private static XElement Fault(string message, string faultType)
        => new(Soap + "Fault", new XElement("faultcode", "ServerFaultCode"), new XElement("faultstring", message),
            new XElement("detail", new XElement(Vim + (faultType + "Fault"), new XAttribute(XName.Get("type", Xsi), faultType))));

    public async ValueTask DisposeAsync()
    {
        await _app.StopAsync();
        await _app.DisposeAsync();
    }
}
