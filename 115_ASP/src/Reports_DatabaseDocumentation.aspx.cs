/*
 * Documentation report page whose load handler is empty, so no server-side code runs on load.
 */
using LS;
using System;

public partial class Reports_DatabaseDocumentation : NoViewStatePage
{
    protected void Page_Load(Object sender, EventArgs e)
    {
    }
}
