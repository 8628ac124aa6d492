// Missing product code that 216 calls, written from its callers: the search-entry readers (216's ExtensionMethods),
// the domain attribute names, and the shared Discovery.Common helpers (enum descriptions, parsing, byte order) and
// sensor scanner contract (IApiScanner) that 216 uses.
using System.ComponentModel;
using System.DirectoryServices.Protocols;
using System.Globalization;
using System.Reflection;
using Google.Protobuf;
using Miletra.Discovery.Model.Scan;
using Miletra.Discovery.Model.Scan.ScanOptions;
using Microsoft.Extensions.Logging;

namespace Miletra.ActiveDirectoryScanning.ExtensionMethods
{
    public static class SearchResultEntryExtensions
    {
        /// <summary>The first value of <paramref name="attribute"/> as text; null when the entry or the attribute is absent.</summary>
        public static string? GetStringAttribute(this SearchResultEntry? entry, string attribute, ILogger logger)
        {
            var values = Values(entry, attribute, typeof(string), logger);
            return values.Length > 0 ? (string)values[0] : null;
        }

        /// <summary>The first value of <paramref name="attribute"/> as bytes; null when absent.</summary>
        public static byte[]? GetByteArrayAttribute(this SearchResultEntry? entry, string attribute, ILogger logger)
        {
            var values = Values(entry, attribute, typeof(byte[]), logger);
            return values.Length > 0 ? (byte[])values[0] : null;
        }

        /// <summary>Every value of <paramref name="attribute"/>; empty when absent.</summary>
        public static List<T> GetListAttribute<T>(this SearchResultEntry? entry, string attribute, ILogger logger) =>
            Values(entry, attribute, typeof(T), logger).Cast<T>().ToList();

        private static object[] Values(SearchResultEntry? entry, string attribute, Type type, ILogger logger)
        {
            if (entry is null)
                return [];
            // DistinguishedName is the entry's own name, not an attribute a server returns.
            if (string.Equals(attribute, "distinguishedname", StringComparison.OrdinalIgnoreCase) && !entry.Attributes.Contains(attribute))
                return type == typeof(string) ? [entry.DistinguishedName] : [];
            if (!entry.Attributes.Contains(attribute))
                return [];
            try
            {
                return entry.Attributes[attribute].GetValues(type);
            }
            catch (Exception e)
            {
                logger.LogDebug(e, "Attribute {attribute} of {dn} could not be read as {type}", attribute, entry.DistinguishedName, type.Name);
                return [];
            }
        }
    }
}

namespace Miletra.ActiveDirectoryScanning.Enums
{
    /// <summary>Password policy attributes of the domain object.</summary>
    public enum ActiveDirectoryDomainAttribute
    {
        [Description("minpwdage")]
        PasswordChangeableDate,

        [Description("maxpwdage")]
        PasswordExpirationDate
    }
}

namespace Miletra.Discovery.Common.Extensions
{
    public static class EnumDescriptionExtensions
    {
        /// <summary>The member's [Description] text, else its name.</summary>
        public static string GetDescription(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            return field?.GetCustomAttribute<DescriptionAttribute>()?.Description ?? value.ToString();
        }
    }

    public static class DictionaryExtensions
    {
        /// <summary>Adds every pair of <paramref name="items"/>; an existing key keeps its value unless <paramref name="overwrite"/>.</summary>
        public static void AddRange<TKey, TValue>(this IDictionary<TKey, TValue> target, IDictionary<TKey, TValue> items, bool overwrite = false)
        {
            foreach (var (key, value) in items)
            {
                if (overwrite || !target.ContainsKey(key))
                    target[key] = value;
            }
        }
    }

    public static class ParsingExtensions
    {
        public static int? TryParseInt(this string? value) =>
            int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var result) ? result : null;
    }
}

namespace Miletra.Discovery.Common.Tools
{
    public static class ParsingTools
    {
        public static DateTime? TryParseDateTimeExact(string? value, string format) =>
            DateTime.TryParseExact(value, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out var result) ? result : null;
    }
}

namespace Miletra.Discovery.Common.Converters.ByteConverters
{
    public enum Endianness
    {
        Little,
        Big
    }

    public static class ByteConverter
    {
        public static ushort GetUShort(ReadOnlySpan<byte> bytes, Endianness endianness = Endianness.Little) =>
            endianness == Endianness.Little ? System.Buffers.Binary.BinaryPrimitives.ReadUInt16LittleEndian(bytes) : System.Buffers.Binary.BinaryPrimitives.ReadUInt16BigEndian(bytes);

        public static uint GetUInt(ReadOnlySpan<byte> bytes, Endianness endianness = Endianness.Little) =>
            endianness == Endianness.Little ? System.Buffers.Binary.BinaryPrimitives.ReadUInt32LittleEndian(bytes) : System.Buffers.Binary.BinaryPrimitives.ReadUInt32BigEndian(bytes);
    }
}

namespace Miletra.IT.Model.Scan
{
    [Flags]
    public enum ApiScannerCapabilities
    {
        None = 0,
        Discovery = 1,
        Inventory = 2,
        All = Discovery | Inventory
    }

    /// <summary>A scanner that reads a service's API (not a device's shell) and returns protobuf messages.</summary>
    public interface IApiScanner
    {
        ApiScannerCapabilities Capabilities { get; }
        ScannerType ScannerType { get; }
        Task<global::FluentResults.Result<IMessage>> ExecuteScan(ScanOptions scanOptions, List<ScanCredential> scanCredentials, CancellationToken cancellationToken = default);
        IEnumerable<IMessage> ExecuteChunkedScan(ScanOptions scanOptions, List<ScanCredential> scanCredentials, CancellationToken cancellationToken = default);
    }
}
