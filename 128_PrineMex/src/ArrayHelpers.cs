/*
 * Two small array helpers: each throws ArgumentNullException on a null array, then returns either
 * the first element (default when empty) or whether any elements exist.
 */
using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
internal static class ArrayHelpers
{
    internal static T? FirstElementOrDefault<T>(T[]? p_Array)
    {
        if (p_Array is null)
        {
            throw new ArgumentNullException();
        }
        return p_Array.Length == 0 ? default : p_Array[0];
    }

    internal static bool HasElements<T>(T[]? p_Array)
    {
        if (p_Array is null)
        {
            throw new ArgumentNullException();
        }
        return p_Array.Length != 0;
    }
}
