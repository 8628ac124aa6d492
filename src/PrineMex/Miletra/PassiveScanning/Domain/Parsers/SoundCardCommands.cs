extern alias sensor;
using System.Collections.Generic;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using PrineMex.Domain.Linux;
using PrineMex.Utilities.DataSource;

namespace Miletra.PassiveScanning.Domain.Parsers;

// the sound cards (lspci's audio controllers, lshw's multimedia class, HAL's properties), run as 224's commands (UnixCommandRunner)
public partial class SoundCardCommands : Miletra.IScanning.Linux.Commands.ISoundCardCommands
{
    public List<LinuxSoundCard> GetSoundCardsWithLspciVm(IDataSource dataSource, bool useSudo = false) => UnixCommandRunner.RunList<sensor::Miletra.IT.Sensor.Unix.Commands.PciCard.SoundCardsWithLspciVmCommand, PciCardEntry, LinuxSoundCard>(dataSource, useSudo, Map);
    public List<LinuxSoundCard> GetSoundCardsWithLshw(IDataSource dataSource) => UnixCommandRunner.RunList<sensor::Miletra.IT.Sensor.Unix.Commands.Sound.SoundCardsWithLshwCommand, PciCardEntry, LinuxSoundCard>(dataSource, false, Map);
    public bool IsHalAvailable(IDataSource dataSource) => HalCommandsCommon.IsHalAvailableOn(dataSource);
    public List<string> GetSoundCardNamesWithHalFindByProperty(IDataSource dataSource) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.Sound.SoundCardNamesWithHalFindByPropertyCommand, List<string>>(dataSource);
    public string GetParentWithHalGetProperty(IDataSource dataSource, string soundCardName) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.Sound.SoundCardParentWithHalGetPropertyCommand, string>(dataSource, false, soundCardName);
    public string GetCardWithHalGetProperty(IDataSource dataSource, string parentName) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.Sound.SoundCardCardWithHalGetPropertyCommand, string>(dataSource, false, parentName);
    public string GetVendorWithHalGetProperty(IDataSource dataSource, string parentName) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.Sound.SoundCardVendorWithHalGetPropertyCommand, string>(dataSource, false, parentName);
    private static LinuxSoundCard Map(PciCardEntry e) => new() { Name = e.Name, Manufacturer = e.Manufacturer, Parent = e.Parent };
}
