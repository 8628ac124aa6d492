// Base page of the console: session state on, and a member named User so that User.Current() inside a page binds to
// LS.User (the Page.User principal is Context.User).
using System.Web.SessionState;

namespace LS
{
    public class NoViewStatePage : System.Web.UI.Page, IRequiresSessionState
    {
        public new User User => LS.User.Current();

        protected override void OnInit(System.EventArgs e)
        {
            EnableViewState = false;
            base.OnInit(e);
        }
    }
}
