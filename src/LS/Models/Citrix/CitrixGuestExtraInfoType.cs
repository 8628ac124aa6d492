namespace LS.Models.Citrix
{
    /// <summary>A kind of extra information a Citrix guest reports (tsysCitrixGuestExtraInfoTypes): a dictionary (key and value) or a
    /// list of values.</summary>
    public class CitrixGuestExtraInfoType
    {
        public int InfoTypeId { get; set; }
        public string Name { get; set; }
        public string ExtraInfoTypeIcon16 { get; set; }
        public bool IsDictionary { get; set; }
    }
}
