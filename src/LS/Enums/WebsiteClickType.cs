namespace LS.Enums
{
    /// <summary>Where a user clicked a cloud/licence message of the console (GlobalActions.aspx?action=addwebsiteclick&amp;clicktype=).</summary>
    public enum WebsiteClickType { MainFrameClick = 1, MainFrameLocalMessageClick = 2, CloudInfo = 3, LicenseInfo = 4, NotificationClick = 5, InfoblockClick = 6 }
}
