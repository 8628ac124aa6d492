/*
 * On load, the shared Load routine fills all four public fields by reference, so they hold their
 * values before the page renders.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using static LS.WS.InfoBlockPage;
using LS.Models.InfoBlocks;

public partial class InfoBlock : LS.NoViewStatePage
{
    public InfoBlockModel InfoBlockObject;
    public string ElementId;
    public bool Display;
    public string CallbackFunction;

    protected void Page_Load(object sender, EventArgs e)
    {
        Load(ref InfoBlockObject, ref ElementId, ref Display, ref CallbackFunction);
    }
}
