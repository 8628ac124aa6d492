public partial class Scanning_ScanningMethods_LdapConfigurations : System.Web.UI.Page
{
}
