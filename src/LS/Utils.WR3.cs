using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace LS
{
    public static partial class Utils
    {
        /// <summary>One T per row: each settable property of T takes the column of the same name (any case), converted to its type.</summary>
        public static List<T> DataTableToList<T>(DataTable table) where T : new()
        {
            var list = new List<T>();
            foreach (DataRow row in table.Rows) list.Add(DataRowToObject<T>(row));
            return list;
        }

        /// <summary>The row as a T: each settable property takes the column of the same name (any case); DBNull leaves it as it is.</summary>
        public static T DataRowToObject<T>(DataRow row) where T : new()
        {
            var item = new T();
            foreach (var property in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanWrite || !row.Table.Columns.Contains(property.Name) || row[property.Name] == DBNull.Value) continue;
                var value = row[property.Name];
                var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                if (type.IsEnum) value = Enum.ToObject(type, Convert.ToInt32(value));
                else if (type == typeof(Guid) && !(value is Guid)) value = Guid.Parse(value.ToString());
                else if (!type.IsInstanceOfType(value)) value = Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
                property.SetValue(item, value);
            }
            return item;
        }
    }
}
