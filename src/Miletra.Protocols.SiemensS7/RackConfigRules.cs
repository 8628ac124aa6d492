/// <summary>Rack/slot addressing of S7: the second byte of the remote TSAP is rack * 32 + slot.</summary>
internal static class RackConfigRules
{
    public static byte CreateInstanceFromModuleAddress(ushort rack, ushort slot) => (byte)(rack * 32 + slot);
}
