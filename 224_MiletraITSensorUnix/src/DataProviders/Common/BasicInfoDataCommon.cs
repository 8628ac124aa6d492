using Miletra.Discovery.Common.DataSources;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.Commands.Common.SudoTests;
using Miletra.IT.Sensor.Unix.Commands.Common.Tty;
using Miletra.IT.Sensor.Unix.DataProviders.Common.Interfaces;
using Google.Protobuf.Collections;

namespace Miletra.IT.Sensor.Unix.DataProviders.Common;

/// <summary>
/// Provides functionality associated to basic info
/// </summary>
public class BasicInfoDataCommon : IBasicInfoDataCommon
{
    private readonly IUnixCommandFactory unixCommandFactory;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="unixCommandFactory"></param>
    public BasicInfoDataCommon(IUnixCommandFactory unixCommandFactory)
    {
        this.unixCommandFactory = unixCommandFactory;
    }

    /// <summary>
    /// Gets the information about the commands for the machine
    /// </summary>
    /// <param name="dataSource">An implementation of IDataSource</param>
    /// <param name="testCommands">The commands to test</param>
    /// <param name="cancellationToken">A cancellationtoken</param>
    public async Task<RepeatedField<CommandInformation>> GetCommandInformation(IDataSource dataSource, IEnumerable<TestCommand> testCommands, CancellationToken cancellationToken = default)
    {
        var result = new RepeatedField<CommandInformation>();
        // Sudo availability is checked once, before the loop, and the one answer applies to every
        // test command.
        var isSudoAvailable = await IsSudoAvailable(dataSource, cancellationToken);

        // An empty sequence of test commands returns an empty list, though the sudo check still
        // runs first.
        foreach (var testCommand in testCommands)
        {
            if (isSudoAvailable)
            {
                // Each test command is executed only when sudo is available; its output is
                // discarded and only the success flag is kept.
                var (success, _) = await testCommand.Command.ExecuteCommand(dataSource, null, cancellationToken, testCommand.Parameters.ToArray());
                result.Add(new CommandInformation
                {
                    Command = testCommand.Command.BaseCommand.ToString(),
                    IsSudoAvailable = success
                });
            }
            else
            {
                // Without sudo, the command is not executed and is reported as unavailable, so the
                // result still holds one entry per test command, in input order.
                result.Add(new CommandInformation
                {
                    Command = testCommand.Command.BaseCommand.ToString(),
                    IsSudoAvailable = false
                });
            }
        }

        return result;
    }

    /// <summary>
    /// Checks if sudo is available on the machine
    /// </summary>
    /// <param name="dataSource">An implementation of IDataSource</param>
    /// <param name="cancellationToken">A cancellationtoken</param>
    public async Task<bool> IsSudoAvailable(IDataSource dataSource, CancellationToken cancellationToken = default)
    {
        // The result depends only on whether the command reports success; its output is ignored.
        var isSudoAvailableCommand = unixCommandFactory.GetCommand<IsSudoAvailableCommand>();
        var (success, _) = await isSudoAvailableCommand.ExecuteCommand(dataSource,null, cancellationToken);

        return success;
    }

    /// <summary>
    /// Checks if a tty is required on the machine
    /// </summary>
    /// <param name="dataSource">An implementation of IDataSource</param>
    /// <param name="cancellationToken">A cancellationtoken</param>
    public async Task<bool> IsTtyRequiredOn(IDataSource dataSource, CancellationToken cancellationToken = default)
    {
        // A successful run of this command is read as meaning a terminal is required; the output
        // itself is ignored.
        var ttyRequiredCommand = unixCommandFactory.GetCommand<TtyRequiredTestCommand>();
        var (success, _) = await ttyRequiredCommand.ExecuteCommand(dataSource,null, cancellationToken);

        return success;
    }
}
