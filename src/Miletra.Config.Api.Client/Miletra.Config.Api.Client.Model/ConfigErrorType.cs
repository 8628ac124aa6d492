// Missing product code (Miletra.Config.Api.Client.Model.ConfigErrorType), written from 218's ConfigApiClientLinkingNoAuth.
namespace Miletra.Config.Api.Client.Model;

/// <summary>Kinds of failure talking to the configuration service.</summary>
public enum ConfigErrorType
{
    Connection
}
