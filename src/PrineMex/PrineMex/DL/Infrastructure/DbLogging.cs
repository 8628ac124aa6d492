namespace PrineMex.DL.Infrastructure;

public static partial class DbLogging
{
    /// <summary>Adds an error row for the asset to tblerrors: its type, its text and the section it came from (<paramref name="type"/>, empty when none).</summary>
    public static void LogAssetError(PrineMex.Utilities.BaseClasses.AssetErrorType errorType, int assetIdNumeric, string errorText, System.Data.IDbConnection dbc, string type = null, bool logNoticeEmail = false) =>
        DB.Instance.ExecuteNonQuery(dbc, "INSERT INTO tblerrors (AssetID, CFGname, Errortext, ErrorType) VALUES (@AssetID, @CFGname, @Errortext, @ErrorType)",
            DB.Instance.NewDBParameter("@AssetID", assetIdNumeric),
            DB.Instance.NewDBParameter("@CFGname", type ?? string.Empty),
            DB.Instance.NewDBParameter("@Errortext", errorText ?? string.Empty),
            DB.Instance.NewDBParameter("@ErrorType", (int)errorType));
}
