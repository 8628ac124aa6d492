/*
 * Pairs a recognition output with optional device ids; record equality compares that array by
 * reference.
 */
using Miletra.Discovery.Model.Recognition;

namespace Miletra.Discovery.Hub.Application.Contracts.Recognition
{
    public record RecognitionOutputProcessorForFirstLinkToCloudCommand
    (
        RecognitionOutput RecognitionOutput,
        Guid[]? DeviceIds = null
    );
}
