// WR-14: the cloud link page's markup (031) builds its actions' URLs from controllerName, which no copy of its code-behind
// declares; the actions page's generated class writes the same folder and page name as a constant.
public partial class configuration_LinkWithCloudSite_Default
{
    protected readonly string controllerName = "LinkWithCloudSite";
}
