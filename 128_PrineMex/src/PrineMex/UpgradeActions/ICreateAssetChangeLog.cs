/*
 * Extends IUpgradeAction with one parameterless method, so implementers must also provide
 * Execute(version).
 */
namespace PrineMex.UpgradeActions;

public interface ICreateAssetChangeLog : IUpgradeAction
{
  void CreateAssetChangeLogForExistingAssets();
}
