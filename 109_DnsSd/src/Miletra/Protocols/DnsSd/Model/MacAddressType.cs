namespace Miletra.Protocols.DnsSd.Model
{
    /// <summary>
    /// Kinds of hardware-style address a device may advertise.
    /// </summary>
    public enum MacAddressType
    {
        Unknown,
        Physical,
        Airplay, // Airplay pseudo MAC addr (used for token generation)
        Bluetooth, // Security token / BT Address (48-bit public bluetooth address)
        HomeKit,
        Chromecast,
        Generic,
        Cloud
    }
}
