/*
 * Master page that exposes two content placeholders, helpdeskhead and helpdeskcontent; its load
 * handler does nothing.
 */
using System;
using System.Web.UI.WebControls;
using System.Web;

public partial class Knowledgebase_KnowledgebaseOptions_KnowledgebaseOptions : System.Web.UI.MasterPage
{
    protected ContentPlaceHolder helpdeskhead;
    protected ContentPlaceHolder helpdeskcontent;

    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
