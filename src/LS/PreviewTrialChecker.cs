namespace LS
{
    /// <summary>Whether this console is a preview (pre-release) build, in which the relay configuration can't be changed: a preview
    /// build carries "preview" in its informational version.</summary>
    public static class PreviewTrialChecker
    {
        public static bool IsPreview =>
            (System.Reflection.CustomAttributeExtensions.GetCustomAttribute<System.Reflection.AssemblyInformationalVersionAttribute>(typeof(General).Assembly)?.InformationalVersion ?? "")
                .IndexOf("preview", System.StringComparison.OrdinalIgnoreCase) >= 0;
    }
}
