/*
 * Builds an immutable software record from one software XML node, where each property is stored as
 * a child element holding a "value" attribute. Text values are XML-decoded and trimmed, and empty
 * values become null. Flags count as true only for "1", the install date must be in yyyyMMdd form,
 * and the name and publisher are cleaned. Unexpected values are logged with the asset unique so
 * that the scan can be traced.
 */
using System.Globalization;
using System.Xml;
using PrineMex.Domain.Enums;
using PrineMex.Logging;
using PrineMex.Utilities.Strings;
using static PrineMex.Logging.Logger;

namespace PrineMex;

#pragma warning disable IDE0290
[CLSCompliant(false)]
public record PushScanningSoftware(string? SoftwareName, string? SoftwarePublisher, DateTime? InstallDate, string? InstallLocation,
    string? SoftwareVersion, bool MSI, bool MsStore, bool CurrentUser, bool IsOrphaned, bool? Is32Bit = null)
#pragma warning restore IDE0290
{
    /// <summary>
    /// Returns null when the child element or its value attribute is missing, or when the value is
    /// empty after trimming, so whitespace-only input also becomes null.
    /// </summary>
    internal static string? GetXmlValue(XmlNode xmlNode, string key)
    {
        var xmlValue = xmlNode[key]?.Attributes["value"]?.InnerText?.XMLDecode().Trim();
        return xmlValue == string.Empty ? null : xmlValue;
    }

    /// <summary>
    /// Only the exact text "1" is true; a missing value, "0" or "true" all give false.
    /// </summary>
    internal static bool GetXmlFlag(XmlNode xmlNode, string key) =>
        GetXmlValue(xmlNode, key) == "1";

    public static PushScanningSoftware ReadFromXmlNode(XmlNode xmlNode, LogSection logSection, string assetUnique)
    {
        var softwareName = GetXmlValue(xmlNode, "softwareName");

        // Null or empty names are kept as they are; other names have their tabs removed, are
        // trimmed, and have invisible characters stripped.
        softwareName = string.IsNullOrEmpty(softwareName)
            ? softwareName
            : MyStrings.Trim(MyStrings.Replace(softwareName, "\t", string.Empty))
            .RemoveInvisibleChars();

        var softwarePublisher = GetXmlValue(xmlNode, "softwarePublisher");

        // The publisher is cut to 256 characters before invisible characters are removed; it is
        // cut again further down after a final trim.
        softwarePublisher = string.IsNullOrEmpty(softwarePublisher)
            ? softwarePublisher
            : MyStrings.Left(MyStrings.Trim(MyStrings.Replace(softwarePublisher, "\t", string.Empty)), 256)
                .RemoveInvisibleChars();

        var installDateXmlValue = GetXmlValue(xmlNode, "InstallDate");

        DateTime? installDate = null;

        // The parse uses the invariant culture with an exact eight-digit year, month, day format;
        // a missing value or any other format leaves the date null.
        if (DateTime.TryParseExact(installDateXmlValue, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var parsedInstallDate))
        {
            installDate = parsedInstallDate;
        }

        var installLocation = GetXmlValue(xmlNode, "InstallLocation");
        var softwareVersion = GetXmlValue(xmlNode, "softwareVersion");

        var msi = GetXmlFlag(xmlNode, "msi");
        var msStore = GetXmlFlag(xmlNode, "MsStore");
        var isCurrentUser = GetXmlFlag(xmlNode, "CurrentUser");
        var isOrphaned = GetXmlFlag(xmlNode, "IsOrphaned");

        // Unlike the flags, this gives three states: null when the value is absent, true for "1",
        // false for "0", and false with a warning for any other text.
        bool? ParseBoolean(XmlNode xmlNode, string key)
        {
            var xmlValue = GetXmlValue(xmlNode, key);

            if (xmlValue is null)
                return null;

            if (xmlValue == "1")
                return true;

            if (xmlValue == "0")
                return false;

            LogSection(logSection, LogLevel.Warning, $"Unexpected boolean value '{xmlValue}' for '{key}', AssetUnique: {assetUnique}");
            return false;
        }

        var is32bit = ParseBoolean(xmlNode, "is32bit");

        // The cleaner receives the version and a callback that logs its messages as errors with
        // the asset unique appended.
        softwareName = MyStrings.CleanSoftwareName(softwareName?.Trim(), softwareVersion, message =>
            LogSection(logSection, LogLevel.Error, message + " AssetUnique: " + assetUnique));
        softwarePublisher = MyStrings.Left(softwarePublisher?.Trim(), 256);

        return new PushScanningSoftware(softwareName, softwarePublisher, installDate, installLocation,
            softwareVersion, msi, msStore, isCurrentUser, isOrphaned, is32bit);
    }
}
