<%@ Page Language="C#" AutoEventWireup="true" Inherits="User_Relations" EnableViewState="false" %>
<%-- The user's asset relations (its view is lost, the plainest markup of what its code loads): the assets related to
     the user, its OU or its groups; in edit mode the relation types that can be added. --%>
<div class="userrelations">
    <div class="cbar" style="margin-left: 0px; margin-bottom: 0px;">Asset relations</div>
    <% if (AssetUserRelations.Count == 0) { %>
        <div class="lgr">No relations found.</div>
    <% } else { %>
        <table class="wrapa" cellspacing="0" cellpadding="2" border="0" width="100%">
            <tr><td class="tblcell">Asset</td><td class="tblcell">Relation</td><td class="tblcell">With</td><td class="tblcell">Start</td><td class="tblcell">End</td><td class="tblcell">Comments</td></tr>
            <% foreach (var relation in AssetUserRelations) { %>
                <tr>
                    <td class="lef"><a href="<%= LS.General.PathPrefix() %>asset.aspx?AssetID=<%= relation.AssetId %>"><%: relation.AssetName %></a></td>
                    <td class="lef"><%: relation.RelationType %></td>
                    <td class="lef"><%: relation.RelatedTo %></td>
                    <td class="lef"><%: relation.StartDate.HasValue ? relation.StartDate.Value.ToString(LS.User.Current().DateFormat) : "" %></td>
                    <td class="lef"><%: relation.EndDate.HasValue ? relation.EndDate.Value.ToString(LS.User.Current().DateFormat) : "" %></td>
                    <td class="lef"><%: relation.Comments %></td>
                </tr>
            <% } %>
        </table>
    <% } %>
    <% if (Editing) { %>
        <select id="relationtype" name="relationtype">
            <% foreach (var type in RelationTypes) { %><option value="<%= type.RelationTypeId %>"><%: type.Name %></option><% } %>
        </select>
    <% } %>
</div>
