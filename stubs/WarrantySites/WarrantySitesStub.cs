// Stand-in for the manufacturers' warranty support sites the scanning service's warranty scrape (WarrantyScraper) requests,
// all on one HTTPS address on 127.0.0.1: HP's warranty result page and HPE's warranty search, Lenovo's product look-up and
// warranty page and its older warranty status page, IBM's warranty page, Fujitsu's product check (with its token page and
// session cookie) and Dynabook's warranty answer. Each answers from the data folder it is given: a JSON file per site
// family (hp.json, lenovo.json, ibm.json, fujitsu.json, dynabook.json), a product per serial number with its product number
// or machine type, country, ship and purchase dates and its warranties; a serial the file does not hold gets the site's
// "not found" answer. The pages carry the elements, ids and date forms the scraper's parsers look for.
using System.Globalization;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

namespace WarrantySites;

/// <summary>One warranty of a product: its service type and first and last day (yyyy-MM-dd).</summary>
public sealed record Coverage(string Type, string Start, string End);

/// <summary>A product as a site knows it by serial: product number / machine type, purchase country, dates, warranties.</summary>
public sealed record Product(string Model, string Country, string ShipDate, string PurchaseDate, List<Coverage> Warranties);

public sealed class WarrantySitesStub : IAsyncDisposable
{
    private static readonly JsonSerializerOptions Json = new() { PropertyNameCaseInsensitive = true };
    private readonly string _dataDir;
    private readonly Dictionary<string, string> _tokens = [];
    private readonly WebApplication _app;

    /// <param name="dataDir">The folder holding the sites' JSON files.</param>
    /// <param name="port">The port on 127.0.0.1; 0 picks a free one.</param>
    public WarrantySitesStub(string dataDir, X509Certificate2 certificate, int port = 0)
    {
        _dataDir = dataDir;
        if (port == 0)
        {
            var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
        }
        BaseAddress = $"https://127.0.0.1:{port}";
        var builder = WebApplication.CreateSlimBuilder();
        builder.Logging.ClearProviders();
        builder.WebHost.ConfigureKestrel(k => k.Listen(IPAddress.Loopback, port, l => l.UseHttps(certificate)));
        _app = builder.Build();
        _app.Run(Handle);
        _app.StartAsync().GetAwaiter().GetResult();
    }

    /// <summary>The address every site setting points at.</summary>
    public string BaseAddress { get; }

    /// <summary>The requests received: method, path and query.</summary>
    public List<string> Requests { get; } = [];

    private async Task Handle(HttpContext context)
    {
        var request = context.Request;
        var path = request.Path.Value ?? "";
        lock (Requests) Requests.Add($"{request.Method} {path}{request.QueryString}");
        var form = request.HasFormContentType ? (await request.ReadFormAsync()).ToDictionary(f => Uri.UnescapeDataString(f.Key), f => f.Value.ToString()) : new Dictionary<string, string>();
        string query(string name) => request.Query[name].ToString();
        var (type, body) = path switch
        {
            "/us-en/warrantyresult" => ("text/html", HpResult(Find("hp", query("serialNo")), query("sku"))),
            "/hpsc/wc/public/find" => ("text/html", HpeFind(form.GetValueOrDefault("rows[0].item.serialNumber", ""), form.GetValueOrDefault("rows[0].item.productNumber"))),
            "/api/v4/mse/getproducts" or "/api/mse/getproducts" => ("application/json", LenovoProducts(query("productId"))),
            _ when path.StartsWith("/products/") && path.EndsWith("/warranty") => ("text/html", LenovoWarranty(Find("lenovo", path.Split('/')[^2]))),
            "/ibapp/il/WarrantyStatus.jsp" => ("text/html", LenovoStatus(Find("lenovo", form.GetValueOrDefault("serial", "")))),
            _ when path.StartsWith("/support/entry/portal/") => ("text/html", IbmWarranty(Find("ibm", query("serial")), query("type"))),
            "/IndexWarranty.asp" => ("text/html", FujitsuIndex(context)),
            "/ProductCheck/Default.aspx" => ("text/html", FujitsuCheck(context, Find("fujitsu", query("Ident")))),
            "/support/warrantyResults" => ("application/json", DynabookResult(Find("dynabook", form.GetValueOrDefault("sno", "")))),
            _ => (null, null),
        };
        if (body == null)
        {
            context.Response.StatusCode = 404;
            return;
        }
        context.Response.ContentType = type + "; charset=utf-8";
        await context.Response.WriteAsync(body, Encoding.UTF8);
    }

    /// <summary>The product of this serial in the site family's file, or null.</summary>
    private Product Find(string site, string serial)
    {
        var file = Path.Combine(_dataDir, site + ".json");
        if (string.IsNullOrWhiteSpace(serial) || !File.Exists(file)) return null;
        var products = JsonSerializer.Deserialize<Dictionary<string, Product>>(File.ReadAllText(file), Json)!;
        return products.FirstOrDefault(p => p.Key.Equals(serial.Trim(), StringComparison.OrdinalIgnoreCase)).Value;
    }

    private static string Date(string isoDate, string format) =>
        DateTime.ParseExact(isoDate, "yyyy-MM-dd", CultureInfo.InvariantCulture).ToString(format, CultureInfo.InvariantCulture);

    private static string Page(string body) => $"<!DOCTYPE html>\n<html><head><title>Warranty</title></head><body>\n{body}\n</body></html>";

    private static bool Matches(Product product, string model) => string.IsNullOrEmpty(model) || model.Equals(product.Model, StringComparison.OrdinalIgnoreCase);

    // HP: serial and product number (sku); the first warranty in warrantyResultBase, the others in panelExtendedAdditional_1, _2 …,
    // each value in the col-lg-17 cell beside its "key" label, dates as "MMMM dd, yyyy"
    private static string HpResult(Product product, string sku)
    {
        if (product == null || !Matches(product, sku))
            return Page("<div class=\"search-error\">This product cannot be identified using the serial number alone.</div>");
        string row(string label, string value) =>
            $"<div class=\"info-row\"><div class=\"col-lg-7\"><div class=\"label\"><span class=\"key\">{label}</span></div></div><div class=\"col-lg-17\">{WebUtility.HtmlEncode(value)}</div></div>";
        string block(Coverage w) => row("Service type", w.Type) + row("Start date", Date(w.Start, "MMMM dd, yyyy")) + row("End date", Date(w.End, "MMMM dd, yyyy"));
        return Page($"<div id=\"warrantyResultBase\">{block(product.Warranties[0])}</div>" +
            string.Concat(product.Warranties.Skip(1).Select((w, i) => $"\n<div id=\"panelExtendedAdditional_{i + 1}\">{block(w)}</div>")));
    }

    // HPE: a table per serial, a row per warranty ending in service type, start, end ("MMM d, yyyy") and status
    private string HpeFind(string serial, string productNumber)
    {
        var product = Find("hp", serial);
        if (product == null || !Matches(product, productNumber))
            return Page("<p class=\"hpui-no-results\">No results were found.</p>");
        var rows = product.Warranties.Select(w =>
            $"<tr><td>{WebUtility.HtmlEncode(w.Type)}</td><td>{Date(w.Start, "MMM d, yyyy")}</td><td>{Date(w.End, "MMM d, yyyy")}</td><td>Active</td></tr>");
        return Page($"<table title=\"Table with summary of details for SN - {WebUtility.HtmlEncode(serial)}\"><thead><tr><th>Service type</th><th>Start date</th>" +
                    $"<th>End date</th><th>Status</th></tr></thead><tbody>{string.Concat(rows)}</tbody></table>");
    }

    // Lenovo's product look-up: the products the serial matches, their Id the path of the product's support pages (machine type/serial)
    private string LenovoProducts(string serial)
    {
        var product = Find("lenovo", serial);
        var list = new JsonArray();
        if (product != null) list.Add(new JsonObject { ["Id"] = $"{product.Model}/{serial.Trim()}", ["Name"] = product.Model, ["Serial"] = serial.Trim() });
        return list.ToJsonString();
    }

    // Lenovo's warranty page: the warranties in the page's ds_warranties script variable, under BaseWarranties (its other groups empty)
    private static string LenovoWarranty(Product product)
    {
        var warranties = new JsonArray();
        foreach (var w in product?.Warranties ?? [])
            warranties.Add(new JsonObject { ["CatalogDescription"] = w.Type, ["StartDate"] = w.Start, ["EndDate"] = w.End, ["CountryCode"] = product.Country });
        var data = new JsonObject { ["BaseWarranties"] = warranties };
        foreach (var group in new[] { "UpmaWarranties", "AodWarranties", "SaeWarranties", "ContractWarranties", "InstantWarranties", "OtherServices" })
            data[group] = new JsonArray();
        return "<!DOCTYPE html>\n<html><head><script>\nwindow.ds_product = {\"Name\":\"" + product?.Model + "\"};\n" +
               "window.ds_warranties = window.ds_warranties || " + data.ToJsonString() + ";</script></head><body><div id=\"app\"></div></body></html>";
    }

    // Lenovo's older warranty status page: the location, then a table per warranty (status, description, end date)
    private static string LenovoStatus(Product product)
    {
        if (product == null)
            return Page("<p class=\"error\">Information for warranty was not found.</p>");
        var tables = product.Warranties.Select(w =>
            $"<div class=\"warranty\"><table><tr><td><b>Status:</b> {(DateTime.Parse(w.End, CultureInfo.InvariantCulture) >= DateTime.Today ? "Active" : "Expired")}</td></tr>" +
            $"<tr><td><b>Description:</b></td></tr><tr><td>{WebUtility.HtmlEncode(w.Type)}</td></tr><tr><td><b>End Date:</b>&nbsp;{w.End}</td></tr></table></div>");
        return Page($"<table><tr><td><b>Location:</b></td><td></td><td>{product.Country}</td></tr></table>\n{string.Concat(tables)}");
    }

    // IBM: the warranty results table (a header tbody, then a tbody per warranty: type, end date, country, description<br>service);
    // an unknown serial or a type that does not match is the MachineTypeSerialNotFound error
    private static string IbmWarranty(Product product, string type)
    {
        if (product == null || !Matches(product, type))
            return Page("<p class=\"ibm-error\"><strong>MachineTypeSerialNotFound</strong></p>");
        var bodies = product.Warranties.Select(w =>
            $"<tbody><tr><td>{product.Model}</td><td>{w.End}</td><td>{product.Country}</td><td>Warranty<br>{WebUtility.HtmlEncode(w.Type)}</td></tr></tbody>");
        return Page($"<table summary=\"Warranty results\"><tbody><tr><th>Type</th><th>Expiration date</th><th>Location</th><th>Service</th></tr></tbody>{string.Concat(bodies)}</table>");
    }

    // Fujitsu's token page: a session cookie and the token of that session in the page's script
    private string FujitsuIndex(HttpContext context)
    {
        var session = Guid.NewGuid().ToString("N");
        var token = Guid.NewGuid().ToString("N")[..12];
        lock (_tokens) _tokens[session] = token;
        context.Response.Cookies.Append("ASPSESSIONID", session);
        return $"<html><head><script>\nvar warrantyConfig = {{\n\tToken: '{token}'\n}};\n</script></head><body><form id=\"indexwarranty\"></form></body></html>";
    }

    // Fujitsu's product check: with the session's token, the warranty as input values (first use, end date, service type)
    private string FujitsuCheck(HttpContext context, Product product)
    {
        string token = null;
        lock (_tokens) if (context.Request.Cookies.TryGetValue("ASPSESSIONID", out var session)) _tokens.TryGetValue(session, out token);
        if (token == null || token != context.Request.Query["Token"])
            return Page("<p>Your session has expired. Please start the warranty check again.</p>");
        if (product == null)
            return Page("<p>The product could not be found.</p><input id=\"Ident\" name=\"Ident\" Value=\"\">");
        var w = product.Warranties[0];
        return Page($"<input id=\"Ident\" name=\"Ident\" Value=\"{context.Request.Query["Ident"]}\"><input id=\"Firstuse\" Value=\"{w.Start}\">" +
                    $"<input id=\"WarrantyEndDate\" Value=\"{w.End}\"><input id=\"STyp\" Value=\"{WebUtility.HtmlEncode(w.Type)}\">");
    }

    // Dynabook: the product's warranty as JSON (purchase date, on-site start, ship date, expiry, country)
    private static string DynabookResult(Product product)
    {
        if (product == null)
            return new JsonObject { ["errorMessage"] = "The serial number was not found." }.ToJsonString();
        var w = product.Warranties[0];
        return new JsonObject
        {
            ["commonBean"] = new JsonObject
            {
                ["warranty"] = w.Type, ["countryPurchased"] = product.Country, ["shipDate"] = product.ShipDate + " 00:00:00",
                ["customerPurchaseDate"] = product.PurchaseDate ?? "", ["warOnsiteDate"] = w.Start, ["warrantyExpiryDate"] = w.End + " 00:00:00",
            },
        }.ToJsonString();
    }

    public async ValueTask DisposeAsync()
    {
        await _app.StopAsync();
        await _app.DisposeAsync();
    }
}
