// What each credential tried on a Chrome OS or Workspace ONE scanning target gave, for the target's ErrorText
// (tsysChromeOsScanningTargets / tsysAirWatchScanningTargets, VARCHAR(4000)) and the scan log.
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.Utilities.HttpClient;

public partial class CredentialCheckSummary
{
    private const int MaxErrorTextLength = 4000;
    private readonly List<(string Credential, string Outcome)> results = new();

    /// <summary>A credential that gave nothing to scan with: data missing from it, or the error its try ended in.</summary>
    public void AddEmptyResult(object displayName, string missingData) => results.Add((displayName?.ToString(), missingData));

    /// <summary>A credential the API refused or could not be asked with.</summary>
    public void AddFailure(object displayName, object credentialCheckResult) => results.Add((displayName?.ToString(), credentialCheckResult switch
    {
        CredentialCheckResult.REQUEST_FAILED => "the request failed",
        CredentialCheckResult.METHOD_NOT_FOUND => "the API does not offer the method",
        CredentialCheckResult.CONNECTION_ERROR => "no connection",
        CredentialCheckResult.INVALID_CREDENTIALS => "the API refused the credentials",
        _ => credentialCheckResult?.ToString()
    }));

    public string ToErrorText() => results.Count == 0 ? "No valid credentials." : "No valid credentials: " + ToLogText();

    public object ToLogText() => string.Join("; ", results.Select(r => $"{r.Credential}: {r.Outcome}"));

    public static string Truncate(object errorText) =>
        errorText is string text && text.Length > MaxErrorTextLength ? text.Substring(0, MaxErrorTextLength - 3) + "..." : errorText as string;
}
