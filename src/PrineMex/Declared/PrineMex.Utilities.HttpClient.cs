// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Utilities.HttpClient;

public enum CredentialCheckResult { REQUEST_FAILED, WORKING, METHOD_NOT_FOUND, CONNECTION_ERROR, SUCCESS }

public partial class CredentialCheckSummary
{
    public void AddEmptyResult(object displayName, string missingData) => throw new NotImplementedException();
    public void AddFailure(object displayName, object credentialCheckResult) => throw new NotImplementedException();
    public string ToErrorText() => throw new NotImplementedException();
    public object ToLogText() => throw new NotImplementedException();
    public static string Truncate(object errorText) => throw new NotImplementedException();
}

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
