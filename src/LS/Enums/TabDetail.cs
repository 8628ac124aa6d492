namespace LS.Enums
{
    /// <summary>The sub tab a user tab's content belongs to (its data-id; the user page's Exchange sub tab is ExchangeUserDataType.OnPremises).</summary>
    public enum TabDetail { Exchange = 1 }
}
