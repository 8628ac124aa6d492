/*
 * Converts between byte counts and binary-scaled units by dividing or multiplying by 1024 raised
 * to the unit's ordinal.
 */
namespace Miletra.OnPremise.AutoUpdate.Utilities.Converters
{
    public static class ByteConversion
    {
        public static decimal ConvertByteToSize(this decimal value, SizeUnits unit)
        {
            // For example, 1048576 with MB (ordinal 2) gives 1048576 / 1024² = 1.
            return value / (decimal)Math.Pow(1024, (long)unit);
        }

        public static decimal ConvertSizeToByte(this decimal value, SizeUnits unit)
        {
            return value * (decimal)Math.Pow(1024, (long)unit);
        }

        /// <summary>
        /// Each member's ordinal is its power of 1024: Byte is 0, KB is 1, and so on up to YB at 8.
        /// </summary>
        public enum SizeUnits
        {
            Byte,
            KB,
            MB,
            GB,
            TB,
            PB,
            EB,
            ZB,
            YB
        }
    }
}
