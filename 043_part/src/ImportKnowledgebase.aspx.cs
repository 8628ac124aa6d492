/*
 * Import page code-behind whose Page_Load is empty, so loading adds no work beyond the inherited
 * page.
 */
using System;
using LS.Controllers.Assets;
using LS.Enums;
using LS.JQuery;
using LS.Models.Helpdesk;
using Resources;


public partial class Knowledgebase_ImportKnowledgebase : LS.NoViewStatePage
{
    protected void Page_Load( object sender, System.EventArgs e )
    {
    }
}
