namespace LS.Models.Assets
{
    /// <summary>One line of an asset page's summary table (title, value, icon, optional link), made into HTML by
    /// WS.AssetPageActions.MakeSummaryRow.</summary>
    public class AssetSummaryRow
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public string Data { get; set; }
        public bool DoNotEncodeData { get; set; }
        public string Icon { get; set; }
        public string IconClass { get; set; }
        public string Url { get; set; }
        public bool BlankLink { get; set; }
        public string Class { get; set; }
        public string Rel { get; set; }
        public string Info { get; set; }
        public string Warning { get; set; }
        /// <summary>Several values shown one per line in place of Data.</summary>
        public string[] RowData { get; set; }
        /// <summary>WR-3 (Asset/AssetScanTime.aspx): values in columns of their own after the title (the first in a div), in place of Data;
        /// Extras are named values shown under the first.</summary>
        public string[] ColumnData { get; set; }
        public System.Collections.Generic.Dictionary<string, string> Extras { get; set; }
        /// <summary>The row takes the striped background ("ne").</summary>
        public bool BackgroundColor { get; set; }
    }
}
