// What a Chrome OS or Workspace ONE UEM (AirWatch) credential lacks before it can be sent to its API: the fields the web
// console's credential form requires for that type (Chrome OS: the username and the service account's JSON key, no
// password; Workspace ONE: username, password, server URL and API key). null when nothing is missing.
using System.Collections.Generic;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Strings;

namespace PrineMex.Utilities.HttpClient;

public static partial class CredentialCompleteness
{
    public static string DescribeMissingChromeOsData(ICredential nextCredential)
        => Describe(("username", nextCredential.Username), ("JSON key", nextCredential.JsonKey?.SecureStringToString()));

    public static string DescribeMissingWorkspaceOneData(ICredential credential)
        => Describe(("username", credential.Username), ("password", credential.Password?.SecureStringToString()),
            ("server URL", credential.ApiURL?.ToString()), ("API key", credential.ApiKey?.SecureStringToString()));

    private static string Describe(params (string Field, string Value)[] fields)
    {
        var missing = new List<string>();
        foreach (var (field, value) in fields)
            if (string.IsNullOrWhiteSpace(value)) missing.Add(field);
        return missing.Count == 0 ? null : "missing " + string.Join(", ", missing);
    }
}
