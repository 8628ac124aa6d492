/*
 * Decides once, in the static constructor, whether the assembly holding ResourceInvoker is marked
 * to allow partially trusted callers, and caches the answer for IsPartialTrustSafe. The answer is
 * false on runtimes before major version 4, when that attribute is absent, when a
 * SecurityRulesAttribute with a rule set other than 2 is present, or when reading the attributes
 * throws.
 */
#nullable disable

internal static class FullTrustDetector
{
    private static readonly bool isPartialTrustSafe;

    static FullTrustDetector()
    {
        isPartialTrustSafe = DetectPartialTrustSafe();
    }

    private static bool DetectPartialTrustSafe()
    {
        try
        {
            if (System.Environment.Version.Major < 4)
            {
                return false;
            }
            System.Reflection.Assembly assembly = typeof(ResourceInvoker).Assembly;
            System.Type attributeType;
            bool allowsPartialTrust;
            System.Reflection.Assembly securityAssembly = typeof(System.Security.SecurityCriticalAttribute).Assembly;
            allowsPartialTrust = false;
            foreach (object attribute in assembly.GetCustomAttributes(false))
            {
                if (attribute is System.Security.AllowPartiallyTrustedCallersAttribute)
                {
                    allowsPartialTrust = true;
                    continue;
                }
                attributeType = attribute.GetType();
                // The rules attribute is matched by full name inside the assembly that defines
                // SecurityCriticalAttribute, and its RuleSet is read by reflection.
                if (attributeType.Assembly == securityAssembly && "System.Security.SecurityRulesAttribute".Equals(attributeType.FullName, System.StringComparison.Ordinal) &&
                    (byte)attributeType.GetProperty("RuleSet").GetValue(attribute, null) != 2)
                {
                    return false;
                }
            }
            return allowsPartialTrust;
        }
        catch
        {
            return false;
        }
    }

    public static bool IsPartialTrustSafe()
    {
        return isPartialTrustSafe;
    }
}
