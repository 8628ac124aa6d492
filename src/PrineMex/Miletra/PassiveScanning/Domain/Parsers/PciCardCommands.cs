extern alias sensor;
using System.Collections.Generic;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using PrineMex.Domain.Linux;
using PrineMex.Utilities.DataSource;

namespace Miletra.PassiveScanning.Domain.Parsers;

// the PciCardCommands members that have a same-named command in 224: they run it (UnixCommandRunner)
public partial class PciCardCommands
{
    public List<LinuxPciCard> GetPciCardsWithLspciVm(IDataSource dataSource, bool useSudo = false) => UnixCommandRunner.RunList<sensor::Miletra.IT.Sensor.Unix.Commands.PciCard.PciCardsWithLspciVmCommand, PciCardEntry, LinuxPciCard>(dataSource, useSudo, Map);
    public List<LinuxPciCard> GetPciCardsWithPciconfLv(IDataSource dataSource) => UnixCommandRunner.RunList<sensor::Miletra.IT.Sensor.Unix.Commands.PciCard.PciCardsWithPciconfLvCommand, PciCardEntry, LinuxPciCard>(dataSource, false, Map);
    private static LinuxPciCard Map(PciCardEntry e) => new()
    {
        Name = e.Name, Manufacturer = e.Manufacturer, SubsystemName = e.SubsystemName, SubsystemManufacturer = e.SubsystemManufacturer, Type = e.Type, DeviceId = e.DeviceId,
    };
}
