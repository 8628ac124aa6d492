using System.Runtime.InteropServices;
using System.Security;
using Microsoft.Win32.SafeHandles;

namespace Miletra.OnPremise.AutoUpdate.Encryption;

/// <summary>
/// Thin P/Invoke wrappers over the Windows key storage functions; every call returns a status code
/// that callers pass to ErrCheck.
/// </summary>
internal static class NCrypt
{
    /// <summary>
    /// Throws when the result of an NCrypt call is not 0.
    /// </summary>
    /// <param name="ulResult">
    /// Error code to check.
    /// </param>
    /// <exception cref="InvalidOperationException">Thrown when the result is not in fact 0.</exception>
    public static void ErrCheck(uint ulResult)
    {
        // Zero is ERROR_SUCCESS; any other value is treated as failure.
        if (ulResult != 0)
        {
            uint number = ulResult;
            // The message carries only the raw status number in decimal, so callers must map it to
            // a meaning themselves.
            throw new InvalidOperationException(number.ToString());
        }
    }

    /// <summary>
    /// Frees the specified NCrypt object.
    /// </summary>
    /// <param name="hObject">Handle to the object to be freed.</param>
    /// <returns>
    /// This function returns ERROR_SUCCESS if successful. Otherwise, it returns an error code indicating the source of the error.
    /// </returns>
    [DllImport("ncrypt.dll")]
    public static extern uint NCryptFreeObject(IntPtr hObject);

    /// <summary>
    /// Encrypts a block of data.
    /// </summary>
    /// <param name="hKey">
    /// Handle to the key to use to encrypt the message.
    /// </param>
    /// <param name="pbInput">Pointer to a byte buffer that contains the data to be encrypted.</param>
    /// <param name="cbInput">Number of bytes to be encrypted.</param>
    /// <param name="pPaddingInfo">Pointer to a structure that contains padding information. Use null when using symmetric cipher.</param>
    /// <param name="pbOutput">Pointer to the first byte in the output buffer to receive the encrypted data.</param>
    /// <param name="cbOutput">Size of the output buffer in bytes.</param>
    /// <param name="pcbResult">number of bytes that were copied to the output buffer. The function sets this value to 0 when asking for the size of the buffer needed.</param>
    /// <param name="dwFlags">Flag values.</param>
    /// <returns>
    /// This function returns ERROR_SUCCESS if successful. Otherwise, it returns an error code indicating the source of the error.
    /// Common error values are listed in winerror.h file.
    /// </returns>
    [DllImport("ncrypt.dll")]
    public static extern uint NCryptEncrypt(SafeKeyHandle hKey, [MarshalAs(UnmanagedType.LPArray)] byte[] pbInput,
        int cbInput, IntPtr pPaddingInfo, [MarshalAs(UnmanagedType.LPArray)] byte[] pbOutput, int cbOutput,
        out int pcbResult, int dwFlags);


    /// <summary>
    /// Imports a key blob on the storage provider.
    /// </summary>
    /// <param name="hProvider">Handle of the KSP to use to import the key.</param>
    /// <param name="hImportKey">
    /// Handle of the key used to wrap the key material. If this parameter is NULL, then the import is performed with the KDF
    /// specified for the KSP.
    /// </param>
    /// <param name="pszBlobType">
    /// Pointer to a null-terminated Unicode string that contains the type of key to be imported.
    /// </param>
    /// <param name="pParameterList">
    /// Pointer to a parameter list that is used to import the key. This function must be set to NULL if not used.
    /// </param>
    /// <param name="phKey">
    /// Pointer to an NCRYPT_KEY_HANDLE handle that receives the imported key. This function sets this pointer to NULL if an error
    /// occurs.
    /// </param>
    /// <param name="pbData">Pointer to the key data to import.</param>
    /// <param name="cbData">Number of bytes in the pbData buffer.</param>
    /// <param name="dwFlags">Flags</param>
    /// <returns>
    /// This function returns ERROR_SUCCESS if successful. Otherwise, it returns an error code indicating the source of the error.
    /// </returns>
    [DllImport("ncrypt.dll", CharSet = CharSet.Unicode)]
    public static extern uint NCryptImportKey(SafeProviderHandle hProvider, IntPtr hImportKey,
        string? pszBlobType, IntPtr pParameterList, out SafeKeyHandle? phKey,
        [MarshalAs(UnmanagedType.LPArray)] byte[] pbData, int cbData, uint dwFlags);

    /// <summary>
    /// Opens a provider by using the specified name.
    /// </summary>
    /// <param name="phProvider">Returns a handle that identifies the opened provider.</param>
    /// <param name="pszProviderName">
    /// Pointer to a string that is a pointer to a null-terminated Unicode string that contains the name of the key storage provider to load. If null is
    /// specified for this parameter, the Microsoft Software Key Storage Provider is loaded.
    /// </param>
    /// <param name="dwFlags">Flags that modify the behavior of this function.</param>
    /// <returns>
    /// This function returns ERROR_SUCCESS if successful. Otherwise, it returns an error code indicating the source of the error.
    /// Common error values are listed in winerror.h file.
    /// </returns>
    [DllImport("ncrypt.dll", CharSet = CharSet.Unicode)]
    public static extern uint NCryptOpenStorageProvider(out SafeProviderHandle phProvider,
        string? pszProviderName, uint dwFlags);

    /// <summary>
    /// Owns a provider handle from NCryptOpenStorageProvider and frees it once through
    /// NCryptFreeObject when disposed or finalized.
    /// </summary>
    [SecurityCritical]
    public sealed class SafeProviderHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SafeProviderHandle"/> class.
        /// The owns handle.
        /// </summary>
        public SafeProviderHandle() : base(true)
        {
        }

        /// <inheritdoc/>
        public override bool IsInvalid => handle == IntPtr.Zero;

        /// <inheritdoc/>
        protected override bool ReleaseHandle()
        {
            // Returning false when the free call reports a nonzero status lets the runtime signal
            // a release failure instead of ignoring it.
            return NCryptFreeObject(handle) == 0;
        }
    }

    /// <summary>
    /// Owns a key handle from NCryptImportKey; dispose it before the provider handle it was
    /// imported through.
    /// </summary>
    [SecurityCritical]
    public sealed class SafeKeyHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SafeKeyHandle"/> class.
        /// The owns handle.
        /// </summary>
        public SafeKeyHandle() : base(true)
        {
        }

        /// <inheritdoc/>
        public override bool IsInvalid => handle == IntPtr.Zero;

        /// <inheritdoc/>
        protected override bool ReleaseHandle()
        {
            // Keys and providers are both released through NCryptFreeObject, so this mirrors the
            // provider handle exactly.
            return NCryptFreeObject(handle) == 0;
        }
    }

    /// <summary>
    /// Header of an RSA key blob; the modulus and prime bytes follow it in memory, in the order of
    /// these length fields.
    /// </summary>
    public struct BCRYPT_RSAKEY_BLOB
    {
        public uint Magic;
        /// <summary>
        /// Key size in bits, so a 2048-bit key gives BitLength 2048 and cbModulus 256.
        /// </summary>
        public int BitLength;
        public int cbPublicExp;
        public int cbModulus;
        public int cbPrime1;
        public int cbPrime2;
    }
}
