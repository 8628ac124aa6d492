using System.Collections.Generic;
using System.Linq;
using PrineMex.BL.DatabaseCache;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.Credentials;

namespace PrineMex.BL.ActiveDirectory;

public static partial class AdMethods
{
    /// <summary>
    /// The outcome of an LDAP scan that found nothing: the credentials that did not bind are named in errorText (before the error it
    /// already holds), and the result is logged to the database under errorType (None: not logged).
    /// </summary>
    public static void LdapScanConclusion(global::PrineMex.Utilities.BaseClasses.Domain domain, List<ICredential> errorsList, ScanningErrorType errorType, IScanConfig scanConfig, ref string errorText)
    {
        if (errorsList?.Count > 0)
        {
            errorText = "Invalid credentials, scanned by " + string.Join(", ", errorsList.Select(c => c.DisplayName)) + (string.IsNullOrEmpty(errorText) ? string.Empty : ": " + errorText);
        }

        if (errorType != ScanningErrorType.None && !string.IsNullOrEmpty(errorText))
        {
            DbLogging.LogToDB(errorType, $"Domain {domain.NetbiosName} ({domain.DnsName}): {errorText}", scanConfig.ThisServer);
        }
    }
}
