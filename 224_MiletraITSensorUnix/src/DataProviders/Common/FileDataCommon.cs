/*
 * Collects file metadata from a scanned Unix host by running one remote command per attribute
 * through the command factory. GetFileInfos walks the requested paths in order and first checks
 * whether each one exists. Missing paths become entries marked not found. Existing ones go to
 * ReadFileInfo, which runs the owner, type, last-accessed and last-modified commands one after
 * another against the scan's data source, and a size command for non-directories.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf.WellKnownTypes;
using Miletra.Discovery.Common.Extensions;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.Discovery.Sensor.SSH;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.DataProviders.Common.Interfaces;
using Miletra.IT.Sensor.Unix.Commands.FileSystem;
using Miletra.IT.Sensor.Unix.Commands.PlatformIndependent;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.DataProviders.Common;

/// <inheritdoc />
public class FileDataCommon : IFileDataCommon
{
    private readonly ILogger<FileDataCommon> _logger;
    /// <summary>
    /// Every command resolved through this factory receives the scan's data source and command
    /// information, with the file path as its last argument.
    /// </summary>
    private readonly IUnixCommandFactory _unixCommandFactory;

    public FileDataCommon(IUnixCommandFactory unixCommandFactory, ILogger<FileDataCommon> logger)
    {
        _unixCommandFactory = unixCommandFactory;
        _logger = logger;
    }

    /// <inheritdoc />
    public async Task<List<FileInfoEntry>> GetFileInfos(UnixScan scan, List<string> filesToScan, CancellationToken cancellationToken = default)
    {
        // The result keeps the input order, and a path listed twice is probed and reported twice.
        var fileInfoList = new List<FileInfoEntry>();

        foreach (var file in filesToScan)
        {
            _logger.LogDebug("Processing file info for path: {file}", file);
            var existsResult = await _unixCommandFactory.GetCommand<FileIsAvailableWithLsCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, cancellationToken, file);
            if (existsResult.Item1)
            {
                var fileInfo = await ReadFileInfo(scan, file, cancellationToken);
                // ReadFileInfo always copies the path back, so only an empty input path that
                // exists is dropped here; an empty path that is not found still yields an entry.
                if (!string.IsNullOrEmpty(fileInfo.FilePath))
                {
                    fileInfoList.Add(fileInfo);
                }
            }
            else
            {
                fileInfoList.Add(new FileInfoEntry { Found = false, FilePath = file });
            }
        }

        return fileInfoList;
    }

    private async Task<FileInfoEntry> ReadFileInfo(UnixScan scan, string filePath, CancellationToken token)
    {
        var fileInfo = new FileInfoEntry
        {
            FilePath = filePath
        };

        var ownerResult = await _unixCommandFactory.GetCommand<FileOwnerWithLsCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, token, filePath);
        fileInfo.Owner = ownerResult.Item1;

        var fileType = await _unixCommandFactory.GetCommand<FileTypeWithFileCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, token, filePath);
        fileInfo.Type = fileType.Item1;

        // Found is set to true whether or not the owner and type commands returned anything.
        fileInfo.Found = true;

        var fileLastAccessed = await _unixCommandFactory.GetCommand<FileLastAccessedWithLsCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, token, filePath);
        if (fileLastAccessed.Item1 != null)
        {
            // Timestamp.FromDateTime rejects values whose Kind is not Utc, so the parsed time is
            // relabelled as UTC without shifting its clock value.
            fileInfo.LastAccessed = Timestamp.FromDateTime(fileLastAccessed.Item1.Value.SetKind(DateTimeKind.Utc));
        }

        var fileLastModified = await _unixCommandFactory.GetCommand<FileLastModifiedWithLsCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, token, filePath);
        if (fileLastModified.Item1 != null)
        {
            fileInfo.LastModified = Timestamp.FromDateTime(fileLastModified.Item1.Value.SetKind(DateTimeKind.Utc));
        }

        // The comparison ignores case, and a null type is not equal to "directory", so size is
        // still queried when the type command gave nothing.
        if (fileInfo.Type?.ToLowerInvariant() != "directory")
        {
            var fileSize = await _unixCommandFactory.GetCommand<FileSizeWithLsCommand>().ExecuteCommand(scan.DataSource, scan.BasicInfo.CommandInformation, token, filePath);
            fileInfo.Size = fileSize.Item1;
        }

        return fileInfo;
    }
}
