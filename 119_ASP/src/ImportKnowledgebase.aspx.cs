public partial class Knowledgebase_ImportKnowledgebase : LS.NoViewStatePage
{
    /// <summary>
    /// The body is empty, so loading this page runs no code of its own.
    /// </summary>
    protected void Page_Load(object sender, System.EventArgs e)
    {

    }
}
