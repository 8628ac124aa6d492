/*
 * On load the page runs a write-permission role check, then exposes the cached knowledge base
 * categories, the shared "hdsetup" table and its article limit through public fields.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using LS;
using LS.Controllers.Helpdesk;
using LS.Models.Helpdesk;

#endregion

public class Knowledgebase_Knowledgebase_Default : NoViewStatePage
{
    public Dictionary<int, KBCategory> kbcategories;
    public DataTable kbsetup;
    public int maxkbarticles;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Write);

        kbcategories = KBCategoryController.GetClonedCachedKbCategories();
        kbsetup = (DataTable)Application["hdsetup"];
        // Throws if "hdsetup" has no rows or maxkbarticles is not an integer.
        maxkbarticles = int.Parse(((DataTable)Application["hdsetup"]).Rows[0]["maxkbarticles"].ToString());
    }
}
