/*
 * Parameterless query record whose declared response is a ProxySettings instance.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Web.Proxy;

namespace Miletra.Discovery.Hub.Application.Contracts.Update;

public record GetProxySettingsQuery() : IRequest<ProxySettings>;
