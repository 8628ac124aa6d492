/*
 * Pairs a sensor id with a Guid-keyed batch of input devices; record equality compares that
 * dictionary by reference.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.DataPlatform.Fingerprints;
using Miletra.Discovery.Model.Recognition;

namespace Miletra.Discovery.Hub.Application.Contracts.Recognition
{
    public record RecognitionInputDeviceDictionaryProcessorForLinkingToCloudQuery(Guid SensorId, Dictionary<Guid, DevRecogInputDevice> InputDeviceBatch);
}
