/*
 * Checks once, at type initialization, whether a type named Mono.Runtime loads, treating a
 * throwing lookup as false.
 */
#nullable disable

internal static class MonoRuntimeCheck
{
    private static readonly bool isMonoRuntime;

    static MonoRuntimeCheck()
    {
        try
        {
            isMonoRuntime = System.Type.GetType("Mono.Runtime") != null;
        }
        catch
        {
            isMonoRuntime = false;
        }
    }

    public static bool IsMonoRuntime()
    {
        return isMonoRuntime;
    }
}
