/*
 * Page base class holding the hover view model that the rendering subclass reads.
 */
using System.Web.UI;
using LS;
using LS.Controllers;
using LS.Controllers.Helpdesk;
using LS.Enums;
using LS.Models.Assets;
using LS.WS;
using HoverAsset = LS.WS.HoverAsset;

public partial class hoverasset : TelnoTia.MiletraWebPage
{
    /// <summary>
    /// Its Type picks which card Render writes; None emits only styles.
    /// </summary>
    public HoverAsset ViewModel;
}
