namespace LS.Models.Citrix
{
    /// <summary>A Citrix vApp (appliance) that groups guests (tblCitrixAppliance).</summary>
    public class CitrixAppliance
    {
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
