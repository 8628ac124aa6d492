/*
 * Reports this installation's state to a configured phone-home endpoint with a single HTTP GET.
 * SendPhoneHomeAsync gathers install flags, the Windows product name and the asset state. Only
 * when the status is not "Installed" does it also build an error description. It packs all of this
 * into query parameters, and SendAsync performs the request and logs any non-success response.
 * Both methods catch and log every exception, so callers never see a failure from this class.
 */
using System;
using System.Globalization;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Miletra.OnPremise.AutoUpdate.Enum;
using Miletra.OnPremise.AutoUpdate.IBL;
using Miletra.OnPremise.AutoUpdate.ISA;
using Miletra.OnPremise.AutoUpdate.Utilities;
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Miletra.OnPremise.AutoUpdate.Configuration.Options;

namespace Miletra.OnPremise.AutoUpdate.SA;

public class PhoneHome : IPhoneHome
{
    private readonly IDatabaseMethods _databaseMethods;
    private readonly ILogger<PhoneHome> _logger;
    private readonly HttpClient _httpClient;
    private readonly IRegistryMethods _rm;

    public PhoneHome(IDatabaseMethods databaseMethods,
        ILogger<PhoneHome> logger,
        HttpClient httpClient, IRegistryMethods registryMethods, IOptionsMonitor<AppSettings> appSettings)
    {
        // The base URL is read once, when the object is constructed, so later changes to
        // PhoneHomeUrl are not seen by this instance.
        _baseURLPhone = appSettings.CurrentValue.PhoneHomeUrl.SetValidProtocolToUrl(true);
        _databaseMethods = databaseMethods;
        _logger = logger;
        _httpClient = httpClient;
        _rm = registryMethods;
    }

    private readonly string _baseURLPhone;

    /// <summary>
    /// Sends a phone home request. This method will not throw errors.
    /// </summary>
    public async Task SendPhoneHomeAsync(string? version, string? errorText, string? status,
        SqlConnectionStringBuilder connStrBuilder, CancellationToken cancellationToken)
    {
        try
        {
            var errorStringRequest = string.Empty;
            // Each flag becomes a fixed code string in the query, and these values are fetched
            // again on every call rather than cached.
            var dbString = _rm.GetIsSqlServer() ? "5" : "11";
            var servicesString = _rm.GetIsServiceInstalled() ? "1" : "0";
            var websiteString = _rm.GetIsWebsiteInstalled() ? "1" : "0";
            var OSName = _rm.GetWindowsProductName();
            var assetState = _rm.GetAssetState();

            // Any status other than exactly "Installed" builds an error text; the comparison is
            // case-sensitive and also treats null this way. For "Installed" the er parameter is
            // sent empty.
            if (status != "Installed")
            {
                var errorString = new StringBuilder();
                errorString.Append($"{AutoUpdateStatus.GetDescription(status)}");

                if (!string.IsNullOrEmpty(errorText))
                {
                    errorString.Append($"Error: {errorText} ");
                }

                // The database edition is looked up only on this error path, so a report with
                // status "Installed" never queries through the connection string builder.
                var dbEdition = _databaseMethods.GetDatabaseEdition(connStrBuilder);

                errorString.Append(
                    $"OS: {OSName} {CultureInfo.CurrentUICulture.Name} DB: {dbEdition} Inst: {version}");

                // Angle brackets are removed from the whole text before it goes into the query, so
                // "Error: <x>" becomes "Error: x".
                errorStringRequest = errorString.ToString().Replace("<", "").Replace(">", "");
            }

            var url =
                $"{_baseURLPhone}?ver=u{version}&state={assetState}&db={dbString}&ws={websiteString}&sv={servicesString}&win={OSName}&runm={1}&er={errorStringRequest}";
            await SendAsync(url, cancellationToken);
        }
        catch (Exception ex)
        {
            // This catches failures from the lookups above, such as the edition query, which keeps
            // the promise in the summary that the method does not throw.
            _logger.LogError(ex, "Error during phone home.");
        }
    }

    private async Task SendAsync(string url, CancellationToken cancellationToken)
    {
        try
        {
            var result = await _httpClient.GetAsync(url, cancellationToken);

            // A success status returns silently. A 404 gets its own message, and every other
            // status code is logged by value together with the URL.
            if (result.IsSuccessStatusCode)
            {
                return;
            }

            if (result.StatusCode == System.Net.HttpStatusCode.NotFound)
            {
                _logger.LogError("Error during send of phone home: NotFound. {url}", url);
            }
            else
            {
                _logger.LogError("Error during send of phone home: {StatusCode}. {url}",
                    result.StatusCode, url);
            }
        }
        catch (Exception ex)
        {
            // Network errors and cancellation of the token end up here and are logged with the URL
            // instead of being rethrown.
            _logger.LogError(ex, "Error during send of phone home. {url}", url);
        }
    }
}
