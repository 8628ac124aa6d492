/*
 * Users without Scanning permission are redirected, and users without ActiveDirectory permission
 * get an empty Keys list and a null LastScan. Everyone else gets the BitLocker recovery keys and
 * the last scan time for the AssetID in the request.
 */
using System;
using System.Collections.Generic;
using LS;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.Models.ActiveDirectory;

public partial class Asset_Bitlocker : NoViewStatePage
{
    /// <summary>
    /// Starts empty so the page still has a list when the permission check returns early.
    /// </summary>
    public List<BitLockerRecoveryKey> Keys = new List<BitLockerRecoveryKey>();
    public DateTime? LastScan = null;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.Scanning);
        if (!LS.User.Current().IsInRole(Permission.ActiveDirectory)) return;

        int assetId = int.Parse(Request["AssetID"]);
        var repository = new ActiveDirectoryRepository();
        var controller = new ActiveDirectoryController(repository);
        Keys = controller.GetBitLockerRecoveryKeys(assetId);
        LastScan = controller.GetLastScan(assetId);
    }
}
