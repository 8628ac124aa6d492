namespace Miletra.Protocols.DnsSd
{
    /// <summary>
    /// Listing of known DNS-SD related ports.
    /// </summary>
    public static class Ports
    {
        /// <summary>
        /// mDNS port.
        /// </summary>
        public const ushort mDNS = 5353;
    }
}
