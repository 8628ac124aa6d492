/*
 * Page code-behind whose load step hands all work to LS.CF.CleditorActions.Load.
 */
using System;

public partial class cleditor_CleditorActions : LS.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.CF.CleditorActions.Load();
    }
}
