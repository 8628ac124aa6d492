// 224's own missing pieces, written from their callers in 224.
using System.Text.Json.Serialization;
using Miletra.IT.Sensor.Common.OSScanner;
using Miletra.IT.Sensor.Unix.DataProviders;

namespace Miletra.IT.Sensor.Unix
{
    public interface IUnixDataProviderFactory : IOsDataProviderFactory<IUnixDataProvider, UnixScan>;
}

namespace Miletra.IT.Sensor.Unix.Dto
{
    /// <summary>Root of the volume group JSON (<c>vgs --reportformat json</c>): a "report" array, each with a "vg" list.</summary>
    public class VolumeGroupDto
    {
        [JsonPropertyName("report")]
        public List<VgReport> Reports { get; set; } = new();
    }
}

namespace Miletra.IT.Sensor.Unix.Commands.Processor
{
    using Miletra.Discovery.Model.Proto.Sensor.Unix;

    public partial class PhysicalProcessorsWithLscpuCommand
    {
        /// <summary>One entry per socket ("Socket(s):"), named by "Model name:".</summary>
        public override List<PhysicalProcessorEntry> Parse(string commandOutput)
        {
            var lines = commandOutput.Split('\n');
            var model = Utility.ParsingUtility.FindValue(lines, "Model name");
            var sockets = int.TryParse(Utility.ParsingUtility.FindValue(lines, "Socket(s)"), out var n) && n > 0 ? n : 1;
            return model is null ? [] : Enumerable.Range(0, sockets).Select(_ => new PhysicalProcessorEntry { ModelName = model }).ToList();
        }
    }

    public partial class PhysicalProcessorsWithCatProcCpuinfoCommand
    {
        /// <summary>One entry per distinct "physical id" (one when the kernel gives none), named by "model name".</summary>
        public override List<PhysicalProcessorEntry> Parse(string commandOutput)
        {
            var processors = commandOutput.Split("\n\n", StringSplitOptions.RemoveEmptyEntries)
                .Select(block => block.Split('\n'))
                .Select(lines => (Id: Utility.ParsingUtility.FindValue(lines, "physical id") ?? "0", Model: Utility.ParsingUtility.FindValue(lines, "model name")))
                .Where(p => p.Model is not null)
                .GroupBy(p => p.Id)
                .Select(g => new PhysicalProcessorEntry { ModelName = g.First().Model })
                .ToList();
            return processors;
        }
    }
}
