/*
 * Checks the knowledgebase role, then loads a cloned copy of the cached categories, the
 * application-wide setup table and its article limit into public fields.
 */
using LS;
using LS.Controllers.Helpdesk;
using LS.Enums;
using LS.FrameworkExtensions;
using LS.Models.Helpdesk;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Web.Profile;

public partial class Knowledgebase_Knowledgebase_Default : NoViewStatePage
{
    public Dictionary<int, KBCategory> kbcategories;
    public DataTable kbsetup;
    public int maxkbarticles;

    protected void Page_Load(Object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Permission.KnowledgebaseRole);

        kbcategories = KBCategoryController.GetClonedCachedKbCategories();
        kbsetup = (DataTable)base.Application["hdsetup"];
        // Reads row 0 of the setup table; this throws if the table is absent or empty, or if the
        // value is not an integer.
        maxkbarticles = int.Parse(((DataTable)base.Application["hdsetup"]).Rows[0]["maxkbarticles"].ToString());

    }
}
