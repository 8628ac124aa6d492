/*
 * After a Scanning permission check, loads agent groups, all assets and selectable asset states
 * into public fields for the markup, with asset errors returned through ErrorMessage; LimitLength
 * shortens display text.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using LS;
using Lsinclude;
using System.Web;
using Miletra.FeatureToggles;
using LS.Extensions;
using LS.Controllers;
using LS.DAL;
using LS.Enums;

public partial class Scanning_Echo_Assets : NoViewStatePage
{
    public LS.Models.LsAgent.LsAgentAssetList AssetList;
    public List<LS.Models.LsAgent.LsAgentGroup> EchoGroups;
    public List<LsAgentAssetState> EchoAssetStates;
    public string ErrorMessage;
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Scanning);

        EchoGroups = new LsAgentController(new LsAgentRepository()).GetLsAgentGroups();
        AssetList = LS.WS.Echo.GetAllAssets(out ErrorMessage);
        // Every state except Deleted, ordered by underlying enum value.
        EchoAssetStates = Enum.GetValues(typeof(LS.Enums.LsAgentAssetState)).Cast<LsAgentAssetState>().Where(x => x != LsAgentAssetState.Deleted).ToList();        
    }
    
    public static string LimitLength(string text, int length = 50)
    {
        if (string.IsNullOrEmpty(text))
        {
            return String.Empty;
        }
        
        if (text.Length <= length)
        {
            return text;
        }
        else
        {
            // A 60-character text with the default limit becomes its first 50 characters plus
            // "...", 53 in all.
            return text.Substring(0, length) + "...";
        }
    }
        
}
