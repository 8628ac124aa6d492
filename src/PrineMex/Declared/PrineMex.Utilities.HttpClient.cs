// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Utilities.HttpClient;

// INVALID_CREDENTIALS: the API refused the credentials (Workspace ONE UEM: 401 or 403)
public enum CredentialCheckResult { REQUEST_FAILED, WORKING, METHOD_NOT_FOUND, CONNECTION_ERROR, SUCCESS, INVALID_CREDENTIALS }

public partial interface IHttpClientFactory
{
}

public partial class ProxySupportedHttpClientFactory : PrineMex.Utilities.HttpClient.IHttpClientFactory
{
}
