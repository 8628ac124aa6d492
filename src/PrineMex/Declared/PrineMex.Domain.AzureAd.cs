// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.AzureAd;

public enum BlockStates { AD, Assets }

public enum DistributedLockMode { SingleAcquisition, WaitForLock }

public partial class HyperVGuest
{
    public System.Nullable<int> GuestAssetId { get; set; }
    public int Id { get; set; }
}

/// <summary>A table joined to the rows a delete selects: Table.Column = FromTable.FromColumn (FromTable: the deleted table, unless given).</summary>
public partial class JoinTable
{
    private readonly string table, column, fromColumn, fromTable;
    public JoinTable(string table, string column) : this(table, column, column) { }
    public JoinTable(string table, string column, string fromColumn) : this(table, column, fromColumn, null) { }
    public JoinTable(string table, string column, string fromColumn, string fromTable) { this.table = table; this.column = column; this.fromColumn = fromColumn; this.fromTable = fromTable; }
    public string ToSql(string deletedTable) => $" INNER JOIN {table} ON {table}.{column} = {fromTable ?? deletedTable}.{fromColumn}";
}

public partial class Schedule
{
    private long start, interval;
    /// <summary>Slots every <paramref name="ticks1"/> ticks from <paramref name="ticks"/> on.</summary>
    public static PrineMex.Domain.AzureAd.Schedule CreateSchedule(long ticks, long ticks1, int arg2, int arg3) => new() { start = ticks, interval = ticks1 };
    /// <summary>The first slot after <paramref name="initialTicksValue"/>.</summary>
    public long GetNextSchedule(long initialTicksValue) =>
        initialTicksValue < start ? start : start + ((initialTicksValue - start) / interval + 1) * interval;
}
