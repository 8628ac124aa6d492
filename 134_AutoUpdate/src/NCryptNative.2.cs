/*
 * Declares the Windows CNG key storage calls for opening a storage provider, importing a key blob
 * into it and encrypting with the imported key. Provider and key handles arrive as safe handles
 * that free themselves through NCryptFreeObject. The provider must be opened first, because
 * importing needs its handle, and encrypting needs the key handle the import returns.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using Microsoft.Win32.SafeHandles;

internal static class NCryptNative
{
#region Shared
    [DllImport("ncrypt.dll")]
    public static extern uint NCryptFreeObject(IntPtr hObject);
#endregion Shared
#region KMS Re
    [DllImport("ncrypt.dll")]
    public static extern uint NCryptEncrypt(SafeKeyHandle hKey, [MarshalAs(UnmanagedType.LPArray)] byte[] pbInput, int cbInput, nint pPaddingInfo, [MarshalAs(UnmanagedType.LPArray)] byte[] pbOutput, int cbOutput, out int pcbResult, int dwFlags);

    [DllImport("ncrypt.dll", CharSet = CharSet.Unicode)]
    public static extern uint NCryptImportKey(SafeNCryptProviderHandle hProvider, nint hImportKey, string pszBlobType, nint pParameterList, out SafeKeyHandle phKey, [MarshalAs(UnmanagedType.LPArray)] byte[] pbData, int cbData, uint dwFlags);

    [DllImport("ncrypt.dll", CharSet = CharSet.Unicode)]
    public static extern uint NCryptOpenStorageProvider(out SafeNCryptProviderHandle phProvider, string pszProviderName, uint dwFlags);

    [StructLayout(LayoutKind.Sequential)]
    public struct NCryptBufferDesc
    {
        public uint Version;
        public int Size;
        public int Flags;
        public int Count;
        public int Type;
        public int Length;
    }

    [SecurityCritical]
    public sealed class SafeKeyHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        public SafeKeyHandle()
            : base(ownsHandle: true)
        {
        }

        /// <summary>
        /// Only zero counts as invalid here, so a handle of minus one would still be passed to
        /// NCryptFreeObject.
        /// </summary>
        public override bool IsInvalid => handle == IntPtr.Zero;

        protected override bool ReleaseHandle()
        {
            // Release succeeds only when the native call returns status zero.
            return NCryptFreeObject(handle) == 0;
        }
    }

    [SecurityCritical]
    public sealed class SafeNCryptProviderHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        public SafeNCryptProviderHandle()
            : base(ownsHandle: true)
        {
        }

        public override bool IsInvalid => handle == IntPtr.Zero;

        protected override bool ReleaseHandle()
        {
            return NCryptFreeObject(handle) == 0;
        }
    }

    public static void ThrowOnError(uint value)
    {
        if (value != 0)
        {
            // The message holds the raw status code in decimal.
            throw new InvalidOperationException(value.ToString());
        }
    }
#endregion KMS Re
}
