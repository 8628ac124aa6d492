/*
 * Page code whose load only enforces deployment read permission; the license comes from cache when
 * the page is built.
 */
using System;
using LS;


public partial class deployment_DeploymentSchedules : NoViewStatePage
    {
        public License license = (License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License);

        protected void Page_Load(object sender, EventArgs e)
        {
            LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.DeploymentRead);
        }
}
