namespace PrineMex.BL.Licenses;

public partial class CredentialManager
{
    /// <summary>
    /// The credential that worked for this asset (by AssetUnique) is kept as its own credential (tsysUniqueWindowsCredentials), before
    /// those it already had, so GetAllCredentialsForAsset offers it first on the next scan; the config refresh reloads it
    /// (tsysupdate.Credentials). As SetCorrectCredentialForIpMacAddress does for an IP or MAC.
    /// </summary>
    public void SetCorrectCredentialForAssetUnique(string arg0, dynamic arg1, dynamic arg2)
    {
        var db = PrineMex.DL.Infrastructure.DB.Instance;
        if (string.IsNullOrWhiteSpace(arg0)) return;
        var added = db.ExecuteNonQuery("INSERT INTO tsysUniqueWindowsCredentials (AssetUnique, CredID, Priority) SELECT @Target, @CredID, COALESCE(MIN(Priority), 1) - 1 " +
            "FROM tsysUniqueWindowsCredentials WHERE AssetUnique = @Target HAVING COALESCE(SUM(CASE WHEN CredID = @CredID THEN 1 ELSE 0 END), 0) = 0",
            db.NewDBParameter("@Target", arg0), db.NewDBParameter("@CredID", (int)arg2));
        if (added > 0) db.ExecuteNonQuery("UPDATE tsysupdate SET Credentials=GETDATE()");
        PrineMex.Logging.Logger.LogSection(PrineMex.Logging.LogSection.Credentials, PrineMex.Logging.LogLevel.Debug, $"{arg1} credential {arg2} works for {arg0}");
    }
}
