// WR-5: what the Exchange overview widget's code-behind (071 ExchangeOverview.aspx.cs) reads and calls but no copy of it
// declares: its domain filter and LoadSettings, which keeps the widget's settings (LS.Widgets.ExchangeWidgetSettings),
// keeps the servers of that domain and counts their users per licence.
using System.Linq;

public partial class Widgets_ExchangeOverview
{
    public string DomainFilter;

    private void LoadSettings()
    {
        LS.Widgets.ExchangeOverviewSettings.Load(WidgetForm, out DomainFilter);
        var domain = DomainFilter;
        Servers = Servers.Where(s => domain == "" || string.Equals(s.Domain, domain, System.StringComparison.OrdinalIgnoreCase)).ToList();
        UserLicenses = LS.Controllers.ExchangeController.GetUserLicenses(Servers.Select(s => s.AssetId));
    }
}
