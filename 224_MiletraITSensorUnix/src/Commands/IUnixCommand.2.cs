using Miletra.Discovery.Common.DataSources;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Google.Protobuf.Collections;

namespace Miletra.IT.Sensor.Unix.Commands;

/// <summary>
/// A command whose output parses into T.
/// </summary>
public interface IUnixCommand<T> : IUnixCommand
{
    /// <summary>
    /// Parses the data of a command result.
    /// </summary>
    /// <param name="commandOutput">The result of a command.</param>
    T Parse(string commandOutput);

    /// <summary>
    /// Executes the command on the data source and parses its result, together with the command's status code.
    /// </summary>
    Task<(T? parsedObject, int? commandStatusCode)> ExecuteCommand(IDataSource dataSource, RepeatedField<CommandInformation>? commandInformation = null, CancellationToken cancellationToken = default, params string[] variables);
}
