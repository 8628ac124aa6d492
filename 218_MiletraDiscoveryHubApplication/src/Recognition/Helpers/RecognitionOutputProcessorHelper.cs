/*
 * Pairs recognition output devices with hub-side data, either by list position or by matching MAC
 * address against input devices, and yields only the non-null results of CreateOutputDevice.
 */
using Miletra.DataPlatform.Fingerprints;

namespace Miletra.Discovery.Hub.Application.Recognition.Helpers;

public partial class RecognitionOutputProcessorHelper : IRecognitionOutputProcessorHelper
{
    private IEnumerable<DevRecogOutputDeviceWithHubDevice> GetOutputDevicesWithHubDevices(
        IList<DevRecogOutputDevice> recognitionOutputDevices,
        IList<(Guid DiscoveredDeviceUid, Guid HubDeviceUid, ulong? CredentialProfileUid)> associatedDevices,
        Guid recognitionEntityUid,
        IList<ulong?>? credentialProfileUidsToSearch)
    {
        var count = recognitionOutputDevices.Count;
        // Entries are paired by index, so associatedDevices and a non-null
        // credentialProfileUidsToSearch need at least Count items: output[2] pairs with
        // associatedDevices[2], and a null credential list passes null for every device.
        for (var i = 0; i < count; i++)
        {
            var output = this.CreateOutputDevice(recognitionOutputDevices[i], associatedDevices[i],
                recognitionEntityUid, credentialProfileUidsToSearch?[i]);
            if (output != null)
            {
                yield return output;
            }
        }
    }

    private IEnumerable<DevRecogOutputDeviceWithHubDevice> GetOutputDevicesWithHubDevices(
        IList<DevRecogOutputDevice> recognitionOutputDevices, IList<DevRecogInputDevice> recognitionInputDevices,
        Guid discoveredDeviceUid)
    {
        foreach (var recognitionOutputDevice in recognitionOutputDevices)
        {
            // An output without a MAC cannot be matched, so it is skipped.
            if (string.IsNullOrWhiteSpace(recognitionOutputDevice.Mac))
            {
                continue;
            }
            
            // The first input with an equal MAC is used, and a null input list skips every output.
            var recognitionInputDevice =
                recognitionInputDevices?.FirstOrDefault(d => recognitionOutputDevice.Mac == d.Mac);

            if (recognitionInputDevice is null)
            {
                continue;
            }
            
            // The discovered device id is passed as the recognition entity, with no credential
            // profile.
            var output = this.CreateOutputDevice(recognitionInputDevice, recognitionOutputDevice,
                recognitionEntityUid: discoveredDeviceUid, credentialProfileUid: null);
            if (output != null)
            {
                yield return output;
            }
        }
    }
}
