namespace LS.Web
{
    /// <summary>The licensed features the Windows software tab hands to FeatureError.aspx?feature=(int)value, which reads a
    /// <see cref="Enums.FeatureErrorType"/>.</summary>
    public static class FeatureManager
    {
        public enum Feature { SQLServer = Enums.FeatureErrorType.SqlClustering }
    }
}
