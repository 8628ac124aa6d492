using System;

namespace LS.Models.Assets
{
    /// <summary>One scan error of an asset (tblerrors) as Asset/asset_errors.aspx lists it.</summary>
    public class AssetError
    {
        // the scanning service's AssetErrorType.Warning: a hint for the scan, not a failure of it
        private const int WarningErrorType = 13;

        public int ErrorId { get; set; }
        public int AssetId { get; set; }
        public string CfgName { get; set; }
        public string ErrorText { get; set; }
        public int ErrorType { get; set; }
        public DateTime LastChanged { get; set; }

        /// <summary>The type column: the scan item that failed, or "Scan error" for the scan as a whole.</summary>
        public string ErrorMsg => string.IsNullOrEmpty(CfgName) ? "Scan error" : CfgName;

        public bool IsRecommendation => ErrorType == WarningErrorType;
    }
}
