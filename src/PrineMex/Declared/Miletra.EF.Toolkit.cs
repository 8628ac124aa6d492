// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace Miletra.EF.Toolkit;

internal static partial class GeneratedExtensions
{
    public static void CheckQualifyAndExposeData(this ComputerScanner value, object e, System.Data.IDbConnection i) => throw new NotImplementedException();
    public static IDbContext Create(this IDbContextFactory value, System.Data.IDbConnection connection, string memberName) => value.Create(connection, 0, memberName);
    public static bool ContainsSubstring(this string[] value, string arg0) => value.Any(item => item?.Contains(arg0) == true);
    public static string CreateString(this object value) => throw new NotImplementedException();
    // deletes the rows of a table (by its key) that the condition selects, the condition may name the joined tables' columns
    public static void ExecuteDelete(this PrineMex.Utilities.Data.IDB value, string table, string keyColumn, object condition, System.Data.IDbConnection db, params PrineMex.Domain.AzureAd.JoinTable[] joins)
    {
        var key = table + "." + keyColumn.Trim();
        value.ExecuteNonQuery(db, $"DELETE FROM {table} WHERE {key} IN (SELECT {key} FROM {table}{string.Concat(joins.Select(j => j.ToSql(table)))} WHERE {condition})");
    }
    // the key the insert generated
    public static int ExecuteInsertBreakingNetwork(this PrineMex.DL.Infrastructure.DB value, System.Data.IDbConnection conn, string arg1, System.Data.IDbDataParameter arg2)
    {
        var id = 0;
        value.ExecuteInsert(conn, arg1, ref id, arg2);
        return id;
    }
    public static dynamic ExecuteScalarBreakingNetwork(this PrineMex.DL.Infrastructure.DB value, System.Data.IDbConnection conn, string arg1, bool arg2) => value.ExecuteScalar(conn, arg1);
    public static dynamic ExecuteScalarBreakingNetwork(this PrineMex.DL.Infrastructure.DB value, System.Data.IDbConnection conn, string arg1, ref int retryCount, bool arg3) => value.ExecuteScalar(conn, arg1);
    public static int FixDbNullInt(this object value) => PrineMex.Utilities.Utils.FixDbNullInt(value);
    public static global::PrineMex.LECServiceAgent.Domain.MultiregionConfig GetConfig(this global::PrineMex.LECServiceAgent.Interfaces.IBL.IMultiregionManager value) => throw new NotImplementedException();
    // the database server's clock (scan times are compared with the rows' GETDATE() stamps)
    public static System.DateTime GetDBDate(this PrineMex.DL.Infrastructure.DB value) => System.Convert.ToDateTime(value.ExecuteScalar("SELECT GETDATE()"));
    public static PrineMex.Utilities.License.LecDigitalLicense GetDigitalLicense(this global::PrineMex.LECServiceAgent.Interfaces.ISA.IEnterpriseServiceAgent value, global::PrineMex.LECServiceAgent.Interfaces.ISA.IGraphQLClient graphQLClient, object cloudConfiguration) => throw new NotImplementedException();
    public static string GetFirst(this System.Collections.Generic.IEnumerable<dynamic> value) => (string)value.FirstOrDefault();
    public static string GetSnmpString(this object value) => throw new NotImplementedException();
    // the key (first column) of the row the select finds, else of the row the insert adds; both take the one parameter
    public static int GetUniqueKeyBreakingNetwork(this PrineMex.DL.Infrastructure.DB value, System.Data.IDbConnection conn, string arg1, string arg2, System.Data.IDbDataParameter arg3)
    {
        var found = value.ExecuteScalar(conn, arg1, value.NewDBParameter(arg3.ParameterName, arg3.Value));
        if (found != null && found != System.DBNull.Value) return System.Convert.ToInt32(found);
        return value.ExecuteInsertBreakingNetwork(conn, arg2, value.NewDBParameter(arg3.ParameterName, arg3.Value));
    }
    public static bool HasAccessToFeatures(this bool value) => throw new NotImplementedException();
    public static void InitAsset(this ComputerScanner value, object e, System.Data.IDbConnection i) => throw new NotImplementedException();
    // a protocol banner as one line: control characters (CR/LF/tab...) and runs of blanks become one space, ends trimmed
    public static string NormalizeBanner(this string value) => System.Text.RegularExpressions.Regex.Replace(value ?? string.Empty, @"[\s\p{Cc}]+", " ").Trim();
    public static void OpenConnBreakingNetwork(this PrineMex.DL.Infrastructure.DB value, System.Data.IDbConnection conn) => value.OpenConn(conn);
    public static void RunFallbackScanning(this ComputerScanner value, object e, string target) => throw new NotImplementedException();
    // the items in batches of batchSize (the last one shorter), taken from the source as each batch is consumed
    public static System.Collections.Generic.IEnumerable<T[]> Slice<T>(this System.Collections.Generic.IEnumerable<T> value, int batchSize) => System.Linq.Enumerable.Chunk(value, batchSize);
    public static void Update(this object value, System.Data.IDbConnection sqlConn, System.Nullable<System.DateTime> dtUpdate) => throw new NotImplementedException();
    public static void Update(this object value, System.Nullable<System.DateTime> sqlConn, System.Data.IDbConnection dtUpdate) => throw new NotImplementedException();
    public static void Update(this object value, System.Data.IDbConnection sqlConn, object dtUpdate) => throw new NotImplementedException();
}

public partial interface IAssetUserRelationManager
{
    void RemoveBy(string key, string adDomainName, PrineMex.DL.DatabaseContext context);
}
