using System;

namespace LS.Models.Warranty
{
    /// <summary>A serial number the warranty scans skip (tsysInvalidWarrantySerial), with the asset that carries it.</summary>
    public class InvalidWarrantySerial
    {
        public int InvalidWarrantySerialId { get; set; }
        public string Serialnumber { get; set; }
        public string Message { get; set; }
        public DateTime Added { get; set; }
        public int? AssetId { get; set; }
        public string AssetName { get; set; }
    }
}
