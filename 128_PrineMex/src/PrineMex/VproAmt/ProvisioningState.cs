/*
 * Four states with explicit values 0 to 3, so casting a stored integer always yields the same
 * member.
 */
namespace PrineMex.VproAmt;

public enum ProvisioningState
{
  NotConfigured = 0,
  SetupInProgress = 1,
  Configured = 2,
  Unknown = 3
}
