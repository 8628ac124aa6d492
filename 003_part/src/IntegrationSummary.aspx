<%@ Page Title=""
         Language="C#"
         MasterPageFile="../Config.master"
         AutoEventWireup="true"
         CodeFile="IntegrationSummary.aspx.cs"
         Inherits="Integrations"
%>

<asp:Content ContentPlaceHolderID="HeadContent" Runat="Server" >

<title> Miletra | Integrations</title>
<link rel="stylesheet" type="text/css" href="<%=LS.General.PathPrefix()%>css/Navigation.css.aspx?<%:LS.General.GetWebversion(false)%><%=HttpUtility.HtmlEncode(LS.User.Current().DarkMode ? "dark" : "") %>" />

<script src="<%=LS.General.PathPrefix()%>js/JSON2.js?<%:LS.General.GetWebversion(false)%>" type="text/javascript" language="javascript"></script>
<script type="text/javascript">
    $(document).ready(function () {
        $("#navigationLeft a#integrations").addClass("active");

        function showIntegrationsWithUsability(usability) {
            // OnPremOnly
            if (usability == 1) {
                $('.usability1').show();
                $('.usability2').hide();
                $('.usability3').show();
            }
            // CloudOnly 
            else if (usability == 2) {
                $('.usability2').show();
                $('.usability1').hide();
                $('.usability3').show();
            // All 
            } else if (usability == 3) {
                $('.usability3').show();
                $('.usability1').show();
                $('.usability2').show();
            }
        }
        $("#usabilityChoice").on('change', function () {
            showIntegrationsWithUsability(this.value);
        });
    });

</script>

<style type="text/css">


.integration-cards {
  max-width: 67vw;
  padding: 0 20px;
  width: 100%; 
  display: grid;
  grid-auto-rows: 400px; 
  grid-template-columns: repeat(auto-fill, minmax(300px, 1fr)); 
  grid-gap: 2em;
  border-radius: 6px;
  padding-top: 10px;
}

.integrationCard {
    background-color: var(--surface-sunken);
    border-color: #D1D3D3;
    border-width: 1px;
    display: flex;
    flex-direction: column;
    width: 100%;
    min-height: 370px;
    border-radius: 3px;
    border: 0 solid #69727d;
    transition: all .25s;
    box-shadow: 0 0 10px 0 rgba(0,0,0,.15);
    text-align: left;
    position: relative;
    max-width: 45vw;
}

.integrationCard:hover {
    box-shadow: var(--shadow-glow);
}

.integrationLogo{
  position: relative;
  display: block;
  margin-bottom: 20px;
  transition: none;
}

.integrationLogo > a > img {
  object-fit: contain;
  width: 100%;
  transition: none;
  position: relative;
  display: block;
}

.integrationTag{
    background-color: #FF5F3D;
    color: #FFFFFF;
    border-radius: 5px;
    font-size: 11px;
    margin: 20px;
    font-weight: 600;
    text-transform: uppercase;
    position: absolute;
    left: 0;
    top: 0;
    padding: 6px;
    z-index: 1;
 }

.integrationTitle{
    margin-bottom: 25px;
    line-height: 1.5em;
    height: 3em;
    margin-left:10px;
}
.integrationTitle > a {
    box-shadow: none;
    text-decoration: none;
    color: var(--text-secondary-muted);
    font-size: 16px;
    font-weight: 700;
    white-space: unset;
}

.integrationDescription{
     margin-bottom: 25px;
     margin-left:10px;
}

.integrationLink{
    text-transform: none;
    position: absolute;
    left: 10px;
    bottom: 0;
    font-size: 12px;
    font-weight: 700;
    margin-bottom: 20px;
    display: inline-block;
    z-index: 1;
}

.integrationLink > a {
    box-shadow: none;
    text-decoration: none;
    color: #ff8a00;
}

.integration-cards > * {
  box-sizing: border-box;
}

.integrationFilterLabel{
    font-size: larger;
    font-weight: 700;
    padding-bottom:10px;
}
</style>

</asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" Runat="Server" >
    <%= new LS.CustomControls.LsConfigBarControl()
{
    Title = "Integration summary",
    Top = true
} %>

    <% if (!ViewModel.HasCloudConfiguration) { %>
        <p class="integrationCloudBanner"><% Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?display=1&type=" + ((int)LS.Models.InfoBlockType.UserBanner).ToString() + "&static=" + LS.Models.InfoBlocks.StaticInfoBlock.IntegrationSummary.InfoBlockId.ToString()); %></p>
    <% } %>

    <div class="integrationFilterLabel">
        <label for="integrationUsability" >Show integrations available in: </label>
        <select title="integrationUsability" id="usabilityChoice">
            <option value="3" selected="selected" >All</option>
            <option value="1" >On-prem</option>
            <option value="2" >Cloud</option>
        </select>
    </div>

    <div class="integration-cards">
     <% foreach (LS.Models.Integration i in ViewModel.Integrations) { %>
        <article class="integrationCard usability<%: (int)i.UsabilityStatus %>" >
            <div class="integrationTag"> <%: i.Tag %></div>
            <article class="integrationLogo cloudInfo LocalInfo"><a target="_blank" href="<%: i.DetailInformationUrl%> "title="Integration_<%: i.Title %>"><img src="<%: i.Logo %>" alt="<%: i.Title %>" /></a></article>
            <article class="integrationTitle cloudInfo LocalInfo"><a target="_blank" href="<%:i.DetailInformationUrl%>" title="Integration_<%: i.Title %>"> <p><%: i.Title %></p></a></article>
            <article class="integrationDescription"> <%: i.Description %></article>
            <div class="integrationLink cloudInfo LocalInfo"><a target="_blank" href="<%:i.DetailInformationUrl%>" title="Integration_<%: i.Title %>">Learn more</a></div>
         </article>
     <% } %>
    </div>


</asp:Content>
