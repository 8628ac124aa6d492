using System.Web;

namespace LS.Utility
{
    /// <summary>Switches the application keeps while a background job runs (e.g. AdGroupsBeingSet during an AD groups lookup).</summary>
    public static class ApplicationProperties
    {
        public static bool IsApplicationPropertyEnabled(string name)
        {
            var value = HttpContext.Current?.Application[name];
            return value is bool b ? b : bool.TryParse(value as string, out var parsed) && parsed;
        }
    }
}
