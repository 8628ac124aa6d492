using Miletra.Discovery.Common.DataSources;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Constants;
using Miletra.IT.Sensor.Unix.Enums;
using Miletra.IT.Sensor.Unix.Exceptions;
using Google.Protobuf.Collections;

namespace Miletra.IT.Sensor.Unix.Commands;

/// <summary>
/// A shell command the sensor runs on a target, together with its sudo policy, result validation
/// and parameter substitution.
/// </summary>
public interface IUnixCommand
{
	/// <summary>
    /// The command that should be executed to retrieve data
    /// </summary>
    /// <example>
    /// Example UnixCommand : "cat /etc/cpuinfo".
    /// </example>
    string Command { get; }

    /// <summary>
    /// Specify whether or not the command can be executed with SUDO to retrieve additional or less limited data, depending on the kind of data you need.
    /// If true, the sensor will first try to execute the command without SUDO but if that has no result, it will retry the command with SUDO.
    /// </summary>
    bool TryWithSudo { get; }
    
    /// <summary>
    /// Certain commands can only be executed as priviliged/SUDO-users. Setting this property on those commands to true will stop the sensor if a command does not have an result while using SUDO.
    /// </summary>
    bool SudoRequired { get; }

    /// <summary>
    /// this is needed to differentiate between commands in a single command result
    /// for instance, the output of both commands lsblk and virtual_machine (raw request) are combined in a single call
    /// so that it's easier to separate which result belongs to the other command, a key/value is needed in that file
    /// hence the UnixBaseCommand and the getter
    /// </summary>
    UnixBaseCommand? BaseCommand
    {
        get;
    }

    /// <summary>
    /// Validates the command's result.
    /// </summary>
    /// <param name="commandResult">The result of the command.</param>
    void Validate(CommandResult commandResult);

    /// <summary>
    /// This is used in situations where the command needs parameters. The argument must be that, where you would usually use "${}".
    /// This method shouldn't be used outside of the ScanManager, which makes the commands itself, plus adding the necessary parameters.
    /// </summary>
    string CommandBuilder(params string[] parameters);
}

/// <summary>
/// Creates command instances by type.
/// </summary>
public interface IUnixCommandFactory
{
	/// <summary>
    /// Fetches a command and returns a new instance of it. Best if you want to get a command without exceptions.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns>True if the command was found.</returns>
    bool TryGetCommand<T>(out T? command) where T : IUnixCommand;

    /// <summary>
    /// Fetches a command and returns a new instance of it.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns>The command.</returns>
    /// <exception cref="UnixCommandNotFoundException">Will be thrown when command couldn't be found in the assembly.</exception>
    T GetCommand<T>() where T : IUnixCommand;
}
