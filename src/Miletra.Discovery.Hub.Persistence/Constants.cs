// Missing product code (Miletra.Discovery.Hub.Persistence.Constants), written from 220's ModuleEntityTypeConfiguration.
namespace Miletra.Discovery.Hub.Persistence;

public static class Constants
{
    public static class DbTableName
    {
        public const string Module = "Module";
    }

    public static class DevicesTable
    {
        /// <summary>Name a module gets when it is stored without one.</summary>
        public const string DefaultNameValue = "Unknown";
    }
}
