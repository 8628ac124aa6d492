namespace Miletra.OnPremise.AutoUpdate.Utilities
{
    static class GrpcHelper
    {
        /// <summary>
        /// Helper property to set gRPC call deadline. The current time plus 5 minutes.
        /// </summary>
        public static DateTime Deadline
        {
            // A new value is computed on each read, so every call gets its own deadline five
            // minutes from now, in UTC.
            get
            {
                // Make it 5 minutes to be sure that all asset properties can be written.
                return DateTime.UtcNow.AddMinutes(5);
            }
        }
    }
}
