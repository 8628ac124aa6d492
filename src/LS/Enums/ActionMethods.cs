namespace LS.Enums
{
    public static class ActionMethods
    {
        /// <summary>The small status image of a history action (under images/).</summary>
        public static string GetIcon(HistoryAction action)
        {
            switch (action)
            {
                case HistoryAction.Added: return "add10.png";
                case HistoryAction.Removed: return "delete10.png";
                default: return "edit10.png";
            }
        }
    }
}
