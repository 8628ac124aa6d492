using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;




using System.Data.Common;
using System.Data.SqlClient;
using System.Net.Mail;

using AQB.Data;

using AQB.Data.Populators;
using AQB.Data.Extensions;
using ActiveQueryBuilder.Core;
using ActiveQueryBuilder.View;
using ActiveQueryBuilder.View.DatabaseSchemaView;
using ActiveQueryBuilder.Web.WebForms;
using ActiveQueryBuilder.Web.ServerSide;
using LS;
using SortingType = ActiveQueryBuilder.View.DatabaseSchemaView.ObjectsSortingType;

public partial class qbtest
{
}
