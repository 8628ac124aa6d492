/*
 * Adds a private state struct to the partial class, holding one active flag.
 */
namespace Miletra.OnPremise.AutoUpdate;

internal sealed partial class UpdateSession
{
    private struct SessionState
    {
        public bool IsActive;
    }
}
