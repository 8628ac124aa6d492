namespace LS.Models
{
    /// <summary>Kinds of configuration the console saves through its configuration actions ("type" request value).</summary>
    public enum ConfigurationType { CloudConfiguration = 1 }
}
