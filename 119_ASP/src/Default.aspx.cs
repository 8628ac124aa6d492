/*
 * Loads knowledgebase page data: after the role check, public fields get the category dictionary,
 * the application-wide "hdsetup" table and its maxkbarticles value for the page to use.
 */
using System.Collections.Generic;
using LS.Models.Helpdesk;
using System;

public partial class Knowledgebase_Knowledgebase_Default : LS.NoViewStatePage
{
    public Dictionary<int, KBCategory> kbcategories;
    public System.Data.DataTable kbsetup;
    public int maxkbarticles;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ViewHelpdeskKB);
        kbcategories = LS.Controllers.Helpdesk.KBCategoryController.GetClonedCachedKbCategories();
        kbsetup = (System.Data.DataTable)Application["hdsetup"];
        // Only row 0 is read, and int.Parse throws if that value is not an integer.
        maxkbarticles = int.Parse(((System.Data.DataTable)Application["hdsetup"]).Rows[0]["maxkbarticles"].ToString());
    }
}
