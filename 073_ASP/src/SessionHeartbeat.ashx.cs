/*
 * Handles a heartbeat request: when it names an aqb identifier and the session holds a Webuser, it
 * touches that query builder to keep it alive, then writes success in every case.
 */
using System.Web;
using ActiveQueryBuilder.Web.Server;
using LS;

public class SessionHeartbeat : IHttpHandler, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState
{
    public void ProcessRequest(HttpContext context)
    {
        var aqbId = HttpContext.Current.Request["aqb"];
        if (!string.IsNullOrEmpty(aqbId))
        {
            if (context.Session?["Webuser"] != null)
            {
                User.Current().AqbIdStore.KeepAqbAlive(aqbId);
                QueryBuilderStore.Get(aqbId); // Keep session alive    
            }
        }

        context.Response.Write("success");
    }

    public bool IsReusable => false;
}
