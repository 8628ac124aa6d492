using Miletra.Scanning;
using PrineMex.Domain.Scanning;
using PrineMex.Logging;
using PrineMex.Utilities.Strings;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security;

namespace PrineMex.BaseClasses
{
    /// <summary>
    /// Est class for the IFolderConnecter, insures that it is disposed.
    /// </summary>
    public class FolderConnecter : IFolderConnecter
    {
        /// <summary>
        /// If this is set to true; Is the connection disposed.
        /// </summary>
        private bool _isConnectionDisposed;

        /// <summary>
        /// Allows changing of credentials and reconnect after omission.
        /// </summary>
        /// <param name="remotePath"> Path in the form \\Machine\IPC$ </param>
        /// <param name="userName"> User name - \\Machine\Username\Domain </param>
        /// <param name="password"> Password </param>
        /// <param name="assetName"> The name of the asset to connect to </param>
        /// <returns> 0: no error
        /// 1200: Bad device type
        /// 1201: Device is remembered or recently used, which can't be used again.
        /// 1216: Shared resource is currently unavailable.
        /// 1219: Multiple connections to a server or shared resource by the same user, using more than one user name, are not allowed.
        /// Disconnect all previous connections to the server or shared resource and try again.
        /// 1222: The network is not present or not started.
        /// 1223: Operation was canceled by the user.
        /// 1227: The caller does not have the permissions required to use the specified resource.
        /// 1228: No network transports are running (not installed). 
        /// 1229: The local device specified by the local parameter has already been assigned a remembered (persistent)
        /// connection. 1337: supplied name is not known at this workspace. (service is not run as local admin)</returns>
        public int Connect(string remotePath, string userName, SecureString password, string assetName)
        {
            var result = -1;
            try
            {
                // Strips every trailing backslash, so "\\host\share\\" becomes "\\host\share"
                // before the API call.
                while (remotePath.EndsWith("\\"))
                {
                    remotePath = remotePath.Substring(0, remotePath.Length - 1);
                }
                // With no user name the password is dropped too, so the call uses the current
                // credentials.
                if (userName == null)
                {
                    password = null;
                }
                else if (userName.Contains('\\'))
                {
                    // Only the first two backslash-separated parts are kept. A "." domain becomes
                    // the asset name, so ".\admin" on asset PC1 becomes "PC1\admin".
                    var usersplit = userName.Split('\\')[0];
                    userName = userName.Split('\\')[1];
                    if (usersplit == ".")
                    {
                        usersplit = assetName;
                    }
                    userName = usersplit + "\\" + userName;
                }
                // The password goes to the API as a plain string.
                result = WNetAddConnection2(new NetResource
                {
                    Scope = ResourceScope.GlobalNetwork,
                    ResourceType = ResourceType.Disk,
                    DisplayType = ResourceDisplaytype.Share,
                    RemoteName = remotePath
                },
                password.SecureStringToString(), userName, flags: 0);
                // Only a zero result marks the connection open; a failure leaves the flag as it
                // was.
                if (result == 0)
                {
                    IsConnectionDisposed = false;
                }
            }
            catch (Exception e)
            {
                // On an exception the result stays -1 unless the API call already returned.
                Logger.Error(
                    $"Error during FolderConnecter: {e.Message} ({FailErrorMsg(result)}, Credential: {userName}, Path: {remotePath})", e);
            }
            // Returns the API code unchanged, so callers can match it against the codes listed
            // above.
            return result;
        }
        public int Connect(IScanningAsset myScanningAsset)
        {
            // Any outcome other than a zero API result ends with -1, so the real error code is
            // only in the log.
            var result = 0;

            try
            {
                // Targets the administrative share of the system drive, such as "\\host\C$".
                var target = new NetResource
                {
                    Scope = ResourceScope.GlobalNetwork,
                    ResourceType = ResourceType.Disk,
                    DisplayType = ResourceDisplaytype.Share,
                    RemoteName = "\\\\" + myScanningAsset.ScanDestination + "\\" + myScanningAsset.SystemDrive + "$"
                };
                var pass = myScanningAsset.Password.SecureStringToString();
                result = WNetAddConnection2(target,
                    pass, myScanningAsset.Login, flags: 0);
                if (result == 0)
                {
                    IsConnectionDisposed = false;
                    return result;
                }
            }
#pragma warning disable ERP022
            catch (Exception ex)
#pragma warning restore ERP022
            {
                Logger.Info(myScanningAsset, ex, "Failure while connecting to Asset. Result: " + FailErrorMsg(result) + " Credential: "
                    + myScanningAsset.Login + ", path=" + "\\\\" + myScanningAsset.ScanDestination + "\\"
                    + myScanningAsset.SystemDrive + "$" + ". ");
            }


            // Reached after both a nonzero result and an exception.
            Logger.DBG(myScanningAsset, "No valid credentials found for this asset. Result: " + FailErrorMsg(result) + " Credential: " + myScanningAsset.Login);
            return -1;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public FolderConnecter()
        {
        }
        /// <summary>
        /// Values start at 1 and count up to match the native scope constants.
        /// </summary>
        public enum ResourceScope
        {
            Connected = 1,
            GlobalNetwork,
            Remembered,
            Recent,
            Context
        };
        public enum ResourceType
        {
            Any = 0,
            Disk = 1,
            Print = 2,
            Reserved = 8
        };
        public enum ResourceDisplaytype
        {
            Generic = 0x0,
            Domain = 0x01,
            Server = 0x02,
            Share = 0x03,
            File = 0x04,
            Group = 0x05,
            Network = 0x06,
            Root = 0x07,
            Shareadmin = 0x08,
            Directory = 0x09,
            Tree = 0x0a,
            Ndscontainer = 0x0b
        };

        /// <summary>
        /// Field order must match the native network resource structure this is marshalled to; do
        /// not reorder or insert fields.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class NetResource
        {
            public ResourceScope Scope;
            public ResourceType ResourceType;
            public ResourceDisplaytype DisplayType;
            public int Usage;
            public string LocalName;
            public string RemoteName;
            public string Comment;
            public string Provider;
        }
        [DllImport("mpr.dll")]
#pragma warning disable ERP022
        private static extern int WNetAddConnection2(NetResource netResource, string password, string userName, int flags);
#pragma warning restore ERP022
        /// <summary>
        /// Turns a Win32 error code into its system message; -1 from a failed attempt is also
        /// turned into a message.
        /// </summary>
        public string FailErrorMsg(int errorValue)
        {
            var lastWin32Error = new Win32Exception(errorValue);
            return lastWin32Error.Message;
        }
        [DllImport("mpr.dll")]
#pragma warning disable ERP022
        private static extern int WNetCancelConnection2(string name, int flags, bool force);
#pragma warning restore ERP022
        /// <summary>
        /// Disposes the connection.
        /// </summary>
        /// <param name="path">The path to cancel the connection for.</param>
        public void Dispose(string path)
        {
            // Trims trailing backslashes in the same way as Connect, so the cancelled name matches
            // the one connected.
            while (path.EndsWith("\\"))
            {
                path = path.Substring(0, path.Length - 1);
            }
            // Forces the cancel even with open files; the return value is ignored and the flag is
            // set either way.
            WNetCancelConnection2(path, 1, true);
            IsConnectionDisposed = true;
        }
        /// <summary>
        /// Returns true if the connection is closed.
        /// </summary>
        public bool IsConnectionDisposed
        {
            get { return _isConnectionDisposed; }
            set { _isConnectionDisposed = value; }
        }

    }
}
