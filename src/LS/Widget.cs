// Base page of the widgets that keep their settings per user (orgProfiles: Widget, Userid, Data) rather than per placed
// widget: Profile holds the signed-in user's own settings of each such widget.
using System.Reflection;
using LS.Models.WidgetBuilder;

namespace LS
{
    public class Widget : BaseControl
    {
        public WidgetProfile Profile { get; } = new WidgetProfile();

        /// <summary>The widget's place on a tab as these pages use it: its number, or "" when the page is opened on its own.</summary>
        public new string TabControlID => base.TabControlID > 0 ? base.TabControlID.ToString() : "";

        /// <summary>IIS wires a page's handlers by name without regard to case (Page_Prerender); Mono matches the case, so a
        /// Page_Prerender these pages declare is called here.</summary>
        protected override void OnPreRender(System.EventArgs e)
        {
            base.OnPreRender(e);
            GetType().GetMethod("Page_Prerender", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, new object[] { this, e });
        }

        public class WidgetProfile
        {
            /// <summary>The user's settings of the all reports widget (orgProfiles row 'AllReportsWidget').</summary>
            public object AllReportsConfig =>
                new AllReportsWidgetSettings().FromCourierString(DB.GetField("SELECT Data FROM orgProfiles WHERE Widget = @0 AND Userid = @1", "AllReportsWidget", LS.User.Current().Id) as string);
        }
    }
}
