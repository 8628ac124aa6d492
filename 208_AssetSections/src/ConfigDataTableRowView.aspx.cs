using LS;
using Enums = LS.Enums;
using LS.Controllers.Aws;
using LS.DAL.Aws;
using System;
using System.Data;

/// <summary>
/// A page to view a configData row with a one row result in a form instead of a table with a header (to be used in long summary view)
/// </summary>
public partial class Asset_Aws_ConfigDataTableRowView : NoViewStatePage
{
    private readonly AwsController awsController = new AwsController(new AwsRepository());

    /// <summary>
    /// The DataTable containing the data that will be displayed.
    /// </summary>
    public DataTable dataTable;

    /// <summary>
    /// The title that will be displayed
    /// </summary>
    public string title;

    /// <summary>
    /// The path to the image of the icon that will be displayed
    /// </summary>
    public string imagePath;

    /// <summary>
    /// Gathers required data to present instance information used by long-view
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // The role check runs first, so a user without asset read permission is redirected before
        // any query string value is read or any data is loaded.
        User.Current().CheckRoleRedirect(Enums.Permission.AssetsRead);
        title = Request["subdet"];
        dataTable = new DataTable();
        // The match ignores case. An unknown subdet value leaves the table empty and the icon path
        // null, but the title is still shortened below.
        switch (Strings.LCase(title))
        {
            case "awsinstance":
            case "awsinstanceinformation":
                FillObjectWithInstance();
                break;
            case "awsami":
                FillObjectWithAmi();
                break;
            case "awshost":
                FillObjectWithHost();
                break;
        }
        /// Remove AWS for display:
        title = title.Substring(3);
    }

    /// <summary>
    /// Gathers required data to present information used by long-view
    /// </summary>
    private void FillObjectWithInstance()
    {
        // Convert.ToInt32 turns a missing assetid into 0 rather than throwing, so the lookup then
        // runs for asset 0.
        dataTable = awsController.GetAwsInstanceByAssetId(Convert.ToInt32(Request["assetid"]));
        imagePath = General.GetImagePath("aws_instance16.png");
        // The longer subdet name is folded to the short one, so the "AWS" prefix removal after the
        // switch yields "Instance" for both spellings.
        if (Strings.LCase(title).Equals("awsinstanceinformation"))
        {
            title = "awsInstance";
        }
    }

    /// <summary>
    /// Gathers required data to present ami information used by long-view
    /// </summary>
    private void FillObjectWithAmi()
    {
        dataTable = awsController.GetAwsAmiByAwsAmiId(GetAwsInstance().AwsAmiId);
        // The identifier column is dropped after loading, so it is not rendered as a row in the
        // form view.
        dataTable.Columns.Remove("AWSAmiId");
        imagePath = General.GetImagePath("aws_ami16.png");
    }

    /// <summary>
    /// Gathers required data to present host information used by long-view
    /// </summary>
    private void FillObjectWithHost()
    {
        dataTable = awsController.GetAwsHostByAwsHostId(GetAwsInstance().AwsHostId);
        dataTable.Columns.Remove("AWSHostId");
        imagePath = General.GetImagePath("host1_16.png");
    }

    /// <summary>
    /// Gets the AwsInstance by AwsAssetId
    /// </summary>
    /// <returns>The AwsInstance item</returns>
    private LS.Models.AWS.AwsInstance GetAwsInstance()
    {
        // This fetches the instance only to read its AMI and host ids, which the AMI and host
        // sections need to key their lookups.
        return awsController.GetAwsInstanceAndExtrasByAwsAssetId(Convert.ToInt32(Request["assetid"]), true, false, false, false, false, false, false, false, true);
    }

}
