// Missing half of 218's partial RecognitionOutputProcessorHelper: the output device paired with the hub device it was
// recognised for (the two CreateOutputDevice forms its iterators call).
using Miletra.DataPlatform.Fingerprints;

namespace Miletra.Discovery.Hub.Application.Recognition.Helpers;

public interface IRecognitionOutputProcessorHelper;

/// <summary>A recognition result together with the discovered and hub device ids and credential profile it belongs to.</summary>
public record DevRecogOutputDeviceWithHubDevice(DevRecogOutputDevice OutputDevice, Guid DiscoveredDeviceUid, Guid HubDeviceUid,
    Guid RecognitionEntityUid, ulong? CredentialProfileUid);

public partial class RecognitionOutputProcessorHelper
{
    private DevRecogOutputDeviceWithHubDevice CreateOutputDevice(DevRecogOutputDevice outputDevice,
        (Guid DiscoveredDeviceUid, Guid HubDeviceUid, ulong? CredentialProfileUid) associatedDevice, Guid recognitionEntityUid,
        ulong? credentialProfileUid)
        => outputDevice is null
            ? null
            : new(outputDevice, associatedDevice.DiscoveredDeviceUid, associatedDevice.HubDeviceUid, recognitionEntityUid,
                credentialProfileUid ?? associatedDevice.CredentialProfileUid);

    private DevRecogOutputDeviceWithHubDevice CreateOutputDevice(DevRecogInputDevice inputDevice, DevRecogOutputDevice outputDevice,
        Guid recognitionEntityUid, ulong? credentialProfileUid)
        => outputDevice is null || inputDevice is null
            ? null
            : new(outputDevice, recognitionEntityUid, recognitionEntityUid, recognitionEntityUid, credentialProfileUid);
}
