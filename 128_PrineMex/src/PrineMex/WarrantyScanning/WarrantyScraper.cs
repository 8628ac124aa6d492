/*
 * Looks up hardware warranty records for a scanned asset by querying vendor support sites over
 * HTTP and turning the returned HTML or JSON into Warranty objects. The public GetWarranty
 * classifies the asset's Manufacturer string, picks the serial, model and SKU values that vendor
 * needs, and dispatches to one per-vendor routine. Some of those routines fall back to a second
 * endpoint, or to another vendor's routine, when the first yields nothing. Every request goes
 * through the shared GetHtmlDocument helpers or GetProductInformation, which use the Proxy and
 * TimeOut set through SetProxy, and dates are parsed by GetDate with a format per vendor. Failures
 * are raised as ScrapingException, whose flags the public entry point reads to decide what to log
 * before rethrowing.
 */
using HtmlAgilityPack;
using PrineMex.BL;
using PrineMex.Domain.Scanning;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Strings;
using PrineMex.Utilities.URI;
using Miletra.WarrantyScanning;
using Miletra.WarrantyScanning.Helper;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization.Json;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;

namespace PrineMex.WarrantyScanning
{
/// <summary>
/// Instances hold mutable state: the proxy settings and the time of the last HPE request. The
/// spacing between HPE requests is therefore only kept per instance, and concurrent calls on one
/// instance share that timestamp.
/// </summary>
public class WarrantyScraper : IWarrantyScraper, IHasProxySettings
{
    /// <summary>
    /// Default request timeout in milliseconds (100000 ms = 100 s), used when no proxy is
    /// configured; it is converted with TimeSpan.FromMilliseconds before being set on each
    /// HttpClient.
    /// </summary>
    private const int DefaultTimeout = 100000;

    /// <summary>
    /// Manufacturers for which SupportedMonitorManufacturer reports true; entries are matched
    /// against the result of GetManufacturer.
    /// </summary>
    private static readonly List<WarrantyManufacturer> _maSupportedManufacturers = new List<WarrantyManufacturer>
    {
        WarrantyManufacturer.Hp,
        WarrantyManufacturer.HpMonitor
    };
    /// <summary>
    /// Top-level property names of the Lenovo ds_warranties JSON object. Each is read as an array
    /// of warranty entries, and a name that is absent or malformed is logged and skipped without
    /// stopping the others.
    /// </summary>
    private readonly string[] _maKeys =
    {
        "BaseWarranties", "UpmaWarranties", "AodWarranties", "SaeWarranties", "ContractWarranties",
        "InstantWarranties", "OtherServices"
    };

    /// <summary>
    /// Supplies the database clock, used both to space HPE requests and to measure elapsed time in
    /// connection error messages.
    /// </summary>
    private readonly IDateTimeService _mDateTimeService;
    private readonly IScanConfig _mScanConfig;
    /// <summary>
    /// Time of the last HPE systemboard request. It starts at DateTime(0), the year 1, so the first
    /// request computes a large negative wait and does not sleep.
    /// </summary>
    private DateTime _maLastScrapeTime = new DateTime(0);
		
    /// <summary>
    /// Starts with no proxy and the default timeout by chaining to the private constructor with a
    /// null address. Either null dependency throws ArgumentNullException.
    /// </summary>
    public WarrantyScraper(IDateTimeService dateTimeService, IScanConfig scanConfig)
        : this(null, 0, DefaultTimeout)
    {
        _mDateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        _mScanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
    }

    /// <summary>
    /// Reached only through the public constructor; a null address and port 0 make SetProxy take
    /// its no-proxy branch.
    /// </summary>
    private WarrantyScraper(string address, int port, int timeout)
    {
        SetProxy(address, port, timeout);
    }

    /// <summary>
    /// The base address of a vendor's support site: the appSetting "WarrantySite:" + the site's host, else https://host.
    /// </summary>
    private static string Site(string host) => ConfigurationReader.GetStringSetting("WarrantySite:" + host, "https://" + host);

    public IWebProxy Proxy { get; private set; }
    public int TimeOut { get; private set; }
    /// <summary>
    /// Replaces the proxy used by every later request. A blank address or a port of zero or less
    /// clears the proxy and resets TimeOut to the default, ignoring proxyTimeout. Otherwise
    /// proxyTimeout becomes the timeout for every request made afterwards.
    /// </summary>
    public void SetProxy(string proxyAddress, int proxyPort, int proxyTimeout, string login = null, string password = null, string domain = null)
    {
        if (string.IsNullOrWhiteSpace(proxyAddress) || proxyPort <= 0)
        {
            Proxy = null;
            TimeOut = DefaultTimeout;
            return;
        }
        TimeOut = proxyTimeout;
        Proxy = new WebProxy(proxyAddress, proxyPort);
        // Credentials are attached only when both login and password are non-blank; domain may be
        // null.
        if (!string.IsNullOrWhiteSpace(login) && !string.IsNullOrWhiteSpace(password))
        {
            Proxy.Credentials = new NetworkCredential(login, password.StringToSecureString(), domain);
        }
    }

    #region [GetWarrantyMethods]
    /// <summary>
    /// Public entry point: resolves the vendor, extracts the identifiers it needs and dispatches. A
    /// ScrapingException is logged unless its Incomplete flag is set, with the full exception when
    /// LogException is set or only its message otherwise, and is then rethrown unchanged. Any other
    /// exception is wrapped as "Unknown error" without being logged here, for example a
    /// NullReferenceException raised by GetNumbers for a null serial.
    /// </summary>
    public List<Warranty> GetWarranty(NormalWarranty assetWarranty, IScanConfig scanConfig, bool forceManufacturer = false)
    {
        try
        {
            IScanningAsset asset = assetWarranty.ScanningAsset;
            WarrantyManufacturer manufacturer = GetManufacturer(asset);
            string[] serialAndMore = GetNumbers(asset, manufacturer);

            return GetWarranty(manufacturer, serialAndMore, assetWarranty);
        }
        catch (ScrapingException e)
        {
            if (!e.Incomplete)
            {
                if (e.LogException)
                {
                    Logger.LogSection(LogSection.WarrantyScraper, LogLevel.Exception, assetWarranty.ScanningAsset, e,
                        "Warranty scraper exception");
                }
                else
                {
                    Logger.LogSection(LogSection.WarrantyScraper, LogLevel.Exception, assetWarranty.ScanningAsset,
                        "Warranty scraper exception: " + e.Message);
                }
            }
            throw;
        }
        catch (Exception e)
        {
            // The last flag is the one WithRetryFlag reads back as RequestSent, so an unexpected
            // failure is reported with RequestSent set.
            throw new ScrapingException("Unknown error", e, false, true, false, true);
        }
    }


    /// <summary>
    /// Maps the vendor to its scraper and passes the positions of serialAndMore that GetNumbers
    /// fills for that vendor. Lenovo gets serial, bracketed model type and SystemSKU; IBM gets
    /// serial and model type; Fujitsu and Toshiba get only the serial; HP gets the whole array.
    /// </summary>
    private List<Warranty> GetWarranty(WarrantyManufacturer manufacturer, string[] serialAndMore, NormalWarranty assetWarranty)
    {
        switch (manufacturer)
        {
            case WarrantyManufacturer.Hp:
                Logger.LogSection(LogSection.WarrantyScraper, LogLevel.Verbose, assetWarranty.ScanningAsset, "Get HP warranty.");
                return GetWarrantyHP(serialAndMore, assetWarranty);
            case WarrantyManufacturer.Lenovo:
                Logger.LogSection(LogSection.WarrantyScraper, LogLevel.Verbose,
                    assetWarranty.ScanningAsset, "Get Lenovo warranty.");
                return GetWarrantyLenovo(serialAndMore[0], serialAndMore[1], serialAndMore[2], assetWarranty.ScanningAsset);
            case WarrantyManufacturer.Ibm:
                Logger.LogSection(LogSection.WarrantyScraper, LogLevel.Verbose,
                    assetWarranty.ScanningAsset, "Get IBM warranty.");
                return GetWarrantyIbm(serialAndMore[0], serialAndMore[1], assetWarranty.ScanningAsset);
            case WarrantyManufacturer.Fujitsu:
                Logger.LogSection(LogSection.WarrantyScraper, LogLevel.Verbose,
                    assetWarranty.ScanningAsset, "Get Fujitsu warranty.");
                return GetWarrantyFujitsu(serialAndMore[0]);
            case WarrantyManufacturer.Toshiba:
                Logger.LogSection(LogSection.WarrantyScraper, LogLevel.Verbose,
                    assetWarranty.ScanningAsset, "Get Toshiba warranty.");
                // Set before the Dynabook request, so the flag is already on the warranty record
                // even if scraping then throws.
                assetWarranty.ForceStartDate = true;
                return GetWarrantyDynabook(serialAndMore[0]);
            default:
                // Unknown and any vendor without a branch here end as a ScrapingException rather
                // than an empty result.
                throw new ScrapingException("Unknown manufacturer", null, true, true, false, false);
        }
    }

    /// <summary>
    /// Tries support.hp.com with serial and SKU first, then the HPE systemboard lookup, and returns
    /// the first non-empty list. If both come back empty, the last ScrapingException seen is
    /// rethrown, marked as sent when the systemboard request completed. Only when neither step
    /// threw is an empty list returned.
    /// </summary>
    private List<Warranty> GetWarrantyHP(IReadOnlyList<string> serialAndMore, NormalWarranty assetWarranty)
    {
        // The asset is taken out of the rate-limited set before a new attempt, so it is no longer
        // listed there while this lookup runs.
        if (WarrantyScanningService.RateLimitedWarranties.ContainsKey(assetWarranty.ScanningAsset.AssetUnique))
        {
            WarrantyScanningService.RateLimitedWarranties.TryRemove(assetWarranty.ScanningAsset.AssetUnique, out NormalWarranty outVariable);
        }

        ScrapingException hpException = null;
        List<Warranty> warranties = null;
        // GetNumbers returns two entries for HP (serial and SystemSKU), so this step is skipped
        // only for a shorter or null array. A failure here is kept, and the systemboard lookup
        // still runs.
        if (serialAndMore != null && serialAndMore.Count > 1)
        {
            try
            {
                warranties = GetHPWarranty(serialAndMore[0], serialAndMore[1]);
                // An empty result falls through to the systemboard lookup instead of being
                // returned.
                if (!warranties.IsNullOrEmpty())
                {
                    return warranties;
                }
            }
            catch (ScrapingException ex)
            {
                hpException = ex;
            }
        }


        // Stays false whenever the systemboard call throws, including when it throws before
        // sending anything because the serial is blank.
        var systemboardRequestSent = false;
        try
        {
            warranties = GetWarrantyHpSystemboard(assetWarranty.ScanningAsset);
            systemboardRequestSent = true;
        }
        catch (ScrapingException e)
        {
            hpException = e;
        }

        if (!warranties.IsNullOrEmpty())
        {
            return warranties;
        }

        // Example: the HP site threw a parsing error with RequestSent false, and the systemboard
        // call completed with no rows; the exception is rebuilt with RequestSent true. If the
        // systemboard call itself threw, its exception replaced the first and is passed on
        // unchanged.
        ScrapingException changedException = WithRetryFlag(hpException, systemboardRequestSent);
        if (changedException != null)
        {
            throw changedException;
        }

        Logger.LogSection(LogSection.WarrantyScraper, LogLevel.Verbose, assetWarranty.ScanningAsset, "No warranty found.");
        return new List<Warranty>();
    }

    #region [GetHpWarrantyMethods]
    /// <summary>
    /// Queries the HP warranty result page with serial and SKU, both of which must be non-blank.
    /// Base warranties come from the warrantyResultBase block, then extended panels numbered from 1
    /// are read in order until one is missing. Any failure becomes a parsing error that names the
    /// URL, including a connection error from GetHtmlDocument or a date that does not parse.
    /// </summary>
    private List<Warranty> GetHPWarranty(string serial, string monitorModel)
    {
        if (string.IsNullOrWhiteSpace(serial))
        {
            throw new ScrapingException("No serial found", null, true, true, false, false);
        }
        if (string.IsNullOrWhiteSpace(monitorModel))
        {
            throw new ScrapingException("No systemSku found", null, true, true, false, false);
        }
        List<Warranty> w = new List<Warranty>();

        string m_Url = Site("support.hp.com") + "/us-en/warrantyresult?serialNo=" + serial + "&sku=" + monitorModel;
        try
        {

            HtmlDocument doc = GetHtmlDocument(m_Url);
            HtmlNodeCollection nodes = doc.DocumentNode.SelectNodes("//div[@id='warrantyResultBase']//span[contains(@class, 'key')]");

            // No base warranty keys means the page has no result; the empty list makes
            // GetWarrantyHP go on to the systemboard lookup.
            if (nodes == null || nodes.Count <= 0)
            {
                return w;
            }

            Parse_HP_Warranty(w, nodes);

            bool found = true;
            bool foundInPanel = false;
            int panelNumber = 1;
            // found is cleared on the first pass and not set again, so the loop continues only
            // while foundInPanel is true. Example: panels _1 and _2 exist and _3 does not; the
            // loop parses _1, then _2, and stops at _3.
            while (found || foundInPanel)
            {
                found = false;

                nodes = doc.DocumentNode.SelectNodes("//div[@id='panelExtendedAdditional_" + panelNumber.ToString() + "']//span[contains(@class, 'key')]");
                if (nodes != null && nodes.Count > 0)
                {
                    panelNumber++;
                    foundInPanel = true;

                    Parse_HP_Warranty(w, nodes);
                }
                else
                {
                    foundInPanel = false;
                }
            }

            return w;

        }
        catch (Exception)
        {
            // The inner exception carries the URL, and the proxy time-out hint is added only when
            // a proxy is set.
            throw new ScrapingException("Parsing error", new Exception("Cannot parse '" + m_Url + "'" +
                (Proxy != null ? "\r\nTry increasing the 'time-out' value for proxy connections." : string.Empty)), false, true, false, true);
        }
    }
	
    /// <summary>
    /// Collects label/value pairs from the key spans and emits one Warranty each time start date,
    /// end date and service type have all been seen, then resets them. Labels are compared
    /// case-insensitively after tabs and CRLF are removed. The value is the first col-lg-17 div
    /// found four levels above the label. Partial sets carry across spans, so the three labels may
    /// come in any order and from different spans.
    /// </summary>
    private static void Parse_HP_Warranty(List<Warranty> w, HtmlNodeCollection nodes)
    {
        var startDate = string.Empty;
        var endDate = string.Empty;
        var serviceType = string.Empty;
				
        foreach (var node in nodes.Select(n => n.ChildNodes))
        {
            for (var i = 0; i < node.Count; i++)
            {
                string text = node[i].InnerText.Replace("\t", string.Empty).Replace("\r\n", string.Empty).Trim();
                if (string.Equals(text, "start date", StringComparison.InvariantCultureIgnoreCase))
                {
                    // Indexing [0] throws when no value div exists; the caller turns that into a
                    // parsing error.
                    startDate =
                        node[i].SelectNodes("../../../..//div[contains(@class, \'col-lg-17\')]")[0].InnerText.Replace(
                            "\t", string.Empty).Replace("\r\n", string.Empty).Trim();
                }
                else if (string.Equals(text, "end date", StringComparison.InvariantCultureIgnoreCase))
                {
                    endDate = node[i].SelectNodes("../../../..//div[contains(@class, \'col-lg-17\')]")[0].InnerText.Replace(
                            "\t", string.Empty).Replace("\r\n", string.Empty).Trim();
                }
                else if (string.Equals(text, "service type", StringComparison.InvariantCultureIgnoreCase))
                {
                    serviceType = node[i].SelectNodes("../../../..//div[contains(@class, \'col-lg-17\')]")[0].InnerText.Replace(
                            "\t", string.Empty).Replace("\r\n", string.Empty).Trim();
                }

                // Checked after every child node, so a warranty is added as soon as its third
                // value arrives; an incomplete set left at the end is not added.
                if (!string.IsNullOrWhiteSpace(startDate) && !string.IsNullOrWhiteSpace(endDate) && !string.IsNullOrWhiteSpace(serviceType))
                {
                    w.Add(new Warranty
                    {
                        ServiceType = serviceType,
                        WarrantyStartDate = GetDate(startDate,
                            WarrantyManufacturer.Hp),
                        WarrantyEndDate = GetDate(endDate,
                            WarrantyManufacturer.Hp)
                    });
                    startDate = string.Empty;
                    endDate = string.Empty;
                    serviceType = string.Empty;
                }
            }
        }
    }
    #endregion

    #region [GetLenovoWarrantyMethods]
    /// <summary>
    /// Resolves a Lenovo product id for the serial through the v4 mse API and scrapes that
    /// product's warranty page. A missing id or any parsing failure is logged at Verbose level and
    /// gives an empty list, so GetWarrantyLenovo moves on to its csp.lenovo.com fallback.
    /// </summary>
    private List<Warranty> GetLenovoWarrantyId(string id, IScanningAsset ScanningAsset)
    {
        var warranties = new List<Warranty>();


        var queryString = Site("pcsupport.lenovo.com") + "/api/v4/mse/";

        var productInformation = GetProductInformation(id, queryString, ScanningAsset);

        // An empty result from the v4 path, whether from a failed request or from the parser,
        // triggers one retry on the /api/mse/ path.
        if (String.IsNullOrEmpty(productInformation))
        {
            queryString = Site("pcsupport.lenovo.com") + "/api/mse/";
            productInformation = GetProductInformation(id, queryString, ScanningAsset);
        }

        if (String.IsNullOrEmpty(productInformation))
        {
            Logger.LogSection(LogSection.WarrantyScraper, LogLevel.Verbose, ScanningAsset, "No ID found on pcsupport.lenovo.com using serial " + id + ".");
            return warranties;
        }

        try
        {
            // Argument order matters: the resolved product id selects the page, and the serial is
            // used only in log messages.
            warranties = ParseLenovoJSONResponse(productInformation, id, ScanningAsset);
        }
        catch (Exception exception)
        {
            Logger.LogSection(LogSection.WarrantyScraper, LogLevel.Verbose, ScanningAsset, exception, "Parsing error contacting " + "pcsupport.lenovo.com" + " using serial " + id + "." + (Proxy != null ? " Try increasing the \'time-out\' value for proxy connections." : string.Empty));
        }

        return warranties;
    }

    /// <summary>
    /// Calls getproducts with the id on the given API base, using the current proxy and timeout. A
    /// non-success status or any exception (timeout, name resolution, parser error) is logged and
    /// gives an empty string, which callers treat as not found. Otherwise the body is passed
    /// through LenovoProductIdParser and its result is returned.
    /// </summary>
    private string GetProductInformation(string id, string queryString, IScanningAsset scanningAsset)
    {
        try
        {
            using (var handler = new HttpClientHandler())
            {
                handler.Proxy = Proxy;
                handler.UseProxy = Proxy != null;
                using (var client = new HttpClient(handler))
                {
                    client.Timeout = TimeSpan.FromMilliseconds(TimeOut);
                    // The async calls are blocked on with GetAwaiter().GetResult(), so the request
                    // runs synchronously on the calling thread.
                    using (var response = client.GetAsync(UriHelper.SetValidProtocolToUrl(queryString, true) + "getproducts?productId=" + id).GetAwaiter().GetResult())
                    {
                        if (!response.IsSuccessStatusCode)
                        {
                            Logger.LogSection(LogSection.WarrantyScraper, LogLevel.Verbose, scanningAsset, $"Error contacting pcsupport.lenovo.com using serial {id}: {(int)response.StatusCode} {response.StatusCode}.");
                            return string.Empty;
                        }

                        return LenovoProductIdParser.Parse(response.Content.ReadAsStringAsync().GetAwaiter().GetResult());
                    }
                }
            }
        }
        catch (Exception exception)
        {
            Logger.LogSection(LogSection.WarrantyScraper, LogLevel.Verbose, scanningAsset, exception,
                $"{"Error contacting pcsupport.lenovo.com using serial"} {id}.{(Proxy != null ? " Try increasing the \'time-out\' value for proxy connections." : string.Empty)}");

            return string.Empty;
        }
    }

    /// <summary>
    /// Loads the product's warranty page, finds the first script containing the "ds_warranties = "
    /// marker and cuts the JSON literal out of it. The 16 added to offsets is the length of that
    /// marker. The 24 below is the length of "window.ds_warranties || ", which is stripped when the
    /// value uses that fallback form. An empty id returns at once, and First throws when no script
    /// has the marker; the caller catches and logs that.
    /// </summary>
    private List<Warranty> ParseLenovoJSONResponse(string id, string serial, IScanningAsset scanningAsset)
    {
        if (string.IsNullOrEmpty(id))
            return new List<Warranty>();

        var warranties = new List<Warranty>();

        var nodes = GetHtmlDocument(UriHelper.SetValidProtocolToUrl(Site("pcsupport.lenovo.com") + "/products/", true) + id + "/warranty?linkTrack=Caps%3ABody_SearchProduct&searchType=6&keyWordSearch=").DocumentNode.Descendants().Where(e => e.Name == "script").ToList();
        if (!nodes.Any())
            return warranties;

        var scriptText = nodes.First(e => e.InnerHtml.IndexOf("ds_warranties = ", StringComparison.InvariantCultureIgnoreCase) > -1).InnerHtml;
        var startOfJSON = scriptText.IndexOf("ds_warranties = ", StringComparison.InvariantCultureIgnoreCase);
        // A positive value bounds the substring taken after the marker; otherwise the text runs to
        // the end of the script.
        var endOfJSON = scriptText.IndexOf(System.Environment.NewLine, startOfJSON + 16, StringComparison.InvariantCultureIgnoreCase) - startOfJSON + 16;
        string rawJSON;
        if (endOfJSON > 0)
        {
            rawJSON = scriptText.Substring(startOfJSON + 16, endOfJSON - 1).Trim();
        }
        else
        {
            rawJSON = scriptText.Substring(startOfJSON + 16);
        }

        if (rawJSON.IndexOf("window.ds_warranties || ", StringComparison.InvariantCultureIgnoreCase) == 0)
        {
            rawJSON = rawJSON.Substring(24);
        }

        // A trailing semicolon is dropped before parsing; an empty remainder gives no warranties.
        rawJSON = rawJSON.Trim().TrimEnd(';');
        if(string.IsNullOrEmpty(rawJSON))
        {
            return warranties;
        }


        // Parsed as dynamic so the static overload can index keys and enumerate arrays without
        // typed models.
        dynamic array = JObject.Parse(rawJSON);
        ParseLenovoJSONResponse(serial, scanningAsset, _maKeys, array, warranties);
			
        return warranties;
    }

    /// <summary>
    /// Walks each key in maKeys and turns every entry that has an end date into a Warranty; entries
    /// without one are skipped, and the start date is optional. Each key has its own try block. A
    /// missing key, whose null value cannot be enumerated, or a bad date logs once and loses only
    /// that key's remaining entries. Entries already added stay in the list.
    /// </summary>
    private static void ParseLenovoJSONResponse(string id, IScanningAsset scanningAsset, string[] maKeys, dynamic array, List<Warranty> warranties)
    {
        foreach (var text in maKeys)
        {
            try
            {
                dynamic value = array[text];
                foreach (dynamic warrantyData in value)
                {
                    if (!warrantyData.ContainsKey(EnumHelper.GetDescription(LenovoWarrantyField.EndDate)))
                    {
                        continue;
                    }

                    var warranty = new Warranty();
                    if (warrantyData.ContainsKey(EnumHelper.GetDescription(LenovoWarrantyField.StartDate)))
                    {
                        warranty.WarrantyStartDate = GetDate(warrantyData[EnumHelper.GetDescription(LenovoWarrantyField.StartDate)].ToString(), WarrantyManufacturer.Lenovo);
                    }

                    warranty.WarrantyEndDate = GetDate(warrantyData[EnumHelper.GetDescription(LenovoWarrantyField.EndDate)].ToString(), WarrantyManufacturer.Lenovo);
                    SetServiceTypeLenovo(warranty, warrantyData);
                    AddPurchaseCountryLenovo(warranty, warrantyData);

                    warranties.Add(warranty);
                }
            }
            catch (Exception exception2)
            {
                Logger.LogSection(LogSection.WarrantyScraper, LogLevel.Verbose, scanningAsset, exception2, $"Parsing error for warranty type \'{text}\' on data retrieved from pcsupport.lenovo.com using serial {id}.");
            }
        }
    }

    /// <summary>
    /// Joins catalog description, comments and system message text, each used only when its key
    /// exists. Only the first two get a trailing space. Example: "Base" and "Depot" with no message
    /// give "Base Depot " with the space kept.
    /// </summary>
    private static void SetServiceTypeLenovo(Warranty warranty, dynamic warrantyObject)
    {
        var serviceType = warrantyObject.ContainsKey(EnumHelper.GetDescription(LenovoWarrantyField.CatalogDescription)) ? warrantyObject[EnumHelper.GetDescription(LenovoWarrantyField.CatalogDescription)] + " " : "";
        var comments = warrantyObject.ContainsKey(EnumHelper.GetDescription(LenovoWarrantyField.Comments)) ? warrantyObject[EnumHelper.GetDescription(LenovoWarrantyField.Comments)] + " " : "";
        var systemMessageText = warrantyObject.ContainsKey(EnumHelper.GetDescription(LenovoWarrantyField.SystemMessageText)) ? warrantyObject[EnumHelper.GetDescription(LenovoWarrantyField.SystemMessageText)] : "";
        warranty.ServiceType = serviceType + comments + systemMessageText;
    }

    /// <summary>
    /// Takes the first of PurchaseCountry, CountryCode or Country that exists, in that order, else
    /// an empty string, so PurchaseCountry is never left null here.
    /// </summary>
    private static void AddPurchaseCountryLenovo(Warranty warranty, dynamic warrantyObject)
    {
        if (warrantyObject.ContainsKey(EnumHelper.GetDescription(LenovoWarrantyField.PurchaseCountry)))
        {
            warranty.PurchaseCountry = warrantyObject[EnumHelper.GetDescription(LenovoWarrantyField.PurchaseCountry)].ToString();
            return;
        }

        if (warrantyObject.ContainsKey(EnumHelper.GetDescription(LenovoWarrantyField.CountryCode)))
        {
            warranty.PurchaseCountry = warrantyObject[EnumHelper.GetDescription(LenovoWarrantyField.CountryCode)].ToString();
            return;
        }

        if (warrantyObject.ContainsKey(EnumHelper.GetDescription(LenovoWarrantyField.Country)))
        {
            warranty.PurchaseCountry = warrantyObject[EnumHelper.GetDescription(LenovoWarrantyField.Country)].ToString();
            return;
        }

        warranty.PurchaseCountry = "";
    }

    /// <summary>
    /// Looks up Lenovo warranties in two stages. The pcsupport API and warranty page come first;
    /// only when that yields no warranties is the csp.lenovo.com status page queried with the
    /// machine type and then with queryStr. A status page without Status tables is a parsing error,
    /// and any other exception is wrapped as a parsing error naming the serial.
    /// </summary>
    private List<Warranty> GetWarrantyLenovo(string id, string type, string queryStr, IScanningAsset ScanningAsset)
    {
        if (string.IsNullOrWhiteSpace(id))
        {
            throw new ScrapingException("No serial", null, true, true, false, false);
        }

        List<Warranty> warranties = GetLenovoWarrantyId(id, ScanningAsset);
        if (warranties.Count > 0)
        {
            return warranties;
        }

        // Called outside the try block, so its connection and invalid-serial exceptions reach the
        // caller unwrapped.
        HtmlDocument m_HtmlDoc = GetHtmlLenovoDocument(id, type, Site("csp.lenovo.com") + "/ibapp/il/WarrantyStatus.jsp", queryStr);
        List<Warranty> ws = new List<Warranty>();

        try
        {
            HtmlNodeCollection nodes = m_HtmlDoc.DocumentNode.SelectNodes("//td/b[contains(text(), 'Status:')]/../../../..");
            // The Location value cell is read once per page and copied as PurchaseCountry onto
            // every warranty row; when it is missing the country is an empty string.
            HtmlNode electronicWarrantyDateNode = m_HtmlDoc.DocumentNode.SelectSingleNode("//td/b[contains(text(), 'Location:')]/../following-sibling::td/following-sibling::td");
            var purchaseCountry = electronicWarrantyDateNode == null ? string.Empty : electronicWarrantyDateNode.InnerText;
            if (nodes == null)
            {
                throw new ScrapingException("Parsing error", new Exception("No tables found during Lenovo warranty scraping"), false, true, false, true);

            }
            // Each matched node is one warranty table: the description comes from the row after
            // the Description label, and the end date from the End Date cell.
            foreach (HtmlNode node in nodes)
            {
                HtmlNode descriptionNode = node.SelectSingleNode("table/tr/td/b[contains(text(), 'Description:')]/../../following-sibling::tr/td");
                string description = descriptionNode == null ? string.Empty : descriptionNode.InnerText;
                HtmlNode endDateNode = node.SelectSingleNode("table/tr/td/b[contains(text(), 'End Date:')]/..");
                var endDate = endDateNode == null ? string.Empty : endDateNode.InnerText;
                int iPos = endDate.LastIndexOf("&nbsp;", StringComparison.InvariantCultureIgnoreCase);
                if (iPos >= 0)
                {
                    // Six is the length of "&nbsp;", so only the text after the last one is kept
                    // as the date.
                    endDate = endDate.Substring(iPos + 6);
                }
                Warranty w = new Warranty
                {
                    ServiceType = description,
                    WarrantyEndDate = GetDate(endDate, WarrantyManufacturer.Lenovo),
                    PurchaseCountry = purchaseCountry
                };
                ws.Add(w);
            }
            return ws;
        }
        catch (ScrapingException)
        {
            throw;
        }
        catch (Exception)
        {
            throw new ScrapingException("Parsing error", new Exception("Cannot parse 'https://csp.lenovo.com/ibapp/il/WarrantyStatus.jsp?" + id + "'" +
                (Proxy != null ? "\r\nTry increasing the 'time-out' value for proxy connections." : string.Empty)), false, true, false, true);
        }
    }

    /// <summary>
    /// Posts the form to the status page, first with the bracketed machine type and, if the page
    /// says the warranty or machine was not found, again with the alternate type. A second
    /// not-found answer is an invalid serial or model error. Text is matched case-insensitively by
    /// lowering the whole HTML. The multiple-machines check is applied only to the second response.
    /// </summary>
    private HtmlDocument GetHtmlLenovoDocument(string serial, string machineTypeModel, string url, string type)
    {
        string queryString = GetLenovoQueryString(serial, machineTypeModel);
        HtmlDocument m_HtmlDoc = GetHtmlDocument(url, queryString, null);

        string inner = m_HtmlDoc.DocumentNode.InnerHtml.ToLowerInvariant();
        if (!inner.Contains("information for warranty was not found")
            && !inner.Contains("no machine found in system"))
        {
            return m_HtmlDoc;
        }
        queryString = GetLenovoQueryString(serial, type);
        m_HtmlDoc = GetHtmlDocument(url, queryString, null);
        inner = m_HtmlDoc.DocumentNode.InnerHtml.ToLowerInvariant();
        if (inner.Contains("information for warranty was not found") || inner.Contains("no machine found in system"))
        {
            throw new ScrapingException("Invalid serial or model", null, true, true, false, true);
        }

        if (inner.Contains("multiple machines found for this serial number"))
        {
            throw new ScrapingException("Multiple machines found for serial number: " + serial + ". Please update the asset so it has both the machine type and serial number.", null, true, true, false, true);
        }
        return m_HtmlDoc;
    }

    /// <summary>
    /// Builds the form string, with the type cut to its first four characters by Left. Example:
    /// serial "PF0ABC12" and type "20HRCTO1WW" give "serial=PF0ABC12&amp;type=20HR"; a blank type
    /// leaves the type pair out.
    /// </summary>
    private static string GetLenovoQueryString(string serial, string type)
    {
        var queryString = "serial=" + serial;
        if (!string.IsNullOrWhiteSpace(type))
        {
            queryString += "&type=" + type.Left(4);
        }
        return queryString;
    }
    #endregion

    /// <summary>
    /// Returns a copy with RequestSent set when a later request completed and the exception does
    /// not already say so. The copy also passes true for the third flag and keeps the message,
    /// LogException and RateLimited, but drops the inner exception. Otherwise the same instance, or
    /// null, is returned.
    /// </summary>
    internal static ScrapingException WithRetryFlag(ScrapingException exception, bool requestSent)
    {
        if (exception != null & requestSent && !exception.RequestSent)
        {
            return new ScrapingException(exception.Message, null, true, exception.LogException, exception.RateLimited, true);
        }
        return exception;
    }

    /// <summary>
    /// Looks up the serial on the HPE find page. When the first query finds no summary table and a
    /// SKU is known, it retries with country US and the SystemSKU as product number. Calls on this
    /// instance are spaced at least 20 seconds apart by the database clock. Any failure, including
    /// a connection error, becomes a parsing error naming the query.
    /// </summary>
    private List<Warranty> GetWarrantyHpSystemboard(IScanningAsset scanningAsset)
    {
        if (string.IsNullOrWhiteSpace(scanningAsset.SerialNumber))
        {
            throw new ScrapingException("No serial found", null, true, true, false, false);
        }

        string queryString = "lang=us&rows%5B0%5D.item.serialNumber=" + scanningAsset.SerialNumber;

        List<Warranty> ws = new List<Warranty>();
        try
        {
            //following URL is used in Hewlett Packard warranty url, 
            // it seems we have to wait a certain amount of time, 
            // inbetween eacht scrape.
            TimeSpan waitingTime = _maLastScrapeTime - _mDateTimeService.GetDatabaseDateTime() + new TimeSpan(0, 0, 20);
            // Example: last request at 10:00:05, now 10:00:15 by the database clock, so the wait
            // is 5 − 15 + 20 = 10 seconds; at 10:00:30 the value is negative and no sleep happens.
            if (waitingTime.Ticks > 0)
            {
                Thread.Sleep(waitingTime);
            }
            // Recorded after any sleep and before the request, so the interval runs from one
            // request start to the next, and it is updated even if the request then fails.
            _maLastScrapeTime = _mDateTimeService.GetDatabaseDateTime();

            HtmlNodeCollection nodes = GetHtmlDocument(Site("support.hpe.com") + "/hpsc/wc/public/find", queryString, null).DocumentNode.SelectNodes("//table[@title='Table with summary of details for SN - " +
                scanningAsset.SerialNumber + "']/tbody/tr");

			// A null node set means no table titled with this serial was found.
			if (nodes == null && !string.IsNullOrEmpty(scanningAsset.SystemSKU))
			{
				queryString = "lang=us&rows%5B0%5D.item.countryCode=US&rows%5B0%5D.item.serialNumber=" + scanningAsset.SerialNumber + "&rows%5B0%5D.item.productNumber=" + scanningAsset.SystemSKU;
				nodes = GetHtmlDocument(Site("support.hpe.com") + "/hpsc/wc/public/find", queryString, null).DocumentNode.SelectNodes("//table[@title='Table with summary of details for SN - " + scanningAsset.SerialNumber + "']/tbody/tr");
			}

			// No table after both attempts is an empty result, which GetWarrantyHP treats as no
			// warranty.
			if(nodes == null)
				return new List<Warranty>();

			// Cells are indexed from the end of ChildNodes, which include text nodes. The
			// fourth-to-last, third-to-last and second-to-last children hold service type, start
			// date and end date; a row with fewer than four children throws and ends the lookup as
			// a parsing error.
			foreach (HtmlNodeCollection node in nodes.Select(n => n.ChildNodes))
            {
                var size = node.Count;
                string serviceType = node[size - 4].InnerText;
                var warrantyStartDate = node[size - 3].InnerText;
                var warrantyEndDate = node[size - 2].InnerText;
                // Rows missing either date are skipped; a blank service type is allowed.
                if (!(string.IsNullOrWhiteSpace(warrantyStartDate) || string.IsNullOrWhiteSpace(warrantyEndDate)))
                {
                    ws.Add(new Warranty
                    {
                        ServiceType = serviceType.Replace("&nbsp", string.Empty).Replace(";", string.Empty).Trim(),
                        WarrantyStartDate = GetDate(warrantyStartDate, WarrantyManufacturer.Hpsystemboard),
                        WarrantyEndDate = GetDate(warrantyEndDate, WarrantyManufacturer.Hpsystemboard)
                    });
                }
            }
        }
        catch
        {
            throw new ScrapingException("Parsing error", new Exception("Cannot parse 'https://support.hpe.com/hpsc/wc/public/find?" + queryString + "'"), false, true, false, true);
        }
        return ws;
    }


    /// <summary>
    /// Checks IBM's warranty portal, using the first four characters of the model as the type.
    /// Error paragraphs on the page go to ParseMonitorWarrantyErros, which may hand off to the
    /// Lenovo lookup. Each tbody after the first is one warranty row, and rows with fewer than four
    /// cells are skipped. Any parsing exception falls back to GetWarrantyLenovo with the serial and
    /// the four-character type.
    /// </summary>
    private List<Warranty> GetWarrantyIbm(string serial, string systemSku, IScanningAsset ScanningAsset)
    {
        if (string.IsNullOrWhiteSpace(serial) || string.IsNullOrWhiteSpace(systemSku))
        {
            throw new ScrapingException("No serial or model found", null, true, true, false, false);
        }

        if (systemSku.Length < 4)
        {
            throw new ScrapingException("Invalid model", null, true, true, false, false);
        }

        // Example: "8212A1U" becomes "8212"; values shorter than four characters were rejected
        // above.
        systemSku = systemSku.Substring(0, 4);

        string url = Site("www-947.ibm.com") + "/support/entry/portal/!ut/p/b1/04_SjzS2NDUzMbMws9SP0I_KSyzLTE8syczPS8wB8aPM4o3dnY28Q5xDAkNNvYwMPEPcTcwC_cKM_V1NgQoigQoMcABHA0L6w_Wj8CkxMDCDKsBjhZ9Hfm6qfm5UjqWnrqMiADKoad0!/dl4/d5/L2dJQSEvUUt3QS80SmtFL1o2XzNHQzJLVENUUVU1SjIwSVRHNDZRTlYzNEEx/?type=" +
                systemSku + "&serial=" + serial;
        var resultDoc = GetHtmlDocument(url);

        resultDoc.OptionFixNestedTags = true;
        HtmlNodeCollection errorNodes = resultDoc.DocumentNode.SelectNodes("//p[@class=\"ibm-error\"]/strong");

        if (ParseMonitorWarrantyErros(serial, systemSku, ScanningAsset, errorNodes, out var warranties)) return warranties;

        var ws = new List<Warranty>();
        try
        {
            HtmlNodeCollection nodes = resultDoc.DocumentNode.SelectNodes(@"//table[@summary=""Warranty results""]/tbody[position()>1]");
            if (nodes == null || nodes.Count == 0)
            {
                return ws;
            }

            foreach (HtmlNode node in nodes)
            {
                nodes = node.SelectNodes("tr/td");
                // nodes is reused for the cells of the current tbody, while the foreach keeps
                // enumerating the collection it started with.
                if (nodes.Count < 4) continue;

                var serviceTypeString = nodes[3].InnerHtml;
                // The service type is the HTML after the last <br> in cell 3. Example:
                // "Warranty<br>On-site" puts <br> at index 8, so the start is 8 + 4 = 12 and the
                // text is "On-site". Cell 1 holds the end date and cell 2 the country.
                var serviceTypeIndex = serviceTypeString.LastIndexOf("<br>", StringComparison.InvariantCultureIgnoreCase) + 4;
                var endDate = nodes[1].InnerText.Trim();
                var purchaseCountry = nodes[2].InnerText.Trim();
                var serviceType = serviceTypeString.Substring(serviceTypeIndex, serviceTypeString.Length - serviceTypeIndex).Trim();
                Warranty w = new Warranty
                {
                    WarrantyEndDate = GetDate(endDate,
                        WarrantyManufacturer.Ibm),
                    PurchaseCountry = purchaseCountry,
                    ServiceType = serviceType
                };
                ws.Add(w);
            }
            return ws;
        }
        catch (Exception)
        {
            return GetWarrantyLenovo(serial, systemSku, string.Empty, ScanningAsset);
        }
    }

    /// <summary>
    /// Reads the page's ibm-error messages in order. Messages mentioning javascript or "no parts
    /// information found" are ignored. "MachineTypeSerialNotFound" hands the lookup to
    /// GetWarrantyLenovo and returns true with its result, and the first other message throws an
    /// invalid serial or model error. When no such error is found, it returns false with an empty
    /// list so the caller parses the table.
    /// </summary>
    private bool ParseMonitorWarrantyErros(string serial, string systemSku, IScanningAsset ScanningAsset, HtmlNodeCollection errorNodes, out List<Warranty> warranties)
    {
        if (errorNodes != null)
        {
            foreach (var error in errorNodes.Select(node => node.InnerText))
            {
                if (error.ToLowerInvariant().Contains("javascript") || error.ToLowerInvariant().Contains("no parts information found"))
                {
                    continue;
                }
                if (error.Contains("MachineTypeSerialNotFound"))
                {
                    warranties = GetWarrantyLenovo(serial, systemSku, string.Empty, ScanningAsset);
                    return true;
                }
                throw new ScrapingException("Invalid serial or model", null, true, true, false, true);
            }
        }
        warranties = new List<Warranty>();
        return false;
    }

    /// <summary>
    /// Fetches a token from the Fujitsu index page, then opens the product check page with the same
    /// CookieContainer, so cookies set by the token request are sent again. The Firstuse,
    /// WarrantyEndDate and STyp inputs supply start date, end date and service type. Every failure
    /// becomes a parsing error naming the URL, including a missing token line, a page without
    /// inputs or an unparseable date.
    /// </summary>
    public List<Warranty> GetWarrantyFujitsu(string serial)
    {
        if (string.IsNullOrWhiteSpace(serial))
        {
            throw new ScrapingException("No serial found", null, true, true, false, false);
        }

        string CONST_URL = Site("support.ts.fujitsu.com") + "/ProductCheck/Default.aspx?Lng=com&GotoDiv=Warranty/WarrantyStatus&DivID=indexwarranty&GotoUrl=IndexWarranty&Ident=" +
            serial;

        CookieContainer cookies = new CookieContainer();
        List<Warranty> warranties = new List<Warranty>();

        try
        {
            Warranty w = new Warranty();
            bool result = false;
            string token = GetToken(cookies);

            // A blank token leaves the URL without the Token parameter.
            if (!string.IsNullOrWhiteSpace(token))
            {
                CONST_URL += ("&Token=" + token);
            }

            HtmlDocument m_HtmlDoc = GetHtmlDocument(CONST_URL, cookies);

            HtmlNode startDateNode = m_HtmlDoc.DocumentNode.SelectNodes(".//input").FirstOrDefault(e => e.Id == "Firstuse");
            // Each input is optional; a single warranty is returned if any of the three was found,
            // even with only some fields set, otherwise an empty list.
            if (startDateNode != null && startDateNode.Attributes.Contains("Value"))
            {
                w.WarrantyStartDate = GetDate(startDateNode.Attributes["Value"].Value.Trim(), WarrantyManufacturer.Fujitsu);
                result = true;
            }

            HtmlNode endDateNode = m_HtmlDoc.DocumentNode.SelectNodes(".//input").FirstOrDefault(e => e.Id == "WarrantyEndDate");
            if (endDateNode != null && endDateNode.Attributes.Contains("Value"))
            {
                w.WarrantyEndDate = GetDate(endDateNode.Attributes["Value"].Value.Trim(), WarrantyManufacturer.Fujitsu);
                result = true;
            }

            HtmlNode serviceTypeNode = m_HtmlDoc.DocumentNode.SelectNodes(".//input").FirstOrDefault(e => e.Id == "STyp");
            if (serviceTypeNode != null && serviceTypeNode.Attributes.Contains("Value"))
            {
                w.ServiceType = serviceTypeNode.Attributes["Value"].Value.Replace("&nbsp", string.Empty).Replace(";", string.Empty).Trim();
                result = true;
            }

            if (result)
            {
                warranties.Add(w);
            }
        }
        catch (Exception)
        {
            throw new ScrapingException("Parsing error", new Exception("Cannot parse '" + CONST_URL + "'" +
            (Proxy != null ? "\r\nTry increasing the 'time-out' value for proxy connections." : string.Empty)), false, true, false, true);
        }
        return warranties;
    }

    /// <summary>
    /// Finds the first line starting with "Token:" after tabs are trimmed. If a quote appears past
    /// position 0, the quoted text is used: "Token: 'abc'" gives "abc". Otherwise the text after
    /// the colon is taken as a variable name, and the quoted value on its "var" line is used. For
    /// example, "Token: t1" with "var t1 = 'xyz'" gives "xyz". If there is no such var line the
    /// result is null, and without a Token line the IndexOf call throws.
    /// </summary>
    private string GetToken(CookieContainer cookies)
    {
        string[] tokens = GetHtmlDocument(Site("support.ts.fujitsu.com") + "/IndexWarranty.asp", cookies).DocumentNode.InnerHtml.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
			
        string token = Array.Find(tokens, e => e.Trim('\t').StartsWith("Token:"));

        string result = string.Empty;
        var apostropheIndex = token.IndexOf('\'');
        if (apostropheIndex > 0)
        {
            result = token.Substring(apostropheIndex).Trim('\'');
        }
        else
        {
            var tokenValue = token.Substring(token.IndexOf(':') + 1).Trim();
            var tokenVariable = Array.Find(tokens, e => e.Trim('\t').StartsWith("var " + tokenValue));
            result = tokenVariable != null ? tokenVariable.Substring(tokenVariable.IndexOf('\'')).Trim('\'') : null;
        }

        return result;
    }

    #region [Dynabook]
    /// <summary>
    /// Posts the serial to the Dynabook warranty results endpoint and reads the response as JSON
    /// after stripping markup. The text then goes to the JSON-to-XML reader, which turns each JSON
    /// key into an XML element, and one Warranty is built from the first element of each needed
    /// name. The POST is outside the try block, so connection errors pass through unwrapped. Later
    /// failures, such as a regex timeout, invalid JSON or a missing element, become a parsing
    /// error.
    /// </summary>
    private List<Warranty> GetWarrantyDynabook(string serial)
    {
        if (string.IsNullOrWhiteSpace(serial))
        {
            throw new ScrapingException("No serial found", null, true, true, false, false);
        }

        string CONST_URL = Site("support.dynabook.com") + "/support/warrantyResults";
        string postDataStr = "sno=" + serial;
        HtmlDocument m_HtmlDoc = GetHtmlDocument(CONST_URL, postDataStr, null);

        try
        {
            // Replaces backslash-quote-quote and quote-backslash-quote with a single
            // backslash-quote, then removes every tag with a regex limited to 100 ms.
            var cleaned_data = Regex.Replace(m_HtmlDoc.DocumentNode.OuterHtml.Replace(@"\""""", @"\""").Replace(@"""\""", @"\"""),
                    @"<[^>]*>", string.Empty, RegexOptions.None, TimeSpan.FromMilliseconds(100));


            // Copies the UTF-16 code units as raw bytes, two per char, so a 10-character text
            // gives 20 bytes for the reader.
            var byteData = new byte[cleaned_data.Length * sizeof(char)];
            Buffer.BlockCopy(cleaned_data.ToCharArray(), 0, byteData, 0, byteData.Length);
				
            using (var reader = JsonReaderWriterFactory.CreateJsonReader(byteData, new XmlDictionaryReaderQuotas()))
            {
                var doc = new XmlDocument();
                // With no resolver, external resources are not fetched while the document loads.
                doc.XmlResolver = null;
                doc.Load(reader);

                var purchaseDate = string.Empty;
                var purchaseDateNodes = doc.GetElementsByTagName("customerPurchaseDate");
                // The start date prefers a non-empty customerPurchaseDate, else warOnsiteDate; a
                // missing warOnsiteDate then throws and becomes a parsing error.
                if (purchaseDateNodes != null && purchaseDateNodes.Count > 0)
                {
                    if (!string.IsNullOrEmpty(purchaseDateNodes[0]?.InnerText))
                    {
                        purchaseDate = purchaseDateNodes[0].InnerText;
                    }
                    else
                    {
                        purchaseDate = doc.GetElementsByTagName("warOnsiteDate")[0].InnerText;
                    }
                }
                else
                {
                    purchaseDate = doc.GetElementsByTagName("warOnsiteDate")[0].InnerText;
                }

                return new List<Warranty>
                {
                    new Warranty
                    {
                        // Each field takes the first element with that name, and GetDate cuts
                        // Toshiba dates at the first space.
                        PurchaseCountry = doc.GetElementsByTagName("countryPurchased")[0].InnerText,
                        ServiceType = doc.GetElementsByTagName("warranty")[0].InnerText,
                        ShipDate = GetDate(doc.GetElementsByTagName("shipDate")[0].InnerText,
                            WarrantyManufacturer.Toshiba),
                        WarrantyStartDate = GetDate(purchaseDate,
                            WarrantyManufacturer.Toshiba),
                        WarrantyEndDate = GetDate(doc.GetElementsByTagName("warrantyExpiryDate")[0].InnerText,
                            WarrantyManufacturer.Toshiba)
                    }
                };
            }

        }
        catch (Exception)
        {
            throw new ScrapingException("Parsing error", new Exception("Cannot parse '" + CONST_URL + "'" +
                (Proxy != null ? "\r\nTry increasing the 'time-out' value for proxy connections." : string.Empty)), false, true, false, true);
        }
    }
    #endregion
    #region Retrieval Methods
    /// <summary>
    /// Synchronous GET wrapper that blocks on the async version.
    /// </summary>
    private HtmlDocument GetHtmlDocument(string url, CookieContainer cookies = null)
    {
        return GetHtmlDocumentAsync(url, cookies).GetAwaiter().GetResult();
    }
    /// <summary>
    /// Sends a GET with a new handler and client for each call, using the current Proxy and TimeOut
    /// and the given cookies, or a throwaway container when none is given. The status code is not
    /// checked, so any response body is parsed as HTML. Any exception, including a timeout, becomes
    /// a connection error whose message gives the elapsed time by the database clock.
    /// </summary>
    private async Task<HtmlDocument> GetHtmlDocumentAsync(string url, CookieContainer cookies = null)
    {
        var timeSent = _mDateTimeService.GetDatabaseDateTime();
        try
        {

            using (HttpClientHandler handler = new HttpClientHandler())
            {
                handler.CookieContainer = cookies ?? new CookieContainer();
                handler.Proxy = Proxy;
                handler.UseProxy = Proxy != null;
                using (HttpClient client = new HttpClient(handler))
                {
                    client.Timeout = TimeSpan.FromMilliseconds(TimeOut);
                    HttpResponseMessage response = await client.GetAsync(url).ConfigureAwait(false) ;
                    string encoded = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    //sometimes scrape pages are large (large response from scrape web server, e.g. dynabook/windows) - which makes program freeze for a couple of seconds. Those pages are not needed to the full extend anyways.
                    const int maxResponseSize = 256 * 1024;
                    // Bodies over 256 * 1024 = 262,144 characters are cut to that length, and the
                    // truncated text is still loaded as HTML.
                    if (encoded.Length > maxResponseSize)
                        encoded = encoded.Substring(0, maxResponseSize);
                    var doc = new HtmlDocument {OptionFixNestedTags = true};
                    doc.LoadHtml(encoded);
                    return doc;
                }
            }
        }
        catch (Exception ex)
        {
            var timeReceived = _mDateTimeService.GetDatabaseDateTime();
            throw new ScrapingException($"Connection error (elapsed time: {(timeReceived - timeSent)})", ex, false, true, false, true);
        }
    }

    /// <summary>
    /// Synchronous POST wrapper that blocks on the async version.
    /// </summary>
    private HtmlDocument GetHtmlDocument(string url, string postDataStr, CookieContainer cookies)
    {
        return GetHtmlDocumentAsync(url, postDataStr, cookies).GetAwaiter().GetResult();
    }
    /// <summary>
    /// Works like the GET version but sends postDataStr as form fields, with the same proxy,
    /// timeout, size cap and error wrapping.
    /// </summary>
    private async Task<HtmlDocument> GetHtmlDocumentAsync(string url, string postDataStr, CookieContainer cookies)
    {
        var timeSent = _mDateTimeService.GetDatabaseDateTime();
        try
        {
            using (HttpClientHandler handler = new HttpClientHandler())
            {
                handler.CookieContainer = cookies ?? new CookieContainer();
                handler.Proxy = Proxy;
                handler.UseProxy = Proxy != null;
                using (HttpClient client = new HttpClient(handler))
                {
                    client.Timeout = TimeSpan.FromMilliseconds(TimeOut);
                    // Splits "a=1&b=2" into {a: 1, b: 2}. Pieces without exactly one '=' are
                    // dropped, and a repeated key throws in ToDictionary, which surfaces as a
                    // connection error. FormUrlEncodedContent URL-encodes keys and values when
                    // sending.
                    var content = new FormUrlEncodedContent(postDataStr.Split('&').Select(e => e.Split('=')).Where(e => e.Length == 2).ToDictionary(e => e[0], e => e[1]));

                    HttpResponseMessage response = await client.PostAsync(url, content).ConfigureAwait(false) ;
                    string encoded = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    //sometimes scrape pages are large (large response from scrape web server, e.g. dynabook/windows) - which makes program freeze for a couple of seconds. Those pages are not needed to the full extend anyways.
                    const int maxResponseSize = 256 * 1024;
                    if (encoded.Length > maxResponseSize)
                        encoded = encoded.Substring(0, maxResponseSize);
                    var doc = new HtmlDocument {OptionFixNestedTags = true};
                    doc.LoadHtml(encoded);
                    return doc;
                }
            }
        }
        catch (Exception ex)
        {
            var timeReceived = _mDateTimeService.GetDatabaseDateTime();
            throw new ScrapingException($"Connection error (elapsed time: {(timeReceived - timeSent)})", ex, false, true, false, true);
        }
    }

    #endregion

    /// <summary>
    /// Parses a vendor date with an exact invariant-culture format. Blank input gives null, and
    /// Unknown or any unlisted vendor gives DateTime.MinValue without parsing. Examples: HP "March
    /// 05, 2021", HPE systemboard "Mar 5, 2021", all others "2021-03-05". A non-matching string
    /// throws FormatException, which surfaces through the calling scraper's error handling.
    /// </summary>
    private static DateTime? GetDate(string dateString, WarrantyManufacturer warrantyManufacturer)
    {
        if (String.IsNullOrWhiteSpace(dateString))
            return null;

        string dateFormat;

        switch (warrantyManufacturer)
        {
            case WarrantyManufacturer.HpMonitor:
            case WarrantyManufacturer.Fujitsu:
                dateFormat = "yyyy-MM-dd";
                break;
            case WarrantyManufacturer.Hpsystemboard:
                dateFormat = "MMM d, yyyy";
                break;
            case WarrantyManufacturer.Hp:
                dateFormat = "MMMM dd, yyyy";
                break;
            case WarrantyManufacturer.Lenovo:
                dateFormat = "yyyy-MM-dd";
                break;
            case WarrantyManufacturer.Ibm:
                dateFormat = "yyyy-MM-dd";
                break;
            case WarrantyManufacturer.Toshiba:
                dateFormat = "yyyy-MM-dd";
                // Some chars should be trimmed in some cases (for example Toshiba is containing of a LocalTime after the ExpirationDate,Z)
                var timeIndex = dateString.IndexOf(' ');
                // Example: "2021-03-05 00:00:00" is cut at the first space to "2021-03-05".
                if (timeIndex >= 0)
                    dateString = dateString.Remove(timeIndex);
                break;
            case WarrantyManufacturer.Unknown:
            default:
                return DateTime.MinValue;
        }

        return DateTime.ParseExact(dateString, dateFormat, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Picks the identifiers each scraper expects, in the positions GetWarranty reads. For Lenovo
    /// and IBM, the model type is the text between "-[" and "]-" in Model; for example "ThinkPad
    /// -[20HRCTO1WW]-" gives "20HRCTO1WW". Without both markers in that order, the whole Model is
    /// used. SerialNumber is trimmed in every branch, so a null serial throws here; for Lenovo and
    /// IBM a null SystemSKU also throws.
    /// </summary>
    private static string[] GetNumbers(IScanningAsset targetAsset, WarrantyManufacturer warrantyManufacturer)
    {
        switch (warrantyManufacturer)
        {
            case WarrantyManufacturer.Lenovo:
            case WarrantyManufacturer.Ibm:
                var modelName = targetAsset.Model;
                int startIndex = modelName?.IndexOf("-[", StringComparison.Ordinal) ?? -1;
                int endIndex = modelName?.IndexOf("]-", StringComparison.Ordinal) ?? -1;
                // The order check keeps the length non-negative after the shift; "-[]-" yields an
                // empty type.
                if (startIndex>=0 && endIndex >= 0 && endIndex>startIndex)
                {
                    startIndex += 2; //string start is directly after '['
                    modelName = targetAsset.Model?.Substring(startIndex, endIndex - startIndex);
                    return new[] { targetAsset.SerialNumber.Trim(), modelName?.Trim(), targetAsset.SystemSKU.Trim() };

                }

                return new[] { targetAsset.SerialNumber.Trim(), modelName?.Trim(), targetAsset.SystemSKU.Trim() };
            case WarrantyManufacturer.HpMonitor:
                return new[] { targetAsset.SerialNumber.Trim(), targetAsset.SystemSKU, targetAsset.Model };
            case WarrantyManufacturer.Hp:
                // SystemSKU is passed untrimmed and becomes the sku parameter of the HP query.
                return new[] { targetAsset.SerialNumber.Trim(), targetAsset.SystemSKU };
            case WarrantyManufacturer.Fujitsu:
            case WarrantyManufacturer.Toshiba:
                return new[] { targetAsset.SerialNumber.Trim() };
            default:
                return new[] { targetAsset.SerialNumber.Trim() };
        }
    }
    /// <summary>
    /// Classifies the lower-cased Manufacturer by substring tests in a fixed order, and the first
    /// match wins. The order is Lenovo (or exactly "len"), IBM, Fujitsu, Toshiba or Dynabook (or
    /// exactly "tos"), then HP by "hewlett", "packard", "hp" or exactly "hwp". Because "hp" is a
    /// plain substring test checked last, any otherwise unmatched name containing those letters
    /// counts as HP. A null asset or a blank manufacturer gives Unknown.
    /// </summary>
    private static WarrantyManufacturer GetManufacturer(IScanningAsset targetAsset)
    {
        var manufacturer = targetAsset?.Manufacturer?.ToLowerInvariant();
        if (string.IsNullOrWhiteSpace(manufacturer))
        {
            return WarrantyManufacturer.Unknown;
        }
        if ((manufacturer.Contains("lenovo") || manufacturer=="len"))
        {
            return WarrantyManufacturer.Lenovo;
        }
        if (manufacturer.Contains("ibm"))
        {
            return WarrantyManufacturer.Ibm;
        }
        if (manufacturer.Contains("fujitsu"))
        {
            return WarrantyManufacturer.Fujitsu;
        }

        if (manufacturer.Contains("toshiba") || manufacturer=="tos" || manufacturer.Contains("dynabook"))
        {
            return WarrantyManufacturer.Toshiba;
        }
        if (manufacturer.Contains("hewlett") || manufacturer.Contains("packard") ||
            manufacturer.Contains("hp") || manufacturer == "hwp")
        {
            return WarrantyManufacturer.Hp;
        }
        return WarrantyManufacturer.Unknown;
    }
    #endregion
    #region [Support in plugin]
    /// <summary>
    /// True for any vendor GetManufacturer recognises.
    /// </summary>
    public static bool SupportedManufacturer(IScanningAsset scanningAsset)
    {
        return GetManufacturer(scanningAsset) != WarrantyManufacturer.Unknown;
    }
    /// <summary>
    /// True only when the detected vendor is listed in _maSupportedManufacturers.
    /// </summary>
    public static bool SupportedMonitorManufacturer(IScanningAsset scanningAsset)
    {
        return _maSupportedManufacturers.Contains(GetManufacturer(scanningAsset));
    }
    #endregion

    #region [Batch scraping]
    /// <summary>
    /// Only assets classified as HP qualify for batch scraping.
    /// </summary>
    public static bool BatchSupportedManufacturer(IScanningAsset scanningAsset)
    {
        return GetManufacturer(scanningAsset) == WarrantyManufacturer.Hp;
    }
    #endregion
}
}
