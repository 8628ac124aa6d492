/*
 * Declares one upgrade step, run through Execute with a version string and no return value.
 */
namespace PrineMex.UpgradeActions;

public interface IUpgradeAction
{
  void Execute(string version);
}
