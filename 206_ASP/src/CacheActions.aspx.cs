/*
 * Code-behind page whose load handler hands all its work to LS.CF.CacheActions.Load.
 */
using System;

public partial class configuration_Cache_CacheActions : LS.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.CF.CacheActions.Load();
    }
}
