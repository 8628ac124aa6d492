// A row's column value as a given type (WR-13: the scanning queue's server list).
using System;
using System.Data;

namespace LS
{
    public static class DataRowExtensions
    {
        /// <summary>The value of the column, or the fallback when the column is absent or the value is null.</summary>
        public static T GetColumnValue<T>(DataRow row, string column, T fallback)
        {
            if (row == null || !row.Table.Columns.Contains(column) || row[column] == DBNull.Value) return fallback;
            var value = row[column];
            return value is T t ? t : (T)Convert.ChangeType(value, typeof(T));
        }
    }
}
