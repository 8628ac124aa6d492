/*
 * Renders the subnets of AwsContainer as an HTML fragment that begins with a tr. Each subnet gets
 * one row with fixed columns for ID, zone, free address count, CIDR block, two flags, state and
 * last change. A subnet with IPv6 CIDR blocks also gets a hidden row after it, holding a nested
 * table of those blocks, and its main row carries the collapsableRow class and a toggle image with
 * data-expanded set to 0. Nothing is written when there is no container or no subnet. When
 * License.HasAccessToFeatures() is false, the header is followed by the FeatureError page for
 * feature 19 instead of the rows.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;
using LS.Models.Info7;
using LS.Models.User;
using LS.Models.Enums;
using LS.Models.AWS;

public partial class Asset_Aws_Subnets // its other half (Subnets.aspx.cs) names the base class
{
    /// <summary>
    /// Feature number sent to FeatureError.aspx when access is refused.
    /// </summary>
    private const int AwsFeatureId = 19;

    /// <summary>
    /// Unlike the other section pages, this one leaves Title untouched; base initialization still
    /// runs before view state is turned off, the culture is set and request validation is enabled.
    /// </summary>
    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        this.EnableViewState = false;
        this.InitializeCulture();
        this.Request.ValidateInput();
    }

    protected override void Render(HtmlTextWriter writer)
    {
        // The null test comes first so that short-circuiting stops AwsSubnets being read on a
        // missing container; in either case the section renders nothing, not even a message.
        if (AwsContainer == null || AwsContainer.AwsSubnets.Count <= 0)
        {
            return;
        }

        writer.Write("\r\n     <tr>\r\n        <td valign=\"top\">\r\n            <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\r\n                <thead>\r\n                    <tr class=\"sml\">\r\n                        ");
        // Sums block counts over all subnets, so one subnet with blocks is enough to add a leading
        // toggle column to the header and to every row. For subnets with 0, 2 and 0 blocks the sum
        // is 2, and the first and third rows get an empty toggle cell.
        bool hasIpv6Blocks = AwsContainer.AwsSubnets.Sum(x => x.AwsSubnetIpv6CidrBlocks.Count) > 0;
        if (hasIpv6Blocks)
        {
            writer.Write("<td valign=\"middle\" class=\"tblcell\"></td>\r\n                        ");
        }
        writer.Write("\r\n                        <td valign=\"middle\" class=\"tblcell\"></td>\r\n                        <td valign=\"middle\" class=\"tblcell\">ID</td>\r\n                        <td valign=\"middle\" class=\"tblcell\">Availability Zone</td>\r\n                        <td valign=\"middle\" class=\"tblcell\">Available IP Address Count</td>\r\n                        <td valign=\"middle\" class=\"tblcell\">CIDR Block</td>\r\n                        <td valign=\"middle\" class=\"tblcell\">Default For AZ</td>\r\n                        <td valign=\"middle\" class=\"tblcell\">Map Public IP On Launch</td>\r\n                        <td valign=\"middle\" class=\"tblcell\">State</td>\r\n                        <td valign=\"middle\" class=\"tblcell\">Last Changed</td>\r\n                        <td valign=\"middle\" class=\"tblcell\" width=\"100%\">&nbsp;</td>\r\n                    </tr>\r\n                </thead>\r\n                ");

        // On licence denial only the headers show: the table is closed, the FeatureError output
        // sits in its own table, and a new table is opened so that the final closing tag still
        // matches.
        if (!License.HasAccessToFeatures())
        {
            writer.Write("\r\n            </table>\r\n            <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\r\n                <tr>\r\n                    <td>\r\n                        ");
            this.Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + AwsFeatureId.ToString());
            writer.Write("\r\n                    </td>\r\n                </tr>\r\n            </table>\r\n            <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\r\n                ");
        }
        else
        {
            // rowIndex starts at 0, so the first, third and other odd-positioned subnets get class
            // ne; the hidden detail rows do not advance it.
            int rowIndex = 0;
            foreach (AwsSubnet subnet in AwsContainer.AwsSubnets)
            {
                bool subnetHasBlocks = subnet.AwsSubnetIpv6CidrBlocks.Count > 0;

                // The class value has up to two parts: collapsableRow plus a space when the subnet
                // has blocks, then ne on even indexes. This gives "collapsableRow ne" for a first
                // subnet with blocks, or an empty class for a blockless subnet at an odd index.
                writer.Write("\r\n                <tr class=\"");
                if (subnetHasBlocks)
                {
                    writer.Write("collapsableRow ");
                }
                if (rowIndex % 2 == 0)
                {
                    writer.Write("ne");
                }
                writer.Write("\">\r\n                    \r\n                    ");

                if (hasIpv6Blocks)
                {
                    writer.Write("\r\n                    <td class=\"lef\">\r\n                        ");
                    // A subnet without blocks still gets this cell, left empty, so its columns
                    // stay aligned with the others.
                    if (subnetHasBlocks)
                    {
                        writer.Write("   \r\n                            <img src=\"");
                        writer.Write(LS.General.PathPrefix());
                        writer.Write("images/expand.gif\" alt=\"\" width=\"9\" height=\"9\" class=\"toggleBtn\" data-expanded=\"0\" />\r\n                        ");
                    }
                    writer.Write("\r\n                    </td> \r\n                    ");
                }

                writer.Write("\r\n                   \r\n                    <td class=\"lef\">\r\n                        <img src=\"");
                writer.Write(LS.General.PathPrefix());
                writer.Write("images/network.gif\" alt=\"\" width=\"16\" height=\"16\" /></td>\r\n                    <td class=\"lef\" style=\"white-space: nowrap\">");
                writer.Write(HttpUtility.HtmlEncode(subnet.SubnetId));
                writer.Write("</td>\r\n                    <td class=\"lef\" style=\"white-space: nowrap\">");
                writer.Write(HttpUtility.HtmlEncode(subnet.AvailabilityZone));
                writer.Write("</td>\r\n                    <td class=\"lef\" style=\"white-space: nowrap\">");
                writer.Write(HttpUtility.HtmlEncode(subnet.AvailableIpAddressCount));
                writer.Write("</td>\r\n                    <td class=\"lef\" style=\"white-space: nowrap\">");
                writer.Write(HttpUtility.HtmlEncode(subnet.CidrBlock));
                writer.Write("</td>\r\n                    <td class=\"lef\" style=\"white-space: nowrap\">");
                writer.Write(HttpUtility.HtmlEncode(subnet.DefaultForAz ? "yes" : "no"));
                writer.Write("</td>\r\n                    <td class=\"lef\" style=\"white-space: nowrap\">");
                writer.Write(HttpUtility.HtmlEncode(subnet.MapPublicIpOnLaunch ? "yes" : "no"));
                writer.Write("</td>\r\n                    <td class=\"lef\" style=\"white-space: nowrap\">");
                writer.Write(HttpUtility.HtmlEncode(subnet.State));
                writer.Write("</td>\r\n                    <td class=\"lef\" style=\"white-space: nowrap\">");
                // Shows the user's DateFormat followed by a 24-hour HH:mm:ss time.
                writer.Write(HttpUtility.HtmlEncode(subnet.LastChanged.ToString(LS.User.Current().DateFormat + " HH:mm:ss")));
                writer.Write("</td>\r\n                    <td class=\"lef\" style=\"white-space: nowrap\">&nbsp;</td>\r\n                </tr>\r\n                ");

                if (subnetHasBlocks)
                {
                    // The detail row starts hidden with display: none and sits directly after its
                    // subnet row.
                    writer.Write("\r\n                <tr style=\"display: none;\">\r\n                    ");
                    if (hasIpv6Blocks)
                    {
                        // Two empty cells skip the toggle and icon columns, so the nested table
                        // starts under the ID column.
                        writer.Write("<td></td>\r\n                    <td></td>\r\n                    ");
                    }
                    // A colspan of 100 lets the nested table stretch across all remaining columns,
                    // whatever their count.
                    writer.Write("\r\n                    <td colspan=\"100\" style=\"padding: 0\">\r\n                        <table width=\"100%\" style=\"border-spacing: 0\">\r\n                            <tr>\r\n                                <td width=\"50%\" valign=\"middle\" class=\"compmenu\" style=\"white-space: nowrap\" colspan=\"100\">\r\n                                    <img src=\"");
                    writer.Write(LS.General.PathPrefix());
                    writer.Write("images/awsipv6s.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" class=\"titleIcon\" />\r\n                                    <strong>IPv6 CIDR Blocks</strong>\r\n                                </td>\r\n                            </tr>\r\n                            <tr class=\"sml\">\r\n                                <td valign=\"middle\" class=\"tblcell\">&nbsp;</td>\r\n                                <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">IPv6 CIDR Block</td>\r\n                                <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">State</td>\r\n                                <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">Last Changed</td>\r\n                                <td valign=\"middle\" class=\"tblcell\" width=\"100%\">&nbsp;</td>\r\n                            </tr>\r\n                            ");

                    // blockIndex restarts at 0 for each subnet, so the shading in every nested
                    // table begins with ne on its first block.
                    int blockIndex = 0;
                    foreach (AwsSubnetIpv6CidrBlock block in subnet.AwsSubnetIpv6CidrBlocks)
                    {
                        writer.Write("\r\n                            <tr class=\"");
                        if (blockIndex % 2 == 0)
                        {
                            writer.Write("ne");
                        }
                        writer.Write("\">\r\n                                <td class=\"lef\">\r\n                                    <img src=\"");
                        writer.Write(LS.General.PathPrefix());
                        writer.Write("images/awsipv6.png\" alt=\"\" width=\"16\" height=\"16\" /></td>\r\n                                <td class=\"lef\" style=\"white-space: nowrap\">");
                        writer.Write(HttpUtility.HtmlEncode(block.Ipv6CidrBlock));
                        writer.Write("</td>\r\n                                <td class=\"lef\" style=\"white-space: nowrap\">");
                        writer.Write(HttpUtility.HtmlEncode(block.State));
                        writer.Write("</td>\r\n                                <td class=\"lef\" style=\"white-space: nowrap\">");
                        // Uses the same date and time pattern as the subnet row.
                        writer.Write(HttpUtility.HtmlEncode(block.LastChanged.ToString(LS.User.Current().DateFormat + " HH:mm:ss")));
                        writer.Write("</td>\r\n                                <td valign=\"middle\" class=\"lef\" width=\"100%\">&nbsp;</td>\r\n                            </tr>\r\n                            ");
                        blockIndex++;
                    }
                    writer.Write("\r\n                        </table>\r\n                    </td>\r\n                </tr>\r\n                ");
                }
                rowIndex++;
            }
        }
        // Closes the table opened either at the top or in the licence branch, then the outer cell
        // and row.
        writer.Write("\r\n            </table>\r\n        </td>\r\n    </tr>\r\n\r\n<br />\r\n");
    }
}
