#pragma warning disable 1591

/// <summary>
/// Asset_Aws_Aws class.
/// </summary>
/// <remarks>
/// Auto-generated class.
/// </remarks>
public partial class Asset_Aws_Aws {
    
    /// <summary>
    /// AwsContent control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.ContentPlaceHolder AwsContent;
}

#pragma warning restore 1591
