// Missing product code (Miletra.Web.Proxy), written from its callers in 134_AutoUpdate.
namespace Miletra.Web.Proxy;

public static class UriHelper
{
    /// <summary>Puts http:// (or https:// when useHttp is false) in front of a URL that names no scheme.</summary>
    public static string SetValidProtocolToUrl(string url, bool useHttp = true)
    {
        if (string.IsNullOrWhiteSpace(url)) return url;
        url = url.Trim();
        if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            return url;
        return (useHttp ? "http://" : "https://") + url;
    }
}
