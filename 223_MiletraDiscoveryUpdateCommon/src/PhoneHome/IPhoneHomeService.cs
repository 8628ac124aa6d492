/*
 * Declares an asynchronous operation that sends a PhoneHomeRequest and returns no value.
 */
using Miletra.Config.Api.Client.Model;

namespace Miletra.Discovery.Update.Common.PhoneHome
{
    public interface IPhoneHomeService
    {
        Task SendPhoneHome(PhoneHomeRequest request);
    }
}
