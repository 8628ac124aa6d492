public partial class Configuration_Credentials_SelectCredential : System.Web.UI.Page
{
}
