/*
 * Renders the local database panel as a single-row HTML table holding an icon, the database name,
 * its size and the asset count, writing raw markup straight to the response in Render instead of
 * building server controls. The values come from the DatabaseName, DbSizeInfo and AssetCount
 * members. The size cell is either a graphical bar drawn by RenderSizeBar or a plain
 * used-megabytes figure, depending on whether a positive total size is known. Init disables view
 * state and calls Request.ValidateInput before handing over to the base page.
 */
using LS;
using System;
using System.Web;
using System.Web.UI;

public partial class configuration_LinkWithCloudSite_Database : LS.NoViewStatePage
{
    protected override void OnInit(EventArgs e)
    {
        EnableViewState = false;
        // Both settings are applied before base.OnInit so they are already in force when the base
        // page initialises.
        Request.ValidateInput();
        base.OnInit(e);
    }

    protected override void Render(HtmlTextWriter writer)
    {
        string pathPrefix = General.PathPrefix();

        writer.Write("<style type=\"text/css\"> #syncdatabase > tbody > tr > td { vertical-align: top; padding-top: 7px; } </style>");
        writer.Write("<table class=\"configtable\" id=\"syncdatabase\"><thead><tr><th></th><th>DB instance</th><th>DB size</th>");
        writer.Write("<th>Asset count&nbsp;<img class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"" + pathPrefix
            + "images/unknown16.png\" rel=\"1This is the number of all assets currently in your local database. If your data hasn't fully "
            + HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatformSyncedAndParticularNoun)
            + " yet, the asset count you see there could differ from your local asset count.\" width=\"14\" height=\"14\" align=\"absbottom\"></th>");
        writer.Write("</tr></thead><tbody><tr>");
        writer.Write("<td><img alt=\"\" src=\"" + pathPrefix + "images/database.png\" width=\"16\" height=\"16\" style=\"margin-top: -1px;\"/></td>");
        writer.Write("<td>" + HttpUtility.HtmlEncode(DatabaseName) + "</td>");
        writer.Write("<td><div style=\"display: inline-block;\">");

        // A Totalsize of zero or less skips the bar and prints only the used amount; for example,
        // Totalsize 0 with Used 512 writes "512MB".
        if (DbSizeInfo.Totalsize > 0)
            RenderSizeBar(writer, pathPrefix);
        else
            writer.Write(HttpUtility.HtmlEncode(DbSizeInfo.Used) + "MB  ");

        writer.Write("</div></td>");
        writer.Write("<td>" + HttpUtility.HtmlEncode(AssetCount) + "</td>");
        writer.Write("</tr></tbody></table>");
    }

    /// <summary>
    /// Draws a 140-pixel-wide bordered track holding an image of width Barsize, picked by the
    /// Barcolor name, followed by a free-of-total caption. It is only called when Totalsize is
    /// positive.
    /// </summary>
    private void RenderSizeBar(HtmlTextWriter writer, string pathPrefix)
    {
        writer.Write("<table border=\"0\" cellpadding=\"1\" cellspacing=\"0\" style=\"margin-left: 5px; margin-top: -5px; padding-left: 5px; margin-bottom: 5px;\">");
        writer.Write("<tr><td width=\"18\" align=\"center\"><img src=\"" + pathPrefix + "images/database_SQL.png\" width=\"16\" height=\"16\" alt=\"\"/></td>");
        writer.Write("<td colspan=\"5\"><table width=\"140\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\"><tbody><tr>");
        writer.Write("<td style=\"border-top: solid 1px #b2b2b2; border-bottom: solid 1px #8c8c8c; border-left: solid 1px #b2b2b2; border-right: solid 1px #b2b2b2; padding: 0px; height: 9px;\">");
        writer.Write("<img height=\"9\" width=\"" + HttpUtility.HtmlEncode(DbSizeInfo.Barsize) + "\" src=\"" + pathPrefix
            + "images/" + DbSizeInfo.Barcolor + ".png\" alt=\"\">");
        writer.Write("</td></tr></tbody></table></td></tr>");
        writer.Write("<tr><td align=\"center\">&nbsp;</td><td colspan=\"5\">");
        // The caption uses Free and Totalsize as given; with Free 300 and Totalsize 1000 it reads
        // "300 MB free of 1000 MB".
        writer.Write(HttpUtility.HtmlEncode(DbSizeInfo.Free) + " MB free of " + HttpUtility.HtmlEncode(DbSizeInfo.Totalsize) + " MB");
        writer.Write("</td></tr></table>");
    }
}
