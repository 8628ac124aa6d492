/*
 * Fills the icon list and two widget tables through a by-ref loader after a configuration role
 * check, and offers helpers that turn a path into its last segment and a flag value into its
 * categories.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

public partial class configuration_Widgets_Default : LS.NoViewStatePage
{
    public DataTable StandardWidgets;
    public DataTable Widgets;
    public List<string> Icons = new List<string>();

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Configuration);
        LS.CF.Widgets.Load(ref Icons, ref StandardWidgets, ref Widgets);
    }

    public string getFileName(string path)
    {
        // Keeps the text after the last slash, so "a/b/x.png" gives "x.png", and a path without
        // '/' comes back whole.
        return path.Split('/').Last();
    }

    public List<LS.Enums.WidgetCategory> GetWidgetCategories(int flaggedEnumValue)
    {
        var flags = (LS.Enums.WidgetCategory)flaggedEnumValue;
        var categories = new List<LS.Enums.WidgetCategory>();
        foreach (var category in Enum.GetValues(typeof(LS.Enums.WidgetCategory)).Cast<LS.Enums.WidgetCategory>())
        {
            // Every defined value set in the input is kept, so 5 with members 1 and 4 gives both.
            if (flags.HasFlag(category))
                categories.Add(category);
        }
        return categories;
    }
}
