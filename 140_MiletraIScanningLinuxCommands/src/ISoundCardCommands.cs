/*
 * Declares sound-card discovery through lspci, with optional useSudo, or through lshw, plus a HAL
 * chain. In that chain, a sound-card name gives a parent string through
 * GetParentWithHalGetProperty, and that parent name is what the card and vendor getters take.
 */
using PrineMex.Domain.Linux;
using PrineMex.Utilities.DataSource;
using System.Collections.Generic;

namespace Miletra.IScanning.Linux.Commands
{
    public interface ISoundCardCommands
    {
        List<LinuxSoundCard> GetSoundCardsWithLspciVm(IDataSource dataSource, bool useSudo = false);

        List<LinuxSoundCard> GetSoundCardsWithLshw(IDataSource dataSource);

        bool IsHalAvailable(IDataSource dataSource);

        List<string> GetSoundCardNamesWithHalFindByProperty(IDataSource dataSource);

        string GetParentWithHalGetProperty(IDataSource dataSource, string soundCardName);

        string GetCardWithHalGetProperty(IDataSource dataSource, string parentName);

        string GetVendorWithHalGetProperty(IDataSource dataSource, string parentName);
    }
}
