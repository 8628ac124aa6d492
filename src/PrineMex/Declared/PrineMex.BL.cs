// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL;

public static partial class GeneratedExtensions
{
    public static string ConvertDnsToAdsi(this string value) => global::PrineMex.ActiveDirectory.ConvertDnsToAdsi(value);
    public static string GetDnsDomainFromAdsiPath(this string value) => global::PrineMex.ActiveDirectory.GetDnsDomainFromAdsiPath(value);
    // the port of a device's location URL, the scheme's default when it names none
    public static object GetPortFromUrl(this string value) => new System.Uri(value).Port;
    public static System.Nullable<System.TimeSpan> GetSchedule(this object value, System.DayOfWeek nowDay) => throw new NotImplementedException();
    public static void Update(this bool value, System.Data.IDbConnection con) => throw new NotImplementedException();
}
