/*
 * Holds four status strings as constants, each equal to its own member name.
 */
namespace Miletra.OnPremise.AutoUpdate.Domain.Migration;

public static class MigrationStatus
{
    public const string Created = "Created";
    public const string Started = "Started";
    public const string Success = "Success";
    public const string Error = "Error";
}
