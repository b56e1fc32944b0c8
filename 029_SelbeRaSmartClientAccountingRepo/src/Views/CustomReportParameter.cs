using System.Collections.Generic;

namespace SelbeRa.SmartClient.Accounting.Report.Views
{
    /// <summary>
    /// A parameter that an export report's definition asks for: its name, the caption it shows, the kind of value it
    /// takes (with the choices of a look-up), and the value entered, shown as its text.
    /// </summary>
    public class CustomReportParameter
    {
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public CustomParameterType Type { get; set; }
        public List<string> Elements { get; set; } = new List<string>();
        public object Value { get; set; }

        public string DisplayValue
        {
            get { return Value == null ? null : Value.ToString(); }
        }
    }
}
