/*
 * On every page load, loads the helpdesk look table and the installed font families into protected
 * fields.
 */
using System;
using System.Data;

public partial class configuration_HelpdeskLook_Default : lsPageConfig
{
    protected System.Drawing.Text.InstalledFontCollection fonts = new System.Drawing.Text.InstalledFontCollection();
    /// <summary>
    /// Both stay null until Page_Load runs.
    /// </summary>
    protected System.Drawing.FontFamily[] fontFamilies = null;
    protected DataTable look = null;

    protected void Page_Load(object sender, EventArgs e)
    {
        look = Miletra.HelpdeskLook.GetLook();
        fontFamilies = this.fonts.Families;
    }
}
