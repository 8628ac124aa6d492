extern alias sensor;
using System.Collections.Generic;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using PrineMex.Domain.Linux;
using PrineMex.Utilities.DataSource;

namespace Miletra.PassiveScanning.Domain.Parsers;

// the display controllers among the PCI cards (lspci, FreeBSD's pciconf), run as 224's commands (UnixCommandRunner)
public partial class GraphicsCardCommands : Miletra.IScanning.Linux.Commands.IGraphicsCardCommands
{
    public List<LinuxGraphicsCard> GetGraphicCardsWithLspciVm(IDataSource dataSource, bool useSudo = false) => UnixCommandRunner.RunList<sensor::Miletra.IT.Sensor.Unix.Commands.PciCard.GraphicsCardsWithLspciVmCommand, PciCardEntry, LinuxGraphicsCard>(dataSource, useSudo, Map);
    public List<LinuxGraphicsCard> GetGraphicCardsWithPciconfLv(IDataSource dataSource) => UnixCommandRunner.RunList<sensor::Miletra.IT.Sensor.Unix.Commands.PciCard.GraphicsCardsWithPciconfLvCommand, PciCardEntry, LinuxGraphicsCard>(dataSource, false, Map);
    private static LinuxGraphicsCard Map(PciCardEntry e) => new()
    {
        Name = e.Name, Manufacturer = e.Manufacturer, SubsystemName = e.SubsystemName, SubsystemManufacturer = e.SubsystemManufacturer, Type = e.Type, DeviceId = e.DeviceId,
    };
}
