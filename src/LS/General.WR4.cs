// WR-4 (dashboard widgets A): the event filter widget's source heading.
namespace LS
{
    public static partial class General
    {
        /// <summary>An event's source as a heading: the name as the scan stored it, without surrounding blanks.</summary>
        public static string FixSourcename(string sourcename) => (sourcename ?? "").Trim();
    }
}
