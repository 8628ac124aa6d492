// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.Recognition;

public partial class RecognitionManager : PrineMex.IBL.Recognition.IRecognitionManager
{
    public PrineMex.Domain.Recognition.SystemRecognitionData GetSystemRecognitionData(object assetIdNumeric, Miletra.PassiveScanning.Domain.CaptureProtocol captureProt, System.Data.IDbConnection conn) => throw new NotImplementedException();
}

public partial class RecognitionQueueManager : PrineMex.IBL.Recognition.IRecognitionQueueManager
{
    public void TryEnqueueAssets(System.Collections.Generic.IEnumerable<int> arg0, PrineMex.IBL.Recognition.RecognitionQueuePriority high, Miletra.EF.Toolkit.IDbContext ctx) => throw new NotImplementedException();
}
