using System;
using System.Data;
using System.Web;
using LS.Models.Deployment;
using LS.Models.ViewModels;

namespace LS.CF
{
    /// <summary>The deployment package list (deployment/CurrentPackages.aspx): one page of tsysPackages, sorted by the column the
    /// list asks for (?packagessort 1 Enabled, 2 name; ?packagesorder asc/desc). ?selectedpackageid turns to the page holding that
    /// package (a package just added); a page past the end shows the last one.</summary>
    public static class CurrentPackages
    {
        public static CurrentPackagesViewModel Load()
        {
            var request = HttpContext.Current.Request;
            var model = new CurrentPackagesViewModel { TotalPackagesCount = DeploymentActions.PackagesCount() };
            var column = request["packagessort"] == "1" ? "Enabled" : "PackageName";
            var order = string.Equals(request["packagesorder"], "desc", StringComparison.OrdinalIgnoreCase) ? "DESC" : "ASC";
            var all = DB.ExecuteDataset("SELECT PackageID, PackageName, Enabled FROM tsysPackages ORDER BY " + column + " " + order + ", PackageName " + order);
            int.TryParse(request["page"], out var page);
            if (int.TryParse(request["selectedpackageid"], out var selected))
                for (var i = 0; i < all.Rows.Count; i++)
                    if (Convert.ToInt32(all.Rows[i]["PackageID"]) == selected) page = i / model.MaxPackagesPerPage;
            var lastPage = Math.Max(0, (all.Rows.Count - 1) / model.MaxPackagesPerPage);
            model.Page = Math.Max(0, Math.Min(page, lastPage));
            for (var i = model.Page * model.MaxPackagesPerPage; i < all.Rows.Count && i < (model.Page + 1) * model.MaxPackagesPerPage; i++)
            {
                DataRow row = all.Rows[i];
                model.Packages.Add(new DeploymentPackage { PackageId = Convert.ToInt32(row["PackageID"]), PackageName = (string)row["PackageName"], Enabled = Convert.ToBoolean(row["Enabled"]) });
            }
            return model;
        }
    }
}
