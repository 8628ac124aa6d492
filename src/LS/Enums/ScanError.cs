namespace LS.Enums
{
    /// <summary>The kind of an asset's scan error (tblerrors.ErrorType) that Asset/ScanIssues.aspx explains; 0 is a plain error.</summary>
    public enum ScanError
    {
        None = 0,
        WmiDisabled = 1,
        UnknownHost = 2,
        AccessDenied = 3,
        AccessFirewalled = 4,
        UnknownHostOrFirewalled = 5,
        WmiRepositoryCorrupt = 6,
        WindowsBadCredentialsUserInput = 7,
        WindowsAccessDenied = 8,
        WindowsMissingServices = 9,
        WindowsLoginTypeAccessDenied = 10,
        UnixInsufficientPermissions = 11,
        UnixSudoFailed = 12,
    }
}
