/*
 * Declares Windows CNG key storage calls and wraps their handles so they are freed through
 * NCryptFreeObject. A caller opens a storage provider, imports a key blob into it to get a key
 * handle, then encrypts with that key. Each call returns a status that CheckStatus turns into an
 * exception when it is not zero.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using Microsoft.Win32.SafeHandles;

namespace Miletra.OnPremise.AutoUpdate {
	internal static class NCrypt {

		[DllImport("ncrypt.dll", EntryPoint = "NCryptOpenStorageProvider", CharSet = CharSet.Unicode)]
		public static extern uint NCryptOpenStorageProvider(
			out NCryptProviderHandle hProvider,
			string pszProviderName,
			uint dwFlags);

		[DllImport("ncrypt.dll", EntryPoint = "NCryptImportKey", CharSet = CharSet.Unicode)]
		public static extern uint NCryptImportKey(
			NCryptProviderHandle hProvider,
			IntPtr hImportKey,
			string pszBlobType,
			IntPtr pParameterList,
			out NCryptKeyHandle phKey,
			[MarshalAs(UnmanagedType.LPArray)]
			byte[] pbData,
			int cbData,
			uint dwFlags);

		/// <summary>
		/// Passing a null output buffer with zero length makes the function report the needed size
		/// in pcbResult.
		/// </summary>
		[DllImport("ncrypt.dll", EntryPoint = "NCryptEncrypt")]
		public static extern uint NCryptEncrypt(
			NCryptKeyHandle hKey,
			[MarshalAs(UnmanagedType.LPArray)]
			byte[] pbInput,
			int cbInput,
			IntPtr pPaddingInfo,
			[MarshalAs(UnmanagedType.LPArray)]
			byte[] pbOutput,
			int cbOutput,
			out int pcbResult,
			int dwFlags);

		[DllImport("ncrypt.dll", EntryPoint = "NCryptFreeObject")]
		public static extern uint NCryptFreeObject(
			IntPtr hObject);

		[SecurityCritical]
		public sealed class NCryptProviderHandle : SafeHandleZeroOrMinusOneIsInvalid {
			public NCryptProviderHandle() : base(true) {
			}

			/// <summary>
			/// Only a zero handle counts as invalid here, while the base class would also reject
			/// minus one.
			/// </summary>
			public override bool IsInvalid {
				get {
					return (handle == IntPtr.Zero);
				}
			}

			/// <summary>
			/// Reports success only when the free call returns a zero status.
			/// </summary>
			protected override bool ReleaseHandle() {
				return NCryptFreeObject(handle) == 0u;
			}
		}

		[SecurityCritical]
		public sealed class NCryptKeyHandle : SafeHandleZeroOrMinusOneIsInvalid {
			public NCryptKeyHandle() : base(true) {
			}

			public override bool IsInvalid {
				get {
					return (handle == IntPtr.Zero);
				}
			}

			protected override bool ReleaseHandle() {
				return NCryptFreeObject(handle) == 0u;
			}
		}

		/// <summary>
		/// Matches the header of a CNG RSA key blob; the key bytes follow it, sized by these
		/// lengths.
		/// </summary>
		public struct RsaKeyBlob {
			public uint Magic;
			public int BitLength;
			public int PublicExponentLength;
			public int ModulusLength;
			public int Prime1Length;
			public int Prime2Length;
		}

		public static void CheckStatus(uint status) {
			if (status != 0) {
				uint error = status;
				// The message carries only the raw status number.
				throw new System.InvalidOperationException(error.ToString());
			}
		}
	}
}
