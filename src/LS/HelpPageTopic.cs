namespace LS
{
    /// <summary>Help topics a help icon opens (rel="hpt||(int)topic"); WR-14: the ways to link with the cloud.</summary>
    public enum HelpPageTopic
    {
        Method,
    }
}
