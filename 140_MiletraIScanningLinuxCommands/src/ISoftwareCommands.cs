/*
 * Declares one listing per package tool: dpkg-query, dpkg, rpm, two pkg forms, equery, pkginfo,
 * lslpp, swlist, pacman, flatpak and snap. Each returns a LinuxSoftware list and takes nothing but
 * the data source. Because every variant has the same shape, they are interchangeable from the
 * caller's side.
 */
using PrineMex.Domain.Linux;
using PrineMex.Utilities.DataSource;
using System.Collections.Generic;

namespace Miletra.IScanning.Linux.Commands
{
    public interface ISoftwareCommands
    {
        List<LinuxSoftware> GetSoftwareWithDpkgQuery(IDataSource dataSource);

        List<LinuxSoftware> GetSoftwareWithDpkg(IDataSource dataSource);

        List<LinuxSoftware> GetSoftwareWithRpm(IDataSource dataSource);

        List<LinuxSoftware> GetSoftwareWithPkgSpaceInfo(IDataSource dataSource);

        List<LinuxSoftware> GetSoftwareWithPkgUnderscoreInfo(IDataSource dataSource);

        List<LinuxSoftware> GetSoftwareWithEquery(IDataSource dataSource);

        List<LinuxSoftware> GetSoftwareWithPkgInfoIl(IDataSource dataSource);

        List<LinuxSoftware> GetSoftwareWithLslpp(IDataSource dataSource);

        List<LinuxSoftware> GetSoftwareWithSwlist(IDataSource dataSource);

        List<LinuxSoftware> GetSoftwareWithPacman(IDataSource dataSource);

        List<LinuxSoftware> GetSoftwareWithFlatpak(IDataSource dataSource);

        List<LinuxSoftware> GetSoftwareWithSnap(IDataSource dataSource);
    }
}
