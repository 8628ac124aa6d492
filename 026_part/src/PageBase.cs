/*
 * Dispatches the request's "action" parameter to a parameterless non-public method on the page's
 * base type, found by reflection. With isLoad true, the method named "Load" plus the action runs
 * and the page then renders as usual. Otherwise the method must return JsReturnObject, whose JSON
 * becomes the whole response.
 */
using LS;
using LS.DA;
using LS.WS.Exclude;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Reflection;

public class PageBase : NoViewStatePage
{
    private const string LoadPrefix = "Load";

    protected virtual void Page_Load(object sender, EventArgs e)
    {
        string actionName = Request["action"];
        Type type = GetType().BaseType;

        // a request without an action (a page shown, not one of its actions) has no handler to look for
        if (type != null && !string.IsNullOrEmpty(actionName))
        {
            // Boolean.Parse accepts only true or false, in any case, so any other non-blank isLoad
            // value throws FormatException here.
            if (!string.IsNullOrWhiteSpace(Request["isLoad"]) && Boolean.Parse(Request["isLoad"]))
            {
                // For action=Save with isLoad=true this finds LoadSave, matched ignoring case, and
                // any return value is discarded.
                MethodInfo method = FindHandler(type, LoadPrefix + actionName);
                if (method != null)
                {
                    method.Invoke(this, null);
                }
            }
            else
            {
                MethodInfo method = FindHandler(type, actionName);
                if (method != null && typeof(JsReturnObject).IsAssignableFrom(method.ReturnType))
                {
                    JsReturnObject returnObject;

                    try
                    {
                        returnObject = (JsReturnObject)method.Invoke(this, null);
                    }
                    catch (Exception ex)
                    {
                        // Invoke wraps a handler's exception in TargetInvocationException, so the
                        // handler's own message is in InnerException.
                        returnObject = new JsReturnObject { Error = true, Emsg = ex.InnerException != null ? ex.InnerException.Message : string.Empty };
                    }

                    Response.Write(returnObject.GetJson());
                    // The JSON is the whole answer: the page's markup (the form its Load action fills) is not rendered after it.
                    Response.End();
                }
            }
        }
    }

    private static MethodInfo FindHandler(Type type, string name)
    {
        MethodInfo method = type.GetMethod(name, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.NonPublic);
        // Only methods declared on a subclass of PageBase pass, so PageBase's own members, such as
        // Page_Load, cannot be named as actions.
        if (method == null || method.DeclaringType == null || !method.DeclaringType.IsSubclassOf(typeof(PageBase))
            || method.ContainsGenericParameters || method.GetParameters().Length != 0)
        {
            return null;
        }
        return method;
    }
}
