// Missing product code shared by the IT sensors, written from their callers in 224 (and 216): section logging,
// credential keys, sensor identity, the open-port check, text helpers and extension methods.
using System.ComponentModel;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Text.RegularExpressions;
using Microsoft.Extensions.Logging;
using Miletra.Discovery.Model.Proto.Sensor.Common;

namespace Miletra.Discovery.Common.Logging
{
    public enum LogSection
    {
        General,
        Unix,
        ActiveDirectory
    }

    /// <summary>A logger whose lines carry the part of the sensor (<see cref="LogSection"/>) they come from.</summary>
    public interface ISectionLogger<T> : ILogger<T>
    {
        ISectionLogger<T> ForEntireClass(LogSection section);
    }

    public class SectionLogger<T>(ILoggerFactory loggerFactory) : ISectionLogger<T>
    {
        private ILogger _logger = loggerFactory.CreateLogger(typeof(T).FullName!);

        public ISectionLogger<T> ForEntireClass(LogSection section) =>
            new SectionLogger<T>(loggerFactory) { _logger = loggerFactory.CreateLogger(section + "." + typeof(T).Name) };

        public IDisposable BeginScope<TState>(TState state) where TState : notnull => _logger.BeginScope(state);
        public bool IsEnabled(LogLevel logLevel) => _logger.IsEnabled(logLevel);
        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter) =>
            _logger.Log(logLevel, eventId, state, exception, formatter);
    }
}

namespace Miletra.Discovery.Common.Security
{
    /// <summary>The sensor's RSA key pair that scan credentials are encrypted for.</summary>
    public interface ICredentialSecurityOptions
    {
        System.Security.Cryptography.RSA RsaKey { get; }
    }
}

namespace Miletra.Discovery.Common.Security.Extensions
{
    internal static class NamespaceAnchor;
}

namespace Miletra.Discovery.Sensor.Identity
{
    public interface ISensorIdentificationProvider
    {
        Guid GetSensorId();
    }
}

namespace Miletra.Discovery.Model.IT
{
    internal static class NamespaceAnchor;
}

// In the namespace both callers (224's UnixScanner, 216's ActiveDirectoryScanner) import.
namespace Miletra.Discovery.Common.Security
{
    /// <summary>A user name split into user and domain ("DOMAIN\user" or "user@domain").</summary>
    public class PrincipalUser
    {
        public PrincipalUser(string name)
        {
            name ??= string.Empty;
            var slash = name.IndexOf('\\');
            var at = name.LastIndexOf('@');
            if (slash > 0)
            {
                Domain = name[..slash];
                Username = name[(slash + 1)..];
            }
            else if (at > 0)
            {
                Username = name[..at];
                Domain = name[(at + 1)..];
            }
            else
            {
                Username = name;
                Domain = string.Empty;
            }
        }

        public string Username { get; }
        public string Domain { get; }
    }
}

namespace Miletra.IT.Sensor.Common.Clients.OpenPorts
{
    public class PortScanInfo
    {
        public int Port { get; set; }
        public int PortNumber => Port;
        public bool IsOpen { get; set; }
        public string Banner { get; set; }

        /// <summary>Writes what the check found into the port entry the command reported.</summary>
        public void MapScanInfoToProto(OpenPort openPort)
        {
            openPort.IsReachable = IsOpen;
            if (!string.IsNullOrEmpty(Banner))
                openPort.Banner = Banner;
        }
    }

    /// <summary>Checks from the sensor which of a host's listening ports answer.</summary>
    public interface IOpenPortClient
    {
        Task<ICollection<PortScanInfo>> CheckOpenPorts(IPAddress ipAddress, IEnumerable<int> ports, CancellationToken cancellationToken = default);
    }

    /// <summary>TCP connect check of each port, a short banner read where the service speaks first.</summary>
    public class TcpOpenPortClient : IOpenPortClient
    {
        public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(1);

        public async Task<ICollection<PortScanInfo>> CheckOpenPorts(IPAddress ipAddress, IEnumerable<int> ports, CancellationToken cancellationToken = default)
        {
            var checks = ports.Distinct().Select(async port =>
            {
                var info = new PortScanInfo { Port = port };
                using var tcp = new TcpClient(ipAddress.AddressFamily);
                using var cts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
                cts.CancelAfter(Timeout);
                try
                {
                    await tcp.ConnectAsync(ipAddress, port, cts.Token);
                    info.IsOpen = true;
                    var buffer = new byte[256];
                    var read = await tcp.GetStream().ReadAsync(buffer, cts.Token);
                    info.Banner = System.Text.Encoding.ASCII.GetString(buffer, 0, read).Trim();
                }
                catch (Exception e) when (e is SocketException or OperationCanceledException or IOException)
                {
                }
                return info;
            });
            return await Task.WhenAll(checks);
        }
    }
}

namespace Miletra.Discovery.Common.Extensions
{
    public static class SensorStringExtensions
    {
        public static bool CaseInsensitiveEquals(this string value, string other) => string.Equals(value, other, StringComparison.OrdinalIgnoreCase);
        public static bool CaseInsensitiveContains(this string value, string other) => value?.Contains(other, StringComparison.OrdinalIgnoreCase) == true;
        public static bool CaseInsensitiveStartsWith(this string value, string other) => value?.StartsWith(other, StringComparison.OrdinalIgnoreCase) == true;

        public static bool ContainsWholeWord(this string value, string word, RegexOptions options = RegexOptions.None) =>
            value is not null && Regex.IsMatch(value, @"\b" + Regex.Escape(word) + @"\b", options);

        /// <summary>The enum member whose [Description] (or name) equals <paramref name="description"/>; else <paramref name="defaultValue"/>.</summary>
        public static T GetValueFromDescription<T>(this string description, T defaultValue) where T : struct, Enum
        {
            foreach (var field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                var attribute = field.GetCustomAttribute<DescriptionAttribute>();
                if (string.Equals(attribute?.Description ?? field.Name, description.Trim(), StringComparison.OrdinalIgnoreCase))
                    return (T)field.GetValue(null)!;
            }
            return defaultValue;
        }

        /// <summary>The first of this value and <paramref name="others"/> that is not empty.</summary>
        public static string Coalesce(this string value, params string[] others) =>
            new[] { value }.Concat(others).FirstOrDefault(v => !string.IsNullOrWhiteSpace(v));

        public static IPAddress ToIpAddress(this string value) => IPAddress.TryParse(value, out var address) ? address : null;
    }

    public static class SensorMiscExtensions
    {
        public static DateTime SetKind(this DateTime value, DateTimeKind kind) => DateTime.SpecifyKind(value, kind);

        public static string GetInnermostExceptionMessage(this Exception exception)
        {
            while (exception.InnerException is not null)
                exception = exception.InnerException;
            return exception.Message;
        }

        /// <summary>The types of <paramref name="assembly"/> that can be assigned to <typeparamref name="T"/>.</summary>
        public static IEnumerable<Type> GetTypesAssignableFrom<T>(this Assembly assembly) =>
            assembly.GetTypes().Where(t => typeof(T).IsAssignableFrom(t));
    }
}

namespace Miletra.Discovery.Common.IpAddress
{
    /// <summary>The sensor-side lookups 224 makes through <see cref="IIpAddressDataProvider"/>.</summary>
    public static class SensorIpAddressDataProviderExtensions
    {
        /// <summary>This machine's first IPv4 address of an interface that is up (loopback when there is none).</summary>
        public static Task<IPAddress> GetLocalIPv4AddressAsync(this IIpAddressDataProvider provider, CancellationToken cancellationToken = default) =>
            Task.FromResult(NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .SelectMany(n => n.GetIPProperties().UnicastAddresses)
                .Select(a => a.Address)
                .FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork) ?? IPAddress.Loopback);

        /// <summary>
        /// The DNS name of <paramref name="ipAddress"/>; none when it is the scan server's own name (the address
        /// <paramref name="scanServerEndpoint"/> reaches the host from resolves to the same name).
        /// </summary>
        public static async Task<string> GetDnsNameForIpAddressExcludeScanServerName(this IIpAddressDataProvider provider, string ipAddress, string scanServerEndpoint, CancellationToken cancellationToken = default)
        {
            try
            {
                var name = (await Dns.GetHostEntryAsync(ipAddress, cancellationToken)).HostName;
                if (!string.IsNullOrEmpty(scanServerEndpoint) && scanServerEndpoint != ipAddress)
                {
                    var own = (await Dns.GetHostEntryAsync(scanServerEndpoint, cancellationToken)).HostName;
                    if (string.Equals(own, name, StringComparison.OrdinalIgnoreCase))
                        return null;
                }
                return name;
            }
            catch (SocketException)
            {
                return null;
            }
        }
    }
}

namespace Miletra.Discovery.Common.Converters
{
    /// <summary>MAC address text as the sensor stores it: six upper-case hex pairs joined by colons.</summary>
    public static class MacAddressConverter
    {
        public static string Convert(string mac)
        {
            if (string.IsNullOrWhiteSpace(mac))
                return mac;
            var parts = mac.Trim().Split(':', '-', '.');
            if (parts.Length == 6)
                return string.Join(":", parts.Select(p => p.PadLeft(2, '0').ToUpperInvariant()));
            var hex = string.Concat(parts);
            return hex.Length == 12 ? string.Join(":", Enumerable.Range(0, 6).Select(i => hex.Substring(i * 2, 2).ToUpperInvariant())) : mac.Trim().ToUpperInvariant();
        }
    }

}

namespace Miletra.Discovery.Common.Tools
{
    /// <summary>Reads "key=value" lines (an INI file without sections mattering); values lose surrounding quotes.</summary>
    public class IniReader
    {
        private readonly Dictionary<string, string> _values = new(StringComparer.OrdinalIgnoreCase);

        public IniReader(string content)
        {
            foreach (var line in (content ?? string.Empty).Split('\n'))
            {
                var text = line.Trim();
                var eq = text.IndexOf('=');
                if (eq <= 0 || text.StartsWith('#') || text.StartsWith(';') || text.StartsWith('['))
                    continue;
                _values[text[..eq].Trim()] = text[(eq + 1)..].Trim().Trim('"');
            }
        }

        public string GetValue(string key) => _values.TryGetValue(key, out var value) ? value : null;
    }
}

namespace Miletra.IT.Sensor.Common.Constants
{
    /// <summary>Time zone abbreviations that date texts of Unix tools carry and .NET can't parse.</summary>
    public static class TimeZoneInfo
    {
        public static readonly HashSet<string> TimeZoneAbbreviations =
        [
            "UTC", "GMT", "CET", "CEST", "EET", "EEST", "WET", "WEST", "BST", "IST", "MSK",
            "EST", "EDT", "CST", "CDT", "MST", "MDT", "PST", "PDT", "AKST", "AKDT", "HST",
            "JST", "KST", "AEST", "AEDT", "ACST", "ACDT", "AWST", "NZST", "NZDT"
        ];
    }
}
