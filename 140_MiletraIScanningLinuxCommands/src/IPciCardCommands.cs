/*
 * Declares four LinuxPciCard list getters. The two lspci ones take useSudo, which defaults to
 * false, while the pciconf and lsdev ones take only the data source.
 */
using System.Collections.Generic;
using PrineMex.Domain.Linux;
using PrineMex.Utilities.DataSource;

namespace Miletra.IScanning.Linux.Commands
{
    public interface IPciCardCommands
    {
        List<LinuxPciCard> GetPciCardsWithLspciVm(IDataSource dataSource, bool useSudo = false);
        List<LinuxPciCard> GetPciCardsWithPciconfLv(IDataSource dataSource);
        List<LinuxPciCard> GetAixPciCardsWithLsdev(IDataSource dataSource);
        List<LinuxPciCard> GetPciCardsWithSbinLspciVm(IDataSource dataSource, bool useSudo = false);
    }
}
