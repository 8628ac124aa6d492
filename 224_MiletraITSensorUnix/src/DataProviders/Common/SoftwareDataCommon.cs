using Miletra.Discovery.Common.Extensions;
using Miletra.Discovery.Common.Tools;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.FileSystem;
using Miletra.IT.Sensor.Unix.Commands.Software;
using Miletra.IT.Sensor.Unix.DataProviders.Common.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Miletra.IT.Sensor.Unix.DataProviders.Common
{
    /// <summary>
    /// Finds installed software on a remote Unix host by running commands through the factory; the
    /// methods hold no state between calls except the fixed path sets below.
    /// </summary>
    public class SoftwareDataCommon : ISoftwareDataCommon
    {
        private readonly IUnixCommandFactory _unixCommandFactory;
        /// <summary>
        /// Each entry is tested against single names from a folder listing and against whole
        /// candidate paths, so it only matches where a name or path is exactly this string.
        /// </summary>
        private readonly ISet<string> _excludedPaths = new HashSet<string> { "/proc", "/snap" };
        private readonly ISet<string> _osPaths = new HashSet<string> { "/proc", "/usr", "/lib", "/usr/bin", "/usr/sbin", "/usr/include", "/usr/lib",
            "/usr/lib64", "/usr/lib32", "/lib", "/usr/share", "/usr/local" };

        public SoftwareDataCommon(IUnixCommandFactory unixCommandFactory)
        {
            _unixCommandFactory = unixCommandFactory;
        }

        #region Private functions

        /// <summary>
        /// Returns true when the listed name is not in the excluded set, so it can be used directly
        /// as a Where filter.
        /// </summary>
        private bool CheckExcludedFolders(string path)
        {
            return !_excludedPaths.Contains(path);
        }

        /// <summary>
        /// Keeps only the entries exactly one slash deeper than input, minus .conf files. For input
        /// "/ado" (one slash), "/ado/run" (two) is kept and "/ado/x/run" (three) is dropped. Only
        /// slashes are counted; the text of the prefix is never compared.
        /// </summary>
        private static List<string> ExtractExecutables(string input, List<string> findOutputList)
        {
            // Counts every slash, so a trailing slash on input raises the expected depth by one.
            int numSlashes = input.Count(c => c == '/');

            return findOutputList
                .Where(file => !file.EndsWith(".conf") && file.Count(c => c == '/') == numSlashes + 1)
                .Select(file => file)
                .ToList();
        }
        #endregion

        /// <summary>
        /// Retrieves a list of executable paths from the standard binary directories.
        /// </summary>
        /// <param name="scan">The UnixScan object containing system information and scanning options.</param>
        /// <param name="cancellationToken">A CancellationToken to propagate notification that the operation should be canceled.</param>
        /// <returns>A task representing the asynchronous operation with a list of executable paths.</returns>
        public async Task<List<string>> GetExecutableList(UnixScan scan, CancellationToken cancellationToken = default)
        {
            List<string> result = new();

            // /bin results come first, then /sbin, and duplicates are kept.
            List<string> binFileList = await GetExecutablesWith(scan, "/bin", cancellationToken);
            List<string> sbinFileList = await GetExecutablesWith(scan, "/sbin", cancellationToken);

            result.AddRange(binFileList);
            result.AddRange(sbinFileList);

            return result;
        }

        /// <summary>
        /// Retrieves the executable files found on path.
        /// </summary>
        /// <param name="scan">The UnixScan object containing system information and scanning options.</param>
        /// <param name="path">The directory to search for executable files.</param>
        /// <param name="cancellationToken">A CancellationToken to propagate notification that the operation should be canceled.</param>
        /// <returns>A task representing the asynchronous operation with the executable files.</returns>
        private async Task<List<string>> GetExecutablesWith(UnixScan scan, string path, CancellationToken cancellationToken)
        {
            var command = _unixCommandFactory.GetCommand<ExecutablesWithFindCommand>();
            var (output, _) = await command.ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken, path);
            // A null output from the command becomes an empty list, so callers never get null.
            return output ?? new();
        }

        /// <summary>
        /// Retrieves software entries found in the file system folders.
        /// </summary>
        /// <param name="scan">The UnixScan object containing system information and scanning options.</param>
        /// <param name="cancellationToken">A CancellationToken to propagate notification that the operation should be canceled.</param>
        /// <returns>A task representing the asynchronous operation with an enumerable collection of software entries.</returns>
        public async Task<IEnumerable<SoftwareEntry>> GetFileSoftware(UnixScan scan, CancellationToken cancellationToken = default)
        {
            List<SoftwareEntry> result = new();

            ISet<string> additionalBinPathsToCheck = new HashSet<string>();
            // On the /bin walk only this one path is skipped. The /sbin walk below skips the whole
            // _osPaths set.
            additionalBinPathsToCheck.Add("/usr/sbin");

            List<string> executablesList = await GetExecutableList(scan, cancellationToken);

            // Both walks start at level 0 and share the same executable list, which is fetched
            // only once.
            result.AddRange(await GetSoftwareFrom(scan, "/bin", executablesList, additionalBinPathsToCheck, 0, cancellationToken));
            result.AddRange(await GetSoftwareFrom(scan, "/sbin", executablesList, _osPaths, 0, cancellationToken));

            // These entries come only from the executable list and run no extra remote command. A
            // file must sit directly under the folder to be listed.
            result.AddRange(GetSoftwareFromIni("/ado", executablesList));
            result.AddRange(GetSoftwareFromIni("/usr/share/oracle", executablesList));

            return result;
        }

        /// <summary>
        /// Retrieves software entries from the software executable paths.
        /// </summary>
        /// <param name="path">Base directory path to search for executables.</param>
        /// <param name="softwarePathList">List of executable paths.</param>
        /// <returns>Enumerable of software entries from given path.</returns>
        private static IEnumerable<SoftwareEntry> GetSoftwareFromIni(string path, List<string> softwarePathList)
        {
            // Both Name and Path hold the full file path.
            return ExtractExecutables(path, softwarePathList)
                .Select(file => new SoftwareEntry { Type = SoftwareType.File, Path = file, Name = file });
        }

        /// <summary>
        /// Recursively checks the folders to find executables.
        /// </summary>
        /// <param name="scan">The UnixScan instance containing system information and scanning options.</param>
        /// <param name="path">The current directory path being checked for executables.</param>
        /// <param name="executablesList">The list of file paths to internal software executables found on the system.</param>
        /// <param name="searchOtherExecutables">Set of paths that are skipped while searching.</param>
        /// <param name="currLevel">The current depth level.</param>
        /// <param name="cancellationToken">A CancellationToken to propagate notification that the operation should be canceled.</param>
        /// <returns>An IEnumerable of SoftwareEntry objects representing additional software found.</returns>
        private async Task<IEnumerable<SoftwareEntry>> GetSoftwareFrom(
            UnixScan scan,
            string path,
            List<string> executablesList,
            ICollection<string> searchOtherExecutables,
            int currLevel,
            CancellationToken cancellationToken)
        {
            // The command is fetched before the depth check, so it is also fetched on calls that
            // return early.
            var command = _unixCommandFactory.GetCommand<FoldersWithLsCommand>();

            // Levels 0, 1 and 2 are listed and deeper folders are ignored. From "/bin" that
            // reaches "/bin/a/b" but never "/bin/a/b/c".
            if (currLevel > 2)
            {
                return Enumerable.Empty<SoftwareEntry>();
            }

            var folderList = new List<SoftwareEntry>();

            var (directory, _) = await command.ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken, path);
            // A failed listing gives no subfolders, so the walk stops here unless this path itself
            // directly holds executables.
            var folders = directory ?? new();
            bool found = IsInstalled(path, folders, executablesList, searchOtherExecutables, _excludedPaths);
            // A match on the start folder "/bin" is never reported. The walk goes on into its
            // subfolders instead.
            if (found && (path != "/bin"))
            {
                // The folder name is the part after the last slash. For "/opt/tool" that is
                // "tool".
                var last = path.Split('/').Last();
                // Any folder named "data", in any letter case, is reported only when SnykData.ini
                // can be read there. Otherwise it adds nothing.
                if (last.CaseInsensitiveEquals("data"))
                {
                    SoftwareEntry? folder = await GetData(scan, path, cancellationToken).ConfigureAwait(false);
                    if (folder != null)
                    {
                        folderList.Add(folder);
                    }
                }
                else
                {
                    folderList.Add(new SoftwareEntry
                    {
                        Type = SoftwareType.File,
                        Path = path,
                        Name = last
                    });
                }
                // Once a folder is reported, its subfolders are not searched, so each branch
                // yields at most one entry.
                return folderList;
            }

            foreach (var folder in folders.Where(CheckExcludedFolders))
            {
                // Candidate paths are built by joining with a slash, so skip entries must be
                // written in exactly this form, for example "/sbin/usr".
                var currPath = path + "/" + folder;
                if (searchOtherExecutables.Contains(currPath))
                {
                    continue;
                }
                // Subfolders are searched one after another, and each one runs its own remote
                // listing.
                folderList.AddRange(await GetSoftwareFrom(scan, currPath, executablesList, searchOtherExecutables, currLevel + 1, cancellationToken).ConfigureAwait(false));
            }
            return folderList;
        }
        
        /// <summary>
        /// This method determines whether executables are found in the given path, or in one of
        /// the given subfolders of it that is not skipped.
        /// </summary>
        /// <param name="path">The path to check.</param>
        /// <param name="folders">A collection of subfolders within the given path.</param>
        /// <param name="executablesList">A list of known executable paths.</param>
        /// <param name="searchOtherExecutables">A collection of paths that are skipped.</param>
        /// <param name="osPaths">A set of subfolders to check.</param>
        /// <returns>True if installed.</returns>
        private static bool IsInstalled(string path, ICollection<string> folders, List<string> executablesList, ICollection<string> searchOtherExecutables, IEnumerable<string> osPaths)
        {
            bool found = false;

            // A folder counts as installed when one of these named subfolders is present, is not
            // skipped, and directly holds an executable. Failing that, the folder itself must
            // directly hold one.
            foreach (string? folder in osPaths)
            {
                string currPath = path + "/" + folder;
                if (folders.Contains(folder) && !searchOtherExecutables.Contains(currPath))
                {
                    if (ExtractExecutables(currPath, executablesList).Count > 0)
                    {
                        found = true;
                        break;
                    }
                }
            }

            // This direct check runs only when no subfolder matched.
            if (!found && ExtractExecutables(path, executablesList).Count > 0)
            {
                found = true;
            }
            return found;
        }

        /// <summary>
        /// This method retrieves data from SnykData.ini file.
        /// </summary>
        /// <param name="scan">The UnixScan instance containing system information and scanning options.</param>
        /// <param name="path">The path where to search for the SnykData.ini file.</param>
        /// <param name="cancellationToken">A CancellationToken to propagate notification that the operation should be canceled.</param>
        /// <returns>A task which when complete returns a SoftwareEntry object representing the Snykdata executable found on the system.</returns>
        private async Task<SoftwareEntry?> GetData(UnixScan scan, string path, CancellationToken cancellationToken)
        {
            var command = _unixCommandFactory.GetCommand<FileContentWithCatCommand>();
            // A missing or unreadable file is expected to give null output. In that case no entry
            // is made.
            var (output, _) = await command.ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken, path + "/SnykData.ini");

            if (output is not null)
            {
                // The version is whatever the ini holds under "version". The name and publisher
                // are fixed values.
                IniReader dataIni = new(output);
                return new SoftwareEntry
                {
                    Type = SoftwareType.File,
                    Version = dataIni.GetValue("version"),
                    Path = path,
                    Name = "Snyk CLI",
                    SoftwarePublisher = "Snyk.io"
                };
            }

            return null;
        }

        /// <summary>
        /// Retrieves software entries from the Snap package directory.
        /// </summary>
        /// <param name="scan">The UnixScan instance containing system information and scanning options.</param>
        /// <param name="cancellationToken">A CancellationToken to propagate notification that the operation should be canceled.</param>
        /// <returns>A task representing the asynchronous operation with an enumerable collection of Snap package software entries.</returns>
        public async Task<IEnumerable<SoftwareEntry>> GetSnapSoftware(UnixScan scan, CancellationToken cancellationToken = default)
        {
            var command = _unixCommandFactory.GetCommand<SoftwareWithSnapCommand>();
            var (output, _) = await command.ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);

            // A null result becomes an empty list, so a host without snap adds nothing and no
            // error is raised.
            return output ?? new();
        }

        /// <summary>
        /// Retrieves software entries from the Flatpak package manager.
        /// </summary>
        /// <param name="scan">The UnixScan instance containing system information and scanning options.</param>
        /// <param name="cancellationToken">A CancellationToken to propagate notification that the operation should be canceled.</param>
        /// <returns>A task representing the asynchronous operation with a list of Flatpak software entries.</returns>
        public async Task<List<SoftwareEntry>> GetFlatpakSoftware(UnixScan scan, CancellationToken cancellationToken = default)
        {
            var command = _unixCommandFactory.GetCommand<SoftwareWithFlatpakCommand>();
            var (output, _) = await command.ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken);

            // A null result becomes an empty list, in the same way as for Snap.
            return output ?? new();
        }
    }
}
