namespace LS.Models
{
    /// <summary>A credential as mapped to a scanning target: which one, its kind and its place in the order tried.</summary>
    public class MappingCredential
    {
        public int CredID { get; set; }
        public string Name { get; set; } = "";
        public Enums.CredentialType Type { get; set; }
        public int Priority { get; set; }
        public string Icon => Enums.CredentialTypeMethods.GetIcon(Type);

        public static string[] GetToStringPropertyNames() => new[] { "ID", "Name", "Type", "Priority" };
        public string[] GetToStringPropertyValues() => new[] { CredID.ToString(), Name, Type.ToString(), Priority.ToString() };
    }
}
