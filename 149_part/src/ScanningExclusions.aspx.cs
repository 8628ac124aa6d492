/*
 * Checks the current user's Configuration permission first, then passes every exclusion field by
 * reference to ScanningExclusions.Load so that it can set each one.
 */
using System;

using System.Data;
using LS;
using LS.CF;

public partial class Scanning_ScanningMethods_ScanningExclusions : LS.NoViewStatePage {
    /// <summary>
    /// None of these is initialised here, so each keeps its default (null, zero or false) unless
    /// Load assigns it.
    /// </summary>
    public DataTable Exclusions;
    public string Scanserver;
    public string Exclude;
    public string Comments;
    public string Reason;
    public int Type;
    public int Page;
    public int Amount;
    public int Selected;
    public bool AnyUserMadeExclusionExists;
    protected void Page_Load(object sender, EventArgs e) {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Configuration); //Can't use modify as this is shared to read / modify
        ScanningExclusions.Load(sender, e, ref Scanserver, ref Exclusions, ref Type, ref Exclude, ref Comments, ref Page, ref Amount, ref Reason, ref Selected, ref AnyUserMadeExclusionExists);
    }
}
