/*
 * Declares a page that holds a list of AWS instance security groups and a permission flag; its
 * load handler does nothing.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using LS;
using LS.Data;
using LS.Helpers;
using LS.Models.AWS;

public partial class Asset_Aws_SecurityGroups : Page
{
   protected IList<AwsInstanceSecurityGroup> InstanceSecurityGroups;
   protected bool hasAwsSecurityGroupPermissions;

   protected void Page_Load(object sender,
                            EventArgs e)
   {
   }
}
