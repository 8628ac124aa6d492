// The other halves of 224's partial types and the helpers its files call by bare name, written from their callers.
using Miletra.Discovery.Model.Proto.Sensor.Unix;

namespace Miletra.IT.Sensor.Unix.Commands
{
    public abstract partial class UnixCommand<T>
    {
        /// <summary>df: POSIX format, sizes in 1K blocks ("df -PkT").</summary>
        protected const string BdfFlag = "Pk";

        /// <summary>ls time style / marker for the owner line.</summary>
        protected const string FileOwner = "OWNER";

        /// <summary>ls time style of the access and modification times.</summary>
        protected const string FileTime = "full-iso";

        protected const string LastModifiedTime = "full-iso";

        /// <summary>file: print the type only (-b), fields separated by the following ':' (-F).</summary>
        protected const string FileTypeCmd = "-b -F";
    }
}

namespace Miletra.IT.Sensor.Unix.Utility
{
    public static partial class ParsingUtility
    {
        private const string S_REGEX_UNTIL_DELIMITER = @"\s*";
        private const string S_COMMAND_NOT_FOUND = "command not found";
        private const string SKIP_SECTION = "skipping section";
        private const string CONFIG_FILE = "No config file";
        private const string UNRECOGNISED_MODULE = "unrecognised module";
        private const string CAPABILITIES_SUMMARY = "capabilities summary";
        private const string NOTO_FILTER_IS_NAME_OR_LIST = "not a filter name or list";
        private const string WARNING = "WARNING: you should run this program as super-user.";
        private const string WARNING_INVALID_VALUE = "WARNING: output may be incomplete or inaccurate, you should run this program as super-user.";
        private const string DOUBLE_NEW_LINES = "\n\n";
        private const string S_SINGLE_NEW_LINES = "\n";
        private const string S_THE_VALUE_CANNOT_BE_NULL_OR_EMPTY = "The value cannot be null or empty.";

        /// <summary>
        /// The text after <paramref name="key"/> and <paramref name="delimiter"/> on the matching line;
        /// untrimmed when <paramref name="trim"/> is false.
        /// </summary>
        public static string? FindValue(this IList<string> list, string key, char delimiter = ':', int numberOfMatchesToSkip = 0, bool trim = true)
        {
            var regex = new Regex(Regex.Escape(key.TrimEnd(delimiter)) + S_REGEX_UNTIL_DELIMITER + Regex.Escape(delimiter.ToString()), RegexOptions.IgnoreCase, TimeSpan.FromSeconds(3));
            foreach (var line in list)
            {
                var match = regex.Match(line);
                if (!match.Success)
                    continue;
                if (numberOfMatchesToSkip-- > 0)
                    continue;
                var value = line[(match.Index + match.Length)..];
                return trim ? value.Trim() : value.TrimStart(' ', '\t');
            }
            return null;
        }

        /// <summary>
        /// Whether the card's class is <paramref name="pciClass"/>: the "[cc]" / "[ccss]" code lspci -nn gives
        /// (a one-byte class matches all its subclasses), or the class name pciconf gives.
        /// </summary>
        public static bool IsCardForPciClass(PciCardEntry card, PciClass pciClass)
        {
            var type = card?.Type ?? string.Empty;
            var code = Regex.Match(type, @"\[([0-9a-fA-F]{4})\]");
            if (code.Success)
            {
                var value = Convert.ToInt32(code.Groups[1].Value, 16);
                return (int)pciClass <= 0xFF ? value >> 8 == (int)pciClass : value == (int)pciClass;
            }
            return pciClass switch
            {
                PciClass.DisplayController => type.Contains("display", StringComparison.OrdinalIgnoreCase),
                PciClass.MultimediaAudioController => type.Contains("multimedia", StringComparison.OrdinalIgnoreCase),
                _ => false
            };
        }

        /// <summary>Whether a pciconf entry carries what an lspci entry has: a device name and its vendor.</summary>
        public static bool IsCompatibleWithLsPci(PciCardEntry card) =>
            !string.IsNullOrWhiteSpace(card?.Name) && !string.IsNullOrWhiteSpace(card.Manufacturer);
    }
}

namespace Miletra.IT.Sensor.Unix.Constants
{
    public static class Protocol
    {
        public const string Tcp = "tcp";
        public const string Udp = "udp";
    }
}

namespace Miletra.IT.Sensor.Unix.DataProviders.Fallback
{
    internal static class Constants
    {
        /// <summary>The CommandInformation names (UnixBaseCommand) of the DMI tools.</summary>
        public const string DmiDecodeCommandName = nameof(Enums.UnixBaseCommand.DmiDecode);
        public const string SMBiosToolCommandName = nameof(Enums.UnixBaseCommand.Smbios);
    }

    internal static class Constant
    {
        /// <summary>HP-UX machinfo.</summary>
        public const string MachInfo = "/usr/contrib/bin/machinfo";
    }
}

/// <summary>Stand-in for the obfuscator's string table: returns the id, never the hidden text.</summary>
internal static class f
{
    public static string me(int id) => id.ToString();
}

namespace Miletra.IT.Sensor.Unix.Commands.PciCard
{
    public abstract partial class PciCardsWithLspciVmCommandBase
    {
        /// <summary>lspci's machine-readable verbose listing with numeric ids ("[0300]" class codes), plus any extra options.</summary>
        public override string CommandBuilder(params string[] parameters) => string.Join(' ', new[] { "lspci -vmnn" }.Concat(parameters));
    }
}
