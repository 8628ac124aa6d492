/*
 * Compile-time constants for the vendor name, component category and MAC byte length.
 */
namespace Miletra.Protocols.Moxa.Models
{
    public static class Constants
    {
        public const string Manufacturer = "Moxa";
        public const string ComponentType = "Communications";
        /// <summary>
        /// A standard MAC address is 48 bits.
        /// </summary>
        public const int MacAddressByteLength = 6;
    }
}
