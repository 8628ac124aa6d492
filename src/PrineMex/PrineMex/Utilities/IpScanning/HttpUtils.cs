namespace PrineMex.Utilities.IpScanning;

public static partial class HttpUtils
{
    private static readonly System.Net.Http.HttpClient Client = new() { Timeout = System.TimeSpan.FromSeconds(5) };

    /// <summary>The body of a GET of the address (a device's description or info page); null when it does not answer with success within 5 s.</summary>
    public static string DownloadString(object arg0)
    {
        try
        {
            using var response = Client.GetAsync(arg0.ToString()).GetAwaiter().GetResult();
            return response.IsSuccessStatusCode ? response.Content.ReadAsStringAsync().GetAwaiter().GetResult() : null;
        }
        catch (System.Exception e) when (e is System.Net.Http.HttpRequestException or System.Threading.Tasks.TaskCanceledException or System.UriFormatException or System.InvalidOperationException)
        {
            return null;
        }
    }
}
