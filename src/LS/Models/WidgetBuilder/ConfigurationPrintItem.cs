// One option of a widget's settings tree: the check box posted under Name, its text and icon, whether it is checked, and the
// options beneath it.
using System.Collections.Generic;

namespace LS.Models.WidgetBuilder
{
    public class ConfigurationPrintItem
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public string IconPath { get; set; }
        public bool IsChecked { get; set; }
        public List<ConfigurationPrintItem> Children { get; set; } = new List<ConfigurationPrintItem>();
    }
}
