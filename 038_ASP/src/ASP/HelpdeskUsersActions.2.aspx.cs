/*
 * Renders the form for changing one role's name and permissions, writing raw HTML straight to the
 * output writer in a single top-to-bottom pass. Two parameterised queries keyed by the request's
 * id value load the role row and that role's permission rows. The role row fills the name field.
 * The permission rows decide, through repeated LINQ Any tests on their permissionID column, which
 * checkboxes render checked. Three flags computed on the way (holding Login, Config and
 * HD_Reports) are reused further down to render dependent child boxes as disabled, so each flag
 * must be assigned before the boxes that read it. Feature toggles decide whether two optional rows
 * are written at all.
 */
using System.Linq;
using System.Web;
using System.Data;
using Miletra.FeatureToggles;
using LS.Extensions;

namespace ASP
{
    public partial class configuration_helpdeskusers_helpdeskusersactions_aspx : configuration_HelpdeskUsers_HelpdeskUsersActions, IHttpHandler
    {
        /// <summary>
        /// Produces the whole fragment in write order, so the sequence of Write calls is exactly
        /// the sequence of the markup; moving a call moves the HTML and can unbalance the nested
        /// tables. The method reads Request and queries the database while it renders, so the
        /// markup reflects the role's stored permissions at the moment of the request. Each
        /// checkbox's checked and disabled attributes are decided here and nowhere else in this
        /// fragment.
        /// </summary>
        private void __Renderfrmchangepermission(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer)
        {
            // Literal text from the template is written verbatim, including CRLF pairs and
            // indentation, so the emitted page keeps the template's layout byte for byte.
            __w.Write("\r\n    ");
            // Looks up the role by the id taken from Request, whose indexer searches the query
            // string, form fields, cookies and server variables in turn and returns the first hit.
            // The value is bound as the @roleid parameter rather than spliced into the SQL text.
            // Rows[0] requires at least one matching row: if the id matches no role, indexing the
            // empty row collection throws IndexOutOfRangeException and rendering stops after only
            // the leading whitespace has been written.
            DataRow roleRow = LS.DB.ExecuteDataset("SELECT * FROM tsysroles WHERE roleid = @roleid", LS.DB.NewDBParameter("@roleid", Request["id"])).Rows[0];
            // Loads every permission row for the same id; the table is then tested once per
            // checkbox. An empty table is a valid result: every box renders unchecked and, because
            // Login then counts as absent, nearly all General boxes also render disabled.
            // Duplicate rows for one permission make no difference, because each test only asks
            // whether any row matches, never how many do.
            DataTable permissionTable = LS.DB.ExecuteDataset("SELECT * FROM tsysRolePermissions WHERE roleid = @roleid", LS.DB.NewDBParameter("@roleid", Request["id"]));
            // The role name goes into a value attribute inside double quotes, so the encoding
            // applied on the next write is what stops a quote or angle bracket in a stored name
            // from ending the attribute early. The input carries the class required, which the
            // surrounding page can use.
            __w.Write("\r\n        <table cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif;font-size:12px\">\r\n            <tr>\r\n                <td><label for=\"name\">Role name:</label></td>\r\n                <td><input type=\"text\" id=\"name\" name=\"name\" class=\"required\" value=\"");
            // HtmlEncode receives the column value as an object straight from the DataRow, so what
            // appears is that value's string form after HTML encoding.
            __w.Write(HttpUtility.HtmlEncode(roleRow["name"]));
            // Opens the two-column layout. The left cell holds the General permissions, built as a
            // nested table; the right cell, opened much further down with a left border, holds the
            // helpdesk permissions. Both cells are top-aligned so the two columns line up at their
            // headings regardless of how many rows each has.
            __w.Write("\"/></td>\r\n            </tr>\r\n        </table>\r\n        <table cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif;font-size:12px\">\r\n            <tr>\r\n                <td style=\"vertical-align: top;\">\r\n                    <table>\r\n                       <tr><td colspan=\"2\"><strong>General</strong></td></tr>\r\n                       <tr><td colspan=\"2\"><div style=\"height: 3px;\">&nbsp;</div></td></tr>\r\n                       <tr>\r\n                            ");
            // perm1Enabled records whether the role holds Login. It is assigned once here and
            // reused as the gate for most General checkboxes, which render disabled when it is
            // false. The cast unboxes the column value, so the stored type must match the enum's
            // underlying type; a DBNull value or a different numeric type throws
            // InvalidCastException. Example: rows {Login, Export} give true, while rows {Export}
            // alone give false, so Export then renders checked but disabled.
            bool perm1Enabled = permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.Login);
            // The id and name both use the permission's integer value, so a member whose value is
            // 5 becomes permission_5. That integer is the only link between a checkbox and its
            // permission, so renumbering a Permission member renames the posted form field for it.
            __w.Write("\r\n                            <td valign=\"top\"><input type=\"checkbox\" id=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.Login));
            __w.Write("\" name=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.Login));
            __w.Write("\" ");
            // Login's own checkbox has only a checked condition and is never rendered disabled: it
            // is the root that enables the rest, so a role without Login still shows this one box
            // as clickable.
            if ((perm1Enabled))
            {
                __w.Write("checked=\"checked\"");
            }
            // The label's for attribute repeats the checkbox id, so clicking the icon or text
            // toggles the box. Any mismatch between the two integer writes would leave the label
            // pointing at no control or at a different one.
            __w.Write("/></td>\r\n                            <td>\r\n                                <label for=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.Login));
            __w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            // The icon source is built from three writes: the application path prefix, the literal
            // images/ folder, then the file name for this permission. The icon file must therefore
            // sit in that images folder under the prefix the rest of the site uses.
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            // The icon file name and the visible text both come from lookups on the enum member,
            // not from the database, so changing an icon or a caption means changing those
            // lookups, and every place that renders this permission changes with them.
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.PermissionMethods.GetIcon(LS.Enums.Permission.Login)));
            __w.Write("\" alt=\"\"><strong>&nbsp;");
            // Login's description is wrapped in strong, the only General caption shown bold,
            // marking it as the parent of the nested table that opens next.
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.Permission.Login.GetDescription()));
            // The nested table under Login holds the permissions that depend on it, one table row
            // each. Every row follows the same shape: checkbox with id and name, checked if a
            // matching permission row exists, disabled if Login is absent, then a label with icon
            // and caption.
            __w.Write("</strong></label>\r\n                                <br class=\"clear\"/>\r\n                                <table>\r\n                                    <tr>\r\n                                        <td><input type=\"checkbox\" id=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ViewCredentials));
            __w.Write("\" name=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ViewCredentials));
            __w.Write("\" ");
            // Each box runs its own Any over the full permission table instead of a precomputed
            // set. With n permission rows, each test is a pass of up to n rows that stops at the
            // first match, and there is one such pass per checkbox on every render.
            if ((permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.ViewCredentials)))
            {
                __w.Write("checked=\"checked\"");
            }
            // The disabled attribute reflects Login only as it is stored at render time; the
            // server decides nothing else about it. Browsers leave disabled controls out of a form
            // submission, so a box rendered checked but disabled (role holds ViewCredentials but
            // not Login) contributes no field when the form is posted as rendered.
            if ((!perm1Enabled))
            {
                __w.Write("disabled");
            }
            __w.Write("/></td>\r\n                                        <td><label for=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ViewCredentials));
            __w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.PermissionMethods.GetIcon(LS.Enums.Permission.ViewCredentials)));
            __w.Write("\" alt=\"\">&nbsp;");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.Permission.ViewCredentials.GetDescription()));
            __w.Write("</label></td>\r\n                                    </tr>\r\n                                    <tr>\r\n                                        <td><input type=\"checkbox\" id=\"permission_");
            // EditAssets follows the Login-gated pattern. It is independent of ViewCredentials
            // above and DeleteAssets below: holding one of them neither checks nor enables
            // another, and all of them look only at Login for their disabled state.
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.EditAssets));
            __w.Write("\" name=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.EditAssets));
            __w.Write("\" ");
            // Example trace for this box: rows {Login, EditAssets} give checked and enabled; rows
            // {Login} give unchecked and enabled; rows {EditAssets} give checked and disabled; an
            // empty table gives unchecked and disabled.
            if ((permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.EditAssets)))
            {
                __w.Write("checked=\"checked\"");
            }
            if ((!perm1Enabled))
            {
                __w.Write("disabled");
            }
            __w.Write("/></td>\r\n                                        <td><label for=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.EditAssets));
            __w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.PermissionMethods.GetIcon(LS.Enums.Permission.EditAssets)));
            __w.Write("\" alt=\"\">&nbsp;");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.Permission.EditAssets.GetDescription()));
            __w.Write("</label></td>\r\n                                    </tr>\r\n                                    <tr>\r\n                                        <td><input type=\"checkbox\" id=\"permission_");
            // DeleteAssets is a separate member with its own row in the permission table. Granting
            // edit rights does not imply delete rights here, because each checked test matches a
            // single exact member.
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.DeleteAssets));
            __w.Write("\" name=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.DeleteAssets));
            __w.Write("\" ");
            if ((permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.DeleteAssets)))
            {
                __w.Write("checked=\"checked\"");
            }
            // Same Login gate as its siblings. The test reuses the stored perm1Enabled flag rather
            // than scanning again, so the gate costs nothing extra per box.
            if ((!perm1Enabled))
            {
                __w.Write("disabled");
            }
            __w.Write("/></td>\r\n                                        <td><label for=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.DeleteAssets));
            __w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.PermissionMethods.GetIcon(LS.Enums.Permission.DeleteAssets)));
            __w.Write("\" alt=\"\">&nbsp;");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.Permission.DeleteAssets.GetDescription()));
            __w.Write("</label></td>\r\n                                    </tr>\r\n                                    <tr>\r\n                                        <td><input type=\"checkbox\" id=\"permission_");
            // Export row. To add another Login-dependent permission, a whole block like this one
            // must be copied with every enum reference changed together: the id, the name, the
            // checked test, the label target, the icon and the description. Leaving one reference
            // on the old member breaks the label link or shows the wrong checked state.
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.Export));
            __w.Write("\" name=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.Export));
            __w.Write("\" ");
            // Example: rows {Login} only give Export unchecked but enabled, so the user can tick
            // it on this render.
            if ((permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.Export)))
            {
                __w.Write("checked=\"checked\"");
            }
            if ((!perm1Enabled))
            {
                __w.Write("disabled");
            }
            __w.Write("/></td>\r\n                                        <td><label for=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.Export));
            __w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.PermissionMethods.GetIcon(LS.Enums.Permission.Export)));
            __w.Write("\" alt=\"\">&nbsp;");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.Permission.Export.GetDescription()));
            __w.Write("</label></td>\r\n                                    </tr>\r\n                                    <tr>\r\n                                        <td><input type=\"checkbox\" id=\"permission_");
            // ManageGroups follows the same Login-gated shape; its checked state comes only from
            // an exact ManageGroups row.
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ManageGroups));
            __w.Write("\" name=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ManageGroups));
            __w.Write("\" ");
            if ((permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.ManageGroups)))
            {
                __w.Write("checked=\"checked\"");
            }
            // Where the role lacks Login, this box and every other Login-gated box render disabled
            // together, because all of them read the single flag assigned before the Login
            // checkbox.
            if ((!perm1Enabled))
            {
                __w.Write("disabled");
            }
            __w.Write("/></td>\r\n                                        <td><label for=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ManageGroups));
            __w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.PermissionMethods.GetIcon(LS.Enums.Permission.ManageGroups)));
            __w.Write("\" alt=\"\">&nbsp;");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.Permission.ManageGroups.GetDescription()));
            __w.Write("</label></td>\r\n                                    </tr>\r\n                                    <tr>\r\n                                        <td><input type=\"checkbox\" id=\"permission_");
            // ManageMaintenance, again gated by Login and checked from its own row only.
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ManageMaintenance));
            __w.Write("\" name=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ManageMaintenance));
            __w.Write("\" ");
            if ((permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.ManageMaintenance)))
            {
                __w.Write("checked=\"checked\"");
            }
            if ((!perm1Enabled))
            {
                __w.Write("disabled");
            }
            __w.Write("/></td>\r\n                                        <td><label for=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ManageMaintenance));
            __w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.PermissionMethods.GetIcon(LS.Enums.Permission.ManageMaintenance)));
            __w.Write("\" alt=\"\">&nbsp;");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.Permission.ManageMaintenance.GetDescription()));
            __w.Write("</label></td>\r\n                                    </tr>\r\n                                    <tr>\r\n                                        <td><input type=\"checkbox\" id=\"permission_");
            // ApproveChanges row; it has no link to any other approval-related box, so its checked
            // state depends on nothing but its own permission row.
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ApproveChanges));
            __w.Write("\" name=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ApproveChanges));
            __w.Write("\" ");
            if ((permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.ApproveChanges)))
            {
                __w.Write("checked=\"checked\"");
            }
            // Gate on Login, identical to its siblings.
            if ((!perm1Enabled))
            {
                __w.Write("disabled");
            }
            __w.Write("/></td>\r\n                                        <td><label for=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ApproveChanges));
            __w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.PermissionMethods.GetIcon(LS.Enums.Permission.ApproveChanges)));
            __w.Write("\" alt=\"\">&nbsp;");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.Permission.ApproveChanges.GetDescription()));
            __w.Write("</label></td>\r\n                                    </tr>\r\n                                    <tr>\r\n                                        <td><input type=\"checkbox\" id=\"permission_");
            // ManagePackages row, same pattern.
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ManagePackages));
            __w.Write("\" name=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ManagePackages));
            __w.Write("\" ");
            if ((permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.ManagePackages)))
            {
                __w.Write("checked=\"checked\"");
            }
            if ((!perm1Enabled))
            {
                __w.Write("disabled");
            }
            __w.Write("/></td>\r\n                                        <td><label for=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ManagePackages));
            __w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.PermissionMethods.GetIcon(LS.Enums.Permission.ManagePackages)));
            __w.Write("\" alt=\"\">&nbsp;");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.Permission.ManagePackages.GetDescription()));
            __w.Write("</label></td>\r\n                                    </tr>\r\n                                    <tr>\r\n                                        <td><input type=\"checkbox\" id=\"permission_");
            // ManageBaselines row, same pattern; the icon and caption come from the member
            // lookups, like every other row.
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ManageBaselines));
            __w.Write("\" name=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ManageBaselines));
            __w.Write("\" ");
            if ((permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.ManageBaselines)))
            {
                __w.Write("checked=\"checked\"");
            }
            if ((!perm1Enabled))
            {
                __w.Write("disabled");
            }
            __w.Write("/></td>\r\n                                        <td><label for=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ManageBaselines));
            __w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.PermissionMethods.GetIcon(LS.Enums.Permission.ManageBaselines)));
            __w.Write("\" alt=\"\">&nbsp;");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.Permission.ManageBaselines.GetDescription()));
            __w.Write("</label></td>\r\n                                    </tr>\r\n                                    <tr>\r\n                                        <td><input type=\"checkbox\" id=\"permission_");
            // ScantimeSettings row. The member name is used exactly as written in the enum, so
            // searching for it finds every place this fragment refers to it.
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ScantimeSettings));
            __w.Write("\" name=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ScantimeSettings));
            __w.Write("\" ");
            if ((permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.ScantimeSettings)))
            {
                __w.Write("checked=\"checked\"");
            }
            if ((!perm1Enabled))
            {
                __w.Write("disabled");
            }
            __w.Write("/></td>\r\n                                        <td><label for=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ScantimeSettings));
            __w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.PermissionMethods.GetIcon(LS.Enums.Permission.ScantimeSettings)));
            __w.Write("\" alt=\"\">&nbsp;");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.Permission.ScantimeSettings.GetDescription()));
            // ConfigLocal_EditLicense is top-aligned because its cell also holds a nested child
            // table. It is itself gated by Login, and it in turn acts as the gate for
            // ConfigLocal_ViewLicense below.
            __w.Write("</label></td>\r\n                                    </tr>\r\n                                    <tr>\r\n                                        <td valign=\"top\"><input type=\"checkbox\" id=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ConfigLocal_EditLicense));
            __w.Write("\" name=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ConfigLocal_EditLicense));
            __w.Write("\" ");
            if ((permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.ConfigLocal_EditLicense)))
            {
                __w.Write("checked=\"checked\"");
            }
            if ((!perm1Enabled))
            {
                __w.Write("disabled");
            }
            __w.Write("/></td>\r\n                                        <td><label for=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ConfigLocal_EditLicense));
            __w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.PermissionMethods.GetIcon(LS.Enums.Permission.ConfigLocal_EditLicense)));
            __w.Write("\" alt=\"\">&nbsp;");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.Permission.ConfigLocal_EditLicense.GetDescription()));
            // The child table for license viewing sits inside the same cell as the edit-license
            // label, so in the layout it appears indented beneath its parent.
            __w.Write("</label>\r\n                                            <br class=\"clear\"/>\r\n                                            <table>\r\n                                                <tr>\r\n                                                    <td><input type=\"checkbox\" id=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ConfigLocal_ViewLicense));
            __w.Write("\" name=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ConfigLocal_ViewLicense));
            __w.Write("\" ");
            // ViewLicense is checked only by its own row; holding EditLicense does not tick it
            // automatically.
            if ((permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.ConfigLocal_ViewLicense)))
            {
                __w.Write("checked=\"checked\"");
            }
            // The child's disabled state depends on holding EditLicense, tested with a fresh Any,
            // and not on Login. Example: rows {Login, ConfigLocal_EditLicense} give ViewLicense
            // enabled; rows {Login} give it disabled; rows {ConfigLocal_EditLicense} without Login
            // give the parent disabled while the child renders enabled, since its own test never
            // looks at Login.
            if ((!permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.ConfigLocal_EditLicense)))
            {
                __w.Write("disabled");
            }
            __w.Write(" /></td>\r\n                                                    <td><label for=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ConfigLocal_ViewLicense));
            __w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.PermissionMethods.GetIcon(LS.Enums.Permission.ConfigLocal_ViewLicense)));
            __w.Write("\" alt=\"\">&nbsp;");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.Permission.ConfigLocal_ViewLicense.GetDescription()));
            __w.Write("</label></td>\r\n                                                </tr>\r\n                                            </table>\r\n                                        </td>\r\n                                    </tr>\r\n                                    <tr>\r\n                                        <td valign=\"top\"><input type=\"checkbox\" id=\"permission_");
            // ConfigLocal_Signing_ManageSigning is Login-gated and is the parent of
            // ConfigLocal_Signing in the nested table that follows.
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ConfigLocal_Signing_ManageSigning));
            __w.Write("\" name=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ConfigLocal_Signing_ManageSigning));
            __w.Write("\" ");
            if ((permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.ConfigLocal_Signing_ManageSigning)))
            {
                __w.Write("checked=\"checked\"");
            }
            if ((!perm1Enabled))
            {
                __w.Write("disabled");
            }
            __w.Write("/></td>\r\n                                        <td><label for=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ConfigLocal_Signing_ManageSigning));
            __w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.PermissionMethods.GetIcon(LS.Enums.Permission.ConfigLocal_Signing_ManageSigning)));
            __w.Write("\" alt=\"\">&nbsp;");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.Permission.ConfigLocal_Signing_ManageSigning.GetDescription()));
            // Child table for local signing, nested under its parent's label in the same cell, so
            // it lays out indented beneath ManageSigning.
            __w.Write("</label>\r\n                                            <br class=\"clear\"/>\r\n                                            <table>\r\n                                                <tr>\r\n                                                    <td><input type=\"checkbox\" id=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ConfigLocal_Signing));
            __w.Write("\" name=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ConfigLocal_Signing));
            __w.Write("\" ");
            // Local signing is checked from its own row alone; holding the parent permission does
            // not imply it.
            if ((permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.ConfigLocal_Signing)))
            {
                __w.Write("checked=\"checked\"");
            }
            // This child is enabled only when the role holds ConfigLocal_Signing_ManageSigning.
            // Example: rows {Login, ConfigLocal_Signing_ManageSigning, ConfigLocal_Signing} give
            // both boxes checked and enabled; removing the parent row leaves ConfigLocal_Signing
            // checked but disabled.
            if ((!permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.ConfigLocal_Signing_ManageSigning)))
            {
                __w.Write("disabled");
            }
            __w.Write(" /></td>\r\n                                                    <td><label for=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ConfigLocal_Signing));
            __w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.PermissionMethods.GetIcon(LS.Enums.Permission.ConfigLocal_Signing)));
            __w.Write("\" alt=\"\">&nbsp;");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.Permission.ConfigLocal_Signing.GetDescription()));
            __w.Write("</label></td>\r\n                                                </tr>\r\n                                            </table>\r\n                                        </td>\r\n                                    </tr>\r\n                                    <tr>\r\n                                        <td valign=\"top\"><input type=\"checkbox\" id=\"permission_");
            // ConfigGlobal_Signing sits at the same level as the local-signing parent, not inside
            // it, and looks only at Login, so it has no tie to the local signing permissions.
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ConfigGlobal_Signing));
            __w.Write("\" name=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ConfigGlobal_Signing));
            __w.Write("\" ");
            if ((permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.ConfigGlobal_Signing)))
            {
                __w.Write("checked=\"checked\"");
            }
            if ((!perm1Enabled))
            {
                __w.Write("disabled");
            }
            __w.Write("/></td>\r\n                                        <td><label for=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ConfigGlobal_Signing));
            __w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.PermissionMethods.GetIcon(LS.Enums.Permission.ConfigGlobal_Signing)));
            __w.Write("\" alt=\"\">&nbsp;");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.Permission.ConfigGlobal_Signing.GetDescription()));
            __w.Write("</label></td>\r\n                                    </tr>\r\n                                    <tr>\r\n                                        <td><input type=\"checkbox\" id=\"permission_");
            // ConfigGlobal_EditCredentials is a member separate from ViewCredentials further up;
            // each has its own row and its own checked test, and both are gated only by Login.
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ConfigGlobal_EditCredentials));
            __w.Write("\" name=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ConfigGlobal_EditCredentials));
            __w.Write("\" ");
            if ((permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.ConfigGlobal_EditCredentials)))
            {
                __w.Write("checked=\"checked\"");
            }
            if ((!perm1Enabled))
            {
                __w.Write("disabled");
            }
            __w.Write("/></td>\r\n                                        <td><label for=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ConfigGlobal_EditCredentials));
            __w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.PermissionMethods.GetIcon(LS.Enums.Permission.ConfigGlobal_EditCredentials)));
            __w.Write("\" alt=\"\">&nbsp;");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.Permission.ConfigGlobal_EditCredentials.GetDescription()));
            __w.Write("</label></td>\r\n                                    </tr>\r\n                                    <tr>\r\n                                        <td><input type=\"checkbox\" id=\"permission_");
            // ManageReports row, Login-gated. It is unrelated to HD_Reports in the helpdesk
            // column, which has its own gate and its own child list.
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ManageReports));
            __w.Write("\" name=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ManageReports));
            __w.Write("\" ");
            if ((permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.ManageReports)))
            {
                __w.Write("checked=\"checked\"");
            }
            if ((!perm1Enabled))
            {
                __w.Write("disabled");
            }
            __w.Write("/></td>\r\n                                        <td><label for=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ManageReports));
            __w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.PermissionMethods.GetIcon(LS.Enums.Permission.ManageReports)));
            __w.Write("\" alt=\"\">&nbsp;");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.Permission.ManageReports.GetDescription()));
            __w.Write("</label></td>\r\n                                    </tr>\r\n                                    <tr>\r\n                                        <td><input type=\"checkbox\" id=\"permission_");
            // ManageDashboards row, Login-gated. It is separate from the optional risk-insights
            // dashboard row near the end of this column.
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ManageDashboards));
            __w.Write("\" name=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ManageDashboards));
            __w.Write("\" ");
            if ((permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.ManageDashboards)))
            {
                __w.Write("checked=\"checked\"");
            }
            if ((!perm1Enabled))
            {
                __w.Write("disabled");
            }
            __w.Write("/></td>\r\n                                        <td><label for=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ManageDashboards));
            __w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.PermissionMethods.GetIcon(LS.Enums.Permission.ManageDashboards)));
            __w.Write("\" alt=\"\">&nbsp;");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.Permission.ManageDashboards.GetDescription()));
            __w.Write("</label></td>\r\n                                    </tr>\r\n                                    <tr>\r\n                                        ");
            // showPermission records whether the role holds Config. It is assigned just before the
            // Config checkbox and serves twice: as that box's checked state and as the enabling
            // condition for the product-events child nested under it.
            bool showPermission = permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.Config);
            __w.Write("\r\n                                        <td valign=\"top\"><input type=\"checkbox\" id=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.Config));
            __w.Write("\" name=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.Config));
            __w.Write("\" ");
            // Config reuses the stored flag for its checked state instead of scanning the table
            // again.
            if ((showPermission))
            {
                __w.Write("checked=\"checked\"");
            }
            // Config itself is gated by Login like its siblings, so it renders disabled when Login
            // is absent even if the role holds Config.
            if ((!perm1Enabled))
            {
                __w.Write("disabled");
            }
            __w.Write("/></td>\r\n                                        <td>\r\n                                            <label for=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.Config));
            __w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.PermissionMethods.GetIcon(LS.Enums.Permission.Config)));
            __w.Write("\" alt=\"\">&nbsp;");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.Permission.Config.GetDescription()));
            // The child table under Config sits inside Config's cell, so in the layout the
            // product-events box appears indented beneath it.
            __w.Write("</label>\r\n                                            <br class=\"clear\"/>\r\n                                            <table>\r\n                                                <tr>\r\n                                                    <td><input type=\"checkbox\" id=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ConfigLocal_System_ProductEvents));
            __w.Write("\" name=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ConfigLocal_System_ProductEvents));
            __w.Write("\" ");
            if ((permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.ConfigLocal_System_ProductEvents)))
            {
                __w.Write("checked=\"checked\"");
            }
            // ProductEvents depends on Config alone. Example: rows {Config,
            // ConfigLocal_System_ProductEvents} without Login give Config checked but disabled
            // while ProductEvents renders checked and enabled; rows {Login} give ProductEvents
            // unchecked and disabled.
            if ((!showPermission))
            {
                __w.Write("disabled");
            }
            __w.Write("/></td>\r\n                                                    <td><label for=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ConfigLocal_System_ProductEvents));
            __w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.PermissionMethods.GetIcon(LS.Enums.Permission.ConfigLocal_System_ProductEvents)));
            __w.Write("\" alt=\"\">&nbsp;");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.Permission.ConfigLocal_System_ProductEvents.GetDescription()));
            // The literal closing this row contains a tab and a space before the line break; they
            // are emitted as written and have no effect on the rendered page.
            __w.Write("</label></td>\t \r\n                                                </tr>\r\n                                            </table>\r\n                                        </td>\r\n                                    </tr>\r\n                                    <tr>\r\n                                        <td><input type=\"checkbox\" id=\"permission_");
            // ConfigLocal_ViewAuditLog returns to the Login gate and is not nested under Config,
            // so holding Config does not affect it.
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ConfigLocal_ViewAuditLog));
            __w.Write("\" name=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ConfigLocal_ViewAuditLog));
            __w.Write("\" ");
            if ((permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.ConfigLocal_ViewAuditLog)))
            {
                __w.Write("checked=\"checked\"");
            }
            if ((!perm1Enabled))
            {
                __w.Write("disabled");
            }
            __w.Write("/></td>\r\n                                        <td><label for=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ConfigLocal_ViewAuditLog));
            __w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.PermissionMethods.GetIcon(LS.Enums.Permission.ConfigLocal_ViewAuditLog)));
            __w.Write("\" alt=\"\">&nbsp;");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.Permission.ConfigLocal_ViewAuditLog.GetDescription()));
            __w.Write("</label></td>\r\n                                    </tr>\r\n                                    <tr>\r\n                                        <td><input type=\"checkbox\" id=\"permission_");
            // ConfigLocal_Integrations row, Login-gated and checked only from its own row.
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ConfigLocal_Integrations));
            __w.Write("\" name=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ConfigLocal_Integrations));
            __w.Write("\" ");
            if ((permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.ConfigLocal_Integrations)))
            {
                __w.Write("checked=\"checked\"");
            }
            if ((!perm1Enabled))
            {
                __w.Write("disabled");
            }
            __w.Write("/></td>\r\n                                        <td><label for=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ConfigLocal_Integrations));
            __w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.PermissionMethods.GetIcon(LS.Enums.Permission.ConfigLocal_Integrations)));
            __w.Write("\" alt=\"\">&nbsp;");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.Permission.ConfigLocal_Integrations.GetDescription()));
            __w.Write("</label></td>\r\n                                    </tr>\r\n                                    <tr>\r\n                                        <td><input type=\"checkbox\" id=\"permission_");
            // ManageCloudCredentials row, Login-gated. It is a separate member from both
            // credential boxes above.
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ManageCloudCredentials));
            __w.Write("\" name=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ManageCloudCredentials));
            __w.Write("\" ");
            if ((permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.ManageCloudCredentials)))
            {
                __w.Write("checked=\"checked\"");
            }
            if ((!perm1Enabled))
            {
                __w.Write("disabled");
            }
            __w.Write("/></td>\r\n                                        <td><label for=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ManageCloudCredentials));
            __w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.PermissionMethods.GetIcon(LS.Enums.Permission.ManageCloudCredentials)));
            __w.Write("\" alt=\"\">&nbsp;");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.Permission.ManageCloudCredentials.GetDescription()));
            __w.Write("</label></td>\r\n                                    </tr>\r\n                                    <tr>\r\n                                        <td><input type=\"checkbox\" id=\"permission_");
            // ConfigLocal_EditScanning row, the last permission row of the General column that is
            // always written; the two rows after it depend on feature toggles.
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ConfigLocal_EditScanning));
            __w.Write("\" name=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ConfigLocal_EditScanning));
            __w.Write("\" ");
            if ((permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.ConfigLocal_EditScanning)))
            {
                __w.Write("checked=\"checked\"");
            }
            if ((!perm1Enabled))
            {
                __w.Write("disabled");
            }
            __w.Write("/></td>\r\n                                        <td><label for=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ConfigLocal_EditScanning));
            __w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.PermissionMethods.GetIcon(LS.Enums.Permission.ConfigLocal_EditScanning)));
            __w.Write("\" alt=\"\">&nbsp;");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.Permission.ConfigLocal_EditScanning.GetDescription()));
            __w.Write("</label></td>\r\n                                    </tr>\r\n                                    ");
            // The LAPS row is written only when both toggles are on; with either off, no checkbox
            // for ConfigLocal_ViewLaps appears, so the posted form carries no field for it, while
            // any stored row for it is left untouched by this render. The toggles are read on
            // every render, so switching one takes effect on the next page load.
            if ((FeatureTogglesProvider.IsLapsEnabled && FeatureTogglesProvider.IsViewLapsEnabled))
            {
                __w.Write("\r\n                                        <tr>\r\n                                            <td><input type=\"checkbox\" id=\"permission_");
                __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ConfigLocal_ViewLaps));
                __w.Write("\" name=\"permission_");
                __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ConfigLocal_ViewLaps));
                __w.Write("\" ");
                // Inside the toggle, the row follows the Login-gated pattern: checked from its own
                // permission row, disabled if Login is absent.
                if ((permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.ConfigLocal_ViewLaps)))
                {
                    __w.Write("checked=\"checked\"");
                }
                if ((!perm1Enabled))
                {
                    __w.Write("disabled");
                }
                __w.Write("/></td>\r\n                                            <td><label for=\"permission_");
                __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.ConfigLocal_ViewLaps));
                // This label alone carries a title attribute, giving the expanded name of the
                // acronym as hover text; every other label relies on its caption only.
                __w.Write("\" title=\"Local Administrator Password Solution\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/");
                __w.Write(HttpUtility.HtmlEncode(LS.Enums.PermissionMethods.GetIcon(LS.Enums.Permission.ConfigLocal_ViewLaps)));
                __w.Write("\" alt=\"\">&nbsp;");
                __w.Write(HttpUtility.HtmlEncode(LS.Enums.Permission.ConfigLocal_ViewLaps.GetDescription()));
                __w.Write("</label></td>\r\n                                        </tr>\r\n                                    ");
            }
            // The risk-insights row depends on a single toggle, unlike the LAPS row, which needs
            // two. With the toggle off the row is omitted entirely and the table still closes
            // normally, because the closing markup comes after both conditional blocks.
            if ((FeatureTogglesProvider.IsRiskInsightsDashboardEnabled))
            {
                __w.Write("\r\n                                        <tr>\r\n                                            <td><input type=\"checkbox\" id=\"permission_");
                __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.RiskInsightsDashboard));
                __w.Write("\" name=\"permission_");
                __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.RiskInsightsDashboard));
                __w.Write("\" ");
                // Checked from the role's RiskInsightsDashboard row; holding ManageDashboards does
                // not imply it.
                if ((permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.RiskInsightsDashboard)))
                {
                    __w.Write("checked=\"checked\"");
                }
                // Login gate, same as the other toggled row.
                if ((!perm1Enabled))
                {
                    __w.Write("disabled");
                }
                __w.Write("/></td>\r\n                                            <td><label for=\"permission_");
                __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.RiskInsightsDashboard));
                __w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/");
                __w.Write(HttpUtility.HtmlEncode(LS.Enums.PermissionMethods.GetIcon(LS.Enums.Permission.RiskInsightsDashboard)));
                __w.Write("\" alt=\"\">&nbsp;");
                __w.Write(HttpUtility.HtmlEncode(LS.Enums.Permission.RiskInsightsDashboard.GetDescription()));
                __w.Write("</label></td>\r\n                                        </tr>\r\n                                    ");
            }
            // Closes the Login table and the left column, then opens the right column for helpdesk
            // permissions under a heading marked for agents only. From here on, no checkbox
            // consults Login.
            __w.Write("\r\n                                </table>\r\n                            </td>\r\n                        </tr>\r\n\r\n                       <tr><td colspan=\"2\"></td></tr>\r\n                </table>\r\n            </td>\r\n            <td style=\"vertical-align: top; border-left: solid 1px #ddd;\">\r\n                <table>\r\n                    <tr><td colspan=\"2\"><strong>Helpdesk permissions <span style=\"color: tomato\">(Agents Only)</span></strong></td></tr>\r\n                    <tr><td colspan=\"2\"></td></tr>\r\n                    <tr>\r\n                    <td colspan=\"2\">\r\n                        <table>\r\n                            <tr>\r\n                                <td><input type=\"checkbox\" id=\"permission_");
            // HD_Signing and every later top-level helpdesk box carry a checked condition but no
            // disabled condition. Example: rows {HD_Signing} with no Login give this box checked
            // and enabled, unlike the General column.
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Signing));
            __w.Write("\" name=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Signing));
            __w.Write("\" ");
            if ((permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.HD_Signing)))
            {
                __w.Write("checked=\"checked\"");
            }
            __w.Write("/></td>\r\n                                <td><label for=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Signing));
            __w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.PermissionMethods.GetIcon(LS.Enums.Permission.HD_Signing)));
            __w.Write("\" alt=\"\">&nbsp;");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.Permission.HD_Signing.GetDescription()));
            __w.Write("</label></td>\r\n                            </tr>\r\n                            <tr>\r\n                                <td><input type=\"checkbox\" id=\"permission_");
            // HD_ViewTickets and HD_EditTickets are independent members: holding edit rights
            // neither checks nor enables the view box, or the reverse.
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_ViewTickets));
            __w.Write("\" name=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_ViewTickets));
            __w.Write("\" ");
            if ((permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.HD_ViewTickets)))
            {
                __w.Write("checked=\"checked\"");
            }
            __w.Write("/></td>\r\n                                <td><label for=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_ViewTickets));
            __w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.PermissionMethods.GetIcon(LS.Enums.Permission.HD_ViewTickets)));
            __w.Write("\" alt=\"\">&nbsp;");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.Permission.HD_ViewTickets.GetDescription()));
            __w.Write("</label></td>\r\n                            </tr>\r\n                            <tr>\r\n                                <td><input type=\"checkbox\" id=\"permission_");
            // Edit-tickets box, checked from its own row only; like all top-level helpdesk boxes
            // it is never rendered disabled.
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_EditTickets));
            __w.Write("\" name=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_EditTickets));
            __w.Write("\" ");
            if ((permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.HD_EditTickets)))
            {
                __w.Write("checked=\"checked\"");
            }
            __w.Write("/></td>\r\n                                <td><label for=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_EditTickets));
            __w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.PermissionMethods.GetIcon(LS.Enums.Permission.HD_EditTickets)));
            __w.Write("\" alt=\"\">&nbsp;");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.Permission.HD_EditTickets.GetDescription()));
            __w.Write("</label></td>\r\n                            </tr>\r\n                            <tr>\r\n                                <td><input type=\"checkbox\" id=\"permission_");
            // HD_Notes row, same ungated pattern.
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Notes));
            __w.Write("\" name=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Notes));
            __w.Write("\" ");
            if ((permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.HD_Notes)))
            {
                __w.Write("checked=\"checked\"");
            }
            __w.Write("/></td>\r\n                                <td><label for=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Notes));
            __w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.PermissionMethods.GetIcon(LS.Enums.Permission.HD_Notes)));
            __w.Write("\" alt=\"\">&nbsp;");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.Permission.HD_Notes.GetDescription()));
            __w.Write("</label></td>\r\n                            </tr>\r\n                            <tr>\r\n                                <td><input type=\"checkbox\" id=\"permission_");
            // HD_Assets is separate from EditAssets and DeleteAssets in the General column; each
            // is stored and tested as its own member.
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Assets));
            __w.Write("\" name=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Assets));
            __w.Write("\" ");
            if ((permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.HD_Assets)))
            {
                __w.Write("checked=\"checked\"");
            }
            __w.Write("/></td>\r\n                                <td><label for=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Assets));
            __w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.PermissionMethods.GetIcon(LS.Enums.Permission.HD_Assets)));
            __w.Write("\" alt=\"\">&nbsp;");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.Permission.HD_Assets.GetDescription()));
            __w.Write("</label></td>\r\n                            </tr>\r\n                            <tr>\r\n                                <td><input type=\"checkbox\" id=\"permission_");
            // HD_AssetSearch row, independent of HD_Assets above it.
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_AssetSearch));
            __w.Write("\" name=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_AssetSearch));
            __w.Write("\" ");
            if ((permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.HD_AssetSearch)))
            {
                __w.Write("checked=\"checked\"");
            }
            __w.Write("/></td>\r\n                                <td><label for=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_AssetSearch));
            __w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.PermissionMethods.GetIcon(LS.Enums.Permission.HD_AssetSearch)));
            __w.Write("\" alt=\"\">&nbsp;");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.Permission.HD_AssetSearch.GetDescription()));
            __w.Write("</label></td>\r\n                            </tr>\r\n                            <tr>\r\n                                <td><input type=\"checkbox\" id=\"permission_");
            // HD_Portal_Messages row, ungated.
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Portal_Messages));
            __w.Write("\" name=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Portal_Messages));
            __w.Write("\" ");
            if ((permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.HD_Portal_Messages)))
            {
                __w.Write("checked=\"checked\"");
            }
            __w.Write("/></td>\r\n                                <td><label for=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Portal_Messages));
            __w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.PermissionMethods.GetIcon(LS.Enums.Permission.HD_Portal_Messages)));
            __w.Write("\" alt=\"\">&nbsp;");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.Permission.HD_Portal_Messages.GetDescription()));
            __w.Write("</label></td>\r\n                            </tr>\r\n                            <tr>\r\n                                <td><input type=\"checkbox\" id=\"permission_");
            // HD_KnowledgeBase row, ungated.
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_KnowledgeBase));
            __w.Write("\" name=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_KnowledgeBase));
            __w.Write("\" ");
            if ((permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.HD_KnowledgeBase)))
            {
                __w.Write("checked=\"checked\"");
            }
            __w.Write("/></td>\r\n                                <td><label for=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_KnowledgeBase));
            __w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.PermissionMethods.GetIcon(LS.Enums.Permission.HD_KnowledgeBase)));
            __w.Write("\" alt=\"\">&nbsp;");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.Permission.HD_KnowledgeBase.GetDescription()));
            __w.Write("</label></td>\r\n                            </tr>\r\n                            <tr>\r\n                                <td><input type=\"checkbox\" id=\"permission_");
            // HD_Calendar row, the last ungated helpdesk box before the reports group.
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Calendar));
            __w.Write("\" name=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Calendar));
            __w.Write("\" ");
            if ((permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.HD_Calendar)))
            {
                __w.Write("checked=\"checked\"");
            }
            __w.Write("/></td>\r\n                                <td><label for=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Calendar));
            __w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.PermissionMethods.GetIcon(LS.Enums.Permission.HD_Calendar)));
            __w.Write("\" alt=\"\">&nbsp;");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.Permission.HD_Calendar.GetDescription()));
            // The reports row is top-aligned because its cell holds a long nested list of report
            // boxes.
            __w.Write("</label></td>\r\n                            </tr>\r\n                            <tr valign=\"top\">\r\n                                ");
            // showHDPermissions records whether the role holds HD_Reports. It is set just before
            // the reports checkbox and gates every report child beneath it. The global prefix
            // names the same enum used everywhere else.
            bool showHDPermissions = permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == global::LS.Enums.Permission.HD_Reports);
            __w.Write("\r\n                                <td><input type=\"checkbox\" id=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Reports));
            __w.Write("\" name=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Reports));
            __w.Write("\" ");
            // The reports parent reuses the flag for its checked state, and like other top-level
            // helpdesk boxes it has no disabled condition, so it is always clickable.
            if ((showHDPermissions))
            {
                __w.Write("checked=\"checked\"");
            }
            __w.Write("/></td>\r\n                                <td><label for=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Reports));
            __w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.PermissionMethods.GetIcon(LS.Enums.Permission.HD_Reports)));
            __w.Write("\" alt=\"\">&nbsp;");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.Permission.HD_Reports.GetDescription()));
            // The report children sit in a table inside the parent's cell, so they lay out
            // indented beneath the reports caption.
            __w.Write("</label>\r\n                                        <br class=\"clear\"/>\r\n                                        <table>\r\n                                            <tr>\r\n                                                <td><input type=\"checkbox\" id=\"permission_");
            // TopClosersCustomers is the first report child. Like its siblings it is checked only
            // from its own row and is enabled only when the role holds HD_Reports.
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Reports_TopClosersCustomers));
            __w.Write("\" name=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Reports_TopClosersCustomers));
            __w.Write("\" ");
            if ((permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.HD_Reports_TopClosersCustomers)))
            {
                __w.Write("checked=\"checked\"");
            }
            // Example: rows {HD_Reports_TopClosersCustomers} without HD_Reports give this box
            // checked but disabled; adding an HD_Reports row enables it. Login plays no part.
            if ((!showHDPermissions))
            {
                __w.Write("disabled");
            }
            __w.Write("/></td>\r\n                                                <td><label for=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Reports_TopClosersCustomers));
            __w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.PermissionMethods.GetIcon(LS.Enums.Permission.HD_Reports_TopClosersCustomers)));
            __w.Write("\" alt=\"\">&nbsp;");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.Permission.HD_Reports_TopClosersCustomers.GetDescription()));
            __w.Write("</label>\r\n                                            </tr>\r\n                                            <tr>\r\n                                                <td><input type=\"checkbox\" id=\"permission_");
            // TotalByCategory, same HD_Reports-gated pattern.
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Reports_TotalByCategory));
            __w.Write("\" name=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Reports_TotalByCategory));
            __w.Write("\" ");
            if ((permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.HD_Reports_TotalByCategory)))
            {
                __w.Write("checked=\"checked\"");
            }
            if ((!showHDPermissions))
            {
                __w.Write("disabled");
            }
            __w.Write("/></td>\r\n                                                <td><label for=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Reports_TotalByCategory));
            __w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.PermissionMethods.GetIcon(LS.Enums.Permission.HD_Reports_TotalByCategory)));
            __w.Write("\" alt=\"\">&nbsp;");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.Permission.HD_Reports_TotalByCategory.GetDescription()));
            __w.Write("</label></td>\r\n                                            </tr>\r\n                                            <tr>\r\n                                                <td><input type=\"checkbox\" id=\"permission_");
            // TotalBySource, same pattern.
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Reports_TotalBySource));
            __w.Write("\" name=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Reports_TotalBySource));
            __w.Write("\" ");
            if ((permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.HD_Reports_TotalBySource)))
            {
                __w.Write("checked=\"checked\"");
            }
            if ((!showHDPermissions))
            {
                __w.Write("disabled");
            }
            __w.Write("/></td>\r\n                                                <td><label for=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Reports_TotalBySource));
            __w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.PermissionMethods.GetIcon(LS.Enums.Permission.HD_Reports_TotalBySource)));
            __w.Write("\" alt=\"\">&nbsp;");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.Permission.HD_Reports_TotalBySource.GetDescription()));
            __w.Write("</label></td>\r\n                                            </tr>\r\n                                            <tr>\r\n                                                <td><input type=\"checkbox\" id=\"permission_");
            // TotalByStatus, same pattern.
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Reports_TotalByStatus));
            __w.Write("\" name=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Reports_TotalByStatus));
            __w.Write("\" ");
            if ((permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.HD_Reports_TotalByStatus)))
            {
                __w.Write("checked=\"checked\"");
            }
            if ((!showHDPermissions))
            {
                __w.Write("disabled");
            }
            __w.Write("/></td>\r\n                                                <td><label for=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Reports_TotalByStatus));
            __w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.PermissionMethods.GetIcon(LS.Enums.Permission.HD_Reports_TotalByStatus)));
            __w.Write("\" alt=\"\">&nbsp;");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.Permission.HD_Reports_TotalByStatus.GetDescription()));
            __w.Write("</label></td>\r\n                                            </tr>\r\n                                            <tr>\r\n                                                <td><input type=\"checkbox\" id=\"permission_");
            // TotalByAgent, same pattern.
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Reports_TotalByAgent));
            __w.Write("\" name=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Reports_TotalByAgent));
            __w.Write("\" ");
            if ((permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.HD_Reports_TotalByAgent)))
            {
                __w.Write("checked=\"checked\"");
            }
            if ((!showHDPermissions))
            {
                __w.Write("disabled");
            }
            __w.Write("/></td>\r\n                                                <td><label for=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Reports_TotalByAgent));
            __w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.PermissionMethods.GetIcon(LS.Enums.Permission.HD_Reports_TotalByAgent)));
            __w.Write("\" alt=\"\">&nbsp;");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.Permission.HD_Reports_TotalByAgent.GetDescription()));
            __w.Write("</label></td>\r\n                                            </tr>\r\n                                            <tr>\r\n                                                <td><input type=\"checkbox\" id=\"permission_");
            // TotalByCompany, same pattern.
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Reports_TotalByCompany));
            __w.Write("\" name=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Reports_TotalByCompany));
            __w.Write("\" ");
            if ((permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.HD_Reports_TotalByCompany)))
            {
                __w.Write("checked=\"checked\"");
            }
            if ((!showHDPermissions))
            {
                __w.Write("disabled");
            }
            __w.Write("/></td>\r\n                                                <td><label for=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Reports_TotalByCompany));
            __w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.PermissionMethods.GetIcon(LS.Enums.Permission.HD_Reports_TotalByCompany)));
            __w.Write("\" alt=\"\">&nbsp;");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.Permission.HD_Reports_TotalByCompany.GetDescription()));
            __w.Write("</label></td>\r\n                                            </tr>\r\n                                            <tr>\r\n                                                <td><input type=\"checkbox\" id=\"permission_");
            // TotalByCustomer; it is a member separate from TopClosersCustomers, with its own row
            // and checked test.
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Reports_TotalByCustomer));
            __w.Write("\" name=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Reports_TotalByCustomer));
            __w.Write("\" ");
            if ((permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.HD_Reports_TotalByCustomer)))
            {
                __w.Write("checked=\"checked\"");
            }
            if ((!showHDPermissions))
            {
                __w.Write("disabled");
            }
            __w.Write("/></td>\r\n                                                <td><label for=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Reports_TotalByCustomer));
            __w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.PermissionMethods.GetIcon(LS.Enums.Permission.HD_Reports_TotalByCustomer)));
            __w.Write("\" alt=\"\">&nbsp;");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.Permission.HD_Reports_TotalByCustomer.GetDescription()));
            __w.Write("</label></td>\r\n                                            </tr>\r\n                                            <tr>\r\n                                                <td><input type=\"checkbox\" id=\"permission_");
            // SLACompliance and SLACompliancePersonal are distinct members; holding either one
            // leaves the other unchecked.
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Reports_SLACompliance));
            __w.Write("\" name=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Reports_SLACompliance));
            __w.Write("\" ");
            if ((permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.HD_Reports_SLACompliance)))
            {
                __w.Write("checked=\"checked\"");
            }
            if ((!showHDPermissions))
            {
                __w.Write("disabled");
            }
            __w.Write("/></td>\r\n                                                <td><label for=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Reports_SLACompliance));
            __w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.PermissionMethods.GetIcon(LS.Enums.Permission.HD_Reports_SLACompliance)));
            __w.Write("\" alt=\"\">&nbsp;");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.Permission.HD_Reports_SLACompliance.GetDescription()));
            __w.Write("</label></td>\r\n                                            </tr>\r\n                                            <tr>\r\n                                                <td><input type=\"checkbox\" id=\"permission_");
            // Personal SLA report box, gated by HD_Reports like the rest of the group.
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Reports_SLACompliancePersonal));
            __w.Write("\" name=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Reports_SLACompliancePersonal));
            __w.Write("\" ");
            if ((permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.HD_Reports_SLACompliancePersonal)))
            {
                __w.Write("checked=\"checked\"");
            }
            if ((!showHDPermissions))
            {
                __w.Write("disabled");
            }
            __w.Write("/></td>\r\n                                                <td><label for=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Reports_SLACompliancePersonal));
            __w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.PermissionMethods.GetIcon(LS.Enums.Permission.HD_Reports_SLACompliancePersonal)));
            __w.Write("\" alt=\"\">&nbsp;");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.Permission.HD_Reports_SLACompliancePersonal.GetDescription()));
            __w.Write("</label></td>\r\n                                            </tr>\r\n                                            <tr>\r\n                                                <td><input type=\"checkbox\" id=\"permission_");
            // TicketsWithErrors, same pattern.
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Reports_TicketsWithErrors));
            __w.Write("\" name=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Reports_TicketsWithErrors));
            __w.Write("\" ");
            if ((permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.HD_Reports_TicketsWithErrors)))
            {
                __w.Write("checked=\"checked\"");
            }
            if ((!showHDPermissions))
            {
                __w.Write("disabled");
            }
            __w.Write("/></td>\r\n                                                <td><label for=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Reports_TicketsWithErrors));
            __w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.PermissionMethods.GetIcon(LS.Enums.Permission.HD_Reports_TicketsWithErrors)));
            __w.Write("\" alt=\"\">&nbsp;");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.Permission.HD_Reports_TicketsWithErrors.GetDescription()));
            __w.Write("</label></td>\r\n                                            </tr>\r\n                                            <tr>\r\n                                                <td><input type=\"checkbox\" id=\"permission_");
            // TicketsWithChanges, same pattern.
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Reports_TicketsWithChanges));
            __w.Write("\" name=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Reports_TicketsWithChanges));
            __w.Write("\" ");
            if ((permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.HD_Reports_TicketsWithChanges)))
            {
                __w.Write("checked=\"checked\"");
            }
            if ((!showHDPermissions))
            {
                __w.Write("disabled");
            }
            __w.Write("/></td>\r\n                                                <td><label for=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Reports_TicketsWithChanges));
            __w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.PermissionMethods.GetIcon(LS.Enums.Permission.HD_Reports_TicketsWithChanges)));
            __w.Write("\" alt=\"\">&nbsp;");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.Permission.HD_Reports_TicketsWithChanges.GetDescription()));
            __w.Write("</label></td>\r\n                                            </tr>\r\n                                            <tr>\r\n                                                <td><input type=\"checkbox\" id=\"permission_");
            // AssetsWithErrors; it is a report child, unrelated to the HD_Assets box above.
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Reports_AssetsWithErrors));
            __w.Write("\" name=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Reports_AssetsWithErrors));
            __w.Write("\" ");
            if ((permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.HD_Reports_AssetsWithErrors)))
            {
                __w.Write("checked=\"checked\"");
            }
            if ((!showHDPermissions))
            {
                __w.Write("disabled");
            }
            __w.Write("/></td>\r\n                                                <td><label for=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Reports_AssetsWithErrors));
            __w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.PermissionMethods.GetIcon(LS.Enums.Permission.HD_Reports_AssetsWithErrors)));
            __w.Write("\" alt=\"\">&nbsp;");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.Permission.HD_Reports_AssetsWithErrors.GetDescription()));
            __w.Write("</label></td>\r\n                                            </tr>\r\n                                            <tr>\r\n                                                <td><input type=\"checkbox\" id=\"permission_");
            // Appearance report box, same HD_Reports gate.
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Reports_Appearance));
            __w.Write("\" name=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Reports_Appearance));
            __w.Write("\" ");
            if ((permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.HD_Reports_Appearance)))
            {
                __w.Write("checked=\"checked\"");
            }
            if ((!showHDPermissions))
            {
                __w.Write("disabled");
            }
            __w.Write("/></td>\r\n                                                <td><label for=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Reports_Appearance));
            __w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.PermissionMethods.GetIcon(LS.Enums.Permission.HD_Reports_Appearance)));
            __w.Write("\" alt=\"\">&nbsp;");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.Permission.HD_Reports_Appearance.GetDescription()));
            __w.Write("</label></td>\r\n                                            </tr>\r\n                                            <tr>\r\n                                                <td><input type=\"checkbox\" id=\"permission_");
            // TicketArchive, same pattern.
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Reports_TicketArchive));
            __w.Write("\" name=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Reports_TicketArchive));
            __w.Write("\" ");
            if ((permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.HD_Reports_TicketArchive)))
            {
                __w.Write("checked=\"checked\"");
            }
            if ((!showHDPermissions))
            {
                __w.Write("disabled");
            }
            __w.Write("/></td>\r\n                                                <td><label for=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Reports_TicketArchive));
            __w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.PermissionMethods.GetIcon(LS.Enums.Permission.HD_Reports_TicketArchive)));
            __w.Write("\" alt=\"\">&nbsp;");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.Permission.HD_Reports_TicketArchive.GetDescription()));
            __w.Write("</label></td>\r\n                                            </tr>\r\n                                            <tr>\r\n                                                <td><input type=\"checkbox\" id=\"permission_");
            // TicketHistory, same pattern.
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Reports_TicketHistory));
            __w.Write("\" name=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Reports_TicketHistory));
            __w.Write("\" ");
            if ((permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.HD_Reports_TicketHistory)))
            {
                __w.Write("checked=\"checked\"");
            }
            if ((!showHDPermissions))
            {
                __w.Write("disabled");
            }
            __w.Write("/></td>\r\n                                                <td><label for=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Reports_TicketHistory));
            __w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.PermissionMethods.GetIcon(LS.Enums.Permission.HD_Reports_TicketHistory)));
            __w.Write("\" alt=\"\">&nbsp;");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.Permission.HD_Reports_TicketHistory.GetDescription()));
            __w.Write("</label></td>\r\n                                            </tr>\r\n                                            <tr>\r\n                                                <td><input type=\"checkbox\" id=\"permission_");
            // TimeZoneTrends, same pattern.
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Reports_TimeZoneTrends));
            __w.Write("\" name=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Reports_TimeZoneTrends));
            __w.Write("\" ");
            if ((permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.HD_Reports_TimeZoneTrends)))
            {
                __w.Write("checked=\"checked\"");
            }
            if ((!showHDPermissions))
            {
                __w.Write("disabled");
            }
            __w.Write("/></td>\r\n                                                <td><label for=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Reports_TimeZoneTrends));
            __w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.PermissionMethods.GetIcon(LS.Enums.Permission.HD_Reports_TimeZoneTrends)));
            __w.Write("\" alt=\"\">&nbsp;");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.Permission.HD_Reports_TimeZoneTrends.GetDescription()));
            __w.Write("</label></td>\r\n                                            </tr>\r\n                                            <tr>\r\n                                                <td><input type=\"checkbox\" id=\"permission_");
            // TemplateUsage is the last report child; a new report permission would be added as
            // another block before the closing markup that follows.
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Reports_TemplateUsage));
            __w.Write("\" name=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Reports_TemplateUsage));
            __w.Write("\" ");
            if ((permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.HD_Reports_TemplateUsage)))
            {
                __w.Write("checked=\"checked\"");
            }
            if ((!showHDPermissions))
            {
                __w.Write("disabled");
            }
            __w.Write("/></td>\r\n                                                <td><label for=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Reports_TemplateUsage));
            __w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.PermissionMethods.GetIcon(LS.Enums.Permission.HD_Reports_TemplateUsage)));
            __w.Write("\" alt=\"\">&nbsp;");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.Permission.HD_Reports_TemplateUsage.GetDescription()));
            // Closes the report child table and the helpdesk permission table, then opens the
            // Helpdesk Agent Access section with its own heading and one-row table.
            __w.Write("</label></td>\r\n                                            </tr>\r\n                                        </table>\r\n                                        </td>\r\n                                    </tr>  \r\n                                </table>\r\n                            </td>\r\n                        </tr>\r\n\r\n                        <tr><td colspan=\"2\"></td></tr>\r\n\r\n                        <tr>\r\n                            <td colspan=\"2\">\r\n                                <strong>Helpdesk Agent Access</strong>\r\n                                <br class=\"clear\"/>\r\n                                <table>\r\n                                    <tr>\r\n                                        <td><input type=\"checkbox\" id=\"permission_");
            // HD_Config, the only box in the agent-access section.
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Config));
            __w.Write("\" name=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Config));
            __w.Write("\" ");
            // Checked from its own row and never disabled: it depends on neither Login nor
            // HD_Reports.
            if ((permissionTable.AsEnumerable().Any(row => (LS.Enums.Permission)row["permissionID"] == LS.Enums.Permission.HD_Config)))
            {
                __w.Write("checked=\"checked\"");
            }
            __w.Write("/></td>\r\n                                        <td><label for=\"permission_");
            __w.Write(HttpUtility.HtmlEncode((int)LS.Enums.Permission.HD_Config));
            __w.Write("\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.PermissionMethods.GetIcon(LS.Enums.Permission.HD_Config)));
            __w.Write("\" alt=\"\">&nbsp;");
            __w.Write(HttpUtility.HtmlEncode(LS.Enums.Permission.HD_Config.GetDescription()));
            // Closes the agent-access table, the right column and the outer layout table opened
            // before the General column, so the fragment ends with every table it opened closed.
            __w.Write("</label></td>\r\n                                    </tr>\r\n                                </table>\r\n                            </td>\r\n                        </tr>\r\n                    </table>\r\n                </td>\r\n            </tr>\r\n        </table>\r\n    ");
        }
    }
}
