/*
 * Declares file and directory queries against a data source: one LinuxFileInfo lookup, string
 * lists of folders and executables, file content, and single attributes. Size and the two
 * timestamps are nullable, so a missing value comes back as null rather than as zero or a default
 * date.
 */
using System;
using PrineMex.Domain.Linux;
using PrineMex.Utilities.DataSource;
using System.Collections.Generic;

namespace Miletra.IScanning.Linux.Commands
{
    public interface IFileInfoCommands
    {
        LinuxFileInfo GetFileInfo(IDataSource dataSource, string filePath);

        List<string> GetFolders(IDataSource dataSource, string path);

        List<string> GetExecutables(IDataSource dataSource, string path);

        List<string> GetExecutablesInAIX(IDataSource dataSource, string path);

        string GetFileContent(IDataSource dataSource, string path);

        bool IsFileIsAvailable(IDataSource dataSource, string filePath);

        string GetFileOwner(IDataSource dataSource, string filePath);

        string GetFileType(IDataSource dataSource, string filePath);

        /// <summary>
        /// Takes a fileType string alongside the path; GetFileType returns a string of the same
        /// type, which can be passed in here.
        /// </summary>
        int? GetFileSize(IDataSource dataSource, string filePath, string fileType);

        DateTime? GetFileLastAccessed(IDataSource dataSource, string filePath);

        DateTime? GetFileLastModified(IDataSource dataSource, string filePath);

        bool DoesPathExist(IDataSource dataSource, string path);
    }
}
