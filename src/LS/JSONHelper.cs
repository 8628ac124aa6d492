namespace LS
{
    /// <summary>Values as JSON for the pages that answer a script's request.</summary>
    public static class JSONHelper
    {
        public static string ToJSON(object value) => Newtonsoft.Json.JsonConvert.SerializeObject(value);
    }
}
