/*
 * An HTTP handler that checks the user's website access and then runs the widget or tab operation
 * named by the MethodName request value, answering as plain text.
 */
using System.Web;
using System.Web.SessionState;
using LS;
using LS.Enums;
using LS.WS;
using Miletra.FeatureToggles;

/// <summary>
/// IReadOnlySessionState lets these requests read the session but not write to it.
/// </summary>
public class WidgetHandler : IHttpHandler, IReadOnlySessionState, IRequiresSessionState
{
    public void ProcessRequest(HttpContext context)
    {
        LS.User.Current().CheckUserWebsiteAccess();

        context.Response.ContentType = "text/plain";

        // Names are compared case-sensitively. A missing or unknown name matches no branch, and
        // the response stays empty.
        var methodName = context.Request["MethodName"];
        if (methodName == "DeleteWidgets")
            LS.WS.WidgetHandler.DeleteWidgets(context);
        if (methodName == "GetWidgets")
            LS.WS.WidgetHandler.GetWidgets(context);
        if (methodName == "Sort")
            LS.WS.WidgetHandler.Sort(context);
        if (methodName == "AddTabs")
            LS.WS.WidgetHandler.AddTabs(context);
        if (methodName == "SaveTemplate")
            LS.WS.WidgetHandler.SaveTemplate(context);
        if (methodName == "DeleteTabs")
            LS.WS.WidgetHandler.DeleteTabs(context);
        if (methodName == "ChangeTabOrder")
            LS.WS.WidgetHandler.ChangeTabOrder(context);
        
    }

    public bool IsReusable
    {
        get
        {
            return false;
        }
    }
}
