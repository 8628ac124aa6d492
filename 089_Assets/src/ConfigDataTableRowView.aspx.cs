/*
 * Builds a single-record table for an AWS instance, its AMI or its host, chosen by "subdet", and
 * sets an icon and a display title. The AMI and host lookups first load the instance to find the
 * related id, and then drop that id column from the result.
 */
using System;
using System.Data;
using LS;
using LS.Controllers.Aws;
using LS.DAL.Aws;
using LS.Enums;
using LS.Models.AWS;

public partial class Asset_Aws_ConfigDataTableRowView : NoViewStatePage
{
    public DataTable dataTable;
    public string title;
    public string imagePath;

    private AwsController awsController = new AwsController(new AwsRepository());

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Permission.AssetBasics);

        title = Request["subdet"];
        dataTable = new DataTable();
        // An unmatched value leaves an empty table and a null imagePath.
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

        // Runs after the fill methods so they can still match the full value; "awsAmi" becomes
        // "Ami".
        title = title.Substring(3);
    }

    private void FillObjectWithInstance()
    {
        dataTable = awsController.GetAwsInstanceByAssetId(Convert.ToInt32(Request["assetid"]));
        imagePath = General.GetImagePath("aws_instance16.png");
        // Renaming keeps both spellings on the same title, so "awsinstanceinformation" ends up as
        // "Instance" after the prefix is stripped.
        if (Strings.LCase(title).Equals("awsinstanceinformation")) {
            title = "awsInstance";
        }
    }

    private void FillObjectWithAmi() {
        dataTable = awsController.GetAwsAmiByAwsAmiId(GetAwsInstance().AwsAmiId);
        // The column name must be present in the result, or Remove throws.
        dataTable.Columns.Remove("AWSAmiId");
        imagePath = General.GetImagePath("aws_ami16.png");
    }

    private void FillObjectWithHost()
    {
        dataTable = awsController.GetAwsHostByAwsHostId(GetAwsInstance().AwsHostId);
        dataTable.Columns.Remove("AWSHostId");
        imagePath = General.GetImagePath("host1_16.png");
    }

    private AwsInstance GetAwsInstance() {
        // Loads the instance by asset id with only two of the optional includes enabled; the AMI
        // and host methods each call this separately.
        return awsController.GetAwsInstanceAndExtrasByAwsAssetId(Convert.ToInt32(Request["assetid"]), true, false, false, false, false, false, false, false, true);
    }
}
