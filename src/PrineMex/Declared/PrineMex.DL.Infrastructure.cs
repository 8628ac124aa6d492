// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.DL.Infrastructure;

public static partial class DbLogging
{
    /// <summary>Adds a row for <paramref name="scanServer"/> to tsyserrors (cleared after a day by the start and the cleanup).</summary>
    public static void LogToDB(PrineMex.Utilities.ScanningErrorType errorType, string errorText, string scanServer) =>
        DB.Instance.ExecuteNonQuery(
            "INSERT INTO tsyserrors (Scanserver, Added, ErrorType, ErrorText) VALUES (@Scanserver, GETDATE(), @ErrorType, @ErrorText)",
            DB.Instance.NewDBParameter("@Scanserver", scanServer),
            DB.Instance.NewDBParameter("@ErrorType", (int)errorType),
            DB.Instance.NewDBParameter("@ErrorText", errorText));
}

public static partial class GeneratedExtensions
{
    // The upgrade's SQL on the upgrade's connection. "Breaking" calls let a failure end the upgrade step (the caller's catch);
    // ExecuteUpgradeQuery, the non-breaking one, hands the failure back in exceptionText for the caller to log and goes on.
    public static dynamic ExecuteDataTableBreakingNetwork(this PrineMex.DL.Infrastructure.DB value, System.Data.IDbConnection conn, string arg1) => value.ExecuteDataset(conn, arg1);
    public static System.Data.DataTable ExecuteDataTableBreakingNetwork(this PrineMex.DL.Infrastructure.DB value, System.Data.IDbConnection conn, string arg1, System.Data.IDbDataParameter arg2) => value.ExecuteDataset(conn, arg1, arg2);
    public static System.Data.DataTable ExecuteDataTableBreakingNetwork(this PrineMex.DL.Infrastructure.DB value, System.Data.IDbConnection conn, string arg1, System.Data.Common.DbParameter[] arg2) => value.ExecuteDataset(conn, arg1, arg2);
    public static int ExecuteNonQueryBreakingNetwork(this PrineMex.DL.Infrastructure.DB value, System.Data.IDbConnection conn, string arg1, System.Data.IDbDataParameter arg2) => value.ExecuteNonQuery(conn, arg1, arg2);
    public static void ExecuteNonQueryBreakingNetwork(this PrineMex.DL.Infrastructure.DB value, System.Data.IDbConnection conn, string arg1) => value.ExecuteNonQuery(conn, arg1);
    public static void ExecuteNonQueryBreakingNetwork(this PrineMex.DL.Infrastructure.DB value, System.Data.IDbConnection conn, string arg1, System.Data.IDbDataParameter arg2, System.Data.IDbDataParameter arg3, System.Data.IDbDataParameter arg4) => value.ExecuteNonQuery(conn, arg1, arg2, arg3, arg4);
    public static void ExecuteNonQueryBreakingNetwork(this PrineMex.DL.Infrastructure.DB value, System.Data.IDbConnection conn, string arg1, System.Data.IDbDataParameter arg2, System.Data.IDbDataParameter arg3, System.Data.IDbDataParameter arg4, System.Data.IDbDataParameter arg5, System.Data.IDbDataParameter arg6, System.Data.IDbDataParameter arg7, System.Data.IDbDataParameter arg8, System.Data.IDbDataParameter arg9, System.Data.IDbDataParameter arg10, System.Data.IDbDataParameter arg11, System.Data.IDbDataParameter arg12) =>
        value.ExecuteNonQuery(conn, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9, arg10, arg11, arg12);
    public static void ExecuteNonQueryBreakingNetwork(this PrineMex.DL.Infrastructure.DB value, System.Data.IDbConnection conn, string arg1, System.Data.IDbDataParameter arg2, System.Data.IDbDataParameter arg3) => value.ExecuteNonQuery(conn, arg1, arg2, arg3);
    public static void ExecuteNonQueryBreakingNetwork(this PrineMex.DL.Infrastructure.DB value, System.Data.IDbConnection conn, string arg1, System.Data.IDbDataParameter arg2, System.Data.IDbDataParameter arg3, System.Data.IDbDataParameter arg4, System.Data.IDbDataParameter arg5, System.Data.IDbDataParameter arg6) => value.ExecuteNonQuery(conn, arg1, arg2, arg3, arg4, arg5, arg6);
    public static void ExecuteUpgradeQuery(this PrineMex.DL.Infrastructure.DB value, System.Data.IDbConnection conn, string arg1, ref string exceptionText)
    {
        try
        {
            value.ExecuteNonQuery(conn, arg1);
        }
        catch (System.Data.Common.DbException ex)
        {
            exceptionText = ex.Message;
        }
    }
    public static void ExecuteUpgradeQueryBreakingNetwork(this PrineMex.DL.Infrastructure.DB value, System.Data.IDbConnection conn, string query) => value.ExecuteNonQuery(conn, query);
}

public partial class AsServer
{
    public bool EnableAssetRecognition { get; set; }
    public int? NumberOfDevicesToSetInterfaceAsUplink { get; set; }
    public string ServerName { get; set; }
}
