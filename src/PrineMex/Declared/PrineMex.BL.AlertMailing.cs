// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.AlertMailing;

public partial class AlertMailingManager : PrineMex.IBL.Aix.IAlertMailingManager
{
}
