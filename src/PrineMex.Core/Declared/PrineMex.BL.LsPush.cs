// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.LsPush;

public interface ILsPushManager
{
    void HandleLsPushRequest(System.IO.Stream body, string arg1);
}

public interface IScanningQueueManager
{
    string GenerateScanningCache();
    string GenerateScanningQueuePage();
}

