/*
 * Contract for basic host checks: which test commands can run, whether sudo is available, and
 * whether a TTY is required.
 */
using Miletra.Discovery.Common.DataSources;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Google.Protobuf.Collections;

namespace Miletra.IT.Sensor.Unix.DataProviders.Common.Interfaces;

public interface IBasicInfoDataCommon
{
	/// <summary>
	/// Returns one CommandInformation record per test command, in the protobuf repeated form that
	/// ExecuteCommand accepts.
	/// </summary>
	Task<RepeatedField<CommandInformation>> GetCommandInformation(IDataSource dataSource, IEnumerable<TestCommand> testCommands, CancellationToken cancellationToken = default);
	Task<bool> IsSudoAvailable(IDataSource dataSource, CancellationToken cancellationToken = default);
	Task<bool> IsTtyRequiredOn(IDataSource dataSource, CancellationToken cancellationToken = default);
}
