using LS.Enums;

namespace LS.Licensing
{
    /// <summary>Licensed features as the AWS security groups section names them when it sends FeatureError.aspx the feature it lacks (a
    /// FeatureErrorType).</summary>
    public enum Feature
    {
        MANAGE_AWS = FeatureErrorType.AwsScanning,
    }
}
