/*
 * Extension helpers for reading database values that may be null, converting byte counts to whole
 * megabytes, and matching a name against the local machine name.
 */
using Miletra.OnPremise.AutoUpdate.Utilities.Converters;

namespace Miletra.OnPremise.AutoUpdate.Utilities
{
    public static class Utils
    {
        public static T? FixDbNull<T>(this object? o)
        {
            try
            {
                if (o == null || o == System.DBNull.Value)
                {
                    return default;
                }
                // Returns default both for null or DBNull and when the cast throws. For example, a
                // boxed int requested as long cannot be unboxed, so the result is 0.
                return (T)o;
            }
            catch (Exception)
            {
                return default;
            }
        }

        public static int BytesToMegabytes(decimal bytes)
        {
            // The cast truncates toward zero: 1572864 bytes is 1.5 MB and returns 1.
            return (int)bytes.ConvertByteToSize(ByteConversion.SizeUnits.MB);
        }

        public static bool IsThisMachine(string machineName)
        {
            return string.Equals(machineName, Environment.MachineName, StringComparison.OrdinalIgnoreCase);
        }
    }
}
