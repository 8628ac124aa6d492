/*
 * Derives an asset's type from the host's kernel name, kernel release and free-text description,
 * and appends each non-empty value to the asset's description. Classify clears the SSH flag, sets
 * Linux as the default type, and lets each later match overwrite the type, so the last matching
 * rule wins. ExtendDescription runs last and can replace any type Classify chose.
 */
using System;
using PrineMex.Domain.Scanning;
using PrineMex.Utilities.BaseClasses;

/// <summary>
/// Classifies Unix-like assets from the kernel information reported by the host.
/// </summary>
internal sealed class KernelAssetClassifier
{
    /// <summary>
    /// Sets the asset type, host name and description from the host's kernel information.
    /// </summary>
    /// <param name="hostInfo">The gathered host information.</param>
    /// <param name="gatherAssetInfo">The gather asset information.</param>
    public static void Classify(IHostInfo hostInfo, IScanningAsset gatherAssetInfo)
    {
        gatherAssetInfo.SSH = false;
        // Linux is only the fallback; every check below can overwrite it.
        gatherAssetInfo.AssetType = AssetTypes.Linux;

        // A host name already on the asset is kept; the host-reported name only fills a blank one.
        if (string.IsNullOrWhiteSpace(gatherAssetInfo.Hostname))
            gatherAssetInfo.Hostname = hostInfo.getHostName();

        string kernel = hostInfo.getKernelName();
        if (!string.IsNullOrWhiteSpace(kernel))
        {
            gatherAssetInfo.Description += "\r\nKernel: " + kernel;
            // The kernel name is trimmed but compared case-sensitively, so "vmkernel 6" matches
            // while "VMkernel 6" does not.
            if (kernel.Trim().StartsWith("vmkernel"))
            {
                gatherAssetInfo.AssetType = AssetTypes.VmwareESX;
            }
            else if (kernel.Trim().StartsWith("darwin"))
            {
                gatherAssetInfo.AssetType = AssetTypes.MacOS;
            }
        }

        string release = hostInfo.getKernelRelease();
        if (release != "")
        {
            // These release checks are separate ifs rather than else-ifs, so the last matching
            // suffix decides the type.
            if (release.Trim().ToLower().EndsWith(".esx"))
            {
                gatherAssetInfo.AssetType = AssetTypes.VmwareESX;
            }

            if (release.Trim().ToLower().EndsWith("vmnix"))
            {
                gatherAssetInfo.AssetType = AssetTypes.VmwareESX;
            }

            // Releases ending in "xen" become XenHypervisor unless they end in "el", one
            // character, an optional hyphen and "xen". For example, "2.6.18-el5xen" is excluded
            // and "4.4-xen" is kept. The regex match has a 200 ms timeout.
            if (release.Trim().ToLower().EndsWith("xen") && !System.Text.RegularExpressions.Regex.IsMatch(release.Trim().ToLower(), "el.-?xen$", System.Text.RegularExpressions.RegexOptions.None, TimeSpan.FromMilliseconds(200)))
            {
                gatherAssetInfo.AssetType = AssetTypes.XenHypervisor;
            }

            gatherAssetInfo.Description += "\r\nRelease: " + release;
        }

        string version = hostInfo.getKernelVersion();
        if (version != "")
        {
            gatherAssetInfo.Description += "\r\nVersion: " + version;
        }

        // The kernel name is passed on because the AIX test reads the kernel name rather than the
        // description.
        ExtendDescription(hostInfo, gatherAssetInfo, kernel);
    }

    private static void ExtendDescription(
        IHostInfo hostInfo,
        IScanningAsset gatherAssetInfo,
        string kernel)
    {
        string description = hostInfo.getDescription();

        // With an empty description the method returns early, and the asset description is not
        // trimmed.
        if (description == "")
        {
            return;
        }

        string lowerDescription = description.ToLowerInvariant();

        // Set asset type.
        if (lowerDescription.StartsWith("mac") || lowerDescription.StartsWith("darwin"))
        {
            gatherAssetInfo.AssetType = AssetTypes.MacOS;
        }
        else if (lowerDescription.Contains("sunos") || lowerDescription.Contains("solaris"))
        {
            gatherAssetInfo.AssetType = AssetTypes.Unix;
            gatherAssetInfo.IsSolaris = true;
        }
        else if (Miletra.Scanning.Linux.Parsers.Common.ParsersHelper.IsAixKernelName(kernel))
        {
            gatherAssetInfo.AssetType = AssetTypes.Unix;
            gatherAssetInfo.IsAix = true;

            // Set manufacturer
            if (string.IsNullOrEmpty(gatherAssetInfo.Manufacturer))
            {
                gatherAssetInfo.Manufacturer = "IBM";
            }
        }
        else if (lowerDescription.Contains("bsd") || lowerDescription.Contains("unix") || lowerDescription.Contains("hp-ux") || lowerDescription.Contains("irix") || lowerDescription.Contains("xenix") || lowerDescription.Contains("os400"))
        {
            gatherAssetInfo.AssetType = AssetTypes.Unix;
        }

        // Update description.
        gatherAssetInfo.Description = (gatherAssetInfo.Description + "\r\n" + description).Trim();
    }
}
