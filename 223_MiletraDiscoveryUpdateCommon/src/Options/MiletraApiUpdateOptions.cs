/*
 * Options type holding the phone-home API settings for update components.
 */
using Miletra.Config.Api.Client;

namespace Miletra.Discovery.Update.Common.Options;

public class MiletraApiUpdateOptions
{
    public PhoneHomeSettings PhoneHomeApi { get; set; }
}
