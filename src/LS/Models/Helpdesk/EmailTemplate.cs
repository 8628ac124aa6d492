namespace LS.Models.Helpdesk
{
    /// <summary>A helpdesk e-mail template (htblemailtemplates): the kind of mail it is for, and whether it is used.</summary>
    public class EmailTemplate
    {
        public int TemplateID { get; set; }
        public int TemplateType { get; set; }
        public bool Enabled { get; set; }

        public override string ToString() => CachedText.Lines(new[] { "ID", "Type", "Enabled" }, new[] { TemplateID.ToString(), TemplateType.ToString(), Enabled.ToString() });
    }
}
