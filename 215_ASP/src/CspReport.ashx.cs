/*
 * HTTP handler that forwards every request to LS.WS.CspReport.ProcessRequest.
 */
using System.Web;

public class CspReport : IHttpHandler {
    public void ProcessRequest(HttpContext context) {
        LS.WS.CspReport.ProcessRequest(context);
    }

    public bool IsReusable {
        get {
            return false;
        }
    }
}
