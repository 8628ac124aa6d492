/*
 * Loads the knowledge base page data after a permission check: cloned cached categories, the
 * application-wide "hdsetup" table, and that table's maxkbarticles setting as an int.
 */
using System.Collections.Generic;
using System.Data;
using LS.Controllers.Helpdesk;
using LS.Enums;
using LS.Models.Helpdesk;


public partial class Knowledgebase_Knowledgebase_Default : LS.NoViewStatePage
{

    public Dictionary<int, KBCategory> kbcategories;

    public DataTable kbsetup;

    public int maxkbarticles;



    protected void Page_Load(object sender, System.EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect( Permission.ViewKnowledgeBase );

        kbcategories = KBCategoryController.GetClonedCachedKbCategories();

        kbsetup = (DataTable)Application[ "hdsetup" ];
        // int.Parse throws unless "hdsetup" has a row 0 whose maxkbarticles value is an integer
        // string.
        maxkbarticles = int.Parse( ( (DataTable)Application[ "hdsetup" ] ).Rows[ 0 ][ "maxkbarticles" ].ToString() );
    }
}
