/*
 * Positional record wrapping one recognition input; its equality delegates to that input's Equals.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Model.Recognition;

namespace Miletra.Discovery.Hub.Application.Contracts.Recognition
{
    public record RecognitionInputProcessorQuery(RecognitionInput RecognitionInput);
}
