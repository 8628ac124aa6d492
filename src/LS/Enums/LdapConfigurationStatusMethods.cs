namespace LS.Enums
{
    public static class LdapConfigurationStatusMethods
    {
        /// <summary>The status icon, relative to the site root.</summary>
        public static string GetIcon(LdapConfigurationStatus status)
        {
            switch (status)
            {
                case LdapConfigurationStatus.Ok: return "images/tick.png";
                case LdapConfigurationStatus.Error: return "images/error16.png";
                default: return "img/spinner.gif";
            }
        }
    }
}
