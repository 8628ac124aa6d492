// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Utilities.HttpClient;

public enum CredentialCheckResult { REQUEST_FAILED, WORKING, METHOD_NOT_FOUND, CONNECTION_ERROR, SUCCESS }

public static partial class CredentialCompleteness
{
    public static dynamic DescribeMissingChromeOsData(object nextCredential) => throw new NotImplementedException();
    public static string DescribeMissingWorkspaceOneData(PrineMex.Utilities.Credentials.ICredential credential) => throw new NotImplementedException();
}

public partial interface IHttpClientFactory
{
}

public partial class ProxySupportedHttpClientFactory : PrineMex.Utilities.HttpClient.IHttpClientFactory
{
}
