// Declared for the callers in 128_PrineMex and 056; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.Helper;

public partial class TsysConfigCache
{
    public TsysConfigRow Config { get; set; }

    /// <summary>Reloads the row from tsysconfig: each column that has a property of the same name sets it.</summary>
    public void Update(System.Data.IDbConnection conn)
    {
        var table = PrineMex.DL.Infrastructure.DB.Instance.ExecuteDataset(conn, "SELECT * FROM tsysconfig");
        var row = new TsysConfigRow();
        if (table.Rows.Count > 0)
        {
            foreach (System.Data.DataColumn column in table.Columns)
            {
                var property = typeof(TsysConfigRow).GetProperty(column.ColumnName,
                    System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase);
                var value = table.Rows[0][column];
                if (property == null || value == System.DBNull.Value)
                    continue;
                var target = System.Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                property.SetValue(row, target == typeof(object) ? value : target.IsEnum ? System.Enum.ToObject(target, value) : System.Convert.ChangeType(value, target));
            }
        }
        Config = row;
    }

    private System.DateTime? loadedUpdate;

    /// <summary>Reloads the row when the change time differs from the one last loaded (or nothing is loaded yet); true when it reloaded.</summary>
    public bool Update(System.Data.IDbConnection conn, System.DateTime? lastUpdate)
    {
        if (Config != null && lastUpdate == loadedUpdate)
            return false;
        Update(conn);
        loadedUpdate = lastUpdate;
        return true;
    }
}

/// <summary>The tsysconfig row the cache holds, with the columns its callers read.</summary>
public partial class TsysConfigRow
{
    public System.DateTime? MigrateToNetworkDiscovery { get; set; }
    public string AssetState { get; set; }
    public dynamic BlockInOnPrem { get; set; }
    public bool DoNotShrinkLogFiles { get; set; }
    public int InstallStatus { get; set; }
    public PrineMex.Utilities.Strings.InstallationMode InstallationMode { get; set; }
    public string LatestLsPushVersion { get; set; }
    public int WolPort { get; set; }
    public bool? FirstRun { get; set; }
}
