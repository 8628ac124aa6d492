// The custom OID scanning targets list (Scanning/CustomOidScanning/OidTargets.aspx): the page runs it on its first view and
// the list's script posts the filter row, sort column, order, page and open mappings to it (ReloadTargets in Default.aspx).
using System;
using System.Linq;
using System.Web;
using LS.Controllers;
using LS.Models.ViewModels.Oid;

namespace LS.CF
{
    public static class OidTargets
    {
        public static OidTargetsViewModel Load()
        {
            var request = HttpContext.Current.Request;
            int Number(string name, int fallback) => int.TryParse(request.Form[name], out var n) ? n : fallback;
            var filter = new OidTargetsViewFilter
            {
                TargetType = Number("targettypefilter", 0), Target = request.Form["targetfilter"] ?? "", Manufacturer = request.Form["manufacturerfilter"] ?? "",
                Model = request.Form["modelfilter"] ?? "", OidFilter = request.Form["oidfilter"] ?? "", Enabled = Number("enabledfilter", -1),
                DeleteOnRescan = Number("deleteonrescanfilter", -1), Description = request.Form["descriptionfilter"] ?? "",
                Selected = new string((request.Form["selected"] ?? "").Where(char.IsLetterOrDigit).ToArray()), Sort = Number("sort", 3),
                Order = request.Form["order"] == "DESC" ? "DESC" : "ASC", Page = Math.Max(0, Number("page", 0)),
                MappingsOpen = (request.Form["mappingsopen"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList(),
            };
            var controller = new OIDTargetController();
            var model = new OidTargetsViewModel { TargetFilter = filter, TargetTypes = controller.GetOidTargetTypes(),
                MigrateToNetworkDiscovery = new ConfigController().GetIsMigratingToNetworkDiscovery() };
            model.Targets = controller.GetOidTargets(filter, out var count);
            model.TargetsCount = count;
            return model;
        }
    }
}
