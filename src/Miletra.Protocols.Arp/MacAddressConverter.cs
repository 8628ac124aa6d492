/// <summary>
/// Missing own helper of 111 (ArpReplyParser): brings a MAC written with one-digit octets (as BSD/macOS `arp -a`
/// prints them, "0:1b:2:..") to the two-digit form PhysicalAddress.TryParse reads ("00-1B-02-..").
/// </summary>
internal static class MacAddressConverter
{
    internal static string Convert(string mac)
    {
        string[] octets = mac.Split(':', '-');
        for (int i = 0; i < octets.Length; i++)
            octets[i] = octets[i].PadLeft(2, '0').ToUpperInvariant();
        return string.Join('-', octets);
    }
}
