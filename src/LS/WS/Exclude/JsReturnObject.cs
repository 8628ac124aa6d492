// The answer of the console's action handlers to their scripts: {"Error":bool,"Emsg":text,"AddedRows":[...]}.
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LS.WS.Exclude
{
    public class JsReturnObject
    {
        public bool Error { get; set; }
        public string Emsg { get; set; } = "";
        /// <summary>Rows a handler added, for the script to show.</summary>
        public List<object[]> AddedRows { get; set; } = new List<object[]>();
        /// <summary>"known": Emsg is a message for the user.</summary>
        public string ErrorType { get; set; } = "";
        /// <summary>Keys of <see cref="ReturnValues"/> (or a plain list), for handlers that answer per item (WR-13: asset radar).</summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<string> Columns { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Dictionary<string, Dictionary<string, object>> ReturnValues { get; set; }

        /// <summary>An object a handler answers with (WR-13: the edited performance target).</summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public object ReturnObject { get; set; }

        public string GetJson() => JsonConvert.SerializeObject(this);
    }
}
