// Members 128's UpgradeManager uses on 165's VirtualMachine and NetworkType that 165 as shipped lacks (C# 14 extension members).
namespace Miletra.VCenterScanning.Domain;

public static partial class VCenterDomainExtensions
{
    private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<VirtualMachine, PrineMex.Domain.Asset> assets = new();

    extension(VirtualMachine virtualMachine)
    {
        /// <summary>The asset made for the guest.</summary>
        public PrineMex.Domain.Asset Asset
        {
            get => assets.TryGetValue(virtualMachine, out var asset) ? asset : null;
            set => assets.AddOrUpdate(virtualMachine, value);
        }

        /// <summary>The guest's MAC address (the last usable one found).</summary>
        public string GetMacAddress => virtualMachine.MacAddress;
    }

    extension(NetworkType)
    {
        /// <summary>The type of the network rows a host had as an asset: its physical adapters.</summary>
        public static NetworkType IP => NetworkType.Physical;
    }
}
