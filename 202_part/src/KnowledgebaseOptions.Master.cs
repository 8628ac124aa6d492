/*
 * Master page for knowledgebase options pages, whose load handler does nothing.
 */
using System;

public partial class Knowledgebase_KnowledgebaseOptions_KnowledgebaseOptions : System.Web.UI.MasterPage {

    protected void Page_Load(object sender, EventArgs e) {
    }
}
