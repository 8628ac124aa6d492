// Compilecheck.aspx: answers "OK" once the site's code has loaded (global.asax lets it through while an upgrade is in
// progress); the answer is never cached.
using System.Web;

namespace LS.WS
{
    public static class CompileCheck
    {
        public static void Load()
        {
            var response = HttpContext.Current.Response;
            response.Cache.SetCacheability(HttpCacheability.NoCache);
            response.Expires = -1;
        }
    }
}
