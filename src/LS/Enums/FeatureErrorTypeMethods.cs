namespace LS.Enums
{
    public static class FeatureErrorTypeMethods
    {
        /// <summary>Icon file (under images/) of a notice: the error icon for the states that stop scanning, the
        /// warning icon for the rest.</summary>
        public static string GetIcon(FeatureErrorType type)
        {
            switch (type)
            {
                case FeatureErrorType.LicenseLimitReached:
                case FeatureErrorType.LicenseLimitNearReached:
                case FeatureErrorType.DatabaseCompatibilityLevelLow:
                    return "Error24.png";
                default:
                    return "Warning32.png";
            }
        }
    }
}
