/*
 * Gets a Windows access token for a scan credential by calling LogonUser with the new-credentials
 * logon type and the WinNT50 provider, after first reverting the thread to its own identity.
 * Impersonate splits the supplied user name into user and domain parts before the call. When
 * LogonUser leaves no handle, the current identity's token is returned instead. Null comes back
 * when RevertToSelf fails or any exception is thrown.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace PrineMex.BaseClasses
{
	using System.Runtime.InteropServices;
	using PrineMex.Logging;
	using Logger=PrineMex.Logging.Logger;
	using PrineMex.Domain.Scanning;
	using PrineMex.Utilities.Strings;
	using System.Security;
	using System;
	using Microsoft.Win32.SafeHandles;
	using System.Security.Principal;

	public static class Token
	{
		private const int LogonTypeNewCredentials = 9;
		private const int LogonProviderWinNT50 = 3;

		#region LogonUser

		[DllImport("advapi32.dll", CharSet = CharSet.Auto)]
		private static extern bool LogonUser(
			string lpsUsername,
			string lpsDomain,
			string lpsPassword,
			int dwLogonType,
			int dwLogonProvider,
			out SafeAccessTokenHandle phToken);

		#endregion

		#region RevertToSelf

		[DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Auto)]
		private static extern bool RevertToSelf();

		#endregion

		public static bool RevertToSelfWrapper()
		{
			return RevertToSelf();
		}

		public static SafeAccessTokenHandle Impersonate(IScanningAsset myScanningAsset, string userName, SecureString password, LogSection logSection)
		{
			try
			{
				if (RevertToSelf())
				{
					string domain, user;

					if (userName == null)
					{
						user = null;
						password = null;
						domain = null;
					}
					else if (userName.Contains('\\'))
					{
						// The text before the first backslash is the domain and the text between
						// the first and second backslash is the user; anything after a second
						// backslash is dropped.
						domain = userName.Split('\\')[0];
						user = userName.Split('\\')[1];
						if (domain == @"." || string.IsNullOrWhiteSpace(domain))
						{
							domain = myScanningAsset.AssetName;
						}
					}
					else if (userName.Contains('@'))
					{
						user = userName;
						domain = null;
					}
					else
					{
						user = userName;
						domain = myScanningAsset.AssetName;
					}
					Logger.LogSection(logSection, LogLevel.Debug, "Starting Impersonate with username=" + user + ", domain=" + domain + " (original: " + userName + ")", LoggingType.Debug);

					SafeAccessTokenHandle safeTokenHandle;
					LogonUser(user, domain, MyStrings.SecureStringToString(password), LogonTypeNewCredentials, LogonProviderWinNT50, out safeTokenHandle);
					Logger.LogSection(logSection, LogLevel.Debug, "Logon user returned null: " + (safeTokenHandle == null), LoggingType.Debug);

					// The result of LogonUser is not checked here; only a null handle triggers the
					// fallback to the current identity's token.
					return safeTokenHandle ?? WindowsIdentity.GetCurrent().AccessToken;
				}
			}
			catch (Exception)
			{
			}

			// Reached when RevertToSelf returns false or an exception was swallowed above.
			return null;
		}
	}
}
