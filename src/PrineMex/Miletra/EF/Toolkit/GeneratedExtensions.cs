using System.Data;
using System.Linq;

namespace Miletra.EF.Toolkit;

internal static partial class GeneratedExtensions
{
    /// <summary>Inserts every row of the table into the database table of that name: one INSERT per row of its non-null values (the
    /// database gives identity columns their values).</summary>
    public static void BulkInsert(this PrineMex.DL.Infrastructure.DB value, IDbConnection dbCon, DataTable changesDataTable, string sqlTablename)
    {
        foreach (DataRow row in changesDataTable.Rows)
        {
            var columns = changesDataTable.Columns.Cast<DataColumn>().Where(column => row[column] != System.DBNull.Value).ToList();
            value.ExecuteNonQuery(dbCon, "INSERT INTO " + sqlTablename + " (" + string.Join(", ", columns.Select(column => "[" + column.ColumnName + "]")) + ") VALUES ("
                + string.Join(", ", columns.Select((_, i) => "@p" + i)) + ")", columns.Select((column, i) => value.NewDBParameter("@p" + i, row[column])).ToArray());
        }
    }
}
