// The site's global resources (App_GlobalResources/Locale.resx, not in the first commit), as pages name them (Resources.Locale.X):
// the texts of LS.Resources.Locale.
namespace Resources
{
    public static class Locale
    {
        public static string AssetRadar => LS.Resources.Locale.AssetRadar;
    }
}
