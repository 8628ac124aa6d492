using System.Web;

namespace LS
{
    public static partial class Utils
    {
        /// <summary>True when the site runs with debugging off (compilation debug="false"), i.e. as installed.</summary>
        public static bool RunningInproductionmode() => HttpContext.Current == null || !HttpContext.Current.IsDebuggingEnabled;
    
        /// <summary>The value of a database field as T; DBNull or null give default(T).</summary>
        /// <summary>The request value <paramref name="name"/>, URL-encoded (for links that carry it on).</summary>
        public static string GetEncodedQueryString(string name) => HttpUtility.UrlEncode(HttpContext.Current.Request[name] ?? "");
        /// <summary>The page title of the request, encoded (what the masters pass on as the report title).</summary>
        public static string GetEncodedQueryString() => GetEncodedQueryString("title");

        public static T FixDbNull<T>(object value)
        {
            if (value == null || value == System.DBNull.Value) return default(T);
            if (value is T t) return t;
            var type = System.Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            return (T)System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>Field <paramref name="column"/> of the table's first row as T; default(T) without rows.</summary>
        public static T GetFirstRowData<T>(System.Data.DataTable table, string column) =>
            table == null || table.Rows.Count == 0 ? default(T) : FixDbNull<T>(table.Rows[0][column]);

        /// <summary>A currency custom field's amount written with the currency symbol of the server's culture.</summary>
        public static string SetCurrencySymbol(string amount) =>
            string.IsNullOrWhiteSpace(amount) ? amount : System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol + " " + amount;
}
}
