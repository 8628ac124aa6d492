/*
 * Gives the partial InfoBlock page three public settable properties with default values.
 */
using System.Web;
using System.Web.UI;

public partial class InfoBlock : System.Web.UI.Page
{
    public string ElementId { get; set; } = string.Empty;
    public string CallbackFunction { get; set; } = string.Empty;
    /// <summary>
    /// Defaults to true, while the two string properties above start empty.
    /// </summary>
    public bool Display { get; set; } = true;
}
