/*
 * Reply to token creation: a numeric status plus a message and a token, both defaulting to empty.
 */
namespace Miletra.OnPremise.AutoUpdate.Domain.Configuration;

public class CreateLicenseTokenResponse
{
    public int Status { get; set; }
    public string Message { get; set; } = string.Empty;
    public string Token { get; set; } = string.Empty;
}
