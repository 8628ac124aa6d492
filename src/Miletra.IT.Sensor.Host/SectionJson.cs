// Writes a device scan as JSON: its summary and metadata, and each section's protobuf message in protobuf's JSON form.
using System.Text.Json;
using System.Text.Json.Nodes;
using Google.Protobuf;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Model.Scan;
using Miletra.IT.Model.Scan;
using OperatingSystem = Miletra.Discovery.Model.Proto.Sensor.Unix.OperatingSystem;

namespace Miletra.IT.Sensor.Host;

public static class SectionJson
{
    /// <summary>The message type each section of a Unix scan holds (as its providers declare it).</summary>
    public static readonly IReadOnlyDictionary<ScannableSection, MessageParser> UnixParsers = new Dictionary<ScannableSection, MessageParser>
    {
        [ScannableSection.AssetBasicInfo] = BasicInfo.Parser,
        [ScannableSection.OperatingSystem] = OperatingSystem.Parser,
        [ScannableSection.ComputerSystem] = ComputerSystem.Parser,
        [ScannableSection.HardDisks] = HardDisks.Parser,
        [ScannableSection.PhysicalHardDisks] = PhysicalHardDisks.Parser,
        [ScannableSection.Network] = Network.Parser,
        [ScannableSection.Software] = Software.Parser,
        [ScannableSection.Bios] = Bios.Parser,
        [ScannableSection.BaseBoard] = Baseboard.Parser,
        [ScannableSection.SystemEnclosure] = SystemEnclosure.Parser,
        [ScannableSection.MemoryController] = MemoryController.Parser,
        [ScannableSection.MemoryDevices] = MemoryDevices.Parser,
        [ScannableSection.MemoryModules] = MemoryModules.Parser,
        [ScannableSection.Processors] = Processors.Parser,
        [ScannableSection.PhysicalProcessors] = PhysicalProcessors.Parser,
        [ScannableSection.PCICards] = PciCards.Parser,
        [ScannableSection.GraphicCards] = GraphicsCards.Parser,
        [ScannableSection.SoundCards] = SoundCards.Parser,
        [ScannableSection.OpticalDrives] = OpticalDrives.Parser,
        [ScannableSection.Volumes] = Volumes.Parser,
        [ScannableSection.VolumeGroups] = VolumeGroups.Parser,
        [ScannableSection.FileInfos] = FileInfos.Parser,
        [ScannableSection.Users] = Users.Parser,
        [ScannableSection.Groups] = Groups.Parser,
        [ScannableSection.UserLogons] = UserLogons.Parser,
        [ScannableSection.OpenPorts] = OpenPorts.Parser,
    };

    /// <summary>A section's first-declared name (the enum's other names are aliases of other versions).</summary>
    public static string Name(ScannableSection section) =>
        typeof(ScannableSection).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static)
            .First(f => (ScannableSection)f.GetValue(null)! == section).Name;

    private static readonly JsonFormatter Formatter = new(JsonFormatter.Settings.Default.WithFormatDefaultValues(false));

    public static JsonObject ToJson(DeviceScan scan, IReadOnlyDictionary<ScannableSection, MessageParser> parsers)
    {
        var sections = new JsonObject();
        foreach (var section in scan.Sections.OrderBy(s => s.Section))
        {
            var node = new JsonObject
            {
                ["success"] = section.Metadata.IsSuccess,
                ["durationMs"] = (long)section.Metadata.Duration.TotalMilliseconds
            };
            if (section.Metadata.Errors.Count > 0)
                node["errors"] = new JsonArray(section.Metadata.Errors.Select(e => (JsonNode)e).ToArray());
            if (section.Data.Bytes is { } bytes && parsers.TryGetValue(section.Section, out var parser))
                node["data"] = JsonNode.Parse(Formatter.Format(parser.ParseFrom(bytes)));
            sections[Name(section.Section)] = node;
        }

        return new JsonObject
        {
            ["ip"] = scan.IpAddress?.ToString(),
            ["sensorId"] = scan.SensorId.ToString(),
            ["isLocalScan"] = scan.IsLocalScan,
            ["isScanSuccess"] = scan.IsScanSuccess(),
            ["durationMs"] = (long)scan.ScanMetadata.Duration.TotalMilliseconds,
            ["usedScanCredentials"] = JsonSerializer.SerializeToNode(scan.ScanMetadata.UsedScanCredentials),
            ["summary"] = JsonSerializer.SerializeToNode(scan.DeviceSummary),
            ["sections"] = sections
        };
    }
}
