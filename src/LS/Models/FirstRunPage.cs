namespace LS.Models
{
    /// <summary>One step of the first-run wizard (Firstrun/Default.aspx): its number in the wizard's page list.</summary>
    public class FirstRunPage
    {
        public int ItemNumber { get; }
        public string Name { get; }

        public FirstRunPage(int itemNumber, string name)
        {
            ItemNumber = itemNumber;
            Name = name;
        }
    }
}
