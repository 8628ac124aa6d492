using System.Web;

namespace LS
{
    /// <summary>Values kept in the session (preferences such as "pref.asset.showEndedRelations").</summary>
    public static class SessionUtils
    {
        /// <summary>The session value <paramref name="key"/> as T; default(T) when it is not set.</summary>
        public static T GetItem<T>(string key) => Utils.FixDbNull<T>(HttpContext.Current?.Session?[key]);
    }
}
