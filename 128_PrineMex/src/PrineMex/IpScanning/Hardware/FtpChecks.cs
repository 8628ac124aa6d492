using PrineMex.Utilities.BaseClasses;
using PrineMex.Domain.Scanning;

namespace PrineMex.IpScanning.Hardware
{
    /// <summary>Ftp checks class</summary>
    public class FtpChecks
    {
        /// <summary>Check FTP camera banner</summary>
        /// <param name="scanningAsset">Scanning IP</param>
        /// <returns>True, if device is camera</returns>
        public static bool CheckCamera(IScanningAsset scanningAsset)
        {
            // The match ignores case, so a banner saying "Camera" or "CAMERA" also counts; a null
            // or empty banner never does.
            if (string.IsNullOrEmpty(scanningAsset.FtpHeader) || !scanningAsset.FtpHeader.ToLowerInvariant().Contains("camera"))
            {
                return false;
            }

            scanningAsset.AssetType = AssetTypes.ipcamera;
            // A model found earlier is kept; the whole FTP banner only fills an empty model.
            if (string.IsNullOrWhiteSpace(scanningAsset.Model))
            {
                scanningAsset.Model = scanningAsset.FtpHeader;
            }

            return true;
        }
    }
}
