using LS;
using LS.Licensing;
using App_Code.Controls;
using LS.Helpers;

namespace Assets.AssetSections
{
   public partial class Assets_AssetSections_AwsEc2VPC : System.Web.UI.Page
   {
   }
}
