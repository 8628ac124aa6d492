/*
 * Loads one info block. LS.WS.InfoBlockPage.Load fills the model, the element id, the display flag
 * and the callback name through ref parameters.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using LS;
using LS.Structures;
using LS.WS;

public partial class InfoBlock : LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState
{
    public LS.Models.InfoBlocks.InfoBlockModel InfoBlockObject;
    public string ElementId, CallbackFunction;
    public bool Display;
    
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.WS.InfoBlockPage.Load(ref InfoBlockObject, ref ElementId, ref Display, ref CallbackFunction);
    }
}
