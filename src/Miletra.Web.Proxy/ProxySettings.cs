// Missing product code (Miletra.Web.Proxy), written from its callers in 134_AutoUpdate and 219.
using System.Net;

namespace Miletra.Web.Proxy;

/// <summary>Proxy for outbound web access: host (with or without scheme), port, whether local addresses bypass it, credential.</summary>
public record ProxySettings(string Url, ushort Port, bool BypassOnLocal, NetworkCredential Credential = null)
{
    public bool HasValidSettings => !string.IsNullOrWhiteSpace(Url) && Port > 0;

    public Uri GetUri() => new($"{UriHelper.SetValidProtocolToUrl(Url)}:{Port}");
}
