/*
 * Declares two graphics-card listings that return LinuxGraphicsCard lists; only the lspci one
 * takes useSudo, which defaults to false.
 */
using System.Collections.Generic;
using PrineMex.Domain.Linux;
using PrineMex.Utilities.DataSource;

namespace Miletra.IScanning.Linux.Commands
{
    public interface IGraphicsCardCommands
    {
        List<LinuxGraphicsCard> GetGraphicCardsWithLspciVm(IDataSource dataSource, bool useSudo = false);
        List<LinuxGraphicsCard> GetGraphicCardsWithPciconfLv(IDataSource dataSource);
    }
}
