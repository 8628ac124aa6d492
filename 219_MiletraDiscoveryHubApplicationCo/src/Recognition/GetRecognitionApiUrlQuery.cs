/*
 * Parameterless request whose declared response type is a string; it carries no input.
 */
using Miletra.Discovery.Common.Messaging;

namespace Miletra.Discovery.Hub.Application.Contracts.Recognition
{
    public record GetRecognitionApiUrlQuery() : IRequest<string>
    {
    }
}
