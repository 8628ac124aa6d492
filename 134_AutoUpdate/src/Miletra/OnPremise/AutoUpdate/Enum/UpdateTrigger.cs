/*
 * Lists update triggers; No is 0, so an unset value reads as No.
 */
namespace Miletra.OnPremise.AutoUpdate.Enum;

public enum UpdateTrigger
{
    No = 0,
    Triggered = 1,
    MaintenanceWindow = 2,
    ContinueUpdateFlag = 3
}
