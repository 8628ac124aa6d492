/*
 * Runs the web access role check, takes the view model from LS.Widgets.Number.Load, which receives
 * the form by ref, and sets the save button caption.
 */
using LS;
using LS.Models.ViewModels.Widgets;
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class Widgets_Number : BaseControl
{
    public NumberViewModel Viewmodel;
    /// <summary>
    /// Maps each icon label to an image file name. Because the field is static, one dictionary
    /// serves every instance, and readonly fixes only the reference, not the entries.
    /// </summary>
    public static readonly Dictionary<string, string> PossibleIcons = new Dictionary<string, string>
    {
        { "None", string.Empty },
        { "Computer", "computerbig.png" },
        { "Error", "Error.png" },
        { "Info", "Info.png" },
        { "IoMT", "medical48.png" },
        { "Lightbulb", "light48.png" },
        { "Linux", "linuxbig.png" },
        { "Mac", "macbig.png" },
        { "OT", "ot48.png" },
        { "Schedule", "schedule.png" },
        { "Users", "usersbig.png" },
        { "Warning", "warning-icon.png" },
        { "Windows", "windows48.png" },
    };

    protected Button save;

    protected HtmlForm WidgetForm;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.LSWebAccess);
        Viewmodel = LS.Widgets.Number.Load(ref WidgetForm);
        save.Text = LS.Tr.Do("Save Settings");
    }
}
