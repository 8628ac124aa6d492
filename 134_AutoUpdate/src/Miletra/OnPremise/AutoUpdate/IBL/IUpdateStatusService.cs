/*
 * Declares an async proxy settings lookup that may return null.
 */
using Miletra.Web.Proxy;

namespace Miletra.OnPremise.AutoUpdate.IBL;

public interface IUpdateStatusService
{
    Task<ProxySettings?> GetProxySettings();
}
