/*
 * On each page load, sets the public ViewModel field from LdapConfigurations.Load, replacing any
 * earlier value.
 */
using LS.CF.Ldap;
using LS.Models.ViewModels;
using System;

public partial class Scanning_ScanningMethods_LdapConfigurations : LS.NoViewStatePage {
    public LdapConfigurationsViewModel ViewModel;

    protected void Page_Load(object sender, EventArgs e) {
        ViewModel = LdapConfigurations.Load();
    }
}
