/*
 * Serves the knowledgebase import page; nothing runs when it loads.
 */
using System;
using System.Data.SqlClient;
using System.Web.Profile;

public partial class Knowledgebase_ImportKnowledgebase : LS.NoViewStatePage
{
    protected void Page_Load(Object sender, EventArgs e)
    {
    }
}
