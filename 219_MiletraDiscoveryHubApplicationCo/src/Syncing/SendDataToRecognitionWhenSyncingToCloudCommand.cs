/*
 * Record holding nested Guid-keyed dictionaries, which record equality compares by reference
 * rather than by contents.
 */
using Miletra.DataPlatform.Fingerprints;

namespace Miletra.Discovery.Hub.Application.Contracts.Syncing;

public record SendDataToRecognitionWhenSyncingToCloudCommand(
    Dictionary<Guid, Dictionary<Guid, DevRecogInputDevice>> SensorFingerprints);
