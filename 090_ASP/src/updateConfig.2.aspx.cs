using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using LO = Logger;
using LD = LansDBAO;

public partial class Configuration_updateConfig : LS.MiletraWebPage {

} // class
