// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace Miletra.Scanning.Extensions;

public static partial class GeneratedExtensions
{
    public static string ConvertArray(this System.Array value, string arg0) => PrineMex.SimpleUtils.ConvertArray(value, arg0);
    public static int FixDbNullInt(this object value) => PrineMex.Utilities.Utils.FixDbNullInt(value);
    public static System.ArraySegment<byte> GetSlice(this byte[] value, int offset, int count) => new System.ArraySegment<byte>(value, offset, count);
    public static bool IsNumeric(this string value) => double.TryParse(value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _);
    public static bool IsValidSqlDate(this System.DateTime value) => PrineMex.Utilities.Sql.SqlUtils.IsValidSqlDate(value);
    // whether the connected scope answers a query within the WMI pre-flight time
    public static bool IsWmiResponsive(this System.Management.ManagementScope value)
    {
        try
        {
            return value?.IsConnected == true && PrineMex.Utilities.Wmi.WmiUtils.GetForwardOnlyObjectCollection("SELECT Name FROM Win32_ComputerSystem", value,
                PrineMex.Interfaces.ScanUtils.GetWmiPreFlightTimeoutFromSettingsOrDefaultTo10Seconds().TotalSeconds).Count > 0;
        }
        catch (System.Exception)
        {
            return false;
        }
    }
    public static bool Locked(this object value) => PrineMex.Utilities.Utils.Locked(value);
    public static string NormalizeNvmeAdapterSerial(this string value) => throw new NotImplementedException();
    public static string Right(this string value, int arg0) => PrineMex.Utilities.Strings.MyStrings.Right(value, arg0);
}

