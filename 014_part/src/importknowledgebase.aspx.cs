/*
 * Page class whose own Page_Load is empty and adds no load logic.
 */
#region

using System;
using LS;

#endregion

public class Knowledgebase_ImportKnowledgebase : NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
