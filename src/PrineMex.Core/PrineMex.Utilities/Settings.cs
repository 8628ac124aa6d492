using System.Configuration;
using System.Globalization;
using System.Threading;

namespace PrineMex.Utilities
{
    /// <summary>Reads the service's settings: the appSettings of its .config file.</summary>
    public static class ConfigurationReader
    {
        public static string GetStringSetting(string key, string defaultValue = null)
        {
            var value = ConfigurationManager.AppSettings[key];
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }

        public static int GetIntSetting(string key, int defaultValue = 0, int? minValue = null)
        {
            var value = int.TryParse(GetStringSetting(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out var v) ? v : defaultValue;
            return minValue.HasValue && value < minValue.Value ? minValue.Value : value;
        }

        public static int GetIntSetting(string key, int defaultValue, int min) => GetIntSetting(key, defaultValue, (int?)min);

        public static int? GetNullableIntSetting(string key, int? defaultValue = null) =>
            int.TryParse(GetStringSetting(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out var v) ? v : defaultValue;

        public static double GetDoubleSetting(string key, double defaultValue = 0d) =>
            double.TryParse(GetStringSetting(key), NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : defaultValue;

        public static bool GetBoolSetting(string key, bool defaultValue = false)
        {
            var s = GetStringSetting(key);
            return s == null ? defaultValue : s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
        }

        public static T GetEnumSetting<T>(string key, T defaultValue) where T : struct, Enum =>
            Enum.TryParse<T>(GetStringSetting(key), true, out var v) ? v : defaultValue;

        public static int HpWarrantyApiChunkSize => GetIntSetting("HpWarrantyApiChunkSize", 50, 1);
        public static int HpWarrantyApiRequestLimit => GetIntSetting("HpWarrantyApiRequestLimit", 10, 1);
    }
}

namespace PrineMex.Utilities.PrineMexLifetime
{
    /// <summary>The service's lifetime: the token handed to ServiceStart.StartSweeper, ended when the service stops.</summary>
    public static class PrineMexLifetime
    {
        private static CancellationToken token = CancellationToken.None;

        public static CancellationToken Token => token;
        public static bool IsServiceStopping => token.IsCancellationRequested;
        public static void SetToken(CancellationToken cancellationToken) => token = cancellationToken;
        public static void ThrowIfServiceIsStopping() => token.ThrowIfCancellationRequested();
    }
}

namespace PrineMex.IBL
{
    /// <summary>The service's start and stop, run by the program's hosted service.</summary>
    public interface IServiceStart
    {
        Task StartSweeper(CancellationToken cancellationToken);
        Task StopSweeper(CancellationToken cancellationToken);
        Task StopService(CancellationToken cancellationToken);
    }
}
