using System.Web;

namespace LS.Models
{
    /// <summary>A check a scanning server must pass before it syncs with the cloud site: its number (the row the scripts match
    /// results to), name and the text shown when it fails.</summary>
    public class PrerequisiteObject
    {
        public int Number { get; }
        public string Name { get; }
        public string ErrorMessage { get; }
        /// <summary>The text shown instead when the check finds the scanning service down (none: the check's own text).</summary>
        public string AlternateErrorMessage { get; set; }

        public PrerequisiteObject(int number, string name, string errorMessage)
        {
            Number = number;
            Name = name;
            ErrorMessage = errorMessage;
        }

        /// <summary>The failure text as HTML: the server's own message when it sent one, else the check's.</summary>
        public string FullErrorMessage(string message) => HttpUtility.HtmlEncode(string.IsNullOrEmpty(message) ? ErrorMessage : message);
    }
}
