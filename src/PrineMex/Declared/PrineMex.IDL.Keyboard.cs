// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IDL.Keyboard;

public partial interface IAssetMerger
{
    void AddMergeLoggingAndComment(PrineMex.Domain.Scanning.IScanningAsset remove, PrineMex.Domain.Scanning.IScanningAsset keep, System.Data.IDbConnection conn, object arg3);
    void LogWindowsAssetsToMerge(object e, System.Data.DataRow arg1);
    void MergeAssets(int id, object assetIdNumeric, System.Data.IDbConnection conn, string arg3);
    void MergeAssets(object assetIdNumeric, object arg1, System.Data.IDbConnection conn);
}

public partial interface IKeyboardLayoutRepository
{
    void AddAndSave(PrineMex.Domain.Keyboard.KeyboardLayout arg0, PrineMex.DL.DatabaseContext context);
    System.Collections.Generic.IEnumerable<PrineMex.Domain.Keyboard.KeyboardLayout> GetAllAsNoTracking(PrineMex.DL.DatabaseContext context);
}

public partial interface IKeyboardRepository
{
    System.Collections.Generic.IEnumerable<string> GetMissingLayouts(PrineMex.DL.DatabaseContext context, System.Collections.Generic.IEnumerable<string> knownLayouts);
}
