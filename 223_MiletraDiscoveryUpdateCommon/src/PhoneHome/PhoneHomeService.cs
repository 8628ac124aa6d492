/*
 * Sends a phone-home event through the config API client, to an address read from the current
 * update options on each call. When no address is configured, a built-in default is used. Every
 * outcome is only logged at debug level, and failures, including thrown exceptions, never reach
 * the caller.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Miletra.Config.Api.Client;
using Miletra.Config.Api.Client.Model;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

using Miletra.Discovery.Update.Common.Options;

namespace Miletra.Discovery.Update.Common.PhoneHome
{
    public class PhoneHomeService : IPhoneHomeService
    {
        private readonly ILogger<PhoneHomeService> logger;
        private readonly IConfigApiClient configApiClient;
        private readonly IOptionsMonitor<MiletraApiUpdateOptions> apiOptions;

        public PhoneHomeService(ILogger<PhoneHomeService> logger, IConfigApiClient configApiClient, IOptionsMonitor<MiletraApiUpdateOptions> apiOptions)
        {
            this.logger = logger;
            this.configApiClient = configApiClient;
            this.apiOptions = apiOptions;
        }

        public async Task SendPhoneHome(PhoneHomeRequest request)
        {
            try
            {
                logger.LogDebug("Sending phone home event: '{EventType}'.", request.EventType);
                
                // CurrentValue is read on every call, so a changed endpoint in the monitored
                // options applies to the next event.
                var url = apiOptions.CurrentValue.PhoneHomeApi?.Url?.ToString() ?? "https://phonehome.example/api/phonehome";
                var reply = await configApiClient.PhoneHome(request, url);
                // Success needs both the transport reply and the result info inside it to report
                // success.
                if (reply.IsSuccess && reply.Value.ResultInfo.IsSuccess)
                {
                    return;
                }

                // Only the first error message is logged, even when the reply carries several.
                if (reply.IsSuccess && reply.Value.ResultInfo.ErrorMessages.Any())
                {
                    logger.LogDebug("Failed to send phone home event: '{Error}'.", reply.Value.ResultInfo.ErrorMessages.First());
                    return;
                }

                logger.LogDebug("Failed to send phone home event: '{Error}'.", "Unknown error");
            }
            catch (Exception e)
            {
                // GetBaseException reports the innermost exception's message rather than a
                // wrapper's.
                logger.LogDebug("Failed to send phone home event: '{Error}'.", e.GetBaseException().Message);
            }
        }
    }
}
