/*
 * Carries a recognition output plus optional device ids; omitting DeviceIds leaves it null, not
 * empty.
 */
using Miletra.Discovery.Model.Recognition;

namespace Miletra.Discovery.Hub.Application.Contracts.Recognition
{
    public record RecognitionOutputProcessorCommand
    (
        RecognitionOutput RecognitionOutput,
        Guid[]? DeviceIds = null
    );
}
