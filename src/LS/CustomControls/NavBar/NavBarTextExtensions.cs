// String helper the navigation bar's generated page (ASP.mainmaster_navbar_aspx) calls as an extension; its only LS
// import is this namespace.
namespace LS.CustomControls.NavBar
{
    public static class NavBarTextExtensions
    {
        public static string UCaseFirst(this string s) => Strings.UCaseFirst(s);
    }
}
