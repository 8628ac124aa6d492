using System;
using System.Linq;
using Miletra.VCenterScanning.Domain;

namespace PrineMex.BL.Vmware;

/// <summary>The VMware guests an upgrade turns into assets of their own (UpgradeManager.AddMachineWithDiskInfoToAssetGroup).</summary>
public partial class VmwareGuestManager : PrineMex.IBL.Vmware.IVmwareGuestManager
{
    public VmwareGuestManager(PrineMex.BL.IScanConfig arg0, PrineMex.IBL.Echo.IAssetMacAddressRepository assetMacAddressRepository, PrineMex.IDL.IAssetRepository assetRepository, global::PrineMex.IDL.IIndirectScanRepository indirectScanRepository, PrineMex.IDL.IAssetCustomRepository assetCustomRepository, PrineMex.IBL.Echo.IEchoGroupManager arg5) { }

    /// <summary>The guest's network adapters' MACs (tblVmwareGuestNetwork) become MAC rows of the asset made for it, each once, which
    /// are saved with the asset.</summary>
    public void UpdateVmMacAddresses(VirtualMachine virtualMachine, Miletra.EF.Toolkit.IDbContext arg1)
    {
        var asset = virtualMachine.Asset;
        foreach (var mac in virtualMachine.NetworkDevices.Select(n => n.Mac?.Trim().ToUpperInvariant()).Where(m => !string.IsNullOrEmpty(m)).Distinct())
        {
            if (!asset.AssetMacAddresses.OfType<PrineMex.Domain.AssetMacAddress>().Any(m => string.Equals(m.Mac as string, mac, StringComparison.OrdinalIgnoreCase)))
            {
                asset.AssetMacAddresses.Add(new PrineMex.Domain.AssetMacAddress { AssetID = asset.Id, Mac = mac, LastChanged = DateTime.Now });
            }
        }
    }
}
