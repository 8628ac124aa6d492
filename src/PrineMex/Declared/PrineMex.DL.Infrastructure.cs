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
    public static dynamic ExecuteDataTableBreakingNetwork(this PrineMex.DL.Infrastructure.DB value, System.Data.IDbConnection conn, string arg1) => throw new NotImplementedException();
    public static System.Data.DataTable ExecuteDataTableBreakingNetwork(this PrineMex.DL.Infrastructure.DB value, System.Data.IDbConnection conn, string arg1, System.Data.IDbDataParameter arg2) => throw new NotImplementedException();
    public static System.Data.DataTable ExecuteDataTableBreakingNetwork(this PrineMex.DL.Infrastructure.DB value, System.Data.IDbConnection conn, string arg1, System.Data.Common.DbParameter[] arg2) => throw new NotImplementedException();
    public static int ExecuteNonQueryBreakingNetwork(this PrineMex.DL.Infrastructure.DB value, System.Data.IDbConnection conn, string arg1, System.Data.IDbDataParameter arg2) => throw new NotImplementedException();
    public static void ExecuteNonQueryBreakingNetwork(this PrineMex.DL.Infrastructure.DB value, System.Data.IDbConnection conn, string arg1) => throw new NotImplementedException();
    public static void ExecuteNonQueryBreakingNetwork(this PrineMex.DL.Infrastructure.DB value, System.Data.IDbConnection conn, string arg1, System.Data.IDbDataParameter arg2, System.Data.IDbDataParameter arg3, System.Data.IDbDataParameter arg4) => throw new NotImplementedException();
    public static void ExecuteNonQueryBreakingNetwork(this PrineMex.DL.Infrastructure.DB value, System.Data.IDbConnection conn, string arg1, System.Data.IDbDataParameter arg2, System.Data.IDbDataParameter arg3, System.Data.IDbDataParameter arg4, System.Data.IDbDataParameter arg5, System.Data.IDbDataParameter arg6, System.Data.IDbDataParameter arg7, System.Data.IDbDataParameter arg8, System.Data.IDbDataParameter arg9, System.Data.IDbDataParameter arg10, System.Data.IDbDataParameter arg11, System.Data.IDbDataParameter arg12) => throw new NotImplementedException();
    public static void ExecuteNonQueryBreakingNetwork(this PrineMex.DL.Infrastructure.DB value, System.Data.IDbConnection conn, string arg1, System.Data.IDbDataParameter arg2, System.Data.IDbDataParameter arg3) => throw new NotImplementedException();
    public static void ExecuteNonQueryBreakingNetwork(this PrineMex.DL.Infrastructure.DB value, System.Data.IDbConnection conn, string arg1, System.Data.IDbDataParameter arg2, System.Data.IDbDataParameter arg3, System.Data.IDbDataParameter arg4, System.Data.IDbDataParameter arg5, System.Data.IDbDataParameter arg6) => throw new NotImplementedException();
    public static void ExecuteUpgradeQuery(this PrineMex.DL.Infrastructure.DB value, System.Data.IDbConnection conn, string arg1, ref string exceptionText) => throw new NotImplementedException();
    public static void ExecuteUpgradeQueryBreakingNetwork(this PrineMex.DL.Infrastructure.DB value, System.Data.IDbConnection conn, string query) => throw new NotImplementedException();
}

public partial class AsServer
{
    public bool EnableAssetRecognition { get; set; }
    public int? NumberOfDevicesToSetInterfaceAsUplink { get; set; }
    public string ServerName { get; set; }
}
