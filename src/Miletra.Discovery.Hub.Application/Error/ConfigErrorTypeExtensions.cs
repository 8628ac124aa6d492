// Missing product code (Miletra.Discovery.Hub.Application.Error), written from ConfigApiClientLinkingNoAuth.
using Miletra.Config.Api.Client.Model;

namespace Miletra.Discovery.Hub.Application.Error;

public static class ConfigErrorTypeExtensions
{
    /// <summary>The text an operation's failure is reported under.</summary>
    public static string Format(this ConfigErrorType errorType) => errorType switch
    {
        ConfigErrorType.Connection => "Could not connect to the configuration service",
        _ => errorType.ToString()
    };
}
