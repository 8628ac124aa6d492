/*
 * HTTP handler that, after the website-access check, picks a widget or tab operation by the
 * MethodName request value. It calls the matching LS.WS.WidgetHandler method.
 * IReadOnlySessionState gives it read access to session state without the session write lock.
 */
using System;
using System.Web;
using System.Web.SessionState;
using LS;
using LS.Enums;
using LS.WS;
using LS.Models.Helpdesk;
using LS.Models.ConfigFiles;

public class WidgetHandler : IHttpHandler, IReadOnlySessionState
{
    public void ProcessRequest(HttpContext context) {
        User.Current().CheckUserWebsiteAccess();
        // The plain-text content type is set before dispatch, so each method's output is
        // text/plain unless that method changes it.
        context.Response.ContentType = "text/plain";
        string methodName = context.Request["MethodName"];

        // Names are matched exactly, including case. A missing or unknown MethodName matches no
        // case and leaves the response empty.
        switch (methodName) {
            case "DeleteWidgets":
                LS.WS.WidgetHandler.DeleteWidgets(context);
                break;
            case "GetWidgets":
                LS.WS.WidgetHandler.GetWidgets(context);
                break;
            case "Sort":
                LS.WS.WidgetHandler.Sort(context);
                break;
            case "AddTabs":
                LS.WS.WidgetHandler.AddTabs(context);
                break;
            case "SaveTemplate":
                LS.WS.WidgetHandler.SaveTemplate(context);
                break;
            case "DeleteTabs":
                LS.WS.WidgetHandler.DeleteTabs(context);
                break;
            case "ChangeTabOrder":
                LS.WS.WidgetHandler.ChangeTabOrder(context);
                break;
        }
    }
    public bool IsReusable {
        get {
            return false;
        }
    }
}
