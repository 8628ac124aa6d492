// Remembers whether files and folders of the site exist, so the per-request 404 check of global.asax does not
// touch the disk on every request. Entries live one minute.
using System;
using System.IO;
using System.Web;
using System.Web.Caching;

namespace LS
{
    public static class PathExistenceCache
    {
        public static bool FileExists(string path) => Cached("f:" + path, () => File.Exists(path));

        public static bool DirectoryExists(string path) => Cached("d:" + path, () => Directory.Exists(path));

        private static bool Cached(string key, Func<bool> probe)
        {
            key = "LS.PathExistenceCache." + key;
            if (HttpRuntime.Cache[key] is bool known) return known;
            var exists = probe();
            HttpRuntime.Cache.Insert(key, exists, null, DateTime.UtcNow.AddMinutes(1), Cache.NoSlidingExpiration);
            return exists;
        }
    }
}
