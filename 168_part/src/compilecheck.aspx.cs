/*
 * Page load only calls the shared CompileCheck Load routine.
 */
using System;
using static LS.WS.CompileCheck;

public partial class Compilecheck : LS.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Load();
    }
}
