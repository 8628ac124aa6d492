/*
 * Positional record with the same two members as the linking-to-cloud variant, yet the two types
 * never compare equal.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.DataPlatform.Fingerprints;
using Miletra.Discovery.Model.Recognition;

namespace Miletra.Discovery.Hub.Application.Contracts.Recognition
{
    public record RecognitionInputDeviceDictionaryProcessorQuery(Guid SensorId, Dictionary<Guid, DevRecogInputDevice> InputDeviceBatch);
}
