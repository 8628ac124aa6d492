/*
 * Declares bindings to the Windows CNG functions in ncrypt.dll, plus handle wrappers and a status
 * check. A caller opens a provider, imports a key blob through that provider handle, then encrypts
 * with the returned key handle, passing each status to ThrowIfFailed. Both handle types free
 * themselves through NCryptFreeObject.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using Microsoft.Win32.SafeHandles;

internal static class NCryptNative
{
    [DllImport("ncrypt.dll", CharSet = CharSet.Unicode)]
    public static extern uint NCryptOpenStorageProvider(out SafeProviderHandle hProvider, string pszProviderName, uint dwFlags);

    [DllImport("ncrypt.dll", CharSet = CharSet.Unicode)]
    public static extern uint NCryptImportKey(SafeProviderHandle hProvider, nint hImportKey, string pszBlobType, nint pParameterList, out SafeKeyHandle hKey, [MarshalAs(UnmanagedType.LPArray)] byte[] pbData, int cbData, uint dwFlags);

    [DllImport("ncrypt.dll")]
    public static extern uint NCryptEncrypt(SafeKeyHandle hKey, [MarshalAs(UnmanagedType.LPArray)] byte[] pbInput, int cbInput, nint pPaddingInfo, [MarshalAs(UnmanagedType.LPArray)] byte[] pbOutput, int cbOutput, out int pcbResult, int dwFlags);

    [DllImport("ncrypt.dll")]
    public static extern uint NCryptFreeObject(nint hObject);

    /// <summary>
    /// Any nonzero status throws, with the message holding the status in decimal, so 0x80000000
    /// becomes "2148483648".
    /// </summary>
    public static void ThrowIfFailed(uint result)
    {
        if (result != 0)
        {
            throw new InvalidOperationException(result.ToString());
        }
    }

    [SecurityCritical]
    public sealed class SafeProviderHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        public SafeProviderHandle() : base(true)
        {
        }

        /// <summary>
        /// Only zero counts as invalid here, overriding the base rule that also rejects minus one.
        /// </summary>
        public override bool IsInvalid => handle == IntPtr.Zero;

        /// <summary>
        /// Reports a successful release only when NCryptFreeObject returns zero.
        /// </summary>
        protected override bool ReleaseHandle() => NCryptFreeObject(handle) == 0;
    }

    [SecurityCritical]
    public sealed class SafeKeyHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        public SafeKeyHandle() : base(true)
        {
        }

        public override bool IsInvalid => handle == IntPtr.Zero;

        protected override bool ReleaseHandle() => NCryptFreeObject(handle) == 0;
    }

    public struct KeyHeader
    {
        public uint Flags;
        public int Version;
        public int Size;
        public int Offset;
        public int Length;
        public int Reserved;
    }
}
