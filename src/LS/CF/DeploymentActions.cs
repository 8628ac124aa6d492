namespace LS.CF
{
    public static class DeploymentActions
    {
        /// <summary>The deployment package share and its account are filled in (tsysPackageShare), which deploying needs.</summary>
        public static bool IsShareFilledIn()
        {
            var share = DB.ExecuteDataset("SELECT SharePath, ShareUsername FROM tsysPackageShare");
            return share.Rows.Count > 0 && !string.IsNullOrEmpty(share.Rows[0]["SharePath"] as string) && !string.IsNullOrEmpty(share.Rows[0]["ShareUsername"] as string);
        }
    }
}
