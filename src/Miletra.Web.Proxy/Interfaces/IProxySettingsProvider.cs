// Missing product code (Miletra.Web.Proxy), written from its callers in 134_AutoUpdate.
namespace Miletra.Web.Proxy.Interfaces;

public interface IProxySettingsProvider
{
    Task<ProxySettings> GetProxySettings();
}
