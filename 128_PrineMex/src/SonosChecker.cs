/*
 * Recognises a Sonos device from its manufacturer text and marks it as a network endpoint. If TCP
 * port 1400 is open, it fetches the device description XML over HTTP on that port and fills name,
 * model, serial, MAC and software version from it. It returns true whenever the manufacturer
 * contains "sonos," even if the download or parsing fails, and false otherwise.
 */
using System;
using System.Text;
using PrineMex.Domain.Scanning;
using PrineMex.Logging;
using PrineMex.Utilities.IpScanning;
using PrineMex.Utilities.Strings;

internal static class SonosChecker
{
  public static bool DetectSonos(IScanningAsset scanningAsset)
  {
    // The match requires the comma after "sonos" and ignores case; it can appear anywhere in the
    // manufacturer text.
    if (scanningAsset.Manufacturer.IndexOf("sonos,", StringComparison.InvariantCultureIgnoreCase) == -1)
    {
      return false;
    }

    scanningAsset.AssetType = PrineMex.Utilities.BaseClasses.AssetTypes.NetworkEndpoint;

    // When the port is closed, the asset still counts as Sonos, just without details from the XML.
    if (!scanningAsset.PortScanner.CheckOpenPortTcp(1400))
    {
      return true;
    }

    string str = HttpUtils.DownloadString("http://" + scanningAsset.IpAddress + ":1400/xml/device_description.xml");
    if (!string.IsNullOrEmpty(str))
    {
      // With XmlResolver set to null, external DTDs and entities referenced in the downloaded text
      // are not fetched.
      var xmlDocument = new System.Xml.XmlDocument()
      {
        XmlResolver = (System.Xml.XmlResolver) null
      };
      xmlDocument.XmlResolver = (System.Xml.XmlResolver) null;
      System.IO.MemoryStream? memoryStream = null;
      try
      {
        memoryStream = new System.IO.MemoryStream(System.Text.Encoding.ASCII.GetBytes(str));
        memoryStream.Position = 0L;
        xmlDocument.Load((System.IO.Stream) memoryStream);
        string roomName = "";
        // Only the direct children of the first device element are read. If no such element
        // exists, the null node throws and the outer catch logs the error.
        foreach (System.Xml.XmlNode childNode in xmlDocument.GetElementsByTagName("device")[0].ChildNodes)
        {
          switch (childNode.Name.LCase())
          {
            case "serialnum":
              try
              {
                // The leading 17 characters of the serial text are added as a MAC address, and the
                // full text becomes the serial number.
                scanningAsset.MacAddresses.AddLast(childNode.InnerText.Left(17));
                scanningAsset.SerialNumber = childNode.InnerText;
              } 
              catch
              {
              }

              continue;
            case "roomname":
              try
              {
                roomName = childNode.InnerText;
              }
              catch
              {
              }

              continue;
            case "displayname":
              try
              {
                scanningAsset.AssetName = "Sonos " + childNode.InnerText;
              }
              catch
              {
              }

              continue;
            case "modelname":
              try
              {
                scanningAsset.Model = childNode.InnerText;
              }
              catch
              {
              }

              continue;
            case "softwareversion":
              try
              {
                scanningAsset.SoftwareVersion = childNode.InnerText;
              }
              catch
              {
              }

              continue;
            default:
              continue;
          }
        }
        // The room is appended after the loop so element order does not matter: display name "One"
        // and room "Kitchen" give "Sonos One Kitchen".
        if (roomName != "")
          scanningAsset.AssetName = scanningAsset.AssetName + " " + roomName;
      }
      catch (Exception ex)
      {
        Logger.DBG(ex, "Error during check sonos");
      }

      if (memoryStream != null)
      {
        memoryStream.Dispose();
        memoryStream = (System.IO.MemoryStream) null;
      }

      xmlDocument = (System.Xml.XmlDocument) null;
    }
    return true;
  }
}
