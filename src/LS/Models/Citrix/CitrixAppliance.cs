namespace LS.Models.Citrix
{
    /// <summary>A Citrix vApp (appliance) that groups guests (tblCitrixAppliance); Guests is the number of its guests.</summary>
    public class CitrixAppliance
    {
        public int ApplianceId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int Guests { get; set; }
    }
}
