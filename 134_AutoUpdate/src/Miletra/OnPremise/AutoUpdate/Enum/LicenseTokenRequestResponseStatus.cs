/*
 * Lists token response outcomes; Failure is 0, so an unset value reads as Failure.
 */
namespace Miletra.OnPremise.AutoUpdate.Enum;

internal enum LicenseTokenRequestResponseStatus
{
    Failure,
    Success
}
