// Missing product code (Miletra.Discovery.Common.HttpClient), written from 218's RecognitionApiConfiguration.
using System.Net.Http.Headers;

namespace Miletra.Discovery.Common.HttpClient;

public interface IUserAgentHeader
{
    ProductInfoHeaderValue GetHubUserAgentHeaderAsProductInfo();
}
