// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace Service.Deployment;

public partial class FileTransferModel
{
}
