/*
 * Declares the shared SMBIOS and dmidecode steps: three ways each to find a command path, a check
 * on a found path, and a data call that takes a path and a DmiType. A path returned by the finders
 * is a plain string, which the caller passes on to CheckSmbiosPath or GetSmbiosData.
 */
using PrineMex.Domain.Linux.Enums;
using PrineMex.Utilities.DataSource;

namespace Miletra.IScanning.Linux.Commands.Common
{
    public interface ISmbiosCommandsCommon
    {
        string GetSmbiosData(IDataSource dataSource, string dmidecodepath, DmiType type, bool useSudo);

        /// <summary>
        /// Only the two command-v finders take useSudo, and it defaults to false when omitted.
        /// </summary>
        string GetSmbiosPathWithCommandVSmbios(IDataSource dataSource, bool useSudo = false);

        string GetSmbiosPathWithUsrSbinSmbios(IDataSource dataSource);

        string GetSmbiosPathWithSbinSmbios(IDataSource dataSource);

        string GetDmidecodePathWithCommandVDmidecode(IDataSource dataSource, bool useSudo = false);

        string GetDmidecodePathWithUsrSbinDmidecode(IDataSource dataSource);

        string GetDmidecodePathWithSbinDmidecode(IDataSource dataSource);

        /// <summary>
        /// Returns void, so the caller gets no result value back from the check.
        /// </summary>
        void CheckSmbiosPath(IDataSource dataSource, string smbiosCommandPath, string parameterForCheck, bool useSudo);
    }
}
