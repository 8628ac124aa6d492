namespace Miletra.Protocols.SiemensS7;

/// <summary>Module type numbers named by ErrorMessages (its keys).</summary>
internal static class ModuleTypeNumbers
{
    public const ushort DironicsCompactModule = 0;
    public const ushort HardnessTestModule = 42;
    public const ushort Simatic243Module = 555;
}
