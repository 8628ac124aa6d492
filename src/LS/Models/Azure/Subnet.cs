namespace LS.Models.Azure
{
    /// <summary>A subnet of an Azure virtual network (tblAzureSubnet).</summary>
    public class Subnet
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string AddressPrefix { get; set; }
        public Network Network { get; set; }
        public string Region { get; set; }
    }
}
