// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Utilities.HttpClient;

public enum CredentialCheckResult { REQUEST_FAILED, WORKING, METHOD_NOT_FOUND, CONNECTION_ERROR, SUCCESS }

public partial interface IHttpClientFactory
{
}

public partial class ProxySupportedHttpClientFactory : PrineMex.Utilities.HttpClient.IHttpClientFactory
{
}
