// Base of the console's code-built controls: the pages create them with object initializers and write them out
// with ToString() (HtmlTextWriter.Write(object)).
using System.Web;

namespace LS.CustomControls
{
    public abstract class LsControl
    {
        public string ID { get; set; }
        public string CustomStyle { get; set; }
        /// <summary>data-cy attribute the product's UI tests select on.</summary>
        public string CypressAttribute { get; set; }

        protected string CommonAttributes() =>
            (string.IsNullOrEmpty(ID) ? "" : " id=\"" + HttpUtility.HtmlAttributeEncode(ID) + "\"") +
            (string.IsNullOrEmpty(CustomStyle) ? "" : " style=\"" + HttpUtility.HtmlAttributeEncode(CustomStyle) + "\"") +
            (string.IsNullOrEmpty(CypressAttribute) ? "" : " data-cy=\"" + HttpUtility.HtmlAttributeEncode(CypressAttribute) + "\"");

        /// <summary>The user holds the control's permission (none set: everybody).</summary>
        protected static bool Allowed(Enums.Permission? permission) => permission == null || User.Current().IsInRole(permission.Value);
    }
}
