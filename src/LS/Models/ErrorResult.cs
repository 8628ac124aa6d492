using System.Web;

namespace LS.Models
{
    /// <summary>An answer a controller gives instead of its page: the status code and the text shown, the response ends there.</summary>
    public class ErrorResult
    {
        public int StatusCode { get; set; }
        public string Message { get; set; }

        public void ExecuteResult(HttpContext context)
        {
            context.Response.Clear();
            context.Response.StatusCode = StatusCode;
            context.Response.Write(HttpUtility.HtmlEncode(Message));
            context.Response.End();
        }
    }
}
