using System.Net;
using System.Text;
using PrineMex.IpScanning.Protocols;
using PrineMex.Utilities.IpScanning;
using Xunit;

namespace PrineMex.Tests;

/// <summary>The IP scan's UPnP pass reads the description each SSDP answer announces (SsdpOutput → HttpUtils.DownloadString) from a device
/// on 127.0.0.1.</summary>
public class UpnpDescriptionTests
{
    [Fact]
    public async Task The_announced_description_gives_the_device_details_and_a_location_that_does_not_answer_gives_none()
    {
        using var device = new HttpListener();
        device.Prefixes.Add("http://127.0.0.1:9642/");
        device.Start();
        var serving = Task.Run(async () =>
        {
            var context = await device.GetContextAsync();
            var body = Encoding.UTF8.GetBytes("<root><device><friendlyName>Lab NAS</friendlyName><manufacturer>Lab Storage</manufacturer>" +
                                              "<serviceList><service><serviceType>urn:schemas-upnp-org:service:ContentDirectory:1</serviceType></service></serviceList></device></root>");
            context.Response.OutputStream.Write(body);
            context.Response.Close();
        });

        var output = new SsdpOutput(new SsdpSubDevice { Location = "http://127.0.0.1:9642/description.xml", Headers = new Dictionary<string, string>() });
        await serving;

        Assert.Equal("Lab NAS", output.DeviceDetails["friendlyname"]);
        Assert.Equal("Lab Storage", output.DeviceDetails["manufacturer"]);
        Assert.Contains("urn:schemas-upnp-org:service:ContentDirectory:1", output.ServiceTypes);

        // nothing listens on the other port: no description, no details
        var silent = new SsdpOutput(new SsdpSubDevice { Location = "http://127.0.0.1:9643/description.xml", Headers = new Dictionary<string, string>() });
        Assert.Null(silent.Xml);
        Assert.Empty(silent.DeviceDetails);
    }
}
