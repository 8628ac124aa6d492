using System.Web;

namespace LS
{
    public static class Utils
    {
        /// <summary>True when the site runs with debugging off (compilation debug="false"), i.e. as installed.</summary>
        public static bool RunningInproductionmode() => HttpContext.Current == null || !HttpContext.Current.IsDebuggingEnabled;
    }
}
