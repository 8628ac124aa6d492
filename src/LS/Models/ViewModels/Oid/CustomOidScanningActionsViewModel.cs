using System.Collections.Generic;
using LS.Models.Oid;
using LS.Models.WidgetBuilder;

namespace LS.Models.ViewModels.Oid
{
    /// <summary>What the custom OID scanning actions' forms show (CustomOidScanningActions.aspx): the target edited (null when
    /// adding), the target types, manufacturer and model suggestions, OIDs handed over from the MIB browser, the licence; and the
    /// import/export and MIB browser fields (targets of an import or export, MIB tree, definition archives, an import error).</summary>
    public class CustomOidScanningActionsViewModel
    {
        public OIDTarget Target { get; set; }
        public List<OIDTargetType> Types { get; set; } = new List<OIDTargetType>();
        public List<string> Manufacturers { get; set; } = new List<string>();
        public List<string> Models { get; set; } = new List<string>();
        public List<OidObject> OidObjects { get; set; } = new List<OidObject>();
        public License License { get; set; }
        public bool MigrateToNetworkDiscovery { get; set; }
        public List<OIDTarget> ImportExportTargets { get; set; }
        public string ImportOidError { get; set; }
        public List<DisplayPrintItem> MibNodesUpload { get; set; }
        public List<string> DefinitionZipFiles { get; set; }
        public int MibSearchItemAmount { get; set; }
        public bool MibShowInaccessible { get; set; }
    }
}
