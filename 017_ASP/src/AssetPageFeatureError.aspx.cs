/*
 * Works out which feature error, if any, the asset page should show, from the asset type,
 * manufacturer, host type id and MAC in the request. A switch on the asset type sets ErrorType
 * first; only when it leaves ErrorType null do the manufacturer, host type and MAC checks run, in
 * that order, and the first match wins. A missing or non-numeric assettype makes int.Parse throw.
 * For example, a Server with manufacturer "Dell", no host type id and a MAC gets
 * ToggleNotManuallyScanned.
 */
using System;
using System.Collections.Generic;

using LS;
using LS.Enums;

public partial class Asset_AssetPageFeatureError : NoViewStatePage
{
    /// <summary>
    /// Asset types that get ToggleNotManuallyScanned when they carry a MAC; Unknown is already
    /// mapped to IPScan by the switch, so it never reaches that check.
    /// </summary>
    private readonly HashSet<AssetType> _allowOverwriteByRecognition = new HashSet<AssetType>()
    {
        AssetType.Undefined,
        AssetType.Unknown,
        AssetType.Workstation,
        AssetType.Server
    };

    /// <summary>
    /// Stays null when no rule matches.
    /// </summary>
    public FeatureErrorType? ErrorType;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.Scanning);

        var type = (AssetType)int.Parse(Request["assettype"]);
        var manufacturer = Request["manufacturer"].Trim();
        var hostTypeId = Request["hosttypeid"];
        var mac = Request["mac"].Trim();
        switch (type)
        {
            case AssetType.Windows:
                // A Windows asset with any other host type id leaves ErrorType null, so the
                // fallback checks still run.
                if (!string.IsNullOrEmpty(hostTypeId) && int.Parse(hostTypeId) == 3)
                {
                    ErrorType = FeatureErrorType.VMWare;
                }
                break;
            case AssetType.Linux:
            case AssetType.Unix:
            case AssetType.Mac:
                ErrorType = FeatureErrorType.UnknownDevice;
                break;
            case AssetType.Switch:
            case AssetType.Router:
                ErrorType = FeatureErrorType.Disabled;
                break;
            case AssetType.VMwareGuest:
            case AssetType.VMwareHost:
                ErrorType = FeatureErrorType.VMWare;
                break;
            case AssetType.Unknown:
            case AssetType.Printer:
                ErrorType = FeatureErrorType.IPScan;
                break;
            case AssetType.Phone:
            case AssetType.Tablet:
                ErrorType = FeatureErrorType.Mobile;
                break;
        }

        if (!ErrorType.HasValue)
        {
            // ToLowerInvariant makes the match case-insensitive, so "Xen" and "XEN" also match.
            if (manufacturer.ToLowerInvariant() == "xen")
            {
                ErrorType = FeatureErrorType.UnknownDevice;
            }
            else if (!string.IsNullOrEmpty(hostTypeId) && int.Parse(hostTypeId) == 4)
            {
                ErrorType = FeatureErrorType.Mobile;
            }
            else if (!string.IsNullOrEmpty(mac) && _allowOverwriteByRecognition.Contains(type))
            {
                ErrorType = FeatureErrorType.ToggleNotManuallyScanned;
            }
        }
    }
}
