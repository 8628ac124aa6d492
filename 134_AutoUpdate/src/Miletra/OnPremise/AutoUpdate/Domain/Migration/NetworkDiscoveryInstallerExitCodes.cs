/*
 * Turns numeric exit codes from a discovery installer into readable messages through one static
 * lookup table. Callers pass the process exit code to GetMessageForCode and get back text for logs
 * or for users. Some messages embed names from Constants, which is why the Utilities namespace is
 * imported.
 */
using Miletra.OnPremise.AutoUpdate.Utilities;

namespace Miletra.OnPremise.AutoUpdate.Domain.Migration;

public static class NetworkDiscoveryInstallerExitCodes
{
    /// <summary>
    /// Keys are sparse. 0 to 10 form a general block, and the rest cluster at 20 to 22, 40 to 48,
    /// 60 to 62 and 80 to 82, with gaps such as 11 to 19 and 45 that have no entry. Only 0 is
    /// worded as plain success. 10 reports an existing or up-to-date product, and 80 and 81 report
    /// a finished installation with a follow-up problem. Anyone reading exit codes should not
    /// assume that every non-zero code means nothing was installed. The table is filled once by the
    /// static initializer, and nothing in this class changes it afterwards.
    /// </summary>
    private static readonly Dictionary<int, string> Messages = new()
    {
        [0] = "Success – The installation or action completed successfully.",
        [1] = "Generic error – An unspecified error occurred.",
        [2] = "Invalid arguments – Command-line parameters were incorrect or missing required values.",
        [3] = "Permission denied – The installer was run without sufficient privileges (e.g., not run as administrator).",
        [4] = "Unsupported OS – The operating system is not compatible with the installer.",
        [5] = "Component install failure – One or more components required for discovery failed to install.",
        [6] = "Service error – The discovery service failed to start or stop correctly.",
        [7] = "Dependency missing – .NET, VC++ Redistributables, or other dependencies are missing.",
        [8] = "Uninstall error – The uninstall process encountered issues.",
        [9] = "Reboot required – The installation requires a system reboot to complete.",
        [10] = "Already installed – The installer detected that the product is already installed or up to date.",
        [20] = $"Another installation of {Constants.MiletraNetworkDiscovery} is in progress." +
               "Please complete that installation before starting a new one.",
        [21] = "This installer is being run on an unsupported operating system. Please update your OS if " +
               "possible.",
        [22] = "The existing installation is newer than the version you want to install. Installer will be closed.",
        [40] = "You must accept the terms of use before continuing with the installation. Please use " +
               "the accepteula parameter for this.",
        [41] = $"A valid linking code to your {Constants.MiletraSite} is required to continue. Please use " +
               "the cloudtoken parameter for this.",
        [42] = "A valid proxy configuration is required to continue with the installation. Please use " +
               "both the proxyserver and proxyport parameters (or none).",
        [43] = "A valid proxy port is required to continue with the installation. Please use the " +
               "proxyport parameter correctly.",
        [44] = $"No module was selected to be installed. Installer will be closed. ({Constants.MiletraNetworkDiscovery} only)",
        [46] = "A valid linking code that is not expired is required to continue. Please use the " +
               "cloudtoken parameter for this.",
        [47] = $"The provided Hub code (via the hubcode parameter) is invalid or expired. ({Constants.MiletraNetworkDiscovery} only)",
        [48] = $"Hub cannot be reached using the entered details. Verify that the remote Hub service is " +
               $"running and it can be reached from this computer with the host and port details. " +
               $"(Network Discovery only)",
        [60] = "PowerShell script execution is not enabled on your computer, make sure your computer " +
               "is configured to allow PowerShell script execution.",
        [61] = $"A link your {Constants.MiletraSite} could not be made. (IT Agent only)",
        [62] = "A required component service could not be started.",
        [80] = $"The installation succeeded but a link your {Constants.MiletraSite} could not be made. " +
               $"({Constants.MiletraNetworkDiscovery} only)",
        [81] = "The installation succeeded but the uninstaller could not be updated properly.",
        [82] = $"IT Agent single-file migration has failed. " +
               $"Installation is not modified and not updated. " +
               $"(IT Agent only)"
    };

    /// <summary>
    /// Returns the table text for a known code and the fixed string "Unknown exit code" for any
    /// other value, including negative numbers and unlisted gaps. A missing key therefore never
    /// throws. For example, 9 yields the reboot-required message, 45 yields "Unknown exit code",
    /// and 47 yields the hub-code message with the discovery product name filled in from Constants.
    /// </summary>
    public static string GetMessageForCode(int code) =>
        Messages.GetValueOrDefault(code, "Unknown exit code");
}
