// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.Recognition;

public partial class RecognitionManager : PrineMex.IBL.Recognition.IRecognitionManager
{
    public PrineMex.Domain.Recognition.SystemRecognitionData GetSystemRecognitionData(object assetIdNumeric, Miletra.PassiveScanning.Domain.CaptureProtocol captureProt, System.Data.IDbConnection conn) => throw new NotImplementedException();
}
