/*
 * Loads the keyboard layouts of one asset with a single controller call, using the parsed AssetID
 * request value.
 */
#region

using System;
using System.Collections.Generic;
using LS;
using LS.Controllers;
using LS.Models;

#endregion

public partial class Asset_Summary_KeyboardLayouts : NoViewStatePage
{
    public List<KeyboardLayout> KeyboardLayouts = new List<KeyboardLayout>();
    /// <summary>
    /// Static, so one controller instance is shared by every request in the application domain.
    /// </summary>
    private static readonly KeyboardLayoutController KeyboardLayoutController = new KeyboardLayoutController();

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(LS.Enums.Permission.Normal);

        var keyboardLayouts = KeyboardLayoutController.GetKeyboardLayouts(int.Parse(Request["AssetID"]));
        KeyboardLayouts = keyboardLayouts;
    }
}
