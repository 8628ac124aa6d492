/*
 * Master page whose license field is read from the cache each time an instance is created.
 */
using System;
using LS;
using Lsinclude;
using System.Web;
using LS.Controllers;
using LS.Enums;
using LS.Extensions;

public partial class Assets_Echo_Echo : System.Web.UI.MasterPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
    }

    public License License = (License) CacheController.GetFromCache(CacheItem.License);
}
