// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.Vmware;

public partial class VmwareGuestManager : PrineMex.IBL.Vmware.IVmwareGuestManager
{
    public VmwareGuestManager(PrineMex.BL.IScanConfig arg0, PrineMex.IBL.Echo.IAssetMacAddressRepository assetMacAddressRepository, PrineMex.IDL.IAssetRepository assetRepository, global::PrineMex.IDL.IIndirectScanRepository indirectScanRepository, PrineMex.IDL.IAssetCustomRepository assetCustomRepository, PrineMex.IBL.Echo.IEchoGroupManager arg5) { }
    public void UpdateVmMacAddresses(Miletra.VCenterScanning.Domain.VirtualMachine virtualMachine, Miletra.EF.Toolkit.IDbContext arg1) => throw new NotImplementedException();
}
