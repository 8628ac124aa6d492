// ping.aspx?assetid=N: pings the asset's IP address and answers {"Status":1} when it replies, {"Status":2} when
// it does not, {"Status":0} for an unknown asset or one without an address (the asset list's ping column).
using System;
using System.Net.NetworkInformation;
using System.Web;

namespace LS.WS
{
    public static class Ping
    {
        public static void Load(object sender, EventArgs e)
        {
            var context = HttpContext.Current;
            int status = 0;
            if (int.TryParse(context.Request["assetid"], out var assetId))
            {
                var ip = Convert.ToString(DB.ExecuteScalar("SELECT IPAddress FROM tblAssets WHERE AssetID = @id", DB.NewDBParameter("@id", assetId)));
                if (!string.IsNullOrWhiteSpace(ip))
                {
                    try
                    {
                        using (var ping = new System.Net.NetworkInformation.Ping())
                            status = ping.Send(ip.Trim(), 2000).Status == IPStatus.Success ? 1 : 2;
                    }
                    catch (PingException) { status = 2; }
                }
            }
            context.Response.ContentType = "application/json";
            context.Response.Write("{\"Status\":" + status + "}");
        }
    }
}
