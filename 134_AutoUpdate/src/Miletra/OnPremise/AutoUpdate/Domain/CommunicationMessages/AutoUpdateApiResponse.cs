/*
 * Base response that carries an error text, which defaults to empty rather than null.
 */
namespace Miletra.OnPremise.AutoUpdate.Domain.CommunicationMessages;

public class AutoUpdateApiResponse
{
    public string ErrorMessage { get; set; } = string.Empty;
}
