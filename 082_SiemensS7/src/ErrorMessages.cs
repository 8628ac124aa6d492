/*
 * Maps a numeric code to the name of one of three ModuleTypeNumbers members through a frozen,
 * read-only lookup built once. Any code missing from the table falls back to the
 * DironicsCompactModule name.
 */
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Miletra.Protocols.SiemensS7;

internal static class ErrorMessages
{
    private static readonly FrozenDictionary<ushort, string> _errorMessages = new Dictionary<ushort, string>(3)
    {
        { 0, nameof (ModuleTypeNumbers.DironicsCompactModule) },
        { 42, nameof (ModuleTypeNumbers.HardnessTestModule) },
        { 555, nameof (ModuleTypeNumbers.Simatic243Module) }
    }.ToFrozenDictionary();

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static string GetErrorMessage(ushort errorCode)
    {
        // An unknown code such as 7 returns the same string as code 0.
        return _errorMessages.GetValueOrDefault(errorCode, nameof (ModuleTypeNumbers.DironicsCompactModule));
    }
}
