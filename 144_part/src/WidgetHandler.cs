/*
 * An HTTP handler that checks website access and then routes the request to one
 * LS.WS.WidgetHandler method, chosen by the MethodName value. Widget calls (DeleteWidgets,
 * GetWidgets, Sort) and tab calls (AddTabs, SaveTemplate, DeleteTabs, ChangeTabOrder) each receive
 * the full context.
 */
using System;
using System.Web;

public class WidgetHandler : global::System.Web.IHttpHandler, global::System.Web.SessionState.IReadOnlySessionState, global::System.Web.SessionState.IRequiresSessionState
{
    public void ProcessRequest(global::System.Web.HttpContext context)
    {
        global::LS.User.Current().CheckUserWebsiteAccess();
        context.Response.ContentType = "text/plain";
        // Matching is exact and case-sensitive. A missing or unknown name writes nothing and
        // leaves an empty text/plain response.
        string methodName = context.Request["MethodName"];

        #region Widget Methods
        if (methodName == "DeleteWidgets")
        {
            global::LS.WS.WidgetHandler.DeleteWidgets(context);
            return;
        }
        if (methodName == "GetWidgets")
        {
            global::LS.WS.WidgetHandler.GetWidgets(context);
            return;
        }
        if (methodName == "Sort")
        {
            global::LS.WS.WidgetHandler.Sort(context);
            return;
        }
        #endregion

        #region Tab Methods
        if (methodName == "AddTabs")
        {
            global::LS.WS.WidgetHandler.AddTabs(context);
            return;
        }
        if (methodName == "SaveTemplate")
        {
            global::LS.WS.WidgetHandler.SaveTemplate(context);
            return;
        }
        if (methodName == "DeleteTabs")
        {
            global::LS.WS.WidgetHandler.DeleteTabs(context);
            return;
        }
        if (methodName == "ChangeTabOrder")
        {
            global::LS.WS.WidgetHandler.ChangeTabOrder(context);
            return;
        }
        #endregion
    }

    /// <summary>
    /// Returning false makes ASP.NET create a new handler instance for each request instead of
    /// reusing this one.
    /// </summary>
    public bool IsReusable {
        get {
            return false;
        }
    }
}
