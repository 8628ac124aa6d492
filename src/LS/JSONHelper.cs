// Writes an object as JSON for the pages' scripts (e.g. the e-mail alerts page's isExportAllowed).
using Newtonsoft.Json;

namespace LS
{
    public static class JSONHelper
    {
        public static string ToJSON(object value) => JsonConvert.SerializeObject(value);
    }
}
