namespace LS.Models
{
    /// <summary>One step of the first-run wizard (Firstrun/Default.aspx): its number in the wizard's page list.</summary>
    public class FirstRunPage
    {
        public int ItemNumber { get; }
        public string Name { get; }
        /// <summary>The step's page, relative to the site root, that Firstrun/Default.aspx executes into its form ("" = none).</summary>
        public string Page { get; }

        public FirstRunPage(int itemNumber, string name, string page = "")
        {
            ItemNumber = itemNumber;
            Name = name;
            Page = page;
        }
    }
}
