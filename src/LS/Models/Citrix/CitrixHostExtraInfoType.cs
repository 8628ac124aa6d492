namespace LS.Models.Citrix
{
    /// <summary>A kind of extra information a Citrix host reports (tsysCitrixHostExtraInfoTypes): its name and 16-pixel icon.</summary>
    public class CitrixHostExtraInfoType
    {
        public int InfoTypeId { get; set; }
        public string Name { get; set; }
        public string ExtraInfoTypeIcon16 { get; set; }
    }
}
