extern alias sensor;
using System.Collections.Generic;
using PrineMex.Utilities.DataSource;

namespace Miletra.PassiveScanning.Domain.Parsers;

// the FileInfoCommands members that have a same-named command in 224: they run it (UnixCommandRunner) on the path
public partial class FileInfoCommands
{
    public List<string> GetFolders(IDataSource dataSource, string path) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.FileSystem.FoldersWithLsCommand, List<string>>(dataSource, false, path);
    public List<string> GetExecutables(IDataSource dataSource, string path) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.FileSystem.ExecutablesWithFindCommand, List<string>>(dataSource, false, path);
    public string GetFileContent(IDataSource dataSource, string path) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.FileSystem.FileContentWithCatCommand, string>(dataSource, false, path);
    public bool IsFileIsAvailable(IDataSource dataSource, string filePath) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.FileSystem.FileIsAvailableWithLsCommand, bool>(dataSource, false, filePath);
    public string GetFileOwner(IDataSource dataSource, string filePath) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.FileSystem.FileOwnerWithLsCommand, string>(dataSource, false, filePath);
    public string GetFileType(IDataSource dataSource, string filePath) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.FileSystem.FileTypeWithFileCommand, string>(dataSource, false, filePath);
    public global::System.DateTime? GetFileLastAccessed(IDataSource dataSource, string filePath) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.FileSystem.FileLastAccessedWithLsCommand, global::System.DateTime?>(dataSource, false, filePath);
    public global::System.DateTime? GetFileLastModified(IDataSource dataSource, string filePath) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.FileSystem.FileLastModifiedWithLsCommand, global::System.DateTime?>(dataSource, false, filePath);
}
