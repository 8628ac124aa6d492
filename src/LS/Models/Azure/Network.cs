namespace LS.Models.Azure
{
    /// <summary>An Azure virtual network (tblAzureNetwork).</summary>
    public class Network
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
