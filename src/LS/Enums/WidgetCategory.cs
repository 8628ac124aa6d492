namespace LS.Enums
{
    /// <summary>Who may place a widget (tsysWidgets.Category, flags): asset management users, helpdesk agents, or both.</summary>
    [System.Flags]
    public enum WidgetCategory
    {
        AssetManagement = 1,
        Helpdesk = 2,
    }
}
