using System;
using System.Globalization;

namespace LS.CF
{
    public static class LicenseActions
    {
        /// <summary>A stored date (any form DateTime reads) in the signed-in user's date format.</summary>
        public static string FormatDateTime(string value) =>
            DateTime.Parse(value, CultureInfo.CurrentCulture).ToString(User.Current().DateFormat);
    }
}
