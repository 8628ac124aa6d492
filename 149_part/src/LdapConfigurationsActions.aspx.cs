/*
 * On each load, passes the public Configuration and AsServerNames fields by reference to
 * LdapConfigurationsActions.Load, which may fill or replace them.
 */
using LS.Models;
using System  ;
using System.Collections.Generic;
using LS.CF.Ldap;
using LS.CF;
using LS;

public partial class Scanning_ScanningMethods_LdapConfigurationsActions : LS.NoViewStatePage {
    /// <summary>
    /// Both start as non-null empty objects, so they keep those values if Load does not assign
    /// them.
    /// </summary>
    public LdapConfiguration Configuration = new LdapConfiguration();
    public IEnumerable<string> AsServerNames = new List<string>();

    protected void Page_Load(object sender  , EventArgs e) {
        LdapConfigurationsActions.Load(ref Configuration, ref AsServerNames);
    }

}
